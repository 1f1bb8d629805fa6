/*
 * Runs a one-point calibration. start() divides a reference value by a measured value to get a
 * slope b. If b is outside 0.6 to 2, it sends the stored parak/parab instead. The pair goes out
 * through setuserpara, and resulthandler is told the outcome when a reply arrives on
 * setprobepressurehandler. stop() must be called to detach that handler.
 */
namespace ModbusRunner
{
    class CalibrateOneSession : Session
    {
        byte select;
        float standtrueval;
        float dissolveoxygen;
        float parak;
        float parab;
        /// <summary>
        /// Set by start(). A value of 1 means the fallback pair was sent, so the reply reports
        /// false.
        /// </summary>
        byte wrongflag=0;
        public ResultHandler resulthandler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public float Standtrueval
        {
            get { return standtrueval; }
            set { standtrueval = value; }
        }
        public float Dissolveoxygen
        {
            get { return dissolveoxygen; }
            set { dissolveoxygen = value; }
        }
        public float Parak
        {
            get { return parak; }
            set { parak = value; }
        }

        public float Parab
        {
            get { return parab; }
            set { parab = value; }
        }

        public CalibrateOneSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            // Example: standtrueval 8 and dissolveoxygen 10 give b = 0.8, which is kept. 25 over
            // 10 gives 2.5, which falls back. A zero divisor with a positive reference gives
            // infinity, which also falls back.
            float b = standtrueval / dissolveoxygen;
            float e = 0;

            if (b > 2 || b < 0.6) 
            { 
                b = parak;
                e = parab;
                wrongflag = 1;
            }
            else wrongflag = 0;

            // Subscribed before the request is sent so a quick reply is not missed.
            stack.responsehandler.setprobepressurehandler += setprobeUsercalhandler;
            stack.setuserpara(b, e, select);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= setprobeUsercalhandler;
        }

        void setprobeUsercalhandler()
        {
            if (null != resulthandler)
            {
                if (wrongflag == 0) resulthandler(true); else resulthandler(false);
            }
        }
    }
}
