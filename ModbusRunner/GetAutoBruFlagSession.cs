/*
 * Reads one integer flag from the device. start attaches getautoflaghandle to the stack's
 * getautobruflaghandle reply event before sending the request, so the handler is in place when the
 * reply comes back. The reply's flag goes to gethandler, and stop detaches the handler.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetAutoBruFlagSession : Session
    {
        public GetINTSessionHandler gethandler;

        public GetAutoBruFlagSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getautobruflaghandle += new Modbus.ModbusGetIntResponseHandler(getautoflaghandle);
            stack.getautoBrushflag();
        }
        public void stop()
        {
            stack.responsehandler.getautobruflaghandle -= new Modbus.ModbusGetIntResponseHandler(getautoflaghandle);
        }

        /// <summary>
        /// The result code res is not checked, so flag is forwarded whatever its value.
        /// </summary>
        private void getautoflaghandle(int res, int flag)
        {
            if (null != gethandler)
            {
                gethandler(flag);
            }
        }
    }

}
