using System;
using System.Windows.Forms;
using com.huawei.m2m.ModbusLib;
using System.Timers;
using System.IO.Ports;

namespace ModbusRunner
{
	public partial class Form2 : Form
	{
		#region UpdateDelegate
		/// <summary>
		/// Calibration type codes are sequential from 0; fields are public static and not readonly,
		/// so any code can reassign them and comparisons against them would change.
		/// </summary>
		public static int ONE_POINT_TYPE = 0;
		public static int TWO_POINT_TYPE = 1;
		public static int THREE_POINT_TYPE = 2;
		public static int ZERO_POINT_TYPE = 3;
		/// <summary>
		/// Delegates match the shapes of the screen-update callbacks, letting worker-thread results
		/// be marshalled onto the UI thread.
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
	}
}
