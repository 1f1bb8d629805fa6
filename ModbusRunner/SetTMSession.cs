/*
 * Sends the 11-byte Time array to the probe with setsondetime. When the stack raises its
 * slave-serial reply event, the same event that SetIDSNSession listens on, it calls setsnhandler.
 */
namespace ModbusRunner
{
    class SetTMSession:Session
    {
        public byte[] Time 
        {
            get { return time; }
            set { time = value; }
        }
        /// <summary>
        /// The array is passed as it stands, so the caller fills every byte before start; any byte
        /// left unset stays zero.
        /// </summary>
        private byte[] time = new byte[11];

        public SetTMSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            stack.responsehandler.setslavesnhandler += new ModbusSetActiveResponseHandler(setidsnhandler);
            stack.setsondetime(time);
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
