/*
 * Computes two straight-line pH calibration segments from three points of pH, voltage and
 * temperature, sends them with setpHcal, and reports the outcome when the probe-parameter reply
 * arrives. The first segment uses the first and second points with secondt. The second segment
 * uses the second and third points with thirdt. Every reading must be set through the properties
 * before start, which subscribes to the reply event before it sends; stop removes the
 * subscription.
 */
namespace ModbusRunner
{
    class CalibrationphthreeSession:Session
    {
        public CalibrationphthreeSession(byte slaveid)
            : base(slaveid)
        {
        }

        private float firstph;
        private float secondph;
        private float thirdph;
        private float firste;
        private float seconde;
        private float thirde;
        private float firstt;
        private float secondt;
        private float thirdt;
        private float oldk1;
        private float oldk2;
        private float oldk3;
        private float oldk5;
        private float oldk6;
        private byte wrongflag;

        public float Firstph 
        {
            get { return firstph; }
            set { firstph = value; }
        }
        public float Secondph 
        {
            get { return secondph; }
            set { secondph = value; }
        }
        public float Thirdph 
        {
            get { return thirdph; }
            set { thirdph = value; }
        }
        public float Firste 
        {
            get { return firste; }
            set { firste = value; }
        }
        public float Seconde 
        {
            get { return seconde; }
            set { seconde = value; }
        }
        public float Thirde 
        {
            get { return thirde; }
            set { thirde = value; }
        }
        public float Firstt 
        {
            get { return firstt; }
            set { firstt = value; }
        }
        public float Secondt 
        {
            get { return secondt; }
            set { secondt = value; }
        }
        public float Thirdt 
        {
            get { return thirdt; }
            set { thirdt = value; }
        }
        public float Oldk1 
        {
            get { return oldk1; }
            set { oldk1 = value; }
        }
        public float Oldk2 
        {
            get { return oldk2; }
            set { oldk2 = value; }
        }
        public float Oldk3 
        {
            get { return oldk3; }
            set { oldk3 = value; }
        }
        public float Oldk5 
        {
            get { return oldk5; }
            set { oldk5 = value; }
        }
        public float Oldk6 
        {
            get { return oldk6; }
            set { oldk6 = value; }
        }

        public void start()
        {
            float m, b, k, m2, b2, k2;
            // Adjacent pH values must differ, because equal values make deltaxy zero and the float
            // divisions then give infinity or NaN, which would be sent.
            float deltaxy = firstph - secondph;
            b = seconde;
            // m is the value at pH 7 of the line through (firstph, firste) and (secondph,
            // seconde), and b is seconde itself.
            m = (
                    (seconde * (firstph - 7)) - (firste * (secondph - 7))
                ) / deltaxy;
            // (seconde - firste) / deltaxy is the negative of that line's slope, which is then
            // offset by a fixed constant and a term scaled by secondt. Example: pH 4, 7 and 10
            // with voltages 170, 0 and -170 and a temperature of 25 give deltaxy -3, m 0 and k =
            // 56.667 - 54.2 - 4.96 ≈ -2.49.
            k = (seconde - firste) / deltaxy - 54.2f - 0.1984f * secondt;
            deltaxy = secondph - thirdph;
            // b2 repeats b, so both segments share seconde as their offset.
            b2 = b;
            m2 = (
                    (thirde * (secondph - 7)) - (seconde * (thirdph - 7))
                ) / deltaxy;
            k2 = (thirde - seconde) / deltaxy - 54.2f - 0.1984f * thirdt;
            // The flag is reset before each send, and setprobeparahandler reports false for any
            // nonzero value.
            wrongflag = 0;
            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setprobeparahandler);
            stack.setpHcal(b, m, k, b2, m2, k2);

        } 
        
        public void stop()
        {           
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        public ResultHandler handler;

        private void setprobeparahandler()
        {
            if (null != handler)
            {
                if (wrongflag == 0)
                    handler(true);
                else
                    handler(false);
            }
        }
    }
}
