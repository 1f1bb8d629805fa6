/*
 * Derives a correction from the measured Realres and the value that pt1000res interpolates at
 * Caltemp, then writes it with settpuserpara. When the probe-parameter reply arrives, it reports
 * success through gethandler. Both properties must be set before start.
 */
namespace ModbusRunner
{
    class Calibrationpt1000Session:Session
    {
        public Calibrationpt1000Session(byte slaveid)
            : base(slaveid)
        {
        }

        private float caltemp;
        private float realres;
        
        public float Caltemp 
        {
            get { return caltemp; }
            set { caltemp = value; }
        }
        public float Realres 
        {
            get { return realres; }
            set { realres = value; }
        }

        /// <summary>
        /// Holds eleven pairs. Each even index is compared with caltemp, and the odd index after it
        /// is the value that is interpolated; the even entries run from -20 to 80 in steps of 10.
        /// </summary>
        public float[] pt1000res = new float[]{
                -20.0F, 921.599F, -10.0F, 960.859F, 0.0F, 1000.000F, 10.0F, 1039.025F, 20.0F, 1077.935F,
                30.0F, 1116.729F, 40.0F, 1155.408F, 50.0F, 1193.971F, 60.0F, 1232.419F, 70.0F, 1270.751F,
                80.0F, 1308.968F,
                };

        public void start()
        {
            float m, b, k;
            int i = 1;
            // Finds the first table temperature above caltemp. Below -10 the first segment and at
            // 70 or above the last one is used, so a temperature outside the table extrapolates.
            for (; i < 10; i++)
                if (caltemp < pt1000res[i * 2])
                    break;
            int n = (i * 2);

            // Example: a caltemp of 25 stops the loop at i 5, so n is 10 and m = (1116.729 -
            // 1077.935) / (30 - 20) = 3.8794. Then b = 5 * 3.8794 + 1077.935 ≈ 1097.332, and a
            // realres of 1100 gives k ≈ 2.668.
            m = (pt1000res[n + 1] - pt1000res[n - 1]) / (pt1000res[n] - pt1000res[n - 2]);
            b = ((caltemp - pt1000res[n - 2]) * m) + pt1000res[n - 1];
            k = realres - b;

            stack.responsehandler.setprobeparahandler += new ModbusSetPressureResponseHandler(setprobeparahandler);            
            stack.settpuserpara(1, k);
        }

        public void stop()
        {
            stack.responsehandler.setprobeparahandler -= new ModbusSetPressureResponseHandler(setprobeparahandler);
        }

        public ResultHandler gethandler;

        private void setprobeparahandler()
        {
            if (null != gethandler)
            {
                gethandler(true);
            }
        }
    }
}
