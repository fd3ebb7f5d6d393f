using System;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using App.Diagnostics2;
using App.Messages;
using Diagnostics.Ui;
using FtpReceiver;
using PdfSharp.Pdf.IO;
using Preferences;
using Xunit;

namespace EcuDiagnostics.Tests
{
    // Alone: these tests use the settings, the log and the FTP stand-in's port, which the send
    // button's test in WindowTests expects unused.
    [CollectionDefinition("TraceAndLog", DisableParallelization = true)]
    public class TraceAndLogCollection
    {
    }

    [Collection("TraceAndLog")]
    public class TraceAndLogTests
    {
        static void Run(MainForm form, string handler, params object[] arguments)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, arguments);
        }

        static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ecu-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            return folder;
        }

        // A session's lines go to the trace as the window's connect adds them (level 2); its
        // disconnect (StopScan) writes them to a file in the trace folder of the settings for a
        // registered user only: an unregistered user's session leaves no trace file.
        [Fact]
        public void DisconnectWritesNoTraceForAnUnregisteredUser()
        {
            string folder = NewFolder();
            try
            {
                AppSettings.SetSecondaryDelimiter(folder + Path.DirectorySeparatorChar);
                TraceLogger.ResetTraceBuffers();
                TraceLogger.Session = "SMP-EXT";
                TraceLogger.AppendLog("SMPEXT0001 identification", 2);
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    Run(form, "StopScan", true);
                }
                Assert.Empty(Directory.GetFiles(folder));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        // The send button uploads the log as UTF-16 to the FTP URL of its marker form (the
        // stand-in on this machine) and empties it; when the upload fails the log is kept for
        // another try.
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void SendButtonUploadsTheLogAndKeepsItWhenTheUploadFails(bool receiverRunning)
        {
            string folder = NewFolder();
            Uri url = new Uri(StringTable.GetString(124185));
            UploadReceiver receiver = receiverRunning ? new UploadReceiver(url.Port, folder).Start() : null;
            try
            {
                TraceLogger.ResetLogBuffer();
                TraceLogger.AppendLog("SMPEXT0001 identification", 0);
                string log = TraceLogger.GetLogText();
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    Run(form, "ShowProgressAndLoad", null, EventArgs.Empty);
                }
                string kept = Path.Combine(folder, url.AbsolutePath.TrimStart('/'));
                if (receiverRunning)
                {
                    Assert.Equal(log, Encoding.Unicode.GetString(File.ReadAllBytes(kept)));
                    Assert.Equal(0, TraceLogger.GetLogLength());
                }
                else
                {
                    Assert.False(File.Exists(kept));
                    Assert.StartsWith(log, TraceLogger.GetLogText());
                }
            }
            finally
            {
                receiver?.Stop();
                Directory.Delete(folder, true);
            }
        }

        // After a session whose trace is long enough, the hint panel writes the trace as a PDF
        // report named after the session, next to the program's folder.
        [Fact]
        public void HintPanelWritesThePdfReportOfTheSession()
        {
            TraceLogger.ResetTraceBuffers();
            TraceLogger.Session = "SMP-EXT-report";
            TraceLogger.AppendLog("SMPEXT0001 identification of the sample engine control unit", 2);
            string fileName = AppSettings.BasePath() + TraceLogger.Session + StringTable.GetString(109519);
            try
            {
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    Run(form, "StopScan", true);
                    // The window is not shown in tests, and a control of a hidden window is never
                    // Visible: the panel is taken out of it so that its Visible is its own.
                    Panel hintPanel = (Panel)typeof(MainForm).GetField("hintPanel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
                    hintPanel.Parent.Controls.Remove(hintPanel);
                    Assert.True(hintPanel.Visible);
                    Run(form, "ExportPdfReport", hintPanel, EventArgs.Empty);
                }
                Assert.True(PdfReader.Open(fileName, PdfDocumentOpenMode.Import).PageCount >= 1);
            }
            finally
            {
                File.Delete(fileName);
            }
        }
    }
}
