/*
 * Runs a timed request chain on a Modbus stack. start hooks two response events and starts a
 * delay, after which a background thread calls secondactive. The set-active reply runs the
 * optional activeDOhandler and then requests sequential data at address 0, and each
 * sequential-data reply's temperature and value go to gethandler. stop unhooks the events and
 * aborts a pending delay.
 */
namespace ModbusRunner
{
    class GetCondMultiSequentialDataSession : Session
    {
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }

        /// <summary>
        /// Milliseconds the background thread sleeps before calling secondactive; the field is read
        /// when each delay thread begins running.
        /// </summary>
        private int delay = 1000;
        private System.Threading.Thread delaythread;
        public GetSequentialDataSessionHandler gethandler;
        public StopSeqSessionHandler activeDOhandler;

        public GetCondMultiSequentialDataSession(byte slaveid) : base(slaveid)
        { 
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += new Modbus.ModbusSetActiveResponseHandler(conacthandler);
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            restart();
        }

        public void stop()
        {
            // A fresh delegate removes the handler added in start because delegates with the same
            // target and method compare equal.
            stack.responsehandler.setactivehandler -=new Modbus.ModbusSetActiveResponseHandler(conacthandler);
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }


        public void restart()
        {
            // The delay runs off the caller's thread so start and restart return at once; a delay
            // still pending from an earlier call is aborted, so stop can end every one.
            if (null != delaythread)
                delaythread.Abort();
            delaythread = new System.Threading.Thread(() => { System.Threading.Thread.Sleep(delay); if (null != stack) { stack.secondactive(); } });
            delaythread.Start();
        }

        private void conacthandler()
        {
            if (activeDOhandler != null)
            {
                activeDOhandler();
            }
            // The data request waits for the set-active reply, so it can only follow activation.
            stack.getsequentialdataDO(0);
        }

        private void getsequentialdatahandler(float temperature, float data)
        {
            if (null != gethandler)
            {
                gethandler(temperature, data);
            }
        }
       
    }
}
