/*
 * Writes a 12-character serial to the probe and calls setsnhandler when the stack's slave-serial
 * reply arrives.
 */
namespace ModbusRunner
{
    class SetIDSNSession : Session
    {
        public char[] Sn 
        {
            get { return sn; }
            set { sn = value; }
        }
        private char[] sn = new char[12];

        public SetIDSNSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            byte[] snb = new byte[12];
            // Each char is cast to a byte, which keeps only its low 8 bits, so 'A' becomes 0x41.
            // Sn needs at least 12 elements or this loop throws IndexOutOfRangeException.
            for (int i = 0; i < 12; i++)
                snb[i] = (byte)sn[i];
            stack.responsehandler.setslavesnhandler += new ModbusSetActiveResponseHandler(setidsnhandler);
            stack.setsondeidsn(snb);
        }

        public void stop()
        {
            stack.responsehandler.setslavesnhandler -= new ModbusSetActiveResponseHandler(setidsnhandler);
        }

        //====================set handler==================
        public StopSeqSessionHandler setsnhandler;

        private void setidsnhandler()
        {
            if (null != setsnhandler)
            {
                setsnhandler();
            }
        }
    }
}
