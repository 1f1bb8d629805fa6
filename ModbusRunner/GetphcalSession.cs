/*
 * Requests the six stored pH calibration values and passes them unchanged to gethandler. start
 * attaches the reply handler before sending the request; stop removes it and must run before
 * destroy, which sets stack to null.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Reads back the six pH calibration values in slot order.
    /// </summary>
    class GetphcalSession:Session
    {
        public GetphcalSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getpHcalresponseHandler += new ModbusGetpHCAlResponseHandler(getProbeparahandler);
            stack.getpHcal();
        }

        public void stop()
        {
            stack.responsehandler.getpHcalresponseHandler -= new ModbusGetpHCAlResponseHandler(getProbeparahandler);
        }

        public GetpHcalibSessionHandler gethandler;

        private void getProbeparahandler(float p1, float p2, float p3, float p4, float p5, float p6)
        {
            if (null != gethandler)
            {
                gethandler(p1, p2, p3, p4, p5, p6);
            }
        }
    }
}
