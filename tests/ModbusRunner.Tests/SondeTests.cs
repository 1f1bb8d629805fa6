/*
 * Drives the clock, error, serial number, brush, probe power, voltage and log buttons through
 * Bench. Writes are checked against the decoded command lines in bench.Heard; reads are checked
 * against the text the replies put in the boxes.
 */
using System.Windows.Forms;
using Xunit;

namespace ModbusRunner.Tests
{
    /// <summary>Jobs 53-64: clock, error, serial number, brush, power, voltage and the log.</summary>
    public class SondeTests
    {
        [Fact]
        public void SetTimeThenReadItBack()
        {
            using (Bench bench = new Bench())
            {
                bench.Type("textBox32", "26.12.14 10:20:30");
                bench.Press("button39");
                bench.Pump(1000);
                // The typed fields 26,12,14,10,20,30 go out reversed as 30,20,10,14,12, then 00,
                // 26 and 00.
                Assert.Contains("SETTIME(12) write time=30-20-10-14-12-00-26-00", bench.Heard);
                bench.Type("textBox32", "");
                bench.Press("button38");
                // Read back, the time must come out in exactly the typed format.
                Assert.Equal("26.12.14 10:20:30", bench.Wait("textBox32", t => t != ""));
            }
        }

        [Fact]
        public void EmptyOrShortTimeBoxSendsNothing()
        {
            using (Bench bench = new Bench())
            {
                // An empty box and a date with no time are both refused; txtmessage, which logs
                // all traffic, must stay empty.
                bench.Press("button39");
                bench.Type("textBox32", "26.12.14");
                bench.Press("button39");
                bench.Pump(500);
                Assert.Equal("", bench.Box("txtmessage").Text);
            }
        }

        [Fact]
        public void ReadError()
        {
            using (Bench bench = new Bench("err=4"))
            {
                bench.Press("button40");
                // The exact text is compared, including the leading space and trailing tab; a
                // bench with no err key must show "No error".
                Assert.Equal(" Bad Voltage\t", bench.Wait("textBox33", t => t != ""));
            }
            using (Bench bench = new Bench())
            {
                bench.Press("button40");
                Assert.Equal("No error", bench.Wait("textBox33", t => t != ""));
            }
        }

        [Fact]
        public void WriteSerialNumber()
        {
            using (Bench bench = new Bench())
            {
                bench.Type("textBox1", "AB1234567890");
                bench.Press("button13");
                bench.Pump(1000);
                // Each serial character is sent as its ASCII byte: 'A' is 41, '1' is 31 and '0' is
                // 30.
                Assert.Contains("SETIDSN(10) write sn=41-42-31-32-33-34-35-36-37-38-39-30", bench.Heard);
            }
        }

        [Fact]
        public void SetReadAndStartTheBrush()
        {
            using (Bench bench = new Bench())
            {
                bench.Type("textBox7", "30");
                // 30 is written with button65, read back with button14 after the box is cleared,
                // then button66 starts the brush.
                bench.Press("button65");
                bench.Pump(1000);
                bench.Type("textBox7", "");
                bench.Press("button14");
                Assert.Equal("30", bench.Wait("textBox7", t => t != ""));
                bench.Press("button66");
                bench.Pump(1000);
                Assert.Contains("SEQUENTIALSTOP(28) write brush started", bench.Heard);
            }
        }

        [Fact]
        public void PowerTheChosenProbeOnAndOff()
        {
            using (Bench bench = new Bench())
            {
                ((ComboBox)bench.Find("comboBox1")).SelectedItem = "CT";
                bench.Press("button76");
                bench.Pump(1000);
                bench.Press("button58");
                bench.Pump(1000);
                Assert.Contains("SETACTIVE(2) write select=3 power=on", bench.Heard);
                Assert.Contains("SETACTIVE(2) write select=3 power=off", bench.Heard);
            }
        }

        [Fact]
        public void ReadVoltage()
        {
            // Key 0 sets the voltage the bench answers button57 with.
            using (Bench bench = new Bench("0=1.25"))
            {
                bench.Press("button57");
                Assert.Equal("1.250000", bench.Wait("textBox55", t => t != ""));
            }
        }

        [Fact]
        public void TrafficIsLoggedAndClearLogEmptiesIt()
        {
            using (Bench bench = new Bench("9=45.25"))
            {
                bench.Press("button15");
                string log = bench.Wait("txtmessage", t => t.Contains("GET: "));
                Assert.Contains("SEND: 01 03 18 01 09 ", log);
                // Each logged frame is spaced hex: 04 counts the data bytes, and 42 35 00 00 is
                // 45.25 as a big-endian IEEE 754 float.
                Assert.Contains("GET: 01 03 18 04 42 35 00 00 ", log);
                // button11 clears the log box.
                bench.Press("button11");
                Assert.Equal("", bench.Box("txtmessage").Text);
            }
        }
    }
}
