/*
 * Routes each Modbus response to a typed callback, chosen by function code and register position.
 * The constructor fills two 53-slot delegate tables indexed by register position, one for reads
 * and one for writes. handle() picks a table by function code and calls that slot's private
 * method. Read methods decode the payload through ModbusStruct; write methods only signal that the
 * device acknowledged. Each then raises a public handler field if one is assigned, otherwise the
 * response is dropped without notice. Several registers share one private method, and several
 * methods share one handler field, so a subscriber cannot always tell which register answered.
 */
namespace Modbus
{
    public class ModbusResponseHandler
    {
        /// <summary>
        /// Raised by setactive, which acknowledges writes to the POWERDOWN, T_PARA and SBRU_TIME
        /// registers.
        /// </summary>
        public ModbusSetActiveResponseHandler setactivehandler;
        public ModbusGetRevisionResponseHandler gethwswhandler;
        public ModbusGetTemperatureResponseHandler gettemperaturehandler;
        public ModbusGetSingleResponseHandler getdissolveoxygenhandler;
        /// <summary>
        /// Raised by both setprobepressure and setdousercalpara. It acknowledges writes to the
        /// pressure register, the four user-calibration registers, RESIS_PARA and pHUSER_PARA.
        /// </summary>
        public ModbusSetPressureResponseHandler setprobepressurehandler;
        /// <summary>
        /// Raised by setdopara for EC_PARA writes and by setsn for ID register writes.
        /// </summary>
        public ModbusSetPressureResponseHandler setprobeparahandler;
        public ModbusSetPressureResponseHandler setbrutimehandle;
        /// <summary>
        /// Fed by getsequentialdata for SEQUENTIAL reads and by getdousercalpara for the four
        /// user-calibration reads. Both pass the same two ModbusStruct user columns.
        /// </summary>
        public ModbusGetSequentialDataResponseHandler getsequentialdatahandler;
        public ModbusGetSequentialCondResponseHandler getsequentialCondhandler;
        public ModbusGetOnlineResponseHandler getonlinedatahandler;
        /// <summary>
        /// Receives only the first temperature column of an online temperature read, via
        /// getmultidata.
        /// </summary>
        public ModbusGetTemperatureResponseHandler getmultihandler;
        public ModbusGetIDSNResponseHandler getidsnhandler;
        public ModbusGetSingleResponseHandler getprobepressurehandler;
        public ModbusSetActiveResponseHandler setslaveidhandler;
        public ModbusSetActiveResponseHandler stopseqhandler;
        /// <summary>
        /// Receives online pH reads, which getpHdata decodes with the same GetDataDO call used for
        /// dissolved oxygen.
        /// </summary>
        public ModbusGetSingleResponseHandler getsinglehandler;
        public ModbusGetSingleResponseHandler getreshandler;
        public ModbusGetSingleResponseHandler getphtempcalhandler;
        public ModbusGetpHCalResponseHandler getphcalhandler;
        public ModbusGetIntResponseHandler getbrutimehandle;
        /// <summary>
        /// Gets the single slave-address byte from getslaveid.
        /// </summary>
        public ModbusGetDissolveOxygeneHandler getslaveidhandler;

        //根据id代号处理数据
        private GeneralHandler[] gethandlertable = new GeneralHandler[53];
        /// <summary>
        /// Both tables are indexed directly by the register-position byte from the response. An ob
        /// of 53 or more makes handle() throw IndexOutOfRangeException, and a slot left null means
        /// responses for that register are ignored.
        /// </summary>
        private DataHandler[] sethandlertable = new DataHandler[53];
        /// <summary>
        /// Each slot starts null, and += on a null delegate stores the method alone. A second += on
        /// the same slot makes a multicast delegate that runs its methods in subscription order.
        /// </summary>
        public ModbusResponseHandler()
        {
            gethandlertable[(int)ModbusRegisterPosition.REVISION1_REG_POS] += gethwsw;
            gethandlertable[(int)ModbusRegisterPosition.TEMP_REG_POS] += gettemperature;

            gethandlertable[(int)ModbusRegisterPosition.PRESSURE_REG_POS] += getprobepressure;
            sethandlertable[(int)ModbusRegisterPosition.PRESSURE_REG_POS] += setprobepressure;

            gethandlertable[(int)ModbusRegisterPosition.DISSOLVED_REG_POS] += getdissolveoxygen;//读取溶解氧数据
            gethandlertable[(int)ModbusRegisterPosition.STOPSEQUENCY_REG_POS] += stopsequentialdata;
            sethandlertable[(int)ModbusRegisterPosition.POWERDOWN_REG_POS] += setactive;

            gethandlertable[(int)ModbusRegisterPosition.ID_REG_POS] += getidsn;

            sethandlertable[(int)ModbusRegisterPosition.ID_REG_POS] += setsn;
            gethandlertable[(int)ModbusRegisterPosition.SLVADDR_REG_POS] += getslaveid;
            sethandlertable[(int)ModbusRegisterPosition.SLVADDR_REG_POS] += setslaveid;

            // SEQUENTIAL holds two methods, so one read runs getsequentialdata and then
            // getsequentialConddata. Each method checks its own handler, so either, both or
            // neither subscriber may be called.
            gethandlertable[(int)ModbusRegisterPosition.SEQUENTIAL_REG_POS] += getsequentialdata;//多参数测量的响应
            gethandlertable[(int)ModbusRegisterPosition.SEQUENTIAL_REG_POS] += getsequentialConddata;//多参数测量的响应


            // Slot 46 is filled by number, not by enum name. Like STOPSEQUENCY_REG_POS, it raises
            // stopseqhandler.
            gethandlertable[46] += stopsequentialdata;
            // This slot and the DO, PH and ORP user-calibration slots below all use the same pair:
            // getdousercalpara for reads and setdousercalpara for write acks.
            gethandlertable[(int)ModbusRegisterPosition.USERCAL_REG_POS] += getdousercalpara;
            sethandlertable[(int)ModbusRegisterPosition.USERCAL_REG_POS] += setdousercalpara;

            gethandlertable[(int)ModbusRegisterPosition.DO_USERCAL_REG_POS] += getdousercalpara;
            sethandlertable[(int)ModbusRegisterPosition.DO_USERCAL_REG_POS] += setdousercalpara;
           
            gethandlertable[(int)ModbusRegisterPosition.PH_USERCAL_REG_POS] += getdousercalpara;
            sethandlertable[(int)ModbusRegisterPosition.PH_USERCAL_REG_POS] += setdousercalpara;

            gethandlertable[(int)ModbusRegisterPosition.ORP_USERCAL_REG_POS] += getdousercalpara;
            sethandlertable[(int)ModbusRegisterPosition.ORP_USERCAL_REG_POS] += setdousercalpara;

            sethandlertable[(int)ModbusRegisterPosition.EC_PARA_REG_POS] += setdopara;

            gethandlertable[(int)ModbusRegisterPosition.ONLINE_READ_REG_POS] += getonlinedata;
            gethandlertable[(int)ModbusRegisterPosition.ONLINE_READ_DO_REG_POS] += getonlinedata;
            gethandlertable[(int)ModbusRegisterPosition.ONLINE_READ_PH_REG_POS] += getpHdata;
            gethandlertable[(int)ModbusRegisterPosition.ONLINE_READ_RES_REG_POS] += getresisdata;

            // A RESIS_PARA read is decoded as six calibration columns by getpHusercalpara. A
            // pHUSER_PARA read goes to getpHtmpcalpara, which decodes a single float.
            sethandlertable[(int)ModbusRegisterPosition.RESIS_PARA_REG_POS] += setdousercalpara;
            gethandlertable[(int)ModbusRegisterPosition.RESIS_PARA_REG_POS] += getpHusercalpara;
            sethandlertable[(int)ModbusRegisterPosition.pHUSER_PARA_REG_POS] += setdousercalpara;
            gethandlertable[(int)ModbusRegisterPosition.pHUSER_PARA_REG_POS] += getpHtmpcalpara;


            sethandlertable[(int)ModbusRegisterPosition.T_PARA_REG_POS] += setactive;

            // A read of the online temperature register goes to the temperature decoder.
            gethandlertable[(int)ModbusRegisterPosition.ONLINE_READ_T_REG_POS] += getmultidata;
            gethandlertable[(int)ModbusRegisterPosition.BRU_TIME_REG_POS] += getbrutimedata;
            sethandlertable[(int)ModbusRegisterPosition.BRU_TIME_REG_POS] += setbrutimedata;
            sethandlertable[(int)ModbusRegisterPosition.SBRU_TIME_REG_POS] += setactive;
        }

        /// <summary>
        /// op 3 is the standard Modbus read-holding-registers code and 16 is
        /// write-multiple-registers; any other code does nothing. Only read methods receive result.
        /// For example, op=3 with ob=TEMP_REG_POS calls gettemperature, which decodes a float and
        /// passes it to gettemperaturehandler.
        /// </summary>
        public void handle(int result, byte op, byte ob,byte[] data)
        {
            if (3 == op)
            {
                if (null != gethandlertable[ob])
                {
                    gethandlertable[ob](result, data);
                }
            }
            else if (16 == op)
            {
                if (null != sethandlertable[ob])
                {
                    sethandlertable[ob](data);
                }
            }
            else
            { }
        }
        /// <summary>
        /// The four version bytes are decoded even when gethwswhandler is null. result is not
        /// forwarded.
        /// </summary>
        private void gethwsw(int result, byte[] data)
        {
            byte HardwareMajor = ModbusStruct.GetDataHWMaj(data);
            byte HardwareMinor = ModbusStruct.GetDataHWMin(data);
            byte SoftwareMajor = ModbusStruct.GetDataSWMaj(data);
            byte SoftwareMinor = ModbusStruct.GetDataSWMin(data);
            if(null != gethwswhandler )
            gethwswhandler(HardwareMajor, HardwareMinor, SoftwareMajor, SoftwareMinor);
        }
        private void setactive(byte[] data)
        {
            if (null != setactivehandler)
                setactivehandler();
        }
        private void gettemperature(int result, byte[] data)
        {
            float temperature = ModbusStruct.GetDataTemperature(data);
            if(null != gettemperaturehandler)
                gettemperaturehandler(temperature);
        }
        private void getdissolveoxygen(int result, byte[] data)
        {
            float dissolveoxygen = ModbusStruct.GetDataDO(data);
            if(null != getdissolveoxygenhandler)
                getdissolveoxygenhandler(result, dissolveoxygen);
        }
        /// <summary>
        /// The time is assembled by ModbusStruct.combineByteToIntBig starting at payload index 0
        /// and passed on together with result.
        /// </summary>
        private void getbrutimedata(int result, byte[] data)
        {
            int time = ModbusStruct.combineByteToIntBig(data, 0);
            if(null != getbrutimehandle)
                getbrutimehandle(result, time);
        }
        private void getsequentialdata(int result, byte[] data)
        {
            if (null != getsequentialdatahandler)
            {
                float Engineer0 = ModbusStruct.GetDataUserCoL0(data);
                float Engineer1 = ModbusStruct.GetDataUserCoL1(data);
                getsequentialdatahandler(Engineer0, Engineer1);
            }
        }
        /// <summary>
        /// The first two columns are decoded the same way as in getsequentialdata.
        /// </summary>
        private void getsequentialConddata(int result, byte[] data)
        {
            if (null != getsequentialCondhandler)
            {
                float Engineer0 = ModbusStruct.GetDataUserCoL0(data);
                float Engineer1 = ModbusStruct.GetDataUserCoL1(data);
                // The cond byte is taken raw from index 8, so the payload must hold at least 9
                // bytes whenever getsequentialCondhandler is set, or this throws
                // IndexOutOfRangeException.
                byte cond = data[8];
                getsequentialCondhandler(Engineer0, Engineer1, cond);
            }
        }
        /// <summary>
        /// Serves both ONLINE_READ and ONLINE_READ_DO, so one subscriber receives three
        /// temperature-column floats from either register.
        /// </summary>
        private void getonlinedata(int result, byte[] data)
        {
            if (null != getonlinedatahandler)
            {
                float Engineer0 = ModbusStruct.GetDataTempCoL0(data);
                float Engineer1 = ModbusStruct.GetDataTempCoL1(data);
                float Engineer2 = ModbusStruct.GetDataTempCoL2(data);
                getonlinedatahandler(Engineer0, Engineer1, Engineer2);
            }
        }
        private void getmultidata(int result, byte[] data)
        {
            if (null != getmultihandler)
            {
                float Engineer0 = ModbusStruct.GetDataTempCoL0(data);
                getmultihandler(Engineer0);
            }
        }
        /// <summary>
        /// The value is decoded by GetDataDO and forwarded with result to getsinglehandler.
        /// </summary>
        private void getpHdata(int result, byte[] data)
        {
            if (null != getsinglehandler)
            {
                float single = ModbusStruct.GetDataDO(data);
                getsinglehandler(result, single);
            }
        }
        /// <summary>
        /// Online resistance reads use the same single-float GetDataDO decoding and go to
        /// getreshandler.
        /// </summary>
        private void getresisdata(int result, byte[] data)
        {
            if (null != getreshandler)
            {
                float single = ModbusStruct.GetDataDO(data);
                getreshandler(result, single);
            }
        }
        /// <summary>
        /// The six calibration columns are decoded only when getphcalhandler is set and are passed
        /// on in column order 0 to 5. result is dropped.
        /// </summary>
        private void getpHusercalpara(int result, byte[] data)
        {
            if (null != getphcalhandler)
            {
                float Engineertype0 = ModbusStruct.GetDataCaliCoL0(data);
                float Engineertype1 = ModbusStruct.GetDataCaliCoL1(data);
                float Engineertype2 = ModbusStruct.GetDataCaliCoL2(data);
                float Engineertype3 = ModbusStruct.GetDataCaliCoL3(data);
                float Engineertype4 = ModbusStruct.GetDataCaliCoL4(data);
                float Engineertype5 = ModbusStruct.GetDataCaliCoL5(data);
                getphcalhandler(Engineertype0, Engineertype1, Engineertype2, Engineertype3, Engineertype4, Engineertype5);
            }
        }
        private void getpHtmpcalpara(int result, byte[] data)
        {
            if (null != getphtempcalhandler)
            {
                
                float single = ModbusStruct.GetDataDO(data);
                getphtempcalhandler(result, single);
            }
        }
       /// <summary>
       /// This method is shared by every user-calibration register, so getsequentialdatahandler
       /// cannot tell a calibration read from a SEQUENTIAL read.
       /// </summary>
       private void getdousercalpara(int result, byte[] data)
        {
            if (null != getsequentialdatahandler)
            {
                float Engineer0 = ModbusStruct.GetDataUserCoL0(data);
                float Engineer1 = ModbusStruct.GetDataUserCoL1(data);
                getsequentialdatahandler(Engineer0, Engineer1);
            }
        }
        private void getorpusercalpara(int result, byte[] data)
        {
            if (null != getsequentialdatahandler)
            {
                float Engineer0 = ModbusStruct.GetDataUserCoL0(data);
                float Engineer1 = ModbusStruct.GetDataUserCoL1(data);
                getsequentialdatahandler(Engineer0, Engineer1);
            }
        }
        /// <summary>
        /// Reports a write ack through setprobepressurehandler and ignores the payload.
        /// </summary>
        private void setdousercalpara(byte[] data)
        {
            if (null != setprobepressurehandler)
            {
                setprobepressurehandler();
            }
        }
        //DO校准数据设置响应
        private void setdopara(byte[] data)
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }
        /// <summary>
        /// Acknowledges an ID register write through the same setprobeparahandler that EC_PARA acks
        /// use.
        /// </summary>
        private void setsn(byte[] data)
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        //获取探头压力校正数据
        private void getprobepressure(int result, byte[] data)
        {
            if (null != getprobepressurehandler)
            {
                float slopePressure = ModbusStruct.GetDataPressure(data);
                getprobepressurehandler(result, slopePressure);
            }
        }
        //设置探头压力校准数据
        private void setprobepressure(byte[] data)
        {
            if (null != setprobepressurehandler)
            {
                setprobepressurehandler();
            }
        }
        /// <summary>
        /// Acknowledges a BRU_TIME write; the payload is not inspected.
        /// </summary>
        private void setbrutimedata(byte[] data)
        {
            if (null != setbrutimehandle)
            {
                setbrutimehandle();
            }
        }

        private void getidsn(int result, byte[] data)
        {
            if (null != getidsnhandler)
            {
                // A fresh 12-byte buffer per response is filled by GetDataIdSN, whose return value
                // is passed on as the id. The subscriber therefore owns the array it receives.
                byte[] idsn = new byte[12];
                byte id = ModbusStruct.GetDataIdSN(data, idsn);
                getidsnhandler(id, idsn);
            }
        }
        //获取从机地址
        private void getslaveid(int result, byte[] data)
        {
            if (null != getslaveidhandler)
            {
                // The address is taken from the first payload byte without a length check, so an
                // empty payload throws IndexOutOfRangeException.
                byte id = data[0];
                getslaveidhandler(id);
            }
        }
        private void setslaveid(byte[] data)
        {
            if (null != setslaveidhandler)
            {
                setslaveidhandler();
            }
        }
        /// <summary>
        /// Ignores both result and data; reaching this slot is itself the signal passed to
        /// stopseqhandler.
        /// </summary>
        private void stopsequentialdata(int result, byte[] data)
        {
            if (null != stopseqhandler)
                stopseqhandler();
        }
    }

}
