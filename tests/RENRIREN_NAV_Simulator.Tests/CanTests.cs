/*
 * Drives the main window's CAN tab against the Python order terminal on TestNet. Most tests open a
 * TerminalForm, connect it through CanTerminal, send telegrams from the terminal and check the
 * lines it prints as received. One test checks the receive buffer on its own. Connecting needs
 * Telegramm 2.0 and a loaded layout, so windows are built with LayoutTests.Load. Disposing the
 * CanTerminal in each using block closes any TerminalForm left open and ends the terminal process,
 * even when an assertion throws.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    public class CanTests
    {
        [Fact]
        public void CanTabConnectsToTestNetAndAReconnectAnswersOnce()
        {
            using (CanTerminal terminal = new CanTerminal())
            {
                TerminalForm f = Ui.Open();
                ComboBox nets = Ui.Get<ComboBox>(f, "NetBox");
                Assert.Equal("TestNet", nets.Text);
                Ui.SelectCanTab(f);
                Ui.Click(f, "ConnectBtn");
                // A window opened without Telegramm 2.0 refuses to connect and reports that CAN
                // works only with the 2.0x telegram.
                Assert.False(Ui.Get<bool>(f, "CanConnected"));
                Assert.Contains("FEHLER Protokoll|Die CAN-Kommunikation kann nur mit dem Telegramm 2.0x verwendet werden.", Ui.Messages);
                Ui.Close(f);

                f = LayoutTests.Load(LayoutTests.Example);
                Ui.SelectCanTab(f);
                nets = Ui.Get<ComboBox>(f, "NetBox");
                // Taking TestNet out of the net list makes connecting fail with the dongle error.
                // The name is added back so that the later Connect can find the net.
                nets.Items.Remove("TestNet");
                Ui.Click(f, "ConnectBtn");
                Assert.StartsWith("FEHLER PEAK CAN-Dongle|Für den PEAK CAN-Dongle wurde noch kein -TestNet- eingerichtet!", Ui.Messages.Last());
                nets.Items.Add("TestNet");

                // The start-up answers arrive no sooner than three seconds after connecting: first
                // the restart status, with ? for every layout field, then the operating data.
                DateTime start = DateTime.Now;
                terminal.Connect(f);
                Assert.True(terminal.WaitFor("12b5432089"));
                Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(3));
                Assert.Equal(new[] { "31sH;?;?;?;?;?;N000A;1;1;1;1;", "12b5432089" }, terminal.Received);
                // A second click on the same button disconnects.
                Ui.Click(f, "ConnectBtn");
                Assert.False(Ui.Get<bool>(f, "CanConnected"));

                terminal.Connect(f);
                // After a reconnect the CanDataRx event holds two handlers. The next steps check
                // what one 05R then produces on the bus and at the terminal.
                Assert.Equal(2, Ui.Get<CanApi2Function.CanFkt>(f, "gCanFkt").CanDataRx.GetInvocationList().Length);
                byte watch, net;
                // A second client with a filter from 0 to 0x1fffffff, the whole 29-bit ID range,
                // watches every frame on TestNet.
                Assert.Equal(0u, CanApi2.RegisterClient("Watch", 0, out watch));
                Assert.Equal(0u, CanApi2.ConnectToNet(watch, "TestNet", out net));
                CanApi2.SetClientFilter(watch, net, 1, 0, 0x1fffffff);
                terminal.Expect("05R", "07qR!");
                Ui.Pump(1000);
                int answers = 0;
                CanApi2.TCANMsg msg;
                CanApi2.TCANTimestamp time;
                while (CanApi2.Read(watch, out msg, out net, out time) == 0) if (msg.ID == 0x5F6) answers++;
                // The client is removed before the asserts, so it is unregistered even when an
                // assert fails.
                CanApi2.RemoveClient(watch);
                Assert.Equal(2, answers);
                Assert.Single(terminal.Received, "07qR!");
                Ui.Close(f);
            }
        }

        [Fact]
        public void TerminalTelegramsAreTakenAndAnsweredOverCan()
        {
            using (CanTerminal terminal = new CanTerminal())
            {
                // Over CAN, telegrams have no angle brackets and order fields are separated by
                // semicolons. Each Expect clears the terminal output, sends, and then waits for
                // the answer.
                TerminalForm f = terminal.Connect(LayoutTests.Load(LayoutTests.Example));
                Assert.True(terminal.WaitFor("12b5432089"));
                terminal.Expect("17FB;A;1;2;1;3;", "07qF!");
                Assert.True(Ui.Get<bool>(f, "bSollwertOK"));
                Assert.Equal("A", Ui.Get<TextBox>(f, "textSollBereich").Text);
                terminal.Expect("06CS", "31sB;A;1;2;1;3;*000A;1;1;1;1;");
                terminal.Expect("06CB", "12b5432089");
                terminal.Expect("08I001", "23i;001;615231V01234;");
                terminal.Expect("08I002", "29i;002;054321;10000;09876;");
                terminal.Expect("08I003", "20i;003;+035;+043;");
                terminal.Expect("05R", "07qR!");
                // A 05R reset clears the flag that the previous order set.
                Assert.False(Ui.Get<bool>(f, "bSollwertOK"));
                // A Q acknowledgement gets no reply at all; the window only shows its good marker.
                terminal.Send("07QF!");
                Ui.Pump(500);
                Assert.Empty(terminal.Received);
                Assert.True(Ui.Get<PictureBox>(f, "goodBox").Visible);
                // An unknown or malformed telegram is echoed back after q with a trailing ?, and
                // the bad marker shows.
                terminal.Expect("06R", "07q06R?");
                Assert.True(Ui.Get<PictureBox>(f, "badBox").Visible);
                terminal.Expect("xxF", "07qxxF?");
                Ui.Close(f);
            }
        }

        [Fact]
        public void TheCanReceiveBufferRefusesMessagesBeyond24()
        {
            CanReadData buffer = new CanReadData();
            buffer.Resume();
            // Twenty-six telegrams go in, but GetNextCmd yields only 24 before it returns null.
            // Anything beyond 24 is dropped.
            for (int i = 0; i < 26; i++) buffer.AddRecievedData("05R");
            int taken = 0;
            while (buffer.GetNextCmd() != null) taken++;
            Assert.Equal(24, taken);
        }

        [Fact]
        public void ButtonsSendTheirTelegramsOverCan()
        {
            using (CanTerminal terminal = new CanTerminal())
            {
                TerminalForm f = terminal.Connect(LayoutTests.Load(LayoutTests.Example));
                Assert.True(terminal.WaitFor("12b5432089"));
                // Once an H order with layout fields is accepted, the status, position and action
                // buttons build their telegrams from that order's fields.
                terminal.Expect("17FH;A;1;2;1;3;", "07qF!");
                // Clearing drops the start-up and order lines, so each WaitFor below matches only
                // what a button click caused.
                terminal.Clear();
                Ui.Click(f, "SatusBtn");
                Assert.True(terminal.WaitFor("31sH;A;1;2;1;3;*000A;1;1;1;1;"), string.Join(" ", terminal.Received));
                Ui.Click(f, "PositionOKBtn");
                Assert.True(terminal.WaitFor("17pH;A;1;2;1;3;"), string.Join(" ", terminal.Received));
                // The pumps between clicks process pending window messages before the next button
                // is clicked.
                Ui.Pump(200);
                Ui.Click(f, "ActionOKBtn");
                Assert.True(terminal.WaitFor("17aH;A;1;2;1;3;"), string.Join(" ", terminal.Received));
                Ui.Pump(200);
                Ui.Click(f, "BetriebsdatenBtn");
                Assert.True(terminal.WaitFor("12b5432089"));
                Ui.Close(f);
            }
        }
    }
}
