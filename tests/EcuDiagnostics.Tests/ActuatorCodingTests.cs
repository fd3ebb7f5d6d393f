using System;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Prompts;
using Diagnostics.Ui;
using Core;
using EcuDiagnostics.Support;
using Resources2;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class ActuatorCodingTests
    {
        // The sample ECU SMP-EXT connected as in ConnectTests; each result the session reports
        // (MessageReceived, as the main window's prompts get it) goes to results.
        static SessionBase ConnectSample(AdapterSimulator simulator, List<MessageEvents.MessageEventArgs> results, AutoResetEvent reported)
        {
            SessionBase session = ConnectTests.CreateSample(simulator.Port, "7E07E8", true);
            session.MessageReceived += (sender, e) => { results.Add(e); reported.Set(); };
            Assert.True(ConnectTests.Connect(session, new List<bool>()));
            return session;
        }

        // The aux and hook grids show their items' names: their name columns bind TableDataRowP by
        // DataPropertyName markers that marker-forms.tsv makes one.
        [Fact]
        public void AuxAndHookGridsShowTheItemNames()
        {
            using (MainForm form = new MainForm())
            {
                IntPtr handle = form.Handle;
                foreach (string[] grid in new[] { new[] { "GridThree", "fieldColumn", "3" }, new[] { "GridFour", "sortColumn", "4" } })
                {
                    DataGridView view = (DataGridView)Field(form, grid[0]);
                    List<CommandEntry> items = ConnectTests.Items(int.Parse(grid[2]));
                    items[0].Name = "item";
                    view.DataSource = EcuScanUtilities.ToTableRowsP(items);
                    Assert.Equal("item", view.Rows[0].Cells[((DataGridViewColumn)Field(form, grid[1])).Name].Value);
                }
            }
        }

        static object Field(MainForm form, string name)
        {
            return typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        // An actuator test of the aux tab (F10, EditSelectedRecord): the session sends each of its
        // requests; the ECU acknowledges and remembers them, and the window is told it worked. A test
        // the ECU does not know gets its negative reply, which the window shows.
        [Fact]
        public void ActuatorTestIsAcknowledgedAndAnUnknownOneRefused()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                List<MessageEvents.MessageEventArgs> results = new List<MessageEvents.MessageEventArgs>();
                AutoResetEvent reported = new AutoResetEvent(false);
                SessionBase session = ConnectSample(simulator, results, reported);
                List<CommandEntry> tests = ConnectTests.Items(3);
                session.StartCommandThread(tests[0]);
                Assert.True(reported.WaitOne(10000));
                Assert.True(results[0].Success());
                Assert.Equal(new[] { "2F 10 01 03 01", "2F 10 01 00" }, simulator.Ecus[0].ActuatorLog.ConvertAll(EcuScanUtilities.BytesToHex));

                session.StartCommandThread(tests[2]);
                Assert.True(reported.WaitOne(10000));
                Assert.False(results[1].Success());
                Assert.Equal("03 7F 2F 31", results[1].Detail());
                Assert.Equal(2, simulator.Ecus[0].ActuatorLog.Count);
                session.Disconnect(false, true);
            }
            finally
            {
                simulator.Stop();
            }
        }

        // An adjustment of the hook tab (F10, OnActionClick): the user's choice in PromptForm (its
        // key 2) picks the request that writes the coding; the ECU keeps it and reads it back changed.
        [Fact]
        public void AdjustmentChosenInThePromptWritesTheCoding()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                List<MessageEvents.MessageEventArgs> results = new List<MessageEvents.MessageEventArgs>();
                AutoResetEvent reported = new AutoResetEvent(false);
                SessionBase session = ConnectSample(simulator, results, reported);
                CommandEntry coding = ConnectTests.Items(4)[0];
                Assert.Equal("00 00", session.ParseResponse(coding.Frames[2], FeatureFlags.GetString2(36), coding.Offset, coding.Length, null, ""));
                using (PromptForm prompt = new PromptForm(coding.Description, FeatureFlags.GetString2(44), "", coding, session))
                {
                    typeof(PromptForm).GetMethod("SelectOption", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(prompt, new object[] { 1 });
                    Assert.True(reported.WaitOne(10000));
                }
                Assert.True(results[0].Success());
                Assert.Equal(new byte[] { 0x00, 0x02 }, simulator.Ecus[0].Coding[0x0110]);
                Assert.Equal("00 02", session.ParseResponse(coding.Frames[2], FeatureFlags.GetString2(36), coding.Offset, coding.Length, null, ""));
                session.Disconnect(false, true);
            }
            finally
            {
                simulator.Stop();
            }
        }
    }
}
