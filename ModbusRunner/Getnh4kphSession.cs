/*
 * Collects four values through a chain of reads and delivers them together to gethandler1. After a
 * Delay-millisecond sleep on a new thread, getsequentialdataDO is sent with 0. Its reply stores
 * the second value in ph and sends a probe pressure read. That reply stores its value in temp,
 * sends getKNH4 with 0 and switches the sequential-data subscription to getsequentialdatahandler1,
 * which switches it back and reports.
 */
using System.Threading;
using System.Windows.Forms;



namespace ModbusRunner
{
    internal class Getnh4kphSession : Session
    {
        /// <summary>
        /// Probe pressure reply value, kept until the final reply arrives.
        /// </summary>
        private float temp;
        /// <summary>
        /// Second value of the first sequential-data reply, kept for the final callback.
        /// </summary>
        private float ph;
        private Thread delaythread;
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        /// <summary>
        /// Milliseconds slept before the first request; the default is 1000.
        /// </summary>
        private int delay = 1000;
        public GetSequentialDataSessionHandler gethandler;
        public GetNH4NSessionHandler gethandler1;

        public Getnh4kphSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            stack.responsehandler.getprobepressurehandler += new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
            restart();
        }
        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            // getsequentialdatahandler1 is removed as well because stop may run between the swap
            // and the final reply; removing a delegate that is not attached has no effect.
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler1);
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
                    stack.getsequentialdataDO(0);
                }
            }
            ));
            delaythread.Start();
        }
        /// <summary>
        /// First step; temperature is not kept, only data.
        /// </summary>
        private void getsequentialdatahandler(float temperature, float data)
        {
            ph = data;
            stack.getprobepressure();
        }
        /// <summary>
        /// result is not checked, so the chain continues on any reply.
        /// </summary>
        private void getprobepressurehandler(int result, float data)
        {
            temp = data;
            stack.getKNH4(0);
            // Swapping the subscription makes the next sequential-data reply, the one for getKNH4,
            // land in getsequentialdatahandler1 instead of starting the first step again.
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler1);
        }
        private void getsequentialdatahandler1(float temperature, float data)
        {
            // Restores the first-step handler so a later restart runs the whole chain again.
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler1);
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            if (null != gethandler1)
            {
                // Argument order: probe pressure value, stored ph, then the two values of the
                // getKNH4 reply.
                gethandler1(temp, ph, temperature, data);
            }
        }
    }

}
