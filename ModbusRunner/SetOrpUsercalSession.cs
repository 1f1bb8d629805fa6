using System.Windows.Forms;


namespace ModbusRunner
{
    /// <summary>
    /// Writes the user calibration pair Parak and Parab, which are read when start runs. start
    /// attaches to the shared setprobepressurehandler acknowledgement event before sending
    /// setuserorppara. Each acknowledgement calls handler with true, since the event carries no
    /// status. Other write sessions share this event, so stop should run before another one starts.
    /// </summary>
    internal class SetOrpUsercalSession : Session
    {
        private float parak;
        private float parab;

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

        public ResultHandler handler;

        public SetOrpUsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobepressurehandler += new Modbus.ModbusSetPressureResponseHandler(setprobeUsercalhandler);
            stack.setuserorppara(parak, parab);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= new Modbus.ModbusSetPressureResponseHandler(setprobeUsercalhandler);

        }

        /// <summary>
        /// handler is passed true on every acknowledgement; there is no false path.
        /// </summary>
        private void setprobeUsercalhandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }

    }

}
