/*
 * Sends getprobesal and forwards the reply's value to gethandler. The reply arrives on
 * getprobepressurehandler, the same event the probe pressure and other sessions use. A reply to
 * any of their requests that arrives while this session is subscribed is forwarded here too, so
 * these sessions should not be started at the same time.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetProbeSalSession : Session
    {
        public GetTemperatureSessionHandler gethandler;

        public GetProbeSalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getprobepressurehandler += new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
            stack.getprobesal();
        }
        public void stop()
        {
            stack.responsehandler.getprobepressurehandler -= new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
        }

        /// <summary>
        /// Only a read with result code 0 forwards its value.
        /// </summary>
        private void getprobepressurehandler(int res, float temp)
        {
            if (0 == res && null != gethandler)
            {
                gethandler(temp);
            }
        }

    }
}
