using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using App.Diagnostics2;
using Diagnostics.Ui;
using Preferences;
using Sessions2;
using Xunit;
using static EcuDiagnostics.Tests.StartTests;

namespace EcuDiagnostics.Tests
{
    [Collection("AppSettings")]
    public class ShortcutDemoTests
    {
        // A key released anywhere in the window: the form sees it first (KeyPreview) and its KeyUp
        // handler runs the shortcuts.
        static void Press(MainForm form, Keys keys)
        {
            typeof(Control).GetMethod("OnKeyUp", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(keys) });
        }

        static MainForm Start()
        {
            AppSettings.SetVisibleOnStart(false);
            MainForm form = new MainForm();
            IntPtr handle = form.Handle;
            typeof(MainForm).GetMethod("ReloadIfFlagged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, null);
            return form;
        }

        // Ctrl+F10 on the first tab with the sample cable ECU SMP-RAW chosen (SerialProtocolClient,
        // data/make_sample.py) connects in demo mode with no adapter and no simulator: the
        // information tab shows the identification from the session's own frames, the live values
        // change on the data tab (F5), and F11 disconnects.
        [Fact]
        public void CtrlF10RunsTheDemoSessionWithoutAnAdapter()
        {
            try
            {
                using (MainForm form = Start())
                {
                    Assert.True(form.KeyPreview);
                    AppSettings.SetBasePath(AppDomain.CurrentDomain.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar);
                    Choose(Field<DataGridView>(form, "SubGrid"), 1);
                    Choose(Field<DataGridView>(form, "ParameterGrid"), 0);
                    DataGridView systems = Field<DataGridView>(form, "DetailGrid");
                    Choose(systems, Array.IndexOf(Values(systems, "DetailIdColumn"), 4));
                    DataGridView ecus = Field<DataGridView>(form, "MainGrid");
                    Choose(ecus, 0);
                    Assert.Equal(new object[] { "SMP-RAW" }, Values(ecus, "ModuleIdColumn"));

                    Press(form, Keys.F10 | Keys.Control);
                    Assert.True(TraceLogger.IsReady);
                    TabControl tabs = Field<TabControl>(form, "mainTabs");
                    Assert.Same(Field<TabPage>(form, "infoTab"), tabs.SelectedTab);
                    DataGridView info = Field<DataGridView>(form, "GridOne");
                    Assert.Equal(new object[] { "Part number", "Software version" }, Values(info, "lengthColumn"));
                    // The session's first canned frame (1 2 151 50 48 9 37 0 96 101 103 103) read as text
                    // from byte 2, for 10 and 8 bytes.
                    Assert.Equal(new object[] { "20\t%\0`egg", "20\t%\0`eg" }, Values(info, "descriptionColumn"));

                    List<CommandEntry> values = Field<List<CommandEntry>>(form, "GroupTwoRows");
                    values[0].IsSelected = true;
                    values[1].IsSelected = true;
                    Press(form, Keys.F5);
                    Assert.Same(Field<TabPage>(form, "dataTab"), tabs.SelectedTab);
                    // A window not shown raises no SelectedIndexChanged under Mono; the shown one does.
                    typeof(MainForm).GetMethod("OnTabChanged", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(form, new object[] { null, null });
                    string first = Wait(() => values[0].GetValue() + "|" + values[1].GetValue(), v => v != "|");
                    Wait(() => values[0].GetValue() + "|" + values[1].GetValue(), v => v != first);

                    Press(form, Keys.F11);
                    Wait(() => Field<object>(form, "activeSession"), s => s == null);
                    Assert.Same(Field<TabPage>(form, "diagTab"), tabs.SelectedTab);
                }
            }
            finally
            {
                TraceLogger.IsReady = false;
                TraceLogger.IsRunning = false;
            }
        }

        static T Wait<T>(Func<T> read, Func<T, bool> done)
        {
            Stopwatch wait = Stopwatch.StartNew();
            T value = read();
            while (!done(value) && wait.ElapsedMilliseconds < 10000)
            {
                Application.DoEvents();
                value = read();
            }
            Assert.True(done(value));
            return value;
        }

        // The shortcuts act on their own tab only: Ctrl+Shift+F9 puts the ready text in the status
        // line on the first tab, not on another one.
        [Fact]
        public void ShortcutActsOnItsOwnTab()
        {
            using (MainForm form = Start())
            {
                Label status = Field<Label>(form, "statusMessageLabel");
                status.Text = "x";
                Field<TabControl>(form, "mainTabs").SelectedTab = Field<TabPage>(form, "dataTab");
                Press(form, Keys.F9 | Keys.Control | Keys.Shift);
                Assert.Equal("x", status.Text);
                Field<TabControl>(form, "mainTabs").SelectedTab = Field<TabPage>(form, "diagTab");
                Press(form, Keys.F9 | Keys.Control | Keys.Shift);
                Assert.Equal(Field<string>(form, "readyStatus") ?? "", status.Text);
            }
        }
    }
}
