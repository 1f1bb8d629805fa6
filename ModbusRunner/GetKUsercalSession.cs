/*
 * Reads two user calibration values. start subscribes to the shared getsequentialdatahandler event
 * and sends getkuserpara, and both floats of the reply go to gethandler unchanged. Any reply on
 * that event reaches gethandler while this session is subscribed, so stop should run before
 * another session on the event starts.
 */
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class GetKUsercalSession : Session
    {

        public GetSequentialDataSessionHandler gethandler;

        public GetKUsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);

            stack.getkuserpara();
        }
        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);
        }

        /// <summary>
        /// Both values are forwarded in reply order; nothing is checked.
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
