/*
 * Holds the state of one Windows Forms window: calibration type codes, delegate signatures for
 * handing values back to the UI thread, fields for readings, arrays and previous coefficients, and
 * one field per session type. The constructor only builds the controls, so every session field is
 * still null here. updatemessage moves each log line onto the text box's thread before appending
 * it.
 */
using System;
using System.Windows.Forms;
using System.Timers;
using System.IO.Ports;

namespace ModbusRunner
{
	public partial class Form2 : Form
	{
		#region UpdateDelegate
		/// <summary>
		/// Codes run 0 to 3, and the zero-point type is 3, not 0.
		/// </summary>
		public static int ONE_POINT_TYPE = 0;
		public static int TWO_POINT_TYPE = 1;
		public static int THREE_POINT_TYPE = 2;
		public static int ZERO_POINT_TYPE = 3;
		/// <summary>
		/// Each delegate matches the signature of one callback, so BeginInvoke can run that same
		/// method again on the UI thread, as updatemessage does below.
		/// </summary>
		delegate void updatemessagedelegate(string message);
		delegate void updatephcaldelegate(float data1, float data2);
		delegate void updatephcaldelegate1(float data1, float data2, float data3, float data4, float data5, float data6);
		delegate void updateidhwswdelegate(string hw, string sw);
		delegate void updateidsndelegate(char[] sn);
		delegate void updatept1000delegate(float data);
		delegate void wipperdelegate(int time);
		delegate void prosttdelegate(Byte stt);
		delegate void promptdelegate(bool result);
		#endregion

		#region Fields
		/// <summary>
		/// Defaults to 1. Every other numeric field starts at zero.
		/// </summary>
		byte slaveid = 1;
		int step;
		int type;
		int promptcount;
		string prompt1;
		string prompt2;
		float ctvaluetemp;
		float phvaluetemp;
		byte skipphlog;
		int pt1000count;
		float resdata;
		float temperature;
		float oldk, oldb;
		float oldp1, oldp2, oldp3, oldp4, oldp5, oldp6;
		/// <summary>
		/// These are fixed-length buffers: four entries each for pH and e, three for temperature
		/// and two each for DO and std. An index past these lengths throws
		/// IndexOutOfRangeException.
		/// </summary>
		float[] pharray = new float[4];
		float[] earray = new float[4];
		float[] temparray = new float[3];
		float[] doarray = new float[2];
		float[] stdarray = new float[2];

		CalibrateOneSession calibrateonesession;
		CalibrateTwoSession calibratetwosession;
		CalibrateZeroSession calibratezerosession;
		CalibrationphrestoreSession calibrationphrestoresession;
		CalibrationphthreeSession calibrationphthreesession;
		CalibrationphtwoSession calibrationphtwosession;
		Calibrationpt1000Session calibrationpt1000session;
		GetallvalueSession getallvaluesession;
		GetBrushSession getbrushsession;
		GetphcalSession getphcalsession;
		GetProbeUsercalSession getprobeusercalsession;
		Getpt1000Session getpt1000session;
		Getpt1000tempSession getpt1000tempsession;
		GetSondeErrSession getsondeerrsession;
		GetTMSession gettmsession;
		GetVoltageSession getvoltagesession;
		pHUsercalProcessSession pHusercalprocesssession;
		ProbeUsercalProcessSession probeusercalprocesssession;
		Restorept1000Session restorept1000session;
		SetBrushSession setbrushsession;
		SetIDSNSession setidsnsession;
		SetphcalSession setphcalsession;
		SetProbeUsercalSession setprobeusercalsession;
		SetProPowOffSession setpropowoffsession;
		SetProPowOnSession setpropowonsession;
		SetTMSession settmsession;
		StBrushSession stbrushsession;
		#endregion

		public Form2()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Appends one line to the log; sessions call it from their port and timer threads.
		/// </summary>
		private void updatemessage(string message)
		{
			// BeginInvoke queues the call and returns without waiting, so the calling thread never
			// blocks. Queued lines are appended on the UI thread in the order they were posted.
			if (txtmessage.InvokeRequired)
				txtmessage.BeginInvoke(new updatemessagedelegate(updatemessage), new object[] { message });
			else
				txtmessage.AppendText(message + Environment.NewLine);
		}
	}
}
