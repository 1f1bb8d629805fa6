/*
 * Reads one probe pressure value: start subscribes to getprobepressurehandler and sends
 * getprobepressure, and a successful reply's value goes to gethandler. Other sessions use the same
 * event, so their replies also land here while this session is subscribed.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetProbePressureSession : Session
    {
        public GetTemperatureSessionHandler gethandler;

        public GetProbePressureSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getprobepressurehandler += new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
            stack.getprobepressure();
        }
        public void stop()
        {
            stack.responsehandler.getprobepressurehandler -= new Modbus.ModbusGetSingleResponseHandler(getprobepressurehandler);
        }

        private void getprobepressurehandler(int res, float temp)
        {
            // A nonzero result is dropped with no callback, so the caller hears nothing about a
            // failed read.
            if (0 == res && null != gethandler)
            {
                gethandler(temp);
            }
        }

    }
    
}
