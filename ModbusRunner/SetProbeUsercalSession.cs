/*
 * Writes a user calibration pair directly. parak and parab go to setuserpara(select) unchanged,
 * without the 0.6 to 2 slope check the calibration sessions apply. Each reply on
 * setprobepressurehandler reports true through handler until stop().
 */
namespace ModbusRunner
{
    class SetProbeUsercalSession : Session
    {
        byte select;
        float parak;
        float parab;
        public ResultHandler handler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public SetProbeUsercalSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public float Parak
        {
            get { return parak; }
            set { parak = value; }
        }

        public float Parab
        {
            get { return parab; }
            set { parab = value; }
        }


        public void start()
        {
            stack.responsehandler.setprobepressurehandler += setprobeUsercalhandler;
            // Same argument order as the calibration sessions: parak where they pass b, parab
            // where they pass e.
            stack.setuserpara(parak, parab, select);
        }

        public void stop()
        {
            stack.responsehandler.setprobepressurehandler -= setprobeUsercalhandler;
        }

        void setprobeUsercalhandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }
    }
}
