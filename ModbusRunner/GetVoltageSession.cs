namespace ModbusRunner
{
    class GetVoltageSession : Session
    {
        public GetVoltageSession(byte slaveid):base(slaveid)
        {
        }

        /// <summary>
        /// Requests the CHL/ORP voltage (select 0 of the binary online read) through the shared
        /// online-data event.
        /// </summary>
        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getvoltagehandler);
            stack.getonlineCond(0);
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getvoltagehandler);
        }

        public GetTemperatureSessionHandler gethandler;

        /// <summary>
        /// The result code is dropped; the value is passed on even when result reports failure.
        /// </summary>
        private void getvoltagehandler(float data, int result)
        {
            if (null != gethandler)
            {
                gethandler(data);
            }
        }
    }
}
