/*
 * Runs one Modbus link in either the master or the slave role. Outgoing messages are built by
 * ModbusStruct into a shared write buffer and passed to send, which clears the receive state, arms
 * a one-second reply timer on its own thread and calls the sender delegate. Incoming bytes arrive
 * in pieces through FlowDataReader, which waits for the slave address byte and collects bytes into
 * rbuf until ModbusStruct reports a whole frame. It then stops the timers and lets doFetch decode
 * and dispatch the frame. A master routes decoded frames to ModbusResponseHandler and a slave to
 * ModbusRequestHandler, and the isNotAnswered flag links the timer and receive paths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Modbus;

namespace ModbusRunner
{
    public class ModbusStack
    {
        /// <summary>
        /// Chooses how received frames are measured and decoded: true treats them as slave replies,
        /// false as master requests.
        /// </summary>
        private bool isMaster = false;
        /// <summary>
        /// Serves as the write position in rbuf and as the count of bytes collected for the current
        /// frame. Both send and a completed frame reset it to 0.
        /// </summary>
        private int in_buf_index = 0;
        /// <summary>
        /// Holds one incoming frame, and is replaced with a fresh array after each completed frame.
        /// </summary>
        private byte[] rbuf = new byte[512]; 
        /// <summary>
        /// Shared by every guard thread. send sets it true and doFetch sets it false, and a guard
        /// reports a timeout only if it is still true when the guard's second is up.
        /// </summary>
        private bool isNotAnswered = true;
        /// <summary>
        /// Becomes true once the slave address byte has been seen, so later chunks of the same
        /// frame are copied whole without searching again.
        /// </summary>
        private bool hasHead = false;
        private int rbuf_len = 0;
        private const int IDLE = 0;
        private const int ID_OK = 1;
        private const int FUN_OK = 2;
        private const int ADD_OK = 3;
        /// <summary>
        /// Acts both as the address written into every outgoing frame and as the byte that
        /// FlowDataReader looks for to find the start of an incoming frame.
        /// </summary>
        private byte slaveaddr = 1;
        public byte Slaveaddr
        {
            get { return slaveaddr; }
            set { slaveaddr = value; }
        }
        private List<Thread> read_protect_list = new List<Thread>();
        public ModbusResponseHandler responsehandler;
        public ModbusRequestHandler requesthandler;
        public DataSender sender;
        public OutTimeHandler outtimehandler;

        public ErrorHandler errorhandler;
        public ReportSendData sendreporter;
        public ReportReadData readreporter;
        public RawDataHandler rawdatahandler;

        /// <summary>
        /// Both handlers are created here so the owner only has to assign their delegates, and
        /// isMaster decides which one receives frames.
        /// </summary>
        public ModbusStack( bool isMaster)
        {
            this.isMaster = isMaster;
            requesthandler = new ModbusRequestHandler();
            responsehandler = new ModbusResponseHandler();
        }

        /// <summary>
        /// Shared by all the request and response builders below. Each call overwrites the previous
        /// frame, and send passes this same array to the sender.
        /// </summary>
        private byte[] wbuffer = new byte[512];
        private byte[] wcommand = new byte[3];

        /// <summary>
        /// Aborts every pending reply timer, so no timeout callback fires after this call.
        /// </summary>
        public void stop()
        {
            GuardThreadStop();
        }

        /// <summary>
        /// Runs once FlowDataReader holds a whole frame. The flag is cleared before decoding, so a
        /// guard that is still running reports no timeout.
        /// </summary>
        private void doFetch()
        {
            rbuf_len = in_buf_index;
            isNotAnswered = false;
            if ( null != readreporter)
                readreporter(rbuf, rbuf_len);

            // These arrays are new for each frame, so the handlers receive data that the next
            // frame does not overwrite.
            byte[] data = new byte[512];
            byte[] command = new byte[3];
            int result = 0;

            if (isMaster)
            {
                // A master decodes a slave reply and forwards the decode result together with
                // command[0] and command[1].
                result = ModbusStruct.SlavePackageCommandDown(rbuf_len, rbuf, command, data);
                responsehandler.handle(result, command[0], command[1], data);
            }
            else
            {
                // A slave decodes a master request. command[0] and command[1] are the op and ob
                // that ModbusRequestHandler.handle dispatches on.
                result = ModbusStruct.MasterPackageCommandDown(rbuf_len,rbuf, command, data);
                requesthandler.handle(command[0], command[1], data);
            }

        }

        public void send(byte[] buffer, int length)
        {
            // Without a sender nothing is transmitted, no timer is armed and the receive state is
            // left as it is.
            if (null == sender)
                return;
            // Drops any partial frame, so the reply is collected from the start of rbuf.
            in_buf_index = 0;
            if (null != sendreporter)
                sendreporter(buffer, length);
            // The guard starts before sender is called, so a reply that arrives while the send call
            // is still running cancels it instead of being overwritten by it.
            GuardThreadStart();
            sender(length, buffer);

        }
        private int step = IDLE;

        /// <summary>
        /// Each send gets its own timer thread, which sleeps 1000 ms and then calls outtimehandler
        /// if no complete frame has cleared isNotAnswered in the meantime. Because the flag is
        /// shared, an older guard that wakes after a newer send sees the newer request's state.
        /// </summary>
        private void GuardThreadStart()
        {
            isNotAnswered = true;
            Thread t = new Thread(() => {
                Thread.Sleep(1000);
                if (isNotAnswered)
                   if ( null != outtimehandler )
                    outtimehandler();
            });
            t.Start();
            // Guard threads are kept in this list so GuardThreadStop can abort them. Several sends
            // in a row leave several guards alive until a reply or stop() clears them. The sending
            // and the receiving thread both use the list, so it is locked.
            lock (read_protect_list)
                read_protect_list.Add(t);
        }

        /// <summary>
        /// Holds the lock for the whole loop and empties the list, aborting each guard in the order
        /// it was added, so a guard added by a concurrent send cannot slip in partway.
        /// </summary>
        private void GuardThreadStop()
        {
            lock (read_protect_list)
            while (0 != read_protect_list.Count)
            {
                Thread t = read_protect_list.First();
                t.Abort();
                read_protect_list.Remove(t);
            }
        }

        /// <summary>
        /// The transport feeds each received chunk here, and a frame may arrive split over several
        /// calls. For example, with slaveaddr 1 and in_buf_index 0, the chunk {0x07, 0x01, 0x03}
        /// skips 0x07, sets hasHead, and copies 0x01 and 0x03 to rbuf[0] and rbuf[1], leaving
        /// in_buf_index at 2.
        /// </summary>
        public void FlowDataReader(object sender, byte[] data, int data_len)
        {
            int len = 0;
            int packagelen = 0;

            // Searches only while no head has been seen. break leaves len on the address byte, so
            // that byte is copied as the frame's first byte. If no byte matches, len ends at
            // data_len and nothing is copied.
            for ( len = 0; !hasHead && len < data_len; len++)
            {
                if (data[len] == slaveaddr )
                {
                    hasHead = true;
                    break;
                }
            }

            for (int i = len; i < data_len; i++, in_buf_index++)
            {
                // Keeps writes inside the 512-byte buffer by restarting at index 0.
                if (512 <= in_buf_index)
                    in_buf_index = 0;
                rbuf[in_buf_index] = data[i];
            }

            // ModbusStruct computes the expected frame length from the bytes collected so far, and
            // the role decides whether slave or master framing applies.
            if (isMaster)
            {
                packagelen = ModbusStruct.getSlavePackageLen(rbuf, in_buf_index);
            }
            else
            {
                packagelen = ModbusStruct.getMasterPackageLen(rbuf, in_buf_index);
            }

            // A frame counts as complete once at least packagelen bytes are held. The guards are
            // stopped first, then the frame is decoded, and only after that is the buffer
            // replaced, because doFetch and readreporter read rbuf.
            if (packagelen <= in_buf_index)
            {
                hasHead = false;
                GuardThreadStop();
                doFetch();
                in_buf_index = 0;
                // Uses a new array rather than clearing the old one, so the rbuf reference given
                // to readreporter keeps this frame's bytes.
                rbuf = new byte[512];
            }
        }

        /// <summary>
        /// Every builder below follows one pattern. ModbusStruct writes a frame for slaveaddr into
        /// wbuffer, using wcommand, and returns its length in bytes, which send then transmits.
        /// </summary>
        public void excite(byte led, float pressure)
        {
            int offset = ModbusStruct.PackageSetLedActive(wbuffer, wcommand, led, pressure, slaveaddr);
            send(wbuffer, offset);
        }

        public void gettemperature()
        {
            int offset = ModbusStruct.PackageGetTemperature(wbuffer, wcommand,slaveaddr);
            send(wbuffer, offset);
        }

        public void getdissolveoxygen(byte select)
        {
            int offset = ModbusStruct.PackageGetDO(wbuffer, wcommand, select,slaveaddr);
            send(wbuffer, offset);
        }

        public void gethwsw()
        {
            int offset = ModbusStruct.PackageGetHWSW(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void setprobepressure(float pressure)
        {
            int offset = ModbusStruct.PackageSetProbPressure(wbuffer, wcommand, pressure, slaveaddr);
            send(wbuffer, offset);
        }

        public void getprobepressure()
        {
            int offset = ModbusStruct.PackageGetProbPressure(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void secondactive()
        {
            int offset = ModbusStruct.PackageSetCondActive(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void setbruactive()
        {
            int offset = ModbusStruct.PackageSetBruActive(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void setbrutime(int time)
        {
            int offset = ModbusStruct.PackageSetBrutime(wbuffer, wcommand, time, slaveaddr);
            send(wbuffer, offset);
        }

        /// <summary>
        /// getsequentialdata, getsequentialdataDO and getsequentialdataCond each use their own
        /// builder and take no selector, unlike getsequentialdatapH.
        /// </summary>
        public void getsequentialdata()
        {
            int offset = ModbusStruct.PackageGetSequentialData(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void stopsequential()
        {
            int offset = ModbusStruct.PackageStopSequential(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void getsequentialdataDO()
        {
            int offset = ModbusStruct.PackageGetSequentialDO(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }
        public void getsequentialdataCond()
        {
            int offset = ModbusStruct.PackageGetSequentialCond(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }

        public void getBrushtime()
        {
            int offset = ModbusStruct.PackageGetBrutime(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void getsequentialdatapH(byte select)
        {
            int offset = ModbusStruct.PackageGetSequentialpH(wbuffer, wcommand, select, slaveaddr);
            send(wbuffer, offset);
        }

        public void getresistance()
        {
            int offset = ModbusStruct.PackageGetResistance(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }
        public void setpHcal(float para1, float para2, float para3, float para4, float para5, float para6)
        {
            int offset = ModbusStruct.PackageSetpHcal(wbuffer, wcommand,  para1,  para2,  para3,  para4,  para5,  para6, slaveaddr);
            send(wbuffer, offset);
        }
        public void getpHcal()
        {
            int offset = ModbusStruct.PackageGetpHcal(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void setpHtempcal(float para1)
        {
            int offset = ModbusStruct.PackageSetpHtempcal(wbuffer, wcommand,  para1, slaveaddr);
            send(wbuffer, offset);
        }
        public void getpHtempcal()
        {
            int offset = ModbusStruct.PackageGetpHtempcal(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }
        public void setsondeidsn(byte[] newsn)
        {
            int offset = ModbusStruct.PackageSetSONDEIDSN(wbuffer, wcommand,  newsn, slaveaddr);
            send(wbuffer, offset);
        }
        public void getonlineDO(byte select)
        {
            int offset = ModbusStruct.PackageGetOnlineDO(wbuffer, wcommand,  select, slaveaddr);
            send(wbuffer, offset);
        }

        public void getmultisensorDO(byte select)
        {
            int offset = ModbusStruct.PackageGetMultisensorDO(wbuffer, wcommand, select, slaveaddr);
            send(wbuffer, offset);
        }

        public void getonlineCond(byte select)
        {
            int offset = ModbusStruct.PackageGetOnlineCond(wbuffer, wcommand,  select, slaveaddr);
            send(wbuffer, offset);
        }

        public void getidsn()
        {
            int offset = ModbusStruct.PackageGetIDSN(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void getonlineidsn()
        {
            int offset = ModbusStruct.PackageGetOnlineIDSN(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }
        /// <summary>
        /// The frame goes to the current slaveaddr, and this call does not change slaveaddr.
        /// FlowDataReader keeps looking for the old address byte until Slaveaddr is assigned.
        /// </summary>
        public void setslaveid(byte probeaddr)
        {
            int offset = ModbusStruct.PackageSetSlaveId(wbuffer, wcommand, probeaddr,  slaveaddr);
            send(wbuffer, offset);
        }

        public void getslaveid()
        {
            int offset = ModbusStruct.PackageGetSlaveId(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void getuserpara(byte select)
        {
            int offset = ModbusStruct.PackageGetUsercal(wbuffer, wcommand, select, slaveaddr);
            send(wbuffer, offset);
        }
        public void getorpuserpara()
        {
            int offset = ModbusStruct.PackageGetOrpUsercal(wbuffer, wcommand,  slaveaddr);
            send(wbuffer, offset);
        }
        public void setuserpara(float parak, float parab, byte select)
        {
            int offset = ModbusStruct.PackageSetUsercal(wbuffer, wcommand, parak,parab, select, slaveaddr);
            send(wbuffer, offset);
        }
        public void setuserorppara(float parak, float parab)
        {
            int offset = ModbusStruct.PackageSetOrpUsercal(wbuffer, wcommand,  parak, parab,  slaveaddr);
            send(wbuffer, offset);
        }
        public void gettpuserpara()
        {
            int offset = ModbusStruct.PackageGetTpUsercal(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void settpuserpara(float parak, float parab)
        {
            int offset = ModbusStruct.PackageSetTpUsercal(wbuffer, wcommand, parak, parab, slaveaddr);
            send(wbuffer, offset);
        }

        public void getpHpara()
        {
            int offset = ModbusStruct.PackageGetpHcoeff(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void setpHpara(float parak, float parab)
        {
            int offset = ModbusStruct.PackageSetpHcoeff(wbuffer, wcommand,  parak,  parab, slaveaddr);
            send(wbuffer, offset);
        }

        public void setprobepara( float p1, float p2, float p3, float p4, float p5, float p6, float p7, float p8, float p9, float p10 )
        {
            int offset = ModbusStruct.PackageSetPara(wbuffer, wcommand, p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, slaveaddr);
            send(wbuffer, offset);
        }

        public void calstart(byte select)
        {
            int offset = ModbusStruct.PackageCalStart(wbuffer, wcommand, select, slaveaddr);
            send(wbuffer, offset);
        }

        public void getprostt(byte select)
        {
            int offset = ModbusStruct.PackageGetProStt(wbuffer, wcommand, select, slaveaddr);
            send(wbuffer, offset);
        }

        public void geterror()
        {
            int offset = ModbusStruct.PackageGetError(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void getsondetime()
        {
            int offset = ModbusStruct.PackageGetSondeTime(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }

        public void setsondetime(byte[] time)
        {
            int offset = ModbusStruct.PackageSetSondeTime(wbuffer, wcommand, time, slaveaddr);
            send(wbuffer, offset);
        }

        /// <summary>
        /// setproon and setprooff share one builder and differ only in the power value passed to
        /// it: 1 here and 0 in setprooff.
        /// </summary>
        public void setproon(byte select)
        {
            int offset = ModbusStruct.PackageSetProPower(wbuffer, wcommand, select, 1, slaveaddr);
            send(wbuffer, offset);
        }

        public void setprooff(byte select)
        {
            int offset = ModbusStruct.PackageSetProPower(wbuffer, wcommand, select, 0, slaveaddr);
            send(wbuffer, offset);
        }

        /// <summary>
        /// The response methods from here on build replies for the slave role. They go through send
        /// like requests, so each one also resets the receive index and arms a one-second guard.
        /// </summary>
        public void gethwswresponse(byte hwmaj, byte hwmin, byte swmaj, byte swmin)
        {
            int offset = ModbusStruct.PackageGetHWSWResponse(wbuffer, wcommand, hwmaj, hwmin, swmaj, swmin,  slaveaddr);
            send(wbuffer, offset);
        }
        public void setactiveresponse(byte led)
        {
            int offset = ModbusStruct.PackageSetLedActiveResponse(wbuffer, wcommand, led, slaveaddr);
            send(wbuffer, offset);
        }
        public void gettemperatureresponse(float temperature)
        {
            int offset = ModbusStruct.PackageGetTemperatureResponse(wbuffer, wcommand, temperature, slaveaddr);
            send(wbuffer, offset);
        }
        public void getdissolveoxygenresponse(byte select, float dissolveoxygen)
        {
            int offset = ModbusStruct.PackageGetDOResponse(wbuffer, wcommand, select, dissolveoxygen, slaveaddr);
            send(wbuffer, offset);
        }
        public void getprobepressureresponse(float pressure)
        {
            int offset = ModbusStruct.PackageGetProbPressureResponse(wbuffer, wcommand, pressure, slaveaddr);
            send(wbuffer, offset);
        }
        public void setprobepressureresponse()
        {
            int offset = ModbusStruct.PackageSetProbPressureResponse(wbuffer, wcommand, slaveaddr);
            send(wbuffer, offset);
        }
        public void getsequentialdataresponse(byte select, float temperature, float data)
        {
            int offset = ModbusStruct.PackageGetSequentialDataResponse(wbuffer, wcommand, select,temperature,data, slaveaddr);
            send(wbuffer, offset);
        }

        /// <summary>
        /// sn is handed to ModbusStruct together with the one-byte id, and the builder decides how
        /// much of it goes into the frame.
        /// </summary>
        public void getidsnresponse(byte id, byte[] sn)
        {
            int offset = ModbusStruct.PackageGetIDSNResponse(wbuffer, wcommand,  id, sn, slaveaddr);
            send(wbuffer, offset);
        }

    }
}
