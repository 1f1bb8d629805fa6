/*
 * Sends Time as the brush interval and calls sethandler once the probe acknowledges.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Sets the brush interval; the acknowledgement comes on the shared probe-parameter event.
    /// </summary>
    class SetBrushSession:Session
    {
        public SetBrushSession(byte slaveid)
            : base(slaveid)
        {
        }

        
        public int Time 
        {
            get { return time; }
            set { time = value; }
        }

        public void start()
        {
            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setwipperhandler);
            stack.setbrutime(time);
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setwipperhandler);
        }

        /// <summary>
        /// Defaults to 0 if Time is never set; the value is sent as given, with no range check, and
        /// it must be set before start to take effect.
        /// </summary>
        private int time;
        public StopSeqSessionHandler sethandler;

        private void setwipperhandler()
        {
            if (null != sethandler)
            {
                sethandler();
            }
        }
    }
}
