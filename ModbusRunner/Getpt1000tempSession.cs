/*
 * Sends one immediate online-data request with select 7, the same value GetphSession uses for its
 * second reading, and forwards the returned value to gethandler. start subscribes before it sends,
 * and stop unsubscribes.
 */
namespace ModbusRunner
{
    class Getpt1000tempSession:Session
    {
        public Getpt1000tempSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            stack.getonlineDO(7);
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
