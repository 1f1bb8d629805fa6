/*
 * Runs the user-side calibration and maintenance actions of a Modbus probe over the serial port
 * named in port.Text: a stepwise conductivity calibration, reading and writing calibration k/b
 * values, getting and setting the sonde clock, reading its error byte, aborting or reading a pH
 * calibration, and starting a pt1000 read. Every action builds a session object for slaveid and
 * attaches its expire handler before create. When create succeeds it sets parameters, attaches
 * reply and raw-data handlers, and calls start. When create fails it detaches the expire handler
 * and destroys the session. Each reply or timeout reaches a cleanup method that detaches handlers,
 * stops, destroys and nulls the session field, and replies touching controls go through
 * BeginInvoke. The calibration buttons share step, promptcount, ctvaluetemp, type, pharray, earray
 * and the saved oldk/oldb.
 */
namespace ModbusRunner
{
    using System;
    using System.Windows.Forms;

    public partial class Form2 : Form
    {
        /// <summary>
        /// Ends the conductivity polling session. Every handler is detached before stop and
        /// destroy, so a late callback cannot reach the form. The null check makes repeated calls
        /// harmless, for example from both a "no probe" status and a button.
        /// </summary>
        private void getcttimeout()
        {
            if (null != probeusercalprocesssession)
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setusercttimeout);
                probeusercalprocesssession.getvalhandler -= new GetTemperatureSessionHandler(getcthandlere);
                probeusercalprocesssession.gethandler -= new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.stthandler -= new ModbusGetDissolveOxygeneHandler(getctstthandler);
                probeusercalprocesssession.rawdatareporter -= new RawDataReport(updatemessage);
                probeusercalprocesssession.stop();
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }
        /// <summary>
        /// Status callback of the conductivity polling session, marshalled onto textBox24's thread.
        /// A status of 0 means no probe: the session is torn down and the buttons go back to their
        /// idle state (28, 29, 33 and 37 on; 30, 31 and 32 off), which reverses what button29 set
        /// up.
        /// </summary>
        private void getctstthandler(byte stt)
        {
            if (textBox24.InvokeRequired)
            {
                prosttdelegate method = new prosttdelegate(getctstthandler);
                textBox24.BeginInvoke(method, new object[] { stt });
            }
            else if (stt == 0)
            {
                textBox24.Text = "Probe is not exist.";
                getcttimeout();
                button28.Enabled = true;
                button29.Enabled = true;
                button33.Enabled = true;
                button37.Enabled = true;
                button30.Enabled = false;
                button31.Enabled = false;
                button32.Enabled = false;
            }
            else
            {
                // Any nonzero status just repeats the current instruction, so the prompt set by
                // button29, button30 or button31 stays on screen while polling runs.
                textBox24.Text = prompt1;
            }
        }

        /// <summary>
        /// The polling session's expiry is passed straight to setusertimeout rather than to
        /// getcttimeout, so what happens to this session on expiry depends on that method.
        /// </summary>
        private void setusercttimeout()
        {
            setusertimeout();
        }
        /// <summary>
        /// Reading callback of the polling session. The six-decimal text written to textBox25 is
        /// the only place button30 takes a probe reading from, so a capture stores this displayed
        /// value and not a fresh read.
        /// </summary>
        private void getcthandlere(float dosat)
        {
            if (textBox25.InvokeRequired)
            {
                updatept1000delegate method = new updatept1000delegate(getcthandlere);
                textBox25.BeginInvoke(method, new object[] { dosat });
            }
            else
            {
                textBox25.Text = string.Format("{0:f6}", dosat);
                // Restarting after each reading keeps the session alive while readings keep
                // arriving, unless an abort or an absent probe tore it down after this was queued.
                if (null != probeusercalprocesssession)
                    probeusercalprocesssession.restart();
            }
        }
        /// <summary>
        /// Starts a two-point conductivity calibration. The counters and the first reference value
        /// (0 for the 0uS/cm solution) are reset before the session starts, so a status callback
        /// that shows prompt1 already finds the first instruction.
        /// </summary>
        private void button29_Click(object sender, EventArgs e)
        {
            button28.Enabled = false;
            button29.Enabled = false;
            button33.Enabled = false;
            button37.Enabled = false;
            button30.Enabled = true;
            button31.Enabled = true;
            button32.Enabled = true;
            // step and promptcount must both start at 0, because button30 and button31 choose the
            // next prompt from promptcount and decide the final check from step.
            step = 0;
            promptcount = 0;
            prompt1 = "pls put into  0uS/cm  solution.";
            ctvaluetemp = 0.0f;
            type = TWO_POINT_TYPE;
            probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
            // The expire handler is attached before create, so the failure branch must detach it
            // before destroy.
            probeusercalprocesssession.expirehandler += new OutTimeHandler(setusercttimeout);
            if (probeusercalprocesssession.create(port.Text))
            {
                // Actselect and Select are both set to 3, the same Select value the other
                // conductivity sessions in this file use.
                probeusercalprocesssession.Actselect = 3;
                probeusercalprocesssession.stthandler += new ModbusGetDissolveOxygeneHandler(getctstthandler);
                probeusercalprocesssession.gethandler += new GetSequentialDataSessionHandler(getusercalhandlere);
                probeusercalprocesssession.Select = 3;
                probeusercalprocesssession.getvalhandler += new GetTemperatureSessionHandler(getcthandlere);
                probeusercalprocesssession.rawdatareporter += new RawDataReport(updatemessage);
                // The session now sends status, readings and k/b data to this form until
                // getcttimeout detaches them.
                probeusercalprocesssession.start();
            }
            else
            {
                probeusercalprocesssession.expirehandler -= new OutTimeHandler(setusercttimeout);
                probeusercalprocesssession.destroy();
                probeusercalprocesssession = null;
            }
        }

        /// <summary>
        /// Worked two-point case: presses at promptcount 0 and 1 store (0, r0) and (0.084, r1) and
        /// leave step at 2. If button31 then skips prompts 2 and 3, the final check finds step 2
        /// and calibrates. If this button is pressed at promptcount 3 instead, a further pair is
        /// stored first, step becomes 3 or more, and the old k/b are written back instead.
        /// </summary>
        private void button30_Click(object sender, EventArgs e)
        {
            // Each press of this button stores one calibration pair. The first value is the
            // reference value of the solution the operator was asked to use, and the second is the
            // last probe reading shown in textBox25. The first pair is (0, reading) because
            // button29 sets ctvaluetemp to 0 for the 0uS/cm prompt. A press before the first
            // reading is shown stores nothing.
            float reading;
            if (!float.TryParse(textBox25.Text, out reading))
                return;
            // The reference value is stored at the same index as the reading, so pharray[i] and
            // earray[i] always form one pair.
            pharray[step] = ctvaluetemp;
            // step counts only the points actually captured, while promptcount counts the prompts
            // shown. They diverge when button31 skips a prompt, and the point-count checks further
            // down compare step, not promptcount.
            earray[step++] = reading;
            // This test stands apart from the else-if chain below. At promptcount 0 only this
            // block sets the next prompt, and at 1 to 3 only the chain applies.
            if (promptcount == 0)
            {
                textBox24.Text = "pls put into  84uS/cm  solution";
                ctvaluetemp = 0.084f;
            }
            if (promptcount == 1)
            {
                textBox24.Text = "pls put into  1.413mS/cm  solution";
                ctvaluetemp = 1.413f;
            }
            else if (promptcount == 2)
            {
                textBox24.Text = "pls put into  12.88mS/cm  solution";
                ctvaluetemp = 12.88f;
            }
            else if (promptcount == 3)
            {
                // Fourth press: the buttons return to idle and polling ends before any writing
                // session is built, so the capture and the write never use the port together.
                button28.Enabled = true;
                button29.Enabled = true;
                button33.Enabled = true;
                button37.Enabled = true;
                button30.Enabled = false;
                button31.Enabled = false;
                button32.Enabled = false;
                getcttimeout();
                // The number of stored pairs is checked against the calibration type: one-point
                // needs exactly one pair and two-point exactly two.
                if (type == ONE_POINT_TYPE)
                {
                    if (step != 1)
                    {
                        // On a count mismatch the probe is given back oldk and oldb through a
                        // SetProbeUsercalSession, the same restore that button32 performs on
                        // abort.
                        textBox24.Text = "Points not match.";
                        setprobeusercalsession = new SetProbeUsercalSession(slaveid);
                        setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
                        if (setprobeusercalsession.create(port.Text))
                        {
                            setprobeusercalsession.Select = 3;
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
                    else
                    {
                        // One-point calibration sends the single stored reading and its reference
                        // value together with the current k/b.
                        calibrateonesession = new CalibrateOneSession(slaveid);
                        calibrateonesession.expirehandler += new OutTimeHandler(calibctonetimeout);
                        if (calibrateonesession.create(port.Text))
                        {
                            calibrateonesession.Select = 3;
                            calibrateonesession.Dissolveoxygen = earray[0];
                            calibrateonesession.Standtrueval = pharray[0];
                            calibrateonesession.Parak = oldk;
                            calibrateonesession.Parab = oldb;
                            calibrateonesession.resulthandler += new ResultHandler(calctonehandlere);
                            calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                            calibrateonesession.start();
                        }
                        else
                        {
                            calibrateonesession.expirehandler -= new OutTimeHandler(calibctonetimeout);
                            calibrateonesession.destroy();
                            calibrateonesession = null;
                        }
                    }
                }
                else if (type == TWO_POINT_TYPE)
                {
                    if (step != 2)
                    {
                        // Same restore as in the one-point mismatch, with escusertimeout and
                        // escuserhandlere finishing the session.
                        textBox24.Text = "Points not match.";
                        setprobeusercalsession = new SetProbeUsercalSession(slaveid);
                        setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
                        if (setprobeusercalsession.create(port.Text))
                        {
                            setprobeusercalsession.Select = 3;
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
                    else if (step == 2)
                    {
                        // Two-point calibration sends both pairs and the old k/b, and
                        // calcttwohandlere or calibcttwotimeout ends the session.
                        calibratetwosession = new CalibrateTwoSession(slaveid);
                        calibratetwosession.expirehandler += new OutTimeHandler(calibcttwotimeout);
                        if (calibratetwosession.create(port.Text))
                        {
                            calibratetwosession.Select = 3;
                            // The first captured pair goes to Freedissolveoxygen and
                            // Standtrueval2, and the second goes to Saturatedissolveoxygen and
                            // Standtrueval.
                            calibratetwosession.Freedissolveoxygen = earray[0];
                            calibratetwosession.Standtrueval2 = pharray[0];
                            calibratetwosession.Saturatedissolveoxygen = earray[1];
                            calibratetwosession.Standtrueval = pharray[1];
                            calibratetwosession.Parak = oldk;
                            calibratetwosession.Parab = oldb;
                            calibratetwosession.resulthandler += new ResultHandler(calcttwohandlere);
                            calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                            calibratetwosession.start();
                        }
                        else
                        {
                            calibratetwosession.expirehandler -= new OutTimeHandler(calibcttwotimeout);
                            calibratetwosession.destroy();
                            calibratetwosession = null;
                        }
                    }
                }
            }
            // promptcount advances on every press, including the final one, so the prompt sequence
            // runs 0 to 3 and then ends the procedure.
            promptcount++;
        }

        /// <summary>
        /// Skips the current prompt without storing a pair: it sets the same next prompt and
        /// reference value as button30 but never advances step. Only promptcount moves, so skipping
        /// lets an operator leave out solutions while step still counts real captures.
        /// </summary>
        private void button31_Click(object sender, EventArgs e)
        {
            if (promptcount == 0)
            {
                textBox24.Text = "pls put into  84uS/cm  solution.";
                ctvaluetemp = 0.084f;
            }
            if (promptcount == 1)
            {
                textBox24.Text = "pls put into  1.413mS/cm  solution.";
                ctvaluetemp = 1.413f;
            }
            else if (promptcount == 2)
            {
                textBox24.Text = "pls put into  12.88mS/cm  solution.";
                ctvaluetemp = 12.88f;
            }
            else if (promptcount == 3)
            {
                button28.Enabled = true;
                button29.Enabled = true;
                button33.Enabled = true;
                button37.Enabled = true;
                button30.Enabled = false;
                button31.Enabled = false;
                button32.Enabled = false;
                getcttimeout();
                if (type == ONE_POINT_TYPE)
                {
                    // Unlike button30, a mismatch here only shows the message and writes nothing
                    // back, so the probe keeps whatever k/b it had when polling stopped.
                    if (step != 1) textBox24.Text = "Points not match.";
                    else
                    {
                        calibrateonesession = new CalibrateOneSession(slaveid);
                        calibrateonesession.expirehandler += new OutTimeHandler(calibctonetimeout);
                        if (calibrateonesession.create(port.Text))
                        {
                            calibrateonesession.Select = 3;
                            calibrateonesession.Dissolveoxygen = earray[0];
                            calibrateonesession.Standtrueval = pharray[0];
                            calibrateonesession.Parak = oldk;
                            calibrateonesession.Parab = oldb;
                            calibrateonesession.resulthandler += new ResultHandler(calctonehandlere);
                            calibrateonesession.rawdatareporter += new RawDataReport(updatemessage);
                            calibrateonesession.start();
                        }
                        else
                        {
                            calibrateonesession.expirehandler -= new OutTimeHandler(calibctonetimeout);
                            calibrateonesession.destroy();
                            calibrateonesession = null;
                        }
                    }
                }
                else if (type == TWO_POINT_TYPE)
                {
                    // The inner step == 2 test always holds once step != 2 is false. Either way,
                    // the two-point write uses the first two stored pairs.
                    if (step != 2) textBox24.Text = "Points not match.";
                    else if (step == 2)
                    {
                        calibratetwosession = new CalibrateTwoSession(slaveid);
                        calibratetwosession.expirehandler += new OutTimeHandler(calibcttwotimeout);
                        if (calibratetwosession.create(port.Text))
                        {
                            calibratetwosession.Select = 3;
                            calibratetwosession.Freedissolveoxygen = earray[0];
                            calibratetwosession.Standtrueval2 = pharray[0];
                            calibratetwosession.Saturatedissolveoxygen = earray[1];
                            calibratetwosession.Standtrueval = pharray[1];
                            calibratetwosession.Parak = oldk;
                            calibratetwosession.Parab = oldb;
                            calibratetwosession.resulthandler += new ResultHandler(calcttwohandlere);
                            calibratetwosession.rawdatareporter += new RawDataReport(updatemessage);
                            calibratetwosession.start();
                        }
                        else
                        {
                            calibratetwosession.expirehandler -= new OutTimeHandler(calibcttwotimeout);
                            calibratetwosession.destroy();
                            calibratetwosession = null;
                        }
                    }
                }
            }
            promptcount++;
        }

        /// <summary>
        /// Expiry of the one-point calibration write, marshalled to the UI thread. It shows failure
        /// and frees the session.
        /// </summary>
        private void calibctonetimeout()
        {
            if (textBox24.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(calibctonetimeout);
                textBox24.BeginInvoke(method);
            }
            else
            {
                textBox24.Text = "Calibration failed.";
                // Either this timeout or calctonehandlere may run first. The null check lets
                // whichever runs second do nothing.
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibctonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calctonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }
        /// <summary>
        /// Result of the one-point write. A false result is shown as "k out of range!", and either
        /// way the session is torn down exactly as on timeout.
        /// </summary>
        private void calctonehandlere(bool result)
        {
            if (textBox24.InvokeRequired)
            {
                promptdelegate method = new promptdelegate(calctonehandlere);
                textBox24.BeginInvoke(method, new object[] { result });
            }
            else
            {
                if (result)
                    textBox24.Text = "Calibration succeed!";
                else
                    textBox24.Text = "k out of range!";
                if (null != calibrateonesession)
                {
                    calibrateonesession.expirehandler -= new OutTimeHandler(calibctonetimeout);
                    calibrateonesession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibrateonesession.resulthandler -= new ResultHandler(calctonehandlere);
                    calibrateonesession.stop();
                    calibrateonesession.destroy();
                    calibrateonesession = null;
                }
            }
        }

        /// <summary>
        /// Expiry of the two-point calibration write. It mirrors calibctonetimeout but works on
        /// calibratetwosession and its handler pair.
        /// </summary>
        private void calibcttwotimeout()
        {
            if (textBox24.InvokeRequired)
            {
                MethodInvoker method = new MethodInvoker(calibcttwotimeout);
                textBox24.BeginInvoke(method);
            }
            else
            {
                textBox24.Text = "Calibration failed.";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibcttwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calcttwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }
        /// <summary>
        /// Result of the two-point write, handled like calctonehandlere, with the same null guard
        /// against a timeout that already cleaned up.
        /// </summary>
        private void calcttwohandlere(bool result)
        {
            if (textBox24.InvokeRequired)
            {
                promptdelegate method = new promptdelegate(calcttwohandlere);
                textBox24.BeginInvoke(method, new object[] { result });
            }
            else
            {
                if (result)
                    textBox24.Text = "Calibration succeed!";
                else
                    textBox24.Text = "k out of range!";
                if (null != calibratetwosession)
                {
                    calibratetwosession.expirehandler -= new OutTimeHandler(calibcttwotimeout);
                    calibratetwosession.rawdatareporter -= new RawDataReport(updatemessage);
                    calibratetwosession.resulthandler -= new ResultHandler(calcttwohandlere);
                    calibratetwosession.stop();
                    calibratetwosession.destroy();
                    calibratetwosession = null;
                }
            }
        }
        /// <summary>
        /// Aborts a running conductivity calibration from any step. The UI goes idle, polling
        /// stops, and the k/b saved before calibration are written back to the probe.
        /// </summary>
        private void button32_Click(object sender, EventArgs e)
        {
            button28.Enabled = true;
            button29.Enabled = true;
            button33.Enabled = true;
            button37.Enabled = true;
            button30.Enabled = false;
            button31.Enabled = false;
            button32.Enabled = false;
            textBox24.Text = "Calibration Abort.";
            // Polling must be stopped before the restore session is created, so the two sessions
            // are never open on the port at once.
            getcttimeout();
            // setprobeusercalsession is shared by this abort, the mismatch restores in button30
            // and button33. Each cleanup detaches only its own handler set, so the session in the
            // field must belong to the path whose handlers fire.
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(escusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 3;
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
        /// Writes k = 1.0 and b = 0.0 with Select 3, overwriting the conductivity values without
        /// reference to oldk/oldb.
        /// </summary>
        private void button33_Click(object sender, EventArgs e)
        {
            setprobeusercalsession = new SetProbeUsercalSession(slaveid);
            setprobeusercalsession.expirehandler += new OutTimeHandler(resctusertimeout);
            if (setprobeusercalsession.create(port.Text))
            {
                setprobeusercalsession.Select = 3;
                setprobeusercalsession.Parak = 1.0f;
                setprobeusercalsession.Parab = 0.0f;
                setprobeusercalsession.handler += new ResultHandler(resctuserhandlere);
                setprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                // resctuserhandlere or resctusertimeout ends this session. Both go through
                // resctusertimeout for teardown.
                setprobeusercalsession.start();
            }
            else
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resctusertimeout);
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// A true result is shown as success, and the session is then closed through the timeout
        /// cleanup.
        /// </summary>
        private void resctuserhandlere(bool result)
        {
            if (textBox24.InvokeRequired)
            {
                promptdelegate method = new promptdelegate(resctuserhandlere);
                textBox24.BeginInvoke(method, new object[] { result });
            }
            else
            {
                if (result)
                    textBox24.Text = "Set/Restore succeed!";
                resctusertimeout();
            }
        }
        /// <summary>
        /// Teardown for the button33 write, used on both expiry and reply. The null check makes the
        /// second call a no-op when both arrive.
        /// </summary>
        private void resctusertimeout()
        {
            if (null != setprobeusercalsession)
            {
                setprobeusercalsession.expirehandler -= new OutTimeHandler(resctusertimeout);
                setprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setprobeusercalsession.handler -= new ResultHandler(resctuserhandlere);
                setprobeusercalsession.stop();
                setprobeusercalsession.destroy();
                setprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Reads stored k/b with Select 1 into textBox26/textBox27. button36 and button37 do the
        /// same with Select 2 and 3, all through the same getprobeusercalsession field.
        /// </summary>
        private void button35_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getuserhandler);
                // Select decides which stored k/b pair the reply carries. The handlers attached
                // here must match those detached in getusertimeout.
                getprobeusercalsession.Select = 1;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Shows k and b with six decimals on the UI thread, then ends the session at once, because
        /// a single reply is all this read expects.
        /// </summary>
        private void getuserhandler(float k, float b)
        {
            if (textBox26.InvokeRequired)
            {
                updatephcaldelegate method = new updatephcaldelegate(getuserhandler);
                textBox26.BeginInvoke(method, new object[] { k, b });
            }
            else
            {
                textBox26.Text = string.Format("{0:f6}", k);
                textBox27.Text = string.Format("{0:f6}", b);
                getusertimeout();
            }
        }

        /// <summary>
        /// Cleanup for the Select 1 read. It detaches getuserhandler, so it only fully cleans a
        /// session started by button35.
        /// </summary>
        private void getusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getuserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Same read as button35 with Select 2, shown in textBox28/textBox29 and cleaned up by
        /// getturusertimeout.
        /// </summary>
        private void button36_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getturusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getturuserhandler);
                getprobeusercalsession.Select = 2;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getturusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Shows the Select 2 k/b pair and closes the read session after its one reply.
        /// </summary>
        private void getturuserhandler(float k, float b)
        {
            if (textBox28.InvokeRequired)
            {
                updatephcaldelegate method = new updatephcaldelegate(getturuserhandler);
                textBox28.BeginInvoke(method, new object[] { k, b });
            }
            else
            {
                textBox28.Text = string.Format("{0:f6}", k);
                textBox29.Text = string.Format("{0:f6}", b);
                getturusertimeout();
            }
        }

        /// <summary>
        /// Cleanup tied to the Select 2 handlers. A session started by another read button keeps
        /// its own handlers if this runs on it.
        /// </summary>
        private void getturusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getturusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getturuserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }

        /// <summary>
        /// Same read with Select 3, the conductivity pair, shown in textBox30/textBox31. It is one
        /// of the buttons left enabled while no calibration runs.
        /// </summary>
        private void button37_Click(object sender, EventArgs e)
        {
            getprobeusercalsession = new GetProbeUsercalSession(slaveid);
            getprobeusercalsession.expirehandler += new OutTimeHandler(getctusertimeout);
            if (getprobeusercalsession.create(port.Text))
            {
                getprobeusercalsession.gethandler += new GetSequentialDataSessionHandler(getctuserhandler);
                getprobeusercalsession.Select = 3;
                getprobeusercalsession.rawdatareporter += new RawDataReport(updatemessage);
                getprobeusercalsession.start();
            }
            else
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getctusertimeout);
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Shows the conductivity k/b pair and ends the read session straight away.
        /// </summary>
        private void getctuserhandler(float k, float b)
        {
            if (textBox30.InvokeRequired)
            {
                updatephcaldelegate method = new updatephcaldelegate(getctuserhandler);
                textBox30.BeginInvoke(method, new object[] { k, b });
            }
            else
            {
                textBox30.Text = string.Format("{0:f6}", k);
                textBox31.Text = string.Format("{0:f6}", b);
                getctusertimeout();
            }
        }

        /// <summary>
        /// Cleanup for the Select 3 read, with the same null guard so a reply and an expiry cannot
        /// free the session twice.
        /// </summary>
        private void getctusertimeout()
        {
            if (null != getprobeusercalsession)
            {
                getprobeusercalsession.expirehandler -= new OutTimeHandler(getctusertimeout);
                getprobeusercalsession.gethandler -= new GetSequentialDataSessionHandler(getctuserhandler);
                getprobeusercalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getprobeusercalsession.stop();
                getprobeusercalsession.destroy();
                getprobeusercalsession = null;
            }
        }
        /// <summary>
        /// Reads the sonde clock. slaveid is reparsed from AddressID here, so this and later
        /// sessions go to whatever address is typed. byte.Parse throws on text that is not a number
        /// from 0 to 255.
        /// </summary>
        private void button38_Click(object sender, EventArgs e)
        {
            slaveid = byte.Parse(AddressID.Text);
            gettmsession = new GetTMSession(slaveid);
            gettmsession.expirehandler += new OutTimeHandler(gettimetimeout);
            if (gettmsession.create(port.Text))
            {
                gettmsession.gethandler += new GetSONDETIMESessionHandler(gettimehandler);
                gettmsession.rawdatareporter += new RawDataReport(updatemessage);
                gettmsession.start();
            }
            else
            {
                gettmsession.expirehandler -= new OutTimeHandler(gettimetimeout);
                gettmsession.destroy();
                gettmsession = null;
            }
        }
        /// <summary>
        /// Cleanup for the clock read. The null check makes the second call harmless when
        /// gettimehandler runs again after BeginInvoke.
        /// </summary>
        private void gettimetimeout()
        {
            if (null != gettmsession)
            {
                gettmsession.gethandler -= new GetSONDETIMESessionHandler(gettimehandler);
                gettmsession.rawdatareporter -= new RawDataReport(updatemessage);
                gettmsession.expirehandler -= new OutTimeHandler(gettimetimeout);
                gettmsession.stop();
                gettmsession.destroy();
                gettmsession = null;
            }
        }
        /// <summary>
        /// The session is closed before marshalling. When the call is re-queued onto the UI thread,
        /// the repeated cleanup finds a null field and only the text is written.
        /// </summary>
        private void gettimehandler(string time)
        {
            gettimetimeout();
            if (textBox32.InvokeRequired)
            {
                updatemessagedelegate method = new updatemessagedelegate(gettimehandler);
                textBox32.BeginInvoke(method, new object[] { time });
            }
            else textBox32.Text = time;
        }

        /// <summary>
        /// Sends the time typed in textBox32 to the sonde. Each pair of characters is packed into
        /// one byte as two decimal digits in the high and low nibble.
        /// </summary>
        private void button39_Click(object sender, EventArgs e)
        {
            // The text must hold all 17 characters "yy.MM.dd hh:mm:ss"; a shorter one sends nothing.
            if (textBox32.Text.Length < 17) return;
            // temp has eight bytes, but only indices 0 to 4 and 6 are filled. Indices 5 and 7 stay
            // 0 when sent.
            byte[] temp = new byte[8];
            byte[] temp1 = new byte[17];
            char[] c = textBox32.Text.ToCharArray();
            for (int i = 0; i < 17; i++)
            {
                // Each character becomes its digit value by subtracting '0' (0x30).
                temp1[i] = (byte)(c[i] - 0x30);
            }
            // Worked packing: the characters "2" and "3" become 2 and 3, and 2 * 0x10 + 3 gives
            // 0x23. Characters 2, 5, 8, 11 and 14 are separators and are skipped. The seconds pair
            // ends up in temp[0] and the leading pair in temp[6].
            temp[6] = (byte)(temp1[0] * 0x10 + temp1[1]);
            temp[4] = (byte)(temp1[3] * 0x10 + temp1[4]);
            temp[3] = (byte)(temp1[6] * 0x10 + temp1[7]);
            temp[2] = (byte)(temp1[9] * 0x10 + temp1[10]);
            temp[1] = (byte)(temp1[12] * 0x10 + temp1[13]);
            temp[0] = (byte)(temp1[15] * 0x10 + temp1[16]);
            // The address is reread here, just as in button38, and it may throw before any session
            // is built.
            slaveid = byte.Parse(AddressID.Text);
            if (textBox32.Text != "")
            {
                settmsession = new SetTMSession(slaveid);
                settmsession.expirehandler += new OutTimeHandler(settimetimeout);
                if (settmsession.create(port.Text))
                {
                    // Time must be set before start so the session sends the packed bytes.
                    settmsession.Time = temp;
                    settmsession.setsnhandler += new StopSeqSessionHandler(settimehandler);
                    settmsession.rawdatareporter += new RawDataReport(updatemessage);
                    settmsession.start();
                }
                else
                {
                    settmsession.expirehandler -= new OutTimeHandler(settimetimeout);
                    settmsession.destroy();
                    settmsession = null;
                }
            }
        }
        /// <summary>
        /// Cleanup for the clock write, called on expiry and by settimehandler when the write is
        /// acknowledged.
        /// </summary>
        private void settimetimeout()
        {
            if (null != settmsession)
            {
                settmsession.expirehandler -= new OutTimeHandler(settimetimeout);
                settmsession.setsnhandler -= new StopSeqSessionHandler(settimehandler);
                settmsession.rawdatareporter -= new RawDataReport(updatemessage);
                settmsession.stop();
                settmsession.destroy();
                settmsession = null;
            }
        }
        /// <summary>
        /// The acknowledgement carries no data, so it only closes the session.
        /// </summary>
        private void settimehandler()
        {
            settimetimeout();
        }
        /// <summary>
        /// Reads the sonde error byte from the address in AddressID and shows it as text in
        /// textBox33 through geterrorhandlere.
        /// </summary>
        private void button40_Click(object sender, EventArgs e)
        {
            slaveid = byte.Parse(AddressID.Text);
            getsondeerrsession = new GetSondeErrSession(slaveid);
            getsondeerrsession.expirehandler += new OutTimeHandler(geterrortimeout);
            if (getsondeerrsession.create(port.Text))
            {
                getsondeerrsession.stthandler += new ModbusGetDissolveOxygeneHandler(geterrorhandlere);
                getsondeerrsession.rawdatareporter += new RawDataReport(updatemessage);
                getsondeerrsession.start();
            }
            else
            {
                getsondeerrsession.expirehandler -= new OutTimeHandler(geterrortimeout);
                getsondeerrsession.destroy();
                getsondeerrsession = null;
            }
        }
        private void geterrortimeout()
        {
            if (null != getsondeerrsession)
            {
                getsondeerrsession.expirehandler -= new OutTimeHandler(geterrortimeout);
                getsondeerrsession.stthandler -= new ModbusGetDissolveOxygeneHandler(geterrorhandlere);
                getsondeerrsession.rawdatareporter -= new RawDataReport(updatemessage);
                getsondeerrsession.stop();
                getsondeerrsession.destroy();
                getsondeerrsession = null;
            }
        }
        /// <summary>
        /// The session is freed before marshalling. The re-queued call then finds the field null
        /// and only decodes the byte.
        /// </summary>
        private void geterrorhandlere(byte data)
        {
            geterrortimeout();
            string s;
            if (textBox33.InvokeRequired)
            {
                prosttdelegate method = new prosttdelegate(geterrorhandlere);
                textBox33.BeginInvoke(method, new object[] { data });
            }
            else
            {

                s = " ";
                // Only one message is shown, chosen by the first matching test from bit 0x1 up to
                // 0x10. For example, 0x06 shows only the humidity text because 0x2 is tested
                // before 0x4. A value with none of these five bits but not 0 leaves a single
                // space.
                if (data == 0)
                    s = "No error";
                else if ((data & 0x1) == 1)
                    s = "Wiper Problem\t";
                else if ((data & 0x2) == 2)
                    s += "Humidity conmunication issue\t";
                else if ((data & 0x4) == 4)
                    s += "Bad Voltage\t";
                else if ((data & 0x8) == 8)
                    s += "Communication issue\t";
                else if ((data & 0x10) == 0x10)
                    s += "Sonde has water\t";
                textBox33.Text = s;
            }
        }
        /// <summary>
        /// Aborts a pH calibration. The controls switch over (2, 3 and 41 off; 4, 5 and 6 on), the
        /// online pH session is ended through getonlinephtimeout, and the six saved points oldp1 to
        /// oldp6 are written back.
        /// </summary>
        private void button41_Click(object sender, EventArgs e)
        {
            textBox8.Text = "Calibration Abort.";
            getonlinephtimeout();
            button2.Enabled = false;
            button3.Enabled = false;
            button41.Enabled = false;
            button6.Enabled = true;
            button4.Enabled = true;
            button5.Enabled = true;
            // The pH restore session is created only after getonlinephtimeout has run, so the two
            // sessions do not overlap.
            setphcalsession = new SetphcalSession(slaveid);
            setphcalsession.expirehandler += new OutTimeHandler(escphtimeout);
            if (setphcalsession.create(port.Text))
            {
                setphcalsession.Firstp = oldp1;
                setphcalsession.Secondp = oldp2;
                setphcalsession.Thirdp = oldp3;
                setphcalsession.Forthp = oldp4;
                setphcalsession.Fifthp = oldp5;
                setphcalsession.Sixthp = oldp6;
                setphcalsession.handler += new ResultHandler(escphhandlere);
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
        /// The result of the pH restore is not shown. Success and failure both only close the
        /// session.
        /// </summary>
        private void escphhandlere(bool result)
        {
            escphtimeout();
        }
        /// <summary>
        /// Shared teardown for the pH restore. It serves as both the expiry handler and the reply
        /// path, and the null check makes the later of the two a no-op.
        /// </summary>
        private void escphtimeout()
        {
            if (null != setphcalsession)
            {
                setphcalsession.expirehandler -= new OutTimeHandler(escphtimeout);
                setphcalsession.rawdatareporter -= new RawDataReport(updatemessage);
                setphcalsession.handler -= new ResultHandler(escphhandlere);
                setphcalsession.stop();
                setphcalsession.destroy();
                setphcalsession = null;
            }
        }

        /// <summary>
        /// Reads the six stored pH calibration values. Unlike the k/b reads, this session gets no
        /// Select value.
        /// </summary>
        private void button42_Click(object sender, EventArgs e)
        {
            getphcalsession = new GetphcalSession(slaveid);
            getphcalsession.expirehandler += new OutTimeHandler(getphusertimeout);
            if (getphcalsession.create(port.Text))
            {
                getphcalsession.gethandler += new GetpHcalibSessionHandler(getphuserhandler);
                getphcalsession.rawdatareporter += new RawDataReport(updatemessage);
                getphcalsession.start();
            }
            else
            {
                getphcalsession.expirehandler -= new OutTimeHandler(getphusertimeout);
                getphcalsession.destroy();
                getphcalsession = null;
            }
        }
        /// <summary>
        /// Writes the six values with six decimals into textBox35 to textBox40 on the UI thread,
        /// then frees the session after this single reply.
        /// </summary>
        private void getphuserhandler(float p1, float p2, float p3, float p4, float p5, float p6)
        {
            if (textBox35.InvokeRequired)
            {
                updatephcaldelegate1 method = new updatephcaldelegate1(getphuserhandler);
                textBox35.BeginInvoke(method, new object[] { p1, p2, p3, p4, p5, p6 });
            }
            else
            {
                textBox35.Text = string.Format("{0:f6}", p1);
                textBox36.Text = string.Format("{0:f6}", p2);
                textBox37.Text = string.Format("{0:f6}", p3);
                textBox38.Text = string.Format("{0:f6}", p4);
                textBox39.Text = string.Format("{0:f6}", p5);
                textBox40.Text = string.Format("{0:f6}", p6);
                getphusertimeout();
            }
        }

        /// <summary>
        /// Cleanup for the pH read, reached from the reply or on expiry, with a null guard against
        /// running twice.
        /// </summary>
        private void getphusertimeout()
        {
            if (null != getphcalsession)
            {
                getphcalsession.expirehandler -= new OutTimeHandler(getphusertimeout);
                getphcalsession.gethandler -= new GetpHcalibSessionHandler(getphuserhandler);
                getphcalsession.rawdatareporter -= new RawDataReport(updatemessage);
                getphcalsession.stop();
                getphcalsession.destroy();
                getphcalsession = null;
            }
        }
        /// <summary>
        /// Reads through a Getpt1000Session. Its reply and its timeout are routed to the getpt1000user
        /// handlers.
        /// </summary>
        private void button43_Click(object sender, EventArgs e)
        {
            getpt1000session = new Getpt1000Session(slaveid);
            getpt1000session.expirehandler += new OutTimeHandler(getpt1000usertimeout);
            if (getpt1000session.create(port.Text))
            {
                getpt1000session.gethandler += new GetSequentialDataSessionHandler(getpt1000userhandler);
                getpt1000session.rawdatareporter += new RawDataReport(updatemessage);
                getpt1000session.start();
            }
            else
            {
                // After a failed create only the expire handler is attached, so only that one is
                // removed. Clearing the field lets later null checks see that no session exists.
                getpt1000session.expirehandler -= new OutTimeHandler(getpt1000usertimeout);
                getpt1000session.destroy();
                getpt1000session = null;
            }
        }
    }
}
