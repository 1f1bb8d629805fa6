/*
 * Sends setproon(select) after attaching to setactivehandler, and calls gethandler on each
 * set-active reply until stop(). The power-off session listens on the same event, so both react to
 * one reply while attached.
 */
namespace ModbusRunner
{
    class SetProPowOnSession : Session
    {
        byte select;
        public StopSeqSessionHandler gethandler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public SetProPowOnSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.setactivehandler += conacthandler;
            stack.setproon(select);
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
