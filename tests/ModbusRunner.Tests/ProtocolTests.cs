/*
 * Tests the Modbus framing helpers and ModbusStack dispatch with no serial line. A frame built by
 * a packer is parsed back, and flipping one bit must make the parse fail. A reply fed in two
 * pieces must reach its handler exactly once. A request nobody answers must raise the timeout. Two
 * stacks wired through each other's sender delegates must finish a full request and reply. The
 * stacks are driven only through FlowDataReader, the sender delegate and the handler events.
 */
using System;
using System.Threading;
using Modbus;
using Xunit;

namespace ModbusRunner.Tests
{
    public class ProtocolTests
    {
        [Fact]
        public void FrameParsesBackAndACorruptByteFails()
        {
            byte[] frame = new byte[64], command = new byte[3], data = new byte[64];
            int len = ModbusStruct.PackageSetUsercal(frame, command, 1.5f, -0.25f, 3, 1);
            // The whole frame length is expected to be the byte count held at frame[3] plus six.
            // With only three bytes in hand, the result must still exceed three, so a reader knows
            // to wait for more.
            Assert.Equal(frame[3] + 6, ModbusStruct.getSlavePackageLen(frame, len));
            Assert.True(ModbusStruct.getSlavePackageLen(frame, 3) > 3);

            byte[] parsed = new byte[3];
            Assert.Equal(0, ModbusStruct.SlavePackageCommandDown(len, frame, parsed, data));
            Assert.Equal(new byte[] { 0x10, (byte)ModbusFunctions.DOCALPARA, 9 }, parsed);
            Assert.Equal(1.5f, ModbusStruct.GetDataUserCoL0(data));
            Assert.Equal(-0.25f, ModbusStruct.GetDataUserCoL1(data));
            // After the two floats, the integer argument 3 is expected at data[8].
            Assert.Equal(3, data[8]);

            // Flipping one bit in a byte inside the frame must make SlavePackageCommandDown return
            // nonzero instead of 0.
            frame[5] ^= 0x40;
            Assert.NotEqual(0, ModbusStruct.SlavePackageCommandDown(len, frame, parsed, data));
        }

        [Fact]
        public void ReplyInTwoChunksIsDispatchedOnceToItsHandler()
        {
            ModbusStack master = new ModbusStack(true);
            int calls = 0;
            string got = null;
            master.responsehandler.gethwswhandler += (a, b, c, d) => { calls++; got = a + "." + b + "." + c + "." + d; };
            // The wiper handler adds 100, so a reply sent to the wrong handler would push calls
            // away from 1.
            master.responsehandler.getwipperhandler += t => calls += 100;

            byte[] frame = new byte[64];
            int len = ModbusStruct.PackageGetHWSWResponse(frame, new byte[3], 2, 10, 3, 4, 1);
            byte[] rest = new byte[len - 3];
            Array.Copy(frame, 3, rest, 0, rest.Length);
            // Three bytes alone must dispatch nothing; the stack has to keep them until the rest
            // arrives.
            master.FlowDataReader(null, frame, 3);
            Assert.Equal(0, calls);
            master.FlowDataReader(null, rest, rest.Length);

            Assert.Equal(1, calls);
            Assert.Equal("2.10.3.4", got);
        }

        [Fact]
        public void NoReplyRaisesTheTimeout()
        {
            ModbusStack master = new ModbusStack(true);
            ManualResetEvent expired = new ManualResetEvent(false);
            // The sender reports success but no reply ever comes, so only the timeout can end the
            // request.
            master.sender += (n, buffer) => true;
            master.outtimehandler += () => expired.Set();
            master.gethwsw();
            // The stack's own timeout must fire within three seconds.
            Assert.True(expired.WaitOne(3000));
        }

        [Fact]
        public void SlaveStackAnswersAMasterBackToBack()
        {
            ModbusStack master = new ModbusStack(true), slave = new ModbusStack(false);
            // Each sender hands the peer a copy of the first n bytes, so reuse of the sender's
            // buffer cannot alter what the peer reads.
            master.sender += (n, buffer) => { slave.FlowDataReader(master, Copy(buffer, n), n); return true; };
            slave.sender += (n, buffer) => { master.FlowDataReader(slave, Copy(buffer, n), n); return true; };
            byte[] sn = System.Text.Encoding.ASCII.GetBytes("SN2026121400");
            // The slave answers from inside its request handlers, and its sender feeds the reply
            // straight back to the master.
            slave.requesthandler.getrevisionhandler += () => slave.gethwswresponse(1, 2, 3, 4);
            slave.requesthandler.getidsnhandler += () => slave.getidsnresponse(7, sn);

            string revision = null;
            byte[] serial = null;
            master.responsehandler.gethwswhandler += (a, b, c, d) => revision = a + "." + b + "." + c + "." + d;
            master.responsehandler.getsondeidsnhandler += s => serial = s;
            master.gethwsw();
            master.getidsn();

            // Nothing is awaited, so the whole round trip must finish before gethwsw and getidsn
            // return.
            Assert.Equal("1.2.3.4", revision);
            Assert.Equal(sn, serial);
        }

        static byte[] Copy(byte[] buffer, int n)
        {
            byte[] copy = new byte[n];
            Array.Copy(buffer, copy, n);
            return copy;
        }
    }
}
