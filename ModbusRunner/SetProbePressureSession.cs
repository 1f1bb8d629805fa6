/*
 * Sends pressure with setprobepressure and reports true through handler when a reply arrives on
 * setprobepressurehandler. The calibration and user-calibration sessions share that event, so any
 * of them attached at the same time also react to the reply.
 */
namespace ModbusRunner
{
    class SetProbePressureSession : Session
    {
        float pressure;
        public ResultHandler handler;

        public SetProbePressureSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public float Pressure
        {
            get { return pressure; }
            set { pressure = value; }
        }


        public void start()
        {
            stack.responsehandler.setprobepressurehandler += setprobepressurehandler;
            stack.setprobepressure(pressure);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= setprobepressurehandler;
        }

        void setprobepressurehandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }
    }
}
