/*
 * Sends single requests to the probe at slaveid over the serial port named in port.Text and shows
 * the replies. Each request is its own session object held in a Form2 field, and several buttons
 * share some of these fields. Every button follows the same shape. It constructs the session,
 * attaches its expiry handler and calls create. On success it attaches the reply and raw-data
 * handlers and calls start; on failure it detaches, destroys and nulls the field. Replies that
 * arrive off the UI thread are posted back with BeginInvoke, update text boxes and then release
 * the session through a cleanup method that detaches every handler, stops, destroys and clears the
 * field. The oil user calibration is a small state machine across the start, confirm and abort
 * buttons, driven by step, type, doarray and stdarray.
 */
namespace ModbusRunner
{
    using System;
    using System.IO.Ports;
    using System.Windows.Forms;

    public partial class Form2 : Form
    {
        #region " get chl cal user"
        /// <summary>
        /// Receives the k and b pair read back into getprobeusercalsession. When called off the UI
        /// thread, it posts itself back through BeginInvoke with the same two values and returns at
        /// once; the posted call, now on the UI thread, takes the else branch. The values land in
        /// textBox50 and textBox51, the same boxes button72 parses when writing selector 6.
        /// </summary>
        void getchluserhandler(float k, float b)
        {
            if (textBox50.InvokeRequired)
            {
                updatephcaldelegate d = new
                           updatephcaldelegate(getchluserhandler);
                // BeginInvoke returns without waiting, so the thread that delivered the reply is
                // not held while the text boxes update.
                textBox50.BeginInvoke(d, new object[] { k, b });
            }
            else
            {
                // The f6 format fixes six decimals, so k = 1.5 shows as "1.500000" and b = -0.25
                // as "-0.250000". Separators follow the current culture, because no format
                // provider is passed.
                textBox50.Text = string.Format("{0:f6}", k);
                textBox51.Text = string.Format("{0:f6}", b);
                // The expiry cleanup is reused to release the session once the value is shown; if
                // both paths run, the later one finds the field null and does nothing.
                getchlusertimeout();
            }
        }
        /// <summary>
        /// Releases getprobeusercalsession after a chl read. The same field is also filled by the
        /// oil and pH read buttons, each of which attaches and detaches its own handlers.
        /// </summary>
        void getchlusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                // Handlers are detached before stop and destroy so that a late callback cannot
                // reach a session that has already been released. The field is then cleared so the
                // next click can create a fresh one.
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getchlusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getchluserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        #endregion
        #region " get chl & orp voltage "
        /// <summary>
        /// Starts a one-shot voltage read for slaveid. The reply is shown in textBox55 by
        /// getvolhandlere, and getvoltimeout releases the session on either a reply or expiry.
        /// </summary>
        private void button57_Click(object sender, EventArgs e)
        {

            // Only expirehandler is attached before create, which is why the failure branch
            // detaches just that one handler before destroy.
            getvoltagesession = new GetVoltageSession(slaveid);
            getvoltagesession.expirehandler += new OutTimeHandler(getvoltimeout);
            // create takes the port name from port.Text and returns a bool. On false the session
            // is destroyed without start or stop ever being called.
            if (getvoltagesession.create(port.Text))
            {
                getvoltagesession.gethandler += new GetTemperatureSessionHandler(getvolhandlere);
                getvoltagesession.rawdatareporter += new RawDataReport(updatemessage);
                getvoltagesession.start();
            }
            else
            {
                getvoltagesession.expirehandler -= new OutTimeHandler(getvoltimeout);
                getvoltagesession.destroy();
                getvoltagesession = null;
            }
        }

        /// <summary>
        /// Cleanup for the voltage read, used both as the expiry handler and after a reply. The
        /// null check makes a second call do nothing, and the order detach, stop, destroy, null
        /// matches every other cleanup in this class.
        /// </summary>
        private void getvoltimeout()
        {
            if (null != getvoltagesession)
            {
                getvoltagesession.expirehandler -= new OutTimeHandler(getvoltimeout);
                getvoltagesession.gethandler -= new GetTemperatureSessionHandler(getvolhandlere);
                getvoltagesession.rawdatareporter -= new RawDataReport(updatemessage);
                getvoltagesession.stop();
                getvoltagesession.destroy();
                getvoltagesession = null;
            }
        }
        /// <summary>
        /// Shows the voltage in textBox55 with six decimals, posting through updatept1000delegate
        /// when needed, then ends the session through getvoltimeout. Since that method is also the
        /// expiry handler, a timeout shows no message and textBox55 keeps its previous text.
        /// </summary>
        void getvolhandlere(float data)
        {
            if (textBox55.InvokeRequired)
            {
                updatept1000delegate d = new
                           updatept1000delegate(getvolhandlere);
                textBox55.BeginInvoke(d, new object[] { data });
            }
            else
            {
                textBox55.Text = string.Format("{0:f6}", data);
                getvoltimeout();
            }
        }
        #endregion
        #region " power off "
        /// <summary>
        /// Sends a power-off command whose selector comes from comboBox1. The combo box is read
        /// only after create succeeds; for example "pH" gives 4, "TUR" gives 2, and an empty
        /// selection keeps 5.
        /// </summary>
        private void button58_Click(object sender, EventArgs e)
        {
            byte actsel = 5;
            setpropowoffsession = new SetProPowOffSession(slaveid);
            setpropowoffsession.expirehandler += new OutTimeHandler(setpowofftimeout);
            if (setpropowoffsession.create(port.Text))
            {
                // Any entry other than DO, TUR, CT or pH keeps the default selector 5.
                if (comboBox1.Text == "TUR")
                    actsel = 2;
                else if (comboBox1.Text == "CT")
                    actsel = 3;
                else if (comboBox1.Text == "pH")
                    actsel = 4;
                else if (comboBox1.Text == "DO")
                    actsel = 1;
                setpropowoffsession.Select = actsel;
                setpropowoffsession.gethandler += new StopSeqSessionHandler(setpowoffhandler);
                setpropowoffsession.rawdatareporter += new RawDataReport(updatemessage);
                setpropowoffsession.start();
            }
            else
            {
                setpropowoffsession.expirehandler -= new OutTimeHandler(setpowofftimeout);
                setpropowoffsession.destroy();
                setpropowoffsession = null;
            }
        }

        /// <summary>
        /// Releases the power-off session. It serves both as the expiry handler and, through
        /// setpowoffhandler, as the completion path, so neither outcome shows a message.
        /// </summary>
        private void setpowofftimeout()
        {
            if (null != setpropowoffsession)
            {
                setpropowoffsession.expirehandler -= new OutTimeHandler(setpowofftimeout);
                setpropowoffsession.gethandler -= new StopSeqSessionHandler(setpowoffhandler);
                setpropowoffsession.rawdatareporter -= new RawDataReport(updatemessage);
                setpropowoffsession.stop();
                setpropowoffsession.destroy();
                setpropowoffsession = null;
            }
        }

        /// <summary>
        /// Completion for the power-off command carries no data, so it only releases the session.
        /// No UI posting is needed here, because the cleanup touches no controls.
        /// </summary>
        private void setpowoffhandler()
        {
            setpowofftimeout();
        }
        #endregion
        #region " user cal oil "
        /// <summary>
        /// Starts a one-point oil user calibration. It starts a ProbeUsercalProcessSession with
        /// Actselect 13 and Select 7 that reports probe status to getoilstthandler and live
        /// readings to getoilhandlere.
        /// </summary>
        private void button59_Click(object sender, EventArgs e)
        {
            // While a run is active only button61 and button62 can be pressed, so step and the
            // arrays cannot be reset mid-run by another start button.
            button59.Enabled = false;
            button60.Enabled = false;
            button63.Enabled = false;
            button64.Enabled = false;
            button61.Enabled = true;
            button62.Enabled = true;
            // Resetting step means each new run writes its first point to doarray[0] and
            // stdarray[0], whatever a previous run left there.
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            // type decides what button61 does after storing a point: ONE_POINT_TYPE calibrates
            // after the first point, and TWO_POINT_TYPE after the second.
            type = ONE_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            // The expiry handler is setuserturtimeout, while the reply paths release the session
            // through getoiltimeout, which detaches that same setuserturtimeout.
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                // Select 7 is the selector that every oil session in this file uses.
                probeusercalprocesssession.Actselect = 13;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getoilstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 7;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getoilhandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                probeusercalprocesssession.start();
            }
            else
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Handles the probe status byte. A status of 0 shows "Probe is not exist.", releases the
        /// process session and returns the buttons to idle. Any other value, for example 1, shows
        /// prompt1 asking for the first solution.
        /// </summary>
        void getoilstthandler(byte stt)
        {
            if (textBox56.InvokeRequired)
            {
                prosttdelegate d = new
                           prosttdelegate(getoilstthandler);
                textBox56.BeginInvoke(d, new object[] { stt });
            }
            else if (stt == 0)
            {
                textBox56.Text = "Probe is not exist.";
                getoiltimeout();
                button59.Enabled = true;
                button60.Enabled = true;
                button63.Enabled = true;
                button64.Enabled = true;
                button61.Enabled = false;
                button62.Enabled = false;

            }
            else
            {
                textBox56.Text = prompt1;
            }
        }

        /// <summary>
        /// Releases the oil calibration process session. It is called on status 0, on abort, and
        /// from button61 before a calibration session is created, so the polling session is stopped
        /// and cleared before a CalibrateOneSession or CalibrateTwoSession is started here.
        /// </summary>
        void getoiltimeout()
        {
            if (null != probeusercalprocesssession)
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getoilhandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getoilstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }
        /// <summary>
        /// Shows each live oil reading with six decimals in textBox58, which button61 later parses
        /// as the raw value of the point being confirmed.
        /// </summary>
        void getoilhandlere(float oil)
        {
            if (textBox58.InvokeRequired)
            {
                updatept1000delegate d = new
                                    updatept1000delegate(getoilhandlere);
                textBox58.BeginInvoke(d, new object[] { oil });
            }
            else
            {

                textBox58.Text = string.Format("{0:f6}", oil);
                // Each displayed value restarts the polling session, so the reading keeps
                // refreshing until the operator confirms a point or aborts; a value queued before
                // that finds no session.
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }

        /// <summary>
        /// Same setup as button59 except that type is TWO_POINT_TYPE, so button61 must be pressed
        /// twice before a calibration is sent.
        /// </summary>
        private void button60_Click(object sender, EventArgs e)
        {
            button59.Enabled = false;
            button60.Enabled = false;
            button63.Enabled = false;
            button64.Enabled = false;
            button61.Enabled = true;
            button62.Enabled = true;
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            type = TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 13;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getoilstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 7;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getoilhandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                probeusercalprocesssession.start();
            }
            else
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }
        private void button61_Click(object sender, EventArgs e)
        {
            // The raw reading from textBox58 and the operator's standard value from textBox57 are
            // stored at the same index, so doarray[i] and stdarray[i] always describe the same
            // calibration point. The step counter advances only after both parses succeed. If
            // either text fails to parse, nothing is stored and the step and the arrays stay as
            // they were.
            float reading, standard;
            if (!float.TryParse(textBox58.Text, out reading) || !float.TryParse(textBox57.Text, out standard))
                return;
            // Example: in a two-point run with readings 0.8 then 12.4 and standards 0 then 10, the
            // first press stores doarray[0] = 0.8 and stdarray[0] = 0 and step becomes 1. The
            // second press stores doarray[1] = 12.4 and stdarray[1] = 10 and step becomes 2.
            doarray[step] = reading;
            stdarray[step++] = standard;
            // In one-point mode step is now 1, and the single point at index 0 is sent right away.
            if (type == ONE_POINT_TYPE)
            {

                button59.Enabled = true;
                button60.Enabled = true;
                button63.Enabled = true;
                button64.Enabled = true;
                button61.Enabled = false;
                button62.Enabled = false;
                // The buttons return to idle and the live-reading session is released before the
                // calibration session is created; with button61 disabled, no further point can be
                // stored into the arrays.
                getoiltimeout();
                calibrateonesession = new CalibrateOneSession(slaveid);
                calibrateonesession.expirehandler += new OutTimeHandler(caliboilonetimeout);
                if (calibrateonesession.create(port.Text))
                {
                    calibrateonesession.Select = 7;
                    calibrateonesession.Dissolveoxygen = doarray[0];
                    calibrateonesession.Standtrueval = stdarray[0];
                    // oldk and oldb are passed along with the measured and standard values.
                    calibrateonesession.Parak = oldk;
                    calibrateonesession.Parab = oldb;
                    calibrateonesession.resulthandler += new ResultHandler(caloilonehandlere);
                    calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                    calibrateonesession.start();
                }
                else
                {
                    // On a failed create the buttons are already idle and the process session is
                    // gone, so the operator starts over from button59 or button60.
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliboilonetimeout);
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
            else if (type == TWO_POINT_TYPE)
            {
                // After the first press step is 1, so only the prompt changes and the live session
                // keeps running for the second point. The second press, with step 2, starts the
                // two-point calibration.
                if (step == 1)
                    textBox56.Text = prompt2;
                else if (step == 2)
                {
                    button59.Enabled = true;
                    button60.Enabled = true;
                    button63.Enabled = true;
                    button64.Enabled = true;
                    button61.Enabled = false;
                    button62.Enabled = false;
                    getoiltimeout();
                    calibratetwosession = new CalibrateTwoSession(slaveid);
                    calibratetwosession.expirehandler += new OutTimeHandler(caliboiltwotimeout);
                    if (calibratetwosession.create(port.Text))
                    {
                        calibratetwosession.Select = 7;
                        // The first point (index 0) goes to Freedissolveoxygen with Standtrueval2,
                        // and the second point (index 1) goes to Saturatedissolveoxygen with
                        // Standtrueval. Keep this pairing when editing.
                        calibratetwosession.Freedissolveoxygen = doarray[0];
                        calibratetwosession.Standtrueval2 = stdarray[0];
                        calibratetwosession.Saturatedissolveoxygen = doarray[1];
                        calibratetwosession.Standtrueval = stdarray[1];
                        calibratetwosession.Parak = oldk;
                        calibratetwosession.Parab = oldb;
                        calibratetwosession.resulthandler += new ResultHandler(caloiltwohandlere);
                        calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                        calibratetwosession.start();
                    }
                    else
                    {
                        calibratetwosession.expirehandler -= new OutTimeHandler(caliboiltwotimeout);
                        calibratetwosession.destroy();
                        calibratetwosession = null;
                    }
                }
            }
        }


        /// <summary>
        /// Reports the one-point result on textBox56: true gives "Calibration succeed!" and false
        /// gives "k out of range!". It then releases calibrateonesession with the same steps as
        /// caliboilonetimeout; both run on the UI thread and test the field, so whichever comes
        /// second does nothing.
        /// </summary>
        private void caloilonehandlere(bool result)
        {
            if (textBox56.InvokeRequired)
            {
                promptdelegate d = new
                                promptdelegate(caloilonehandlere);
                textBox56.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox56.Text = "Calibration succeed!";
                else
                    textBox56.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliboilonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(caloilonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }

        }

        /// <summary>
        /// Expiry of the one-point calibration. It writes to textBox56, so it first posts itself to
        /// the UI thread with BeginInvoke and no arguments, then shows "Calibration failed." and
        /// releases the session.
        /// </summary>
        private void caliboilonetimeout()
        {
            if (textBox56.InvokeRequired)
            {
                OutTimeHandler d = new
                               OutTimeHandler(caliboilonetimeout);
                textBox56.BeginInvoke(d);
            }
            else
            {

                textBox56.Text = "Calibration failed.";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliboilonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(caloilonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Same as caliboilonetimeout for calibratetwosession, detaching caloiltwohandlere instead.
        /// </summary>
        private void caliboiltwotimeout()
        {
            if (textBox56.InvokeRequired)
            {
                OutTimeHandler d = new
                                OutTimeHandler(caliboiltwotimeout);
                textBox56.BeginInvoke(d);
            }
            else
            {

                textBox56.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(caliboiltwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(caloiltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Two-point counterpart of caloilonehandlere. It shows the same messages and releases
        /// calibratetwosession.
        /// </summary>
        private void caloiltwohandlere(bool result)
        {
            if (textBox56.InvokeRequired)
            {
                promptdelegate d = new
                                promptdelegate(caloiltwohandlere);
                textBox56.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox56.Text = "Calibration succeed!";
                else
                    textBox56.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(caliboiltwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(caloiltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Aborts the oil calibration. The buttons return to idle, the live session is released,
        /// and a SetProbeUsercalSession writes oldk and oldb to selector 7. Points already in
        /// doarray and stdarray stay there and are overwritten from index 0 by the next run,
        /// because step is reset on start.
        /// </summary>
        private void button62_Click(object sender, EventArgs e)
        {
            button59.Enabled = true;
            button60.Enabled = true;
            button63.Enabled = true;
            button64.Enabled = true;
            button61.Enabled = false;
            button62.Enabled = false;
            textBox56.Text = "Calibration Abort.";
            getoiltimeout();
            // This session goes into setprobeusercalsession, the same field the write and restore
            // buttons below use. Its reply goes to escuserhandlere and its expiry to
            // escusertimeout.
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 7;/*oil*/
                setprobeusercalsession.Parak = oldk;
                setprobeusercalsession.Parab = oldb;
                setprobeusercalsession.handler += new ResultHandler(escuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(escusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Writes k = 1 and b = 0 to selector 7. The reply goes to resoiluserhandlere and the
        /// expiry to resoilusertimeout, the same pair button73 uses, so both buttons share one
        /// cleanup.
        /// </summary>
        private void button63_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resoilusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 7;/*oil*/
                setprobeusercalsession.Parak = 1;
                setprobeusercalsession.Parab = 0;
                setprobeusercalsession.handler += new ResultHandler(resoiluserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resoilusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// A reply with a true result is reported as success, and the session is then released
        /// through the shared cleanup.
        /// </summary>
        private void resoiluserhandlere(bool result)
        {
            if (textBox56.InvokeRequired)
            {
                promptdelegate d = new
                                promptdelegate(resoiluserhandlere);
                textBox56.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox56.Text = "Set/Restore succeed!";
                resoilusertimeout();
            }
        }
        /// <summary>
        /// Releases setprobeusercalsession for the oil write and restore paths. It detaches
        /// resoiluserhandlere, matching the handler attached by button63 and button73.
        /// </summary>
        void resoilusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resoilusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resoiluserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Reads the oil user k/b for selector 7. The reply fills textBox59 and textBox60, which
        /// button73 parses when writing them back, so a read, edit and write cycle runs through
        /// these two boxes.
        /// </summary>
        private void button64_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getoilusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getoiluserhandler);
                getprobeusercalsession.Select = 7;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getoilusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Same post, display and release pattern as getchluserhandler, here for textBox59 and
        /// textBox60.
        /// </summary>
        void getoiluserhandler(float k, float b)
        {
            if (textBox59.InvokeRequired)
            {
                updatephcaldelegate d = new
                           updatephcaldelegate(getoiluserhandler);
                textBox59.BeginInvoke(d, new object[] { k, b });
            }
            else
            {
                textBox59.Text = string.Format("{0:f6}", k);
                textBox60.Text = string.Format("{0:f6}", b);
                getoilusertimeout();
            }
        }
        /// <summary>
        /// Cleanup for the oil k/b read. getprobeusercalsession is shared with the chl and pH
        /// reads, but each cleanup detaches only its own handlers.
        /// </summary>
        void getoilusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getoilusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getoiluserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        #endregion
        #region " brush command "
        /// <summary>
        /// Sends a brush command with a time taken from textBox7. It first re-reads slaveid from
        /// AddressID, so this and every later session in the form use that address. byte.Parse
        /// throws for text that is not a whole number from 0 to 255, for example "256".
        /// </summary>
        private void button65_Click(object sender, EventArgs e)
        {
            slaveid = byte.Parse(AddressID.Text);
            setbrushsession = new SetBrushSession(slaveid);
            // setbruhandler is both the expiry handler and, once create succeeds, the completion
            // handler, so success and timeout end the same way with no message.
            setbrushsession.expirehandler += new OutTimeHandler(setbruhandler);
            // The brush time is parsed before the port is opened, so a parse failure leaves no
            // opened session behind.
            setbrushsession.Time = int.Parse(textBox7.Text);
            if (setbrushsession.create(port.Text))
            {
                setbrushsession.sethandler += new StopSeqSessionHandler(setbruhandler);
                setbrushsession.rawdatareporter += new RawDataReport(updatemessage);
                setbrushsession.start();
            }
            else
            {
                setbrushsession.expirehandler -= new OutTimeHandler(setbruhandler);
                setbrushsession.destroy();
                setbrushsession = null;
            }
        }
        /// <summary>
        /// Releases the brush session. The null check means a second call, from either expiry or
        /// completion, does nothing.
        /// </summary>
        void setbruhandler()
        {
            if (null != setbrushsession)
            {
                setbrushsession.expirehandler -= new OutTimeHandler(setbruhandler);
                setbrushsession.sethandler -= new StopSeqSessionHandler(setbruhandler);
                setbrushsession.rawdatareporter -= new RawDataReport(updatemessage);
                setbrushsession.stop();
                setbrushsession.destroy();
                setbrushsession = null;
            }
        }

        /// <summary>
        /// Sends the second brush command, which needs no parameters beyond the address; the
        /// address is re-read from AddressID as in button65.
        /// </summary>
        private void button66_Click(object sender, EventArgs e)
        {
            slaveid = byte.Parse(AddressID.Text);
            stbrushsession = new StBrushSession(slaveid);
            stbrushsession.expirehandler += new OutTimeHandler(stbruhandler);
            if (stbrushsession.create(port.Text))
            {
                stbrushsession.sethandler += new StopSeqSessionHandler(stbruhandler);
                stbrushsession.rawdatareporter += new RawDataReport(updatemessage);
                stbrushsession.start();
            }
            else
            {
                stbrushsession.expirehandler -= new OutTimeHandler(stbruhandler);
                stbrushsession.destroy();
                stbrushsession = null;
            }
        }
        /// <summary>
        /// Shared expiry and completion cleanup for stbrushsession, matching setbruhandler.
        /// </summary>
        void stbruhandler()
        {
            if (null != stbrushsession)
            {
                stbrushsession.expirehandler -= new OutTimeHandler(stbruhandler);
                stbrushsession.sethandler -= new StopSeqSessionHandler(stbruhandler);
                stbrushsession.rawdatareporter -= new RawDataReport(updatemessage);
                stbrushsession.stop();
                stbrushsession.destroy();
                stbrushsession = null;
            }
        }
        #endregion
        #region " write DO, TUR and CT user k/b "
        /// <summary>
        /// This writes the user k/b typed into textBox26/27 to selector 1. An unparsable entry
        /// throws before the port is opened.
        /// </summary>
        private void button67_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox26.Text);
            setprobeusercalsession.Parab = float.Parse(textBox27.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 1;
                setprobeusercalsession.handler += new ResultHandler(resuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Writes the k/b from textBox28 and textBox29 to selector 2. float.Parse runs before
        /// create is called, so an unparsable entry throws before any request is sent.
        /// </summary>
        private void button68_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resturusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox28.Text);
            setprobeusercalsession.Parab = float.Parse(textBox29.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 2;
                setprobeusercalsession.handler += new ResultHandler(resturuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resturusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Same as button68 with textBox30, textBox31 and selector 3. The reply and expiry go to
        /// resctuserhandlere and resctusertimeout.
        /// </summary>
        private void button69_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resctusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox30.Text);
            setprobeusercalsession.Parab = float.Parse(textBox31.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 3;
                setprobeusercalsession.handler += new ResultHandler(resctuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resctusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        #endregion
        #region "write pH calibrate"
        /// <summary>
        /// All six pH points are parsed from their text boxes before the port is opened. Any
        /// unparsable box throws before the request is sent.
        /// </summary>
        private void button70_Click(object sender, EventArgs e)
        {
            setphcalsession = new SetphcalSession(slaveid);
            // escphtimeout is the expiry handler, and setphhandlere detaches it when a reply
            // arrives.
            setphcalsession.expirehandler += new OutTimeHandler(escphtimeout);
            setphcalsession.Firstp = float.Parse(textBox35.Text);
            setphcalsession.Secondp = float.Parse(textBox36.Text);
            setphcalsession.Thirdp = float.Parse(textBox37.Text);
            setphcalsession.Forthp = float.Parse(textBox38.Text);
            setphcalsession.Fifthp = float.Parse(textBox39.Text);
            setphcalsession.Sixthp = float.Parse(textBox40.Text);
            if (setphcalsession.create(port.Text))
            {
                setphcalsession.handler += new ResultHandler(setphhandlere);
                setphcalsession.rawdatareporter += new RawDataReport(updatemessage);
                setphcalsession.start();
            }
            else
            {
                setphcalsession.expirehandler -= new OutTimeHandler(escphtimeout);
                setphcalsession.destroy();
                setphcalsession = null;
            }
        }
        /// <summary>
        /// A reply with a true result is reported as success. The session is then released on the
        /// UI thread.
        /// </summary>
        void setphhandlere(bool result)
        {
            if (textBox8.InvokeRequired)
            {
                promptdelegate d = new
                                promptdelegate(setphhandlere);
                textBox8.BeginInvoke(d, new object[] { result });
            }
            else
            {

                if (result)
                    textBox8.Text = "Set/Restore succeed!";
                if (null != setphcalsession)
                {
                    setphcalsession.expirehandler -= new OutTimeHandler(escphtimeout);
                    setphcalsession.rawdatareporter -= new RawDataReport(updatemessage);
                    setphcalsession.handler -= new ResultHandler(setphhandlere);
                    setphcalsession.stop();
                    setphcalsession.destroy();
                    setphcalsession = null;
                }
            }
        }
        #endregion
        #region "write ORP user k/b"
        /// <summary>
        /// Writes the ORP user k/b from textBox47 and textBox48 to selector 5, which is also the
        /// power-off default selector.
        /// </summary>
        private void button71_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resorpusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox47.Text);
            setprobeusercalsession.Parab = float.Parse(textBox48.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 5;
                setprobeusercalsession.handler += new ResultHandler(resorpuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resorpusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        #endregion
        #region "write CHL user k/b"
        /// <summary>
        /// Writes the chl user k/b from textBox50 and textBox51 to selector 6. These are the boxes
        /// getchluserhandler fills, so a read followed by this write sends back the values shown,
        /// rounded to six decimals.
        /// </summary>
        private void button72_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(reschlusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox50.Text);
            setprobeusercalsession.Parab = float.Parse(textBox51.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 6;
                setprobeusercalsession.handler += new ResultHandler(reschluserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(reschlusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        #endregion
        #region "write oil user k/b"
        /// <summary>
        /// Writes the oil k/b from textBox59 and textBox60 to selector 7. Values read by button64
        /// come back rounded to six decimals; for example 1.23456789 is shown and sent as 1.234568.
        /// </summary>
        private void button73_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resoilusertimeout);
            setprobeusercalsession.Parak = float.Parse(textBox59.Text);
            setprobeusercalsession.Parab = float.Parse(textBox60.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 7;/*OIL*/
                setprobeusercalsession.handler += new ResultHandler(resoiluserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resoilusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        #endregion
        #region "read pH user k/b"
        /// <summary>
        /// Reads the pH user k/b for selector 4 into textBox61 and textBox62, the boxes button75
        /// writes from.
        /// </summary>
        private void button74_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getphkbtimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getphkbhandler);
                getprobeusercalsession.Select = 4;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getphkbtimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Unlike the chl and oil read handlers, this one releases the session inline rather than
        /// through its expiry method, because getphkbtimeout also reports a failure on textBox8.
        /// </summary>
        void getphkbhandler(float k, float b)
        {
            if (textBox61.InvokeRequired)
            {
                updatephcaldelegate d = new
                           updatephcaldelegate(getphkbhandler);
                textBox61.BeginInvoke(d, new object[] { k, b });
            }
            else
            {
                textBox61.Text = string.Format("{0:f6}", k);
                textBox62.Text = string.Format("{0:f6}", b);
                if (null != getprobeusercalsession)
                {
                    getprobeusercalsession.expirehandler -= new OutTimeHandler(getphkbtimeout);
                    getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getphkbhandler);
                    getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                    getprobeusercalsession.stop();
                    getprobeusercalsession.destroy();
                    getprobeusercalsession = null;
                }
            }
        }
        /// <summary>
        /// Expiry of the pH k/b read. resphkb(false) shows the failure message on textBox8, posting
        /// itself to the UI thread if needed, and the session is then released here on the calling
        /// thread.
        /// </summary>
        void getphkbtimeout()
        {
            resphkb(false);
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getphkbtimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getphkbhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        #endregion
        #region "write pH user k/b"
        /// <summary>
        /// Writes textBox61 and textBox62 to selector 4. The reply and expiry go to resphkbhandlere
        /// and resphkbtimeout.
        /// </summary>
        private void button75_Click(object sender, EventArgs e)
        {

            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resphkbtimeout);
            setprobeusercalsession.Parak = float.Parse(textBox61.Text);
            setprobeusercalsession.Parab = float.Parse(textBox62.Text);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 4;
                setprobeusercalsession.handler += new ResultHandler(resphkbhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resphkbtimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Shows the pH k/b outcome on textBox8: true gives " Succeed!" and false gives the
        /// firmware message. In this file it is called only with false, from getphkbtimeout.
        /// </summary>
        void resphkb(bool result)
        {
            if (textBox8.InvokeRequired)
            {
                promptdelegate d = new
                                promptdelegate(resphkb);
                textBox8.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox8.Text = " Succeed!";
                else
                    textBox8.Text = "Falied, pls update new firmware!";
            }
        }
        #endregion
    }
}
