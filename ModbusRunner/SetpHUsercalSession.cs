using System.Windows.Forms;


namespace ModbusRunner
{
    /// <summary>
    /// Writes six pH calibration values with setpHcal. All six properties must be set before start,
    /// which reads them and sends them in the order para1 to para6 after subscribing to the shared
    /// setprobepressurehandler acknowledgement event. Each acknowledgement calls handler with true,
    /// since the event carries no status. Other write sessions share that event, so only one should
    /// be subscribed at a time.
    /// </summary>
    internal class SetpHUsercalSession : Session
    {
        /// <summary>
        /// Fields left unset are sent as 0, the default for float.
        /// </summary>
        private float para1;
        private float para2;
        private float para3;
        private float para4;
        private float para5;
        private float para6;

        public float Para1
        {
            get { return para1; }
            set { para1 = value; }
        }
        public float Para2
        {
            get { return para2; }
            set { para2 = value; }
        }
        public float Para3
        {
            get { return para3; }
            set { para3 = value; }
        }
        public float Para4
        {
            get { return para4; }
            set { para4 = value; }
        }
        public float Para5
        {
            get { return para5; }
            set { para5 = value; }
        }
        public float Para6
        {
            get { return para6; }
            set { para6 = value; }
        }

        public ResultHandler handler;

        public SetpHUsercalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobepressurehandler += new Modbus.ModbusSetPressureResponseHandler(setprobeUsercalhandler);
            // Argument order matters: para1 to para6 map to the six positions of setpHcal, the
            // same order GetpHUsercalSession reads them back.
            stack.setpHcal(para1, para2, para3, para4, para5, para6);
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
