/*
 * Reads three pH coefficients. start subscribes to getonlinedatahandler and sends getpHpara, and
 * the reply's three floats go to gethandler as pk, pb and pc. stop detaches the handler.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetpHcoeffiSession : Session
    {

        public GetphDataSessionHandler gethandler;

        public GetpHcoeffiSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.getonlinedatahandler += new Modbus.ModbusGetOnlineResponseHandler(getProbeparahandler);

            stack.getpHpara();
        }
        public void stop()
        {
            stack.responsehandler.getonlinedatahandler -= new Modbus.ModbusGetOnlineResponseHandler(getProbeparahandler);
        }

        /// <summary>
        /// Forwarded as they are; if gethandler is null, the reply is dropped.
        /// </summary>
        private void getProbeparahandler(float pk, float pb,float pc)
        {
            if (null != gethandler)
            {
                gethandler(pk, pb,pc);
            }
        }

    }
}
