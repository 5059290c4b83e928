using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    /// <summary>
    /// The order terminal's end of the serial cable: socat makes a pty pair whose one end the
    /// program lists as Port, the test reads and writes the other.
    /// </summary>
    sealed class Terminal : IDisposable
    {
        static int count;
        public readonly string Port = "/dev/ttyUSB" + (80 + count);
        readonly string Link = "/tmp/nav-test-terminal" + count++;
        static readonly Encoding Bytes = Encoding.GetEncoding("iso-8859-1");

        readonly Process socat;
        readonly FileStream end;
        readonly StringBuilder received = new StringBuilder();

        public Terminal()
        {
            File.Delete(Port);
            File.Delete(Link);
            socat = Process.Start(new ProcessStartInfo("socat", "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + Link) { UseShellExecute = false });
            Assert.True(Ui.WaitFor(() => File.Exists(Link) && File.Exists(Port), 5000));
            end = new FileStream(Link, FileMode.Open, FileAccess.ReadWrite, FileShare.ReadWrite, 1);
            new Thread(Read) { IsBackground = true }.Start();
        }

        void Read()
        {
            byte[] buffer = new byte[256];
            try
            {
                int n;
                while ((n = end.Read(buffer, 0, buffer.Length)) > 0)
                {
                    lock (received) received.Append(Bytes.GetString(buffer, 0, n));
                }
            }
            catch (Exception) { }
        }

        /// <summary>All that the program sent since the last Clear.</summary>
        public string Received
        {
            get { lock (received) return received.ToString(); }
        }

        public void Clear()
        {
            lock (received) received.Clear();
        }

        public void Send(string telegram)
        {
            byte[] data = Bytes.GetBytes(telegram);
            end.Write(data, 0, data.Length);
            end.Flush();
        }

        /// <summary>Pumps the program's message loop until it has sent text.</summary>
        public bool WaitFor(string text, int ms = 3000)
        {
            return Ui.WaitFor(() => Received.Contains(text), ms);
        }

        /// <summary>Sends telegram and waits for answer.</summary>
        public void Expect(string telegram, string answer)
        {
            Clear();
            Send(telegram);
            Assert.True(WaitFor(answer), telegram + " gave " + Received);
        }

        /// <summary>Connects the main window f on the COM tab to this cable.</summary>
        public TerminalForm Connect(TerminalForm f)
        {
            Ui.Select(f, "PortComboBox", Port);
            Ui.Click(f, "ConnectBtn");
            Assert.True(Ui.Get<bool>(f, "ComConnected"));
            Assert.True(WaitFor("<12b"), Received);
            Clear();
            return f;
        }

        public void Dispose()
        {
            foreach (TerminalForm f in Application.OpenForms.OfType<TerminalForm>().ToList()) Ui.Close(f);
            try { socat.Kill(); } catch (Exception) { }
            socat.WaitForExit(2000);
            end.Dispose();
            Ui.WaitFor(() => !File.Exists(Port), 2000);
        }
    }
}
