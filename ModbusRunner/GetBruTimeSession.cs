/*
 * Reads one integer time value. start subscribes gettimehandler to getbrutimehandle and then sends
 * getBrushtime. The reply's value goes to gethandler, and stop removes the subscription.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetBruTimeSession : Session
    {
        public GetINTSessionHandler gethandler;

        public GetBruTimeSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getbrutimehandle += new Modbus.ModbusGetIntResponseHandler(gettimehandler);
            stack.getBrushtime();
        }
        public void stop()
        {
            stack.responsehandler.getbrutimehandle -= new Modbus.ModbusGetIntResponseHandler(gettimehandler);
        }

        /// <summary>
        /// res is ignored and time is forwarded as is; if gethandler is null, the reply is dropped.
        /// </summary>
        private void gettimehandler(int res, int time)
        {
            if (null != gethandler)
            {
                gethandler(time);
            }
        }
    }

}
