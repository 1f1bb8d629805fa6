/*
 * Tells the probe to run the brush and calls sethandler when the acknowledgement arrives; start
 * attaches the handler before sending, and stop must run before destroy, which sets stack to null.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Starts the brush; the acknowledgement comes on the shared probe-parameter event.
    /// </summary>
    class StBrushSession:Session
    {
        public StBrushSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(stwipperhandler);
            stack.setbruactive();
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(stwipperhandler);
        }

        public StopSeqSessionHandler sethandler;

        private void stwipperhandler()
        {
            if (null != sethandler)
            {
                sethandler();
            }
        }
    }
}
