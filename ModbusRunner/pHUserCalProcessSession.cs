/*
 * Drives a pH user calibration. start() asks getprostt(select), and an stt of 1 triggers
 * calstart(select). The six-value reply on getpHcalresponseHandler goes to gethandler, and
 * getonlineDO(actselect) is sent one delay later. The online replies then alternate between two
 * handlers, so each reading is paired with the reply that follows it and both are reported
 * together through getvalhandler. stop() detaches every handler and aborts a pending delay thread.
 */
namespace ModbusRunner
{
    class pHUsercalProcessSession : Session
    {
        byte select;
        byte actselect;
        /// <summary>
        /// Holds the first reading of a pair until the second reply arrives.
        /// </summary>
        float edata;
        public ModbusGetDissolveOxygeneHandler stthandler;
        public GetpHcalibSessionHandler gethandler;
        public GetSequentialDataSessionHandler getvalhandler;
        public ResultHandler resulthandler;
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

        public pHUsercalProcessSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.getprostthandler += getProbestthandler;
            stack.responsehandler.getpHcalresponseHandler += getProbeparahandler;
            stack.responsehandler.getonlinedatahandler += getonlinedatahandler;
            stack.getprostt(select);
        }

        /// <summary>
        /// getonlinedatahandler may be swapped for getonlinedatahandlertemp at this point, so both
        /// are removed.
        /// </summary>
        public void stop()
        {
            stack.responsehandler.getprostthandler -= getProbestthandler;
            stack.responsehandler.getpHcalresponseHandler -= getProbeparahandler;
            stack.responsehandler.getonlinedatahandler -= getonlinedatahandler;
            stack.responsehandler.getonlinedatahandler -= getonlinedatahandlertemp;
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
            if (stt == 1)
            stack.calstart(select);
        }
        void getProbeparahandler(float p1,float p2,float p3,float p4,float p5,float p6)
        {
            if (null != gethandler)
            {
                gethandler(p1,p2,p3,p4,p5,p6);
            }
            restart();
        }

        public void restart()
        {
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

        void getonlinedatahandler(float data, int result)
        {
            // Example: a reply of 7.02 is kept, and when the next reply brings 3.5, getvalhandler
            // receives (7.02, 3.5).
            edata = data;
            stack.getonlineDO(6);
            // The swap takes effect from the next reply. The reply to the request just sent must
            // therefore arrive after this method returns to reach getonlinedatahandlertemp.
            stack.responsehandler.getonlinedatahandler -= getonlinedatahandler;
            stack.responsehandler.getonlinedatahandler += getonlinedatahandlertemp;
        }
        void getonlinedatahandlertemp(float data,int result)
        {
            if (null != getvalhandler)
            {
                getvalhandler(edata, data);
            }
            // Swapping back means the next online reply starts a new pair.
            stack.responsehandler.getonlinedatahandler -= getonlinedatahandlertemp;
            stack.responsehandler.getonlinedatahandler += getonlinedatahandler;
        }
    }
}
