using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using App.Diagnostics2;
using App.Messages;
using Localization;
using Preferences;
using Resources2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class ScanTests
    {
        static object Field(ScanForms.ScanForm form, string name)
        {
            return typeof(ScanForms.ScanForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // Runs the UI until the window's worker has finished and handed its end to the form.
        static void Pump(ScanForms.ScanForm form, Func<bool> done)
        {
            DateTime limit = DateTime.Now.AddSeconds(120);
            while (!done() && DateTime.Now < limit)
            {
                Application.DoEvents();
                Thread.Sleep(20);
            }
            Assert.True(done());
        }

        // The scan as the window runs it once shown (the unregistered user's window, which reads no
        // faults), over the TCP adapter of the settings against the simulated car: its K-line units
        // SMP-MRS (address 18) and SMP-VAR (28), each with a stored fault. The rest of the table's
        // units do not answer.
        static string Scan(AdapterSimulator simulator, ScanForms.ScanForm form)
        {
            AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
            AppSettings.SetChannelNumber(0, 9);
            AppSettings.SetChannelLabel(0, FeatureFlags.GetString2(4448) + "127.0.0.1" + FeatureFlags.GetString2(2852) + simulator.Port);
            AppSettings.SetChannelNumber(1, 0);
            form.Show();
            Pump(form, () => (bool)Field(form, "scanFinished") && !((Control)Field(form, "progressBar")).Visible);
            return (string)Field(form, "logText");
        }

        static int Count(string text, string part)
        {
            return Regex.Matches(text, Regex.Escape(part)).Count;
        }

        // The window lists the units that answer, with the description and module the sample
        // database gives their ECU code, their identification and their faults with the fault
        // file's texts; the table's units that answer nothing are left out.
        [Fact]
        public void ScanListsTheCarsUnitsWithIdentificationAndFaultTexts()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                using (ScanForms.ScanForm form = new ScanForms.ScanForm(false))
                {
                    string text = Scan(simulator, form);
                    Assert.Equal(2, Count(text, LocalizedTextLoader.GetCodedText(10455, StringTable.GetString(122327))));
                    Assert.Contains("Body (K-line scan)" + Environment.NewLine, text);
                    Assert.Contains("SMP-MRS-PART-01", text);
                    Assert.DoesNotContain("Fuel level sensor", text);
                    Assert.Contains("ABS (CAN)" + Environment.NewLine, text);
                    Assert.Contains("SMP-VAR-PART-01", text);
                    Assert.False(((Control)Field(form, "clearFaultsButton")).Visible);
                }
            }
            finally
            {
                TraceLogger.IsDirty = false;
                simulator.Stop();
            }
        }

        // A unit that refuses the diagnostic session is not listed; the scan goes on to the next.
        [Fact]
        public void RefusedIdentifyLeavesTheUnitOut()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                simulator.Ecus.Single(ecu => ecu.Definition.Name.StartsWith("SMP-MRS")).Refused.Add(0x10);
                using (ScanForms.ScanForm form = new ScanForms.ScanForm(false))
                {
                    string text = Scan(simulator, form);
                    Assert.DoesNotContain("Body (K-line scan)", text);
                    Assert.Contains("ABS (CAN)" + Environment.NewLine, text);
                }
            }
            finally
            {
                TraceLogger.IsDirty = false;
                simulator.Stop();
            }
        }
    }
}
