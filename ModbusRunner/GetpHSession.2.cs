/*
 * Reads three values in a chain and passes them together to gethandler. After a Delay-millisecond
 * sleep on a new thread, getsequentialdatapH is sent with Select. A successful single reply stores
 * ph and sends a probe pressure read. A successful pressure reply stores tmp and sends
 * getdissolveoxygen with 2. A successful reply to that calls gethandler with ph, its own value and
 * tmp. Each step resends its own request when its result is nonzero, so a failing step repeats
 * until it succeeds or stop detaches the handlers.
 */
using System.Threading;
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class GetpHSession : Session
    {
        /// <summary>
        /// ph and tmp carry values between the chained handlers and are written only on successful
        /// steps.
        /// </summary>
        private float ph;
        private float tmp;
        private byte select;
        private Thread delaythread;
        public GetphDataSessionHandler gethandler;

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
        /// Sleep before the first request only; retries inside the chain are sent without delay.
        /// </summary>
        private int delay = 1000;

        public GetpHSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsinglehandler += new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            stack.responsehandler.getdissolveoxygenhandler += new Modbus.ModbusGetSingleResponseHandler(getmvhandler);
            stack.responsehandler.getprobepressurehandler += new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
            restart();
        }
        public void stop()
        {
            stack.responsehandler.getdissolveoxygenhandler -= new Modbus.ModbusGetSingleResponseHandler(getmvhandler);
            stack.responsehandler.getsinglehandler -= new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            stack.responsehandler.getprobepressurehandler -= new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                if (null != stack)
                {
                    // select is read on the worker thread after the sleep.
                    stack.getsequentialdatapH(select);
                }
            }
            ));
            delaythread.Start();
        }

        private void getpHhandler(int result, float data)
        {
            // A nonzero result resends the same pH request at once, with no delay and no retry
            // limit.
            if (0 == result)
            {

                ph = data;
                stack.getprobepressure();
            }
            else
                stack.getsequentialdatapH(select);
        }
        private void getprobepressurehandler(int result, float data)
        {
            // A failed pressure read is retried immediately, and ph keeps its stored value.
            if (0 == result)
            {
                tmp = data;
                stack.getdissolveoxygen(2);
            }
            else
                stack.getprobepressure();
        }
        /// <summary>
        /// The reply arrives on getdissolveoxygenhandler, which GetDissolveOxygenSession also uses;
        /// a nonzero result resends getdissolveoxygen with 2.
        /// </summary>
        private void getmvhandler(int result, float data)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    // Argument order: stored ph, this reply's value, then the stored pressure
                    // value.
                    gethandler(ph, data, tmp);
                }
            }
            else
                stack.getdissolveoxygen(2);

        }

    }
}
