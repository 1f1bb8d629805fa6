using Xunit;

namespace ModbusRunner.Tests
{
    /// <summary>Jobs 9-15: PT1000 and humidity.</summary>
    public class Pt1000Tests
    {
        [Fact]
        public void CalibrationOffsetsTheTableResistance()
        {
            using (Bench bench = new Bench("8=1100"))
            {
                bench.Press("button8");
                Assert.Equal("Next", ((System.Windows.Forms.Button)bench.Find("button8")).Text);
                bench.Pump(1500);
                bench.Type("textBox13", "25");
                bench.Press("button8");
                Assert.Equal("Calibration succeed!", bench.Wait("textBox12", "Calibration succeed!"));
                // 25 °C lies between 1077.935 (20 °C) and 1116.729 (30 °C): 1097.332; 1100 - 1097.332
                bench.Press("button43");
                Assert.Equal(2.668, float.Parse(bench.Wait("textBox42", t => t != "")), 3);
                Assert.Equal("1.000000", bench.Box("textBox41").Text);
                Assert.Equal("Start", ((System.Windows.Forms.Button)bench.Find("button8")).Text);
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
                bench.Type("textBox41", "1.02");
                bench.Type("textBox42", "-3.5");
                bench.Press("button44");
                Assert.Equal("Succeed!", bench.Wait("textBox12", "Succeed!"));
                bench.Type("textBox41", "");
                bench.Press("button43");
                Assert.Equal("1.020000", bench.Wait("textBox41", t => t != ""));
                Assert.Equal("-3.500000", bench.Box("textBox42").Text);

                bench.Type("textBox12", "");
                bench.Press("button10");
                Assert.Equal("Succeed!", bench.Wait("textBox12", "Succeed!"));
                Assert.Contains("PTCALPARA(22) write k=1 b=0", bench.Heard);
            }
        }
    }
}
