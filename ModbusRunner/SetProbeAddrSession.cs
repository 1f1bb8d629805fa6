/*
 * Sends a new slave id with setslaveid after attaching to setslaveidhandler. Each reply reports
 * true through handler until stop() detaches it.
 */
namespace ModbusRunner
{
    class SetProbeAddrSession : Session
    {
        /// <summary>
        /// Separate from the constructor argument, which goes to the base. It stays 0 until Slaveid
        /// is set, and it is the value start() sends.
        /// </summary>
        byte slaveid;
        public ResultHandler handler;

        public SetProbeAddrSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public byte Slaveid
        {
            get { return slaveid; }
            set { slaveid = value; }
        }

        public void start()
        {
            stack.responsehandler.setslaveidhandler += setslaveidhandler;
            stack.setslaveid(slaveid);
        }

        public void stop()
        {
            stack.responsehandler.setslaveidhandler -= setslaveidhandler;
        }

        void setslaveidhandler()
        {
            if (null != handler)
            {
                handler(true);
            }
        }
    }
}
