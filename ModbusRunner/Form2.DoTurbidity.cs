/*
 * Runs user calibration of a Modbus probe from three panels of the form, each tied to a Select
 * value of 1, 2 or 3 and to its own text boxes and buttons. A start button builds a
 * ProbeUsercalProcessSession on port.Text. That session reports whether the probe is present, the
 * pair later kept in oldk and oldb, and live readings, and it is restarted after every reading and
 * expiry so polling continues. The capture buttons store readings in doarray (and standards in
 * stdarray) by step until enough points exist. They then tear the live session down and start a
 * CalibrateOne, CalibrateTwo or CalibrateZero session. Abort and restore buttons write oldk/oldb,
 * or 1 and 0, back through SetProbeUsercalSession. Callbacks that touch controls re-post
 * themselves to the UI thread with BeginInvoke, and each teardown method unsubscribes, stops,
 * destroys and nulls its field, so calling it a second time does nothing.
 */
using System;
using System.Windows.Forms;
using System.IO.Ports;

namespace ModbusRunner
{
    public partial class Form2 : Form
    {
        /// <summary>
        /// Tears down the live polling session of the Select 1 panel. Handlers are removed before
        /// stop and destroy, so later events from that session no longer reach this form. The field
        /// is nulled so that getDOhandlere and setusertimeout skip their restart. With no session
        /// it does nothing, which lets the absent-probe path, the capture button and the abort
        /// button all call it without checking first.
        /// </summary>
        private void getDOtimeout()
        {
            if (null != probeusercalprocesssession)
            {
                // Each -= builds a fresh delegate, but delegate removal matches by target and
                // method, so this removes the subscription that button19_Click added with a
                // different delegate instance.
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setusertimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getDOhandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }
        /// <summary>
        /// Handles the probe-status byte from the Select 1 live session. Off the UI thread it
        /// re-posts itself with BeginInvoke and returns, so the body below only runs on the thread
        /// that owns textBox18. A status of 0 ends the run; any other value shows the prompt for
        /// the current type.
        /// </summary>
        private void getstthandler(Byte stt)
        {
            if (textBox18.InvokeRequired)
            {
                prosttdelegate d = new prosttdelegate(getstthandler);
                // BeginInvoke queues the call and returns at once, so the session's thread is not
                // held waiting for the UI thread.
                textBox18.BeginInvoke(d, stt);
            }
            else
            {
                // With a status of 0 the session is torn down first. button18, button19, button21
                // and button35 are then re-enabled and button16 and button17 disabled, which is
                // the same layout button17_Click sets.
                if (stt == 0)
                {
                    textBox18.Text = "Probe is not exist.";
                    getDOtimeout();
                    button18.Enabled = true;
                    button19.Enabled = true;
                    button21.Enabled = true;
                    button35.Enabled = true;
                    button16.Enabled = false;
                    button17.Enabled = false;
                }
                else
                {
                    // A two-point run from button19_Click shows prompt2, the 0% solution, first;
                    // button16_Click shows prompt1, the 100% solution, after the first capture.
                    // That order matches the session setup later: doarray[0] goes with
                    // Standtrueval2 = 0 and doarray[1] with Standtrueval = 1.0. Any other type
                    // leaves the text unchanged.
                    if (type == Form2.ONE_POINT_TYPE)
                        textBox18.Text = prompt1;
                    else if (type == Form2.TWO_POINT_TYPE)
                        textBox18.Text = prompt2;
                }
            }
        }

        /// <summary>
        /// Keeps the pair the live session reads back in oldk and oldb. Every calibration session
        /// and both abort buttons send these two values as Parak and Parab, so they hold whatever
        /// pair was read most recently. Each start button shown subscribes this same handler. It
        /// touches no controls, so it needs no BeginInvoke.
        /// </summary>
        private void getusercalhandlere(float k, float b)
        {
            oldk = k;
            oldb = b;
        }

        /// <summary>
        /// Each expiry of the live session simply restarts it, so polling continues until the
        /// session is torn down explicitly. The expiry runs on the guard thread, so the field is
        /// read once: the UI thread may clear it meanwhile.
        /// </summary>
        private void setusertimeout()
        {
            ProbeUsercalProcessSession session = probeusercalprocesssession;
            if (null != session)
                session.restart();
        }
        /// <summary>
        /// Shows each live reading with six decimals, so 8.5 becomes "8.500000". button16_Click
        /// parses this text back with float.TryParse. Both the format and the parse use the current
        /// culture, so the decimal separator round-trips.
        /// </summary>
        private void getDOhandlere(float dosat)
        {
            if (textBox17.InvokeRequired)
            {
                updatept1000delegate d = new updatept1000delegate(getDOhandlere);
                textBox17.BeginInvoke(d, dosat);
            }
            else
            {
                textBox17.Text = String.Format("{0:f6}", dosat);
                // Receiving a value also restarts the session, keeping the polling cycle running,
                // unless a capture press or an absent probe tore it down after the value was queued.
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }

        /// <summary>
        /// Capture button for the Select 1 panel. It parses the shown reading, stores it at
        /// doarray[step] and advances step. The type set by the last start button then decides
        /// whether this capture completes a calibration or only switches the prompt.
        /// </summary>
        private void button16_Click(object sender, EventArgs e)
        {
            // step is only reset by the start buttons, so each press stores the current live
            // reading and advances; a third press in a two-point run would index past whatever
            // size doarray has. A press before the first reading is shown stores nothing.
            float reading;
            if (!float.TryParse(textBox17.Text, out reading))
                return;
            doarray[step++] = reading;
            // One-point: the single stored reading is enough. The panel returns to idle, polling
            // stops, and a CalibrateOneSession is built from doarray[0], a standard of 1.0 and the
            // current oldk/oldb pair.
            if (type == Form2.ONE_POINT_TYPE)
            {
                button18.Enabled = true;
                button19.Enabled = true;
                button21.Enabled = true;
                button35.Enabled = true;
                button16.Enabled = false;
                button17.Enabled = false;
                // The live session is torn down before the calibration session is created on the
                // same port.Text, so it stops restarting and stops writing to textBox17 while the
                // calibration runs.
                getDOtimeout();
                calibrateonesession = new CalibrateOneSession(slaveid);
                // The expiry handler is added before create, so the failure branch has exactly one
                // subscription to undo. The result and raw-data handlers are added only after
                // create succeeds.
                calibrateonesession.expirehandler += new OutTimeHandler(calibonetimeout);
                if (calibrateonesession.create(port.Text))
                {
                    // Select = 1 is the same value the Select 1 live session used in
                    // button19_Click.
                    calibrateonesession.Select = 1;
                    calibrateonesession.Dissolveoxygen = doarray[0];
                    calibrateonesession.Standtrueval = 1.0f;
                    calibrateonesession.Parak = oldk;
                    calibrateonesession.Parab = oldb;
                    calibrateonesession.resulthandler += new ResultHandler(calonehandlere);
                    calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                    calibrateonesession.start();
                }
                else
                {
                    // When create fails, the session is destroyed without stop because start was
                    // never called, and the field is nulled. No message is shown, and the buttons
                    // stay in the idle layout set above.
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibonetimeout);
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
            else if (type == TWO_POINT_TYPE)
            {
                // After the first capture (step 1) the prompt switches to prompt1; the second
                // capture (step 2) starts the calibration. Example: readings 0.12 then 8.9 give
                // doarray[0] = 0.12 and doarray[1] = 8.9. These are sent as Freedissolveoxygen
                // with Standtrueval2 0, and as Saturatedissolveoxygen with Standtrueval 1.0.
                if (step == 1)
                    textBox18.Text = prompt1;
                else if (step == 2)
                {
                    button18.Enabled = true;
                    button19.Enabled = true;
                    button21.Enabled = true;
                    button35.Enabled = true;
                    button16.Enabled = false;
                    button17.Enabled = false;
                    getDOtimeout();
                    calibratetwosession = new CalibrateTwoSession(slaveid);
                    calibratetwosession.expirehandler += new OutTimeHandler(calibtwotimeout);
                    if (calibratetwosession.create(port.Text))
                    {
                        calibratetwosession.Select = 1;
                        calibratetwosession.Freedissolveoxygen = doarray[0];
                        calibratetwosession.Standtrueval2 = 0f;
                        calibratetwosession.Saturatedissolveoxygen = doarray[1];
                        calibratetwosession.Standtrueval = 1.0f;
                        calibratetwosession.Parak = oldk;
                        calibratetwosession.Parab = oldb;
                        calibratetwosession.resulthandler += new ResultHandler(caltwohandlere);
                        calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                        calibratetwosession.start();
                    }
                    else
                    {
                        calibratetwosession.expirehandler -= new OutTimeHandler(calibtwotimeout);
                        calibratetwosession.destroy();
                        calibratetwosession = null;
                    }
                }
            }
        }

        /// <summary>
        /// Expiry of the Select 1 one-point calibration: it reports failure and tears the session
        /// down on the UI thread. Because of the null check, if both this and calonehandlere get
        /// queued, the one that runs second finds the field null and only changes the text.
        /// </summary>
        private void calibonetimeout()
        {
            if (textBox18.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibonetimeout);
                textBox18.BeginInvoke(d);
            }
            else
            {
                textBox18.Text = "Calibration failed.";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Shows success for a true result and the k message for false. It then removes all three
        /// subscriptions before stop and destroy, so this session can no longer reach
        /// calibonetimeout through its expiry event.
        /// </summary>
        private void calonehandlere(bool result)
        {
            if (textBox18.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calonehandlere);
                textBox18.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox18.Text = "Calibration succeed!";
                else
                    textBox18.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Expiry of the Select 1 two-point calibration. It mirrors calibonetimeout, but for
        /// calibratetwosession and its handlers.
        /// </summary>
        private void calibtwotimeout()
        {
            if (textBox18.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibtwotimeout);
                textBox18.BeginInvoke(d);
            }
            else
            {
                textBox18.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibtwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(caltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }
        /// <summary>
        /// Result of the Select 1 two-point calibration. It reports on textBox18 and releases
        /// calibratetwosession the same way calonehandlere does for the one-point session.
        /// </summary>
        private void caltwohandlere(bool result)
        {
            if (textBox18.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(caltwohandlere);
                textBox18.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox18.Text = "Calibration succeed!";
                else
                    textBox18.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibtwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(caltwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Starts a two-point run on the Select 1 panel. The other panel buttons are disabled,
        /// capture (button16) and abort (button17) are enabled, step is reset and the 0%/100%
        /// prompts are set. Then the live session is created on port.Text and polls until
        /// getDOtimeout ends it.
        /// </summary>
        private void button19_Click(object sender, EventArgs e)
        {
            button18.Enabled = false;
            button19.Enabled = false;
            button21.Enabled = false;
            button35.Enabled = false;
            button16.Enabled = true;
            button17.Enabled = true;
            step = 0;
            prompt1 = "Pls put into 100%  solution.";
            prompt2 = "Pls put into 0%  solution.";
            // type is one field shared by every panel's start button, so it holds the kind of run
            // chosen by whichever start ran last.
            type = Form2.TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            // The expiry handler is attached before create so the failure branch below can remove
            // it. Everything else is attached only after create succeeds, with Select and
            // Actselect set before start.
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setusertimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 1;
                probeusercalprocesssession.Actselect = 10;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getDOhandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                probeusercalprocesssession.start();
            }
            else
            {
                // On failure only the expiry subscription exists, so only it is removed before
                // destroy. The buttons stay in the running layout set above.
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setusertimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Aborts the Select 1 run. It returns the panel to idle, stops polling, and writes oldk
        /// and oldb back through SetProbeUsercalSession. The probe therefore receives the last pair
        /// the live session read back.
        /// </summary>
        private void button17_Click(object sender, EventArgs e)
        {
            button18.Enabled = true;
            button19.Enabled = true;
            button21.Enabled = true;
            button35.Enabled = true;
            button16.Enabled = false;
            button17.Enabled = false;
            textBox18.Text = "Calibration Abort.";
            // Polling is stopped before the write session is created on the same port.Text.
            getDOtimeout();
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if(setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 1;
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
        /// Ignores the result flag. textBox18 already shows the abort message, so success and
        /// failure both just release the session.
        /// </summary>
        private void escuserhandlere(bool result)
        {
            escusertimeout();
        }
        /// <summary>
        /// Shared teardown for both abort buttons (button17_Click and button26_Click), also used
        /// directly as their expiry handler. It touches no controls, so it needs no BeginInvoke on
        /// whatever thread calls it. The null check makes the second of result and expiry do
        /// nothing.
        /// </summary>
        private void escusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(escusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(escuserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Writes the pair 1.0 and 0.0 for Select 1 through SetProbeUsercalSession, without
        /// changing any buttons. Only a true result changes textBox18. A false result or an expiry
        /// releases the session without a message.
        /// </summary>
        private void button21_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resusertimeout);
            if(setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 1;
                setprobeusercalsession.Parak = 1.0f;
                setprobeusercalsession.Parab = 0.0f;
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
        /// Shows success when the result flag says so, then releases the write session.
        /// </summary>
        private void resuserhandlere(bool result)
        {
            if (textBox18.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(resuserhandlere);
                textBox18.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox18.Text = "Set/Restore succeed!";
                // The expiry handler doubles as the teardown, so result and expiry release the
                // session through the same code.
                resusertimeout();
            }
        }
        /// <summary>
        /// Teardown for the Select 1 restore write, called from resuserhandlere on the UI thread or
        /// straight from the expiry event. It touches no controls, so either thread works.
        /// </summary>
        private void resusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resuserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Starts a one-point run on the Select 2 panel. It follows the same pattern as
        /// button19_Click, but with Select and Actselect 2, status shown on textBox21, readings on
        /// textBox22, and setuserturtimeout as the expiry handler.
        /// </summary>
        private void button22_Click(object sender, EventArgs e)
        {
            button22.Enabled = false;
            button23.Enabled = false;
            button24.Enabled = false;
            button27.Enabled = false;
            button36.Enabled = false;
            button25.Enabled = true;
            button26.Enabled = true;
            step = 0;
            prompt1 = "Pls input first cal solution:";
            prompt2 = "Pls input second cal solution:";
            type = Form2.ONE_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            // setuserturtimeout is subscribed here instead of setusertimeout, so getturtimeout can
            // remove exactly this subscription; delegate removal matches by method.
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if(probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 2;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getturstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 2;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getturhandlere);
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
        /// Starts a zero-point run on Select 2. textBox23 is set to "0", so button25_Click's parse
        /// of the standard succeeds and stores 0 in stdarray[0], matching the constant 0.0 the
        /// zero-point branch sends.
        /// </summary>
        private void button24_Click(object sender, EventArgs e)
        {
            button22.Enabled = false;
            button23.Enabled = false;
            button24.Enabled = false;
            button27.Enabled = false;
            button36.Enabled = false;
            button25.Enabled = true;
            button26.Enabled = true;
            step = 0;
            prompt1 = "Pls input 0NTU solution.";
            textBox23.Text = "0";
            type = Form2.ZERO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if(probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 2;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getturstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 2;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getturhandlere);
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
        /// Starts a two-point run on Select 2. getturstthandler shows prompt1 first, and
        /// button25_Click shows prompt2 after the first capture.
        /// </summary>
        private void button23_Click(object sender, EventArgs e)
        {
            button22.Enabled = false;
            button23.Enabled = false;
            button24.Enabled = false;
            button27.Enabled = false;
            button36.Enabled = false;
            button25.Enabled = true;
            button26.Enabled = true;
            step = 0;
            prompt1 = "Pls input first cal solution.";
            prompt2 = "Pls input second cal solution.";
            type = Form2.TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setuserturtimeout);
            if(probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 2;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getturstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 2;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getturhandlere);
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
        /// Tears down the Select 2 live session, mirroring getDOtimeout but removing the Select 2
        /// handlers. The absent-probe path, the capture button and the abort button of this panel
        /// all call it.
        /// </summary>
        private void getturtimeout()
        {
            if (null != probeusercalprocesssession)
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setuserturtimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getturhandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getturstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }
        /// <summary>
        /// Probe-status handler for Select 2, marshalled onto textBox21's thread like
        /// getstthandler. Unlike that handler, a nonzero status shows prompt1 whatever the type;
        /// button22_Click, button23_Click and button24_Click each set prompt1 to the first solution
        /// to use.
        /// </summary>
        private void getturstthandler(Byte stt)
        {
            if (textBox21.InvokeRequired)
            {
                prosttdelegate d = new prosttdelegate(getturstthandler);
                textBox21.BeginInvoke(d, stt);
            }
            else
            {
                // A status of 0 tears the session down and restores this panel's idle layout:
                // button22, button23, button24, button27 and button36 are enabled, and button25
                // and button26 are disabled.
                if (stt == 0)
                {
                    textBox21.Text = "Probe is not exist.";
                    getturtimeout();
                    button22.Enabled = true;
                    button23.Enabled = true;
                    button24.Enabled = true;
                    button27.Enabled = true;
                    button36.Enabled = true;
                    button25.Enabled = false;
                    button26.Enabled = false;
                }
                else
                {
                    textBox21.Text = prompt1;
                }
            }
        }

        /// <summary>
        /// Forwards to setusertimeout, so an expiry restarts the same shared session field. Being a
        /// separate method, its subscription can be added and removed apart from the Select 1 one.
        /// </summary>
        private void setuserturtimeout()
        {
            setusertimeout();
        }
        /// <summary>
        /// Same as getDOhandlere, but for textBox22. The six-decimal text is what button25_Click
        /// parses as the reading.
        /// </summary>
        private void getturhandlere(float dosat)
        {
            if (textBox22.InvokeRequired)
            {
                updatept1000delegate d = new updatept1000delegate(getturhandlere);
                textBox22.BeginInvoke(d, dosat);
            }
            else
            {
                textBox22.Text = String.Format("{0:f6}", dosat);
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }

        /// <summary>
        /// Capture button for the Select 2 panel. The live reading from textBox22 and the standard
        /// typed into textBox23 are stored at the same step index, then step advances and the type
        /// decides what happens next.
        /// </summary>
        private void button25_Click(object sender, EventArgs e)
        {
            float reading, standard;
            // Both are parsed in the current culture first: empty or malformed text stores nothing
            // and leaves step where it was.
            if (!float.TryParse(textBox22.Text, out reading) || !float.TryParse(textBox23.Text, out standard))
                return;
            // Example: textBox22 "12.345600" and textBox23 "20" give doarray[0] = 12.3456 and
            // stdarray[0] = 20, and step becomes 1. Because both arrays share the index, each
            // reading stays paired with its standard.
            doarray[step] = reading;
            stdarray[step++] = standard;
            // One-point: the first capture completes the run, sending doarray[0] as the reading
            // and stdarray[0] as Standtrueval along with oldk/oldb.
            if (type == Form2.ONE_POINT_TYPE)
            {
                button22.Enabled = true;
                button23.Enabled = true;
                button24.Enabled = true;
                button27.Enabled = true;
                button36.Enabled = true;
                button25.Enabled = false;
                button26.Enabled = false;
                getturtimeout();
                calibrateonesession = new CalibrateOneSession(slaveid);
                calibrateonesession.expirehandler += new OutTimeHandler(calibturonetimeout);
                if (calibrateonesession.create(port.Text))
                {
                    calibrateonesession.Select = 2;
                    calibrateonesession.Dissolveoxygen = doarray[0];
                    calibrateonesession.Standtrueval = stdarray[0];
                    calibrateonesession.Parak = oldk;
                    calibrateonesession.Parab = oldb;
                    calibrateonesession.resulthandler += new ResultHandler(calturonehandlere);
                    calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                    calibrateonesession.start();
                }
                else
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibturonetimeout);
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
            else if (type == Form2.TWO_POINT_TYPE)
            {
                // Example: a first capture of 0.5 with standard 0 and a second of 95.2 with
                // standard 100 give Freedissolveoxygen 0.5, Standtrueval2 0,
                // Saturatedissolveoxygen 95.2 and Standtrueval 100. The first pair thus goes to
                // the "2" property and the second to the plain one.
                if (step == 1)
                    textBox21.Text = prompt2;
                else if (step == 2)
                {
                    button22.Enabled = true;
                    button23.Enabled = true;
                    button24.Enabled = true;
                    button27.Enabled = true;
                    button36.Enabled = true;
                    button25.Enabled = false;
                    button26.Enabled = false;
                    getturtimeout();
                    calibratetwosession = new CalibrateTwoSession(slaveid);
                    calibratetwosession.expirehandler += new OutTimeHandler(calibturtwotimeout);
                    if (calibratetwosession.create(port.Text))
                    {
                        calibratetwosession.Select = 2;
                        calibratetwosession.Freedissolveoxygen = doarray[0];
                        calibratetwosession.Standtrueval2 = stdarray[0];
                        calibratetwosession.Saturatedissolveoxygen = doarray[1];
                        calibratetwosession.Standtrueval = stdarray[1];
                        calibratetwosession.Parak = oldk;
                        calibratetwosession.Parab = oldb;
                        calibratetwosession.resulthandler += new ResultHandler(calturtwohandlere);
                        calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                        calibratetwosession.start();
                    }
                    else
                    {
                        calibratetwosession.expirehandler -= new OutTimeHandler(calibturtwotimeout);
                        calibratetwosession.destroy();
                        calibratetwosession = null;
                    }
                }
            }
            else if (type == Form2.ZERO_POINT_TYPE)
            {
                button22.Enabled = true;
                button23.Enabled = true;
                button24.Enabled = true;
                button27.Enabled = true;
                button36.Enabled = true;
                button25.Enabled = false;
                button26.Enabled = false;
                getturtimeout();
                calibratezerosession = new CalibrateZeroSession(slaveid);
                calibratezerosession.expirehandler += new OutTimeHandler(calibturzerotimeout);
                if (calibratezerosession.create(port.Text))
                {
                    calibratezerosession.Select = 2;
                    calibratezerosession.Dissolveoxygen = doarray[0];
                    calibratezerosession.Standtrueval = 0.0f;
                    calibratezerosession.Parak = oldk;
                    calibratezerosession.Parab = oldb;
                    calibratezerosession.resulthandler += new ResultHandler(calturzerohandlere);
                    calibratezerosession.rawdatareporter += new RawDataReport(updatemessage);
                    calibratezerosession.start();
                }
                else
                {
                    calibratezerosession.expirehandler -= new OutTimeHandler(calibturzerotimeout);
                    calibratezerosession.destroy();
                    calibratezerosession = null;
                }
            }
        }
        /// <summary>
        /// Expiry of the Select 2 zero-point calibration. It reports failure on textBox21 and
        /// releases calibratezerosession on the UI thread; the null check covers a queued result
        /// that has already released it.
        /// </summary>
        private void calibturzerotimeout()
        {
            if (textBox21.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibturzerotimeout);
                textBox21.BeginInvoke(d);
            }
            else
            {
                textBox21.Text = "Calibration failed.";
                if (null != calibratezerosession)
                {
                    calibratezerosession.expirehandler -= new OutTimeHandler(calibturzerotimeout);
                    calibratezerosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratezerosession.resulthandler -= new ResultHandler(calturzerohandlere);
                    calibratezerosession.stop();
                    calibratezerosession.destroy();
                    calibratezerosession = null;
                }
            }
        }
        /// <summary>
        /// Result of the zero-point calibration. Unlike the one- and two-point handlers, a false
        /// result shows the b message instead of the k message, before the session is released.
        /// </summary>
        private void calturzerohandlere(bool result)
        {
            if (textBox21.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calturzerohandlere);
                textBox21.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox21.Text = "Calibration succeed!";
                else
                    textBox21.Text = "b out of range!";
                if (null != calibratezerosession)
                {
                    calibratezerosession.expirehandler -= new OutTimeHandler(calibturzerotimeout);
                    calibratezerosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratezerosession.resulthandler -= new ResultHandler(calturzerohandlere);
                    calibratezerosession.stop();
                    calibratezerosession.destroy();
                    calibratezerosession = null;
                }
            }
        }
        /// <summary>
        /// Expiry of the Select 2 one-point calibration. It mirrors calibonetimeout, but reports on
        /// textBox21 and removes the Select 2 handler pair.
        /// </summary>
        private void calibturonetimeout()
        {
            if (textBox21.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibturonetimeout);
                textBox21.BeginInvoke(d);
            }
            else
            {
                textBox21.Text = "Calibration failed.";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibturonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calturonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Result of the Select 2 one-point calibration. It shows success or the k message on
        /// textBox21, then releases calibrateonesession.
        /// </summary>
        private void calturonehandlere(bool result)
        {
            if (textBox21.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calturonehandlere);
                textBox21.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox21.Text = "Calibration succeed!";
                else
                    textBox21.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibturonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calturonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }
        /// <summary>
        /// Expiry of the Select 2 two-point calibration. It reports failure and releases
        /// calibratetwosession with its Select 2 handlers.
        /// </summary>
        private void calibturtwotimeout()
        {
            if (textBox21.InvokeRequired)
            {
                OutTimeHandler d = new OutTimeHandler(calibturtwotimeout);
                textBox21.BeginInvoke(d);
            }
            else
            {
                textBox21.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibturtwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calturtwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }
        /// <summary>
        /// Result of the Select 2 two-point calibration. It uses the same message and teardown
        /// pattern as calturonehandlere, but for calibratetwosession.
        /// </summary>
        private void calturtwohandlere(bool result)
        {
            if (textBox21.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(calturtwohandlere);
                textBox21.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox21.Text = "Calibration succeed!";
                else
                    textBox21.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibturtwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calturtwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }

        /// <summary>
        /// Aborts the Select 2 run. It returns the panel to idle, stops polling and writes
        /// oldk/oldb back with Select 2. It reuses escusertimeout and escuserhandlere, which do not
        /// depend on the panel.
        /// </summary>
        private void button26_Click(object sender, EventArgs e)
        {
            button22.Enabled = true;
            button23.Enabled = true;
            button24.Enabled = true;
            button27.Enabled = true;
            button36.Enabled = true;
            button25.Enabled = false;
            button26.Enabled = false;
            textBox21.Text = "Calibration Abort.";
            getturtimeout();
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if(setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 2;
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
        /// Writes the pair 1.0 and 0.0 for Select 2 through SetProbeUsercalSession. It uses its own
        /// handler pair, so only textBox21 shows the outcome.
        /// </summary>
        private void button27_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resturusertimeout);
            if(setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 2;
                setprobeusercalsession.Parak = 1.0f;
                setprobeusercalsession.Parab = 0.0f;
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
        /// Only a true result changes textBox21. Either way the call ends in resturusertimeout,
        /// which releases the write session.
        /// </summary>
        private void resturuserhandlere(bool result)
        {
            if (textBox21.InvokeRequired)
            {
                promptdelegate d = new promptdelegate(resturuserhandlere);
                textBox21.BeginInvoke(d, result);
            }
            else
            {
                if (result)
                    textBox21.Text = "Set/Restore succeed!";
                resturusertimeout();
            }
        }
        /// <summary>
        /// Teardown for the Select 2 restore write, used as its expiry handler and from
        /// resturuserhandlere. It touches no controls, so it needs no BeginInvoke.
        /// </summary>
        private void resturusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resturusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resturuserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Conductivity zero step: promptcount and ctvaluetemp are reset before the live session
        /// starts on channel 3.
        /// </summary>
        private void button28_Click(object sender, EventArgs e)
        {
            button28.Enabled = false;
            button29.Enabled = false;
            button33.Enabled = false;
            button37.Enabled = false;
            button30.Enabled = true;
            // Starting the conductivity run enables button30, button31 and button32 and disables
            // button28, button29, button33 and button37. Here three buttons are enabled, where the
            // other panels enable two.
            button31.Enabled = true;
            button32.Enabled = true;
            step = 0;
            promptcount = 0;
            prompt1 = "pls put into  0uS/cm  solution.";
            ctvaluetemp = 0.001f;
            // type is set to ONE_POINT_TYPE here, which replaces any type left by another panel's
            // start button.
            type = Form2.ONE_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            // The Select 3 session uses its own expiry, status and reading handlers. gethandler is
            // still getusercalhandlere, so this run also refreshes the shared oldk/oldb pair.
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setusercttimeout);
            if(probeusercalprocesssession.create(port.Text))
            {
                probeusercalprocesssession.Actselect = 3;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getctstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 3;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getcthandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                probeusercalprocesssession.start();
            }
			else
			{
			    // On failure only the expiry subscription exists, so only it is removed before
			    // destroy. The panel keeps the running layout set above.
			    probeusercalprocesssession.expirehandler -= new OutTimeHandler(setusercttimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
			}
        }
    }
}
