namespace ModbusRunner
{
    class GetVoltageSession : Session
    {
        public GetVoltageSession(byte slaveid):base(slaveid)
        {
        }

        /// <summary>
        /// Requests the conductivity reading through the shared online-data event.
        /// </summary>
        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getdisolveoxygenhandler);
            stack.getonlineCond(0);
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getdisolveoxygenhandler);
        }

        public GetTemperatureSessionHandler gethandler;

        /// <summary>
        /// The result code is dropped; the value is passed on even when result reports failure.
        /// </summary>
        private void getdisolveoxygenhandler(float temperature,int result)
        {
            if (null != gethandler)
            {
                gethandler(temperature);
            }
        }
    }
}
