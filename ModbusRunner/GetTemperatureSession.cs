/*
 * Reads one temperature value: start subscribes to gettemperaturehandler and sends gettemperature,
 * and the reply goes to gethandler. GetSequentialmDOSession uses the same event, so its replies
 * are also forwarded here while both are subscribed.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetTemperatureSession : Session
    {
        public GetTemperatureSessionHandler gethandler;

        public GetTemperatureSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.gettemperaturehandler += new Modbus.ModbusGetTemperatureResponseHandler(gettemperaturehandler);
            stack.gettemperature();
        }
        public void stop()
        {
            stack.responsehandler.gettemperaturehandler -= new Modbus.ModbusGetTemperatureResponseHandler(gettemperaturehandler);
        }

        /// <summary>
        /// The reply carries only the value, so nothing is checked before it is forwarded.
        /// </summary>
        private void gettemperaturehandler(float temperature)
        {
            if (null != gethandler)
            {
                gethandler(temperature);
            }
        }

    }

}
