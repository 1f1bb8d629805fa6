/*
 * Runs device calibration and read-outs from button clicks. Each action builds a session for the
 * slave id typed in AddressID, opens it on the port named in port.Text, attaches callbacks and
 * starts it; result and expiry callbacks detach those callbacks, then stop, destroy and null the
 * session field. Callbacks that touch controls re-post themselves with BeginInvoke when called off
 * the UI thread. The pH run is a state machine: button5 or button4 opens a live-reading session;
 * button2 and button3 walk the 4.00, 6.86 and 9.18 prompts through promptcount and fill pharray,
 * earray and temparray through step; the third press hands the points to a three- or two-point
 * calibration session. The temperature-probe calibration uses pt1000count over two presses of
 * button8, and getallvaluesession is shared by the resistance and humidity reads.
 */
using System;
using System.Windows.Forms;


namespace ModbusRunner
{
	public partial class Form2 : Form
	{
		/// <summary>
		/// Status callback of the live pH session. A zero status releases the session and puts the
		/// buttons back in the idle set, as the final step press does; any other status only shows
		/// the 4.00 prompt, matching the phvaluetemp set by the start.
		/// </summary>
		private	void getphstthandler(byte stt)
		{
			if( this.textBox8.InvokeRequired )
			{
				// Replays the call with the same status on the UI thread; BeginInvoke does not
				// wait, so the session's thread returns at once.
				prosttdelegate d = new prosttdelegate(getphstthandler);
				this.textBox8.BeginInvoke(d, new object[] { stt });
			}
			else
			{
				if(0==stt)
				{
					this.textBox8.Text = "Probe is not exist.";
					// Handlers are detached before the session is stopped, so this session sends
					// no further status or readings to the form.
					getonlinephtimeout();
				
					this.button2.Enabled = false;
					this.button3.Enabled = false;
					this.button41.Enabled = false;
					this.button4.Enabled = true;
					this.button5.Enabled = true;
					this.button6.Enabled = true;
				}
				
				else
				{
					this.textBox8.Text = "pls put into  ph4.00  solution";

				}
			}
		}
		//###############################################################//
		private void getphcaltimeout()
		{
			// An expiry of the live-reading session is treated as "keep polling" rather than a
			// failure. The session is restarted, and it is only ended by an explicit teardown; the
			// expiry runs on the guard thread, so the field is read once, as the UI may clear it.
			pHUsercalProcessSession session = pHusercalprocesssession;
			if(null!=session)
				session.restart();
		}
		//###############################################//
		private void getphparahandlere(float p1, float p2, float p3, float p4, float p5, float p6)
		{
			// Caches the device's six current parameters. The three-point hand-off passes oldp1,
			// oldp2, oldp3, oldp5 and oldp6; the two-point hand-off passes oldp5 and oldp6 or
			// oldp2 and oldp3, depending on the skipped buffer. If no parameters arrive before the
			// final press, the fields keep their earlier values.
			oldp1 = p1;
			oldp2 = p2;
			oldp3 = p3;
			oldp4 = p4;
			oldp5 = p5;
			oldp6 = p6;
		}
		//###############################################//
		private void getonlinephtimeout()
		{
			// Does nothing when no live session is open, so the zero-status path and both
			// final-press paths can call it without checking.
			if(null!=pHusercalprocesssession)
			{
				// Detaching before stop keeps later events from reaching the form; a reading
				// already queued through BeginInvoke still runs, which is why getonlinehandlere
				// checks the field for null.
				pHusercalprocesssession.expirehandler -= getphcaltimeout;
				pHusercalprocesssession.gethandler -= getphparahandlere;
				pHusercalprocesssession.rawdatareporter -= updatemessage;
				pHusercalprocesssession.stthandler -= getphstthandler;
				pHusercalprocesssession.getvalhandler -= getonlinehandlere;
				pHusercalprocesssession.stop();
				pHusercalprocesssession.destroy();
				pHusercalprocesssession = null;
			}
		}
		private void button5_Click(object sender, System.EventArgs e)
		{
			// byte.Parse throws on text that is not a number from 0 to 255; this happens before
			// any button or counter changes, so the form stays as it was.
			slaveid = byte.Parse(this.AddressID.Text);

			// Switches to the calibrating set: the step buttons go on and the start and restore
			// buttons go off until the run ends or a zero status arrives.
			this.button2.Enabled = true;
			this.button3.Enabled = true;
			this.button41.Enabled = true;
			this.button4.Enabled = false;
			this.button5.Enabled = false;
			this.button6.Enabled = false;
			
			// Resets the state machine: step indexes the point arrays, promptcount counts step
			// presses of both buttons, and phvaluetemp holds the pH of the buffer now prompted.
			step = 0;
			promptcount = 0;
			phvaluetemp = 4.00f;
			// Defaults to three-point calibration; button4 starts the same run as two-point.
			type = THREE_POINT_TYPE;

			pHusercalprocesssession = new pHUsercalProcessSession(slaveid);
			// Only the expiry handler is attached before create; the others are added once create
			// succeeds, so the failure branch has just this one to detach.
			pHusercalprocesssession.expirehandler += getphcaltimeout;

			if(pHusercalprocesssession.create(port.Text))
			{
				pHusercalprocesssession.gethandler += getphparahandlere;
				pHusercalprocesssession.Actselect = 5;
				pHusercalprocesssession.Select = 4;

				pHusercalprocesssession.stthandler += getphstthandler;
				pHusercalprocesssession.getvalhandler += getonlinehandlere;
				pHusercalprocesssession.rawdatareporter += updatemessage;

				pHusercalprocesssession.start();
			}
			else
			{
				pHusercalprocesssession.expirehandler -= getphcaltimeout;
				pHusercalprocesssession.destroy();
				pHusercalprocesssession = null;
			}
		}
		private void button4_Click(object sender, System.EventArgs e)
		{
			// The whole start path, including its byte.Parse, runs first; if that throws, type is
			// not changed. type is read only on the final press, so setting it after start is
			// enough.
			button5_Click(sender, e);
			type = TWO_POINT_TYPE;
		}
		//相当于getorpRMvalue2()的动作,把获得的实时电压值赋值给textbox9
		private void getonlinehandlere(float data, float temperature)
		{
			// Live reading from the pH session, shown in textBox9, from which button2 takes the
			// value it stores.
			if( this.textBox9.InvokeRequired )
			{
				updatephcaldelegate d = new updatephcaldelegate(getonlinehandlere);
				this.textBox9.BeginInvoke(d, new object[] { data, temperature });
			}
			else
			{
				// Six decimals, so a reading of 0.1234567 shows as "0.123457"; button2 parses this
				// text, so the stored reading is the rounded value.
				this.textBox9.Text = string.Format("{0:f6}", data);
				// A reading queued before the final press or a zero status finds the session gone.
				if(null!=pHusercalprocesssession)
					pHusercalprocesssession.restart();
			}
		}
		private void button2_Click(object sender, System.EventArgs e)
		{
			// Each press stores the reading for the pH currently prompted, then advances step: 4.00
			// set by the start, then 6.86 and 9.18, set below after the matching prompt. A press
			// before the first reading, or with no temperature typed, stores nothing.
			float reading, temperature;
			// An early return also skips promptcount++, so the prompt stays on the same buffer and
			// the press can be repeated once a reading and temperature are present.
			if(!float.TryParse(this.textBox9.Text, out reading) || !float.TryParse(this.textBox10.Text, out temperature))
				return;
			// Trace: the first press stores pharray[0] = 4.00 with the shown reading and
			// temperature and leaves step at 1; a second button2 press stores index 1 at 6.86.
			pharray[step] = phvaluetemp;
			earray[step] = reading;
			temparray[step++] = temperature;
			
			// promptcount counts presses of button2 and button3 together, so the third press of
			// either one ends the sequence. A press of button3 moves the prompt along without
			// storing a point.
			if(0==promptcount)
			{
				this.textBox8.Text = "pls put into  ph6.86  solution";
				phvaluetemp = 6.86f;
			}
			else if(1==promptcount)
			{
				this.textBox8.Text = "pls put into  ph9.18  solution";
				phvaluetemp = 9.18f;
			}
			else if(2==promptcount)
			{
				// The third press of either step button ends the run: the live session is released
				// and the idle buttons restored before the points are checked, so the form returns
				// to idle even when the points are rejected.
				getonlinephtimeout();

				this.button2.Enabled = false;
				this.button3.Enabled = false;
				this.button41.Enabled = false;
				this.button4.Enabled = true;
				this.button5.Enabled = true;
				this.button6.Enabled = true;
				
				promptcount = 0;
				
				if(THREE_POINT_TYPE==type)
				{
					// Three points exist only when all three presses were button2; any button3
					// press leaves step below 3. Example: button2, button3, button2 gives step 2
					// and the mismatch message.
					if(3!=step)
						this.textBox8.Text = "Points not match.";
					else
					{
						// The three stored points and five cached parameters go to the calibration
						// session; its outcome arrives in threesessionhandler or
						// threesessiontimeout.
						calibrationphthreesession = new CalibrationphthreeSession(slaveid);
						calibrationphthreesession.expirehandler += threesessiontimeout;

						if(calibrationphthreesession.create(port.Text))
						{
							calibrationphthreesession.handler += threesessionhandler;
							calibrationphthreesession.rawdatareporter += updatemessage;
							calibrationphthreesession.Firstph = pharray[0];
							calibrationphthreesession.Firste = earray[0];
							calibrationphthreesession.Firstt = temparray[0];
							calibrationphthreesession.Secondph = pharray[1];
							calibrationphthreesession.Seconde = earray[1];
							calibrationphthreesession.Secondt = temparray[1];
							calibrationphthreesession.Thirdph = pharray[2];
							calibrationphthreesession.Thirde = earray[2];
							calibrationphthreesession.Thirdt = temparray[2];
							calibrationphthreesession.Oldk1 = oldp1;
							calibrationphthreesession.Oldk2 = oldp2;
							calibrationphthreesession.Oldk3 = oldp3;
							calibrationphthreesession.Oldk5 = oldp5;
							calibrationphthreesession.Oldk6 = oldp6;

							calibrationphthreesession.start();
						}
						else
						{
							calibrationphthreesession.expirehandler -= threesessiontimeout;
							calibrationphthreesession.destroy();
							calibrationphthreesession = null;
						}
					}
				}
				else if(TWO_POINT_TYPE==type)
				{
					// step 2 means exactly one button3 press in this run, so skipphlog was set by
					// that press. Skipping 4.00 (0) keeps 6.86 and 9.18, skipping 9.18 (2) keeps
					// 4.00 and 6.86, and skipping 6.86 (1) is rejected.
					if(2!=step || 1==skipphlog)
						this.textBox8.Text = "Points not match.";
					else
					{
						calibrationphtwosession = new CalibrationphtwoSession(slaveid);
						calibrationphtwosession.expirehandler += twosessiontimeout;

						if(calibrationphtwosession.create(port.Text))
						{
							calibrationphtwosession.handler += twosessionhandler;
							calibrationphtwosession.rawdatareporter += updatemessage;
							calibrationphtwosession.Firstph = pharray[0];
							calibrationphtwosession.Firste = earray[0];
							calibrationphtwosession.Firstt = temparray[0];
							calibrationphtwosession.Secondph = pharray[1];
							calibrationphtwosession.Seconde = earray[1];
							calibrationphtwosession.Secondt = temparray[1];
							// When 9.18 was skipped the session gets oldp5 and oldp6; otherwise it
							// gets oldp2 and oldp3.
							calibrationphtwosession.Select = skipphlog;							
							if(2==skipphlog)
							{
								calibrationphtwosession.Fifthp = oldp5;
								calibrationphtwosession.Sixthp = oldp6;
							}
							else
							{
								calibrationphtwosession.Fifthp = oldp2;
								calibrationphtwosession.Sixthp = oldp3;
							}
							calibrationphtwosession.start();
						}
						else
						{
							calibrationphtwosession.expirehandler -= twosessiontimeout;
							calibrationphtwosession.destroy();
							calibrationphtwosession = null;
						}
					}
				}
			}

			// Counted after the branches, so presses 0, 1 and 2 select the three prompts in order.
			promptcount++;
		}
		/// <summary>
		/// Skips the buffer now prompted: the prompt and phvaluetemp advance as in button2_Click,
		/// but nothing is stored and step stays put.
		/// </summary>
		private void button3_Click(object sender, System.EventArgs e)
		{
			if(0==promptcount)
			{
				// skipphlog records the index of the buffer the user skipped: 0, 1 or 2, matching
				// promptcount at the time of the press.
				skipphlog = 0;
				this.textBox8.Text = "pls put into  ph6.86  solution";
				phvaluetemp = 6.86f;
			}
			else if(1==promptcount)
			{
				skipphlog = 1;
				this.textBox8.Text = "pls put into  ph9.18  solution";
				phvaluetemp = 9.18f;
			}
			else if(2==promptcount)
			{
				skipphlog = 2;
				getonlinephtimeout();

				this.button2.Enabled = false;
				this.button3.Enabled = false;
				this.button41.Enabled = false;
				this.button6.Enabled = true;
				this.button4.Enabled = true;
				this.button5.Enabled = true;

				promptcount = 0;
				
				if(THREE_POINT_TYPE==type)
				{
					// A run with a skipped buffer can never hold three points, so a three-point
					// run ending on a skip is rejected without a check.
					this.textBox8.Text = "Points not match.";
				}
				else if(TWO_POINT_TYPE==type)
				{
					// This branch repeats the two-point hand-off in button2_Click; a change there
					// has to be made in both places.
					if(2!=step || 1==skipphlog)
						this.textBox8.Text = "Points not match.";
					else
					{
						calibrationphtwosession = new CalibrationphtwoSession(slaveid);
						calibrationphtwosession.expirehandler += twosessiontimeout;

						if(calibrationphtwosession.create(port.Text))
						{
							calibrationphtwosession.handler += twosessionhandler;
							calibrationphtwosession.rawdatareporter += updatemessage;
							calibrationphtwosession.Firstph = pharray[0];
							calibrationphtwosession.Firste = earray[0];
							calibrationphtwosession.Firstt = temparray[0];
							calibrationphtwosession.Secondph = pharray[1];
							calibrationphtwosession.Seconde = earray[1];
							calibrationphtwosession.Secondt = temparray[1];
							calibrationphtwosession.Select = skipphlog;							
							if(2==skipphlog)
							{
								calibrationphtwosession.Fifthp = oldp5;
								calibrationphtwosession.Sixthp = oldp6;
							}
							else
							{
								calibrationphtwosession.Fifthp = oldp2;
								calibrationphtwosession.Sixthp = oldp3;
							}

							calibrationphtwosession.start();
						}
						else
						{
							calibrationphtwosession.expirehandler -= twosessiontimeout;
							calibrationphtwosession.destroy();
							calibrationphtwosession = null;
						}
					}
				}
			}

			promptcount++;
		}
		/// <summary>
		/// Expiry of the three-point session: reports failure on the UI thread and releases the
		/// session; the delegate takes no arguments, so BeginInvoke is called without any.
		/// </summary>
		private void threesessiontimeout()
		{
			if( this.textBox8.InvokeRequired )
			{
				OutTimeHandler d = new OutTimeHandler(threesessiontimeout);
				this.textBox8.BeginInvoke(d);
			}
			else
			{
				this.textBox8.Text = "Calibrate failed.";

				if(null!=calibrationphthreesession)
				{				
					calibrationphthreesession.expirehandler -= threesessiontimeout;
					calibrationphthreesession.rawdatareporter -= updatemessage;
					calibrationphthreesession.handler -= threesessionhandler;
					calibrationphthreesession.stop();
					calibrationphthreesession.destroy();
					calibrationphthreesession = null;
				}
			}			
		}		
		/// <summary>
		/// Shows success or the range message and releases the session in both cases.
		/// </summary>
		private void threesessionhandler(bool result)
		{
			if( this.textBox8.InvokeRequired )
			{
				promptdelegate d = new promptdelegate(threesessionhandler);
				this.textBox8.BeginInvoke(d, new object[] { result });
			}
			else
			{
				if(result)
					this.textBox8.Text = "Calibration succeed!";
				else
					this.textBox8.Text = "k out of range!";

				if(null!=calibrationphthreesession)
				{				
					calibrationphthreesession.expirehandler -= threesessiontimeout;
					calibrationphthreesession.rawdatareporter -= updatemessage;
					calibrationphthreesession.handler -= threesessionhandler;
					calibrationphthreesession.stop();
					calibrationphthreesession.destroy();
					calibrationphthreesession = null;
				}
			}
		}
		/// <summary>
		/// Same expiry pattern as the three-point session, for the two-point field.
		/// </summary>
		private void twosessiontimeout()
		{
			if( this.textBox8.InvokeRequired )
			{
				OutTimeHandler d = new OutTimeHandler(twosessiontimeout);
				this.textBox8.BeginInvoke(d);
			}
			else
			{
				this.textBox8.Text = "Calibrate failed.";

				if(null!=calibrationphtwosession)
				{				
					calibrationphtwosession.expirehandler -= twosessiontimeout;
					calibrationphtwosession.rawdatareporter -= updatemessage;
					calibrationphtwosession.handler -= twosessionhandler;
					calibrationphtwosession.stop();
					calibrationphtwosession.destroy();
					calibrationphtwosession = null;
				}
			}			
		}		
		/// <summary>
		/// Same result pattern as threesessionhandler, for the two-point field.
		/// </summary>
		private void twosessionhandler(bool result)
		{
			if( this.textBox8.InvokeRequired )
			{
				promptdelegate d = new promptdelegate(twosessionhandler);
				this.textBox8.BeginInvoke(d, new object[] { result });
			}
			else
			{
				if(result)
					this.textBox8.Text = "Calibration succeed!";
				else
					this.textBox8.Text = "k out of range!";

				if(null!=calibrationphtwosession)
				{				
					calibrationphtwosession.expirehandler -= twosessiontimeout;
					calibrationphtwosession.rawdatareporter -= updatemessage;
					calibrationphtwosession.handler -= twosessionhandler;
					calibrationphtwosession.stop();
					calibrationphtwosession.destroy();
					calibrationphtwosession = null;
				}
			}
		}

		/// <summary>
		/// slaveid is not re-read here; the restore goes to the id parsed by the last button that
		/// parsed AddressID.
		/// </summary>
		private void button6_Click(object sender, System.EventArgs e)
		{
			calibrationphrestoresession = new CalibrationphrestoreSession(slaveid);
			calibrationphrestoresession.expirehandler += restoresessiontimeout;
					
			if(calibrationphrestoresession.create(port.Text))
			{
				calibrationphrestoresession.handler += restoresessionhandler;
				calibrationphrestoresession.rawdatareporter += updatemessage;

				calibrationphrestoresession.start();
			}
			else
			{
				calibrationphrestoresession.expirehandler -= restoresessiontimeout;
				calibrationphrestoresession.destroy();
				calibrationphrestoresession = null;
			}
		}
		private void restoresessiontimeout()
		{
			if( this.textBox8.InvokeRequired )
			{
				OutTimeHandler d = new OutTimeHandler(restoresessiontimeout);
				this.textBox8.BeginInvoke(d);
			}
			else
			{
				this.textBox8.Text = "Restore failed.";

				if(null!=calibrationphrestoresession)
				{				
					calibrationphrestoresession.expirehandler -= restoresessiontimeout;
					calibrationphrestoresession.rawdatareporter -= updatemessage;
					calibrationphrestoresession.handler -= restoresessionhandler;
					calibrationphrestoresession.stop();
					calibrationphrestoresession.destroy();
					calibrationphrestoresession = null;
				}
			}			
		}		
		private void restoresessionhandler(bool result)
		{
			if( this.textBox8.InvokeRequired )
			{
				promptdelegate d = new promptdelegate(restoresessionhandler);
				this.textBox8.BeginInvoke(d, new object[] { result });
			}
			else
			{
				// A false result shows no message, but the session is still released.
				if(result)
					this.textBox8.Text = "Set/Restore succeed!";

				if(null!=calibrationphrestoresession)
				{				
					calibrationphrestoresession.expirehandler -= restoresessiontimeout;
					calibrationphrestoresession.rawdatareporter -= updatemessage;
					calibrationphrestoresession.handler -= restoresessionhandler;
					calibrationphrestoresession.stop();
					calibrationphrestoresession.destroy();
					calibrationphrestoresession = null;
				}
			}
		}
		/// <summary>
		/// Two-press flow driven by pt1000count. With 0 it prompts for the real temperature and
		/// reads resistance into resdata; with 1 it sends the typed temperature and resdata for
		/// calibration. The result or expiry sets the count back to 0; a press while it is 2 or
		/// more only increments it.
		/// </summary>
		private void button8_Click(object sender, System.EventArgs e)
		{
			this.textBox13.Enabled = true;
			slaveid = byte.Parse(this.AddressID.Text);
			if(0==pt1000count)
			{
				this.textBox12.Text = "pls input real calib temp";
				this.button8.Text = "Next";

				// A read still pending on the shared field is released first, or its port stays open.
				getpt1000timeout();
				getallvaluesession = new GetallvalueSession(slaveid);
				getallvaluesession.expirehandler += getpt1000timeout;
					
				if(getallvaluesession.create(port.Text))
				{
					getallvaluesession.Select = 8;
					getallvaluesession.gethandler += getresistancehandlere;
					getallvaluesession.rawdatareporter += updatemessage;

					getallvaluesession.start();
				}
				else
				{
					getallvaluesession.expirehandler -= getpt1000timeout;
					getallvaluesession.destroy();
					getallvaluesession = null;
				}
			}
			else if(1==pt1000count)
			{
				calibrationpt1000session = new Calibrationpt1000Session(slaveid);
				calibrationpt1000session.expirehandler += pt1000calsessiontimeout;
				// float.Parse throws if the typed temperature is empty or not a number; it runs
				// before create, so no port is left open.
				calibrationpt1000session.Caltemp = float.Parse(this.textBox13.Text);
					
				if(calibrationpt1000session.create(port.Text))
				{
					calibrationpt1000session.gethandler += pt1000calsessionhandler;
					calibrationpt1000session.rawdatareporter += updatemessage;
					// resdata is the last resistance read, from the first press or from button7;
					// if none arrived it keeps its earlier value.
					calibrationpt1000session.Realres = resdata;

					calibrationpt1000session.start();
				}
				else
				{
					calibrationpt1000session.expirehandler -= pt1000calsessiontimeout;
					calibrationpt1000session.destroy();
					calibrationpt1000session = null;
				}
			}

			pt1000count++;
		}
		/// <summary>
		/// Releases the resistance read; used as its expiry handler and, before a new read, to free
		/// the shared field.
		/// </summary>
		private void getpt1000timeout()
		{
			if(null!=getallvaluesession)
			{
				getallvaluesession.expirehandler -= getpt1000timeout;
				getallvaluesession.gethandler -= getresistancehandlere;
				getallvaluesession.rawdatareporter -= updatemessage;
				getallvaluesession.stop();
				getallvaluesession.destroy();
				getallvaluesession = null;
			}						
		}		
		private void getresistancehandlere(float data)
		{
			// Set before the thread check, so it is written on the calling thread and again, with
			// the same value, when the call is replayed on the UI thread.
			resdata = data;
			if( this.textBox14.InvokeRequired )
			{
				updatept1000delegate d = new updatept1000delegate(getresistancehandlere);
				this.textBox14.BeginInvoke(d, new object[] { data });
			}
			else
			{
				// One reading is enough: after showing it the read session is released.
				this.textBox14.Text = string.Format("{0:f6}", data);

				if(null!=getallvaluesession)
				{
					getallvaluesession.expirehandler -= getpt1000timeout;
					getallvaluesession.gethandler -= getresistancehandlere;
					getallvaluesession.rawdatareporter -= updatemessage;
					getallvaluesession.stop();
					getallvaluesession.destroy();
					getallvaluesession = null;
				}				
			}
		}
		private void pt1000calsessiontimeout()
		{
			if( this.textBox12.InvokeRequired )
			{
				OutTimeHandler d = new OutTimeHandler(pt1000calsessiontimeout);
				this.textBox12.BeginInvoke(d);
			}
			else
			{
				this.textBox12.Text = "Calibrate failed.";
				// Expiry puts the two-press flow back at its start: count 0, button text "Start",
				// temperature box disabled.
				pt1000count = 0;
				this.button8.Text = "Start";
				this.textBox13.Enabled = false;

				if(null!=calibrationpt1000session)
				{				
					calibrationpt1000session.expirehandler -= pt1000calsessiontimeout;
					calibrationpt1000session.rawdatareporter -= updatemessage;
					calibrationpt1000session.gethandler -= pt1000calsessionhandler;
					calibrationpt1000session.stop();
					calibrationpt1000session.destroy();
					calibrationpt1000session = null;
				}
			}			
		}		
		private void pt1000calsessionhandler(bool result)
		{
			if( this.textBox12.InvokeRequired )
			{
				promptdelegate d = new promptdelegate(pt1000calsessionhandler);
				this.textBox12.BeginInvoke(d, new object[] { result });
			}
			else
			{
				// A false result writes no message, so textBox12 keeps its previous text; the flow
				// is reset either way.
				if(result)
					this.textBox12.Text = "Calibration succeed!";
				pt1000count = 0;
				this.button8.Text = "Start";
				this.textBox13.Enabled = false;

				if(null!=calibrationpt1000session)
				{				
					calibrationpt1000session.expirehandler -= pt1000calsessiontimeout;
					calibrationpt1000session.rawdatareporter -= updatemessage;
					calibrationpt1000session.gethandler -= pt1000calsessionhandler;
					calibrationpt1000session.stop();
					calibrationpt1000session.destroy();
					calibrationpt1000session = null;
				}
			}
		}
		private void button9_Click(object sender, System.EventArgs e)
		{
			// One-shot temperature read: the handler shows one value and releases the session.
			slaveid = byte.Parse(this.AddressID.Text);

			getpt1000tempsession = new Getpt1000tempSession(slaveid);
			getpt1000tempsession.expirehandler += getpt1000temptimeout;
					
			if(getpt1000tempsession.create(port.Text))
			{
				getpt1000tempsession.gethandler += getpt1000temphandlere;
				getpt1000tempsession.rawdatareporter += updatemessage;

				getpt1000tempsession.start();
			}
			else
			{
				getpt1000tempsession.expirehandler -= getpt1000temptimeout;
				getpt1000tempsession.destroy();
				getpt1000tempsession = null;
			}
		}
		private void getpt1000temptimeout()
		{
			if(null!=getpt1000tempsession)
			{
				getpt1000tempsession.expirehandler -= getpt1000temptimeout;
				getpt1000tempsession.gethandler -= getpt1000temphandlere;
				getpt1000tempsession.rawdatareporter -= updatemessage;
				getpt1000tempsession.stop();
				getpt1000tempsession.destroy();
				getpt1000tempsession = null;
			}						
		}		
		private void getpt1000temphandlere(float data)
		{
			if( this.textBox11.InvokeRequired )
			{
				updatept1000delegate d = new updatept1000delegate(getpt1000temphandlere);
				this.textBox11.BeginInvoke(d, new object[] { data });
			}
			else
			{
				this.textBox11.Text = string.Format("{0:f6}", data);
				// The expiry handler doubles as the release after a successful read.
				getpt1000temptimeout();
			}
		}
		private void button10_Click(object sender, System.EventArgs e)
		{
			// Like button6, this uses the slaveid from the last parse rather than reading
			// AddressID.
			restorept1000session = new Restorept1000Session(slaveid);
			restorept1000session.expirehandler += restorept1000sessiontimeout;
					
			if(restorept1000session.create(port.Text))
			{
				restorept1000session.gethandler += restorept1000sessionhandler;
				restorept1000session.rawdatareporter += updatemessage;
				// The restore always passes the session these fixed values rather than anything
				// measured.
				restorept1000session.Pk = 1.0f;
				restorept1000session.Pb = 0.0f;
				restorept1000session.start();
			}
			else
			{
				restorept1000session.expirehandler -= restorept1000sessiontimeout;
				restorept1000session.destroy();
				restorept1000session = null;
			}
		}
		private void restorept1000sessiontimeout()
		{
			if( this.textBox12.InvokeRequired )
			{
				OutTimeHandler d = new OutTimeHandler(restorept1000sessiontimeout);
				this.textBox12.BeginInvoke(d);
			}
			else
			{
				this.textBox12.Text = "Restore failed.";

				if(null!=restorept1000session)
				{				
					restorept1000session.expirehandler -= restorept1000sessiontimeout;
					restorept1000session.rawdatareporter -= updatemessage;
					restorept1000session.gethandler -= restorept1000sessionhandler;
					restorept1000session.stop();
					restorept1000session.destroy();
					restorept1000session = null;
				}
			}			
		}		
		private void restorept1000sessionhandler(bool result)
		{
			if( this.textBox12.InvokeRequired )
			{
				promptdelegate d = new promptdelegate(restorept1000sessionhandler);
				this.textBox12.BeginInvoke(d, new object[] { result });
			}
			else
			{
				// A false result shows no message; the session is released either way.
				if(result)
					this.textBox12.Text = "Succeed!";

				if(null!=restorept1000session)
				{				
					restorept1000session.expirehandler -= restorept1000sessiontimeout;
					restorept1000session.rawdatareporter -= updatemessage;
					restorept1000session.gethandler -= restorept1000sessionhandler;
					restorept1000session.stop();
					restorept1000session.destroy();
					restorept1000session = null;
				}
			}
		}
		private void button11_Click(object sender, System.EventArgs e)
		{
			this.txtmessage.Text = "";
		}

		private void button13_Click(object sender, System.EventArgs e)
		{
			// byte.Parse runs before the empty check, so a bad id throws even when no serial
			// number was typed; an empty serial number starts nothing.
			char[] sn = (this.textBox1.Text).ToCharArray();
			slaveid = byte.Parse(this.AddressID.Text);

			if(this.textBox1.Text != "")
			{
				setidsnsession = new SetIDSNSession(slaveid);
				setidsnsession.expirehandler += setsntimeout;
					
				if(setidsnsession.create(port.Text))
				{
					setidsnsession.Sn = sn;
					setidsnsession.setsnhandler += setsnhandler;
					setidsnsession.rawdatareporter += updatemessage;
					setidsnsession.start();
				}
				else
				{
					setidsnsession.expirehandler -= setsntimeout;
					setidsnsession.destroy();
					setidsnsession = null;
				}
			}
		}
		private void setsntimeout()
		{
			if(null!=setidsnsession)
			{
				setidsnsession.expirehandler -= setsntimeout;
				setidsnsession.setsnhandler -= setsnhandler;
				setidsnsession.rawdatareporter -= updatemessage;
				setidsnsession.stop();
				setidsnsession.destroy();
				setidsnsession = null;
			}						
		}		
		/// <summary>
		/// Touches no control, so it needs no InvokeRequired check; it only releases the session.
		/// </summary>
		private void setsnhandler()
		{
			if(null!=setidsnsession)
			{				
				setidsnsession.expirehandler -= setsntimeout;
				setidsnsession.setsnhandler -= setsnhandler;
				setidsnsession.rawdatareporter -= updatemessage;
				setidsnsession.stop();
				setidsnsession.destroy();
				setidsnsession = null;
			}
		}
		/// <summary>
		/// One-shot read whose integer result goes to textBox7.
		/// </summary>
		private void button14_Click(object sender, System.EventArgs e)
		{
			slaveid = byte.Parse(this.AddressID.Text);

			getbrushsession = new GetBrushSession(slaveid);
			getbrushsession.expirehandler += getwippertimeout;
					
			if(getbrushsession.create(port.Text))
			{
				getbrushsession.gethandler += getwipperhandlere;
				getbrushsession.rawdatareporter += updatemessage;

				getbrushsession.start();
			}
			else
			{
				getbrushsession.expirehandler -= getwippertimeout;
				getbrushsession.destroy();
				getbrushsession = null;
			}
		}
		private void getwippertimeout()
		{
			if(null!=getbrushsession)
			{
				getbrushsession.expirehandler -= getwippertimeout;
				getbrushsession.gethandler -= getwipperhandlere;
				getbrushsession.rawdatareporter -= updatemessage;
				getbrushsession.stop();
				getbrushsession.destroy();
				getbrushsession = null;
			}						
		}		
		private void getwipperhandlere(int data)
		{
			if( this.textBox7.InvokeRequired )
			{
				wipperdelegate d = new wipperdelegate(getwipperhandlere);
				this.textBox7.BeginInvoke(d, new object[] { data });
			}
			else
			{
				// "{0:d}" writes the plain integer, for example 42 as "42".
				this.textBox7.Text = string.Format("{0:d}", data);

				if(null!=getbrushsession)
				{
					getbrushsession.expirehandler -= getwippertimeout;
					getbrushsession.gethandler -= getwipperhandlere;
					getbrushsession.rawdatareporter -= updatemessage;
					getbrushsession.stop();
					getbrushsession.destroy();
					getbrushsession = null;
				}				
			}
		}//end 

		private void button7_Click(object sender, System.EventArgs e)
		{
			// Same resistance read as the first press of button8, but it neither advances
			// pt1000count nor re-parses slaveid.
			getpt1000timeout();
			getallvaluesession = new GetallvalueSession(slaveid);
			getallvaluesession.expirehandler += getpt1000timeout;
					
			if(getallvaluesession.create(port.Text))
			{
				getallvaluesession.Select = 8;
				getallvaluesession.gethandler += getresistancehandlere;
				getallvaluesession.rawdatareporter += updatemessage;

				getallvaluesession.start();
			}
			else
			{
				getallvaluesession.expirehandler -= getpt1000timeout;
				getallvaluesession.destroy();
				getallvaluesession = null;
			}
		}

		/// <summary>
		/// Select 9 asks the shared read-all session for humidity. It shares the getallvaluesession
		/// field with the resistance reads, so one still pending is released before the field is
		/// replaced.
		/// </summary>
		private void button15_Click(object sender, System.EventArgs e)
		{
			// The handler and expiry attached below are the humidity ones, so this release is what
			// frees a humidity read still pending on the field.
			getHumtimeout();
			getallvaluesession = new GetallvalueSession(slaveid);
			getallvaluesession.expirehandler += getHumtimeout;
					
			if(getallvaluesession.create(port.Text))
			{
				getallvaluesession.Select = 9;
				getallvaluesession.gethandler += getHumhandlere;
				getallvaluesession.rawdatareporter += updatemessage;

				getallvaluesession.start();
			}
			else
			{
				getallvaluesession.expirehandler -= getHumtimeout;
				getallvaluesession.destroy();
				getallvaluesession = null;
			}
		}
		private void getHumtimeout()
		{
			if(null!=getallvaluesession)
			{
				getallvaluesession.expirehandler -= getHumtimeout;
				getallvaluesession.gethandler -= getHumhandlere;
				getallvaluesession.rawdatareporter -= updatemessage;
				getallvaluesession.stop();
				getallvaluesession.destroy();
				getallvaluesession = null;
			}						
		}		
		private void getHumhandlere(float data)
		{
			if( this.textBox16.InvokeRequired )
			{
				updatept1000delegate d = new updatept1000delegate(getHumhandlere);
				this.textBox16.BeginInvoke(d, new object[] { data });
			}
			else
			{
				this.textBox16.Text = string.Format("{0:f6}", data);
				// Releases the session once the reading is shown, as the expiry would.
				getHumtimeout();
			}
		}//end

		/// <summary>
		/// Starts a one-point probe calibration. step and type are the same fields the pH run uses,
		/// so starting this while a pH run is open overwrites them; prompt1 and prompt2 are stored
		/// here for the later steps, and slaveid is the last parsed value.
		/// </summary>
		private void button18_Click(object sender, System.EventArgs e)
		{
			this.button18.Enabled = false;
			this.button19.Enabled = false;
			this.button21.Enabled = false;
			this.button35.Enabled = false;

			this.button16.Enabled = true;
			this.button17.Enabled = true;
			
			step = 0;
			prompt1 = "Pls put into 100%  solution.";
			prompt2 = "Pls put into 0%  solution.";
			type = ONE_POINT_TYPE;
			
			probeusercalprocesssession = new ProbeUsercalProcessSession(slaveid);
			probeusercalprocesssession.expirehandler += setusertimeout;

			if(probeusercalprocesssession.create(port.Text))
			{
				probeusercalprocesssession.Actselect = 10;
				probeusercalprocesssession.stthandler += getstthandler;
				probeusercalprocesssession.gethandler += getusercalhandlere;
				// The expiry handler alone is attached before create, so the failure branch
				// detaches only that one.
				probeusercalprocesssession.Select = 1;
				probeusercalprocesssession.getvalhandler += getDOhandlere;

				probeusercalprocesssession.rawdatareporter += updatemessage;

				probeusercalprocesssession.start();
			}
			else
			{
				probeusercalprocesssession.expirehandler -= setusertimeout;
				probeusercalprocesssession.destroy();
				probeusercalprocesssession = null;
			}
		}//end


	}//end form2
}
