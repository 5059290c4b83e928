/*
 * Tests the main window over a serial port against the Terminal helper. Covered are connecting and
 * disconnecting, answers to terminal telegrams, the buttons and dialogs that send or change
 * telegrams, the STX/ETX option with its log file, and clearing the views. Each test opens a
 * window with Ui.Open or Ui.OpenWithCo, connects it with terminal.Connect and checks what the
 * terminal received. Telegrams are framed in angle brackets unless the options switch to STX/ETX.
 * Dialog choices are saved, and Settings.Default.Reload reads them back.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENRIREN_NAV_Simulator.Properties;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    public class SerialTests
    {
        [Fact]
        public void ConnectSendsRestartStatusAndOperatingDataThenPeriodicOnesAndDisconnectClosesThePort()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = Ui.Open();
                Ui.Select(f, "PortComboBox", terminal.Port);
                // Connecting sends the restart status and then the operating data, no sooner than
                // three seconds after the click and in that order.
                DateTime start = DateTime.Now;
                Ui.Click(f, "ConnectBtn");
                Assert.True(terminal.WaitFor("<12b5432089>"));
                Assert.True(DateTime.Now - start >= TimeSpan.FromSeconds(3));
                Assert.Equal("<34sH000000000000N000010100100100><12b5432089>", terminal.Received);

                terminal.Clear();
                // Shortening both send timers to 200 and 300 ms makes the periodic status and
                // operating data arrive within the wait. The periodic status carries B and * where
                // the start-up one had H and N.
                Ui.Get<Timer>(f, "SendTimer").Interval = 200;
                Ui.Get<Timer>(f, "SendTimer300").Interval = 300;
                Assert.True(terminal.WaitFor("<34sB000000000000*000010100100100>"));
                Assert.True(terminal.WaitFor("<12b5432089>"));

                // The serial order packs its fields without separators: 0102003004050 becomes the
                // target 1|2|3|4|5.
                terminal.Expect("<19FB0102003004050>", "<07qF!>");
                Assert.True(Ui.Get<bool>(f, "bSollwertOK"));
                // Disconnecting closes the shared ComPort, drops the order flag, disables
                // PositionOK and resets the button text.
                Ui.Click(f, "ConnectBtn");
                Assert.False(Ui.Get<bool>(f, "ComConnected"));
                Assert.False(TerminalForm.ComPort.IsOpen);
                Assert.False(Ui.Get<bool>(f, "bSollwertOK"));
                Assert.False(Ui.Get<Button>(f, "PositionOKBtn").Enabled);
                Assert.Equal("Einschalten", Ui.Get<Button>(f, "ConnectBtn").Text);
                Ui.Close(f);
            }
        }

        [Fact]
        public void TerminalTelegramsAreTakenAndAnswered()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                terminal.Expect("<19FB0102003004050>", "<07qF!>");
                Assert.Equal("1|2|3|4|5", Ui.Target(f));
                Assert.Equal("Auslagerung", Ui.Get<Label>(f, "AuftragText").Text);
                // The status echoes the accepted order's fields 010200300405, followed by *000 and
                // the fixed tail.
                terminal.Expect("<06CS>", "<34sB010200300405*000010100100100>");
                terminal.Expect("<06CB>", "<12b5432089>");
                terminal.Expect("<08I001>", "<23i;001;615231V01234;>");
                // Each answer is also appended to the OutBox view.
                Assert.EndsWith("<23i;001;615231V01234;>", Ui.Get<RichTextBox>(f, "OutBox").Text.Trim());
                terminal.Expect("<08I002>", "<29i;002;054321;10000;09876;>");
                terminal.Expect("<08I003>", "<20i;003;+035;+043;>");
                terminal.Expect("<05R>", "<07qR!>");
                Assert.False(Ui.Get<bool>(f, "bSollwertOK"));
                // A trailing CR LF after the telegram is accepted as well.
                terminal.Expect("<05R>\r\n", "<07qR!>");

                terminal.Expect("<19FH0102003004050>", "<07qF!>");
                terminal.Clear();
                // A Q acknowledgement gets no reply: nothing containing > arrives within 500 ms,
                // and the good marker shows.
                terminal.Send("<06Q!>");
                Assert.False(terminal.WaitFor(">", 500));
                Assert.True(Ui.Get<PictureBox>(f, "goodBox").Visible);
                // An order with one more digit is refused with F?. The flag and target text are
                // cleared, and the bad marker shows.
                terminal.Expect("<20FB0102003004050>", "<07qF?>");
                Assert.False(Ui.Get<bool>(f, "bSollwertOK"));
                Assert.Equal(" - - -", Ui.Get<TextBox>(f, "textSollBereich").Text);
                Assert.True(Ui.Get<PictureBox>(f, "badBox").Visible);
                Ui.Close(f);

                // In the window from OpenWithCo, four extra digits 1234 follow the order. They end
                // up as SollCO_1 12, SollCO_2 3 and SollCO_3 4.
                f = terminal.Connect(Ui.OpenWithCo());
                terminal.Expect("<23FB01020030040501234>", "<07qF!>");
                Assert.Equal(new[] { 12, 3, 4 }, new[] { "SollCO_1", "SollCO_2", "SollCO_3" }.Select(n => Ui.Get<int>(f, n)));
                Ui.Close(f);
            }
        }

        [Fact]
        public void StatusButtonSendsTheChosenErrorNumber()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                // Error entry 3 makes the status carry *702 instead of *000.
                Ui.Get<ComboBox>(f, "FehlerComboBox").SelectedIndex = 3;
                Ui.Click(f, "SatusBtn");
                Assert.True(terminal.WaitFor("<34sB000000000000*702010100100100>"), terminal.Received);
                Ui.Close(f);
            }
        }

        [Fact]
        public void PositionAndOrderAcknowledgementsFollowTheOrder()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                // PositionOK stays disabled until an order is accepted. Pressing it sends p with
                // the order's fields and sets the row box from the order.
                Assert.False(Ui.Get<Button>(f, "PositionOKBtn").Enabled);
                terminal.Expect("<19FB0102003004050>", "<07qF!>");
                Ui.Click(f, "PositionOKBtn");
                Assert.True(terminal.WaitFor("<18pB010200300405>"), terminal.Received);
                Assert.Equal("2", Ui.Get<ComboBox>(f, "ZeileBox").Text);
                Ui.Click(f, "ActionOKBtn");
                Assert.True(terminal.WaitFor("<18aB010200300405>"), terminal.Received);
                Ui.Close(f);

                f = terminal.Connect(Ui.OpenWithCo());
                terminal.Expect("<23FH01020030040501234>", "<07qF!>");
                Ui.Click(f, "PositionOKBtn");
                // With CO, both acknowledgements carry the four CO digits after the order fields.
                Assert.True(terminal.WaitFor("<22pH0102003004051234>"), terminal.Received);
                Ui.Click(f, "ActionOKBtn");
                Assert.True(terminal.WaitFor("<22aH0102003004051234>"), terminal.Received);
                Ui.Close(f);
            }
        }

        [Fact]
        public void OperatingDataButtonSendsHoursAndChargeState()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                Ui.Click(f, "BetriebsdatenBtn");
                Assert.True(terminal.WaitFor("<12b5432089>"));
                Ui.Close(f);
            }
        }

        [Fact]
        public void FreeTextGoesOutAsTyped()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                // The free text is sent exactly as typed, including text after the closing
                // bracket.
                Ui.Get<TextBox>(f, "SendText").Text = "<07qX!>abc";
                Ui.Click(f, "SendFBtn");
                Assert.True(terminal.WaitFor("abc"));
                Assert.Equal("<07qX!>abc", terminal.Received);
                Ui.Close(f);
            }
        }

        [Fact]
        public void VehicleInfoDialogChangesTheAnswersOnOkOnly()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                // The info dialog changes the info and operating data answers only when confirmed
                // with button1. After the -5 entry, info 003 reads -005.
                Ui.Modal<Infotelegramm>(() => Ui.Click(f, "InfoTelegrammBtn"), d =>
                {
                    d.textFzgNummer.Text = "123456789012";
                    d.Betriebsstd.Value = 12345;
                    d.Ladezustand.Value = 50;
                    d.tempFahrmotor.Value = -5;
                    Ui.Click(d, "button1");
                });
                terminal.Expect("<08I001>", "<23i;001;123456789012;>");
                terminal.Expect("<08I003>", "<20i;003;-005;+043;>");
                Ui.Click(f, "BetriebsdatenBtn");
                Assert.True(terminal.WaitFor("<12b1234050>"), terminal.Received);

                // Cancelling the dialog keeps the previous vehicle number in answers, even though
                // its text box was changed.
                Ui.Modal<Infotelegramm>(() => Ui.Click(f, "InfoTelegrammBtn"), d =>
                {
                    d.textFzgNummer.Text = "999999999999";
                    Ui.Click(d, "CancelBtn");
                });
                terminal.Expect("<08I001>", "<23i;001;123456789012;>");
                Ui.Close(f);
            }
        }

        [Fact]
        public void OptionsSwitchToStxEtxAndLogEveryTelegram()
        {
            string log = Path.Combine(Path.GetTempPath(), "nav-test-protocol.txt");
            // Deleting the log first ensures the three lines counted below come only from this
            // test.
            File.Delete(log);
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                Ui.Modal<OptionenForm>(() => Ui.Click(f, "optionenToolStripMenuItem"), d =>
                {
                    Ui.Get<CheckBox>(d, "EtxStxChk").Checked = true;
                    Ui.Get<CheckBox>(d, "bProtokollChk").Checked = true;
                    Ui.ChooseFile(Ui.Get<FileDialog>(d, "PathFileDialog"), log, () => Ui.Click(d, "PathBtn"));
                    Ui.Click(d, "OkBtn");
                });
                // With STX/ETX framing the answer's ! becomes the ACK character.
                terminal.Expect("\u000205R\u0003", "\u000207qR\u0006\u0003");
                Ui.Click(f, "BetriebsdatenBtn");
                Assert.True(terminal.WaitFor("\u000212b5432089\u0003"));
                string[] lines = File.ReadAllLines(log);
                // Each telegram in either direction is logged as one line, with control characters
                // written as <STX>, <ACK> and <ETX>.
                Assert.Equal(3, lines.Length);
                Assert.EndsWith(":  Terminal:      <STX>05R<ETX>", lines[0]);
                Assert.EndsWith(":  Truck:    <STX>07qR<ACK><ETX>", lines[1]);
                Assert.EndsWith(":  Truck:    <STX>12b5432089<ETX>", lines[2]);
                Settings.Default.Reload();
                Assert.True(Settings.Default.EtxStx);
                Assert.True(Settings.Default.bProtokoll);
                Assert.Equal(log, Settings.Default.ProtokollPath);
                Ui.Close(f);
            }
        }

        [Fact]
        public void DeleteButtonEmptiesBothViews()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Ui.Open());
                terminal.Expect("<05R>", "<07qR!>");
                // The view is checked as non-empty first, so the delete button visibly empties
                // both views.
                Assert.NotEqual("", Ui.Get<RichTextBox>(f, "InBox").Text);
                Ui.Click(f, "DeleteViewBtn");
                Assert.Equal("", Ui.Get<RichTextBox>(f, "InBox").Text);
                Assert.Equal("", Ui.Get<RichTextBox>(f, "OutBox").Text);
                Ui.Close(f);
            }
        }
    }
}
