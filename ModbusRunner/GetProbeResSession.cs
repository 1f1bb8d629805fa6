/*
 * Reads the probe resistance once. start subscribes to getreshandler before sending getresistance,
 * and a successful reply's value goes to gethandler. stop detaches the handler.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetProbeResSession : Session
    {
        public GetTemperatureSessionHandler gethandler;

        public GetProbeResSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getreshandler += new Modbus.ModbusGetSingleResponseHandler(getreshandler);
            stack.getresistance();
        }
        public void stop()
        {
            stack.responsehandler.getreshandler -= new Modbus.ModbusGetSingleResponseHandler(getreshandler);
        }

        /// <summary>
        /// re carries the result code; only a read with 0 is forwarded.
        /// </summary>
        private void getreshandler(int re,float res)
        {
            // Nothing at all is reported for a failed read, so a caller waiting on gethandler gets
            // no signal.
            if (0 == re && null != gethandler)
            {
                gethandler(res);
            }
        }

    }

}
