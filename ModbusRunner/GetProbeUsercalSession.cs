/*
 * Reads a stored user calibration. start() attaches to getsequentialdatahandler and calls
 * getuserpara(select). The two floats of each reply go to gethandler as pk and pb until stop()
 * detaches the handler.
 */
namespace ModbusRunner
{
    class GetProbeUsercalSession : Session
    {
        byte select;
        public GetSequentialDataSessionHandler gethandler;

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }

        public GetProbeUsercalSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.getsequentialdatahandler += getProbeparahandler;
            stack.getuserpara(select);
        }

        public void stop()
        {
            stack.responsehandler.getsequentialdatahandler -= getProbeparahandler;
        }

        void getProbeparahandler(float pk,float pb)
        {
            if (null != gethandler)
            {
                gethandler(pk,pb);
            }
        }
    }
}
