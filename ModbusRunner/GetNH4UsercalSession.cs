/*
 * Reads two user calibration values. start subscribes to the shared getsequentialdatahandler event
 * and sends getnh4userpara, and the reply's two floats go to gethandler unchanged. Any reply on
 * that event reaches gethandler while this session is subscribed, so stop should run before
 * another session on the event starts.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetNH4UsercalSession : Session
    {

        public GetSequentialDataSessionHandler gethandler;

        public GetNH4UsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);

            stack.getnh4userpara();
        }
        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);
        }

        /// <summary>
        /// Forwards pk and pb in order; there is no result code to check.
        /// </summary>
        private void getProbeparahandler(float pk, float pb)
        {
            if (null != gethandler)
            {
                gethandler(pk, pb);
            }
        }

    }
}
