/*
 * Starts sequential data with getsequentialdata() after attaching to stopseqhandler. Each reply on
 * that event calls gethandler until stop(). The stop session shares the event, so both react while
 * attached.
 */
namespace ModbusRunner
{
    class StartSequentialDataSession : Session
    {
        public StopSeqSessionHandler gethandler;

        public StartSequentialDataSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.stopseqhandler += stopseqhandler;
            stack.getsequentialdata();
        }

        public void stop()
        {
            stack.responsehandler.stopseqhandler -= stopseqhandler;
        }

        void stopseqhandler()
        {
            if (null != gethandler)
            {
                gethandler();
            }
        }
    }
}
