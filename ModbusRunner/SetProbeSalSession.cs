using System.Windows.Forms;


namespace ModbusRunner
{
    /// <summary>
    /// Writes the Salinity value with setprobesal. start first subscribes to the shared
    /// setprobepressurehandler acknowledgement event, and each acknowledgement calls handler with
    /// true. The event is shared with the calibration write sessions, so only one of them should be
    /// subscribed at a time.
    /// </summary>
    internal class SetProbeSalSession : Session
    {
        /// <summary>
        /// Read when start sends the request; set it before start.
        /// </summary>
        private float salinity;

        public float Salinity
        {
            get { return salinity; }
            set { salinity = value; }
        }

        public ResultHandler handler;

        public SetProbeSalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobepressurehandler += new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);
            stack.setprobesal(salinity);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= new Modbus.ModbusSetPressureResponseHandler(setprobepressurehandler);

        }

        private void setprobepressurehandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }

    }

}
