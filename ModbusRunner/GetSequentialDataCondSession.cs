/*
 * Requests sequential Cond data after a delay on a background thread and forwards the reply's
 * temperature, value and error byte to gethandler. start subscribes and fires the first delayed
 * request. Each restart sends exactly one more request, and stop unsubscribes and ends the pending
 * thread.
 */
namespace ModbusRunner
{
    class GetSequentialDataCondSession : Session
    {
        public GetSequentialDataCondSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialCondhandler += new ModbusGetSequentialCondResponseHandler(getsequentialdatahandler); 
            restart();
        }

        public void stop()
        {
            stack.responsehandler.getsequentialCondhandler -= new ModbusGetSequentialCondResponseHandler(getsequentialdatahandler);           
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            // Each call creates a new thread and overwrites delaythread, so stop reaches only the
            // most recent one.
            delaythread = new System.Threading.Thread(
                delegate()
                {
                    System.Threading.Thread.Sleep(delay);
                    // destroy sets stack to null, so a thread that wakes after destroy skips the
                    // request.
                    if (null != stack)
                    {
                        stack.getsequentialdataCond();
                    }
                });
            delaythread.Start();
        }

        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        private int delay = 1000;
        private System.Threading.Thread delaythread;

        public GetSequentialCondSessionHandler gethandler;

        private void getsequentialdatahandler(float temperature,float data, byte error)
        {
            if (null != gethandler)
            {
                gethandler(temperature, data, error);
            }
        }

    }
}
