/*
 * Turns two buffer points, each a pH, a reading and a temperature, into one line fit and writes
 * it, with a kept second fit, as six pH calibration values. start computes the fit, attaches the
 * acknowledgement handler and sends the values; stop detaches that handler and must run before
 * destroy, which sets stack to null.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Two-point pH calibration: fits one segment and keeps the other from Fifthp and Sixthp.
    /// </summary>
    class CalibrationphtwoSession:Session
    {
        public CalibrationphtwoSession(byte slaveid)
            : base(slaveid)
        {
        }

        private float firstph;
        private float secondph;
        private float firste;
        private float seconde;
        private float firstt;
        private float secondt;
        /// <summary>
        /// Kept m and k of the segment not being recalibrated; they are written beside b from the
        /// new points, so both slots share one b.
        /// </summary>
        private float fifthp;
        private float sixthp;
        private byte select;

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
        public float Fifthp 
        {
            get { return fifthp; }
            set { fifthp = value; }
        }
        public float Sixthp 
        {
            get { return sixthp; }
            set { sixthp = value; }
        }
        public byte Select
        {
            get { return select; }
            set { select = value; }
        }

        public void start()
        {
            float m, b, k;
            float deltaxy = firstph - secondph;
            b = seconde;
            // E.g. points (4, 180) and (7, 10) give deltaxy -3 and m (10*-3 - 180*0)/-3 = 10; with
            // secondt 25, k is 56.67 - 54.2 - 4.96 = -2.49.
            m = (
                    (seconde * (firstph - 7)) - (firste * (secondph - 7))
                ) / deltaxy;
            // The slope term is corrected by 54.2 plus 0.1984 times the second point's
            // temperature.
            k = (seconde - firste) / deltaxy - 54.2f - 0.1984f * secondt;
             stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setprobeparahandler);
             // Select 2 writes the new fit into the first slot; any other value writes it into the
             // second slot.
             if (select == 2)
                stack.setpHcal(b, m, k, b, fifthp, sixthp);
             else
                 stack.setpHcal(b, fifthp, sixthp, b, m, k);
        } 
        
        public void stop()
        {           
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        public ResultHandler handler;

        private void setprobeparahandler()
        {
            // Only true is passed; the acknowledgement carries nothing that this session checks.
            if (null != handler)
                handler(true);
        }
    }
}
