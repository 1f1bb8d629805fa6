/*
 * Runs a two-point calibration. start() fits a line through two reference/measured pairs, and
 * falls back to the stored parak/parab when the slope is outside 0.6 to 2. The pair is sent with
 * setuserpara, and resulthandler reports the outcome when the reply arrives on
 * setprobepressurehandler. stop() detaches that handler.
 */
namespace ModbusRunner
{
    class CalibrateTwoSession : Session
    {
        byte select;
        float freedissolveoxygen;
        float saturatedissolveoxygen;
        float standtrueval;
        float standtrueval2;
        float parak;
        float parab;
        byte wrongflag = 0;
        public ResultHandler resulthandler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public float Freedissolveoxygen
        {
            get { return freedissolveoxygen; }
            set { freedissolveoxygen = value; }
        }
        public float Saturatedissolveoxygen
        {
            get { return saturatedissolveoxygen; }
            set { saturatedissolveoxygen = value; }
        }
        public float Standtrueval
        {
            get { return standtrueval; }
            set { standtrueval = value; }
        }
        public float Standtrueval2
        {
            get { return standtrueval2; }
            set { standtrueval2 = value; }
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

        public CalibrateTwoSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            // Slope of the line through (freedissolveoxygen, standtrueval2) and
            // (saturatedissolveoxygen, standtrueval). Equal measured values make the divisor zero.
            // Example: (9 − 0.5) / (9.2 − 0.2) ≈ 0.944.
            float b = (standtrueval - standtrueval2) / (saturatedissolveoxygen - freedissolveoxygen);
            // Offset chosen so the line passes the free point: 0.5 − 0.2 × 0.944 ≈ 0.311. It is
            // replaced by parab on fallback.
            float e = standtrueval2 - freedissolveoxygen * b;

            // Slopes from 0.6 to 2 inclusive are accepted. Anything else sends the stored pair,
            // and the reply then reports false.
            if (b > 2 || b < 0.6)
            {
                b = parak;
                e = parab;
                wrongflag = 1;
            }
            else wrongflag = 0;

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
