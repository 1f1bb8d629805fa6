/*
 * Drives the form through Bench to test PT1000 calibration, the resistance, temperature and
 * humidity reads, and the k/b write, read and restore buttons. Reads are checked in the text boxes
 * they fill, and writes in the command lines Bench records in Heard. Bench arguments such as
 * "8=1100" set the values it answers with; here 8 is the resistance, 7 the temperature and 9 the
 * humidity.
 */
using Xunit;

namespace ModbusRunner.Tests
{
    /// <summary>Jobs 9-15: PT1000 and humidity.</summary>
    public class Pt1000Tests
    {
        /// <summary>Start, the typed temperature, Next; then the b read back.</summary>
        static float CalibrateAt(Bench bench, string celsius)
        {
            // The first press starts calibration and relabels button8 to Next; Pump gives the form
            // time before the temperature is typed.
            bench.Press("button8");
            Assert.Equal("Next", ((System.Windows.Forms.Button)bench.Find("button8")).Text);
            bench.Pump(1500);
            bench.Type("textBox13", celsius);
            // textBox12 is cleared so the Wait below can only match the new success message.
            bench.Type("textBox12", "");
            bench.Press("button8");
            Assert.Equal("Calibration succeed!", bench.Wait("textBox12", "Calibration succeed!"));
            // textBox42 is cleared so the Wait returns b as freshly read by button43, not a stale
            // value.
            bench.Type("textBox42", "");
            bench.Press("button43");
            return float.Parse(bench.Wait("textBox42", t => t != ""));
        }

        [Fact]
        public void CalibrationOffsetsTheTableResistance()
        {
            using (Bench bench = new Bench("8=1100"))
            {
                // 25 °C lies between 1077.935 (20 °C) and 1116.729 (30 °C): 1097.332; 1100 - 1097.332
                Assert.Equal(2.668, CalibrateAt(bench, "25"), 3);
                // Calibration moves only b; k still reads as 1.
                Assert.Equal("1.000000", bench.Box("textBox41").Text);
                // Next turns back into Start, so the second calibration can begin the same way.
                Assert.Equal("Start", ((System.Windows.Forms.Button)bench.Find("button8")).Text);
                // above the table's 80 °C the last segment goes on: 1270.751 + 15 * 3.8217 = 1328.077
                Assert.Equal(-228.077, CalibrateAt(bench, "85"), 2);
            }
        }

        [Fact]
        public void ReadResistanceTemperatureAndHumidity()
        {
            using (Bench bench = new Bench("8=1077.9", "7=21.5", "9=45.25"))
            {
                bench.Press("button7");
                Assert.Equal(1077.9, float.Parse(bench.Wait("textBox14", t => t != "")), 3);
                bench.Press("button9");
                Assert.Equal("21.500000", bench.Wait("textBox11", t => t != ""));
                bench.Press("button15");
                Assert.Equal("45.250000", bench.Wait("textBox16", t => t != ""));
            }
        }

        [Fact]
        public void WriteReadAndRestoreKb()
        {
            using (Bench bench = new Bench())
            {
                // a k that is no number is refused before the line is opened, so the next write gets it
                bench.Type("textBox41", "x");
                // Press lets the handler's exception escape, so the parse failure shows up here.
                Assert.Throws<System.FormatException>(() => bench.Press("button44"));
                bench.Type("textBox41", "1.02");
                bench.Type("textBox42", "-3.5");
                bench.Press("button44");
                Assert.Equal("Succeed!", bench.Wait("textBox12", "Succeed!"));
                // Clearing k lets the Wait detect the value read back by button43.
                bench.Type("textBox41", "");
                bench.Press("button43");
                Assert.Equal("1.020000", bench.Wait("textBox41", t => t != ""));
                // b is filled together with k, so no separate wait is needed.
                Assert.Equal("-3.500000", bench.Box("textBox42").Text);

                bench.Type("textBox12", "");
                // button10 restores the defaults: Heard must show k=1 and b=0 written with
                // PTCALPARA.
                bench.Press("button10");
                Assert.Equal("Succeed!", bench.Wait("textBox12", "Succeed!"));
                Assert.Contains("PTCALPARA(22) write k=1 b=0", bench.Heard);
            }
        }
    }
}
