/*
 * Reads the six pH calibration values. start subscribes to getphcalhandler and sends getpHcal, and
 * all six floats go to gethandler in the order they arrive. stop detaches the handler.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetpHUsercalSession : Session
    {

        public GetpHCalSessionHandler gethandler;

        public GetpHUsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getphcalhandler += new Modbus.ModbusGetpHCalResponseHandler(getProbeparahandler);

            stack.getpHcal();
        }
        public void stop()
        {
            stack.responsehandler.getphcalhandler -= new Modbus.ModbusGetpHCalResponseHandler(getProbeparahandler);
        }

        /// <summary>
        /// There is no result code in this reply, so the values are forwarded as received; with
        /// gethandler null they are dropped.
        /// </summary>
        private void getProbeparahandler(float p1, float p2, float p3, float p4, float p5, float p6)
        {
            if (null != gethandler)
            {
                gethandler(p1, p2, p3, p4, p5, p6);
            }
        }

    }
}
