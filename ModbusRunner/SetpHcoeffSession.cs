using System.Windows.Forms;


namespace ModbusRunner
{
    /// <summary>
    /// Writes three pH coefficients with setpHpara, reading Parak, Parab and Parac when start runs,
    /// in that order. start attaches to the shared setprobepressurehandler acknowledgement event
    /// first. Each acknowledgement calls handler with true, because the event carries no status.
    /// Other write sessions share the event, so stop should run before another one starts.
    /// </summary>
    internal class SetpHcoeffSession : Session
    {
        /// <summary>
        /// Unset coefficients are sent as 0.
        /// </summary>
        private float parak;
        private float parab;
        private float parac;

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
        public float Parac
        {
            get { return parac; }
            set { parac = value; }
        }

        public ResultHandler handler;

        public SetpHcoeffSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobepressurehandler += new Modbus.ModbusSetPressureResponseHandler(setprobeUsercalhandler);
            stack.setpHpara(parak, parab, parac);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= new Modbus.ModbusSetPressureResponseHandler(setprobeUsercalhandler);

        }

        /// <summary>
        /// handler only ever receives true.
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
