using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using Diagnostics.Ui;
using Preferences;
using Prompts;
using Resources2;
using Simulator;
using Xunit;
using static EcuDiagnostics.Tests.StartTests;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class MainWindowConnectTests
    {
        static void Run(MainForm form, string handler)
        {
            typeof(MainForm).GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
        }

        // The connect button with a sample ECU chosen on the first tab and the TCP adapter of the
        // settings: StartScan waits on its prompt while ExecuteCommand connects, then the
        // information tab shows the identification the simulated ECU reports; the disconnect
        // button ends the session and brings the first tab and its buttons back. The window's
        // init picks the session: SMP-EXT (pin variant 6) ExtendedSession, SMP-DEF (protocol 20,
        // init 3756) DefaultSession, SMP-FRM (protocol 16, init 3776) FramedSession.
        [Theory]
        [InlineData(0, 0, "SMP-EXT", "SMPEXT0001")]
        [InlineData(1, 0, "SMP-DEF", "SMPDEF0003")]
        [InlineData(1, 1, "SMP-FRM", "SMPFRM0004")]
        public void ChosenEcuConnectsShowsItsIdentificationAndDisconnects(int model, int system, string module, string code)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                AppSettings.SetVisibleOnStart(false);
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    typeof(MainForm).GetMethod("ReloadIfFlagged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
                    AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                    AppSettings.SetChannelNumber(0, 9);
                    AppSettings.SetChannelLabel(0, FeatureFlags.GetString2(4448) + "127.0.0.1" + FeatureFlags.GetString2(2852) + simulator.Port);
                    AppSettings.SetChannelNumber(1, 0);
                    Choose(Field<DataGridView>(form, "SubGrid"), 0);
                    Choose(Field<DataGridView>(form, "ParameterGrid"), model);
                    Choose(Field<DataGridView>(form, "DetailGrid"), system);
                    DataGridView ecus = Field<DataGridView>(form, "MainGrid");
                    Assert.Equal(new object[] { module }, Values(ecus, "ModuleIdColumn"));
                    Choose(ecus, 0);

                    Run(form, "StartScan");
                    TabControl tabs = Field<TabControl>(form, "mainTabs");
                    Assert.Same(Field<TabPage>(form, "infoTab"), tabs.SelectedTab);
                    DataGridView info = Field<DataGridView>(form, "GridOne");
                    Assert.Equal(new object[] { "Part number", "Software version" }, Values(info, "lengthColumn"));
                    Assert.Equal(code, Values(info, "descriptionColumn")[0]);

                    // An actuator test of the aux tab (its write button), confirmed in its first
                    // prompt: the session's result reaches the next prompt through BroadcastMessage
                    // with its buttons on, so the prompt's yes button closes it.
                    Field<DataGridView>(form, "GridThree").Rows[0].Selected = true;
                    bool answered = false;
                    Stopwatch shown = Stopwatch.StartNew();
                    Timer answer = new Timer { Interval = 200 };
                    answer.Tick += (sender, e) =>
                    {
                        CountdownPrompt prompt = Field<CountdownPrompt>(form, "confirmDialog");
                        if (prompt != null && (prompt.PrimaryText == FeatureFlags.GetString2(66616) || prompt.PrimaryText == FeatureFlags.GetString2(380)))
                        {
                            answered = prompt.PrimaryText == FeatureFlags.GetString2(380);
                            ((Button)typeof(CountdownPrompt).GetField("buttonYes", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(prompt)).PerformClick();
                        }
                        if (prompt != null && shown.ElapsedMilliseconds > 15000)
                        {
                            prompt.Close();
                        }
                    };
                    answer.Start();
                    Run(form, "EditSelectedRecord");
                    answer.Stop();
                    Assert.True(answered);
                    Assert.True(shown.ElapsedMilliseconds < 15000);

                    Run(form, "ShowScanError");
                    Stopwatch wait = Stopwatch.StartNew();
                    while (Field<object>(form, "activeSession") != null && wait.ElapsedMilliseconds < 10000)
                    {
                        Application.DoEvents();
                    }
                    Assert.Same(Field<TabPage>(form, "diagTab"), tabs.SelectedTab);
                    Assert.True(Field<Button>(form, "stopButton").Enabled);
                }
            }
            finally
            {
                simulator.Stop();
            }
        }
    }
}
