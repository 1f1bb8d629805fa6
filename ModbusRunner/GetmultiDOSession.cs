/*
 * Sends a delayed DO request with a select byte and passes the three values from each online-data
 * reply to getmulhandler. start subscribes and then calls restart. Each restart call sends one
 * request from a worker thread after Delay milliseconds. stop unsubscribes and aborts the pending
 * thread.
 */
using System.Threading;
using System.Windows.Forms;

namespace ModbusRunner
{
    /// <summary>
    /// Polls the DO value, which arrives with two extra values through the online-data event.
    /// </summary>
    internal class GetmultiDOSession : Session
    {
        private byte select;
        private Thread delaythread;
        public GetOnlineDataSessionHandler getmulhandler;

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
        /// Milliseconds the restart thread sleeps before its request; the default is 1000.
        /// </summary>
        private int delay = 1000;

        public GetmultiDOSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            // Subscribing before restart means the first reply already has a listener.
            stack.responsehandler.getonlinedatahandler += new Modbus.ModbusGetOnlineResponseHandler(getmultihandler);

             restart();
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new Modbus.ModbusGetOnlineResponseHandler(getmultihandler);

            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            // Each call overwrites delaythread, so stop can abort only the most recent thread.
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                if (null != stack)
                {
                    // select is sent unchanged; its meaning is decided by the stack.
                    stack.getonlineDO(select);
                }
            }
            ));
            delaythread.Start();
        }

        /// <summary>
        /// Runs for every online-data reply while subscribed, and it sends no follow-up request.
        /// </summary>
        private void getmultihandler(float data, float tur, float tur2)
        {
            if (null != getmulhandler)
            {
                getmulhandler(data, tur, tur2);
            }

        }

    }

}
