/*
 * Runs each sensor group of the window through its calibration and k/b paths against the probe,
 * with a new Bench for every test. A Group holds the control names of one group and its select and
 * channel numbers, and All and Calibrated feed the theories one Group at a time. Started builds a
 * bench with the group's probe present and its reading set, presses a start button and waits until
 * the live box shows the reading. Capture sets a reading, types the standard and presses capture,
 * and HoldsKb clears k and b, reads them back and compares them. Expected k and b follow from the
 * standards over the readings.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Xunit;

namespace ModbusRunner.Tests
{
    /// <summary>Jobs 16-52: the DO, turbidity, conductivity, ORP, CHL and oil groups share their paths.</summary>
    public class GroupTests
    {
        /// <summary>
        /// Standard stays null for DO and CT, which have no standard box, so Capture types nothing
        /// for them.
        /// </summary>
        public class Group
        {
            public string Name, One, Two, Capture, Abort, Restore, Read, K, B, Write, Live, Standard, Status;
            public int Select, Channel;
            /// <summary>What the standard box must hold for a standard of 10 (CHL scales it by 800 at 0 °C).</summary>
            public string Ten = "10";
            /// <summary>
            /// Names the case in theory output.
            /// </summary>
            public override string ToString() { return Name; }
        }

        static readonly Group DO = new Group { Name = "DO", One = "button18", Two = "button19", Capture = "button16", Abort = "button17", Restore = "button21", Read = "button35", K = "textBox26", B = "textBox27", Write = "button67", Live = "textBox17", Status = "textBox18", Select = 1, Channel = 10 };
        static readonly Group TUR = new Group { Name = "TUR", One = "button22", Two = "button23", Capture = "button25", Abort = "button26", Restore = "button27", Read = "button36", K = "textBox28", B = "textBox29", Write = "button68", Live = "textBox22", Standard = "textBox23", Status = "textBox21", Select = 2, Channel = 2 };
        static readonly Group CT = new Group { Name = "CT", One = "button28", Two = "button29", Capture = "button30", Abort = "button32", Restore = "button33", Read = "button37", K = "textBox30", B = "textBox31", Write = "button69", Live = "textBox25", Status = "textBox24", Select = 3, Channel = 3 };
        static readonly Group ORP = new Group { Name = "ORP", One = "button45", Two = "button46", Capture = "button47", Abort = "button48", Restore = "button49", Read = "button50", K = "textBox47", B = "textBox48", Write = "button71", Live = "textBox46", Standard = "textBox49", Status = "textBox45", Select = 5, Channel = 11 };
        static readonly Group CHL = new Group { Name = "CHL", One = "button51", Two = "button52", Capture = "button54", Abort = "button55", Restore = "button56", Read = "button53", K = "textBox50", B = "textBox51", Write = "button72", Live = "textBox54", Standard = "textBox53", Status = "textBox52", Select = 6, Channel = 12, Ten = "0.0125" };
        static readonly Group Oil = new Group { Name = "oil", One = "button59", Two = "button60", Capture = "button61", Abort = "button62", Restore = "button63", Read = "button64", K = "textBox59", B = "textBox60", Write = "button73", Live = "textBox58", Standard = "textBox57", Status = "textBox56", Select = 7, Channel = 13 };

        public static IEnumerable<object[]> All()
        {
            foreach (Group g in new[] { DO, TUR, CT, ORP, CHL, Oil }) yield return new object[] { g };
        }

        /// <summary>
        /// CT is left out because its calibration also needs presses of button31; the conductivity
        /// facts below cover it.
        /// </summary>
        public static IEnumerable<object[]> Calibrated()
        {
            foreach (Group g in new[] { DO, TUR, ORP, CHL, Oil }) yield return new object[] { g };
        }

        /// <summary>
        /// Gives the number passed to the bench as N=1: ORP's select 5 gives 11, CHL's 6 gives 12
        /// and oil's 7 gives 13, while DO, TUR and CT keep 1, 2 and 3.
        /// </summary>
        static int Probe(Group g)
        {
            return g.Select == 5 ? 11 : g.Select == 6 ? 12 : g.Select == 7 ? 13 : g.Select;
        }

        static Bench Started(Group g, string start, string reading)
        {
            // Both arguments are in the channel=value form that Reading also sends; a bench with
            // no arguments is expected to end the start with "Probe is not exist.".
            Bench bench = new Bench(Probe(g) + "=1", g.Channel + "=" + reading);
            bench.Press(start);
            Live(bench, g, reading);
            return bench;
        }

        static void Live(Bench bench, Group g, string reading)
        {
            bench.Reading(g.Channel + "=" + reading);
            // Waits until the live box shows the same float, so a later capture uses this reading;
            // an empty box is skipped before it is parsed.
            Assert.Equal(float.Parse(reading), float.Parse(bench.Wait(g.Live, t => t != "" && float.Parse(t) == float.Parse(reading))));
        }

        static void Capture(Bench bench, Group g, string reading, string standard)
        {
            Live(bench, g, reading);
            if (g.Standard != null) bench.Type(g.Standard, standard);
            bench.Press(g.Capture);
        }

        /// <summary>
        /// Both boxes are cleared first so that only the read can fill them; K is compared without
        /// further waiting once B shows its value.
        /// </summary>
        static void HoldsKb(Bench bench, Group g, string k, string b)
        {
            bench.Type(g.K, "");
            bench.Type(g.B, "");
            bench.Press(g.Read);
            Assert.Equal(b, bench.Wait(g.B, b));
            Assert.Equal(k, bench.Box(g.K).Text);
        }

        /// <summary>
        /// Standard 10 at a reading of 8 gives k = 10 / 8 = 1.25 and b = 0; CHL types 0.0125 so
        /// that its scaled standard is still 10.
        /// </summary>
        [Theory, MemberData(nameof(Calibrated))]
        public void OnePointCalibration(Group g)
        {
            // The group first shows a reading of 8, so the first capture in the body already has a
            // value to store.
            using (Bench bench = Started(g, g.One, "8"))
            {
                // a standard that is no number stores no point
                if (g.Standard != null)
                {
                    bench.Type(g.Standard, "x");
                    bench.Press(g.Capture);
                }
                // DO's standard is 100 %, read as 1.0: a reading of 0.8 gives the same k as 10/8
                Capture(bench, g, g == DO ? "0.8" : "8", g.Ten);
                Assert.Equal("Calibration succeed!", bench.Wait(g.Status, "Calibration succeed!"));
                HoldsKb(bench, g, "1.250000", "0.000000");
            }
        }

        [Theory, MemberData(nameof(Calibrated))]
        public void TwoPointCalibration(Group g)
        {
            using (Bench bench = Started(g, g.Two, "1"))
            {
                // DO: 0 % at 0.1 and 100 % at 0.9; others: 0 at 1 and 10 at 9; k 1.25 both
                Capture(bench, g, g == DO ? "0.1" : "1", "0");
                Capture(bench, g, g == DO ? "0.9" : "9", g.Ten);
                Assert.Equal("Calibration succeed!", bench.Wait(g.Status, "Calibration succeed!"));
                // The points (1, 0) and (9, 10) give k = 10 / (9 − 1) = 1.25 and b = 0 − 1.25 × 1
                // = −1.25; for DO, b = 0 − 1.25 × 0.1 = −0.125.
                HoldsKb(bench, g, "1.250000", g == DO ? "-0.125000" : "-1.250000");
            }
        }

        /// <summary>
        /// DO at 0.25 against 100 %, read as 1.0, would give k = 4; the window is expected to
        /// refuse it, keep k 1 and b 0, and send the probe a select=1 write of them.
        /// </summary>
        [Fact]
        public void KOutOfRangeWritesTheOldKbBack()
        {
            using (Bench bench = Started(DO, DO.One, "0.25"))
            {
                bench.Press(DO.Capture);
                Assert.Equal("k out of range!", bench.Wait(DO.Status, "k out of range!"));
                HoldsKb(bench, DO, "1.000000", "0.000000");
                Assert.Contains("DOCALPARA(20) write select=1 k=1 b=0", bench.Heard);
            }
        }

        /// <summary>
        /// Equal readings leave no difference to divide by, so no finite k exists, and the status
        /// is expected to say so.
        /// </summary>
        [Fact]
        public void TwoPointWithEqualReadingsIsOutOfRange()
        {
            using (Bench bench = Started(ORP, ORP.Two, "5"))
            {
                Capture(bench, ORP, "5", "0");
                Capture(bench, ORP, "5", "10");
                Assert.Equal("k out of range!", bench.Wait(ORP.Status, "k out of range!"));
            }
        }

        [Fact]
        public void CalibrationWithNoAnswerFails()
        {
            using (Bench bench = Started(TUR, TUR.One, "8"))
            {
                // Killing the probe before the capture leaves the request without an answer.
                bench.Unplug();
                bench.Type(TUR.Standard, "10");
                bench.Press(TUR.Capture);
                Assert.Equal("Calibration failed.", bench.Wait(TUR.Status, "Calibration failed."));
            }
        }

        [Fact]
        public void TurbidityZeroPointOffsetsTheReading()
        {
            // button24 starts the turbidity zero point, with the standard box expected to hold 0;
            // a reading of 0.3 then gives b = −0.3 and leaves k at 1.
            using (Bench bench = Started(TUR, "button24", "0.3"))
            {
                Assert.Equal("0", bench.Box("textBox23").Text);
                bench.Press(TUR.Capture);
                Assert.Equal("Calibration succeed!", bench.Wait(TUR.Status, "Calibration succeed!"));
                HoldsKb(bench, TUR, "1.000000", "-0.300000");
            }
        }

        [Fact]
        public void ConductivityOnePointAtTheThirdPrompt()
        {
            using (Bench bench = new Bench(Probe(CT) + "=1", CT.Channel + "=1"))
            {
                bench.Press(CT.One);
                // a capture before the first reading is shown stores no point
                bench.Press(CT.Capture);
                Live(bench, CT, "1");
                // Two presses of button31 step the prompt on to the third solution, 1.413 mS/cm; a
                // reading of 1 there gives k = 1.413 and b = 0.
                bench.Press("button31");
                bench.Press("button31");
                Assert.Equal("pls put into  1.413mS/cm  solution.", bench.Box(CT.Status).Text);
                Capture(bench, CT, "1", null);
                bench.Press("button31");
                Assert.Equal("Calibration succeed!", bench.Wait(CT.Status, "Calibration succeed!"));
                HoldsKb(bench, CT, "1.413000", "0.000000");
            }
        }

        [Fact]
        public void ConductivityTwoPoint()
        {
            using (Bench bench = Started(CT, CT.Two, "0.1"))
            {
                Capture(bench, CT, "0.1", null);
                bench.Press("button31");
                Capture(bench, CT, "1.2", null);
                bench.Press("button31");
                // k = 1.413 / (1.2 − 0.1) = 1.284545 and b = −1.284545 × 0.1 = −0.128455, shown
                // with six decimals.
                Assert.Equal("Calibration succeed!", bench.Wait(CT.Status, "Calibration succeed!"));
                // 0 at 0.1 and 1.413 at 1.2
                HoldsKb(bench, CT, "1.284545", "-0.128455");
            }
        }

        /// <summary>
        /// A second capture after stepping past the prompts is expected to be refused at once, and
        /// after pumping, the probe is expected to print a select=3 write of k 1 and b 0.
        /// </summary>
        [Fact]
        public void ConductivityWithTooManyCapturesDoesNotMatch()
        {
            using (Bench bench = Started(CT, CT.One, "1"))
            {
                bench.Press(CT.Capture);
                bench.Press("button31");
                bench.Press("button31");
                bench.Press(CT.Capture);
                Assert.Equal("Points not match.", bench.Box(CT.Status).Text);
                bench.Pump(1500);
                Assert.Contains("DOCALPARA(20) write select=3 k=1 b=0", bench.Heard);
            }
        }

        /// <summary>
        /// The k and b written first are what the start reads, so abort is expected to write
        /// exactly those back.
        /// </summary>
        [Theory, MemberData(nameof(All))]
        public void AbortWritesTheKbReadAtStart(Group g)
        {
            using (Bench bench = new Bench(Probe(g) + "=1", g.Channel + "=5"))
            {
                bench.Type(g.K, "1.5");
                bench.Type(g.B, "0.25");
                bench.Press(g.Write);
                bench.Pump(1000);
                bench.Press(g.One);
                Live(bench, g, "5");
                bench.Press(g.Abort);
                Assert.Equal("Calibration Abort.", bench.Box(g.Status).Text);
                bench.Pump(1500);
                string line = "DOCALPARA(20) write select=" + g.Select + " k=1.5 b=0.25";
                // Splitting on the line yields one more piece than it occurs, so this counts two
                // writes: one from the Write button and one from the abort.
                Assert.Equal(2, bench.Heard.Split(new[] { line }, StringSplitOptions.None).Length - 1);
            }
        }

        [Theory, MemberData(nameof(All))]
        public void WriteReadAndRestoreKb(Group g)
        {
            using (Bench bench = new Bench())
            {
                bench.Type(g.K, "1.5");
                bench.Type(g.B, "0.25");
                bench.Press(g.Write);
                bench.Pump(1000);
                HoldsKb(bench, g, "1.500000", "0.250000");
                // The status is cleared so that the wait below needs a new message from Restore,
                // which is expected to bring back k 1 and b 0.
                bench.Type(g.Status, "");
                bench.Press(g.Restore);
                Assert.Equal("Set/Restore succeed!", bench.Wait(g.Status, "Set/Restore succeed!"));
                HoldsKb(bench, g, "1.000000", "0.000000");
            }
        }

        [Theory, MemberData(nameof(All))]
        public void NoProbeEndsTheStart(Group g)
        {
            using (Bench bench = new Bench())
            {
                // With no probe arguments the start is expected to stop with One enabled and
                // Capture disabled.
                bench.Press(g.One);
                Assert.Equal("Probe is not exist.", bench.Wait(g.Status, "Probe is not exist."));
                Assert.True(((Button)bench.Find(g.One)).Enabled);
                Assert.False(((Button)bench.Find(g.Capture)).Enabled);
            }
        }
    }
}
