/*
 * Writes Flag to the device. start subscribes to setautobruflaghandle and sends setautobruflag
 * with the current flag, so Flag must be set before start. The acknowledgement carries no data,
 * and handler is called with no arguments. stop detaches it.
 */
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class SetAutoBruFlagSession : Session
    {
        /// <summary>
        /// Read only when start sends the request; changing it afterwards has no effect on that
        /// write.
        /// </summary>
        private int flag;

        public int Flag
        {
            get { return flag; }
            set { flag = value; }
        }
        public StopSeqSessionHandler handler;

        public SetAutoBruFlagSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setautobruflaghandle += new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);
            stack.setautobruflag(flag);
        }
        public void stop()
        {
            stack.responsehandler.setautobruflaghandle -= new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);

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
