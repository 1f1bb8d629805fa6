// STAND-IN, not a real probe: a console program that plays the probe at the other end of the line.
//   ProbeStandIn.exe LINE [addr=N] [err=N] [channel=value ...]
// A line "channel=value" on its standard input changes that reading while it runs.
// LINE is one end of a socat pty pair (stubs/run-probe starts both). Request frames are split and
// CRC-checked with the program's own Modbus.ModbusStruct; only frames for this address are answered.
// Device state is plain (see ../../../shared/DESIGN.md, "Stand-ins"): writes change it, reads return it,
// objects it does not know get no answer. One line per answered request goes to stdout; notes to stderr.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using Modbus;
using ModbusRunner;

namespace ProbeStandIn
{
    class Program
    {
        const byte READ = 0x03;
        const byte WRITE = 0x10;
        static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

        // ---- device state ----
        static byte address = 1;
        static byte error = 0;
        static readonly Dictionary<int, float> readings = new Dictionary<int, float>();
        // probe number (the k/b select) -> channel whose reading says the probe is there
        static readonly Dictionary<int, int> probeChannel = new Dictionary<int, int>
            { { 1, 1 }, { 2, 2 }, { 3, 3 }, { 4, 4 }, { 5, 11 }, { 6, 12 }, { 7, 13 } };
        static readonly Dictionary<int, float[]> kb = new Dictionary<int, float[]>();
        static readonly float[] ph = { 6.86f, -6.72f, 0.04f, 6.86f, -6.56f, -1.04f };
        static float ptK = 1, ptB = 0;
        static int brushTime = 0;
        static byte[] time = new byte[8];
        static byte[] sn = new byte[12];
        static readonly Dictionary<int, bool> power = new Dictionary<int, bool>();

        static Stream line;   // replies are written here
        static Stream input;  // requests are read here (a second handle on the same pty)

        static int Main(string[] args)
        {
            if (args.Length < 1)
            {
                Console.Error.WriteLine("usage: ProbeStandIn.exe LINE [addr=N] [err=N] [channel=value ...]");
                return 2;
            }
            foreach (string arg in args.Skip(1))
            {
                if (!Set(arg))
                {
                    Console.Error.WriteLine("bad argument: " + arg);
                    return 2;
                }
            }
            // a line "channel=value" on standard input changes a reading while the probe runs
            new System.Threading.Thread(() =>
            {
                string setting;
                while ((setting = Console.In.ReadLine()) != null)
                    lock (readings) Set(setting);
            }) { IsBackground = true }.Start();

            try
            {
                line = new FileStream(args[0], FileMode.Open, FileAccess.Write, FileShare.ReadWrite, 1);
                input = new FileStream(args[0], FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("cannot open " + args[0] + ": " + e.Message);
                return 1;
            }
            Console.Error.WriteLine("probe stand-in on " + args[0] + ", address " + address + ", error " + error
                + ", readings: " + string.Join(" ", readings.Select(r => r.Key + "=" + F(r.Value))));

            byte[] pending = new byte[1024];
            int count = 0;
            byte[] chunk = new byte[256];
            Stopwatch sinceLast = Stopwatch.StartNew();
            while (true)
            {
                int n;
                try { n = input.Read(chunk, 0, chunk.Length); }
                catch (IOException e)
                {
                    Console.Error.WriteLine("line closed: " + e.Message);
                    return 0;
                }
                if (n <= 0) continue;
                // A master sends a frame in one go: bytes left over from before a pause are a broken frame.
                if (count > 0 && sinceLast.ElapsedMilliseconds > 300)
                {
                    Console.Error.WriteLine("dropped " + count + " stale bytes");
                    count = 0;
                }
                sinceLast.Restart();
                if (count + n > pending.Length) count = 0;
                Array.Copy(chunk, 0, pending, count, n);
                count += n;

                while (count >= 4)
                {
                    int len = ModbusStruct.getMasterPackageLen(pending, count);
                    if (len > count) break;
                    byte[] command = new byte[3];
                    byte[] data = new byte[256];
                    int bad = ModbusStruct.MasterPackageCommandDown(len, pending, command, data);
                    byte to = pending[0];
                    Array.Copy(pending, len, pending, 0, count - len);
                    count -= len;
                    if (bad != 0) Console.Error.WriteLine("dropped a frame with a bad CRC");
                    else if (to == address) Handle(command[0], command[1], command[2], data);
                }
            }
        }

        static bool Set(string setting)
        {
            string[] kv = setting.Split(new[] { '=' }, 2);
            int ch;
            float value;
            if (kv.Length == 2 && kv[0] == "addr" && byte.TryParse(kv[1], NumberStyles.Integer, Inv, out address)) { }
            else if (kv.Length == 2 && kv[0] == "err" && byte.TryParse(kv[1], NumberStyles.Integer, Inv, out error)) { }
            else if (kv.Length == 2 && int.TryParse(kv[0], NumberStyles.Integer, Inv, out ch)
                     && float.TryParse(kv[1], NumberStyles.Float, Inv, out value))
                readings[ch] = value;
            else return false;
            return true;
        }

        static void Handle(byte fn, byte obj, int n, byte[] data)
        {
            lock (readings) HandleLocked(fn, obj, n, data);
        }

        static void HandleLocked(byte fn, byte obj, int n, byte[] data)
        {
            string name = Enum.IsDefined(typeof(ModbusFunctions), (int)obj)
                ? ((ModbusFunctions)obj).ToString() + "(" + obj + ")" : "object " + obj;
            int select = n > 0 ? data[0] : 0;
            byte[] buffer = new byte[300];
            byte[] command = new byte[3];
            byte[] reply = null;
            string said = null;

            if (fn == READ)
            {
                switch ((ModbusFunctions)obj)
                {
                    case ModbusFunctions.ONLINEDATA:
                    case ModbusFunctions.BINARYONLINE:
                        if (readings.ContainsKey(select))
                        {
                            reply = Frame(READ, obj, ModbusStruct.Floats(readings[select]));
                            said = "select=" + select + " value=" + F(readings[select]);
                        }
                        else said = null; // no reading on this channel: no answer
                        break;
                    case ModbusFunctions.PROBESTT:
                        {
                            int ch;
                            byte status = (byte)(probeChannel.TryGetValue(select, out ch) && readings.ContainsKey(ch) ? 1 : 0);
                            reply = Frame(READ, obj, new[] { status });
                            said = "select=" + select + " status=" + status;
                        }
                        break;
                    case ModbusFunctions.DOCALPARA:
                        reply = Frame(READ, obj, Join(ModbusStruct.Floats(K(select), B(select)), new byte[8]));
                        said = "select=" + select + " k=" + F(K(select)) + " b=" + F(B(select));
                        break;
                    case ModbusFunctions.DOUSERCALPARA:
                        if (select == 4)
                        {
                            reply = Frame(READ, obj, ModbusStruct.Floats(ph));
                            said = "select=4 pH=" + string.Join(",", ph.Select(F));
                        }
                        else goto case ModbusFunctions.DOCALPARA;
                        break;
                    case ModbusFunctions.PHCALPARA:
                        reply = Frame(READ, obj, ModbusStruct.Floats(ph));
                        said = "pH=" + string.Join(",", ph.Select(F));
                        break;
                    case ModbusFunctions.PTCALPARA:
                        reply = Frame(READ, obj, ModbusStruct.Floats(ptK, ptB));
                        said = "k=" + F(ptK) + " b=" + F(ptB);
                        break;
                    case ModbusFunctions.WIPPER:
                        reply = Frame(READ, obj, Int(brushTime));
                        said = "time=" + brushTime;
                        break;
                    case ModbusFunctions.GETERR:
                        reply = Frame(READ, obj, new[] { error });
                        said = "error=" + error;
                        break;
                    case ModbusFunctions.GETTIME:
                        reply = Frame(READ, obj, time);
                        said = "time=" + Hex(time);
                        break;
                    case ModbusFunctions.GETIDSN:
                        reply = Cut(buffer, ModbusStruct.PackageGetIDSNResponse(buffer, command, address, sn, address));
                        said = "id=" + address + " sn=" + Hex(sn);
                        break;
                }
            }
            else if (fn == WRITE)
            {
                switch ((ModbusFunctions)obj)
                {
                    case ModbusFunctions.DOCALPARA:
                        if (n < 9) break;
                        select = data[8];
                        kb[select] = new[] { ModbusStruct.GetDataUserCoL0(data), ModbusStruct.GetDataUserCoL1(data) };
                        reply = Ack(obj);
                        said = "select=" + select + " k=" + F(K(select)) + " b=" + F(B(select));
                        break;
                    case ModbusFunctions.PHCALPARA:
                        if (n < 24) break;
                        ph[0] = ModbusStruct.GetDataCaliCoL0(data);
                        ph[1] = ModbusStruct.GetDataCaliCoL1(data);
                        ph[2] = ModbusStruct.GetDataCaliCoL2(data);
                        ph[3] = ModbusStruct.GetDataCaliCoL3(data);
                        ph[4] = ModbusStruct.GetDataCaliCoL4(data);
                        ph[5] = ModbusStruct.GetDataCaliCoL5(data);
                        reply = Ack(obj);
                        said = "pH=" + string.Join(",", ph.Select(F));
                        break;
                    case ModbusFunctions.PTCALPARA:
                        if (n < 4) break;
                        ptK = ModbusStruct.GetDataUserCoL0(data);
                        if (n >= 8) ptB = ModbusStruct.GetDataUserCoL1(data); // one float (setpHtempcal) sets k only
                        reply = Ack(obj);
                        said = "k=" + F(ptK) + " b=" + F(ptB);
                        break;
                    case ModbusFunctions.WIPPER:
                        if (n < 4) break;
                        brushTime = ModbusStruct.Getwipper(data);
                        reply = Ack(obj);
                        said = "time=" + brushTime;
                        break;
                    case ModbusFunctions.SETTIME:
                        if (n < 8) break;
                        time = data.Take(8).ToArray();
                        reply = Ack(obj);
                        said = "time=" + Hex(time);
                        break;
                    case ModbusFunctions.SETIDSN:
                        if (n < 12) break;
                        sn = data.Take(12).ToArray();
                        reply = Ack(obj);
                        said = "sn=" + Hex(sn);
                        break;
                    case ModbusFunctions.SETACTIVE:
                        // the same frame as the program's own SETACTIVE request with no data
                        reply = Cut(buffer, ModbusStruct.PackageSetCondActive(buffer, command, address));
                        if (n >= 2)
                        {
                            power[select] = data[1] != 0;
                            said = "select=" + select + " power=" + (data[1] != 0 ? "on" : "off");
                        }
                        else said = n == 1 ? "select=" + select : "(no data)";
                        break;
                    case ModbusFunctions.SEQUENTIALSTOP:
                        // the same frame as the program's own brush request
                        reply = Cut(buffer, ModbusStruct.PackageSetBruActive(buffer, command, address));
                        said = "brush started";
                        break;
                }
            }

            if (reply == null)
            {
                Console.Error.WriteLine("no answer: fn=" + fn + " " + name + " n=" + n + (n > 0 ? " select=" + select : ""));
                return;
            }
            line.Write(reply, 0, reply.Length);
            line.Flush();
            Console.WriteLine(name + " " + (fn == READ ? "read" : "write") + " " + said);
            Console.Out.Flush();
        }

        // ---- frames the project's ModbusStruct has no builder for ----
        static byte[] Frame(byte fn, byte obj, byte[] data)
        {
            byte[] buffer = new byte[data.Length + 6];
            ModbusStruct.Package(buffer, new byte[3], fn, obj, data, address);
            return buffer;
        }

        static byte[] Ack(byte obj) { return Frame(WRITE, obj, new byte[0]); }

        static byte[] Cut(byte[] buffer, int len) { return buffer.Take(len).ToArray(); }

        // ---- an int, most significant byte first ----
        static byte[] Int(int v)
        {
            return new[] { (byte)(v >> 24), (byte)(v >> 16), (byte)(v >> 8), (byte)v };
        }

        static byte[] Join(byte[] a, byte[] b) { return a.Concat(b).ToArray(); }

        static float K(int select) { float[] v; return kb.TryGetValue(select, out v) ? v[0] : 1f; }
        static float B(int select) { float[] v; return kb.TryGetValue(select, out v) ? v[1] : 0f; }

        static string F(float v) { return v.ToString("R", Inv); }
        static string Hex(byte[] b) { return BitConverter.ToString(b); }
    }
}
