/*
 * Reads a value after a delay. start hooks the single-value response event and starts a background
 * thread that sleeps for delay milliseconds and then calls getsequentialdatapH(0) on the stack.
 * Each reply's data value goes to gethandler. stop unhooks the event and aborts the pending delay
 * thread.
 */
namespace ModbusRunner
{ 
    class Getnh4nSession : Session
    {
        public int Delay 
        {
            get { return delay; }
            set { delay = value; }
        }
        
        private float phtemp;
        private int delay = 1000;
        private System.Threading.Thread delaythread;
        public GetTemperatureSessionHandler gethandler;

        public Getnh4nSession(byte slaveid): base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsinglehandler +=new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            restart();
        }

        public void stop()
        {
            stack.responsehandler.getsinglehandler -= new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }
        public void restart()
        {
            delaythread = new System.Threading.Thread(() => { System.Threading.Thread.Sleep(delay); if (null != stack) { stack.getsequentialdatapH(0); } });
            delaythread.Start();
        }

        /// <summary>
        /// The result code is dropped and only data reaches gethandler; with no handler set, the
        /// reply is ignored.
        /// </summary>
        private void getpHhandler(int result, float data)
        {
            if (null != gethandler)
            {
                gethandler(data);
            }
        }
    }
}
