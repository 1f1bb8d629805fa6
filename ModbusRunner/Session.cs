/*
 * Connects one serial port to one Modbus stack for a single slave address and turns their traffic
 * into events for the owner. create opens the port at 9600 baud, 8N1, and wires four links.
 * Incoming bytes go to the stack's parser, and outgoing stack frames go to the port. Port errors
 * and stack timeouts go to the public handlers, and raw traffic in both directions is logged as
 * hex lines through rawdatareporter.
 */
using System.IO.Ports;

namespace ModbusRunner
{
    /// <summary>
    /// Base for all probe sessions. Each session owns one port and one stack; create must succeed
    /// before start, and destroy releases both.
    /// </summary>
    class Session
    {    
        public Session(byte slaveid)
        {
            stack = new ModbusStack(true);
            stack.Slaveaddr = slaveid;
        }

        protected MyPort port;
        protected ModbusStack stack;
        
        public bool create(string portname)
        {
            port = new MyPort(portname, 9600, 8, Parity.None, StopBits.One);
            port.Open();

            if (port.IsOpen())
            {
                port.mReader += new DataReader(read);
                stack.sender += new DataSender(send);
                port.mReporter += new ErrorReporter(errread);
                stack.outtimehandler += new OutTimeHandler(timeouthandler);
                return true;
            }
            else
            {
                // Nothing is wired on failure and the stack is left untouched, so create can be
                // tried again and destroy does nothing.
                port = null;
                return false;  
            }
        }

        public void destroy()
        {
            if (null != port)
            {
                if (null != stack)
                {
                    port.mReader -= new DataReader(read);
                    stack.sender -= new DataSender(send);
                    stack.outtimehandler -= new OutTimeHandler(timeouthandler);
                    // After this the stack is null, so the subclasses' start and stop methods
                    // would throw, and a destroyed session can't be started again.
                    stack = null;
                }
                port.Close();
                port = null;
            }
        }

        
        private void read(object sender, byte[] data, int data_len)
        {
            // The GET line is logged before the stack processes the bytes.
            readreporter(data, data_len);
            stack.FlowDataReader(sender, data, data_len);
        }

        private bool send(int length, byte[] buffer)
        {
            sendreporter(buffer, length);
            port.write(length,buffer);
            return true;
        }

        private void errread(object sender,string message)
        {
            if (null != rawdatareporter)
            {
                rawdatareporter(message);
            }
        }

        private void timeouthandler()
        {
            if (null != expirehandler)
            {
                expirehandler();
            }
        }

        //================= for raw data reporter ===================
        private void sendreporter(byte[] buffer, int length)
        {
            if (null != rawdatareporter)
            {
                string str = "SEND: ";
                for (int i = 0; i < length; i++)
                {
                    // Each byte is written as two uppercase hex digits and a space, and only the
                    // first length bytes are shown; for example, 0x01 and 0x03 give "SEND: 01 03
                    // ".
                    str += string.Format("{0:X2} ", buffer[i]);
                }
                rawdatareporter(str);
            }
        }
        private void readreporter(byte[] buffer, int length)
        {
            if (null != rawdatareporter)
            {
                string str = "GET: ";
                for (int i = 0; i < length; i++)
                {
                    str += string.Format("{0:X2} ", buffer[i]);
                }
                rawdatareporter(str);
            }
        }


        //=================== for data reporter ====================
        public OutTimeHandler expirehandler;
        public RawDataReport rawdatareporter;

    }
}
