/*
 * Drives a probe user calibration as a chain of replies. start() asks getprostt(select), and an
 * stt of 1 triggers calstart(select). The next sequential-data reply passes pk and pb to
 * gethandler and schedules a getonlineDO(actselect) read one delay later. The value of that read
 * reaches getvalhandler. stop() detaches all three handlers and aborts a pending delay thread; it
 * must be called to end the chain.
 */
namespace ModbusRunner
{
    class ProbeUsercalProcessSession : Session
    {
        byte select;
        byte actselect;
        public ModbusGetDissolveOxygeneHandler stthandler;
        public GetSequentialDataSessionHandler gethandler;
        public GetTemperatureSessionHandler getvalhandler;
        public ResultHandler resulthandler;
        /// <summary>
        /// Milliseconds the delay thread waits before sending the online read.
        /// </summary>
        int delay = 1000;
        System.Threading.Thread delaythread;
        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public byte Actselect
        {
            get { return actselect; }
            set { actselect = value; }
        }

        public ProbeUsercalProcessSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.getprostthandler+=getProbestthandler;
            stack.responsehandler.getsequentialdatahandler += getProbeparahandler;
            stack.responsehandler.getonlinedatahandler += getonlinedatahandler;
            stack.getprostt(select);
        }

        public void stop()
        {
            stack.responsehandler.getprostthandler -= getProbestthandler;
            stack.responsehandler.getsequentialdatahandler -= getProbeparahandler;
            stack.responsehandler.getonlinedatahandler -= getonlinedatahandler;
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        void getProbestthandler(byte stt)
        {
            if (null != stthandler)
            {
                stthandler(stt);
            }
            // Other stt values are only forwarded, so no further request is sent.
            if (stt == 1)
            stack.calstart(select);
        }
        void getProbeparahandler(float pk, float pb)
        {
            if (null != gethandler)
            {
                gethandler(pk, pb);
            }
            restart();
        }

        public void restart()
        {
            // The wait runs on its own thread so this reply callback returns at once. stack is
            // checked again after the sleep.
            delaythread = new System.Threading.Thread(delegate()
            {
                System.Threading.Thread.Sleep(delay);
                if (null != stack)
                {
                    stack.getonlineDO(actselect);
                }
            }
            );
            delaythread.Start();
        }

        /// <summary>
        /// result is not passed on; only data reaches getvalhandler.
        /// </summary>
        void getonlinedatahandler(float data, int result)
        {
            if (null != getvalhandler)
            {
                getvalhandler(data);
            }
        }
    }
}
