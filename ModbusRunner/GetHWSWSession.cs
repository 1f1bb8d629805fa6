/*
 * Requests the probe's hardware and software revision numbers and passes them to gethandler as two
 * "major.minor" strings when the stack's revision reply arrives. start subscribes before it sends,
 * and stop unsubscribes.
 */
using System;

namespace ModbusRunner
{
    class GetHWSWSession:Session
    {
        public GetHWSWSession(byte slaveid):base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.gethwswhandler += new ModbusGetRevisionResponseHandler(gethwswhandler);
            stack.gethwsw();
        }

        public void stop()
        {
            stack.responsehandler.gethwswhandler -= new ModbusGetRevisionResponseHandler(gethwswhandler);
        }

        //====================get handler==================
        public GetHWSWSessionHandler gethandler;

        private void gethwswhandler(byte hwmaj, byte hwmin, byte swmaj, byte swmin)
        {            
            if(null!=gethandler)
            {
                // Each byte is printed in plain decimal with no padding, so major 1 and minor 10
                // give "1.10".
                string hw = String.Format("{0:d}", hwmaj) + "." + String.Format("{0:d}", hwmin);
                string sw = String.Format("{0:d}", swmaj) + "." + String.Format("{0:d}", swmin);
                gethandler(hw, sw);
            }
        }
    }
}
