using System.Windows.Forms;


namespace ModbusRunner
{
    /// <summary>
    /// Sends secondactive and calls gethandler when setactivehandler acknowledges. The event is
    /// shared with StartBrushSession and GetDOMultiSequentialDataSession, so any acknowledgement on
    /// it reaches gethandler while this session is subscribed.
    /// </summary>
    internal class StartSequentialCondSession : Session
    {
        public StopSeqSessionHandler gethandler;

        public StartSequentialCondSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += new Modbus.ModbusSetActiveResponseHandler(conacthandler);


            stack.secondactive();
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
