/*
 * StartScan and StopScan connect to and disconnect from the module selected in MainGrid, and they
 * share state through activeSession, the three dialog fields, lastProtocol/lastResult and the
 * static TraceLogger and AppSettings values. StartScan reads the selected row, fills a
 * ProtocolRequest and runs its ConnectAdapter on a new thread while a modal CountdownPrompt blocks
 * the UI thread. When that prompt closes, StartScan checks activeSession. If the session is
 * operational, it rebuilds the tabs and grids, writes a log header and checks the ECU code against
 * known messages and stored records. It then shows prompts, and some of them disconnect the
 * session. StopScan closes the dialogs and restores the buttons and tabs. It keeps the first
 * status and response text, flushes the trace, restores the port settings saved in channel 3 and
 * drops the session.
 */
namespace Diagnostics.Ui
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Globalization;
    using System.Management;
    using System.Runtime.InteropServices.WindowsRuntime;
    using System.Text;
    using System.Threading;
    using System.Windows.Forms;
    using Windows.Foundation;
    using Core;
    using App.Sync;
    using App.Data;
    using Protocol2;
    using Sessions2;
    using App.Messages;
    using Prompts;
    using Prompts2;
    using App.Prompts;
    using Localization;
    using Preferences;
    using App.Diagnostics2;
    using EcuDiagnostics.Support;
    using Resources2;

    public partial class MainForm : System.Windows.Forms.Form
    {
        /// <summary>
        /// The parameters use the event-handler signature, with the object named e and the
        /// EventArgs named s. A caller can pass null for either one to skip reading the Ctrl key,
        /// and then TraceLogger.IsReady keeps its current value.
        /// </summary>
        private void StartScan(object e, EventArgs s)
        {
            // Each guard returns early. Because of them, nothing below runs while this flag check
            // is true, while a session exists, or while any of the three dialogs is assigned. The
            // request created just below is then simply dropped.
            if (FeatureFlags.IsEnabled(2152))
            {
                return;
            }
            // The request's Owner is set now, but the connection fields are filled only at the end
            // of this method, just before ConnectAdapter starts on its thread.
            ProtocolRequest request = new ProtocolRequest();
            request.Owner = this;

            if (this.activeSession != null)
            {
                return;
            }
            if (this.confirmDialog != null)
            {
                return;
            }
            if (this.progressDialog != null)
            {
                return;
            }
            if (this.detailDialog != null)
            {
                return;
            }
            // The Ctrl-key mode is set only when the call comes from an event with both arguments
            // present. A click without Ctrl clears IsReady, and many later branches in both
            // methods depend on it.
            if ((e != null) && (s != null))
            {
                TraceLogger.IsReady = ModifierKeys == Keys.Control;
            } // if ((e != null) && (s != null))
            // Every value comes from the first selected row of MainGrid. SelectedRows[0] throws
            // ArgumentOutOfRangeException when no row is selected, and ToString on an empty cell's
            // null Value throws NullReferenceException.
            string protocolID = this.MainGrid.SelectedRows[0].Cells[this.ModuleNameColumn.Name].Value.ToString();
            string moduleID = this.MainGrid.SelectedRows[0].Cells[this.ModuleIdColumn.Name].Value.ToString();
            string ecuHex = this.MainGrid.SelectedRows[0].Cells[this.ModuleHexColumn.Name].Value.ToString();
            string ECUAddressString = ecuHex;
            // The hex column text is parsed without a "0x" prefix, so "1A" gives 26. Text above FF
            // throws OverflowException, and text that is not hex throws FormatException.
            byte ecuAddress = byte.Parse(ecuHex, NumberStyles.HexNumber);
            string CANAddressString = this.MainGrid.SelectedRows[0].Cells[this.ModuleCodeColumn.Name].Value.ToString();
            int pinValue = EcuScanUtilities.ToIntOrZero(this.MainGrid.SelectedRows[0].Cells[this.pinColumn.Name].Value.ToString());
            TraceLogger.IsPaused = false;
            int adapterType = 0;
            int obdPin = 0;
            // Splits the pin number: the highest digit from 9 down whose multiple of 100 fits
            // becomes adapterType, and the remainder becomes obdPin. For example, 716 stops at
            // digit 7 and gives adapterType 7 and obdPin 16. Any value under 100 leaves both at 0,
            // so 16 gives 0 and 0. A value of 1000 or more stops at 9, so 1234 gives 9 and 334.
            for (int digit = 9; digit > 0; digit--)
            {
                if (pinValue >= 100 * digit)
                {
                    adapterType = digit;
                    obdPin = pinValue - 100 * digit;
                    break;
                } // if (pinValue >= 100 * digit)
            } // for
            // While the connection runs, only connectButton stays enabled. StopScan sets the
            // opposite state on the first six of these buttons.
            this.stopButton.Enabled = false;
            this.connectButton2.Enabled = false;
            this.refreshButton.Enabled = false;
            this.abortButton.Enabled = false;
            this.connectButton.Enabled = true;
            this.startButton.Enabled = false;
            this.clearButton.Enabled = false;
            this.dateLabel.Visible = false;
            // StopScan sets Offset to Index when a session ran longer than 600000 ms. After such a
            // run, the next start calls ShowFailureAndMaybeClose, and this method then carries on
            // with the lines below.
            TraceLogger.ResetTraceBuffers();
            if (TraceLogger.Offset > 0)
            {
                ShowFailureAndMaybeClose();
            } // if (TraceLogger.Offset > 0)
            // This is an unboxing cast, so the row column's cell must hold a boxed int. Any other
            // type throws InvalidCastException.
            AppSettings.SetRetryCount(((int) this.MainGrid.SelectedRows[0].Cells[this.ModuleRowColumn.Name].Value));
            // Session and UserName are built once here. They are later shown in ecuLabel,
            // hintLabel and the status line, and they are written to the log.
            TraceLogger.Session = GetSelectedValueText() + FeatureFlags.GetString2(44) + this.ParameterGrid.SelectedRows[0].Cells[this.ParameterNameColumn.Name].Value.ToString();
            TraceLogger.UserName = this.MainGrid.SelectedRows[0].Cells[this.scaleColumn.Name].Value.ToString();
            // Trace mode survives only when the registration code differs from the compared table
            // string. The log line is appended whichever way that test turns out.
            if (TraceLogger.IsTraceEnabled)
            {
                TraceLogger.IsTraceEnabled = AppSettings.RegistrationCode() != StringTable.GetString(127787);
                TraceLogger.AppendLog(StringTable.GetString(127831), 0);
            } // if (TraceLogger.IsTraceEnabled)
            this.statusMessageLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67264));
            this.statusMessageLabel.ForeColor = Color.DarkGreen;
            TraceLogger.AppendLog(StringTable.GetString(127872), 0);
            // LoadSelectedModule runs between two log entries, before the connection thread
            // starts, so the module data is loaded before ConnectAdapter runs.
            LoadSelectedModule();
            TraceLogger.AppendLog(StringTable.GetString(127916), 0);
            // Both fields are cleared before connecting. StopScan fills each one only while it is
            // still empty, so if StopScan runs during the attempt, the failure prompt at the end
            // shows the first status and response captured.
            this.lastProtocol = "";
            this.lastResult = "";
            // In Ctrl mode the current port index, name and baud rate are saved into channel 3.
            // StopScan copies them back from channel 3 and then sets the channel-3 number to 0.
            if (TraceLogger.IsReady)
            {
                AppSettings.SetChannelNumber(3, AppSettings.PortIndex());
                AppSettings.SetChannelLabel(3, AppSettings.PortName());
                AppSettings.SetChannelBaudRate(3, AppSettings.BaudRate());
            } // if (TraceLogger.IsReady)
            // confirmDialog is assigned before the thread starts, so the guard on it blocks a
            // second start during the attempt. ShowDialog blocks this thread until the prompt
            // closes, while ConnectAdapter runs on the worker. The field is cleared right after
            // the prompt closes.
            this.confirmDialog = new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66704)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66152)), false, 0);
            request.protocolID = protocolID;
            request.moduleID = moduleID;
            request.ECUAddressString = ECUAddressString;
            request.CANAddressString = CANAddressString;
            request.ecuAddress = ecuAddress;
            request.adapterType = adapterType;
            request.obdpin = obdPin;
            // The thread is never joined. The code that follows reads only activeSession and the
            // shared fields, after the modal prompt has returned.
            Thread thread = new Thread(new ThreadStart(request.ConnectAdapter));
            thread.Start();
            this.confirmDialog.ShowDialog();
            this.confirmDialog = null;
            // In Ctrl mode the status label is refreshed by StopScan, after it restores the saved
            // port settings.
            if (!TraceLogger.IsReady)
            {
                UpdateStatusLabel();
            } // if (!TraceLogger.IsReady)
            // Success path: a session exists and reports itself operational. Any other outcome
            // goes to the failure prompt in the else branch.
            if ((this.activeSession != null) && this.activeSession.IsOperational())
            {
                bool isKnown;

                // This is another unboxing cast, so the parameter id cell must hold an int.
                AppSettings.AppendRecentValue(((int) this.ParameterGrid.SelectedRows[0].Cells[this.ParameterIdColumn.Name].Value));
                // If either text check matches, an exception ends StartScan at this point. No tab,
                // grid, timer or log work below runs, and the buttons keep the states set above.
                if (
                    LocalizedTextLoader.MatchText(protocolID, FeatureFlags.GetString2(67268) + protocolID, false) ||
                    LocalizedTextLoader.MatchText(moduleID, FeatureFlags.GetString2(67272) + moduleID, true))
                {
                    throw new Exception(StringTable.GetString(127937));
                } // if 
                // Both branches make column 2 visible. Only the prefix case rebinds GridOne to
                // rows converted from GroupOneRows.
                if (moduleID.StartsWith(StringTable.GetString(127969)))
                {
                    this.GridOne.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupOneRows);
                    this.GridOne.Columns[2].Visible = true;
                }
                else
                {
                    this.GridOne.Columns[2].Visible = true;
                } // if (moduleID.StartsWith(StringTable.GetString(127969)))

                this.GridOne.Refresh();
                this.ecuLabel.Text = TraceLogger.Session;
                this.hintLabel.Text = TraceLogger.UserName;
                // GridTwo is rebound only for this prefix. Otherwise it keeps its current
                // DataSource.
                if (moduleID.StartsWith(StringTable.GetString(128013)))
                {
                    this.GridTwo.DataSource = EcuScanUtilities.ToTableRowsP(this.GroupTwoRows);
                }
                // The tabs are rebuilt and the log header is written only when the diagnostic tab
                // is the one selected. The GroupOneRows log lines below are written either way.
                if (this.mainTabs.SelectedTab == this.diagTab)
                {
                    this.RemoveOptionalTabs(true);
                    // Mono moves the focus out of a removed last page to the TabControl, whose
                    // SelectedTab then throws for the index left past its pages; the focus is
                    // moved there first.
                    this.mainTabs.Focus();
                    this.mainTabs.TabPages.Remove(this.diagTab);
                    // The info tab is added for every module id that lacks this prefix.
                    if (!moduleID.StartsWith(StringTable.GetString(128062)))
                    {
                        EnsureTabVisible(this.infoTab);
                    }
                    // Each optional tab below is shown only when its row collection is not empty
                    // and either the active flag or trace mode is set. The pending tab also resets
                    // checkGrid to an empty reading list and clears displayedItems.
                    if (this.faultCodes.Count > 0)
                    {
                        if (TraceLogger.IsActive || TraceLogger.IsTraceEnabled)
                        {
                            EnsureTabVisible(this.pendingTab);
                            this.checkGrid.DataSource = EcuScanUtilities.ToTableRowsE(new List<Reading>());
                            this.checkGrid.Invalidate();
                            this.displayedItems = null;
                        }
                    }
                    if (this.GroupTwoRows.Count > 0)
                    {
                        if (TraceLogger.IsActive || TraceLogger.IsTraceEnabled)
                        {
                            EnsureTabVisible(this.extendedTab);
                        }
                    }
                    // The data tab and the home tab are ensured on every pass through this branch,
                    // whatever the row counts are.
                    EnsureTabVisible(this.dataTab);
                    if (this.GroupThreeRows.Count > 0)
                    {
                        if (TraceLogger.IsActive || TraceLogger.IsTraceEnabled)
                        {
                            EnsureTabVisible(this.auxTab);
                        }
                    }
                    if (this.GroupFourRows.Count > 0)
                    {
                        if (TraceLogger.IsActive || TraceLogger.IsTraceEnabled)
                        {
                            EnsureTabVisible(this.hookTab);
                        }
                    }
                    EnsureTabVisible(this.homeTab);
                    this.statusMessageLabel.ForeColor = Color.DarkGreen;
                    // The status line joins Session, UserName and the session's ECU code with
                    // fixed separator strings.
                    this.statusMessageLabel.Text = string.Concat(TraceLogger.Session, FeatureFlags.GetString2(1136), TraceLogger.UserName, StringTable.GetString(128105), this.activeSession.GetEcuCode(), FeatureFlags.GetString2(908));
                    // The log header is written at level 2: a title line, the current time,
                    // Session, UserName, the Ctrl-mode note when IsReady is set, a closing line
                    // and a blank line.
                    TraceLogger.AppendLog((FeatureFlags.GetString2(4740) + TraceLogger.Title) + FeatureFlags.GetString2(4588), 2);
                    TraceLogger.AppendLog(DateTime.Now.ToString(), 2);
                    TraceLogger.AppendLog(TraceLogger.Session, 2);
                    TraceLogger.AppendLog(TraceLogger.UserName, 2);
                    if (TraceLogger.IsReady)
                    {
                        TraceLogger.AppendLog(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67276)), 2);
                    } // if (TraceLogger.IsReady)
                    TraceLogger.AppendLog(StringTable.GetString(128140), 2);
                    TraceLogger.AppendLog("", 2);
                } // if (this.mainTabs.SelectedTab == this.diagTab)
                // Each GroupOneRows entry is logged as name, separator and current value, in list
                // order.
                for (int index = 0; index < this.GroupOneRows.Count; index++)
                {
                    TraceLogger.AppendLog((this.GroupOneRows[index].Name + FeatureFlags.GetString2(1344)) + this.GroupOneRows[index].GetValue(), 2);
                }
                // isKnown marks the unit as known: its GetEcuCode() value appears in messages, or one of the
                // listed conditions below holds. When isKnown is false, the alert label and the
                // confirmation prompt are shown.
                isKnown = false;
                // The loop stops at the first message equal to the session's ECU code. GetEcuCode
                // is called again on each pass.
                for (int messageIndex = 0; messageIndex < this.messages.Count; messageIndex++)
                {
                    if (this.messages[messageIndex] == this.activeSession.GetEcuCode())
                    {
                        isKnown = true;
                        break;
                    }
                }
                // An empty ECU code also counts as known. Because of that, the record lookup below
                // never runs with an empty code.
                if (
                    moduleID.StartsWith(StringTable.GetString(128152)) || 
                    moduleID.StartsWith(StringTable.GetString(128183)) ||
                    moduleID.StartsWith(StringTable.GetString(128188)) ||
                    moduleID.StartsWith(StringTable.GetString(128196)) ||
                    (this.activeSession.GetEcuCode() == "") || 
                    TraceLogger.IsReady)
                {
                    isKnown = true;
                } // if
                // notice stays empty unless the lookup finds a detail row. It then holds that
                // row's text.
                string notice = "";
                if (!isKnown)
                {
                    // Every mapping row for the ECU code is tried in turn. The record id is
                    // unboxed as an int, and records with no detail row are skipped. notice takes
                    // the text of each detail row read, and the loop stops at the first record
                    // whose block passes both prefix rules. A rule is met when moduleID lacks the
                    // prefix, or when the block shares it. If no record passes, notice keeps the
                    // text of the last record read.
                    DataRow[] linkRows = this.dataStore.LinkMappings.Select(
                        StringTable.GetString(128243) + this.activeSession.GetEcuCode() + FeatureFlags.GetString2(66600));
                    foreach (DataRow linkRow in linkRows)
                    {
                        int recordId;

                        recordId = (int) linkRow[FeatureFlags.GetString2(18752)];

                        DataRow[] details = this.dataStore.RecordDetails.Select(FeatureFlags.GetString2(66604) + recordId);
                        if (details.Length == 0)
                        {
                            continue;
                        }

                        notice = (string) details[0][FeatureFlags.GetString2(18728)];
                        string moduleIdBlock = (string) details[0][FeatureFlags.GetString2(5456)];
                        if ((!moduleID.StartsWith(FeatureFlags.GetString2(67280)) || moduleIdBlock.StartsWith(FeatureFlags.GetString2(67280))) &&
                            (!moduleID.StartsWith(StringTable.GetString(128252)) || moduleIdBlock.StartsWith(StringTable.GetString(128252))))
                        {
                            break;
                        }
                    }
                }
                // hasNotice is taken before the prompt code changes notice, so the alert text
                // depends only on the lookup result.
                bool hasNotice = notice.Length > 0;
                // refreshTimer always starts on success, and pendingTimer starts only when fault
                // codes exist. StopScan stops both unless IsReady is set and its argument is
                // false.
                this.refreshTimer.Enabled = true;
                if (this.faultCodes.Count > 0)
                {
                    this.pendingTimer.Enabled = true;
                } // if (this.faultCodes.Count > 0)
                // The alert shows only for an unknown unit. It uses one text when a stored notice
                // was found and a different text when none was found, and the chosen text is
                // logged.
                this.alertLabel.Visible = !isKnown;
                if (!isKnown)
                {
                    if (hasNotice)
                    {
                        this.alertLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(15104));
                    }
                    else
                    {
                        this.alertLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(15096));
                    }
                    TraceLogger.AppendLog(this.alertLabel.Text, 2);
                }
                TraceLogger.AppendLog("", 2);
                // IsReady already forces isKnown to true above, so in that mode the alert always shows
                // the IsReady text.
                if (TraceLogger.IsReady)
                {
                    this.alertLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67276));
                    this.alertLabel.Visible = true;
                } // if (TraceLogger.IsReady)
                // For an unknown unit the prompt body is the stored notice with a localized
                // lead-in, or a fallback text when no notice exists. Answering No or Escape logs
                // the choice and calls Disconnect(false).
                if (!isKnown)
                {
                    if (notice.Length > 0)
                    {
                        notice = (LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67284)) + FeatureFlags.GetString2(44)) + notice;
                    }
                    else
                    {
                        notice = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(15104));
                    }
                    this.confirmDialog = new CountdownPrompt(
                        LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67288)), notice, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)), true, 0);
                    this.confirmDialog.ShowDialog();
                    // StopScan closes and clears confirmDialog. If it runs while this prompt is
                    // open, this check skips reading NoPressed and EscapePressed.
                    if (this.confirmDialog != null)
                    {
                        if (this.confirmDialog.NoPressed || this.confirmDialog.EscapePressed)
                        {
                            TraceLogger.AppendLog(StringTable.GetString(128295), 1);
                            this.activeSession.Disconnect(false);
                        }
                    }
                    this.confirmDialog = null;
                } // if (!isKnown)
                // Each of these checks retests activeSession, so they run in sequence, and every
                // one that fires logs and calls Disconnect(false) after its prompt.
                if (!TraceLogger.IsActive && !TraceLogger.IsTraceEnabled && (this.activeSession != null))
                {
                    // This prompt has no answer check. Once it closes, the log line and the
                    // disconnect always follow.
                    this.confirmDialog = new CountdownPrompt(StringTable.GetString(128337), StringTable.GetString(128357), StringTable.GetString(128368), true, 0xfa0);
                    this.confirmDialog.ShowDialog();
                    TraceLogger.AppendLog(StringTable.GetString(128376), 1);
                    this.activeSession.Disconnect(false);
                    this.confirmDialog = null;
                }
                // This check fires when ExportPrefix lacks the table string. It then prompts, logs
                // and disconnects, like the check above.
                if (!TraceLogger.ExportPrefix.Contains(StringTable.GetString(128416)) && (this.activeSession != null))
                {
                    this.confirmDialog = new CountdownPrompt(
                        StringTable.GetString(128463), StringTable.GetString(128508), StringTable.GetString(128534), true, 0xfa0);
                    this.confirmDialog.ShowDialog();
                    TraceLogger.AppendLog(StringTable.GetString(128541), 1);
                    this.activeSession.Disconnect(false);
                    this.confirmDialog = null;
                }
                // StartScan sets IsPaused to false at its start, so this fires only if IsPaused is
                // set again during the connection. The module-specific checks in the else branch
                // run only when this check does not fire and a session remains.
                if ((TraceLogger.IsSuspended && TraceLogger.IsPaused) && (this.activeSession != null))
                {
                    this.confirmDialog = new CountdownPrompt(
                        StringTable.GetString(128553), StringTable.GetString(128594), StringTable.GetString(128606), true, 0xfa0);
                    this.confirmDialog.ShowDialog();
                    TraceLogger.AppendLog(StringTable.GetString(128635), 1);
                    this.activeSession.Disconnect(false);
                    this.confirmDialog = null;
                }
                else if (this.activeSession != null)
                {
                    if (moduleID.StartsWith(StringTable.GetString(128674)) && (protocolID == StringTable.GetString(128717)))
                    {
                        // A hard cast: for this prefix and protocol the session must be a
                        // ModuleSyncSession, or an InvalidCastException is thrown.
                        ModuleSyncSession patchInstaller = (ModuleSyncSession) this.activeSession;
                        // A count of 3 or more triggers the prompt, and a count of 2 does not.
                        // Each of the three checks writes its log line before showing its prompt,
                        // and none of them disconnects.
                        if (patchInstaller.AddedCount > 2)
                        {
                            TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67292)), 2);
                            this.confirmDialog = new CountdownPrompt(
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67292)), 
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                            this.confirmDialog.ShowDialog();
                            this.confirmDialog = null;
                        } // if (patchInstaller.AddedCount > 2)
                        if (patchInstaller.RemovedCount > 2)
                        {
                            TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67296)), 2);
                            this.confirmDialog = new CountdownPrompt(
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67296)), 
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                            this.confirmDialog.ShowDialog();
                            this.confirmDialog = null;
                        } // if (patchInstaller.RemovedCount > 2)
                        if (patchInstaller.BlocksMatch)
                        {
                            TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67300)), 2);
                            this.confirmDialog = new CountdownPrompt(
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67300)), 
                                LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                            this.confirmDialog.ShowDialog();
                            this.confirmDialog = null;
                        } // if (patchInstaller.BlocksMatch)
                    }
                    else if (moduleID.StartsWith(StringTable.GetString(128747)))
                    {
                        // For this second prefix, the same three checks run only for either of two
                        // protocols. A fourth check, on a flagged entry, is added, and it also
                        // uses a hard cast to ModuleSyncSession.
                        if ((protocolID == StringTable.GetString(128760)) || (protocolID == StringTable.GetString(128809)))
                        {
                            ModuleSyncSession syncSession = (ModuleSyncSession) this.activeSession;
                            if (syncSession.AddedCount > 2)
                            {
                                TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67292)), 2);
                                this.confirmDialog = new CountdownPrompt(
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67292)), 
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                                this.confirmDialog.ShowDialog();
                                this.confirmDialog = null;
                            } // if (syncSession.AddedCount > 2)
                            if (syncSession.RemovedCount > 2)
                            {
                                TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67296)), 2);
                                this.confirmDialog = new CountdownPrompt(
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67296)), 
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                                this.confirmDialog.ShowDialog();
                                this.confirmDialog = null;
                            } // if (syncSession.RemovedCount > 2)
                            if (syncSession.BlocksMatch)
                            {
                                TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67300)), 2);
                                this.confirmDialog = new CountdownPrompt(
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67300)), 
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                                this.confirmDialog.ShowDialog();
                                this.confirmDialog = null;
                            } // if (syncSession.BlocksMatch)
                            if (syncSession.HasFlaggedEntry)
                            {
                                TraceLogger.AppendLog((LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)) + FeatureFlags.GetString2(1344)) + StringTable.GetString(128835), 2);
                                this.confirmDialog = new CountdownPrompt(
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), StringTable.GetString(128871), 
                                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3944)), true, 0);
                                this.confirmDialog.ShowDialog();
                                this.confirmDialog = null;
                            } // if (syncSession.HasFlaggedEntry)
                        }
                    } // if 
                    // This prefix check runs apart from the if/else-if above. For each
                    // GroupFourRows entry whose Format contains the marker, it sets the entry's
                    // value from ParseResponse over the entry's first frame, offset, length,
                    // labels and unit.
                    if (moduleID.StartsWith(StringTable.GetString(128904)))
                    {
                        foreach (CommandEntry entry in this.GroupFourRows)
                        {
                            if (entry.Format.Contains(StringTable.GetString(128930)))
                            {
                                // Frames must have at least one element, or indexing it throws.
                                entry.SetValue(
                                    this.activeSession.ParseResponse(
                                        entry.Frames[0], 
                                        StringTable.GetString(128977), 
                                        entry.Offset, 
                                        entry.Length, 
                                        entry.Labels, 
                                        entry.Unit));
                            }
                        } // foreach
                    } // if 
                } // if 
                // This line runs on every success path, even after a disconnect above. Column 2 of
                // GridFour is visible only for the two prefixes.
                this.GridFour.Columns[2].Visible = moduleID.StartsWith(StringTable.GetString(129026)) || moduleID.StartsWith(StringTable.GetString(129036));
                // When a sequence is pending, the extended tab is selected and its selection is
                // moved to that sequence. In this case StopScan closes the form.
                if (TraceLogger.LastSequence != -1)
                {
                    this.mainTabs.SelectedTab = this.extendedTab;
                    UpdateSelection(TraceLogger.LastSequence);
                }
            } // if 
            else
            {
                // Failure path: the raw response is mapped to a localized message by substring
                // tests, and the first test that matches wins. A result that passes several tests
                // therefore gets the earliest message. An empty result gets its own text, and an
                // exact match of one string becomes empty. Any other result is shown unchanged.
                EnsureTabVisible(this.homeTab);

                if (this.lastResult == "")
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67304));
                }
                else if (this.lastResult.Contains(StringTable.GetString(129064)))
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67308));
                }
                else if (this.lastResult.Contains(StringTable.GetString(129094)))
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67312));
                }
                else if (this.lastResult.Contains(StringTable.GetString(129101)) && this.lastResult.Contains(StringTable.GetString(129140)))
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67316));
                }
                else if (this.lastResult.Contains(StringTable.GetString(129188)))
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67320));
                }
                else if (this.lastResult.Contains(StringTable.GetString(129231)))
                {
                    this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67324));
                }
                else if (this.lastResult == FeatureFlags.GetString2(2848))
                {
                    this.lastResult = "";
                }

                // The prompt shows lastProtocol as its message and the mapped lastResult as its
                // third text.
                this.confirmDialog = new CountdownPrompt(
                    LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67328)), this.lastProtocol, this.lastResult, false, 6000);
                this.confirmDialog.ShowDialog();
                this.confirmDialog = null;
            } // else
        }

        /// <summary>
        /// StopScan runs its body only when this flag check is true, unlike StartScan, which
        /// returns when its own flag check is true. A true e forces the optional tabs to be removed
        /// and the timers stopped even in Ctrl mode.
        /// </summary>
        private void StopScan(bool e)
        {
            if (!FeatureFlags.IsEnabled(2156))
            {
                return;
            } // if (!FeatureFlags.IsEnabled(2156))

            // Any open dialog is closed first, so a prompt still showing from StartScan does not
            // stay above the reset form.
            if (this.confirmDialog != null)
            {
                this.confirmDialog.Close();
            }
            if (this.progressDialog != null)
            {
                this.progressDialog.Close();
            }
            if (this.detailDialog != null)
            {
                this.detailDialog.Close();
            }
            this.confirmDialog = null;
            this.progressDialog = null;
            this.detailDialog = null;

            if (this.activeSession != null)
            {
                // A short status prompt appears only when the session's status equals either of
                // two strings.
                if ((this.activeSession.GetStatus() == FeatureFlags.GetString2(1360)) || (this.activeSession.GetStatus() == FeatureFlags.GetString2(1100)))
                {
                    this.confirmDialog = new CountdownPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67332)), "", "", false, 0xdac);
                    this.confirmDialog.ShowDialog();
                    this.confirmDialog = null;
                }
            } // if (this.activeSession != null)

            // The layout is suspended while the buttons, labels and tabs change together, and it
            // is resumed once the tab set is final.
            SuspendLayout();
            this.stopButton.Enabled = true;
            this.connectButton2.Enabled = true;
            this.refreshButton.Enabled = true;
            this.abortButton.Enabled = true;
            this.connectButton.Enabled = false;
            this.startButton.Enabled = true;
            this.statusMessageLabel.Text = FeatureFlags.GetString2(44);
            this.statusMessageLabel.ForeColor = Color.Red;
            this.alertLabel.Visible = false;
            // After a run of more than 600000 ms (ten minutes), Offset takes the current Index. A
            // non-zero Offset then starts the background load below, and it makes the next
            // StartScan call ShowFailureAndMaybeClose.
            if (TraceLogger.ElapsedMillis() > 600000)
            {
                TraceLogger.Offset = TraceLogger.Index;
            } // if (TraceLogger.ElapsedMillis() > 600000)

            // The diagnostic tab is inserted back at index 0 only when StartScan removed it. The
            // action panel is visible during the insert and is hidden again after ResumeLayout.
            if (!this.mainTabs.TabPages.Contains(this.diagTab))
            {
                this.actionPanel.Visible = true;
                this.mainTabs.TabPages.Insert(0, this.diagTab);
                // Mono keeps the selected index on an insert there, so the page inserted at it
                // stays hidden and selecting it would be no change; no page is selected first.
                this.mainTabs.SelectedIndex = -1;
                this.mainTabs.SelectedTab = this.diagTab;
            } // if (!this.mainTabs.TabPages.Contains(this.diagTab))

            // The non-short-circuit | gives the same result as ||. Optional tabs are kept only
            // when IsReady is set and e is false.
            if (!TraceLogger.IsReady | e)
            {
                this.RemoveOptionalTabs(true);
            } // if (!TraceLogger.IsReady | e)

            // The data tab and the home tab are ensured after any removal, so both are present on
            // every stop.
            this.EnsureTabVisible(this.dataTab);
            this.EnsureTabVisible(this.homeTab);
            this.ResumeLayout();
            this.actionPanel.Visible = false;

            if (!TraceLogger.IsReady | e)
            {
                this.pendingTimer.Enabled = false;
                this.refreshTimer.Enabled = false;
            } // if (!TraceLogger.IsReady | e)

            // The status and response are captured only into fields that are still empty, so any
            // earlier capture is kept for StartScan's failure prompt.
            if ((this.lastProtocol == "") && (this.activeSession != null))
            {
                this.lastProtocol = this.activeSession.GetStatus();
            }
            if ((this.lastResult == "") && (this.activeSession != null))
            {
                this.lastResult = this.activeSession.GetResponse();
            }
            // The browse button and the hint panel are shown only when the log and trace lengths
            // pass their thresholds.
            this.browseButton.Visible = (TraceLogger.GetLogLength() > 20);
            this.hintPanel.Visible = (TraceLogger.GetTraceLength() > 50);

            // The trace is flushed to its file before the background load thread starts.
            TraceLogger.FlushTraceToFile();
            if (TraceLogger.Offset != 0)
            {
                new Thread(new ThreadStart(this.StartBackgroundLoad)).Start();
            } // if (TraceLogger.Offset != 0)
            
            // The port settings saved in channel 3 by StartScan are copied back before
            // UpdateStatusLabel runs. The channel-3 number is then set to 0.
            if (TraceLogger.IsReady)
            {
                AppSettings.SetPortIndex(AppSettings.GetChannelNumber(3));
                AppSettings.SetPortName(AppSettings.GetChannelLabel(3));
                AppSettings.SetBaudRate(AppSettings.GetChannelBaudRate(3));
                this.UpdateStatusLabel();
                AppSettings.SetChannelNumber(3, 0);
            } // if (TraceLogger.IsReady)

            // The Ctrl mode and frozen flags are reset, and the session reference is dropped. This
            // method does not call Disconnect.
            TraceLogger.IsReady = false;
            TraceLogger.IsFrozen = false;
            this.activeSession = null;

            // The dialogs are closed and cleared again, to catch any dialog assigned since the
            // first pass, including during the modal status prompt.
            if (this.confirmDialog != null)
            {
                this.confirmDialog.Close();
            }
            if (this.progressDialog != null)
            {
                this.progressDialog.Close();
            }
            if (this.detailDialog != null)
            {
                this.detailDialog.Close();
            }
            this.confirmDialog = null;
            this.progressDialog = null;
            this.detailDialog = null;

            // When a sequence is pending, the form closes at the end of the stop.
            if (TraceLogger.LastSequence != -1)
            {
                this.Close();
            } // if (TraceLogger.LastSequence != -1)
        } // private void StopScan(bool e)

        /// <summary>
        /// This form-level AppendLog forwards the text to LoadMainScreen. It is separate from
        /// TraceLogger.AppendLog.
        /// </summary>
        private void AppendLog(string e)
        {
            LoadMainScreen(e);
        }

        /// <summary>
        /// The designer components are disposed only when e is true, and base.Dispose runs in both
        /// cases.
        /// </summary>
        protected override void Dispose(bool e)
        {
            if (e && (this.components != null))
            {
                this.components.Dispose();
            } // if (e && this.components)

            base.Dispose(e);
        }
    }
}
