using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Diagnostics.Ui;
using Preferences;
using Prompts2;
using Serial.Monitor;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class WindowTests
    {
        static object Member(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(owner);
        }

        static void Run(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(owner, args);
        }

        // While the modal window that the main window's handler opens is up, each tick hands it
        // to look; look returns true once it is done with it.
        static System.Windows.Forms.Timer WhileOpen<T>(Func<T, bool> look) where T : Form
        {
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (sender, e) =>
            {
                T window = Application.OpenForms.OfType<T>().FirstOrDefault();
                if (window != null && look(window))
                {
                    timer.Stop();
                }
            };
            timer.Start();
            return timer;
        }

        // connectButton2 (MarkChangedAndSave) opens the serial monitor on the first serial slot;
        // Begin runs the adapter dialogue and then shows what the adapter streams, here the
        // simulator on a pseudo-terminal (stubs/PtySerial lets Mono open it).
        [Fact]
        public void SerialMonitorShowsTheAdapterTraffic()
        {
            string pty = Path.Combine(Path.GetTempPath(), "ecu-monitor-" + Guid.NewGuid().ToString("N"));
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.ServePty(pty);
            for (int i = 0; i < 50 && !File.Exists(pty); i++)
            {
                Thread.Sleep(100);
            }
            AppSettings.SetVisibleOnStart(false);
            AppSettings.SetChannelNumber(0, 2);
            AppSettings.SetChannelLabel(0, pty);
            AppSettings.SetChannelBaudRate(0, 38400);
            string shown = "";
            DateTime end = DateTime.Now.AddSeconds(20);
            try
            {
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    using (WhileOpen<SerialMonitorForm>(monitor =>
                    {
                        if (shown == "")
                        {
                            Run(monitor, "buttonBegin_Click", null, EventArgs.Empty);
                        }
                        shown = ((TextBox)Member(monitor, "textBoxInfo")).Text + " ";
                        if (shown.Contains("02 7E 00") || DateTime.Now > end)
                        {
                            monitor.Close();
                            return true;
                        }
                        return false;
                    }))
                    {
                        Run(form, "MarkChangedAndSave", null, EventArgs.Empty);
                    }
                }
            }
            finally
            {
                simulator.Stop();
            }
            Assert.Contains("#162569#180", shown);
            Assert.Contains("#162596#1012\n#188", shown);
            Assert.Contains("02 7E 00", shown);
        }

        // The send-log button (ShowProgressAndLoad) opens the timed prompt as progressDialog; the
        // upload thread reports into it and closes it. No FTP stand-in listens at its address here,
        // so the upload fails and the prompt shows the failure that the code reports.
        [Fact]
        public void TimedPromptShowsTheUploadProgress()
        {
            AppSettings.SetVisibleOnStart(false);
            string header = null;
            using (MainForm form = new MainForm())
            {
                IntPtr handle = form.Handle;
                using (WhileOpen<TimedPromptForm>(prompt =>
                {
                    header = prompt.GetHeaderText();
                    return false;
                }))
                {
                    Run(form, "ShowProgressAndLoad", null, EventArgs.Empty);
                }
                Assert.Null(Member(form, "progressDialog"));
            }
            Assert.Equal("#66596", header);
        }
    }
}
