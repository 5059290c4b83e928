/*
 * Tests loading a vlf warehouse layout and what that layout controls: the contents of the five
 * selection boxes, the label tool tips, order checks, and the LagerGrafik drawing. Load opens the
 * main window, ticks Telegramm 2.0 and picks a file through the menu; most tests start from it
 * with example.nav.vlf. The private helpers read controls and call protected handlers through Ui.
 * The chosen layout path is stored in Settings, so the next window opened with Ui.Open(false)
 * loads the same layout.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENRIREN_NAV_Simulator.Properties;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    public class LayoutTests
    {
        /// <summary>
        /// The example layout lies in the data folder under the application directory of the tests.
        /// </summary>
        public static readonly string Example = Path.Combine(Ui.AppDir, "data", "example.nav.vlf");

        /// <summary>
        /// Joins a combo box's items with commas; a box holding A and B reads A,B.
        /// </summary>
        static string Items(TerminalForm f, string box)
        {
            return string.Join(",", Ui.Get<ComboBox>(f, box).Items.Cast<object>());
        }

        /// <summary>Opens the main window, ticks Telegramm 2.0 and loads path through the menu.</summary>
        public static TerminalForm Load(string path)
        {
            TerminalForm f = Ui.Open();
            Ui.Get<CheckBox>(f, "XxlFormatChk").Checked = true;
            // ChooseFile answers the file dialog that the menu click opens with path.
            Ui.ChooseFile(Ui.Get<FileDialog>(f, "LagerFileDialog"), path, () => Ui.Click(f, "lagerdatenToolStripMenuItem"));
            return f;
        }

        static string ToolTipOf(TerminalForm f, string label)
        {
            // A left click on the label brings up its tool tip. The text is read from the
            // ToolTip's internal tooltip_window control.
            Ui.Call(Ui.Get<Label>(f, label), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0));
            return Ui.Get<Control>(Ui.Get<ToolTip>(f, "InfoTip"), "tooltip_window").Text;
        }

        [Fact]
        public void LoadFillsTheBoxesNamesTheFileAndComesBackAtTheNextStart()
        {
            TerminalForm f = Load(Example);
            Assert.Equal("A,B|1,2|1,2,3|1,2|1,2,3", string.Join("|", new[] { "BereichBox", "ZeileBox", "SaeuleBox", "PlatzBox", "EbeneBox" }.Select(b => Items(f, b))));
            // The window title ends with the loaded file's name, and the graphic menu becomes
            // available.
            Assert.EndsWith("|      example.nav.vlf", f.Text);
            Assert.True(Ui.Get<ToolStripMenuItem>(f, "graphikToolStripMenuItem").Enabled);
            Ui.Close(f);
            // Reload reads the saved settings back, which shows that closing the window stored the
            // layout path.
            Settings.Default.Reload();
            Assert.Equal(Example, Settings.Default.LagerPath);

            // A new window brings back the layout and the ticked Telegramm 2.0 box from Settings.
            f = Ui.Open(false);
            Assert.Equal("A,B", Items(f, "BereichBox"));
            Assert.True(Ui.Get<CheckBox>(f, "XxlFormatChk").Checked);
            Ui.Close(f);
        }

        [Fact]
        public void ConnectingInXxlModeWithoutALayoutOffersToLoadOne()
        {
            // Connecting over the serial port in Telegramm 2.0 mode without a layout shows one
            // error and offers the file dialog. The chosen file is loaded, but the port stays
            // closed.
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = Ui.Open();
                Ui.Get<CheckBox>(f, "XxlFormatChk").Checked = true;
                Ui.Select(f, "PortComboBox", terminal.Port);
                Ui.ChooseFile(Ui.Get<FileDialog>(f, "LagerFileDialog"), Example, () => Ui.Click(f, "ConnectBtn"));
                Assert.StartsWith("FEHLER - Bedienung des Programms|Die Kommunikation (mit Telegramm 2.0x)", Ui.Messages.Single());
                Assert.False(Ui.Get<bool>(f, "ComConnected"));
                Assert.Equal("A,B", Items(f, "BereichBox"));
                Ui.Close(f);
            }
        }

        [Fact]
        public void RejectedFileShowsTheVlfErrorAndBringsTheBuiltInListsBack()
        {
            string bad = Path.Combine(Path.GetTempPath(), "bad.nav.vlf");
            // A file with only a KONFIG header and one unrelated section is rejected. The window
            // falls back to the built-in lists 1 to 10 and unticks Telegramm 2.0.
            File.WriteAllLines(bad, new[] { "[KONFIG]", "", "[x]", "ADDRESS=4288", "NUMBYTES=2", "VALUE=1" });
            TerminalForm f = Load(bad);
            Assert.Equal("FEHLER in der vlf-Datei|Die Datei " + bad + " ist keine gültige vlf-Datei mit dem Telegramm 2.0!" + Environment.NewLine
                + "Die Standarddaten wurden geladen und Telegramm 2.0 wurde ausgeschaltet.", Ui.Messages.Single());
            Assert.Equal("1,2,3,4,5,6,7,8,9,10", Items(f, "BereichBox"));
            Assert.False(Ui.Get<CheckBox>(f, "XxlFormatChk").Checked);
            Ui.Close(f);
        }

        [Fact]
        public void SelectionRefillsTheBoxesAsTheLayoutSays()
        {
            TerminalForm f = Load(Example);
            // Choosing an area or row refills only the boxes below it. Area B's column list starts
            // at 0, and row 2 of area B has columns 1 to 3.
            Ui.Select(f, "BereichBox", "B");
            Assert.Equal("1,2", Items(f, "ZeileBox"));
            Assert.Equal("0,1,2,3", Items(f, "SaeuleBox"));
            Ui.Select(f, "ZeileBox", "2");
            Assert.Equal("1,2,3", Items(f, "SaeuleBox"));
            Ui.Select(f, "SaeuleBox", "2");
            Assert.Equal("1,2", Items(f, "PlatzBox"));
            Assert.Equal("1,2,3", Items(f, "EbeneBox"));
            // Unticking Telegramm 2.0 restores the built-in lists and disables the layout menu.
            Ui.Get<CheckBox>(f, "XxlFormatChk").Checked = false;
            Assert.Equal("1,2,3,4,5,6,7,8,9,10", Items(f, "BereichBox"));
            Assert.False(Ui.Get<ToolStripMenuItem>(f, "lagerdatenToolStripMenuItem").Enabled);
            Ui.Close(f);
        }

        [Fact]
        public void LabelsShowTheLayoutsInformationAsToolTip()
        {
            TerminalForm f = Load(Example);
            // Each label's tool tip describes the current selection from the layout; the column
            // label also lists place width, offsets and level heights.
            Assert.Contains("Der Bereich A hat 2 Zeilen", ToolTipOf(f, "BereichLab"));
            Assert.Contains("Die Zeile 1 hat 3 Felder", ToolTipOf(f, "ZeileLab"));
            string feld = ToolTipOf(f, "SaeuleLab");
            Assert.Contains("Das Feld 1 hat 2 Plätze", feld);
            Assert.Contains("Breite des Platzes:  2700 mm", feld);
            Assert.Contains("Offset 2:  2000 mm", feld);
            Assert.Contains("Level 2:  1500 mm", feld);
            Ui.Close(f);
        }

        [Fact]
        public void XxlOrdersAreCheckedAgainstTheLayout()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = terminal.Connect(Load(Example));
                // The fields run area;row;column;place;level. A place 7 that the layout lacks is
                // still acknowledged with 07qF!, but a status with error 701 follows, carrying ?
                // from the place field on. A level 9 gives 703 with only the level unknown, and
                // the order flag drops.
                terminal.Expect("<17FB;A;1;2;1;3;>", "<07qF!>");
                Assert.True(Ui.Get<bool>(f, "bSollwertOK"));
                Assert.Equal("A|1|2|1|3", Ui.Target(f));
                terminal.Expect("<17FB;A;1;2;7;3;>", "*701");
                Assert.Contains("<07qF!><31sB;A;1;2;?;?;*701A;1;1;1;1;>", terminal.Received);
                terminal.Expect("<17FB;A;1;2;1;9;>", "*703");
                Assert.Contains("<31sB;A;1;2;1;?;*703A;1;1;1;1;>", terminal.Received);
                Assert.False(Ui.Get<bool>(f, "bSollwertOK"));
                Ui.Close(f);
            }
        }
    
        static LagerGrafik OpenGraphic(TerminalForm f)
        {
            // The menu opens the form held in GrafikForm. Pumping for 300 ms processes its pending
            // messages before its places are read.
            Ui.Click(f, "graphikToolStripMenuItem");
            LagerGrafik g = Ui.Get<LagerGrafik>(f, "GrafikForm");
            Ui.Pump(300);
            return g;
        }

        /// <summary>Moves the mouse onto the place of column s, place p, level e and clicks it.</summary>
        static string Point(LagerGrafik g, int s, int p, int e, MouseButtons button)
        {
            // Finds the drawn place whose telegram data matches column s, place p and level e;
            // First throws if there is none.
            FachTyp fach = Ui.Get<System.Collections.ArrayList>(g, "FachList").Cast<FachTyp>()
                .First(x => x.FachData.saeule == s && x.FachData.fach == p && x.FachData.ebene == e);
            // The point is the horizontal centre of rect and half a height above rect.Y. A rect at
            // X 100, width 40, Y 200 and height 20 gives (120, 190).
            MouseEventArgs at = new MouseEventArgs(button, 1, fach.rect.X + fach.rect.Width / 2, fach.rect.Y - fach.rect.Height / 2, 0);
            for (int i = 0; i < 4; i++) Ui.Call(g, "OnMouseMove", at);
            // The header label is read after the moves and before the click, so it shows the
            // hovered place.
            string header = Ui.Get<Label>(g, "FachDatenLabel").Text;
            Ui.Call(g, "OnMouseClick", at);
            return header;
        }

        static System.Collections.Generic.List<Teledata> Places(LagerGrafik g)
        {
            return Ui.Get<System.Collections.ArrayList>(g, "FachList").Cast<FachTyp>().Select(x => x.FachData).ToList();
        }

        [Fact]
        public void VisualisierungDrawsTheRowAndAClickSelectsThePlace()
        {
            using (Terminal terminal = new Terminal())
            {
                TerminalForm f = Load(Example);
                LagerGrafik g = OpenGraphic(f);
                // Area A, row 1 of the example holds 3 columns × 2 places × 3 levels = 18 places.
                Assert.Equal(18, Places(g).Count);
                Assert.Equal("1,2,3|1,2|1,2,3", string.Join("|", new Func<Teledata, int>[] { x => x.saeule, x => x.fach, x => x.ebene }
                    .Select(part => string.Join(",", Places(g).Select(part).Distinct().OrderBy(n => n)))));
                // Clicking a place copies it into the boxes and tries to send a status. While
                // unconnected this gives exactly one communication error message.
                Assert.Equal("Bereich A   Zeile 1   Feld 2   Platz 1   Ebene 3 (3000 mm)   Auftrag: Auslagerung", Point(g, 2, 1, 3, MouseButtons.Left));
                Assert.Equal("2|1|3", string.Join("|", new[] { "SaeuleBox", "PlatzBox", "EbeneBox" }.Select(b => Ui.Get<ComboBox>(f, b).Text)));
                Assert.Equal("FEHLER - Kommunikation|Keine Verbindung: Das Status-Telegramm kann nicht gesendet werden.", Ui.Messages.Single());

                Ui.Select(f, "BereichBox", "B");
                g.Refresh();
                // The handover column's places count from the left, where their markers are drawn.
                Assert.Equal(new[] { 1, 2 }, Ui.Get<System.Collections.ArrayList>(g, "FachList").Cast<FachTyp>()
                    .Where(x => x.FachData.saeule == 0 && x.FachData.ebene == 1).OrderBy(x => x.rect.X).Select(x => x.FachData.fach));
                Ui.Select(f, "BereichBox", "A");

                // Once connected, a click on column 3, place 2, level 1 sends a status ending in
                // A;1;3;2;1.
                terminal.Connect(f);
                Point(g, 3, 2, 1, MouseButtons.Left);
                Assert.True(terminal.WaitFor("*000A;1;3;2;1;>"), terminal.Received);
                terminal.Expect("<17FB;A;1;2;1;3;>", "<07qF!>");
                terminal.Clear();
                // Each OpenGraphic reopens the graphic. Its first context menu item sends the
                // position acknowledgement p for the accepted order, and its second sends the
                // action acknowledgement a.
                OpenGraphic(f).ContextMenu.MenuItems[0].PerformClick();
                Assert.True(terminal.WaitFor("pB;A;1;2;1;3;>"), terminal.Received);
                OpenGraphic(f).ContextMenu.MenuItems[1].PerformClick();
                Assert.True(terminal.WaitFor("aB;A;1;2;1;3;>"), terminal.Received);
                Ui.Close(f);
            }
        }
    }
}
