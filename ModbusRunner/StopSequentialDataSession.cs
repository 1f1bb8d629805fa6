/*
 * Sends stopsequential() after attaching to stopseqhandler, and calls gethandler on each reply
 * there until stop() detaches it. The start session listens on the same event.
 */
namespace ModbusRunner
{
    class StopSequentialDataSession : Session
    {
        public StopSeqSessionHandler gethandler;

        public StopSequentialDataSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.stopseqhandler += stopseqhandler;
            stack.stopsequential();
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
