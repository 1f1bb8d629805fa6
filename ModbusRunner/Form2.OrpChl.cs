/*
 * Runs ORP and chloride probe calibration over Modbus, plus reads and writes of PT1000 and
 * per-probe k/b pairs, each through a short-lived session stored in a form field. A button creates
 * the session on the port named in port.Text, attaches handlers and starts it, or destroys it at
 * once if create fails. Callbacks repost themselves to the UI thread with BeginInvoke, update text
 * boxes, then detach handlers and stop, destroy and null the session. A calibration polls live
 * values, stores one or two reading/standard pairs at index step, then sends them with oldk and
 * oldb to a calibrate session.
 */
using System;
using System.Windows.Forms;

namespace ModbusRunner 
{
    public partial class Form2 : Form
    {
        #region ORP PT1000 operation
        /// <summary>
        /// Receives a k/b pair from the PT1000 get session and shows both with six decimals in
        /// textBox41 and textBox42. Off the UI thread it reposts itself with the same arguments and
        /// returns. The UI-thread pass does the display and then ends the session, so one reply
        /// closes it.
        /// </summary>
        private void getpt1000userhandler(float k, float b)
        {
            if (textBox41.InvokeRequired)
            {
                updatephcaldelegate d = new updatephcaldelegate(getpt1000userhandler);
                // BeginInvoke queues the call on the UI thread and returns at once, so the
                // session's thread is not held while the boxes update.
                textBox41.BeginInvoke(d, new object[] { k, b });
            }
            else
            {
                textBox41.Text = string.Format("{0:f6}", k);
                textBox42.Text = string.Format("{0:f6}", b);
                getpt1000usertimeout();
            }
        }

        /// <summary>
        /// Ends the PT1000 get session and clears its field. It serves both as the expiry handler
        /// and as the last step after a reply. The null check turns a second call, such as an
        /// expiry after a reply has already closed the session, into a no-op.
        /// </summary>
        private void getpt1000usertimeout()
        {
            if (null != getpt1000session)
            {
                // Handlers are detached before stop/destroy so that a late callback cannot reach
                // the form for a session that is already disposed.
                getpt1000session.expirehandler -= new OutTimeHandler(getpt1000usertimeout);
                getpt1000session.gethandler -= new GetSequentialDataSessionHandler(getpt1000userhandler);
                getpt1000session.rawdatareporter -= new RawDataReport(updatemessage);
                getpt1000session.stop();
                getpt1000session.destroy();
                getpt1000session = null;
            }
        }

        /// <summary>
        /// Writes the k and b typed in textBox41 and textBox42 back through a restore session. The
        /// expiry handler is attached before create so the failure branch has something to detach.
        /// The result and raw-data handlers are attached only once create has succeeded.
        /// </summary>
        private void button44_Click(object sender, EventArgs e)
        {
            restorept1000session = new Restorept1000Session(slaveid);
            restorept1000session.expirehandler += new OutTimeHandler(restorept1000sessiontimeout);
            // float.Parse throws here on a non-numeric box. This happens before create, so no port
            // is left open.
            restorept1000session.Pk = float.Parse(textBox41.Text);
            restorept1000session.Pb = float.Parse(textBox42.Text);
            if (restorept1000session.create(port.Text))
            {
                restorept1000session.gethandler += new ResultHandler(restorept1000sessionhandler);
                restorept1000session.rawdatareporter += new RawDataReport(updatemessage);
                restorept1000session.start();
            }
            else
            {
                // When create fails, the one handler attached so far is detached, the session is
                // destroyed and the field is set to null, so no half-built session stays
                // referenced.
                restorept1000session.expirehandler -= new OutTimeHandler(restorept1000sessiontimeout);
                restorept1000session.destroy();
                restorept1000session = null;
            }
        }


        /// <summary>
        /// Starts a one-point ORP user calibration. It switches the panel to its calibrating
        /// layout, with start, restore and read off and capture and abort on. It resets step to 0
        /// and sets type. It then opens the process session, which reports probe status and streams
        /// live values.
        /// </summary>
        private void button45_Click(object sender, EventArgs e)
        {
            button45.Enabled = false;
            button46.Enabled = false;
            button49.Enabled = false;
            button50.Enabled = false;
            button47.Enabled = true;
            button48.Enabled = true;
            // step is the next free slot in doarray and stdarray. Resetting it to 0 makes the
            // first capture land in slot 0.
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            type = ONE_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                // Actselect 0x0b with Select 5 is the ORP pair. The chloride path uses 0x0c with 6
                // on the same session type.
                probeusercalprocesssession.Actselect = 0x0b;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getorpstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 5;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getorphandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                // start comes after every handler is attached, so callbacks raised once it runs
                // find their handlers in place.
                probeusercalprocesssession.start();
            }
            else
            {
                // The buttons were switched before create and stay in the calibrating layout on
                // this branch. Abort (button48) is the way back to the idle layout.
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Shows each live ORP value from the process session in textBox46 with six decimals.
        /// button47 later parses this box as the probe reading.
        /// </summary>
        private void getorphandlere(float orp)
        {
            if (textBox46.InvokeRequired)
            {
                updatept1000delegate d = new updatept1000delegate(getorphandlere);
                textBox46.BeginInvoke(d, new object[] { orp });
            }
            else
            {
                textBox46.Text = string.Format("{0:f6}", orp);
                // Every reading re-arms the session, so the live value keeps updating until the
                // step button or abort tears the session down; a reading queued before that finds
                // no session.
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }

        /// <summary>
        /// Handles the probe status byte from the process session. A status of 0 tears the session
        /// down and returns the panel to its idle layout. Any other value shows prompt1.
        /// </summary>
        private void getorpstthandler(byte stt)
        {
            if (textBox45.InvokeRequired)
            {
                prosttdelegate d = new prosttdelegate(getorpstthandler);
                textBox45.BeginInvoke(d, new object[] { stt });
            }
            else if (stt == 0)
            {
                textBox45.Text = "Probe is not exist.";
                // The session is released before the buttons are re-enabled, so a new start press
                // finds probeusercalprocesssession already null.
                getorptimeout();
                button45.Enabled = true;
                button46.Enabled = true;
                button49.Enabled = true;
                button50.Enabled = true;
                button47.Enabled = false;
                button48.Enabled = false;

            }
            else
            {
                // Every nonzero status counts as probe present. The first-solution prompt is shown
                // in two-point mode too, because step is still 0.
                textBox45.Text = prompt1;
            }
        }

        /// <summary>
        /// Tears down the shared process session from the ORP side. It detaches the ORP status and
        /// value handlers and the common ones, then stops, destroys and clears the field. It runs
        /// on probe absence, on abort and just before a calibrate session opens, so the polling
        /// loop has ended before the next session is created on the same port name.
        /// </summary>
        private void getorptimeout()
        {
            if (null != probeusercalprocesssession)
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getorphandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getorpstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Two-point version of button45. The setup is the same except that type is TWO_POINT_TYPE,
        /// which makes button47 collect two pairs before it calibrates.
        /// </summary>
        private void button46_Click(object sender, EventArgs e)
        {
            button45.Enabled = false;
            button46.Enabled = false;
            button49.Enabled = false;
            button50.Enabled = false;
            button47.Enabled = true;
            button48.Enabled = true;
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            type = TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 0x0b;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getorpstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 5;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getorphandlere);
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
        /// Captures the current live reading and the typed standard as one calibration point.
        /// Depending on type and the new step, it then launches the calibration or prompts for the
        /// next solution.
        /// </summary>
        private void button47_Click(object sender, EventArgs e)
        {
            // Both boxes are parsed in the current culture first: empty or non-numeric text stores
            // nothing and leaves step where it was. Slot step holds the pair for the current
            // point: slot 0 for the first solution and slot 1 for the second.
            float reading, standard;
            if (!float.TryParse(textBox46.Text, out reading) || !float.TryParse(textBox49.Text, out standard))
                return;
            doarray[step] = reading;
            stdarray[step++] = standard;
            // For one point the first capture is enough. step is now 1, and the pair in slot 0
            // goes straight to the calibrate session.
            if (type == ONE_POINT_TYPE)
            {

                // The panel returns to idle before the calibrate session is created, so start and
                // restore are still available if create fails.
                button45.Enabled = true;
                button46.Enabled = true;
                button49.Enabled = true;
                button50.Enabled = true;
                button47.Enabled = false;
                button48.Enabled = false;
                // The polling process session is ended first, so its live-value loop stops
                // restarting itself and its handlers are gone before the calibrate session starts.
                getorptimeout();
                calibrateonesession = new CalibrateOneSession(slaveid);
                calibrateonesession.expirehandler += new OutTimeHandler(caliborponetimeout);
                if (calibrateonesession.create(port.Text))
                {
                    calibrateonesession.Select = 5;
                    // oldk and oldb travel with the point. They are the same pair that abort
                    // (button48) writes back.
                    calibrateonesession.Dissolveoxygen = doarray[0];
                    calibrateonesession.Standtrueval = stdarray[0];
                    calibrateonesession.Parak = oldk;
                    calibrateonesession.Parab = oldb;
                    calibrateonesession.resulthandler += new ResultHandler(calorponehandlere);
                    calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                    calibrateonesession.start();
                }
                else
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliborponetimeout);
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
            else if (type == TWO_POINT_TYPE)
            {
                // After the first capture step is 1 and the prompt moves on. The process session
                // keeps running, so the second solution's value is shown live. After the second
                // capture step is 2 and the two-point calibration starts.
                if (step == 1)
                    textBox45.Text = prompt2;
                else if (step == 2)
                {
                    button45.Enabled = true;
                    button46.Enabled = true;
                    button49.Enabled = true;
                    button50.Enabled = true;
                    button47.Enabled = false;
                    button48.Enabled = false;
                    // The polling session ends only here, once both points are stored. After the
                    // first capture it is left running.
                    getorptimeout();
                    calibratetwosession = new CalibrateTwoSession(slaveid);
                    calibratetwosession.expirehandler += new OutTimeHandler(caliborptwotimeout);
                    if (calibratetwosession.create(port.Text))
                    {
                        calibratetwosession.Select = 5;
                        // Slot 0 (first solution) goes to Freedissolveoxygen with Standtrueval2,
                        // and slot 1 (second solution) goes to Saturatedissolveoxygen with
                        // Standtrueval. For example, captures (12.5, 10) and then (230.1, 225)
                        // send 12.5 and 10 as the first pair and 230.1 and 225 as the second.
                        calibratetwosession.Freedissolveoxygen = doarray[0];
                        calibratetwosession.Standtrueval2 = stdarray[0];
                        calibratetwosession.Saturatedissolveoxygen = doarray[1];
                        calibratetwosession.Standtrueval = stdarray[1];
                        calibratetwosession.Parak = oldk;
                        calibratetwosession.Parab = oldb;
                        calibratetwosession.resulthandler += new ResultHandler(calorptwohandlere);
                        calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                        calibratetwosession.start();
                    }
                    else
                    {
                        calibratetwosession.expirehandler -= new OutTimeHandler(caliborptwotimeout);
                        calibratetwosession.destroy();
                        calibratetwosession = null;
                    }
                }

            }
        }

        /// <summary>
        /// Expiry handler for the one-point ORP calibration. It reports failure in textBox45 and
        /// releases the session. It marshals itself to the UI thread first because it writes to a
        /// control, unlike the PT1000 teardown, which touches no controls.
        /// </summary>
        private void caliborponetimeout()
        {
            if (textBox45.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(caliborponetimeout);
                textBox45.BeginInvoke(d);
            }
            else
            {
                textBox45.Text = "Calibration failed.";
                // The null check lets this run without effect once calorponehandlere has already
                // released the session.
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliborponetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calorponehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Result of the one-point ORP calibration. true shows success and false shows the range
        /// message. In both cases the session is then detached and released the same way as on
        /// expiry.
        /// </summary>
        private void calorponehandlere(bool result)
        {
            if (textBox45.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calorponehandlere);
                textBox45.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox45.Text = "Calibration succeed!";
                else
                    textBox45.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(caliborponetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calorponehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Expiry counterpart for the two-point ORP calibration. It follows the caliborponetimeout
        /// pattern but works on calibratetwosession.
        /// </summary>
        private void caliborptwotimeout()
        {
            if (textBox45.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(caliborptwotimeout);
                textBox45.BeginInvoke(d);
            }
            else
            {
                textBox45.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(caliborptwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calorptwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Result of the two-point ORP calibration, handled like calorponehandlere. It shows a
        /// message according to result, then releases calibratetwosession.
        /// </summary>
        private void calorptwohandlere(bool result)
        {
            if (textBox45.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calorptwohandlere);
                textBox45.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox45.Text = "Calibration succeed!";
                else
                    textBox45.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(caliborptwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calorptwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Aborts an ORP calibration. It restores the idle layout, ends the process session, then
        /// writes oldk and oldb to the probe through a set session. Completion of that write goes
        /// to escuserhandlere and expiry goes to escusertimeout.
        /// </summary>
        private void button48_Click(object sender, EventArgs e)
        {
            button45.Enabled = true;
            button46.Enabled = true;
            button49.Enabled = true;
            button50.Enabled = true;
            button47.Enabled = false;
            button48.Enabled = false;
            textBox45.Text = "Calibration Abort.";
            // The process session is ended first, so it is no longer polling when the set session
            // is created on the same port name.
            getorptimeout();
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                // Select 5 marks this write as ORP. button55 sends the same write with 6.
                setprobeusercalsession.Select = 5;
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
        /// Restores ORP user calibration by writing the fixed pair k = 1 and b = 0 through a set
        /// session. It leaves the buttons and step as they are. Its result and expiry go to
        /// resorpuserhandlere and resorpusertimeout, not to the abort handlers.
        /// </summary>
        private void button49_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resorpusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 5;
                setprobeusercalsession.Parak = 1f;
                setprobeusercalsession.Parab = 0f;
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

        /// <summary>
        /// Completion of the restore write. Only a true result changes the status text, and a false
        /// one leaves the previous text in place. In both cases the session is released through
        /// resorpusertimeout.
        /// </summary>
        private void resorpuserhandlere(bool result)
        {
            if (textBox45.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(resorpuserhandlere);
                textBox45.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox45.Text = "Set/Restore succeed!";
                resorpusertimeout();
            }

        }

        /// <summary>
        /// Releases the restore set session. It is also attached as that session's expiry handler,
        /// so an expiry releases the session without any message. It touches no controls.
        /// </summary>
        private void resorpusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resorpusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resorpuserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }

        }

        /// <summary>
        /// Reads the ORP user k and b from the probe with Select 5. getorpuserhandler shows them
        /// and closes the session, and getorpusertimeout closes it on expiry.
        /// </summary>
        private void button50_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getorpusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getorpuserhandler);
                getprobeusercalsession.Select = 5;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getorpusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Shows the ORP k and b that were read, with six decimals, in textBox47 and textBox48. It
        /// reposts itself to the UI thread first if needed, then ends the session, so one reply
        /// finishes the read.
        /// </summary>
        private void getorpuserhandler(float k, float b)
        {
            if (textBox47.InvokeRequired)
            {
                updatephcaldelegate d = new updatephcaldelegate(getorpuserhandler);
                textBox47.BeginInvoke(d, new object[] { k, b });
            }
            else
            {
                textBox47.Text = string.Format("{0:f6}", k);
                textBox48.Text = string.Format("{0:f6}", b);
                getorpusertimeout();
            }
        }

        /// <summary>
        /// Shared by the reply path and by expiry. The null check makes whichever comes second a
        /// no-op.
        /// </summary>
        private void getorpusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getorpusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getorpuserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        #endregion

        #region CHLORIDE operation

        /// <summary>
        /// Starts a one-point chloride user calibration. The flow is that of button45, but with the
        /// chloride buttons and textBox52 to textBox54, Actselect 0x0c and Select 6. It writes the
        /// same probeusercalprocesssession, step, type and prompt fields that the ORP path uses.
        /// </summary>
        private void button51_Click(object sender, EventArgs e)
        {
            button51.Enabled = false;
            button52.Enabled = false;
            button56.Enabled = false;
            button53.Enabled = false;
            button54.Enabled = true;
            button55.Enabled = true;
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            type = ONE_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                // 0x0c and 6 are the chloride counterparts of the ORP values 0x0b and 5.
                probeusercalprocesssession.Actselect = 0x0c;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getchlstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 6;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getchlhandlere);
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
        /// Chloride probe status handler. A status of 0 releases the process session through
        /// getchltimeout and returns the chloride panel to idle. Any other value shows prompt1 in
        /// textBox52.
        /// </summary>
        private void getchlstthandler(byte stt)
        {
            if (textBox52.InvokeRequired)
            {
                prosttdelegate d = new prosttdelegate(getchlstthandler);
                textBox52.BeginInvoke(d, new object[] { stt });
            }
            else if (stt == 0)
            {
                textBox52.Text = "Probe is not exist.";
                getchltimeout();
                button51.Enabled = true;
                button52.Enabled = true;
                button56.Enabled = true;
                button53.Enabled = true;
                button54.Enabled = false;
                button55.Enabled = false;
            }
            else
            {
                textBox52.Text = prompt1;
            }
        }

        /// <summary>
        /// Chloride teardown of the shared process session. It detaches getchlhandlere and
        /// getchlstthandler, the handlers that the chloride start buttons attach, along with the
        /// common ones.
        /// </summary>
        private void getchltimeout()
        {
            if (null != probeusercalprocesssession)
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getchlhandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getchlstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Shows each live chloride value in textBox54, which button54 parses as the probe reading.
        /// </summary>
        private void getchlhandlere(float chl)
        {
            if (textBox54.InvokeRequired)
            {
                updatept1000delegate d = new updatept1000delegate(getchlhandlere);
                textBox54.BeginInvoke(d, new object[] { chl });
            }
            else
            {
                textBox54.Text = string.Format("{0:f6}", chl);
                // The session is restarted after each reading so that polling continues for as
                // long as the calibration dialog is active, and not after its teardown.
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }

        /// <summary>
        /// Two-point chloride start. It is the same as button51 except that type is TWO_POINT_TYPE.
        /// </summary>
        private void button52_Click(object sender, EventArgs e)
        {
            button51.Enabled = false;
            button52.Enabled = false;
            button56.Enabled = false;
            button53.Enabled = false;
            button54.Enabled = true;
            button55.Enabled = true;
            step = 0;
            prompt1 = "Pls input 1st cal solut.";
            prompt2 = "Pls input 2nd cal solut.";
            type = TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 0x0c;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getchlstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 6;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getchlhandlere);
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
        /// The standard is computed from the typed value and temperature instead of being used
        /// directly as in the ORP path.
        /// </summary>
        private void button54_Click(object sender, EventArgs e)
        {
            // v starts at 0, but every branch below assigns it, so the scaling always uses one of
            // the table values.
            float v = 0f;
            // The factor v comes from the band that temperature falls in, checked from lowest to
            // highest. Each limit is an exclusive upper bound, so exactly 11 falls into the "< 13"
            // band (95.1). Anything from 29 upward gets 72.6.
            if (temperature < 9.5) v = 100f;
            else if (temperature < 11f) v = 98f;
            else if (temperature < 13f) v = 95.1f;
            else if (temperature < 15f) v = 93.2f;
            else if (temperature < 17f) v = 90.8f;
            else if (temperature < 19f) v = 86.4f;
            else if (temperature < 21f) v = 82f;
            else if (temperature < 23f) v = 79.4f;
            else if (temperature < 25f) v = 77f;
            else if (temperature < 27f) v = 75.6f;
            else if (temperature < 29f) v = 74.1f;
            else v = 72.6f;
            // The probe reading and its standard share the index step, and step is only advanced
            // after both parses succeed. A non-numeric entry stores nothing and leaves step where
            // it was, so the same point is captured again on the next press.
            float reading, standard;
            if (!float.TryParse(textBox54.Text, out reading) || !float.TryParse(textBox53.Text, out standard))
                return;
            doarray[step] = reading;
            // The typed value is scaled by 4 * v / 500 * 1000. For example, an entry of 10 at a
            // temperature of 20 gives v = 82 and a standard of 10 * 4 * 82 / 500 * 1000 = 6560.
            // The probe reading is stored unscaled.
            stdarray[step++] = (standard * 4.0f * v / 500.0f) * 1000.0f;
            // One-point chloride. With step now 1, slot 0 is sent at once with Select 6 and the
            // chloride result and expiry handlers.
            if (type == ONE_POINT_TYPE)
            {

                // The chloride panel returns to idle before the calibrate session is created, so a
                // failed create still leaves start and restore available.
                button51.Enabled = true;
                button52.Enabled = true;
                button56.Enabled = true;
                button53.Enabled = true;
                button54.Enabled = false;
                button55.Enabled = false;
                // The process session is ended before the calibrate session opens, as on the ORP
                // side.
                getchltimeout();
                calibrateonesession = new CalibrateOneSession(slaveid);
                calibrateonesession.expirehandler += new OutTimeHandler(calibchlonetimeout);
                if (calibrateonesession.create(port.Text))
                {
                    calibrateonesession.Select = 6;
                    calibrateonesession.Dissolveoxygen = doarray[0];
                    calibrateonesession.Standtrueval = stdarray[0];
                    calibrateonesession.Parak = oldk;
                    calibrateonesession.Parab = oldb;
                    calibrateonesession.resulthandler += new ResultHandler(calchlonehandlere);
                    calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                    calibrateonesession.start();
                }
                else
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibchlonetimeout);
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
            else if (type == TWO_POINT_TYPE)
            {
                // Two-point chloride follows the ORP order. prompt2 appears after the first
                // capture and the calibration starts after the second. v is recomputed on each
                // press, so each point uses the temperature at its own capture.
                if (step == 1)
                    textBox52.Text = prompt2;
                else if (step == 2)
                {
                    button51.Enabled = true;
                    button52.Enabled = true;
                    button56.Enabled = true;
                    button53.Enabled = true;
                    button54.Enabled = false;
                    button55.Enabled = false;
                    getchltimeout();
                    calibratetwosession = new CalibrateTwoSession(slaveid);
                    calibratetwosession.expirehandler += new OutTimeHandler(calibchltwotimeout);
                    if (calibratetwosession.create(port.Text))
                    {
                        calibratetwosession.Select = 6;
                        // For example, at a temperature of 24, v = 77. Typed values of 10 and 50
                        // are then sent as standards 10 * 4 * 77 / 500 * 1000 = 6160 and 50 * 4 *
                        // 77 / 500 * 1000 = 30800, next to their unscaled readings from slots 0
                        // and 1.
                        calibratetwosession.Freedissolveoxygen = doarray[0];
                        calibratetwosession.Standtrueval2 = stdarray[0];
                        calibratetwosession.Saturatedissolveoxygen = doarray[1];
                        calibratetwosession.Standtrueval = stdarray[1];
                        calibratetwosession.Parak = oldk;
                        calibratetwosession.Parab = oldb;
                        calibratetwosession.resulthandler += new ResultHandler(calchltwohandlere);
                        calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                        calibratetwosession.start();
                    }
                    else
                    {
                        calibratetwosession.expirehandler -= new OutTimeHandler(calibchltwotimeout);
                        calibratetwosession.destroy();
                        calibratetwosession = null;
                    }
                }

            }
        }

        /// <summary>
        /// Result of the one-point chloride calibration. It shows success or the range message in
        /// textBox52, then releases calibrateonesession.
        /// </summary>
        private void calchlonehandlere(bool result)
        {
            if (textBox52.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calchlonehandlere);
                textBox52.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox52.Text = "Calibration succeed!";
                else
                    textBox52.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibchlonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calchlonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }

        }

        /// <summary>
        /// Expiry of the one-point chloride calibration. It reports failure in textBox52 and
        /// releases the session, marshalling to the UI thread first.
        /// </summary>
        private void calibchlonetimeout()
        {
            if (textBox52.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibchlonetimeout);
                textBox52.BeginInvoke(d);
            }
            else
            {
                textBox52.Text = "Calibration failed.";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibchlonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calchlonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Two-point chloride expiry, with the same pattern applied to calibratetwosession.
        /// </summary>
        private void calibchltwotimeout()
        {
            if (textBox52.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibchltwotimeout);
                textBox52.BeginInvoke(d);
            }
            else
            {
                textBox52.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibchltwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calchltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Two-point chloride result. It shows a message according to result, then releases
        /// calibratetwosession.
        /// </summary>
        private void calchltwohandlere(bool result)
        {
            if (textBox52.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calchltwohandlere);
                textBox52.BeginInvoke(d, new object[] { result });
            }
            else
            {
                if (result)
                    textBox52.Text = "Calibration succeed!";
                else
                    textBox52.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibchltwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calchltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Chloride abort. It restores the idle layout, ends the process session, then writes oldk
        /// and oldb with Select 6. The write reports to the same escuserhandlere and escusertimeout
        /// pair that the ORP abort uses.
        /// </summary>
        private void button55_Click(object sender, EventArgs e)
        {
            button51.Enabled = true;
            button52.Enabled = true;
            button56.Enabled = true;
            button53.Enabled = true;
            button54.Enabled = false;
            button55.Enabled = false;
            textBox52.Text = "Calibration Abort.";
            getchltimeout();
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 6;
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
        /// Chloride restore. It writes k = 1 and b = 0 with Select 6. Completion goes to
        /// reschluserhandlere and expiry goes to reschlusertimeout.
        /// </summary>
        private void button56_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(reschlusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 6;
                setprobeusercalsession.Parak = 1f;
                setprobeusercalsession.Parab = 0f;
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

        private void reschluserhandlere(bool result)
        {
            if (textBox52.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(reschluserhandlere);
                textBox52.BeginInvoke(d, new object[] { result });
            }
            else
            {
                // Success is shown only when result says so. The session is then released.
                if (result)
                    textBox52.Text = "Set/Restore succeed!";
                reschlusertimeout();
            }

        }

        /// <summary>
        /// Releases the chloride restore session. As the expiry handler it ends the session
        /// silently and leaves textBox52 unchanged.
        /// </summary>
        private void reschlusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(reschlusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(reschluserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }

        }

        /// <summary>
        /// Reads the chloride k and b with Select 6 through a get session. The reply goes to
        /// getchluserhandler and expiry goes to getchlusertimeout.
        /// </summary>
        private void button53_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getchlusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getchluserhandler);
                getprobeusercalsession.Select = 6;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getchlusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        #endregion
    }
}
