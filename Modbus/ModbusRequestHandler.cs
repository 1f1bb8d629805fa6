/*
 * Dispatches decoded slave-side requests to callbacks that the owner sets. handle picks a table by
 * the standard Modbus function code, 0x03 for read or 0x10 for write, and indexes that table by
 * the object byte. Each table entry is a private method that checks its public delegate, extracts
 * any parameters from the payload through ModbusStruct, and invokes it. A delegate left null makes
 * the matching request do nothing.
 */
using ModbusRunner;

namespace Modbus
{
    public class ModbusRequestHandler
    {
        public ModbusSetActiveHandler setactivehandler;
        public ModbusGetRevisionHandler getrevisionhandler;
        public ModbusGetTemperatureHandler gettemperaturehandler;
        public ModbusGetDissolveOxygeneHandler getdissolveoxygenhandler;
        public ModbusSetPressureHandler setprobepressurehandler;
        public ModbusGetSequentialDataHandler getsequentialdatahandler;
        public ModbusGetIDSNHandler getidsnhandler;
        public ModbusGetPressureHandler getprobepressurehandler;
        /// <summary>
        /// Indexed by the object byte of a read request. With 53 slots, objects 0 to 52 can be
        /// routed, and an empty slot means that object is ignored.
        /// </summary>
        private DataHandler[] gethandlertable = new DataHandler[53];
        private DataHandler[] sethandlertable = new DataHandler[53];

        public ModbusRequestHandler()
        {
            // GETHWSW and GETIDSN use enum values while the others use literal indices. Every
            // index must stay below 53, or the constructor throws IndexOutOfRangeException.
            gethandlertable[(int)ModbusFunctions.GETHWSW] = gethwsw;
            gethandlertable[8] = gettemperature;
            gethandlertable[36] = getprobepressure;
            gethandlertable[18] = getdissolveoxygen;
            gethandlertable[37] = getsequentialdata;
            gethandlertable[(int)ModbusFunctions.GETIDSN] = getidsn;
        }

        /// <summary>
        /// op is the function code and ob the object selector taken from the decoded command. Any
        /// other op, an ob of 53 or more, or an empty slot is dropped without an error.
        /// </summary>
        public void handle(byte op, byte ob, byte[]data)
        {
            if (0x03 == op)
            {
                if (ob < gethandlertable.Length && null != gethandlertable[ob])
                    gethandlertable[ob](data);
            }
            else if (0x10 == op)
            {
                if (ob < sethandlertable.Length && null != sethandlertable[ob])
                    sethandlertable[ob](data);
            }
        }

        private void gethwsw(byte[] data)
        {
            if (null != getrevisionhandler)
                getrevisionhandler();
        }

        private void setactive(byte[] data)
        {
            if (null != setactivehandler)
            {
                // Both values come from the same payload, and the delegate receives the LED
                // selection and the pressure in one call.
                byte led = ModbusStruct.GetDataLedActiveSelected(data);
                float pressure = ModbusStruct.GetDataLedActivePressure(data);
                setactivehandler(led,pressure);
            }
        }
        private void gettemperature(byte[] data)
        {
            if (null != gettemperaturehandler)
                gettemperaturehandler();
        }

        private void getdissolveoxygen(byte[] data)
        {
            if (null != getdissolveoxygenhandler)
            {
                byte para = ModbusStruct.GetDataDOSelect(data);
                getdissolveoxygenhandler(para);
            }
        }

        private void getsequentialdata(byte[] data)
        {
            if (null != getsequentialdatahandler)
            {
                // Reads its selector with the same ModbusStruct extractor that getdissolveoxygen
                // uses.
                byte para = ModbusStruct.GetDataDOSelect(data);
                getsequentialdatahandler(para);
            }
        }

        private void getprobepressure(byte[] data)
        {
            if (null != getprobepressurehandler) 
                getprobepressurehandler();
        }

        private void setprobepressure(byte[] data)
        {
            if (null != setprobepressurehandler)
            {
                float pressure = ModbusStruct.GetDataPressure(data);
                setprobepressurehandler(pressure);
            }
        }

        private void getidsn(byte[] data)
        {
            if (null != getidsnhandler)
                getidsnhandler();
        }

    }

}
