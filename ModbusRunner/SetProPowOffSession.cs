/*
 * Sends setprooff(select) after attaching to setactivehandler, and calls gethandler on each
 * set-active reply until stop(). The power-on session listens on the same event, so both react to
 * one reply while attached.
 */
namespace ModbusRunner
{
    class SetProPowOffSession : Session
    {
        byte select;
        public StopSeqSessionHandler gethandler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public SetProPowOffSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += conacthandler;
            stack.setprooff(select);
        }

        public void stop()
        {
            stack.responsehandler.setactivehandler -= conacthandler;
        }

        void conacthandler()
        {
            if (null != gethandler)
            {
                gethandler();
            }
        }
    }
}
