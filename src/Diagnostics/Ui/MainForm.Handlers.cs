using App.Diagnostics2;
using App.Messages;
using App.Recording;
using EcuDiagnostics.Support;
using Localization;
using PdfSharp.Pdf;
using Preferences;
using Prompts;
using Prompts2;
using Protocol2;
using Resources2;
using Sessions2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using ValueDataViewer;

namespace Diagnostics.Ui
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            this.GroupOneRows = new List<CommandEntry>();
            this.GroupTwoRows = new List<CommandEntry>();
            this.GroupThreeRows = new List<CommandEntry>();
            this.GroupFourRows = new List<CommandEntry>();
            this.GroupNineRows = new List<CommandEntry>();
            this.faultCodes = new List<Reading>();
            this.messages = new List<string>();
            this.SimpleValues = new List<SimpleValueData>();
            // The keys of the ten value texts: OnFormClosing stores slots 0 to 9 from SimpleValues
            // in this order, and the digit keys of the data tab pick them.
            this.attemptCounts = new int[] { 0, 1, 2, 3, 4, 5, 6, 7, 8, 9 };
            // A module row is shown in navy when its flag cell holds the value that makes
            // LoadSelectedModule set IsActive.
            this.expectedValue = FeatureFlags.GetString2(164);
            // The same registration code prefix that LoadMainScreen treats apart further down.
            this.excludedPrefix = FeatureFlags.GetString2(66632);
            this.limitMessageFormat = "";
            this.softwareVersion = "";
            this.alertMessageFormat = "";
            this.calibrationId = "";
            this.readyStatus = "";
            this.logFilePath = "";
            this.failureMessage = "";
            this.InitializeComponents();
            // Mono draws no cell text that is taller than its row, and does not grow the rows to
            // their font (AutoSizeRowsMode) as .NET does: the grids' rows get their font's height.
            foreach (Control control in MainForm.CollectControlsRecursive(this))
            {
                DataGridView grid = control as DataGridView;
                if (grid != null)
                {
                    grid.RowTemplate.Height = Math.Max(grid.RowTemplate.Height, (grid.RowTemplate.DefaultCellStyle.Font ?? grid.DefaultCellStyle.Font).Height + 6);
                }
            }
        }
        /// <summary>
        /// The start runs once the window is shown: the progress overlay covers the tabs until
        /// LoadMainScreen hides it, and the last chosen ECU is selected again afterwards.
        /// </summary>
        private void OnFormLoad(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2016))
            {
                return;
            }
            this.mainTabs.Visible = false;
            this.actionPanel.Visible = true;
            this.progressLabel.Visible = true;
            Application.DoEvents();
            this.ReloadIfFlagged();
            // RestoreSelection needs at least one row in SubGrid.
            if (this.SubGrid.Rows.Count > 0)
            {
                this.RestoreSelection();
            }
        }
        private void StartSession(string moduleName)
        {
            if (FeatureFlags.IsEnabled(2020))
            {
                return;
            }
            // Nothing sets IsStopping, so this path is not taken; it keeps the same start checks.
            TraceLogger.AppendLog(moduleName, 0);
            this.ConnectAndLoad(moduleName);
        }
        /// <summary>
        /// Runs only for a registered start: the options that are limited to it are switched on.
        /// </summary>
        private void ConfigureChannels()
        {
            if (FeatureFlags.IsEnabled(2024))
            {
                return;
            }
            this.AutoSelectCheck.Enabled = true;
            this.editCheck.Enabled = true;
        }
        private void OnTabChanged(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2028))
            {
                return;
            }
            // The sessions poll live values only while IsRunning is set, that is while the data
            // tab or the extended tab (its value column and value list) is shown; on the other
            // tabs the port is free for fault reads and commands.
            TraceLogger.IsRunning = (this.mainTabs.SelectedTab == this.dataTab || this.mainTabs.SelectedTab == this.extendedTab);
            // The data tab shows the entries chosen on the extended tab: its last set takes them
            // (a recording keeps its own), with the rates the session's cycle allows.
            if (this.mainTabs.SelectedTab == this.dataTab && !TraceLogger.IsEnabled)
            {
                this.RebuildSessionView(true, true);
            }
        }
        private void OnMainKeyDown(object sender, KeyEventArgs e)
        {
        }
        private void ApplyRowFilter(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2032))
            {
                return;
            }
            // As FilterDataByRow one grid further down: DetailGrid keeps the details that have a
            // module record under the selected ParameterGrid id (-1 with no selection). Its table
            // has no such column, so the ids are gathered from RecordDetails.
            int parameterId = -1;
            if (this.ParameterGrid.SelectedRows.Count > 0)
            {
                parameterId = (int)this.ParameterGrid.SelectedRows[0].Cells[this.ParameterIdColumn.Name].Value;
            }
            DataView view = (DataView)this.DetailGrid.DataSource;
            if (view == null)
            {
                return;
            }
            string detailIds = "-1";
            foreach (DataRow row in this.dataStore.RecordDetails.Rows)
            {
                if (EcuScanUtilities.ToIntOrZero(row[FeatureFlags.GetString2(18660)]) == parameterId)
                {
                    detailIds = detailIds + "," + EcuScanUtilities.ToIntOrZero(row[FeatureFlags.GetString2(18672)]).ToString();
                }
            }
            view.RowFilter = "[" + FeatureFlags.GetString2(18672) + "] IN (" + detailIds + ")";
            this.DetailGrid.DataSource = view;
            this.HighlightSelectedRows(null, null);
        }
        private string GetSelectedValueText()
        {
            return this.SubGrid.SelectedRows[0].Cells[this.valueColumn.Name].Value.ToString();
        }
        /// <summary>
        /// Runs on its own thread after LoadSelectedModule: decodes the module's entries, and
        /// reads the ECU identifiers and fault code texts known for the module.
        /// </summary>
        private void LoadParameters(string moduleID)
        {
            if (FeatureFlags.IsEnabled(2036))
            {
                return;
            }
            foreach (CommandEntry entry in this.GroupOneRows)
            {
                this.DecodeRecord(entry);
            }
            foreach (CommandEntry entry in this.GroupTwoRows)
            {
                this.DecodeRecord(entry);
            }
            foreach (CommandEntry entry in this.GroupThreeRows)
            {
                this.DecodeRecord(entry);
            }
            foreach (CommandEntry entry in this.GroupFourRows)
            {
                this.DecodeRecord(entry);
            }
            foreach (CommandEntry entry in this.GroupNineRows)
            {
                this.DecodeRecord(entry);
            }
            // StartScan warns about an ECU whose identifier is not among these.
            this.messages.Clear();
            foreach (DataRow row in this.dataStore.LinkMappings.Rows)
            {
                if (EcuScanUtilities.ToStringOrEmpty(row[FeatureFlags.GetString2(5456)]) == moduleID)
                {
                    this.messages.Add(EcuScanUtilities.ToStringOrEmpty(row[FeatureFlags.GetString2(18756)]));
                }
            }
            // The fault tab is offered only for a module with fault code texts.
            this.faultCodes.Clear();
            App.Items.DataRecordLoader loader = new App.Items.DataRecordLoader(moduleID);
            foreach (DataRowView row in new DataView(loader.Records))
            {
                Reading known = new Reading();
                known.Code = EcuScanUtilities.ToStringOrEmpty(row[FeatureFlags.GetString2(6392)]);
                known.Details = EcuScanUtilities.ToStringOrEmpty(row[FeatureFlags.GetString2(6396)]);
                known.TextId = EcuScanUtilities.ToIntOrZero(row[FeatureFlags.GetString2(5496)]);
                this.faultCodes.Add(known);
            }
        }
        /// <summary>
        /// Clears the fault codes: WaitAndShutdown sends the clear on its own thread and closes
        /// the prompt when it is done.
        /// </summary>
        private void RunProtocolSetup(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2040))
            {
                return;
            }
            if (this.activeSession == null || this.confirmDialog != null || this.progressDialog != null || this.detailDialog != null)
            {
                return;
            }
            TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(this.clearButton.Tag.ToString()), 2);
            // No poll may read the faults while they are cleared.
            this.pendingTimer.Enabled = false;
            this.confirmDialog = new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(this.clearButton.Tag.ToString()), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), "", false, 0);
            new Thread(new ThreadStart(this.WaitAndShutdown)).Start();
            this.confirmDialog.ShowDialog();
            this.confirmDialog = null;
            // The next poll reads the list again from scratch.
            this.displayedItems = null;
            this.pendingTimer.Enabled = (this.activeSession != null);
        }
        /// <summary>
        /// Each tick of pendingTimer shows what the last poll read and starts the next poll.
        /// ecuName holds the codes on display; PollSessionData clears it for a fresh list.
        /// </summary>
        private void RefreshScanResults(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2044))
            {
                return;
            }
            if (this.activeSession == null || this.mainTabs.SelectedTab != this.pendingTab)
            {
                return;
            }
            List<Reading> readings = this.displayedItems;
            if (readings != null)
            {
                string signature = "";
                foreach (Reading reading in readings)
                {
                    signature = signature + reading.Code;
                }
                if (signature != this.ecuName || this.ecuName == "")
                {
                    // Each code takes the text of the module's first fault record with the same
                    // code, after its own text.
                    foreach (Reading reading in readings)
                    {
                        foreach (Reading known in this.faultCodes)
                        {
                            if (known.Code == reading.Code)
                            {
                                if (reading.Details != "")
                                {
                                    reading.Details += FeatureFlags.GetString2(1136);
                                }
                                reading.Details += LocalizedTextLoader.GetCodedText(known.TextId, known.Details);
                                break;
                            }
                        }
                    }
                    this.checkGrid.DataSource = EcuScanUtilities.ToTableRowsE(readings);
                    this.checkGrid.Invalidate();
                    // Mono does not size the AllCellsExceptHeader columns again to a rebound
                    // list's cells, as .NET does.
                    this.checkGrid.AutoResizeColumns();
                    // StartScan disables the clear button; a list with faults enables it.
                    this.clearButton.Enabled = readings.Count > 0;
                    this.ecuName = signature;
                }
            }
            new Thread(new ThreadStart(this.PollSessionData)).Start();
        }
        private void RefreshDetails(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2048))
            {
                return;
            }
            if (this.checkGrid.SelectedRows.Count > 0 && ((TableDataRowE)this.checkGrid.SelectedRows[0].DataBoundItem).getDataItem() != null)
            {
                Reading reading = ((TableDataRowE)this.checkGrid.SelectedRows[0].DataBoundItem).getDataItem();
                this.searchBox.Text = reading.Details;
                this.pinBox.Text = reading.StatusText;
            }
            else
            {
                this.searchBox.Text = "";
                this.pinBox.Text = "";
            }
        }
        private void OnScanTimerTick(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2052))
            {
                return;
            }
            if (this.activeSession == null)
            {
                return;
            }
            this.RefreshGauges();
            // The values of the entries change under the grids while the session runs.
            if (this.mainTabs.SelectedTab == this.infoTab)
            {
                this.GridOne.Invalidate();
            }
            else if (this.mainTabs.SelectedTab == this.extendedTab)
            {
                this.GridTwo.Invalidate();
            }
            else if (this.mainTabs.SelectedTab == this.auxTab)
            {
                this.GridThree.Invalidate();
            }
            else if (this.mainTabs.SelectedTab == this.hookTab)
            {
                this.GridFour.Invalidate();
            }
        }
        private void LoadData()
        {
            this.gaugePanel.Invalidate();
            this.gaugeLayout.Invalidate();
        }
        private void UpdateScanRate(object sender, EventArgs e)
        {
            // The overlay is painted at once, before the blocking work that follows it.
            if (this.progressLabel.Visible)
            {
                this.progressLabel.Refresh();
            }
        }
        /// <summary>
        /// Lists the chosen parameters with their current values.
        /// </summary>
        private void ShowValueList(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2056))
            {
                return;
            }
            List<SimpleValueData> values = new List<SimpleValueData>();
            foreach (CommandEntry entry in this.GroupTwoRows)
            {
                if (entry.IsSelected)
                {
                    values.Add(new SimpleValueData(entry.Id, entry.Name + FeatureFlags.GetString2(1344) + entry.GetValue()));
                }
            }
            new ValueDataForm(values).ShowDialog();
        }
        private void SelectAllRows(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2060))
            {
                return;
            }
            // Like ClearSelectionsAndFocus, only when tracing is enabled: otherwise at most four
            // entries may be marked.
            if (!TraceLogger.IsTraceEnabled)
            {
                return;
            }
            for (int i = 0; i < this.GroupTwoRows.Count; i++)
            {
                this.GroupTwoRows[i].IsSelected = true;
            }
            this.GridTwo.Focus();
            this.GridTwo.Refresh();
        }
        /// <summary>
        /// Shows GroupTwoRows in their own order again, after RefreshTableRows or ExportRows.
        /// </summary>
        private void RefreshRows(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2064))
            {
                return;
            }
            // Sizing stays off after the rebind: Mono sizes every row to its default height, too
            // low for the grid's font to be drawn.
            this.GridTwo.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
            this.GridTwo.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupTwoRows);
            this.GridTwo.Invalidate();
            this.GridTwo.Focus();
        }
        private void OnRowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2068))
            {
                return;
            }
            // Marked entries are shown in dark green, the others in the grid's navy.
            if (((TableDataRowP)this.GridTwo.Rows[e.RowIndex].DataBoundItem).getDataItem().IsSelected)
            {
                this.GridTwo.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.DarkGreen;
                this.GridTwo.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.DarkGreen;
            }
            else
            {
                this.GridTwo.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Navy;
                this.GridTwo.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.Navy;
            }
        }
        private void OnRowKeyDown(object sender, KeyEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2072))
            {
                return;
            }
            // Space marks or unmarks the selected entry as a click in its first column does.
            if (e.KeyCode == Keys.Space && this.GridTwo.SelectedRows.Count > 0)
            {
                e.Handled = true;
                this.OnGridCellClick(null, new DataGridViewCellEventArgs(0, this.GridTwo.SelectedRows[0].Index));
            }
        }
        /// <summary>
        /// Type-ahead in GridTwo, as OnSearchKeyPress does it in ParameterGrid. serviceNote holds
        /// the prefix; OnTimerTick clears it once retryCount runs out.
        /// </summary>
        private void OnTypeAhead(object sender, KeyPressEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2076))
            {
                return;
            }
            if (this.retryCount == 0)
            {
                this.serviceNote = "";
            }
            this.retryCount = ((this.SearchTimer.Interval >= 500) ? 4 : 10);
            this.serviceNote += e.KeyChar.ToString().ToUpper();
            for (int i = 0; i < this.GridTwo.Rows.Count; i++)
            {
                if (((TableDataRowP)this.GridTwo.Rows[i].DataBoundItem).getDataItem().Name.ToUpper().StartsWith(this.serviceNote))
                {
                    this.GridTwo.CurrentCell = this.GridTwo.Rows[i].Cells[1];
                    this.GridTwo.Rows[i].Selected = true;
                    this.GridTwo.FirstDisplayedScrollingRowIndex = i;
                    break;
                }
            }
        }
        /// <summary>
        /// With the box checked, the sessions also read the fault codes in each live data cycle
        /// and record them with the values.
        /// </summary>
        private void OnAutoScrollChanged(object sender, EventArgs e)
        {
            TraceLogger.IsLocked = this.editCheck.Checked;
            this.GridTwo.Focus();
        }
        /// <summary>
        /// Marks the entries of the channel group that SendChannelSelection stored under this
        /// digit, and only those; untraced, at most four as in OnGridCellClick.
        /// </summary>
        private void UpdateSelection(int group)
        {
            if (FeatureFlags.IsEnabled(2080))
            {
                return;
            }
            int[] channelIds = AppSettings.GetChannelData(group);
            int count = 0;
            for (int i = 0; i < this.GroupTwoRows.Count; i++)
            {
                this.GroupTwoRows[i].IsSelected = false;
                if (channelIds != null && Array.IndexOf(channelIds, this.GroupTwoRows[i].Id) >= 0 && (TraceLogger.IsTraceEnabled || count < 4))
                {
                    this.GroupTwoRows[i].IsSelected = true;
                    count++;
                }
            }
            this.RefreshTableRows(null, null);
        }
        /// <summary>
        /// While a recording runs, the set, rate, name and import controls are locked; export
        /// needs a stopped set with samples.
        /// </summary>
        private void UpdateToolbarState()
        {
            if (FeatureFlags.IsEnabled(2084))
            {
                return;
            }
            bool recording = TraceLogger.IsEnabled;
            this.SetSelector.Enabled = !recording;
            this.dataTypeBox.Enabled = !recording;
            this.filterBox.Enabled = !recording;
            this.resetButton.Enabled = !recording;
            this.eraseButton.Enabled = !recording && TraceLogger.CurrentRecord() != null && TraceLogger.CurrentRecord().Records.Count > 0;
        }
        private void ToggleSidePanel()
        {
            // The list of the ten value texts that the digit keys put into a recording.
            this.errorGrid.Visible = !this.errorGrid.Visible;
            this.errorGrid.BringToFront();
        }
        /// <summary>
        /// A digit key on the data tab marks the newest sample of the running recording with
        /// the value text stored under that digit.
        /// </summary>
        private void ApplyParameterValue(int index)
        {
            if (FeatureFlags.IsEnabled(2088))
            {
                return;
            }
            if (!TraceLogger.IsEnabled || TraceLogger.CurrentRecord() == null || TraceLogger.CurrentRecord().Records.Count == 0)
            {
                return;
            }
            TraceLogger.CurrentRecord().SetMarker(this.SimpleValues[index].Value);
        }
        /// <summary>
        /// Writes the current set in the layout ImportCsvFile reads: names, then units, then one
        /// line per sample (seconds, values, label, marker). An empty name saves the set next to
        /// the program under the time it was saved.
        /// </summary>
        private void ExportLog(string fileName)
        {
            if (FeatureFlags.IsEnabled(2092))
            {
                return;
            }
            ChannelSet record = TraceLogger.CurrentRecord();
            if (record == null)
            {
                return;
            }
            if (fileName == "")
            {
                fileName = AppSettings.BasePath() + TraceLogger.ExportFileName + DateTime.Now.ToString(FeatureFlags.GetString2(80348)) + "." + this.SaveDialog.DefaultExt;
            }
            string separator = AppSettings.Caption() == FeatureFlags.GetString2(66864) ? StringTable.GetString(129970) : AppSettings.Caption();
            string quote = FeatureFlags.GetString2(66876);
            StreamWriter writer = new StreamWriter(fileName);
            try
            {
                string names = quote + record.Name + quote;
                string units = "";
                for (int i = 0; i < record.Entries.Count; i++)
                {
                    names += separator + quote + record.Entries[i].Name + quote;
                    units += separator + quote + record.Entries[i].DisplayUnit + quote;
                }
                // The two last columns are named as ImportCsvFile skips them.
                writer.WriteLine(names + separator + FeatureFlags.GetString2(67244) + separator + FeatureFlags.GetString2(67248));
                writer.WriteLine(units + separator + separator);
                foreach (ChannelRecord sample in record.Records)
                {
                    string line = ((decimal)sample.Time / 1000).ToString();
                    foreach (decimal value in sample.Values)
                    {
                        line += separator + value.ToString();
                    }
                    writer.WriteLine(line + separator + quote + sample.Label + quote + separator + quote + sample.Marker + quote);
                }
            }
            finally
            {
                writer.Close();
            }
        }
        /// <summary>
        /// The PDF report of the last session's trace, shown while its icon is (StopScan shows it
        /// once the trace is long enough).
        /// </summary>
        private void ExportPdfReport(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2096))
            {
                return;
            }
            if (!this.hintPanel.Visible)
            {
                return;
            }
            PdfDocument document = new Reports.PdfExporter().CreateDocument(TraceLogger.TraceBuffer);
            string fileName = AppSettings.BasePath() + TraceLogger.Session.Replace(FeatureFlags.GetString2(32), "") + StringTable.GetString(109519);
            try
            {
                document.Save(fileName);
                Process.Start(fileName);
            }
            catch (Exception exception)
            {
                TraceLogger.AppendLog(exception.Message, 0);
            }
        }
        private void MarkChangedAndSave(object sender, EventArgs e)
        {
            // The serial monitor uses the adapter's port, so it is offered only while no session
            // holds it (StartScan disables this button, StopScan enables it).
            new Serial.Monitor.SerialMonitorForm().ShowDialog();
            this.UpdateStatusLabel();
        }
        /// <summary>
        /// Sends the log: UploadLogViaFtp runs on its own thread, reports into the prompt and
        /// closes it when done.
        /// </summary>
        private void ShowProgressAndLoad(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2100))
            {
                return;
            }
            if (this.confirmDialog != null || this.progressDialog != null || this.detailDialog != null)
            {
                return;
            }
            this.progressDialog = new TimedPromptForm(LocalizedTextLoader.GetTextTableValue(this.browseButton.Tag.ToString()), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), "", false, 0);
            new Thread(new ThreadStart(this.UploadLogViaFtp)).Start();
            this.progressDialog.ShowDialog();
            this.progressDialog = null;
            this.browseButton.Visible = (TraceLogger.GetLogLength() > 20);
        }
        private void HandleSelectionChanged(object sender, EventArgs e)
        {
            if (this.GridThree.SelectedRows.Count > 0)
            {
                this.detailTextBox.Text = ((TableDataRowP)this.GridThree.SelectedRows[0].DataBoundItem).getDataItem().Key;
            }
            else
            {
                this.detailTextBox.Text = "";
            }
        }
        /// <summary>
        /// Runs the adjustment selected in GridFour through the prompt that offers its choices, as
        /// OpenDetailDialog does for GridThree.
        /// </summary>
        private void OnActionClick(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2104))
            {
                return;
            }
            if (this.confirmDialog != null || this.progressDialog != null || this.detailDialog != null || this.GridFour.SelectedRows.Count == 0)
            {
                return;
            }
            CommandEntry entry = ((TableDataRowP)this.GridFour.SelectedRows[0].DataBoundItem).getDataItem();
            TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66624)), 2);
            TraceLogger.AppendLog(entry.Description, 2);
            this.detailDialog = new App.Prompts.PromptForm(entry.Description, FeatureFlags.GetString2(44), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66628)), entry, this.activeSession);
            this.detailDialog.ShowDialog();
            this.detailDialog = null;
            this.GridFour.Refresh();
        }
        /// <summary>
        /// An error line from the session: logged, and shown in any open prompt.
        /// </summary>
        private void OnLogMessage(object obj, MessageEvents.MessageEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2108))
            {
                return;
            }
            TraceLogger.AppendLog(e.Message(), 1);
            try
            {
                Invoke(new ReadingUpdateHandler(WriteToReaders), e.Message());
            }
            catch (Exception)
            {
            }
        }
        /// <summary>
        /// A session's result: shown in every open dialog as WriteCommandAll does, with its buttons
        /// on, so the result prompt closes on Y, N or its buttons.
        /// </summary>
        private void BroadcastMessage(string message1, string message2, string message3)
        {
            this.WriteCommandAll(message1, message2, message3, true, 0);
        }
    }
}
