// STAND-IN, not the framework class: System.IO.Ports.SerialPort for Mono on Linux/macOS.
// Mono's SerialPort never raises DataReceived and cannot open a pseudo-terminal, so ModbusRunner
// compiles this file instead (only when the OS is not Windows, see ModbusRunner.csproj).
// It has only the members MyPort uses. Open() opens PortName as a file (a pty made by
// `socat ... pty,raw,echo=0,link=...`, or a device file; line settings are not applied), once for
// writing and once for the background reader, which polls the line (libc poll), buffers the bytes
// and raises DataReceived on its own thread. Types declared here win over System.dll's
// (warning CS0436); Parity, StopBits and SerialData stay the framework's.
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Threading;

namespace System.IO.Ports
{
    internal delegate void SerialDataReceivedEventHandler(object sender, SerialDataReceivedEventArgs e);

    internal class SerialDataReceivedEventArgs : EventArgs
    {
        public SerialDataReceivedEventArgs(SerialData eventType) { EventType = eventType; }
        public SerialData EventType { get; private set; }
    }

    internal class SerialPort
    {
        // Lines this process holds open: a second Open() of one of them is refused as the real port does.
        private static readonly HashSet<string> openLines = new HashSet<string>();

        private readonly object sync = new object();
        private readonly List<byte> received = new List<byte>();
        private string portName = "COM1";
        private string openLine;
        private FileStream stream;      // written by Write()
        private FileStream input;       // read by the reader thread only (a FileStream is not thread-safe)
        private Thread reader;
        private volatile bool stopping;

        public SerialPort()
        {
            BaudRate = 9600;
            DataBits = 8;
            Parity = Parity.None;
            StopBits = StopBits.One;
        }

        public event SerialDataReceivedEventHandler DataReceived;

        public string PortName
        {
            get { return portName; }
            set
            {
                if (string.IsNullOrEmpty(value)) throw new ArgumentException("The PortName cannot be empty.", "PortName");
                if (IsOpen) throw new InvalidOperationException("The PortName cannot be set while the port is open.");
                portName = value;
            }
        }
        public int BaudRate { get; set; }
        public int DataBits { get; set; }
        public Parity Parity { get; set; }
        public StopBits StopBits { get; set; }

        public bool IsOpen { get { return stream != null; } }

        public int BytesToRead
        {
            get
            {
                EnsureOpen();
                lock (sync) return received.Count;
            }
        }

        public void Open()
        {
            if (IsOpen) throw new InvalidOperationException("The port is already open.");
            string line = Path.GetFullPath(portName);
            lock (openLines)
            {
                if (openLines.Contains(line))
                    throw new UnauthorizedAccessException("Access to the port '" + portName + "' is denied.");
                // FileNotFoundException / DirectoryNotFoundException / IOException come from here.
                FileStream fs = new FileStream(line, FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                try { input = new FileStream(line, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1); }
                catch { fs.Dispose(); throw; }
                // A closed port receives nothing: drop what the line got while no one had it open.
                try { tcflush((int)input.SafeFileHandle.DangerousGetHandle(), 0 /* TCIFLUSH */); }
                catch (Exception) { }   // not a terminal, or no libc: nothing to drop
                openLines.Add(line);
                openLine = line;
                lock (sync) received.Clear();
                stopping = false;
                stream = fs;
            }
            reader = new Thread(ReadLoop);
            reader.IsBackground = true;
            reader.Name = "SerialPort stand-in reader " + portName;
            reader.Start(input);
        }

        public void Close()
        {
            FileStream fs = stream;
            if (fs == null) return;
            stopping = true;
            lock (sync) Monitor.PulseAll(sync);
            // The reader waits at most PollMs before it sees the flag; it must be gone before the fd
            // closes, or a reopened line would lose bytes to it.
            if (reader != null && reader != Thread.CurrentThread)
                reader.Join(2000);
            reader = null;
            stream = null;
            // A line that has gone away (socat ended) cannot flush; closing it still succeeds.
            try { fs.Dispose(); } catch (IOException) { }
            try { input.Dispose(); } catch (IOException) { }
            input = null;
            lock (openLines) openLines.Remove(openLine);
        }

        public void Write(byte[] buffer, int offset, int count)
        {
            EnsureOpen();
            FileStream fs = stream;
            fs.Write(buffer, offset, count);
            fs.Flush();
        }

        // Waits for at least one byte (no ReadTimeout here), then returns what is buffered, up to count.
        public int Read(byte[] buffer, int offset, int count)
        {
            if (buffer == null) throw new ArgumentNullException("buffer");
            if (offset < 0 || count < 0 || buffer.Length - offset < count)
                throw new ArgumentException("offset and count do not fit the buffer.");
            EnsureOpen();
            lock (sync)
            {
                while (received.Count == 0)
                {
                    if (stopping) throw new InvalidOperationException("The port is closed.");
                    Monitor.Wait(sync);
                }
                int n = Math.Min(count, received.Count);
                received.CopyTo(0, buffer, offset, n);
                received.RemoveRange(0, n);
                return n;
            }
        }

        private void EnsureOpen()
        {
            if (!IsOpen) throw new InvalidOperationException("The port is closed.");
        }

        private const int PollMs = 100;

        [StructLayout(LayoutKind.Sequential)]
        private struct PollFd { public int fd; public short events; public short revents; }

        [DllImport("libc", SetLastError = true)]
        private static extern int poll([In, Out] PollFd[] fds, uint nfds, int timeout);

        [DllImport("libc")]
        private static extern int tcflush(int fd, int queue);

        private void ReadLoop(object state)
        {
            FileStream fs = (FileStream)state;
            byte[] chunk = new byte[256];
            PollFd[] fds = new PollFd[1];
            try
            {
                // Under Mono the handle of a FileStream is its file descriptor.
                fds[0].fd = (int)fs.SafeFileHandle.DangerousGetHandle();
                while (!stopping)
                {
                    // poll first, so Close() never has to wait for a Read blocked on a silent line.
                    fds[0].events = 1; // POLLIN
                    fds[0].revents = 0;
                    int ready = poll(fds, 1, PollMs);
                    if (stopping) break;
                    if (ready == 0) continue;
                    if (ready < 0)
                    {
                        if (Marshal.GetLastWin32Error() == 4) continue; // EINTR
                        break;
                    }
                    if ((fds[0].revents & 1) == 0)
                    {
                        // POLLHUP without data: the other end of the pty is not open (yet); wait.
                        Thread.Sleep(PollMs);
                        continue;
                    }
                    int n = fs.Read(chunk, 0, chunk.Length);
                    if (n <= 0 || stopping) continue;
                    lock (sync)
                    {
                        for (int i = 0; i < n; i++) received.Add(chunk[i]);
                        Monitor.PulseAll(sync);
                    }
                    SerialDataReceivedEventHandler handler = DataReceived;
                    if (handler != null)
                        handler(this, new SerialDataReceivedEventArgs(SerialData.Chars));
                }
            }
            catch (IOException) { }            // line gone (e.g. socat ended): the reader just stops
            catch (ObjectDisposedException) { }
        }
    }
}
