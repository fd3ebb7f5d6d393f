/*
 * Reacts to status messages, form closing, type-ahead in the parameter grid, module selection,
 * restoring an earlier selection, importing a delimited log, rebuilding the gauge layout, marking
 * rows in the second group grid and uploading the trace log. Most handlers first test a
 * FeatureFlags number. Some return when it is enabled, while RestoreSelection, ImportCsvFile,
 * OnChannelCountChanged and OnGridCellClick run only when it is enabled. LoadSelectedModule fills
 * the group lists that OnGridCellClick and ClearSelectionsAndFocus later read, then hands the
 * chosen module to context.SelectModule on a new thread. Handlers that may run off the UI thread
 * reach the form through Invoke.
 */
using App.Charts;
using App.Diagnostics2;
using App.Messages;
using App.Recording;
using EcuDiagnostics.Support;
using MapViewer;
using Preferences;
using Resources2;
using Sessions2;
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;

namespace Diagnostics.Ui
{
    public partial class MainForm : Form
    {
        /// <summary>
        /// Both branches go through Invoke, so the handler may be raised on any thread. An
        /// exception from either branch, including one from Invoke itself when the form has no
        /// handle, is written to the trace log and not rethrown.
        /// </summary>
        private void OnStatusReceived(object obj, MessageEvents.MessageEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2116))
            {
                return;
            }
            try
            {
                // A non-empty text goes to BroadcastMessage, with the extra heading chosen by
                // Success(). An empty one sends only Message() to WriteToReaders.
                if (e.Detail() != "")
                {
                    Invoke(new StatusUpdateHandler(BroadcastMessage), e.Message(), e.Success() ? Localization.LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)) : "", e.Detail());
                }
                else
                {
                    Invoke(new ReadingUpdateHandler(WriteToReaders), e.Message());
                }
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(StringTable.GetString(133766), 0);
            }
        }
        /// <summary>
        /// Writes failureMessage to the log with attemptCounts[0], then shows a modal error box.
        /// The form is closed only while attemptCounts[0] is below 5; at 5 or more it stays open
        /// after the box is dismissed. RestoreSelection reaches this through its second check.
        /// </summary>
        private void ShowFailureAndMaybeClose()
        {
            TraceLogger.AppendLog(failureMessage, attemptCounts[0]);
            MessageBox.Show(Localization.LocalizedTextLoader.defaultTag, Localization.LocalizedTextLoader.defaultKey, MessageBoxButtons.OK, MessageBoxIcon.Hand);
            if (attemptCounts[0] < 5)
            {
                this.Close();
            }
        }
        private void OnFormClosing(object obj, FormClosingEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2120))
            {
                return;
            }
            // Skipped when no session was opened.
            if (this.activeSession != null)
            {
                this.activeSession.Disconnect(false, true);
            }
            // Clears the stored registration code only when tracing is off and not suspended.
            if (!TraceLogger.IsTraceEnabled && !TraceLogger.IsSuspended)
            {
                AppSettings.SetRegistrationCode("");
            }
            // Copies the first ten SimpleValues entries into the channel notes before the saves
            // below. SimpleValues must hold at least ten entries, or indexing throws here and none
            // of the settings are saved.
            for (int i = 0; i < 10; i++)
            {
                AppSettings.SetChannelNote(i, this.SimpleValues[i].Value);
            }
            AppSettings.SaveSettings();
            AppSettings.SaveChannelNotes();
            AppSettings.SaveChannelData();
            TraceLogger.ReservedHook();
            // Clock may be null, so it is checked before IsRunning is read, and it is stopped only
            // if it is running.
            if (TraceLogger.Clock != null && TraceLogger.Clock.IsRunning)
            {
                TraceLogger.Clock.Stop();
            }
            // The new process starts after a 200 ms pause, from a path under BasePath(). The
            // closing of this form is not cancelled and goes on after Start returns.
            if (this.RestartOnExit)
            {
                System.Threading.Thread.Sleep(200);
                Process process = new Process
                {
                    StartInfo = new global::System.Diagnostics.ProcessStartInfo(AppSettings.BasePath() + StringTable.GetString(125520))
                };
                process.Start();
            }
        }
        /// <summary>
        /// Builds a type-ahead prefix. Each key press appends the upper-cased character to
        /// reportTitle, and the prefix starts over only when retryCount is 0 at the moment of the
        /// press. For example, pressing "a" and then "b" while retryCount is still above 0 gives
        /// "AB", and the first row whose name starts with "AB" is selected.
        /// </summary>
        private void OnSearchKeyPress(object obj, KeyPressEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2124))
            {
                return;
            }
            if (this.retryCount == 0)
            {
                this.reportTitle = "";
            }
            // Each key press resets the counter: to 4 when SearchTimer runs at 500 ms or slower,
            // and to 10 for shorter intervals.
            this.retryCount = ((this.SearchTimer.Interval >= 500) ? 4 : 10);
            this.reportTitle += e.KeyChar.ToString().ToUpper();
            this.SearchLabel.Text = this.reportTitle;
            for (int i = 0; i < this.ParameterGrid.Rows.Count; i++)
            {
                // The name cell is cast to string and upper-cased, so a row with a null name
                // throws here. Only the first match is made current (column 2), selected and
                // scrolled to the top, because of the break.
                if (((string)this.ParameterGrid.Rows[i].Cells[this.ParameterNameColumn.Name].Value).ToUpper().StartsWith(this.reportTitle))
                {
                    this.ParameterGrid.CurrentCell = this.ParameterGrid.Rows[i].Cells[2];
                    this.ParameterGrid.Rows[i].Selected = true;
                    this.ParameterGrid.FirstDisplayedScrollingRowIndex = i;
                    break;
                }
            }
            // Runs after every key press, whether or not a row matched.
            this.ApplyRowFilter(null, null);
        }
        /// <summary>
        /// Reads the first selected row of MainGrid, so at least one row must be selected or
        /// SelectedRows[0] throws. Group lists are refilled synchronously, and module selection
        /// itself runs on a separate thread started at the end.
        /// </summary>
        private void LoadSelectedModule()
        {
            if (FeatureFlags.IsEnabled(2128))
            {
                return;
            }
            ModuleContext context = new ModuleContext();
            context.Owner = this;
            context.moduleID = this.MainGrid.SelectedRows[0].Cells[this.ModuleIdColumn.Name].Value.ToString();
            this.MainGrid.SelectedRows[0].Cells[this.ModuleNameColumn.Name].Value.ToString();
            string ecuHex = this.MainGrid.SelectedRows[0].Cells[this.ModuleHexColumn.Name].Value.ToString();
            this.MainGrid.SelectedRows[0].Cells[this.ModuleCodeColumn.Name].Value.ToString();

            // IsActive is true when the flag column matches the expected text, and IsReady forces
            // it true regardless.
            TraceLogger.IsActive = (this.MainGrid.SelectedRows[0].Cells[this.ModuleFlagColumn.Name].Value.ToString() == FeatureFlags.GetString2(164));
            if (TraceLogger.IsReady)
            {
                TraceLogger.IsActive = true;
            }

            // Clears all five lists so that loading another module does not append to the previous
            // module's entries.
            this.GroupOneRows.Clear();
            this.GroupTwoRows.Clear();
            this.GroupThreeRows.Clear();
            this.GroupFourRows.Clear();
            this.GroupNineRows.Clear();

            GameData.ItemDatabase database = null;
            // The parameterless database is used only when IsActive is false, tracing is not
            // paused and tracing is enabled. Every other combination loads by moduleID. On failure
            // the method shows an error, closes the form and returns, so no grid is rebound.
            try
            {
                if (!TraceLogger.IsActive && !App.Diagnostics.TraceState.IsPaused && TraceLogger.IsTraceEnabled)
                {
                    database = new GameData.ItemDatabase();
                }
                else
                {
                    database = new GameData.ItemDatabase(context.moduleID);
                }

            }
            catch (Exception)
            {
                MessageBox.Show(StringTable.GetString(125803), StringTable.GetString(125811), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                this.Close();
                return;
            }
            DataView result = new DataView(database.Table);
            foreach (DataRowView rowView in result)
            {
                // screenType is read before the entry is built. It decides further down which
                // group list receives the entry.
                int screenType = EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5452)]);
                CommandEntry entry = new CommandEntry();
                entry.Frames = EcuScanUtilities.ParseHexByteGroups(EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5460)]));
                entry.Offset = EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5464)]);
                entry.Length = EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5468)]);
                // Name and Key each put a number, formatted with the same format string, in front
                // of a text column. Name's number comes from the same column that fills Id.
                entry.Name = string.Format(FeatureFlags.GetString2(67192), EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5496)])) + EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5472)]);
                entry.Format = EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5476)]);
                entry.DisplayUnit = EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5480)]);
                entry.Description = EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5484)]);
                entry.Labels = new String[] { EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5488)]) };
                entry.Key = string.Format(FeatureFlags.GetString2(67192), EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5500)])) + EcuScanUtilities.ToStringOrEmpty(rowView[FeatureFlags.GetString2(5492)]);
                entry.Id = EcuScanUtilities.ToIntOrZero(rowView[FeatureFlags.GetString2(5496)]);
                // Unit keeps the lower-cased code from the table. Every check below therefore
                // compares against the table value, even after an earlier rule has replaced DisplayUnit.
                entry.Unit = entry.DisplayUnit.ToLower();

                // Each block below runs only when its setting is on. Every rule compares the
                // unchanged Unit code, so if two rules matched the same code, the later one would
                // decide DisplayUnit.
                if (AppSettings.IsHidden())
                {
                    if (entry.Unit == StringTable.GetString(125855)) entry.DisplayUnit = FeatureFlags.GetString2(67196);
                    if (entry.Unit == FeatureFlags.GetString2(64)) entry.DisplayUnit = FeatureFlags.GetString2(67200);
                }

                if (AppSettings.Locked() && entry.Unit == FeatureFlags.GetString2(67204)) entry.DisplayUnit = FeatureFlags.GetString2(67208);

                if (AppSettings.IsDebugMode())
                {
                    if (entry.Unit == FeatureFlags.GetString2(6208)) entry.DisplayUnit = FeatureFlags.GetString2(67212);
                    if (entry.Unit == StringTable.GetString(125858)) entry.DisplayUnit = FeatureFlags.GetString2(67212);
                }

                if (AppSettings.IsCompact())
                {
                    if (entry.Unit == FeatureFlags.GetString2(2844)) entry.DisplayUnit = FeatureFlags.GetString2(67216);
                    if (entry.Unit == StringTable.GetString(125896)) entry.DisplayUnit = StringTable.GetString(125937);
                    if (entry.Unit == FeatureFlags.GetString2(67220)) entry.DisplayUnit = FeatureFlags.GetString2(67224);
                    if (entry.Unit == StringTable.GetString(125974)) entry.DisplayUnit = StringTable.GetString(125978);
                }

                if (AppSettings.IsTraced())
                {
                    if (entry.Unit == FeatureFlags.GetString2(67228)) entry.DisplayUnit = FeatureFlags.GetString2(67232);
                    if (entry.Unit == StringTable.GetString(126004)) entry.DisplayUnit = StringTable.GetString(126030);
                }

                // Only screen types 1, 2, 3, 4 and 9 are kept. Any other value, including a zero,
                // drops the entry.
                if (screenType == 1)
                {
                    this.GroupOneRows.Add(entry);
                }
                else if (screenType == 2)
                {
                    this.GroupTwoRows.Add(entry);
                }
                else if (screenType == 3)
                {
                    this.GroupThreeRows.Add(entry);
                }
                else if (screenType == 4)
                {
                    this.GroupFourRows.Add(entry);
                }
                else if (screenType == 9)
                {
                    this.GroupNineRows.Add(entry);
                }
            }

            byte.Parse(ecuHex, System.Globalization.NumberStyles.HexNumber);

            // GroupNineRows is filled above but not bound to any grid here. Each of the other four
            // grids gets rows built from its list.
            this.GridTwo.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupTwoRows);
            this.GridOne.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupOneRows);
            this.GridThree.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupThreeRows);
            this.GridFour.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupFourRows);

            // FileInfo.Length throws FileNotFoundException when the file is absent, and the length
            // is cast to int. The stored length is written only when it differs from the current
            // size.
            FileInfo file = new FileInfo(AppSettings.BasePath() + StringTable.GetString(126070));
            int paramsJsonSize = (int)(file.Length);
            if (paramsJsonSize != AppSettings.DataLength())
            {
                AppSettings.SetDataLength(paramsJsonSize);
            }

            TraceLogger.AppendLog(StringTable.GetString(126088) + paramsJsonSize.ToString(), 0);

            // The method returns as soon as the thread starts. SelectModule works from the Owner
            // and moduleID set on context at the top, while the grids are already bound.
            Thread thread = new Thread(new ThreadStart(context.SelectModule));
            thread.Start();
        }
        /// <summary>
        /// Runs only when its flag is enabled. Starting from a stored module number, it looks up
        /// the module's platform and group ids and the group's build id. It then selects top-down
        /// in SubGrid, ParameterGrid, DetailGrid and MainGrid, and calls each grid's filter handler
        /// before the next grid is searched.
        /// </summary>
        private void RestoreSelection()
        {
            if (FeatureFlags.IsEnabled(2132))
            {
                // The module number comes from AppSettings.RetryCount() and is used below as the
                // MainGrid row id.
                int moduleID = AppSettings.RetryCount();
                try
                {
                    global::System.Data.DataTable table = ((DataView)this.MainGrid.DataSource).Table;
                    // The filter text is built by appending the id to a column expression. When no
                    // row matches, module[0] throws IndexOutOfRangeException and control moves to
                    // the catch. The (int) casts need the cells to hold boxed int values.
                    global::System.Data.DataRow[] module = table.Select(FeatureFlags.GetString2(67236) + (moduleID).ToString(), "");
                    int platformID = (int)module[0][FeatureFlags.GetString2(18672)];
                    int groupID = (int)module[0][FeatureFlags.GetString2(18660)];

                    table = ((DataView)this.ParameterGrid.DataSource).Table;
                    global::System.Data.DataRow[] group = table.Select(FeatureFlags.GetString2(67240) + (groupID).ToString(), "");
                    int buildID = (int)group[0][FeatureFlags.GetString2(18608)];

                    // Only the first row with a matching id is selected, because of the break. If
                    // none matches, the filter call below still runs with the previous selection.
                    for (int i = 0; i < this.SubGrid.Rows.Count; i++)
                    {
                        if ((int)this.SubGrid.Rows[i].Cells[this.SubIdColumn.Name].Value == buildID)
                        {
                            this.SubGrid.CurrentCell = this.SubGrid.Rows[i].Cells[1];
                            this.SubGrid.Rows[i].Selected = true;
                            this.SubGrid.FirstDisplayedScrollingRowIndex = i;
                            break;
                        }
                    }
                    this.FilterDataByRow(null, null);
                    for (int j = 0; j < this.ParameterGrid.Rows.Count; j++)
                    {
                        if ((int)this.ParameterGrid.Rows[j].Cells[this.ParameterIdColumn.Name].Value == groupID)
                        {
                            this.ParameterGrid.CurrentCell = this.ParameterGrid.Rows[j].Cells[2];
                            this.ParameterGrid.Rows[j].Selected = true;
                            this.ParameterGrid.FirstDisplayedScrollingRowIndex = j;
                            break;
                        }
                    }
                    this.ApplyRowFilter(null, null);
                    for (int k = 0; k < this.DetailGrid.Rows.Count; k++)
                    {
                        if ((int)this.DetailGrid.Rows[k].Cells[this.DetailIdColumn.Name].Value == platformID)
                        {
                            this.DetailGrid.CurrentCell = this.DetailGrid.Rows[k].Cells[1];
                            this.DetailGrid.Rows[k].Selected = true;
                            this.DetailGrid.FirstDisplayedScrollingRowIndex = k;
                            break;
                        }
                    }
                    this.ApplyFilterFromSelection(null, null);
                    for (int l = 0; l < this.MainGrid.Rows.Count; l++)
                    {
                        if ((int)this.MainGrid.Rows[l].Cells[this.ModuleRowColumn.Name].Value == moduleID)
                        {
                            this.MainGrid.CurrentCell = this.MainGrid.Rows[l].Cells[3];
                            this.MainGrid.Rows[l].Selected = true;
                            this.MainGrid.FirstDisplayedScrollingRowIndex = l;
                            break;
                        }
                    }
                }
                catch (Exception)
                {
                    // Fallback on any lookup failure. It deselects and then reselects the first
                    // SubGrid row, so its Selected state changes even when it was already
                    // selected.
                    this.SubGrid.Rows[0].Selected = false;
                    this.SubGrid.Rows[0].Selected = true;
                }
                // A second, independent check that runs even after a lookup failure. It throws
                // into its own catch when neither text ends with its expected suffix, and any
                // exception from VersionText or TertiaryText lands in that same catch.
                try
                {
                    if (!AppSettings.VersionText().ToLower().EndsWith(StringTable.GetString(125602)) && !AppSettings.TertiaryText().ToLower().EndsWith(StringTable.GetString(125622)))
                    {
                        throw new Exception(StringTable.GetString(125641));
                    }
                }
                catch (Exception)
                {
                    this.ShowFailureAndMaybeClose();
                }
            }
        }
        private void OnPanelKeyPress(object sender, KeyPressEventArgs e)
        {
        }
        /// <summary>
        /// Builds a file name from fixed parts, the current time and TraceLogger.Session, then
        /// strips two substrings from it. It writes the log text to an FTP upload request. Both the
        /// success path and the failure path end by invoking ResetReaders on the UI thread.
        /// </summary>
        private void UploadLogViaFtp()
        {
            if (FeatureFlags.IsEnabled(2136))
            {
                return;
            }
            try
            {
                String fileName = FeatureFlags.GetString2(5188) + DateTime.Now.ToString(StringTable.GetString(124137)) + FeatureFlags.GetString2(3320) + TraceLogger.Session + StringTable.GetString(124166);
                fileName = fileName.Replace(FeatureFlags.GetString2(32), "").Replace(FeatureFlags.GetString2(5200), "");
                System.Net.FtpWebRequest req = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(StringTable.GetString(124185) + fileName);

                req.Method = FeatureFlags.GetString2(5208);
                req.Credentials = new System.Net.NetworkCredential(StringTable.GetString(124190), StringTable.GetString(124190));

                //Open a request stream
                using (System.IO.Stream stream = req.GetRequestStream())
                {
                    // Encoding.Unicode is UTF-16 little-endian and GetBytes adds no byte-order
                    // mark, so a log of 1,000 characters is sent as 2,000 bytes.
                    byte[] fileContents = Encoding.Unicode.GetBytes(TraceLogger.GetLogText());
                    stream.Write(fileContents, 0, fileContents.Length);
                    // The buffer is reset only after Write returns. If GetRequestStream or Write
                    // throws, the log text stays in the buffer.
                    TraceLogger.ResetLogBuffer();
                }
            }
            catch (Exception exception)
            {
                TraceLogger.AppendLog(StringTable.GetString(124238) + exception.Message, 0);
                // The failure message goes to the UI through Invoke. Sleep then blocks the calling
                // thread for two seconds before ResetReaders is invoked.
                this.Invoke(new TimedMessageHandler(WriteCommandAll), Localization.LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66596)), "", "", false, 0);
                Thread.Sleep(2000);
            }
            this.Invoke(new CompletionHandler(ResetReaders));
        }
        private void HideHint(object sender, EventArgs e)
        {
            this.tooltip.Active = false;
        }
        /// <summary>
        /// Expects one title row, one unit row, then data rows. In each data row field 0 is the
        /// time in seconds, the next fields are channel values in title order, and an optional
        /// label and marker may follow. File.Open sits outside the try, so a failure to open the
        /// file is not handled by the catch below.
        /// </summary>
        private void ImportCsvFile(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2140) && this.OpenDialog.ShowDialog() == DialogResult.OK)
            {
                StreamReader reader = new StreamReader(File.Open(this.OpenDialog.FileName, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
                // One specific Caption value is replaced by a string-table separator. Any other
                // caption is itself used as the separator.
                string separator = AppSettings.Caption() == FeatureFlags.GetString2(66864) ? StringTable.GetString(129970) : AppSettings.Caption();
                try
                {
                    List<CommandEntry> entries = new List<CommandEntry>();
                    String line;
                    String[] titles;
                    String[] units;
                    line = reader.ReadLine();
                    titles = line.Split(new string[] { separator }, StringSplitOptions.None);
                    line = reader.ReadLine();
                    units = line.Split(new string[] { separator }, StringSplitOptions.None);
                    // Skips the first title, which is the time column, and the last title. For six
                    // header fields, titles 1 to 4 are read. Titles with either excluded name are
                    // not added.
                    for (int i = 1; i < titles.Length - 1; i++)
                    {
                        CommandEntry entry;
                        entry = new CommandEntry();
                        entry.Name = titles[i].Replace(FeatureFlags.GetString2(66876), "");
                        entry.DisplayUnit = units[i].Replace(FeatureFlags.GetString2(66876), "");
                        // A Format is given only to channels with a non-empty unit.
                        entry.Format = (entry.DisplayUnit == "" ? "" : FeatureFlags.GetString2(52));

                        if (entry.Name != FeatureFlags.GetString2(67244) && entry.Name != FeatureFlags.GetString2(67248))
                        {
                            entries.Add(entry);
                        }
                    }

                    ChannelSet imported = new ChannelSet(this.OpenDialog.SafeFileName, entries);
                    int timeMs = 0;
                    while ((line = reader.ReadLine()) != null)
                    {
                        String[] fields = line.Split(new string[] { separator }, StringSplitOptions.None);
                        for (int j = 0; j < entries.Count; j++)
                        {
                            // Values are matched by position: entries[j] takes fields[j + 1]. A
                            // data row shorter than entries.Count + 1 fields throws and ends the
                            // whole import in the catch.
                            entries[j].SetValue(fields[j + 1]);
                        }
                        // Seconds become whole milliseconds, so "1.25" gives 1250.
                        // Convert.ToDecimal parses with the current culture. The set's end time is
                        // overwritten on each row and ends as the last row's time.
                        timeMs = (int)(Convert.ToDecimal(fields[0]) * 1000);
                        imported.SetEndTime(timeMs);
                        // With three channels, fields[4] holds the label and fields[5] the marker.
                        // Each is applied only when that field exists and is non-empty.
                        if (fields.Length > entries.Count + 1 && fields[entries.Count + 1].Length > 0)
                        {
                            imported.SetLabel(fields[entries.Count + 1].Replace(FeatureFlags.GetString2(66876), ""));
                        }
                        if (fields.Length > entries.Count + 2 && fields[entries.Count + 2].Length > 0)
                        {
                            imported.SetMarker(fields[entries.Count + 2].Replace(FeatureFlags.GetString2(66876), ""));
                        }
                    }
                    // Both the record list and the selector get the new set just before their last
                    // item, so each must already hold at least one item. Selecting Items.Count - 2
                    // picks the inserted name.
                    TraceLogger.Records.Insert(TraceLogger.Records.Count - 1, imported);
                    this.SetSelector.Items.Insert(this.SetSelector.Items.Count - 1, imported.Name);
                    TraceLogger.RecordIndex = TraceLogger.Records.Count - 1;
                    this.SetSelector.SelectedIndex = this.SetSelector.Items.Count - 2;
                    this.OnChannelChanged(null, null);
                }
                catch (Exception)
                {
                    MessageBox.Show(StringTable.GetString(129982), StringTable.GetString(130030), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }
                finally
                {
                    reader.Close();
                }
            }
        }
        /// <summary>
        /// Runs only when its flag is enabled. The layout text gives the row count after a prefix
        /// is removed, and the text decides whether map panels or chart rows are built. Both
        /// branches save the count on the current record, clear the layout and add equal-height
        /// rows.
        /// </summary>
        private void OnChannelCountChanged(object sender, EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2144))
            {
                if (EcuScanUtilities.ToStringOrEmpty(this.LayoutSelector.SelectedItem).Contains(FeatureFlags.GetString2(67252)))
                {
                    int rows = EcuScanUtilities.ToIntOrZero(EcuScanUtilities.ToStringOrEmpty(this.LayoutSelector.SelectedItem).Replace(FeatureFlags.GetString2(67256), ""));
                    ChannelSet record = TraceLogger.CurrentRecord();
                    if (record != null)
                    {
                        record.LayoutIndex = rows;
                    }
                    this.gaugePanel.Refresh();
                    this.gaugeLayout.Controls.Clear();
                    this.gaugeLayout.RowStyles.Clear();
                    this.gaugeLayout.RowCount = rows;
                    // Parsed with the invariant culture, so the decimal separator is always "."
                    // whatever the system locale. A suffix is removed before parsing.
                    float factor = Convert.ToSingle(this.ToleranceSelector.SelectedItem.ToString().Replace(FeatureFlags.GetString2(66636), ""), System.Globalization.NumberFormatInfo.InvariantInfo);
                    // 100 / rows is integer division before the result is stored as float. Three
                    // rows give 33 percent each, not 33.33, and a count of 0 throws
                    // DivideByZeroException.
                    float rowPercentage = 100 / rows;
                    for (int i = 0; i < rows; i++)
                    {
                        MapGridPanel row = new MapGridPanel(i);
                        row.Dock = DockStyle.Fill;
                        row.ScrollFactor = factor;
                        this.gaugeLayout.Controls.Add(row);
                        this.gaugeLayout.RowStyles.Add(new RowStyle(SizeType.Percent, rowPercentage));
                    }
                    this.gaugeLayout.Focus();
                    return;
                }
                int rows_2 = EcuScanUtilities.ToIntOrZero(EcuScanUtilities.ToStringOrEmpty(this.LayoutSelector.SelectedItem).Replace(FeatureFlags.GetString2(67260), ""));
                ChannelSet record_2 = TraceLogger.CurrentRecord();
                if (record_2 != null)
                {
                    record_2.LayoutIndex = rows_2;
                }
                this.gaugePanel.Refresh();
                this.gaugeLayout.Controls.Clear();
                this.gaugeLayout.RowStyles.Clear();
                this.gaugeLayout.RowCount = rows_2;
                // Same scroll factor parsing as the other branch.
                float factor_2 = Convert.ToSingle(this.ToleranceSelector.SelectedItem.ToString().Replace(FeatureFlags.GetString2(66636), ""), System.Globalization.NumberFormatInfo.InvariantInfo);
                float rowPercentage_2 = 100 / rows_2;
                for (int j = 0; j < rows_2; j++)
                {
                    PriceChart row = new PriceChart(j);
                    row.Dock = DockStyle.Fill;
                    row.ScrollFactor = factor_2;
                    this.gaugeLayout.Controls.Add(row);
                    this.gaugeLayout.RowStyles.Add(new RowStyle(SizeType.Percent, rowPercentage_2));
                }
                this.gaugeLayout.Focus();
            }
        }
        private void OnExportClick(object sender, EventArgs e)
        {
            // There is nothing to export when there is no current record or its Records list is empty.
            if (TraceLogger.CurrentRecord() == null || TraceLogger.CurrentRecord().Records.Count == 0)
            {
                return;
            }
            // ExportLog runs only after the user confirms a file name.
            if (this.SaveDialog.ShowDialog() == DialogResult.OK)
            {
                this.ExportLog(this.SaveDialog.FileName);
            }
        }
        /// <summary>
        /// Runs only when its flag is enabled. Only clicks in column 0 on a data row are handled,
        /// since RowIndex is -1 for the header row.
        /// </summary>
        private void OnGridCellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2148))
            {
                if (e.ColumnIndex != 0 || e.RowIndex < 0)
                {
                    return;
                }
                TableDataRowP tableDataRowP = (TableDataRowP)this.GridTwo.Rows[e.RowIndex].DataBoundItem;
                // Unmarking is always allowed, and so is any change while tracing is enabled.
                // Otherwise marking is limited by the count below.
                if (tableDataRowP.Selected || TraceLogger.IsTraceEnabled)
                {
                    tableDataRowP.Selected = !tableDataRowP.Selected;
                }
                else
                {
                    // Counts marked entries in GroupTwoRows. Marking is allowed only when fewer
                    // than 4 are marked: with 3 marked the row toggles, and with 4 the warning box
                    // is shown.
                    int marked = 0;
                    for (int i = 0; i < this.GroupTwoRows.Count; i++)
                    {
                        if (this.GroupTwoRows[i].IsSelected)
                        {
                            marked++;
                            if (marked > 4)
                            {
                                break;
                            }
                        }
                    }
                    if (marked < 4)
                    {
                        tableDataRowP.Selected = !tableDataRowP.Selected;
                    }
                    else
                    {
                        MessageBox.Show(Localization.LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66840)), Localization.LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
                // With auto-select on, the rows are rebuilt, and the clicked index and the old
                // scroll position are restored if the row still exists. With it off, only cell 0
                // of the selected row is redrawn, which needs a selected row.
                if (this.AutoSelectCheck.Enabled && this.AutoSelectCheck.Checked)
                {
                    int firstDisplayedScrollingRowIndex = this.GridTwo.FirstDisplayedScrollingRowIndex;
                    this.RefreshTableRows(null, null);
                    if (this.GridTwo.Rows.Count > e.RowIndex)
                    {
                        this.GridTwo.Rows[e.RowIndex].Selected = true;
                        this.GridTwo.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                        this.GridTwo.CurrentCell = this.GridTwo.Rows[e.RowIndex].Cells[0];
                        return;
                    }
                }
                else
                {
                    this.GridTwo.UpdateCellValue(0, this.GridTwo.SelectedRows[0].Index);
                }
            }
        }
        private void RefreshGauges()
        {
            this.OnTick();
        }
        /// <summary>
        /// Process.Start opens the string-table target through the shell, then focus returns to
        /// MainGrid.
        /// </summary>
        private void OpenHelpOnClick(object sender, MouseEventArgs e)
        {
            global::System.Diagnostics.Process.Start(StringTable.GetString(125568));
            this.MainGrid.Focus();
        }
        /// <summary>
        /// Acts only while tracing is enabled. It unmarks every entry in GroupTwoRows, then
        /// refreshes GridTwo so the marks are redrawn.
        /// </summary>
        private void ClearSelectionsAndFocus(object sender, EventArgs e)
        {
            if (!TraceLogger.IsTraceEnabled)
            {
                return;
            }
            for (int i = 0; i < this.GroupTwoRows.Count; i++)
            {
                this.GroupTwoRows[i].IsSelected = false;
            }
            this.GridTwo.Focus();
            this.GridTwo.Refresh();
        }
    }
}
