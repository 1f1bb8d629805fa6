/*
 * Drives the Form2 window against a probe program over a socat pseudo-terminal pair, for the xunit
 * tests; the assembly attribute turns off parallel runs. The constructor links two ptys in a fresh
 * temp directory, starts the probe on one end and points the window's port box at the other.
 * Reading feeds the probe settings on stdin, and Heard collects what it prints on stdout. Press
 * and Type act on controls found by name, and Wait pumps the window's messages until a box passes
 * a check. Dispose kills both processes and deletes the directory.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace ModbusRunner.Tests
{
    /// <summary>
    /// The stand-in probe on one end of a socat pseudo-terminal pair, and the window on the other.
    /// </summary>
    sealed class Bench : IDisposable
    {
        /// <summary>
        /// A unique directory per bench keeps one test's socat links apart from another's; Dispose
        /// deletes it.
        /// </summary>
        readonly string dir = Path.Combine(Path.GetTempPath(), "mbr-" + Guid.NewGuid().ToString("N"));
        readonly Process socat, probe;
        readonly StringBuilder heard = new StringBuilder();
        public readonly Form2 Form = new Form2();

        public Bench(params string[] probeArgs)
        {
            Directory.CreateDirectory(dir);
            socat = Start("socat", string.Format("pty,raw,echo=0,link={0}/probe pty,raw,echo=0,link={0}/line", dir));
            // socat makes the links some time after it starts, so this waits up to 100 × 50 ms = 5
            // s for both, then goes on regardless.
            for (int i = 0; i < 100 && !(File.Exists(dir + "/probe") && File.Exists(dir + "/line")); i++)
                Thread.Sleep(50);
            string exe = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ProbeStandIn.exe");
            probe = Start("mono", exe + " " + dir + "/probe " + string.Join(" ", probeArgs));
            // The handler runs on another thread, so heard is locked here and in Heard.
            probe.OutputDataReceived += (s, e) => { lock (heard) heard.AppendLine(e.Data); };
            probe.BeginOutputReadLine();
            // Gives the probe time to open its end before the window is shown and can send
            // anything.
            Thread.Sleep(700);
            Form.Show();
            Box("port").Text = dir + "/line";
        }

        static Process Start(string file, string args)
        {
            // Stdin is redirected so Reading can write settings; stdout is redirected so the
            // probe's lines reach heard.
            return Process.Start(new ProcessStartInfo(file, args)
            {
                UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true
            });
        }

        /// <summary>Changes a reading of the stand-in while it runs ("channel=value").</summary>
        public void Reading(string setting)
        {
            probe.StandardInput.WriteLine(setting);
            Thread.Sleep(200);
        }

        /// <summary>Takes the probe off the line: nothing answers any more.</summary>
        public void Unplug()
        {
            probe.Kill();
            probe.WaitForExit(2000);
        }

        /// <summary>What the stand-in printed for the requests it answered.</summary>
        public string Heard
        {
            get { lock (heard) return heard.ToString(); }
        }

        public Control Find(string name)
        {
            return Form.Controls.Find(name, true).Single();
        }

        public TextBox Box(string name)
        {
            return (TextBox)Find(name);
        }

        public void Type(string box, string text)
        {
            Box(box).Text = text;
        }

        public void Press(string button)
        {
            ((Button)Find(button)).PerformClick();
        }

        /// <summary>Pumps the window until the box shows text that passes, or a few seconds pass.</summary>
        public string Wait(string box, Func<string, bool> passes, int ms = 6000)
        {
            Stopwatch watch = Stopwatch.StartNew();
            // DoEvents lets the form handle its pending messages between checks, because no
            // message loop runs on the test thread.
            while (!passes(Box(box).Text) && watch.ElapsedMilliseconds < ms)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            return Box(box).Text;
        }

        public string Wait(string box, string text, int ms = 6000)
        {
            return Wait(box, t => t == text, ms);
        }

        public void Pump(int ms)
        {
            // A check that never passes makes Wait pump for the whole time given.
            Wait("port", t => false, ms);
        }

        public void Dispose()
        {
            Form.Dispose();
            foreach (Process p in new[] { probe, socat })
            {
                // Kill throws InvalidOperationException for a process that has already exited, as
                // the probe has after Unplug.
                try { p.Kill(); p.WaitForExit(2000); } catch (InvalidOperationException) { }
            }
            Directory.Delete(dir, true);
        }
    }
}
