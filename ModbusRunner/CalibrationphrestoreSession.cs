/*
 * Sends a fixed set of six pH calibration values with setpHcal and reports success through handler
 * when the probe-parameter reply arrives. start subscribes before it sends, and stop removes the
 * subscription.
 */
namespace ModbusRunner
{
    class CalibrationphrestoreSession:Session
    {
        public CalibrationphrestoreSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setprobeparahandler += new  ModbusSetPressureResponseHandler(setprobeparahandler);
            // The arguments follow the same order that CalibrationphthreeSession passes: b, m, k,
            // b2, m2, k2.
            stack.setpHcal(6.86F, -6.72F, 0.04F, 6.86F, -6.56F, -1.04F);
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        public ResultHandler handler;

        private void setprobeparahandler()
        {
            if (null != handler)
                handler(true);
        }
    }
}
