using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using RENRIREN_NAV_Simulator.Properties;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RENRIREN_NAV_Simulator.Tests
{
    /// <summary>
    /// Drives the program's forms as a user would: opens them, clicks their controls, pumps the
    /// message loop for their timers and closes the message boxes they show.
    /// </summary>
    static class Ui
    {
        const BindingFlags All = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        public static readonly string AppDir = Path.GetDirectoryName(new Uri(typeof(Ui).Assembly.CodeBase).LocalPath);

        /// <summary>Closes every message box the program shows, also inside its modal loops.</summary>
        static System.Windows.Forms.Timer closer;

        /// <summary>Captions and texts of the message boxes closed.</summary>
        public static readonly List<string> Messages = new List<string>();

        public static T Get<T>(object o, string name)
        {
            Type t = o.GetType();
            while (t.GetField(name, All) == null) t = t.BaseType;
            return (T)t.GetField(name, All).GetValue(o);
        }

        public static void Set(object o, string name, object value)
        {
            o.GetType().GetField(name, All).SetValue(o, value);
        }

        public static object Call(object o, string name, params object[] args)
        {
            return o.GetType().GetMethod(name, All).Invoke(o, args);
        }

        public static void Click(object o, string name)
        {
            object c = o.GetType().GetField(name, All).GetValue(o);
            if (c is ToolStripItem) ((ToolStripItem)c).PerformClick();
            else ((Button)c).PerformClick();
        }

        /// <summary>Selects item in the combo box named box.</summary>
        public static void Select(Form f, string box, string item)
        {
            ComboBox b = Get<ComboBox>(f, box);
            b.SelectedIndex = b.Items.IndexOf(item);
        }

        /// <summary>Makes the CAN tab the selected one.</summary>
        public static void SelectCanTab(Form f)
        {
            Get<TabControl>(f, "ConnectTab").SelectedTab = Get<TabPage>(f, "CanPage");
        }

        /// <summary>The five target position boxes, joined by '|'.</summary>
        public static string Target(Form f)
        {
            return string.Join("|", new[] { "textSollBereich", "textSollZeile", "textSollSaule", "textSollPlatz", "textSollEbene" }
                .Select(n => Get<TextBox>(f, n).Text));
        }

        /// <summary>Opens the main window from the program's folder with the settings' defaults.</summary>
        public static TerminalForm Open(bool resetSettings = true)
        {
            if (closer == null)
            {
                closer = new System.Windows.Forms.Timer { Interval = 50 };
                closer.Tick += delegate { CloseMessageBoxes(); };
                closer.Start();
            }
            Environment.CurrentDirectory = AppDir;
            if (resetSettings)
            {
                foreach (SettingsProperty p in Settings.Default.Properties)
                {
                    Settings.Default[p.Name] = TypeDescriptor.GetConverter(p.PropertyType).ConvertFromInvariantString((string)p.DefaultValue);
                }
                Settings.Default.Save();
            }
            Messages.Clear();
            TerminalForm f = new TerminalForm();
            f.Show();
            Pump(100);
            return f;
        }

        /// <summary>Opens the main window with Telegramm CO ticked.</summary>
        public static TerminalForm OpenWithCo()
        {
            TerminalForm f = Open();
            Get<CheckBox>(f, "CoFormatChk").Checked = true;
            return f;
        }

        /// <summary>
        /// Takes the main window's FormClosed handler off and gives it back: it ends the whole
        /// process, which here is the test host.
        /// </summary>
        public static Delegate DetachExit(Form f)
        {
            object key = typeof(Form).GetField("FormClosedEvent", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            EventHandlerList events = (EventHandlerList)typeof(Component).GetProperty("Events", All).GetValue(f, null);
            Delegate exit = events[key];
            events.RemoveHandler(key, exit);
            return exit;
        }

        /// <summary>Disconnects and closes the main window, leaving the test host running.</summary>
        public static void Close(Form f)
        {
            if (Get<bool>(f, "ComConnected") || Get<bool>(f, "CanConnected")) Click(f, "ConnectBtn");
            DetachExit(f);
            f.Close();
        }

        /// <summary>Runs trigger, which shows a modal dialog of type T, and handle on that dialog.</summary>
        public static void Modal<T>(Action trigger, Action<T> handle) where T : Form
        {
            bool done = false;
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 })
            {
                t.Tick += delegate
                {
                    T dialog = Application.OpenForms.OfType<T>().FirstOrDefault(x => x.Visible);
                    if (done || dialog == null) return;
                    done = true;
                    handle(dialog);
                };
                t.Start();
                trigger();
            }
            Assert.True(done);
        }

        /// <summary>Runs trigger, which shows the file dialog d, and picks path in it.</summary>
        public static void ChooseFile(FileDialog d, string path, Action trigger)
        {
            bool done = false;
            using (System.Windows.Forms.Timer t = new System.Windows.Forms.Timer { Interval = 50 })
            {
                t.Tick += delegate
                {
                    Form form = Get<Form>(d, "form");
                    if (done || form == null || !form.Visible) return;
                    done = true;
                    Get<ComboBox>(d, "fileNameComboBox").Text = path;
                    Get<Button>(d, "openSaveButton").PerformClick();
                };
                t.Start();
                trigger();
            }
            Assert.True(done);
        }

        static void CloseMessageBoxes()
        {
            foreach (Form box in Application.OpenForms.Cast<Form>().Where(x => x.GetType().Name == "MessageBoxForm").ToList())
            {
                FieldInfo text = box.GetType().GetField("msgbox_text", All);
                Messages.Add(box.Text + "|" + (text == null ? "" : text.GetValue(box)));
                box.Close();
            }
        }

        /// <summary>Pumps the message loop for ms milliseconds.</summary>
        public static void Pump(int ms)
        {
            WaitFor(() => false, ms);
        }

        /// <summary>Pumps the message loop until done is true or ms have passed.</summary>
        public static bool WaitFor(Func<bool> done, int ms)
        {
            DateTime end = DateTime.Now.AddMilliseconds(ms);
            while (!done())
            {
                if (DateTime.Now > end) return false;
                Application.DoEvents();
                Thread.Sleep(10);
            }
            return true;
        }
    }
}
