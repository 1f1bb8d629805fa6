/*
 * Reads two user calibration values. start subscribes to the shared getsequentialdatahandler event
 * and sends getorpuserpara, and the reply's two floats go to gethandler as they are. Any reply on
 * that event reaches gethandler while this session is subscribed, so stop should run before
 * another session on the event starts.
 */
using System.Windows.Forms;



namespace ModbusRunner
{
    internal class GetOrpUsercalSession : Session
    {

        public GetSequentialDataSessionHandler gethandler;

        public GetOrpUsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);

            stack.getorpuserpara();
        }
        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getProbeparahandler);
        }

        /// <summary>
        /// pk and pb are passed on in reply order.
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
