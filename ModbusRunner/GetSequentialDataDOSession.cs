/*
 * Requests online DO data for the Select value after a delay on a background thread and forwards
 * the returned value to gethandler, dropping the result code. start subscribes and fires the first
 * delayed request. Each restart sends exactly one more request, and stop unsubscribes and ends the
 * pending thread.
 */
namespace ModbusRunner
{
    class GetSequentialDataDOSession : Session
    {
        public GetSequentialDataDOSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getsequentialdatahandler);
            restart();
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getsequentialdatahandler);
            // delaythread holds only the thread from the latest restart.
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            delaythread = new System.Threading.Thread(
                delegate()
                {
                    System.Threading.Thread.Sleep(delay);
                    if (null != stack)
                    {
                        // Select is read when the thread wakes, so a change made during the delay
                        // still applies to this request.
                        stack.getonlineDO(Select);
                    }
                });
            delaythread.Start();
        }

        private byte select = 0;
        public byte Select 
        {
            get { return select; }
            set { select = value; }
        }
        public int Delay 
        {
            get { return delay; }
            set { delay = value; }
        }
        /// <summary>
        /// The delay is in milliseconds, as Thread.Sleep takes it, and is 1000 by default.
        /// </summary>
        private int delay = 1000;
        private System.Threading.Thread delaythread;

        public GetTemperatureSessionHandler gethandler;

        private void getsequentialdatahandler(float data,int result)
        {
            if (null != gethandler)
            {
                gethandler(data);
            }
        }
    }
}
