using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using App.Charts;
using App.Details;
using App.Diagnostics2;
using Diagnostics.Ui;
using App.Recording;
using Preferences;
using Resources2;
using Sessions2;
using Simulator;
using Xunit;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class LiveDataTests
    {
        static T Field<T>(MainForm form, string name)
        {
            return (T)typeof(MainForm).GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(form);
        }

        static void Call(MainForm form, string name, params object[] args)
        {
            typeof(MainForm).GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, args);
        }

        // Runs the window's handler while a timer answers the modal dialog it opens.
        static void WithDialog(Action handler, Action<Form> answer)
        {
            Timer timer = new Timer { Interval = 1000 };
            timer.Tick += (sender, e) =>
            {
                foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Modal && f.Visible).ToList())
                {
                    answer(dialog);
                }
            };
            timer.Start();
            try
            {
                handler();
            }
            finally
            {
                timer.Stop();
            }
        }

        static void Wait(int milliseconds)
        {
            DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
            while (DateTime.Now < end)
            {
                Application.DoEvents();
                System.Threading.Thread.Sleep(20);
            }
        }

        // A folder of its own for the file: Mono's file dialog lists the folder on a thread that
        // a click while it still runs waits for.
        static string Folder()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName + Path.DirectorySeparatorChar;
        }

        static MainForm Start()
        {
            // The start reads the saved settings, which other runs share: no disclaimer.
            AppSettings.SetVisibleOnStart(false);
            AppSettings.SaveSettings();
            TraceLogger.Records.Clear();
            TraceLogger.RecordIndex = 0;
            MainForm form = new MainForm();
            IntPtr handle = form.Handle;
            Call(form, "ReloadIfFlagged");
            return form;
        }

        // The sample ECU SMP-EXT (the first ECU of the first model) over the simulator: two
        // entries marked on the extended tab show in the data tab's gauges, and the engine speed
        // the simulated ECU varies changes there.
        [Fact]
        public void ChosenEntriesShowChangingValuesInTheGauges()
        {
            AdapterSimulator simulator = new AdapterSimulator(0).Start();
            try
            {
                using (MainForm form = Start())
                {
                    AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                    AppSettings.SetChannelNumber(0, 9);
                    AppSettings.SetChannelLabel(0, FeatureFlags.GetString2(4448) + "127.0.0.1" + FeatureFlags.GetString2(2852) + simulator.Port);
                    AppSettings.SetChannelNumber(1, 0);
                    Call(form, "StartScan", null, null);
                    Assert.NotNull(Field<object>(form, "activeSession"));
                    TabControl tabs = Field<TabControl>(form, "mainTabs");
                    tabs.SelectedTab = Field<TabPage>(form, "extendedTab");
                    Call(form, "OnGridCellClick", null, new DataGridViewCellEventArgs(0, 0));
                    Call(form, "OnGridCellClick", null, new DataGridViewCellEventArgs(0, 1));
                    tabs.SelectedTab = Field<TabPage>(form, "dataTab");
                    // The tabs of a window not shown have no handle, and Mono raises no
                    // SelectedIndexChanged for them.
                    Call(form, "OnTabChanged", null, null);
                    ItemDetailPanel[] gauges = Field<TableLayoutPanel>(form, "gaugePanel").Controls.Cast<ItemDetailPanel>().ToArray();
                    Assert.Equal(2, gauges.Length);
                    Wait(1500);
                    string[] first = gauges.Select(Value).ToArray();
                    Wait(1500);
                    string[] second = gauges.Select(Value).ToArray();
                    Assert.EndsWith("rpm", first[0]);
                    Assert.EndsWith("C", first[1]);
                    Assert.NotEqual(first[0], second[0]);
                    Call(form, "ShowScanError", null, null);
                    Wait(1500);
                    Assert.Null(Field<object>(form, "activeSession"));
                }
            }
            finally
            {
                TraceLogger.IsRunning = false;
                simulator.Stop();
            }
        }

        static string Value(ItemDetailPanel gauge)
        {
            // Painted as the shown window paints it: the gauge takes its entry's value then.
            gauge.DrawToBitmap(new System.Drawing.Bitmap(gauge.Width, gauge.Height), gauge.ClientRectangle);
            return ((Label)typeof(ItemDetailPanel).GetField("detailLabel", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(gauge)).Text;
        }

        static ChannelSet Recording()
        {
            CommandEntry speed = new CommandEntry { Name = "Engine speed", DisplayUnit = "rpm", Format = FeatureFlags.GetString2(52) };
            CommandEntry temperature = new CommandEntry { Name = "Coolant temperature", DisplayUnit = "C", Format = FeatureFlags.GetString2(52) };
            ChannelSet set = new ChannelSet("run", new List<CommandEntry> { speed, temperature });
            speed.SetValue("800");
            temperature.SetValue("85.5");
            set.AddSample(1250, "");
            speed.SetValue("1600");
            temperature.SetValue("-7");
            set.AddSample(2500, "P0100");
            return set;
        }

        // A recording written by the export is read back by the import as an equal set, placed
        // before the live set and shown.
        [Fact]
        public void ExportedRecordingImportsWithTheSameValues()
        {
            string file = Folder() + "run.csv";
            try
            {
                using (MainForm form = Start())
                {
                    AppSettings.SetCaption(FeatureFlags.GetString2(66864));
                    ChannelSet recorded = Recording();
                    TraceLogger.Records.Add(recorded);
                    TraceLogger.Records.Add(new ChannelSet("live", new List<CommandEntry>()));
                    ComboBox sets = Field<ComboBox>(form, "SetSelector");
                    sets.Items.Add(recorded.Name);
                    sets.Items.Add("live");
                    Call(form, "ExportLog", file);
                    Field<OpenFileDialog>(form, "OpenDialog").FileName = file;
                    int dialogs = 0;
                    WithDialog(() => Call(form, "ImportCsvFile", null, null), dialog =>
                    {
                        dialogs++;
                        dialog.AcceptButton.PerformClick();
                    });

                    // The file dialog, and no error box.
                    Assert.Equal(1, dialogs);
                    Assert.Equal(3, TraceLogger.Records.Count);
                    ChannelSet imported = TraceLogger.Records[1];
                    Assert.Same(imported, TraceLogger.CurrentRecord());
                    Assert.Equal("run.csv", sets.SelectedItem);
                    Assert.Equal(recorded.Names, imported.Names);
                    Assert.Equal(recorded.Units, imported.Units);
                    Assert.Equal(recorded.Records.Select(r => r.Time), imported.Records.Select(r => r.Time));
                    Assert.Equal(recorded.Records.SelectMany(r => r.Values), imported.Records.SelectMany(r => r.Values));
                    Assert.Equal(recorded.Records.Select(r => r.Marker), imported.Records.Select(r => r.Marker));
                    Assert.Equal(2, Field<TableLayoutPanel>(form, "gaugePanel").Controls.Count);
                }
            }
            finally
            {
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }

        // The chart plots against the channel chosen in its selector (its first entry is the time
        // plot); when the recording's channel list changes, that channel stays chosen.
        [Fact]
        public void ChartKeepsTheChosenChannelWhenTheChannelsChange()
        {
            ChannelSet recorded = Recording();
            TraceLogger.Records.Clear();
            TraceLogger.RecordIndex = 0;
            TraceLogger.Records.Add(recorded);
            using (PriceChart chart = new PriceChart(0) { Size = new Size(600, 200) })
            {
                ComboBox selector = (ComboBox)typeof(PriceChart).GetField("channelSelector", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(chart);
                selector.SelectedItem = "Coolant temperature";
                CommandEntry voltage = new CommandEntry { Name = "Battery voltage", DisplayUnit = "V", Format = FeatureFlags.GetString2(52) };
                TraceLogger.Records[0] = new ChannelSet("run", recorded.Entries.Concat(new[] { voltage }).ToList());
                typeof(PriceChart).GetMethod("DrawGraph", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(chart, new object[] { Graphics.FromImage(new Bitmap(600, 200)) });
                Assert.Equal(4, selector.Items.Count);
                Assert.Equal("Coolant temperature", selector.SelectedItem);
            }
            TraceLogger.Records.Clear();
        }

        // A value is read from the reply bytes after the count byte, the service and the
        // identifier: big-endian, times the factor, plus the offset, with the format's decimals.
        // A negative reply or one too short for the offset gives the default text.
        [Theory]
        [InlineData(new byte[] { 5, 0x62, 0xF4, 0x0C, 0x12, 0x34 }, ",0,0.25,0", 2, "1165")]
        [InlineData(new byte[] { 4, 0x62, 0xF4, 0x05, 0x1E }, ",0,1,-40", 1, "-10")]
        [InlineData(new byte[] { 5, 0x62, 0xF4, 0x42, 0x30, 0x39 }, ",2,0.01,0", 2, "1.23")]
        [InlineData(new byte[] { 3, 0x7F, 0x22, 0x31 }, ",0,1,0", 1, "#58")]
        [InlineData(new byte[] { 3, 0x62, 0xF4, 0x0C }, ",0,1,0", 2, "#58")]
        public void ValueIsDecodedFromTheReplyBytes(byte[] reply, string scaling, int length, string value)
        {
            App.Sessions.Extended.ExtendedSession session = new App.Sessions.Extended.ExtendedSession();
            Assert.Equal(value, session.ExtractField(reply, FeatureFlags.GetString2(52) + scaling, 1, length, new string[0], ""));
        }

        // A line whose time is no number, or that lacks a value, ends the import with the error
        // box after the file dialog, and no set is added.
        [Theory]
        [InlineData("x")]
        [InlineData("2.5")]
        public void BadCsvLineAddsNoSet(string badLine)
        {
            string file = Folder() + "bad.csv";
            try
            {
                using (MainForm form = Start())
                {
                    AppSettings.SetCaption(";");
                    File.WriteAllLines(file, new[] { "run;Engine speed;" + FeatureFlags.GetString2(67244) + ";" + FeatureFlags.GetString2(67248), ";rpm;;", "1.25;800;;", badLine + (badLine == "x" ? ";900" : "") });
                    TraceLogger.Records.Add(new ChannelSet("live", new List<CommandEntry>()));
                    Field<ComboBox>(form, "SetSelector").Items.Add("live");
                    Field<OpenFileDialog>(form, "OpenDialog").FileName = file;
                    int dialogs = 0;
                    WithDialog(() => Call(form, "ImportCsvFile", null, null), dialog =>
                    {
                        dialogs++;
                        dialog.AcceptButton.PerformClick();
                    });
                    Assert.Equal(2, dialogs);
                    Assert.Single(TraceLogger.Records);
                    Assert.Single(Field<ComboBox>(form, "SetSelector").Items);
                }
            }
            finally
            {
                AppSettings.SetCaption(FeatureFlags.GetString2(66864));
                Directory.Delete(Path.GetDirectoryName(file), true);
            }
        }
    }
}
