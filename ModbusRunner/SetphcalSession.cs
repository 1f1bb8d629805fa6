/*
 * Writes six pH calibration values supplied by the caller and reports true to handler when the
 * acknowledgement arrives on the probe-parameter event, the same event the calibration sessions
 * listen on; stop must run before destroy, which sets stack to null.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Writes six raw pH calibration values unchanged, in the same slot order the calibration
    /// sessions use.
    /// </summary>
    class SetphcalSession:Session
    {
        public SetphcalSession(byte slaveid)
            : base(slaveid)
        {
        }

        /// <summary>
        /// Going by the calibration sessions, Firstp to Thirdp take b, m and k of one segment and
        /// Forthp to Sixthp those of the other, so a changed order swaps the two fits.
        /// </summary>
        private float firstp;
        private float secondp;
        private float thirdp;
        private float forthp;
        private float fifthp;
        private float sixthp;

       
        public float Firstp 
        {
            get { return firstp; }
            set { firstp = value; }
        }
        public float Secondp 
        {
            get { return secondp; }
            set { secondp = value; }
        }
        public float Thirdp 
        {
            get { return thirdp; }
            set { thirdp = value; }
        }
        public float Forthp 
        {
            get { return forthp; }
            set { forthp = value; }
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

        /// <summary>
        /// No range checks; the values go to the probe exactly as set.
        /// </summary>
        public void start()
        {           
            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setprobeparahandler);
            stack.setpHcal(firstp, secondp, thirdp, forthp, fifthp, sixthp);

        }
        
        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        /// <summary>
        /// Called with true only; this session has no path that reports false.
        /// </summary>
        public ResultHandler handler;

        private void setprobeparahandler()
        {
            if (null != handler)
                handler(true);
        }
    }
}
