/*
 * Asks the probe for its brush interval and passes the int from the reply to gethandler. start
 * attaches the reply handler before sending the request; stop detaches it and must come before
 * destroy, which sets stack to null.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Reads the brush interval as an int.
    /// </summary>
    class GetBrushSession:Session
    {
        public GetBrushSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getwipperhandler += new ModbusSetparaDataHandler(getwipperhandler);
            stack.getBrushtime();
        }

        public void stop()
        {
            stack.responsehandler.getwipperhandler -= new ModbusSetparaDataHandler(getwipperhandler);
        }

        public GetwipperSessionHandler gethandler;

        private void getwipperhandler(int time)
        {
            if (null!=gethandler)
            {
                gethandler(time);
            }
        }
    }
}
