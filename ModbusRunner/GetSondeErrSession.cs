/*
 * Requests the error state with geterror() after attaching to getprostthandler. Every stt byte
 * that arrives is passed to stthandler until stop() detaches the handler.
 */
namespace ModbusRunner
{
    class GetSondeErrSession : Session
    {
        public ModbusGetDissolveOxygeneHandler stthandler;

        public GetSondeErrSession(byte slaveid)
            : base(slaveid)
        {
            
        }

        public void start()
        {
            stack.responsehandler.getprostthandler += getsondeerrhandler;
            stack.geterror();
        }

        public void stop()
        {
            stack.responsehandler.getprostthandler -= getsondeerrhandler;
        }

        /// <summary>
        /// The process sessions listen on this same event, so a reply reaches every attached
        /// session.
        /// </summary>
        void getsondeerrhandler(byte stt)
        {
            if (null != stthandler)
            {
                stthandler(stt);
            }
        }
    }
}
