/*
 * Sends the stored Pk and Pb to the probe and reports true to gethandler when the acknowledgement
 * event fires.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Writes the two pt1000 calibration values Pk and Pb back to the probe.
    /// </summary>
    class Restorept1000Session : Session
    {
        public Restorept1000Session(byte slaveid)
            : base(slaveid)
        {
        }

        private float pk;
        private float pb;
        
        public float Pk 
        {
            get { return pk; }
            set { pk = value; }
        }
        public float Pb 
        {
            get { return pb; }
            set { pb = value; }
        }               

        public void start()
        {           
            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setprobeparahandler);
            // Unlike the pt1000 calibration session, which sends 1 and an offset, this passes both
            // values exactly as set, so Pk and Pb must be assigned before start; left unset, they
            // go out as 0.
            stack.settpuserpara(pk,pb);
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        public ResultHandler gethandler;

        private void setprobeparahandler()
        {
            if (null != gethandler)
            {
                gethandler(true);
            }
        }
    }
}
