/*
 * Sends setbruactive and waits for an acknowledgement on setactivehandler, then calls gethandler
 * with no arguments. StartSequentialCondSession and GetDOMultiSequentialDataSession use the same
 * event, so an acknowledgement for either of them also triggers this handler while it is
 * subscribed.
 */
using System.Windows.Forms;

namespace ModbusRunner
{
    internal class StartBrushSession : Session
    {
        public StopSeqSessionHandler gethandler;

        public StartBrushSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += new Modbus.ModbusSetActiveResponseHandler(conacthandler); 
            stack.setbruactive();
        }
        public void stop()
        {
            stack.responsehandler.setactivehandler -= new Modbus.ModbusSetActiveResponseHandler(conacthandler);
        }

        private void conacthandler()
        {
            if (null != gethandler)
            {
                gethandler();
            }
        }
    }
}
