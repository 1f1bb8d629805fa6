/*
 * Requests the pt1000 user parameters and forwards the pair from the reply to gethandler.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Reads the two pt1000 calibration values through the shared sequential-data event.
    /// </summary>
    class Getpt1000Session:Session
    {
        public Getpt1000Session(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            // The sequential-data event is shared with other replies on this stack, so any reply
            // on it while attached reaches gethandler; stop must run before destroy, which nulls
            // stack.
            stack.responsehandler.getsequentialdatahandler += new ModbusGetSequentialDataResponseHandler(getProbeparahandler);
            stack.gettpuserpara();
        }

        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new ModbusGetSequentialDataResponseHandler(getProbeparahandler);
        }

        public GetSequentialDataSessionHandler gethandler;

        private void getProbeparahandler(float pk, float pb)
        {
            if (null!=gethandler)
            {
                gethandler(pk, pb);
            }
        }
    }
}
