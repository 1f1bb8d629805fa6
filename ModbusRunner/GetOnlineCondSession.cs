/*
 * Requests an online conductivity reading after a delay and forwards the reply. start subscribes
 * to the shared getsequentialdatahandler event and calls restart. restart sleeps Delay
 * milliseconds on a new thread, then sends getonlineCond with the current Select. Each reply's two
 * floats go to gethandler. restart can be called again to schedule another reading, and stop
 * detaches the handler and aborts the pending thread.
 */
using System.Threading;
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class GetOnlineCondSession : Session
    {
        private byte select;
        /// <summary>
        /// Holds only the thread started last; an earlier thread that is still sleeping is no
        /// longer reachable from stop.
        /// </summary>
        private Thread delaythread;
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
        /// Milliseconds to wait before each request, 1000 by default; the worker reads it when it
        /// begins to sleep.
        /// </summary>
        private int delay = 1000;

        public GetSequentialDataSessionHandler gethandler;

        public GetOnlineCondSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getonlinedatahandler);

            restart();
        }

        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getonlinedatahandler);

            if (null != delaythread)
            {
                // Aborting while the thread sleeps stops the request from going out after the
                // session has stopped.
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                // Checked after the sleep, so nothing is sent if stack became null meanwhile.
                if (null != stack)
                {
                    // select is read here on the worker thread, so a change made during the sleep
                    // is used.
                    stack.getonlineCond(select);
                }
            }
            ));
            delaythread.Start();
        }

        private void getonlinedatahandler(float temperature, float data)
        {
            if (null != gethandler)
            {
                gethandler(temperature, data);
            }

        }

    }

}
