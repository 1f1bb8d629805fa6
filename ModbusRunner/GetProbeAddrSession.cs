/*
 * Reads the device's slave id: start attaches to getslaveidhandler and sends getslaveid. The byte
 * from the reply is passed to handler, and stop detaches it.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetProbeAddrSession : Session
    {
        public SlaveidHandler handler;

        public GetProbeAddrSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getslaveidhandler += new Modbus.ModbusGetDissolveOxygeneHandler(getslaveidhandler);
            stack.getslaveid();
        }
        public void stop()
        {
            stack.responsehandler.getslaveidhandler -= new Modbus.ModbusGetDissolveOxygeneHandler(getslaveidhandler);
        }

        /// <summary>
        /// The reply carries only the byte, so nothing is checked before it is forwarded.
        /// </summary>
        private void getslaveidhandler(byte idslv)
        {
            if (null !=  handler)
            {
                handler(idslv);
            }
        }
    }

}
