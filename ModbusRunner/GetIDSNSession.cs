/*
 * Reads the probe's 12-byte serial and then its revision through two chained requests. start
 * subscribes both reply handlers and asks for the serial. The serial reply goes to gethandler as
 * characters and only then triggers the revision request. That second reply reaches hwswhandler as
 * "major.minor" strings, and stop removes both subscriptions.
 */
using System;

namespace ModbusRunner
{
    class GetIDSNSession:Session
    {
        public GetIDSNSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.gethwswhandler += new ModbusGetRevisionResponseHandler(gethwswhandler);
            stack.responsehandler.getsondeidsnhandler += new ModbusGetSONDEIDSNResponseHandler(getidsnhandler);
            stack.getsondeidsn();
        }

        public void stop()
        {
            stack.responsehandler.getsondeidsnhandler -= new ModbusGetSONDEIDSNResponseHandler(getidsnhandler);
            stack.responsehandler.gethwswhandler -= new ModbusGetRevisionResponseHandler(gethwswhandler);
        }

        //====================get hwsw handler==================
        public GetHWSWSessionHandler hwswhandler;
        //====================get handler==================
        public GetSONDEIDSNSessionHandler gethandler;

        private void getidsnhandler(byte[] sn)
        {
            if (null != gethandler)
            {
                char[] str = new char[12];
                for (int i = 0; i < 12; i++)
                {
                    // Each byte becomes the char with the same code, so 0x41 yields 'A'; only the
                    // first 12 bytes of sn are read.
                    str[i] = (char)sn[i];
                }
                gethandler(str);

                // This request is sent only when gethandler is set, so without gethandler,
                // hwswhandler never fires.
                stack.gethwsw();
            }            
        }
        private void gethwswhandler(byte hwmaj, byte hwmin, byte swmaj, byte swmin)
        {
            if (null != hwswhandler)
            {
                string hw = String.Format("{0:d}", (int)hwmaj) + "." + String.Format("{0:d}", (int)hwmin);
                string sw = String.Format("{0:d}", (int)swmaj) + "." + String.Format("{0:d}", (int)swmin);
                hwswhandler(hw, sw);
            }
        }
    }
}
