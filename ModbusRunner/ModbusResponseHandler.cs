using System;
using System.Windows.Forms;
using Modbus;

namespace ModbusRunner
{
	/// <summary>
	/// Routes decoded Modbus replies to callbacks that the caller assigns to the public delegate
	/// fields below. The constructor fills two dispatch tables keyed by object code: one for read
	/// replies and one for write replies. handle then picks the table by function code and the slot
	/// by object code. Each private method extracts its values through ModbusStruct only when its
	/// delegate is set, so a reply whose callback is unset is dropped without further work.
	/// </summary>
	public class ModbusResponseHandler
	{
		/// <summary>
		/// Public delegate fields are set by the caller, and each dispatcher checks its field for
		/// null before calling it.
		/// </summary>
		public ModbusSetActiveResponseHandler setactivehandler;
        public ModbusGetRevisionResponseHandler gethwswhandler;
        public ModbusGetTemperatureResponseHandler gettemperaturehandler;
		public ModbusGetDissolveOxygenResponseHandler getdissolveoxygenhandler;
		public ModbusSetPressureResponseHandler setprobepressurehandler;
        /// <summary>
        /// Receives the integer that ModbusStruct.Getwipper reads from a WIPPER read reply.
        /// </summary>
        public ModbusSetparaDataHandler getwipperhandler; 
        /// <summary>
        /// Shared acknowledgment callback for several write replies: WIPPER, SEQUENTIALSTOP,
        /// PHCALPARA and PTCALPARA all end here with no payload.
        /// </summary>
        public ModbusSetPressureResponseHandler setprobeparahandler; 
        /// <summary>
        /// Receives two floats from the shared user-coefficient offsets. Both getpt1000para and the
        /// all-zero branch of getdousercalpara report through it.
        /// </summary>
        public ModbusGetSequentialDataResponseHandler getsequentialdatahandler; 
        public ModbusGetSequentialCondResponseHandler getsequentialCondhandler;
        public ModbusGetTemperatureResponseHandler getonlinedatahandler;
        public ModbusGetIDSNResponseHandler getidsnhandler;
        public ModbusGetSONDEIDSNResponseHandler getsondeidsnhandler;
        public ModbusGetPressureResponseHandler getprobepressurehandler; 
        public ModbusSetActiveResponseHandler setslaveidhandler;
        /// <summary>
        /// Fired by setsn and also by settime, so this callback cannot tell an ID/SN write
        /// acknowledgment from a time write acknowledgment.
        /// </summary>
        public ModbusSetActiveResponseHandler setslavesnhandler;
        public ModbusSetActiveResponseHandler stopseqhandler;
        /// <summary>
        /// Fired by both getprobestt and getsondeerr with the same extracted byte.
        /// </summary>
        public ModbusGetDissolveOxygeneHandler getprostthandler;
        public ModbusGetTimeResponseHandler gettimeresponsehandler;
        public ModbusGetpHCAlResponseHandler getpHcalresponseHandler;
		/// <summary>
		/// Slots are indexed by the object byte of a reply, so every ModbusFunctions value used
		/// below must be under 50, or the constructor throws IndexOutOfRangeException.
		/// </summary>
		private GeneralHandler[] gethandlertable=new GeneralHandler[50];
        private GeneralHandler[] sethandlertable = new GeneralHandler[50];
		public ModbusResponseHandler()
		{
			// Using += on an empty (null) slot stores the method itself. Registering a second
			// method on the same slot would make both run for one reply.
			gethandlertable[(int)ModbusFunctions.GETHWSW]+=this.gethwsw;

			sethandlertable[(int)ModbusFunctions.SETLEDACTIVE]+=this.setactive;
			
			sethandlertable[(int)ModbusFunctions.SETACTIVE]+=this.setactive;

			gethandlertable[(int)ModbusFunctions.GETIDSN]+=this.getsondeidsn;
			sethandlertable[(int)ModbusFunctions.SETIDSN]+=this.setsn;

			gethandlertable[(int)ModbusFunctions.GETTIME]+=this.getsondetime;
			sethandlertable[(int)ModbusFunctions.SETTIME]+=this.settime;

			gethandlertable[(int)ModbusFunctions.GETERR]+=this.getsondeerr;

			sethandlertable[(int)ModbusFunctions.SETSLAVEID]+=this.setslaveid;

            gethandlertable[(int)ModbusFunctions.DOCALPARA] += this.getdousercalpara;

            sethandlertable[(int)ModbusFunctions.DOCALPARA] += this.setdousercalpara;
            sethandlertable[(int)ModbusFunctions.PHCALPARA] += this.setphpara;
            gethandlertable[(int)ModbusFunctions.PHCALPARA] += this.getphpara;

            sethandlertable[(int)ModbusFunctions.PTCALPARA] += this.setpt1000para;
            gethandlertable[(int)ModbusFunctions.PTCALPARA] += this.getpt1000para;

			// ONLINEDATA and BINARYONLINE below share getonlinedata, so both kinds of reply arrive
			// at getonlinedatahandler.
			gethandlertable[(int)ModbusFunctions.ONLINEDATA]+=this.getonlinedata;

			gethandlertable[(int)ModbusFunctions.WIPPER]+=this.getwipperdata;
			sethandlertable[(int)ModbusFunctions.WIPPER]+=this.setwipperdata;

			sethandlertable[(int)ModbusFunctions.SEQUENTIALSTOP]+=this.stwipperdata;

            gethandlertable[(int)ModbusFunctions.BINARYONLINE] += this.getonlinedata;
            gethandlertable[(int)ModbusFunctions.PROBESTT] += this.getprobestt;

            gethandlertable[(int)ModbusFunctions.DOUSERCALPARA] += this.getdousercalpara; 
		}

		/// <summary>
		/// Function code 0x03 (Read Holding Registers) selects the read table and 0x10 (Write
		/// Multiple Registers) the write table. Any other code is ignored. ob is used directly as
		/// the index, so a value from 50 to 255 throws IndexOutOfRangeException, while an empty
		/// slot is skipped. result is passed to the dispatcher unchanged.
		/// </summary>
		public void handle(int result,byte op,byte ob,byte[] data)
		{
			if (0x03 == op) {
				if (null != gethandlertable[ob])
					gethandlertable[ob](result,data);
			}
			else if (0x10 == op) {
				if (null!=sethandlertable[ob])
					sethandlertable[ob](result,data);
			}
			else{//dummy
			}
		}

		/// <summary>
		/// Reads the four version bytes before the null check, so a too-short buffer fails here
		/// even when no callback is set. result is not used.
		/// </summary>
		private void gethwsw(int result,byte[] data)
		{
            byte  hwmaj =ModbusStruct.GetDataHWMaj(data);
            byte  hwmin= ModbusStruct.GetDataHWMin(data);
            byte  swmaj= ModbusStruct.GetDataSWMaj(data);
            byte  swmin= ModbusStruct.GetDataSWMin(data);

			if (null != gethwswhandler)
                gethwswhandler(hwmaj,hwmin,swmaj,swmin);
		}

		private void setactive(int result,byte[] data)
		{
			if (null != setactivehandler)
				setactivehandler();
		}

        /// <summary>
        /// Passes 0 as the second argument of the temperature callback.
        /// </summary>
        private void gettemperature(byte[] data)
        {
            float temperature =ModbusStruct.GetDataTemperature(data);
            if (null != gettemperaturehandler)
                gettemperaturehandler(temperature,0);
        }

        private void getdissolveoxygen(byte[] data)
        {
            float dissolveoxygen =ModbusStruct.GetDataDO(data);
            if (null != getdissolveoxygenhandler)
                getdissolveoxygenhandler(dissolveoxygen);
        }

        /// <summary>
        /// Decodes both floats only when a callback is set, sparing the parsing otherwise.
        /// </summary>
        private void getsequentialdata(byte[] data)//dataLen_bits==4
        {
            if (null != getsequentialdatahandler)
            {
                float userCoL0 = ModbusStruct.GetDataUserCoL0(data);
                float userCoL1 = ModbusStruct.GetDataUserCoL1(data);
                getsequentialdatahandler(userCoL0, userCoL1);
            }
        }

        private void getsequentialConddata(byte[] data)//dataLen_bits==4
        {
            if (null != getsequentialCondhandler)
            {
                float userCoL0 = ModbusStruct.GetDataUserCoL0(data);
                float userCoL1 = ModbusStruct.GetDataUserCoL1(data);
                // The byte at offset 8 is forwarded as the unit, so data must hold at least 9
                // bytes.
                byte unit = data[8];
                getsequentialCondhandler(userCoL0, userCoL1, unit);
            }
        }

        /// <summary>
        /// Unlike gettemperature, this forwards result as the second argument of the same delegate
        /// type, next to the first user coefficient.
        /// </summary>
        private void getonlinedata(int result, byte[] data)//dataLen_bits==4
        {
            if (null != getonlinedatahandler)
            {
                float userCoL0 = ModbusStruct.GetDataUserCoL0(data);
                getonlinedatahandler(userCoL0, result);
            }
        }

        private void getwipperdata(int result, byte[] data)//dataLen_bits==4
        {
            if (null != getwipperhandler)
            {
                int time = ModbusStruct.Getwipper(data);
                getwipperhandler(time);
            }
        }

        /// <summary>
        /// The reply payload is not read; the write is acknowledged through setprobeparahandler
        /// with no arguments.
        /// </summary>
        private void setwipperdata(int result, byte[] data)//dataLen_bits==4
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        /// <summary>
        /// Same acknowledgment as setwipperdata, reached through the SEQUENTIALSTOP write slot.
        /// </summary>
        private void stwipperdata(int result, byte[] data)//dataLen_bits==4
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        /// <summary>
        /// A PT1000 parameter read reuses the two-coefficient decoding and callback of the
        /// sequential data path.
        /// </summary>
        private void getpt1000para(int result, byte[] data)//dataLen_bits==4
        {
                        
            if (null != getsequentialdatahandler)
            {
                float userCoL0 = ModbusStruct.GetDataUserCoL0(data);
                float userCoL1 = ModbusStruct.GetDataUserCoL1(data);
                getsequentialdatahandler(userCoL0, userCoL1);

            }
        }

        /// <summary>
        /// The test on bytes 12 to 15 runs before any null check, so data shorter than 16 bytes
        /// throws even with no callback set. If all four bytes are zero, for example 0,0,0,0, two
        /// user coefficients go to getsequentialdatahandler. Any nonzero byte, for example 0,0,0,1,
        /// sends six calibration values to getpHcalresponseHandler instead.
        /// </summary>
        private void getdousercalpara(int result, byte[] data)
        {
            if (data[12] == 0 && data[13] == 0 && data[14] == 0 && data[15] == 0)
            {
                if (null != getsequentialdatahandler)
                {
                    float userCoL0 = ModbusStruct.GetDataUserCoL0(data);
                    float userCoL1 = ModbusStruct.GetDataUserCoL1(data);
                    getsequentialdatahandler(userCoL0, userCoL1);
                }
            }
            else
            {
                if (null != getpHcalresponseHandler)
                {
                    float CaliCoL0 = ModbusStruct.GetDataCaliCoL0(data);
                    float CaliCoL1 = ModbusStruct.GetDataCaliCoL1(data);
                    float CaliCoL2 = ModbusStruct.GetDataCaliCoL2(data);
                    float CaliCoL3 = ModbusStruct.GetDataCaliCoL3(data);
                    float CaliCoL4 = ModbusStruct.GetDataCaliCoL4(data);
                    float CaliCoL5 = ModbusStruct.GetDataCaliCoL5(data);
                    getpHcalresponseHandler(CaliCoL0, CaliCoL1, CaliCoL2, CaliCoL3, CaliCoL4, CaliCoL5);
                }
            }
        }

        /// <summary>
        /// Always decodes the six calibration values, with no zero-marker test as in
        /// getdousercalpara.
        /// </summary>
        private void getphpara(int result, byte[] data)
        {

            if (null != getpHcalresponseHandler)
            {
                float CaliCoL0 = ModbusStruct.GetDataCaliCoL0(data);
                float CaliCoL1 = ModbusStruct.GetDataCaliCoL1(data);
                float CaliCoL2 = ModbusStruct.GetDataCaliCoL2(data);
                float CaliCoL3 = ModbusStruct.GetDataCaliCoL3(data);
                float CaliCoL4 = ModbusStruct.GetDataCaliCoL4(data);
                float CaliCoL5 = ModbusStruct.GetDataCaliCoL5(data);
                getpHcalresponseHandler(CaliCoL0, CaliCoL1, CaliCoL2, CaliCoL3, CaliCoL4, CaliCoL5);
            }

        }

        /// <summary>
        /// Forwards one status byte through getprostthandler.
        /// </summary>
        private void getprobestt(int result, byte[] data)
        {
            if (null != getprostthandler)
            {
                byte stt = ModbusStruct.GetDataLedActiveSelected(data);//not led but sondeID
                getprostthandler(stt);

            }
        }

        /// <summary>
        /// GETERR replies use the same extraction and callback as PROBESTT replies, so the receiver
        /// cannot tell the two apart.
        /// </summary>
        private void getsondeerr(int result, byte[] data)
        {
            if (null != getprostthandler)
            {
                byte stt = ModbusStruct.GetDataLedActiveSelected(data);//not led but sondeID
                getprostthandler(stt);
            }
        }
        
        /// <summary>
        /// A DOCALPARA write acknowledgment goes to setprobepressurehandler, not
        /// setprobeparahandler like the other calibration writes.
        /// </summary>
        private void setdousercalpara(int result, byte[] data)
        {
            if (null != setprobepressurehandler)
            {
                setprobepressurehandler();
            }
        }

        private void setphpara(int result, byte[] data)
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        private void setpt1000para(int result, byte[] data)
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        private void setdopara(byte[] data)
        {
            if (null != setprobeparahandler)
            {
                setprobeparahandler();
            }
        }

        private void getprobepressure(byte[] data)
        {
            if (null != getprobepressurehandler)
            {
                float pressure = ModbusStruct.GetDataPressure(data);
                getprobepressurehandler(pressure);
            }
        }

        private void setprobepressure(byte[] data)
        {
            if (null != setprobepressurehandler)
            {
                setprobepressurehandler();
            }
        }

        /// <summary>
        /// The 12-byte buffer is passed to GetDataIdSN, whose return value gives the id. Both the
        /// id and the buffer reach getidsnhandler.
        /// </summary>
        private void getidsn(byte[] data)
        {
			if (null != getidsnhandler) 
            {
                byte[] sonde_id_sn=new byte[12];
                byte sonde_id=ModbusStruct.GetDataIdSN(data,sonde_id_sn);

				getidsnhandler(sonde_id,sonde_id_sn);
			}
        }

        /// <summary>
        /// The id byte that GetSONDEIdSN returns is kept in sonde_id but not forwarded; only the
        /// 12-byte buffer reaches getsondeidsnhandler.
        /// </summary>
        private void getsondeidsn(int result, byte[] data)
        {
			if (null != getsondeidsnhandler) 
            {
                byte[] sonde_id_sn = new byte[12];
                byte sonde_id = ModbusStruct.GetSONDEIdSN(data, sonde_id_sn);
                getsondeidsnhandler(sonde_id_sn);
            }
        }

        /// <summary>
        /// The year is forwarded as a single byte taken from index 6 of the time buffer.
        /// </summary>
        private void getsondetime(int result, byte[] data)
        {
			if (null != gettimeresponsehandler) 
            {
                // Buffer of 8 time bytes. Indexes 0 to 4 map to second, minute, hour, day and month,
                // and index 6 to year. Indexes 5 and 7 are not forwarded.
                byte[] array = new byte[8];
                ModbusStruct.GetSONDETime(data, array);
                byte second = array[0];
                byte minute = array[1];
                byte hour = array[2];
                byte day = array[3];
                byte month = array[4];
                byte year = array[6];

                gettimeresponsehandler(second, minute, hour, day, month, year); 
            }

        }

        private void setslaveid(int result, byte[] data)
        {
            if (null != setslaveidhandler)
                setslaveidhandler();
        }

        private void setsn(int result, byte[] data)
        {
            if (null != setslavesnhandler)
                setslavesnhandler();
        }

        /// <summary>
        /// A SETTIME acknowledgment reuses setslavesnhandler, the same callback that setsn fires.
        /// </summary>
        private void settime(int result, byte[] data)
        {
            if (null != setslavesnhandler)
                setslavesnhandler();
        }

        /// <summary>
        /// Signals stopseqhandler with no arguments; the data buffer is not read.
        /// </summary>
        private void stopsequentialdata(byte[] data)
        {
            if (null != stopseqhandler)
                stopseqhandler();    
        }

	}
}
