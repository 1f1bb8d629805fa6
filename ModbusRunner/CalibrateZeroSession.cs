/*
 * Runs a zero-offset calibration. start() keeps a slope of 1, takes the offset as standtrueval
 * minus dissolveoxygen, and sends it with setuserpara. resulthandler is called when the reply
 * arrives on setprobepressurehandler. There is no range check, so wrongflag stays 0 and the result
 * is always true.
 */
namespace ModbusRunner
{
    class CalibrateZeroSession : Session
    {
        byte select;
        float standtrueval;
        float dissolveoxygen;
        float parak;
        float parab;
        byte wrongflag = 0;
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

        public CalibrateZeroSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            float b = 1;
            // Example: standtrueval 0 and dissolveoxygen 0.3 give e = −0.3.
            float e = standtrueval - dissolveoxygen;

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
