/*
 * Sends one immediate online-data request for the Select value and passes the returned value to
 * gethandler, discarding the result code. Select must be set before start, and stop removes the
 * subscription.
 */
namespace ModbusRunner
{
    class GetallvalueSession:Session
    {
        byte select = 0;
        public byte Select
        {
            get { return select; }
            set { select = value; }
        }

        public GetallvalueSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            stack.getonlineDO(Select);
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
        }

        
        public GetTemperatureSessionHandler gethandler;

        private void getonlinedatahandler(float data, int result)
        {
            if (null!=gethandler)
            {
                gethandler(data);
            }
        }
    }
}
