using System;
using ModbusRunner;

namespace Modbus
{
    /// <summary>
    /// Frame builders and parsers. A frame is [address][function][object][n][n data bytes][CRC lo][CRC hi];
    /// function 0x03 reads, 0x10 writes. Floats and ints go most significant byte first.
    /// </summary>
    public static class ModbusStruct
    {
        private const byte READ = 0x03;
        private const byte WRITE = 0x10;
        private const byte TEMPERATURE = 8;
        private const byte DISSOLVEOXYGEN = 18;
        private const byte PRESSURE = 36;
        private const byte SEQUENTIAL = 37;
        private const byte STOPSEQUENTIAL = 46;

        //================= frame ===================
        /// <summary>
        /// CRC-16/MODBUS: start 0xFFFF, reflected polynomial 0xA001.
        /// </summary>
        public static ushort Crc16(byte[] buf, int length)
        {
            ushort crc = 0xFFFF;
            for (int i = 0; i < length; i++)
            {
                crc ^= buf[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
            }
            return crc;
        }

        public static int Package(byte[] buffer, byte[] command, byte function, byte ob, byte[] data, byte slaveaddr)
        {
            buffer[0] = slaveaddr;
            buffer[1] = command[0] = function;
            buffer[2] = command[1] = ob;
            buffer[3] = command[2] = (byte)data.Length;
            Array.Copy(data, 0, buffer, 4, data.Length);
            int length = data.Length + 4;
            ushort crc = Crc16(buffer, length);
            buffer[length] = (byte)crc;
            buffer[length + 1] = (byte)(crc >> 8);
            return length + 2;
        }

        private static int Package(byte[] buffer, byte[] command, byte function, ModbusFunctions ob, byte[] data, byte slaveaddr)
        {
            return Package(buffer, command, function, (byte)ob, data, slaveaddr);
        }

        public static byte[] Floats(params float[] values)
        {
            byte[] data = new byte[values.Length * 4];
            for (int i = 0; i < values.Length; i++)
                PutInt(data, i * 4, BitConverter.ToInt32(BitConverter.GetBytes(values[i]), 0));
            return data;
        }

        private static byte[] Join(byte[] head, params byte[] tail)
        {
            byte[] data = new byte[head.Length + tail.Length];
            head.CopyTo(data, 0);
            tail.CopyTo(data, head.Length);
            return data;
        }

        private static void PutInt(byte[] data, int offset, int value)
        {
            for (int i = 0; i < 4; i++)
                data[offset + i] = (byte)(value >> (24 - 8 * i));
        }

        private static int GetInt(byte[] data, int offset)
        {
            return (data[offset] << 24) | (data[offset + 1] << 16) | (data[offset + 2] << 8) | data[offset + 3];
        }

        private static float GetFloat(byte[] data, int offset)
        {
            return BitConverter.ToSingle(BitConverter.GetBytes(GetInt(data, offset)), 0);
        }

        /// <summary>
        /// Whole frame length once the count byte is in, else a number larger than count.
        /// </summary>
        public static int getSlavePackageLen(byte[] buf, int count)
        {
            return count < 4 ? count + 1 : buf[3] + 6;
        }

        public static int getMasterPackageLen(byte[] buf, int count)
        {
            return getSlavePackageLen(buf, count);
        }

        /// <summary>
        /// Splits a frame into command (function, object, n) and data; 0 when the CRC matches.
        /// </summary>
        public static int SlavePackageCommandDown(int len, byte[] buf, byte[] command, byte[] data)
        {
            command[0] = buf[1];
            command[1] = buf[2];
            command[2] = buf[3];
            Array.Copy(buf, 4, data, 0, Math.Min(buf[3], data.Length));
            ushort crc = Crc16(buf, len - 2);
            return (buf[len - 2] == (byte)crc && buf[len - 1] == (byte)(crc >> 8)) ? 0 : 1;
        }

        public static int MasterPackageCommandDown(int len, byte[] buf, byte[] command, byte[] data)
        {
            return SlavePackageCommandDown(len, buf, command, data);
        }

        //================= master requests ===================
        public static int PackageSetLedActive(byte[] buffer, byte[] command, byte led, float pressure, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SETLEDACTIVE, Join(new byte[] { led }, Floats(pressure)), slaveaddr);
        }
        public static int PackageGetTemperature(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, TEMPERATURE, new byte[0], slaveaddr);
        }
        public static int PackageGetDO(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, DISSOLVEOXYGEN, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetHWSW(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.GETHWSW, new byte[0], slaveaddr);
        }
        public static int PackageSetProbPressure(byte[] buffer, byte[] command, float pressure, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, PRESSURE, Floats(pressure), slaveaddr);
        }
        public static int PackageGetProbPressure(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, PRESSURE, new byte[0], slaveaddr);
        }
        public static int PackageSetCondActive(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SETACTIVE, new byte[0], slaveaddr);
        }
        public static int PackageSetBruActive(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SEQUENTIALSTOP, new byte[0], slaveaddr);
        }
        public static int PackageSetBrutime(byte[] buffer, byte[] command, int time, byte slaveaddr)
        {
            byte[] data = new byte[4];
            PutInt(data, 0, time);
            return Package(buffer, command, WRITE, ModbusFunctions.WIPPER, data, slaveaddr);
        }
        public static int PackageGetBrutime(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.WIPPER, new byte[0], slaveaddr);
        }
        public static int PackageGetSequentialData(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, SEQUENTIAL, new byte[0], slaveaddr);
        }
        public static int PackageStopSequential(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, STOPSEQUENTIAL, new byte[0], slaveaddr);
        }
        public static int PackageGetSequentialDO(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetSequentialpH(buffer, command, 1, slaveaddr);
        }
        public static int PackageGetSequentialCond(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetSequentialpH(buffer, command, 3, slaveaddr);
        }
        public static int PackageGetSequentialpH(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, SEQUENTIAL, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetResistance(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetOnlineDO(buffer, command, 8, slaveaddr);
        }
        public static int PackageSetpHcal(byte[] buffer, byte[] command, float para1, float para2, float para3, float para4, float para5, float para6, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.PHCALPARA, Floats(para1, para2, para3, para4, para5, para6), slaveaddr);
        }
        public static int PackageGetpHcal(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.PHCALPARA, new byte[0], slaveaddr);
        }
        public static int PackageSetpHtempcal(byte[] buffer, byte[] command, float para1, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.PTCALPARA, Floats(para1), slaveaddr);
        }
        public static int PackageGetpHtempcal(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetTpUsercal(buffer, command, slaveaddr);
        }
        public static int PackageSetSONDEIDSN(byte[] buffer, byte[] command, byte[] newsn, byte slaveaddr)
        {
            byte[] data = new byte[12];
            Array.Copy(newsn, data, Math.Min(12, newsn.Length));
            return Package(buffer, command, WRITE, ModbusFunctions.SETIDSN, data, slaveaddr);
        }
        public static int PackageGetOnlineDO(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.ONLINEDATA, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetMultisensorDO(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return PackageGetOnlineDO(buffer, command, select, slaveaddr);
        }
        public static int PackageGetOnlineCond(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.BINARYONLINE, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetIDSN(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.GETIDSN, new byte[0], slaveaddr);
        }
        public static int PackageGetOnlineIDSN(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetIDSN(buffer, command, slaveaddr);
        }
        public static int PackageSetSlaveId(byte[] buffer, byte[] command, byte probeaddr, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SETSLAVEID, new byte[] { probeaddr }, slaveaddr);
        }
        public static int PackageGetSlaveId(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.SETSLAVEID, new byte[0], slaveaddr);
        }
        public static int PackageGetUsercal(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.DOCALPARA, new byte[] { select }, slaveaddr);
        }
        public static int PackageSetUsercal(byte[] buffer, byte[] command, float parak, float parab, byte select, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.DOCALPARA, Join(Floats(parak, parab), select), slaveaddr);
        }
        public static int PackageGetOrpUsercal(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetUsercal(buffer, command, 5, slaveaddr);
        }
        public static int PackageSetOrpUsercal(byte[] buffer, byte[] command, float parak, float parab, byte slaveaddr)
        {
            return PackageSetUsercal(buffer, command, parak, parab, 5, slaveaddr);
        }
        public static int PackageGetTpUsercal(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.PTCALPARA, new byte[0], slaveaddr);
        }
        public static int PackageSetTpUsercal(byte[] buffer, byte[] command, float parak, float parab, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.PTCALPARA, Floats(parak, parab), slaveaddr);
        }
        public static int PackageGetpHcoeff(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return PackageGetUsercal(buffer, command, 4, slaveaddr);
        }
        public static int PackageSetpHcoeff(byte[] buffer, byte[] command, float parak, float parab, byte slaveaddr)
        {
            return PackageSetUsercal(buffer, command, parak, parab, 4, slaveaddr);
        }
        public static int PackageSetPara(byte[] buffer, byte[] command, float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9, float p10, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.DOUSERCALPARA, Floats(p1, p2, p3, p4, p5, p6, p7, p8, p9, p10), slaveaddr);
        }
        public static int PackageCalStart(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.DOUSERCALPARA, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetProStt(byte[] buffer, byte[] command, byte select, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.PROBESTT, new byte[] { select }, slaveaddr);
        }
        public static int PackageGetError(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.GETERR, new byte[0], slaveaddr);
        }
        public static int PackageGetSondeTime(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.GETTIME, new byte[0], slaveaddr);
        }
        public static int PackageSetSondeTime(byte[] buffer, byte[] command, byte[] time, byte slaveaddr)
        {
            byte[] data = new byte[8];
            Array.Copy(time, data, Math.Min(8, time.Length));
            return Package(buffer, command, WRITE, ModbusFunctions.SETTIME, data, slaveaddr);
        }
        public static int PackageSetProPower(byte[] buffer, byte[] command, byte select, byte on, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SETACTIVE, new byte[] { select, on }, slaveaddr);
        }

        //================= slave replies ===================
        public static int PackageGetHWSWResponse(byte[] buffer, byte[] command, byte hwmaj, byte hwmin, byte swmaj, byte swmin, byte slaveaddr)
        {
            return Package(buffer, command, READ, ModbusFunctions.GETHWSW, new byte[] { hwmaj, hwmin, swmaj, swmin }, slaveaddr);
        }
        public static int PackageSetLedActiveResponse(byte[] buffer, byte[] command, byte led, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, ModbusFunctions.SETLEDACTIVE, new byte[0], slaveaddr);
        }
        public static int PackageGetTemperatureResponse(byte[] buffer, byte[] command, float temperature, byte slaveaddr)
        {
            return Package(buffer, command, READ, TEMPERATURE, Floats(temperature), slaveaddr);
        }
        public static int PackageGetDOResponse(byte[] buffer, byte[] command, byte select, float dissolveoxygen, byte slaveaddr)
        {
            return Package(buffer, command, READ, DISSOLVEOXYGEN, Floats(dissolveoxygen), slaveaddr);
        }
        public static int PackageGetProbPressureResponse(byte[] buffer, byte[] command, float pressure, byte slaveaddr)
        {
            return Package(buffer, command, READ, PRESSURE, Floats(pressure), slaveaddr);
        }
        public static int PackageSetProbPressureResponse(byte[] buffer, byte[] command, byte slaveaddr)
        {
            return Package(buffer, command, WRITE, PRESSURE, new byte[0], slaveaddr);
        }
        public static int PackageGetSequentialDataResponse(byte[] buffer, byte[] command, byte select, float temperature, float data, byte slaveaddr)
        {
            return Package(buffer, command, READ, SEQUENTIAL, Join(Floats(temperature, data), select), slaveaddr);
        }
        public static int PackageGetIDSNResponse(byte[] buffer, byte[] command, byte id, byte[] sn, byte slaveaddr)
        {
            byte[] data = new byte[13];
            data[0] = id;
            Array.Copy(sn, 0, data, 1, Math.Min(12, sn.Length));
            return Package(buffer, command, READ, ModbusFunctions.GETIDSN, data, slaveaddr);
        }

        //================= reply data ===================
        public static float GetDataUserCoL0(byte[] data) { return GetFloat(data, 0); }
        public static float GetDataUserCoL1(byte[] data) { return GetFloat(data, 4); }
        public static float GetDataCaliCoL0(byte[] data) { return GetFloat(data, 0); }
        public static float GetDataCaliCoL1(byte[] data) { return GetFloat(data, 4); }
        public static float GetDataCaliCoL2(byte[] data) { return GetFloat(data, 8); }
        public static float GetDataCaliCoL3(byte[] data) { return GetFloat(data, 12); }
        public static float GetDataCaliCoL4(byte[] data) { return GetFloat(data, 16); }
        public static float GetDataCaliCoL5(byte[] data) { return GetFloat(data, 20); }
        public static float GetDataDO(byte[] data) { return GetFloat(data, 0); }
        public static float GetDataTemperature(byte[] data) { return GetFloat(data, 0); }
        public static float GetDataPressure(byte[] data) { return GetFloat(data, 0); }
        public static byte GetDataHWMaj(byte[] data) { return data[0]; }
        public static byte GetDataHWMin(byte[] data) { return data[1]; }
        public static byte GetDataSWMaj(byte[] data) { return data[2]; }
        public static byte GetDataSWMin(byte[] data) { return data[3]; }
        public static int Getwipper(byte[] data) { return GetInt(data, 0); }
        public static byte GetDataLedActiveSelected(byte[] data) { return data[0]; }
        public static byte GetDataDOSelect(byte[] data) { return data[0]; }
        public static float GetDataLedActivePressure(byte[] data) { return GetFloat(data, 1); }

        /// <summary>
        /// Fills sn with the 12 serial bytes and returns the id byte in front of them.
        /// </summary>
        public static byte GetDataIdSN(byte[] data, byte[] sn)
        {
            Array.Copy(data, 1, sn, 0, 12);
            return data[0];
        }
        public static byte GetSONDEIdSN(byte[] data, byte[] sn)
        {
            return GetDataIdSN(data, sn);
        }
        public static void GetSONDETime(byte[] data, byte[] time)
        {
            Array.Copy(data, time, 8);
        }
    }
}
