/*
 * Wraps a SerialPort so that opening, writing and closing never let exceptions escape: each
 * failure becomes a message string handed to mReporter subscribers. Incoming bytes arrive through
 * the port's DataReceived event, which the five-argument constructor wires to read; read drains
 * the pending bytes and passes the buffer and count to mReader subscribers. Both events store
 * their handlers in private delegate fields that are updated with compare-and-swap loops, so
 * concurrent subscribes and unsubscribes are not lost.
 */
using System;
using System.IO.Ports;

namespace ModbusRunner
{
    //串口类
    class MyPort
    {
        /// <summary>
        /// Created at field initialisation, so it is non-null under either constructor; the
        /// parameterless one leaves it unconfigured.
        /// </summary>
        private SerialPort comm = new SerialPort();                            //SerialPort类位于命名空间System.IO.Ports中

        private DataReader Reader;
        private ErrorReporter Reporter;

        public MyPort()
        {

        }
        //通过串口对象的端口号，波特率，数据位，停止位，校验实现串口通讯
        public MyPort(string name, int BaudRate, int databits, Parity parity, StopBits stopbits)
        {
            comm.PortName = name;
            comm.BaudRate = BaudRate;
            comm.DataBits = databits;
            comm.Parity = parity;
            comm.StopBits = stopbits;
            // Only this constructor attaches read, so an instance built with MyPort() never raises
            // mReader.
            comm.DataReceived += read;                                        //类初始化期间串口对象启动数据接收事件
        }
        //串口状态函数
        public bool IsOpen()
        {
            return comm.IsOpen;
        }

        //串口打开函数
        public void Open()
        {
            try
            {
                comm.Open();
            }
            catch (Exception e)
            {
                // The failure is only reported, not rethrown, so callers learn of it through
                // IsOpen or mReporter.
                Report(e.ToString());
            }
        }

        //写串口，将data_len长度的data发向comm
        public bool write(int data_len, byte[] data)
        {
            try
            {
                // Every length takes the default branch; a data_len larger than data, or a closed
                // port, throws inside Write and yields false.
                switch (data_len)
                {
                    default:
                        comm.Write(data, 0, data_len);
                        break;
                }
            }
            catch (Exception e)
            {
                Report(e.ToString());
                return false;
            }
            return true;
        }

        //读串口，接收数据并交给数据读取事件的订阅者
        private void read(object sender, SerialDataReceivedEventArgs ev)      //handling 串口监测事件
        {
            // A zero count means the event fired with nothing pending, and nothing is read or
            // raised.
            int count = comm.BytesToRead;

            if (0 != count)
            {
                Byte[] data = new Byte[count];

                try
                {
                    // Read may return fewer bytes than requested, so count is replaced by the real
                    // number. For example, 8 requested and 5 read leaves data.Length at 8 while
                    // subscribers receive count 5 and must ignore the tail.
                    count = comm.Read(data, 0, count);
                }
                catch (Exception e)
                {
                    Report(e.ToString());
                    return;
                }

                // SerialPort raises DataReceived on a secondary thread, so subscribers run there,
                // not on a UI thread.
                if (null != Reader)
                {
                    Reader(this, data, count);
                }
            }
        }
        //关闭串口
        public void Close()
        {
            try
            {
                comm.Close();
            }
            catch (Exception e)
            {
                Report(e.ToString());
            }
        }

        private void Report(string message)
        {
            // With no subscriber, error messages are dropped.
            if (null != Reporter)
            {
                Reporter(this, message);
            }
        }

        public event DataReader mReader
        {
            add
            {
                // Reads the current list, builds a combined copy, then swaps it in only if Reader
                // is unchanged. If another thread replaced it meanwhile, CompareExchange returns
                // that newer list and the loop retries from it.
                DataReader currentHandler = Reader;
                DataReader tmpEventHandler;
                do
                {
                    tmpEventHandler = currentHandler;
                    DataReader newEventHandler = (DataReader)Delegate.Combine(tmpEventHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref Reader, newEventHandler, tmpEventHandler);
                }
                while ((object)currentHandler != (object)tmpEventHandler);
            }
            remove
            {
                DataReader currentHandler = Reader;
                DataReader tmpEventHandler;
                do
                {
                    tmpEventHandler = currentHandler;
                    // Removing the last handler makes the combined result null, so Reader becomes
                    // null and read skips the call.
                    DataReader newEventHandler = (DataReader)Delegate.Remove(tmpEventHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref Reader, newEventHandler, tmpEventHandler);
                }
                while ((object)currentHandler != (object)tmpEventHandler);
            }
        }

        public event ErrorReporter mReporter
        {
            add
            {
                // Uses the same retry loop as mReader, applied to the Reporter field.
                ErrorReporter currentHandler = Reporter;
                ErrorReporter tmpEventHandler;
                do
                {
                    tmpEventHandler = currentHandler;
                    ErrorReporter newEventHandler = (ErrorReporter)Delegate.Combine(tmpEventHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref Reporter, newEventHandler, tmpEventHandler);
                }
                while ((object)currentHandler != (object)tmpEventHandler);
            }
            remove
            {
                ErrorReporter currentHandler = Reporter;
                ErrorReporter tmpEventHandler;
                do
                {
                    tmpEventHandler = currentHandler;
                    ErrorReporter newEventHandler = (ErrorReporter)Delegate.Remove(tmpEventHandler, value);
                    currentHandler = System.Threading.Interlocked.CompareExchange(ref Reporter, newEventHandler, tmpEventHandler);
                }
                while ((object)currentHandler != (object)tmpEventHandler);
            }
        }
    }
}
