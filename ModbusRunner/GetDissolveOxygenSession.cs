/*
 * Requests one dissolve-oxygen reading chosen by Select and passes the returned value to
 * gethandler. start subscribes before it sends and uses the current select, so Select must be set
 * before start. stop detaches the handler.
 */
using System.Windows.Forms;


namespace ModbusRunner
{
    internal class GetDissolveOxygenSession : Session
    {
        /// <summary>
        /// Sent as the argument of getdissolveoxygen; it is read only when start runs.
        /// </summary>
        private byte select;
        public GetTemperatureSessionHandler gethandler;

        public GetDissolveOxygenSession(byte slaveid)
            : base(slaveid)
        {
        }

        public byte Select
        {
            get { return select; }
            set { select = value; }
        }

        public void start()
        {
            stack.responsehandler.getdissolveoxygenhandler += new Modbus.ModbusGetSingleResponseHandler(getdisolveoxygenhandler);
            stack.getdissolveoxygen(select);
        }
        public void stop()
        {
            stack.responsehandler.getdissolveoxygenhandler -= new Modbus.ModbusGetSingleResponseHandler(getdisolveoxygenhandler);
        }

        /// <summary>
        /// The result code is not checked, so the value is forwarded whatever result reports.
        /// </summary>
        private void getdisolveoxygenhandler(int result, float temperature)
        {
            if (null != gethandler)
            {
                gethandler(temperature);
            }
        }

    }

}
