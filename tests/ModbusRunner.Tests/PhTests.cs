/*
 * Runs the pH group of the window through its buffer calibrations, abort, restore and k/b paths
 * against the probe. Started gives the probe settings 4, 5 and 6, presses a start button, waits
 * for the first buffer prompt and types 25 into the temperature box. Capture sets a millivolt
 * reading on setting 5, waits until textBox9 shows it and presses the capture button. ReadSix
 * clears the six value boxes, reads them back and parses them, and Near compares each one within
 * 0.001.
 */
using System;
using System.Linq;
using Xunit;

namespace ModbusRunner.Tests
{
    /// <summary>Jobs 1-8: the pH group against the stand-in probe.</summary>
    public class PhTests
    {
        /// <summary>
        /// The six pH values in order, written by button70 and read by button42.
        /// </summary>
        static readonly string[] Six = { "textBox35", "textBox36", "textBox37", "textBox38", "textBox39", "textBox40" };

        static Bench Started(string button)
        {
            Bench bench = new Bench("4=7", "5=177", "6=25");
            bench.Press(button);
            Assert.Equal("pls put into  ph4.00  solution", bench.Wait("textBox8", "pls put into  ph4.00  solution"));
            bench.Type("textBox10", "25");
            return bench;
        }

        static void Capture(Bench bench, string button, string mv)
        {
            bench.Reading("5=" + mv);
            // Waiting for the shown value makes the press capture this reading and not the one
            // before it.
            bench.Wait("textBox9", t => t != "" && float.Parse(t) == float.Parse(mv));
            bench.Press(button);
        }

        static float[] ReadSix(Bench bench)
        {
            foreach (string box in Six) bench.Type(box, "");
            bench.Press("button42");
            // Waits on textBox40, the last of the six, then parses all six; an empty box would
            // make float.Parse throw.
            bench.Wait("textBox40", t => t != "");
            return Six.Select(box => float.Parse(bench.Box(box).Text)).ToArray();
        }

        static void Near(float[] expected, float[] actual)
        {
            for (int i = 0; i < expected.Length; i++)
                Assert.True(Math.Abs(expected[i] - actual[i]) < 1e-3, "value " + (i + 1) + ": " + actual[i]);
        }

        /// <summary>
        /// Three buffers, 4.00, 6.86 and 9.18, give two segments, and all six values are expected
        /// to differ from the restore defaults except the two zeros.
        /// </summary>
        [Fact]
        public void ThreePointCalibrationWritesBothSegments()
        {
            using (Bench bench = Started("button5"))
            {
                // a press with no temperature typed stores no point
                bench.Type("textBox10", "");
                bench.Press("button2");
                Assert.Equal("pls put into  ph4.00  solution", bench.Box("textBox8").Text);
                bench.Type("textBox10", "25");
                Capture(bench, "button2", "177");
                Assert.Equal("pls put into  ph6.86  solution", bench.Box("textBox8").Text);
                Capture(bench, "button2", "0");
                Capture(bench, "button2", "-128");
                Assert.Equal("Calibration succeed!", bench.Wait("textBox8", "Calibration succeed!"));
                // 4.00/177 mV, 6.86/0 mV, 9.18/-128 mV at 25 °C
                Near(new[] { 0f, -8.664336f, 2.728112f, 0f, -7.724138f, -3.987586f }, ReadSix(bench));
            }
        }

        [Fact]
        public void TwoPointCalibrationKeepsTheSkippedSegment()
        {
            using (Bench bench = Started("button4"))
            {
                Capture(bench, "button2", "177");
                Capture(bench, "button2", "0");
                // button3 skips the third buffer; the expected last two values, −6.56 and −1.04,
                // are the defaults that abort and restore write, so that segment is kept.
                bench.Press("button3");
                Assert.Equal("Calibration succeed!", bench.Wait("textBox8", "Calibration succeed!"));
                Near(new[] { 0f, -8.664336f, 2.728112f, 0f, -6.56f, -1.04f }, ReadSix(bench));
            }
        }

        [Fact]
        public void TwoPointCalibrationSkippingTheMiddleBufferIsRejected()
        {
            using (Bench bench = Started("button4"))
            {
                Capture(bench, "button2", "177");
                // Skipping right after the 4.00 buffer and then capturing the 9.18 reading is
                // expected to be refused, with button6 enabled again.
                bench.Press("button3");
                Capture(bench, "button2", "-128");
                Assert.Equal("Points not match.", bench.Box("textBox8").Text);
                Assert.True(((System.Windows.Forms.Button)bench.Find("button6")).Enabled);
            }
        }

        [Fact]
        public void AbortWritesTheOldValuesBack()
        {
            using (Bench bench = Started("button5"))
            {
                // Waits for the first reading so the abort comes after the start has finished
                // reading the old values.
                bench.Wait("textBox9", t => t != "");
                bench.Press("button41");
                Assert.Equal("Calibration Abort.", bench.Box("textBox8").Text);
                bench.Pump(1500);
                // These are the same six values that button6 restores in
                // WriteRestoreAndReadTheSixValues.
                Assert.Contains("PHCALPARA(21) write pH=6.86,-6.72,0.04,6.86,-6.56,-1.04", bench.Heard);
            }
        }

        [Fact]
        public void NoPhProbeEndsTheStart()
        {
            // Setting 5 is given but not setting 4, and the start is expected to fail with both
            // start buttons enabled and capture disabled.
            using (Bench bench = new Bench("5=177"))
            {
                bench.Press("button5");
                Assert.Equal("Probe is not exist.", bench.Wait("textBox8", "Probe is not exist."));
                Assert.True(((System.Windows.Forms.Button)bench.Find("button5")).Enabled);
                Assert.True(((System.Windows.Forms.Button)bench.Find("button6")).Enabled);
                Assert.False(((System.Windows.Forms.Button)bench.Find("button2")).Enabled);
            }
        }

        [Fact]
        public void WriteRestoreAndReadTheSixValues()
        {
            using (Bench bench = new Bench())
            {
                string[] values = { "7.1", "-6.5", "0.5", "7.2", "-6.4", "-1.5" };
                for (int i = 0; i < 6; i++) bench.Type(Six[i], values[i]);
                bench.Press("button70");
                Assert.Equal("Set/Restore succeed!", bench.Wait("textBox8", "Set/Restore succeed!"));
                Near(values.Select(float.Parse).ToArray(), ReadSix(bench));
                // Read values come back with six decimals, so 7.1 shows as 7.100000.
                Assert.Equal("7.100000", bench.Box("textBox35").Text);

                // The status is cleared so that the wait below needs a new message from button6.
                bench.Type("textBox8", "");
                bench.Press("button6");
                Assert.Equal("Set/Restore succeed!", bench.Wait("textBox8", "Set/Restore succeed!"));
                Near(new[] { 6.86f, -6.72f, 0.04f, 6.86f, -6.56f, -1.04f }, ReadSix(bench));
            }
        }

        [Fact]
        public void WriteAndReadThePhKb()
        {
            using (Bench bench = new Bench())
            {
                bench.Type("textBox61", "1.25");
                bench.Type("textBox62", "-0.5");
                bench.Press("button75");
                Assert.Equal(" Succeed!", bench.Wait("textBox8", " Succeed!"));
                bench.Type("textBox61", "");
                bench.Type("textBox62", "");
                bench.Press("button74");
                Assert.Equal("-0.500000", bench.Wait("textBox62", "-0.500000"));
                Assert.Equal("1.250000", bench.Box("textBox61").Text);
            }
        }

        [Fact]
        public void PhKbWithNoAnswerAsksForNewFirmware()
        {
            // The probe gets addr=2; with it, both the k/b write and the k/b read are expected to
            // end with the firmware message.
            using (Bench bench = new Bench("addr=2"))
            {
                bench.Type("textBox61", "1.25");
                bench.Type("textBox62", "-0.5");
                bench.Press("button75");
                Assert.Equal("Falied, pls update new firmware!", bench.Wait("textBox8", "Falied, pls update new firmware!"));
                // The status is cleared and the window pumped, so that the second wait can only
                // pass on the read's own message.
                bench.Type("textBox8", "");
                bench.Pump(500);
                bench.Press("button74");
                Assert.Equal("Falied, pls update new firmware!", bench.Wait("textBox8", "Falied, pls update new firmware!"));
            }
        }
    }
}
