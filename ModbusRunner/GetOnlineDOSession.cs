/*
 * Polls a series of probe channels one request at a time, starting after a delay, and reports each
 * reading together with the value read first. restart resets the shared online-data event to a
 * single first-stage handler and starts a thread that sleeps Delay milliseconds before the first
 * request. Each stage handler, when it succeeds, sends the next request and moves the subscription
 * on, so the handler that is attached marks the current stage. tempdata carries the first reading
 * to every later report; stop detaches the current stage and aborts the delay thread if it still
 * exists.
 */
namespace ModbusRunner
{
    /// <summary>
    /// Walks the probe channels as a chain: channel 6 first, then 1, 2, 3, 4, 11, 12 and 13. Each
    /// success swaps in the next handler; each failure re-requests the same channel.
    /// </summary>
    class GetOnlineDOSession:Session
    {
        public GetOnlineDOSession(byte slaveid)
            : base(slaveid)
        {
        }

        public void start()
        {
            restart();
        }

        /// <summary>
        /// Removes the handler of every stage, whichever one the chain is at.
        /// </summary>
        public void stop()
        {        
            // Subtracting a delegate that is not in the event's invocation list leaves the event
            // unchanged, so the removals that find nothing do no harm.
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerdo);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlertur);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerct);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerph);           
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerorp);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerchl);
            stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandleroil);
            // If the thread is still sleeping, aborting it keeps the first request from being sent
            // after stop; the field is cleared so a second stop skips this.
            if (null != delaythread)
            {
                delaythread.Abort();
                delaythread = null;
            }
        }

        /// <summary>
        /// Also called by start; calling it again begins the chain anew from channel 6, because the
        /// event reset below drops whichever stage was attached.
        /// </summary>
        public void restart()
        {
            // Clears every subscriber, including those of other sessions sharing this stack, so
            // exactly one chain handler is active.
            if (stack.responsehandler.getonlinedatahandler != null)
                stack.responsehandler.getonlinedatahandler = null;
            // Attached before the thread starts, so the reply to the delayed channel-6 request
            // finds the first stage waiting.
            stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandler);           
            delaythread = new System.Threading.Thread(
               delegate()
               {
                   System.Threading.Thread.Sleep(delay);
                   // destroy sets stack to null, so a session destroyed during the wait sends
                   // nothing here.
                   if (null != stack)
                   {
                       // Channel 6 is read first; its value is kept in tempdata and sent with
                       // every later reading.
                       stack.getonlineDO(6);
                   }
               });
            delaythread.Start();
        }

        private byte select = 0;
        public byte Select
        {
            get { return select; }
            set { select = value; }
        }
        public int Delay
        {
            get { return delay; }
            set { delay = value; }
        }
        /// <summary>
        /// Read by the delay thread when it runs, in milliseconds; 1000 unless Delay is set before
        /// start or restart.
        /// </summary>
        private int delay = 1000;
        private System.Threading.Thread delaythread;

        /// <summary>
        /// Receives each reading and the stored channel-6 value; when it is null the chain still
        /// runs and only the reports are skipped.
        /// </summary>
        public GetSequentialDataSessionHandler gethandler;
        /// <summary>
        /// Set only on a channel-6 success and sent as the second argument of every later report,
        /// e.g. 25.0 read from channel 6 goes out beside each value from channels 1 to 13.
        /// </summary>
        private float tempdata;

        /// <summary>
        /// Sends the next request before swapping handlers; a reply arriving in between reaches the
        /// old handler.
        /// </summary>
        private void getonlinedatahandler(float data,int result)
        {
            // Result 0 is success; the channel-6 value is only stored, not passed to gethandler.
            if (0==result)
            {                
                tempdata = data;
                stack.getonlineDO(1);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandler);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlerdo);
            }
            else
                stack.getonlineDO(6);
        }
        /// <summary>
        /// Every later stage reports data with the tempdata captured at the first stage.
        /// </summary>
        private void getonlinedatahandlerdo(float data, int result)
        {
            // E.g. channel 1 answering 8.2 with result 0 and tempdata 25.0 calls gethandler(8.2,
            // 25.0), requests channel 2 and attaches the channel-2 stage.
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data,tempdata);
                }
                stack.getonlineDO(2);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerdo);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlertur);
            }
            else
                stack.getonlineDO(1);
        }
        /// <summary>
        /// The stages from here on repeat the channel-1 pattern; only the channel each one requests
        /// next and the handler it attaches differ.
        /// </summary>
        private void getonlinedatahandlertur(float data, int result)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data,tempdata);
                }
                stack.getonlineDO(3);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlertur);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlerct);
            }
            else
                stack.getonlineDO(2);
        }
        private void getonlinedatahandlerct(float data, int result)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data,tempdata);
                }
                stack.getonlineDO(4);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerct);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlerph);
            }
            else
                stack.getonlineDO(3);
        }
        private void getonlinedatahandlerph(float data, int result)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data, tempdata);
                }
                // The chain jumps from channel 4 to 11, so channels 5 and 7 to 10 are never
                // requested by this session.
                stack.getonlineDO(11);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerph);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlerorp);
            }
            else
                stack.getonlineDO(4);
        }
        private void getonlinedatahandlerorp(float data, int result)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data, tempdata);
                }
                stack.getonlineDO(12);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerorp);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandlerchl);
            }
            else
                stack.getonlineDO(11);
        }
        private void getonlinedatahandlerchl(float data, int result)
        {
            if (0 == result)
            {
                if (null != gethandler)
                {
                    gethandler(data, tempdata);
                }
                stack.getonlineDO(13);
                stack.responsehandler.getonlinedatahandler -= new ModbusGetTemperatureResponseHandler(getonlinedatahandlerchl);
                stack.responsehandler.getonlinedatahandler += new ModbusGetTemperatureResponseHandler(getonlinedatahandleroil);
            }
            else
                stack.getonlineDO(12);
        }
        /// <summary>
        /// Last stage: no further request, and this handler stays subscribed until stop or restart.
        /// </summary>
        private void getonlinedatahandleroil(float data, int result)
        {
            // Because this stage stays attached, any later reply with result 0 on the online-data
            // event is reported as well, still paired with the stored tempdata.
            if (0 == result)
            {
                if (null != gethandler)
                {
                    // On a nonzero result, channel 13 is asked again with no retry limit.
                    gethandler(data, tempdata);
                }
            }
            else
                stack.getonlineDO(13);
        }
    }
}
