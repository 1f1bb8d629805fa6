/*
 * Requests the probe's time and, when the reply arrives, formats its six byte fields into one
 * string for gethandler; start attaches the reply handler before sending, and stop detaches it.
 */
using System;

namespace ModbusRunner
{
    class GetTMSession:Session
    {
        public GetTMSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.gettimeresponsehandler += new ModbusGetTimeResponseHandler(gettimehandler);
            stack.getsondetime();
        }

        public void stop()
        {
            stack.responsehandler.gettimeresponsehandler -= new ModbusGetTimeResponseHandler(gettimehandler);
        }

        //====================get handler==================
        public GetSONDETIMESessionHandler gethandler;

        /// <summary>
        /// Fields are printed as hex, which shows packed decimal digits as-is, e.g. 0x23 shows
        /// "23".
        /// </summary>
        private void gettimehandler(byte second, byte minute, byte hour, byte date, byte month, byte year)
        {
            if (null != gethandler)
            {
                // Each field becomes two lowercase hex digits, so hour 0x08, minute 0x30 and
                // second 0x05 end the string with 08:30:05, while a byte such as 0x1A would show
                // as 1a.
                string time = String.Format("{0:x2}",year)
                    + "." + String.Format("{0:x2}", month)
                    + "." + String.Format("{0:x2}", date) + " "
                    + String.Format("{0:x2}", hour)
                    + ":" + String.Format("{0:x2}", minute)
                    + ":" + String.Format("{0:x2}", second);
                gethandler(time);
            }
        }
        
    }
}
