/*
 * Reads two values in sequence. After the delay it requests select 5 and stores that reply in
 * edata. It then requests select 7 and reports both values as gethandler(edata, data). Both
 * replies come through the stack's single online-data event, so the session moves its subscription
 * from the first-stage handler to the second-stage handler between them.
 */
namespace ModbusRunner
{
    class GetphSession : Session
    {
        public GetphSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            restart();
        }

        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlertemp);
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        public void restart()
        {
            // Clearing every subscriber removes the second-stage handler left over from an earlier
            // cycle. Otherwise that handler would also receive the select-5 reply and report it
            // with the old edata.
            if (stack.responsehandler.getonlinedatahandler != null)
                stack.responsehandler.getonlinedatahandler = null;

            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            delaythread = new System.Threading.Thread(
               delegate()
               {
                   System.Threading.Thread.Sleep(delay);
                   if (null != stack)
                   {
                       stack.getonlineDO(5);
                   }
               });
            delaythread.Start();
        }

        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        private int delay = 1000;
        private System.Threading.Thread delaythread;
        public GetSequentialDataSessionHandler gethandler;
        private float edata;

        private void getonlinedatahandler(float data, int result)
        {
            edata = data;
            stack.getonlineDO(7);
            // After the swap, the select-7 reply goes to getonlinedatahandlertemp instead of
            // coming back into this method.
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlertemp);
        }
        /// <summary>
        /// Stays subscribed after reporting, until stop removes it.
        /// </summary>
        private void getonlinedatahandlertemp(float data, int result)
        {
            if (null!=gethandler)
            {
                gethandler(edata, data);
            }
        }

    }
}
