/*
 * Listens for the stack's set-active reply and reports it through handler as success. start adds
 * the subscription and stop removes it.
 */
namespace ModbusRunner
{
    class SetActiveSession : Session
    {
        public SetActiveSession(byte slaveid)
            : base(slaveid)
        {
        }

        private byte led;
        private float pressure;

        public byte Led 
        {
            get { return led; }
            set { led = value; }
        }
        public float Pressure 
        {
            get { return pressure; }
            set { pressure = value; }
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += new ModbusSetActiveResponseHandler(setactivehandler);
        }

        public void stop()
        {
            stack.responsehandler.setactivehandler -= new ModbusSetActiveResponseHandler(setactivehandler);
        }

        public ResultHandler handler;

        /// <summary>
        /// There is no failure path, so any set-active reply yields handler(true).
        /// </summary>
        private void setactivehandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }
    }
}
