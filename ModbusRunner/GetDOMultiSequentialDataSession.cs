/*
 * Runs a multi-step read cycle against the device at Slaveidaddr and relays the replies to two
 * callbacks. start only subscribes five reply handlers and sends nothing. A request goes out when
 * restart, ctrestart or phrestart is called: each one sleeps Delay milliseconds on a new thread,
 * sets the stack's slave address and sends its request. An activation or stop-sequence
 * acknowledgement calls activeDOhandler and then asks for sequential DO data with 0, whose values
 * reach gethandler. A single pH reply is stored and triggers a probe pressure read, and that value
 * is passed to gethandler together with the stored pH.
 */
using System.Threading;
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetDOMultiSequentialDataSession : Session
    {

        /// <summary>
        /// Copied into stack.Slaveaddr by each delayed request just before it is sent.
        /// </summary>
        private byte slaveidaddr;
        /// <summary>
        /// Holds the value from getpHhandler until the probe pressure reply arrives, then becomes
        /// the second argument to gethandler.
        /// </summary>
        private float phtemp;
        /// <summary>
        /// Only the thread started last is kept here, so stop can abort only that one.
        /// </summary>
        private Thread delaythread;
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        public byte Slaveidaddr
        {
            get { return slaveidaddr; }
            set { slaveidaddr = value; }
        }
        /// <summary>
        /// Milliseconds each restart method sleeps before sending; the default is 1000.
        /// </summary>
        private int delay =  1000;

        public GetSequentialDataSessionHandler gethandler;

        public StopSeqSessionHandler activeDOhandler;

        public GetDOMultiSequentialDataSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += new Modbus.ModbusSetActiveResponseHandler(conacthandler);
            stack.responsehandler.stopseqhandler += new Modbus.ModbusSetActiveResponseHandler(stopseqhandler);
            stack.responsehandler.getsequentialdatahandler += new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            stack.responsehandler.getsinglehandler += new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            stack.responsehandler.getprobepressurehandler += new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
           }

        public void stop()
        {
            // Each new delegate equals the one added in start, because delegates with the same
            // target and method compare equal, so these lines detach the earlier subscriptions.
            stack.responsehandler.setactivehandler -= new Modbus.ModbusSetActiveResponseHandler(conacthandler);
            stack.responsehandler.stopseqhandler -= new Modbus.ModbusSetActiveResponseHandler(stopseqhandler);
            stack.responsehandler.getsequentialdatahandler -= new Modbus.ModbusGetSequentialDataResponseHandler(getsequentialdatahandler);
            stack.responsehandler.getsinglehandler -= new Modbus.ModbusGetSingleResponseHandler(getpHhandler);
            stack.responsehandler.getprobepressurehandler -= new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);

            // Aborting a thread that is still sleeping keeps its request from being sent after
            // stop.
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            // Calling any restart method again before the previous thread finishes replaces
            // delaythread with the new thread.
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                // stack is checked after the sleep, so the request is skipped if stack is null by
                // then.
                if (null != stack)
                {
                    stack.Slaveaddr = slaveidaddr;

                    stack.getsequentialdata();
                }
            }
            ));
            delaythread.Start();
        }

        public void ctrestart()
        {
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                if (null != stack)
                {
                    stack.Slaveaddr = slaveidaddr;

                    stack.secondactive();
                }
            }
            ));
            delaythread.Start();
        }

        public void phrestart()
        {
            delaythread = new Thread(new ThreadStart(delegate()
            {
                Thread.Sleep(delay);
                if (null != stack)
                {
                    stack.Slaveaddr = slaveidaddr;

                    // The pH request always uses 1 here.
                    stack.getsequentialdatapH(1);
                }
            }
            ));
            delaythread.Start();
        }

        /// <summary>
        /// First step of the pH chain. result is not checked, so any reply stores its value and
        /// moves on to the probe pressure read.
        /// </summary>
        private void getpHhandler(int result, float data)
        {
                      phtemp = data;
                stack.getprobepressure();

            
        }
        /// <summary>
        /// Second step: the probe pressure value goes first and the stored phtemp second.
        /// </summary>
        private void getprobepressurehandler(int result, float temperature)
        {
            if (null != gethandler)
            {
                gethandler(temperature,phtemp);
            }
        }
        /// <summary>
        /// The callback runs before the follow-up request, and DO data is then requested with 0;
        /// conacthandler follows the same order.
        /// </summary>
        private void stopseqhandler()
        {
            if (null != activeDOhandler)
            {
                activeDOhandler();
            }

            stack.getsequentialdataDO(0);
        }

        private void conacthandler()
        {
            if (null != activeDOhandler)
            {
                activeDOhandler();
            }

            stack.getsequentialdataDO(0);
        }

        /// <summary>
        /// getsequentialdatahandler is also subscribed by other sessions, so any sequential-data
        /// reply arriving while this session is started is forwarded here.
        /// </summary>
        private void getsequentialdatahandler(float temperature, float data)
        {
            if (null != gethandler)
            {
                gethandler(temperature, data);
            }

        }
    }

}
