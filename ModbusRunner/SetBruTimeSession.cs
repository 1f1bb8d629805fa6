/*
 * Writes Time to the device. start subscribes to setbrutimehandle and sends setbrutime with the
 * current time, so Time must be set first. The data-less acknowledgement calls handler, and stop
 * detaches it.
 */
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class SetBruTimeSession : Session
    {
        /// <summary>
        /// Read only at start; a later change needs another start.
        /// </summary>
        private int time;

        public int Time
        {
            get { return time; }
            set { time = value; }
        }
        public StopSeqSessionHandler handler;

        public SetBruTimeSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setbrutimehandle += new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);
            stack.setbrutime(time);
        }

        public void stop()
        {
            stack.responsehandler.setbrutimehandle -= new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);

        }

        private void setprobepressurehandler()
        {
            if (null != handler)
            {
                handler();
            }
        }
    }

}
