using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    /// <summary>
    /// The order terminal on the CAN bus: the stand-in stubs/can/terminal.py, which writes each
    /// telegram to the simulator's SDO server and prints what the simulator writes to it.
    /// </summary>
    sealed class CanTerminal : IDisposable
    {
        static readonly string Script = Path.GetFullPath(Path.Combine(Ui.AppDir, "..", "..", "..", "..", "..", "stubs", "can", "terminal.py"));
        readonly Process terminal;
        readonly List<string> lines = new List<string>();

        public CanTerminal()
        {
            terminal = Process.Start(new ProcessStartInfo("python3", Script)
            {
                UseShellExecute = false,
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            });
            terminal.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
            terminal.BeginOutputReadLine();
        }

        /// <summary>The telegrams the simulator wrote to the terminal since the last Clear.</summary>
        public string[] Received
        {
            get { lock (lines) return lines.Where(l => l.StartsWith("received: ")).Select(l => l.Substring(10)).ToArray(); }
        }

        public void Clear()
        {
            lock (lines) lines.Clear();
        }

        public bool WaitFor(string telegram, int ms = 3000)
        {
            return Ui.WaitFor(() => Received.Contains(telegram), ms);
        }

        /// <summary>Writes telegram to the simulator and waits until it has taken it.</summary>
        public void Send(string telegram)
        {
            Clear();
            terminal.StandardInput.WriteLine(telegram);
            terminal.StandardInput.Flush();
            Assert.True(Ui.WaitFor(() => { lock (lines) return lines.Contains("sent: " + telegram); }, 3000), telegram);
        }

        public void Expect(string telegram, string answer)
        {
            Send(telegram);
            Assert.True(WaitFor(answer), telegram + " gave " + string.Join(" ", Received));
        }

        /// <summary>Connects the main window f on the CAN tab to TestNet.</summary>
        public TerminalForm Connect(TerminalForm f)
        {
            Ui.SelectCanTab(f);
            Ui.Click(f, "ConnectBtn");
            Assert.True(Ui.Get<bool>(f, "CanConnected"));
            return f;
        }

        public void Dispose()
        {
            foreach (TerminalForm f in Application.OpenForms.OfType<TerminalForm>().ToList()) Ui.Close(f);
            terminal.StandardInput.Close();
            if (!terminal.WaitForExit(3000)) terminal.Kill();
        }
    }
}
