namespace ModbusRunner
{
    /// <summary>
    /// Writes a fixed set of six pH calibration values through the same call as the user
    /// calibration.
    /// </summary>
    class CalibrationphrestoreSession:Session
    {
        public CalibrationphrestoreSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            float z4, a4, M;
            float z5, a5, N;
            z4 = 6.86F;
            a4 = -6.72F;
            M = 0.04F;
            z5 = 6.86F;
            a5 = -6.56F;
            N = -1.04F;
            stack.responsehandler.setprobeparahandler += new  ModbusSetPressureResponseHandler(setprobeparahandler);
            stack.setpHcal(z4, a4, M, z5, a5, N);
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
