using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Core;
using Diagnostics.Ui;
using Preferences;
using Protocol2;
using Resources2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class FaultTests
    {
        static object Call(MainForm form, string name, params object[] args)
        {
            return typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        static FieldInfo Field(string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic);
        }

        // One tick of pendingTimer shows what the last poll read and starts the next poll; the
        // next tick after that poll shows its list.
        static DataGridView Tick(MainForm form)
        {
            Call(form, "RefreshScanResults", null, EventArgs.Empty);
            Thread.Sleep(1500);
            Call(form, "RefreshScanResults", null, EventArgs.Empty);
            Application.DoEvents();
            return (DataGridView)Field("checkGrid").GetValue(form);
        }

        // The pending tab of a connected SMP-EXT: its stored fault with the state and the text of
        // the fault file (data/make_sample.py), then the clear button's path (RunProtocolSetup,
        // WaitAndShutdown, the session's clear) and an empty list, which the ECU keeps.
        [Fact]
        public void PendingTabListsTheFaultsWithTheirTextsAndTheClearEmptiesIt()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            AppSettings.SetVisibleOnStart(false);
            try
            {
                using (MainForm form = new MainForm())
                {
                    IntPtr handle = form.Handle;
                    Call(form, "ReloadIfFlagged");
                    SessionBase session = ConnectTests.CreateSample(simulator.Port, "7E07E8", true);
                    Assert.True(ConnectTests.Connect(session, new List<bool>()));
                    Field("activeSession").SetValue(form, session);
                    Call(form, "LoadParameters", "SMP-EXT");
                    TabPage pendingTab = (TabPage)Field("pendingTab").GetValue(form);
                    Call(form, "EnsureTabVisible", pendingTab);
                    ((TabControl)Field("mainTabs").GetValue(form)).SelectedTab = pendingTab;

                    DataGridView grid = Tick(form);
                    Assert.Equal(1, grid.Rows.Count);
                    Assert.Equal("01 00", ((TableDataRowE)grid.Rows[0].DataBoundItem).getDataItem().Code);
                    Assert.EndsWith(FeatureFlags.GetString2(1136) + "Air mass sensor circuit", (string)grid.Rows[0].Cells[0].Value);
                    Assert.Equal(FeatureFlags.GetString2(360), grid.Rows[0].Cells[2].Value);
                    Button clearButton = (Button)Field("clearButton").GetValue(form);
                    Assert.True(clearButton.Enabled);

                    Call(form, "RunProtocolSetup", null, EventArgs.Empty);
                    Assert.Empty(simulator.Ecus[0].FaultCodes);
                    Assert.Equal(0, Tick(form).Rows.Count);
                    Assert.False(clearButton.Enabled);
                    session.Disconnect(false, true);
                }
            }
            finally
            {
                simulator.Stop();
            }
        }

        // The code, its prefix (top two bits), failure type and state bits of a fault as the ECU
        // reports it (code, code, type, status), read from SMP-VAR's session.
        [Theory]
        [InlineData(new byte[] { 0x50, 0x35, 0x00, 0x08 }, "50 35", "#30810 35#215200", false, "#320#44#328#44", "#360", "")]
        [InlineData(new byte[] { 0xC1, 0x23, 0x13, 0x89 }, "C1 23", "#31601 23#215213", true, "#324#44#332#44", "#364", "#368")]
        public void FaultCodeDecodingAndStateBits(byte[] stored, string code, string displayCode, bool active, string details, string state, string lamp)
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.Ecus[1].FaultCodes[0] = stored;
            try
            {
                SessionBase session = ConnectTests.CreateSample(simulator.Port, "7E17E9", true, 2308, 5072);
                Assert.True(ConnectTests.Connect(session, new List<bool>()));
                Reading fault = session.ReadRecords().Single();
                session.Disconnect(false, true);
                Assert.Equal(new object[] { code, displayCode, active, details, state, lamp }, new object[] { fault.Code, fault.DisplayCode, fault.IsActive, fault.Details, fault.StatusText, fault.CountText });
            }
            finally
            {
                simulator.Stop();
            }
        }

        // An ECU that refuses the clear (7F 14) keeps its faults, and the next reading lists them.
        [Fact]
        public void RefusedClearLeavesTheFaults()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            simulator.Ecus[0].Refused.Add(0x14);
            try
            {
                SessionBase session = ConnectTests.CreateSample(simulator.Port, "7E07E8", true);
                Assert.True(ConnectTests.Connect(session, new List<bool>()));
                session.Reset();
                Assert.Equal("01 00", session.ReadRecords().Single().Code);
                session.Disconnect(false, true);
            }
            finally
            {
                simulator.Stop();
            }
        }
    }
}
