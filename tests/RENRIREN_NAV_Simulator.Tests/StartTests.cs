/*
 * Tests the main window's start-up texts from the language file, the language menu and its saved
 * choice, SpracheXml on its own, the info window and the exit menu. Each test opens a TerminalForm
 * through Ui, checks control texts by name and closes it. The language choice and other settings
 * are saved, so a later Ui.Open(false) shows them.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using RENRIREN_NAV_Simulator.Properties;
using Xunit;

namespace RENRIREN_NAV_Simulator.Tests
{
    public class StartTests
    {
        [Fact]
        public void MainWindowOpensWithTheLanguageFilesTexts()
        {
            TerminalForm f = Ui.Open();
            Assert.True(Ui.Get<ToolStripMenuItem>(f, "spracheToolStripMenuItem").Enabled);
            Assert.Equal("Einschalten", Ui.Get<Button>(f, "ConnectBtn").Text);
            Assert.Equal("Lagerkonfiguration|*.nav*.vlf", Ui.Get<OpenFileDialog>(f, "LagerFileDialog").Filter);
            Ui.Close(f);
        }

        [Fact]
        public void LanguageMenuSwitchesEveryTextAndKeepsTheChoice()
        {
            TerminalForm f = Ui.Open();
            // Switching to English changes button, menu, label and group box texts alike.
            Ui.Click(f, "englischToolStripMenuItem");
            Assert.Equal("Switch on", Ui.Get<Button>(f, "ConnectBtn").Text);
            Assert.Equal("Exit", Ui.Get<ToolStripMenuItem>(f, "beendenToolStripMenuItem").Text);
            Assert.Equal("French", Ui.Get<ToolStripMenuItem>(f, "franzoesischToolStripMenuItem").Text);
            Assert.Equal("Area", Ui.Get<Label>(f, "BereichLab").Text);
            Assert.Equal("Actual position", Ui.Get<GroupBox>(f, "groupBox3").Text);
            Ui.Click(f, "franzoesischToolStripMenuItem");
            Assert.Equal("Allumer", Ui.Get<Button>(f, "ConnectBtn").Text);
            Ui.Click(f, "spanischToolStripMenuItem");
            Ui.Close(f);

            // The next window starts in Spanish, the language last chosen; German is set back
            // afterwards.
            f = Ui.Open(false);
            Assert.Equal("Conectar", Ui.Get<Button>(f, "ConnectBtn").Text);
            Ui.Click(f, "deutschToolStripMenuItem");
            Assert.Equal("Bereich", Ui.Get<Label>(f, "BereichLab").Text);
            Ui.Close(f);
        }

        [Fact]
        public void UnknownIdGivesEmptyTextAndMissingFileLeavesReadyFalse()
        {
            SpracheXml texte = new SpracheXml(Path.Combine(Ui.AppDir, "language", "lang_simul.xml"));
            Assert.True(texte.Ready);
            // An ID that the language file lacks yields an empty string, and a missing file leaves
            // Ready false.
            Assert.Equal("", texte.GetTextFrom("ID9999"));

            Assert.False(new SpracheXml("missing.xml").Ready);
            string empty = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "nav-no-language")).FullName;
            // With the current directory set to an empty folder, the window finds no language
            // file. The language menu is disabled and the button keeps its German text.
            Environment.CurrentDirectory = empty;
            TerminalForm f = new TerminalForm();
            f.Show();
            Assert.False(Ui.Get<ToolStripMenuItem>(f, "spracheToolStripMenuItem").Enabled);
            Assert.Equal("Einschalten", Ui.Get<Button>(f, "ConnectBtn").Text);
            Ui.Close(f);
        }

        [Fact]
        public void InfoOpensTheInfoWindow()
        {
            TerminalForm f = Ui.Open();
            Ui.Click(f, "infoToolStripMenuItem");
            Form info = Application.OpenForms.OfType<InfoBox>().Single();
            Assert.True(info.Visible);
            info.Close();
            Ui.Close(f);
        }

        [Fact]
        public void BeendenSavesTheSettingsAndCloses()
        {
            TerminalForm f = Ui.Open();
            Settings.Default.Auftrag = 2;
            // DetachExit returns the closing handler it takes off the form, which the next asserts
            // identify as TerminalForm_FormClosed.
            Delegate exit = Ui.DetachExit(f);
            Ui.Click(f, "beendenToolStripMenuItem");
            Assert.True(f.IsDisposed);
            Assert.Equal("TerminalForm_FormClosed", exit.Method.Name);
            // After Reload, Auftrag is still 2, which shows that Beenden saved the settings before
            // the window was disposed.
            Settings.Default.Reload();
            Assert.Equal(2, Settings.Default.Auftrag);
        }
    }
}
