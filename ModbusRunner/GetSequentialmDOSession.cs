/*
 * Requests DO data after a delay and forwards its single float. start subscribes to
 * gettemperaturehandler, the same event GetTemperatureSession uses, and calls restart. restart
 * sleeps Delay milliseconds on a new thread and then sends getsequentialdataDO1. The reply's value
 * goes to gethandler; stop detaches the handler and aborts a pending thread.
 */
using System.Threading;
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetSequentialmDOSession : Session
    {
        private Thread delaythread;
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        /// <summary>
        /// Wait in milliseconds before each request, 1000 by default.
        /// </summary>
        private int delay = 1000;

        public GetTemperatureSessionHandler gethandler;

        public GetSequentialmDOSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.gettemperaturehandler += new Modbus.ModbusGetTemperatureResponseHandler(getsequentialdatahandler);

            restart();
        }

        public void stop()
        {
            stack.responsehandler.gettemperaturehandler -= new Modbus.ModbusGetTemperatureResponseHandler(getsequentialdatahandler);

            if (null != delaythread)
            {
                // Aborting the sleeping thread keeps a late request from being sent after stop.
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                // Checked after the sleep, so no request goes out if stack is null by then.
                if (null != stack)
                {
                    stack.getsequentialdataDO1();
                }
            }
            ));
            delaythread.Start();
        }

        /// <summary>
        /// The reply has no result code, so each value is forwarded as received.
        /// </summary>
        private void getsequentialdatahandler(float data)
        {
            if (null != gethandler)
            {
                gethandler(data);
            }

        }
    }

}
