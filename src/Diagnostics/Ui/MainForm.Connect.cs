/*
 * Runs the main form's connection workflow and the UI work around it: localizing and restyling
 * controls, rebinding and filtering grids, timer-driven checks, pushing text to the open dialogs,
 * and startup setup. Most members do nothing unless FeatureFlags.IsEnabled returns true for their
 * own id, and FilterDataByRow works the other way, running only when its flag is off.
 * ExecuteCommand detects the device, chooses an init sequence and builds activeSession, which
 * FormatRowColors and OnTimerTick read later. Its polling loops block the calling thread and send
 * UI work through Invoke. The static TraceLogger flags IsCollecting and IsDirty serve as a
 * handshake: the workflow clears them, shows a confirmDialog prompt, then polls until one is set.
 * DisposeReaders and ResetReaders set the three dialog fields to null, which the workflow's cancel
 * checks and the message fan-out methods treat as "no dialog".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using App.Device;
using App.Diagnostics2;
using App.Messages;
using App.Sync;
using Devices.Serial;
using App.SerialDevice;
using Core;
using EcuDiagnostics.Support;
using ScanForms;
using Localization;
using ValueDataViewer;
using Preferences;
using Resources2;
using Scanning;
using Sessions2;

namespace Diagnostics.Ui
{
	public partial class MainForm : Form
	{
		/// <summary>
		/// Builds one control list from a bounded walk of the whole form plus a walk of each tab
		/// page, then makes two passes over it: text and tooltips first, then fonts. A control
		/// reached by more than one walk appears more than once, but both passes only assign
		/// values, so a repeat gives the same result.
		/// </summary>
		private void ApplyLocalization()
		{
			if (FeatureFlags.IsEnabled(1976))
			{
				Cursor.Current = Cursors.WaitCursor;
				List<Control> controls = MainForm.CollectControls(this, 1);
				controls.AddRange(MainForm.CollectControlsRecursive(this.infoTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.pendingTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.extendedTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.dataTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.auxTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.hookTab));
				controls.AddRange(MainForm.CollectControlsRecursive(this.homeTab));
				foreach (Control control in controls)
				{
					if (control.Tag != null)
					{
						// The Tag string is the text-table key. The tooltip key is the same Tag
						// with a fixed suffix, so one Tag can supply both texts.
						string controlText = LocalizedTextLoader.GetTextTableValue(control.Tag.ToString());
						string tooltipText = LocalizedTextLoader.GetTextTableValue(control.Tag.ToString() + FeatureFlags.GetString2(66664));
						// Tooltips are set only for buttons, check boxes and combo boxes, and only
						// when the lookup is non-empty. A marker sequence in the text becomes a
						// line break.
						if (tooltipText != null && tooltipText != "")
						{
							if (control is Button || control is CheckBox || control is ComboBox)
							{
								this.tooltip.SetToolTip(control, tooltipText.Replace(FeatureFlags.GetString2(66668), Environment.NewLine));
							}
						}
						// A null lookup keeps the designer text. Only labels, buttons and check
						// boxes take the looked-up text, so any other tagged control is left
						// unchanged in this pass.
						if (controlText != null)
						{
							if (control is Label)
							{
								((Label)control).Text = controlText;
							}
							else
							{
								if (control is Button)
								{
									((Button)control).Text = controlText;
								}
								else
								{
									if (control is CheckBox)
									{
										((CheckBox)control).Text = controlText;
									}
								}
							}
						}
					}
				}
				// Second pass, restyling by control type. loadButton and browseButton are matched
				// by Name and keep their own fonts.
				foreach (Control control in controls)
				{
					if (control is Button)
					{
						Button button = (Button)control;
						if (button.Name != this.loadButton.Name && button.Name != this.browseButton.Name)
						{
							button.Font = AppSettings.SubHeaderFont();
						}
					}
					else
					{
						if (control is CheckBox)
						{
							((CheckBox)control).Font = AppSettings.SubHeaderFont();
						}
						else
						{
							if (control is DataGridView)
							{
								DataGridView dataGridView = (DataGridView)control;
								// A grid with no Tag is restyled. Only a grid whose Tag equals the
								// exempt value keeps its row fonts. The template font covers rows
								// added later, and the loop covers rows already present.
								if (dataGridView.Tag == null || dataGridView.Tag.ToString() != FeatureFlags.GetString2(66672))
								{
									dataGridView.RowTemplate.DefaultCellStyle.Font = AppSettings.HeaderFont();
									foreach (DataGridViewRow row in dataGridView.Rows)
									{
										row.DefaultCellStyle.Font = AppSettings.HeaderFont();
									}
								}
							}
							else
							{
								if (control is ComboBox)
								{
									ComboBox comboBox = (ComboBox)control;
									// The combo box is restyled only if its Tag matches neither
									// exempt value and lacks the exempt prefix. A null Tag passes
									// all three tests.
									if ((comboBox.Tag == null || comboBox.Tag.ToString() != FeatureFlags.GetString2(66672)) && (comboBox.Tag == null || comboBox.Tag.ToString() != FeatureFlags.GetString2(66676)) && (comboBox.Tag == null || !comboBox.Tag.ToString().StartsWith(FeatureFlags.GetString2(5060))))
									{
										comboBox.Font = AppSettings.SubHeaderFont();
									}
								}
								else
								{
									if (control is Label)
									{
										Label label = (Label)control;
										// Labels and text boxes take only the font family from the
										// sub-header font. Each keeps its own size and style, so
										// the layout is not resized.
										label.Font = new Font(AppSettings.SubHeaderFont().FontFamily, label.Font.Size, label.Font.Style);
									}
									else
									{
										if (control is TextBox)
										{
											TextBox textBox = (TextBox)control;
											textBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, textBox.Font.Size, textBox.Font.Style);
										}
									}
								}
							}
						}
					}
				}
				this.mainTabs.Font = AppSettings.SubHeaderFont();
				List<TabPage> tabs = new List<TabPage>();
				tabs.Add(this.diagTab);
				tabs.Add(this.infoTab);
				tabs.Add(this.pendingTab);
				tabs.Add(this.extendedTab);
				tabs.Add(this.dataTab);
				tabs.Add(this.auxTab);
				tabs.Add(this.hookTab);
				tabs.Add(this.homeTab);
				// Tab text keys are the 1-based position in tabs, so reordering tabs changes
				// which text each tab gets.
				for (int i = 0; i < tabs.Count; i++)
				{
					TabPage tabPage = tabs[i];
					// Example: the third entry in tabs, extendedTab, looks up "3" plus the suffix.
					// A null result leaves that tab's current text.
					string tabText = LocalizedTextLoader.GetTextTableValue((i + 1).ToString() + FeatureFlags.GetString2(66680));
					if (tabText != null)
					{
						tabPage.Text = tabText;
					}
				}
				this.dateLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66116));
				this.statusMessageLabel.Text = FeatureFlags.GetString2(44);
				Cursor.Current = Cursors.Default;
			}
		}

		/// <summary>
		/// Closes each open dialog, then nulls all three fields. The nulls make the cancel checks
		/// in ExecuteCommand's wait loops stop the scan, and they make WriteToReaders and
		/// WriteCommandAll skip the dialogs.
		/// </summary>
		private void DisposeReaders()
		{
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
		}

		private void HandleKeyDown(object sender, KeyEventArgs e)
		{
			this.HandleShortcutKeys(sender, e);
		}

		/// <summary>
		/// Rebuilds GridTwo's source from GroupTwoRows as a new list of TableDataRowP wrappers.
		/// Example: entries A (selected), B, C (selected) become A, C, B.
		/// </summary>
		private void RefreshTableRows(object sender, EventArgs e)
		{
			if (FeatureFlags.IsEnabled(1980))
			{
				// Two passes list changed entries (IsSelected set) first, each group keeping its original
				// order.
				List<TableDataRowP> rows = new List<TableDataRowP>();
				foreach (CommandEntry entry in this.GroupTwoRows)
				{
					bool isChanged = entry.IsSelected;
					if (isChanged)
					{
						rows.Add(new TableDataRowP(entry));
					}
				}
				foreach (CommandEntry entry in this.GroupTwoRows)
				{
					if (!entry.IsSelected)
					{
						rows.Add(new TableDataRowP(entry));
					}
				}
				// Sizing is off during the rebind and stays off: Mono sizes every row to its
				// default height, too low for the grid's font to be drawn.
				this.GridTwo.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.None;
				// Assigning a new list, rather than changing the old one, is what makes the grid
				// rebind. Focus is then moved back to the grid.
				this.GridTwo.DataSource = rows;
				this.GridTwo.Invalidate();
				this.GridTwo.Focus();
			}
		}

		/// <summary>
		/// Each paint of the host invalidates every child of gaugeLayout, so the children redraw
		/// whenever their container does.
		/// </summary>
		private void InvalidatePanels(object sender, PaintEventArgs e)
		{
			int i = 0;
			while (i < this.gaugeLayout.Controls.Count)
			{
				this.gaugeLayout.Controls[i].Invalidate();
				i++;
			}
		}

		private void OnSelectionChanged(object sender, EventArgs e)
		{
			// SelectedIndex is used directly as an index into SampleIntervals, so it must be in
			// range. A value of -1, meaning no selection, throws.
			TraceLogger.Threshold = TraceLogger.SampleIntervals[this.dataTypeBox.SelectedIndex];
			this.statusLabel.Text = "";
			this.eraseButton.Enabled = false;
			this.gaugeLayout.Invalidate();
			this.gaugeLayout.Focus();
		}

		/// <summary>
		/// Connection workflow. It detects the device, shows prompts, picks an init sequence,
		/// builds and wires activeSession, runs the port-specific and mode-specific connect steps,
		/// and finally starts the session. Every failure path calls StopScan(true) through Invoke
		/// and returns. Any exception that escapes is logged and also stops the scan.
		/// </summary>
		private void ExecuteCommand(string protocolId, string moduleId, string moduleName, string address, byte deviceType, int variant, int timing)
		{
			if (FeatureFlags.IsEnabled(1984))
			{
				// startTime anchors the 2-second minimum that the not-detected and not-connected
				// paths wait out before stopping. A set IsDirty cuts that wait short.
				int startTime = TraceLogger.ElapsedMillis();
				try
				{
					// If either id passes its text-table match, a report upload runs before
					// detection starts.
					if (LocalizedTextLoader.MatchText(protocolId, FeatureFlags.GetString2(66684) + protocolId, false) || LocalizedTextLoader.MatchText(moduleId, FeatureFlags.GetString2(66688) + moduleId, true))
					{
						this.UploadReportToFtp();
					}
					bool detected = false;
					try
					{
						// An exception from detection is handled apart from a false result. It
						// sets both lastProtocol and lastResult and stops at once, without the
						// 2-second wait.
						detected = DeviceLink2.DetectDevice(protocolId);
					}
					catch (Exception)
					{
						this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
						this.lastResult = FeatureFlags.GetString2(2848);
						base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
						return;
					}
					if (!detected)
					{
						// lastResult is changed only for ids containing the fixed text or equal to
						// one of the three listed ids. Any other id keeps the lastResult it
						// already had.
						this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66692));
						if (protocolId.Contains(FeatureFlags.GetString2(4352)))
						{
							this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66696));
						}
						else
						{
							if (protocolId == StringTable.GetString(127052) || protocolId == StringTable.GetString(127071) || protocolId == StringTable.GetString(127083))
							{
								this.lastResult = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66700));
							}
						}
						// Example: if detection took 500 ms, this loop sleeps about 1500 ms more
						// in 100 ms steps before stopping.
						while (2000 + startTime > TraceLogger.ElapsedMillis() && !TraceLogger.IsDirty)
						{
							Thread.Sleep(100);
						}
						base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
					}
					else
					{
						string optionText = "";
						// Index 0 or an index past the end of Options leaves optionText empty,
						// which also keeps the array access in range.
						if (AppSettings.PortIndex() > 0 && AppSettings.PortIndex() < AppSettings.Options.Length)
						{
							optionText = AppSettings.Options[AppSettings.PortIndex()];
						}
						TraceLogger.IsCollecting = false;
						this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66704)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), optionText, false, 0);
						if (!TraceLogger.IsReady)
						{
							base.Invoke(new MainForm.PlainHandler(this.UpdateStatusLabel));
						}
						// Gives the prompt up to 1 second on screen, ending early if IsDirty is
						// set.
						int waitStart = TraceLogger.ElapsedMillis();
						while (1000 + waitStart > TraceLogger.ElapsedMillis() && !TraceLogger.IsDirty)
						{
							Thread.Sleep(100);
						}
						// The chain below is tested in order and the first match wins.
						// Protocol-specific cases come first, then variants 5 and 6, then some
						// more protocol ids, then variants 0 and 9, and timing is checked last.
						// Example: variant 5 with the id tested later in the chain still takes the
						// variant-5 sequence. A timing value not listed, such as 2, keeps the
						// default.
						string initSequence = FeatureFlags.GetString2(3960);
						if (protocolId == StringTable.GetString(127085) && variant == 3)
						{
							initSequence = FeatureFlags.GetString2(3776);
						}
						else if (protocolId == StringTable.GetString(127127))
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (moduleId == StringTable.GetString(127167) && protocolId == StringTable.GetString(127172) && variant == 0)
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (moduleId == StringTable.GetString(127195) && protocolId == StringTable.GetString(127202) && variant == 0)
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (protocolId == StringTable.GetString(127244))
						{
							initSequence = FeatureFlags.GetString2(3776);
						}
						else if (variant == 5)
						{
							initSequence = FeatureFlags.GetString2(5072);
						}
						else if (variant == 6)
						{
							initSequence = FeatureFlags.GetString2(3936);
						}
						else if (protocolId == StringTable.GetString(127250))
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (protocolId == StringTable.GetString(127294))
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (protocolId == StringTable.GetString(127312))
						{
							initSequence = FeatureFlags.GetString2(3756);
						}
						else if (protocolId == StringTable.GetString(127342))
						{
							initSequence = FeatureFlags.GetString2(66292);
						}
						else if (variant == 0)
						{
							initSequence = FeatureFlags.GetString2(3960);
						}
						else if (variant == 9)
						{
							initSequence = FeatureFlags.GetString2(3960);
						}
						else if (timing == 0)
						{
							initSequence = FeatureFlags.GetString2(3960);
						}
						else if (timing == 1)
						{
							initSequence = FeatureFlags.GetString2(3964);
						}
						else if (timing == 3)
						{
							initSequence = FeatureFlags.GetString2(452);
						}
						else if (timing == 7)
						{
							initSequence = FeatureFlags.GetString2(3960);
						}
						else if (timing == 9)
						{
							initSequence = FeatureFlags.GetString2(3968);
						}
						else if (timing == 11)
						{
							initSequence = FeatureFlags.GetString2(3976);
						}
						else if (timing == 12)
						{
							initSequence = FeatureFlags.GetString2(3972);
						}
						else if (timing == 13)
						{
							initSequence = FeatureFlags.GetString2(66252);
						}
						// With auto-connect on, a title is chosen by variant and formatted with
						// timing. A suspended logger suppresses the titles for variants 1 to 6,
						// and port 15 also suppresses 3, 5 and 6. Variant 9 gets its title in
						// every case. An empty title skips the prompt.
						if (AppSettings.AutoConnect())
						{
							TraceLogger.AppendLog(FeatureFlags.GetString2(66708), 0);
							bool suspended = TraceLogger.IsSuspended;
							bool isPort15 = AppSettings.PortIndex() == 15;
							string title = "";
							if (variant == 1 && !suspended)
							{
								title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66712)), timing);
							}
							else
							{
								if (variant == 2 && !suspended)
								{
									title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66716)), timing);
								}
								else
								{
									if (variant == 3 && !suspended && !isPort15)
									{
										title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5084)), timing);
									}
									else
									{
										if (variant == 4 && !suspended)
										{
											title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66720)), timing);
										}
										else
										{
											if (variant == 5 && !suspended && !isPort15)
											{
												title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(5092)), timing);
											}
											else
											{
												if (variant == 6 && !suspended && !isPort15)
												{
													title = string.Format(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(3940)), timing);
												}
												else
												{
													if (variant == 9)
													{
														title = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66724));
													}
												}
											}
										}
									}
								}
							}
							string subtitle = "";
							if (title != "")
							{
								// Both flags are cleared before the prompt, so only a response to
								// this prompt can end the wait.
								TraceLogger.IsCollecting = false;
								TraceLogger.IsDirty = false;
								this.confirmDialog.ShowPrompt(title, subtitle, LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)), false, 0);
								// 1200 rounds of 100 ms is about 120 seconds. The loop ends on
								// IsCollecting, on IsDirty or on timeout, and only IsCollecting
								// lets the workflow go on. IsDirty or a timeout stops the scan.
								int roundsLeft = 1200;
								while (!TraceLogger.IsCollecting && !TraceLogger.IsDirty && roundsLeft > 0)
								{
									roundsLeft--;
									Thread.Sleep(100);
								}
								if (!TraceLogger.IsCollecting)
								{
									this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
									base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
									return;
								}
							}
						}
						// Same confirm-and-wait pattern for one protocol id: about 120 seconds,
						// and only IsCollecting continues.
						if (protocolId == StringTable.GetString(127346))
						{
							TraceLogger.IsCollecting = false;
							TraceLogger.IsDirty = false;
							this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66728)), "", LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)), false, 0);
							int roundsLeft = 1200;
							while (!TraceLogger.IsCollecting && !TraceLogger.IsDirty && roundsLeft > 0)
							{
								roundsLeft--;
								Thread.Sleep(100);
							}
							if (!TraceLogger.IsCollecting)
							{
								this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
								base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
								return;
							}
						}
						// This protocol and module pair needs two confirmations in a row. Each
						// uses its own 120-second wait, with a 200 ms pause between them and both
						// flags cleared again before the second prompt.
						if (protocolId == StringTable.GetString(127354) && moduleId == StringTable.GetString(127396))
						{
							TraceLogger.IsCollecting = false;
							TraceLogger.IsDirty = false;
							this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66732)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)), false, 0);
							int roundsLeft = 1200;
							while (!TraceLogger.IsCollecting && !TraceLogger.IsDirty && roundsLeft > 0)
							{
								roundsLeft--;
								Thread.Sleep(100);
							}
							if (!TraceLogger.IsCollecting)
							{
								this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
								base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
								return;
							}
							Thread.Sleep(200);
							TraceLogger.IsCollecting = false;
							TraceLogger.IsDirty = false;
							this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66736)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66620)), false, 0);
							roundsLeft = 1200;
							while (!TraceLogger.IsCollecting && !TraceLogger.IsDirty && roundsLeft > 0)
							{
								roundsLeft--;
								Thread.Sleep(100);
							}
							if (!TraceLogger.IsCollecting)
							{
								this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
								base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
								return;
							}
						}
						TraceLogger.IsCollecting = false;
						this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66704)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66740)), false, 0);
						// Three module-prefix and protocol pairs get a ModuleSyncSession. Every
						// other case goes through SessionBase.Create, which also receives
						// GroupFourRows. The two calls take address and deviceType in opposite
						// order.
						if (moduleId.StartsWith(StringTable.GetString(127445)) && protocolId == StringTable.GetString(127448))
						{
							this.activeSession = new ModuleSyncSession(protocolId, deviceType, address, this.GroupOneRows, this.GroupTwoRows, initSequence);
						}
						else
						{
							if (moduleId.StartsWith(StringTable.GetString(127462)) && protocolId == StringTable.GetString(127503))
							{
								this.activeSession = new ModuleSyncSession(protocolId, deviceType, address, this.GroupOneRows, this.GroupTwoRows, initSequence);
							}
							else
							{
								if (moduleId.StartsWith(StringTable.GetString(127541)) && protocolId == StringTable.GetString(127584))
								{
									this.activeSession = new ModuleSyncSession(protocolId, deviceType, address, this.GroupOneRows, this.GroupTwoRows, initSequence);
								}
								else
								{
									this.activeSession = SessionBase.Create(protocolId, address, deviceType, this.GroupOneRows, this.GroupTwoRows, initSequence, this.GroupFourRows);
								}
							}
						}
						// The ids and all four handlers are attached before Start is called at the
						// end, so the session is fully wired when it starts.
						this.activeSession.ModuleID = moduleId;
						this.activeSession.ProtocolID = protocolId;
						this.activeSession.StatusChanged += this.OnSampleReceived;
						this.activeSession.Refreshed += this.InvokeRefreshSafely;
						this.activeSession.MessageReceived += this.OnStatusReceived;
						this.activeSession.ErrorRaised += this.OnLogMessage;
						// For port index 4 or 5 with the logger not ready, the workflow may first
						// give the user a 3-second window to cancel. A closed dialog (null) or
						// Escape stops the scan.
						if (AppSettings.PortIndex() == 4 || AppSettings.PortIndex() == 5)
						{
							if (!TraceLogger.IsReady)
							{
								if (AppSettings.PortIndex() == 5 || AppSettings.PortIndex() == 10)
								{
									int i = 0;
									while (i < 30)
									{
										if (this.confirmDialog == null || this.confirmDialog.EscapePressed)
										{
											base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
											this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
											return;
										}
										Thread.Sleep(100);
										i++;
									}
								}
								// If the default serial port test fails, it prompts and waits up
								// to about 120 seconds for IsCollecting. IsDirty is not checked
								// here. On timeout it stops with a fixed lastProtocol.
								if (!DeviceLink2.TestDefaultSerialPort() && this.confirmDialog != null)
								{
									TraceLogger.IsCollecting = false;
									this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66580)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66584)), false, 0);
									int roundsLeft = 1200;
									while (!TraceLogger.IsCollecting && roundsLeft > 0)
									{
										roundsLeft--;
										Thread.Sleep(100);
									}
									if (roundsLeft == 0)
									{
										base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
										this.lastProtocol = StringTable.GetString(127590);
										return;
									}
									TraceLogger.IsCollecting = false;
									this.confirmDialog.ShowPrompt(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66704)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66740)), false, 0);
									// After connecting the default serial port, it gives a
									// cancellable settle time of 10 rounds (1 s), or 40 rounds (4
									// s) for the port indexes tested below.
									DeviceLink2.ConnectDefaultSerial(true);
									int cancelRounds = 10;
									if (AppSettings.PortIndex() == 5 || AppSettings.PortIndex() == 10)
									{
										cancelRounds = 40;
									}
									for (int j = 0; j < cancelRounds; j++)
									{
										if (this.confirmDialog == null || this.confirmDialog.EscapePressed)
										{
											base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
											this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
											return;
										}
										Thread.Sleep(100);
									}
								}
							}
						}
						// Special mode B, when the logger is not ready, first gives a 1.5-second
						// cancel window and then connects. When the logger is frozen, the protocol
						// is one of three ids and the init sequence is one of two values, a
						// secondary or tertiary connect is used instead of ConnectPrimary.
						if (AppSettings.IsSpecialModeB() && !TraceLogger.IsReady)
						{
							for (int k = 0; k < 15; k++)
							{
								if (this.confirmDialog == null || this.confirmDialog.EscapePressed)
								{
									base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
									this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(1320));
									return;
								}
								Thread.Sleep(100);
							}
							bool connected = false;
							bool sessionReplaced = false;
							bool frozen = TraceLogger.IsFrozen;
							if (frozen)
							{
								if (protocolId == StringTable.GetString(127630) || protocolId == StringTable.GetString(127631) || protocolId == StringTable.GetString(127660))
								{
									if (initSequence == FeatureFlags.GetString2(3960) || initSequence == FeatureFlags.GetString2(452))
									{
										if (initSequence == FeatureFlags.GetString2(452))
										{
											connected = DeviceLink2.ConnectTertiary();
										}
										else
										{
											connected = DeviceLink2.ConnectSecondary();
										}
										// On that path the port index is forced to 1, and the
										// session built earlier is replaced. The replacement gets
										// the same ids and handlers, and sessionReplaced skips
										// ConnectPrimary.
										AppSettings.SetPortIndex(1);
										// The session from Create is overwritten right away by one
										// of the three concrete types chosen by protocol id.
										this.activeSession = SessionBase.Create(protocolId, address, deviceType, this.GroupOneRows, this.GroupTwoRows, initSequence, this.GroupFourRows);
										if (protocolId == StringTable.GetString(127685))
										{
											this.activeSession = new Devices.Serial.SerialRelayBoard(deviceType, this.GroupOneRows, this.GroupTwoRows);
										}
										else
										{
											if (protocolId == StringTable.GetString(127718))
											{
												this.activeSession = new DeviceSession(deviceType, this.GroupOneRows, this.GroupTwoRows);
											}
											else
											{
												this.activeSession = new App.SerialDevice.SerialProtocolClient(deviceType, this.GroupOneRows, this.GroupTwoRows);
											}
										}
										this.activeSession.ModuleID = moduleId;
										this.activeSession.ProtocolID = protocolId;
										this.activeSession.StatusChanged += this.OnSampleReceived;
										this.activeSession.Refreshed += this.InvokeRefreshSafely;
										this.activeSession.MessageReceived += this.OnStatusReceived;
										this.activeSession.ErrorRaised += this.OnLogMessage;
										sessionReplaced = true;
									}
								}
							}
							if (!sessionReplaced)
							{
								connected = DeviceLink2.ConnectPrimary();
							}
							// A failed connect uses the same 2-second minimum from startTime as
							// the not-detected path before stopping.
							if (!connected)
							{
								this.lastProtocol = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66744));
								while (2000 + startTime > TraceLogger.ElapsedMillis() && !TraceLogger.IsDirty)
								{
									Thread.Sleep(100);
								}
								base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
								return;
							}
							// The integrity result is logged either way. Only a failure changes
							// IsPaused, setting it to true; a pass leaves IsPaused as it was.
							bool integrityOk = EcuScanUtilities.CheckIntegrityCounters();
							TraceLogger.AppendLog(FeatureFlags.GetString2(66748) + (integrityOk ? FeatureFlags.GetString2(5540) : FeatureFlags.GetString2(66752)), 0);
							if (!integrityOk)
							{
								TraceLogger.IsPaused = !integrityOk;
							}
						}
						this.activeSession.Start();
					}
				}
				catch (Exception ex)
				{
					TraceLogger.AppendLog(StringTable.GetString(127732) + ex.Message, 0);
					base.Invoke(new MainForm.InvokeHandler(this.StopScan), new object[] { true });
					this.lastProtocol = StringTable.GetString(127744);
				}
			}
		}

		/// <summary>
		/// Builds userLabel from Options at the current port index. Index 0 gives an empty label,
		/// and any exception, including an out-of-range index, also leaves it empty.
		/// </summary>
		private void UpdateStatusLabel()
		{
			if (FeatureFlags.IsEnabled(1988))
			{
				if (AppSettings.PortIndex() == 0)
				{
					this.userLabel.Text = "";
				}
				else
				{
					try
					{
						this.userLabel.Text = AppSettings.Options[AppSettings.PortIndex()];
						if (AppSettings.IsSpecialModeB())
						{
							Label label = this.userLabel;
							// Special mode B appends the settings comment between two fixed
							// strings. After that, plain mode appends the port name, or else
							// raw-code mode appends a fixed text.
							label.Text = label.Text + FeatureFlags.GetString2(2848) + AppSettings.Comment + FeatureFlags.GetString2(44);
						}
						if (AppSettings.IsPlainMode())
						{
							Label label = this.userLabel;
							label.Text = label.Text + FeatureFlags.GetString2(66756) + AppSettings.PortName();
						}
						else
						{
							if (AppSettings.IsRawCode())
							{
								this.userLabel.Text += StringTable.GetString(125505);
							}
						}
					}
					catch (Exception)
					{
						this.userLabel.Text = "";
					}
				}
			}
		}

		/// <summary>
		/// Removes the optional tab pages. diagTab is never removed here, and homeTab is removed
		/// only when asked.
		/// </summary>
		private void RemoveOptionalTabs(bool removeHome)
		{
			this.mainTabs.TabPages.Remove(this.infoTab);
			this.mainTabs.TabPages.Remove(this.pendingTab);
			this.mainTabs.TabPages.Remove(this.extendedTab);
			this.mainTabs.TabPages.Remove(this.dataTab);
			this.mainTabs.TabPages.Remove(this.auxTab);
			this.mainTabs.TabPages.Remove(this.hookTab);
			if (removeHome)
			{
				this.mainTabs.TabPages.Remove(this.homeTab);
			}
		}

		private void HandleNoOp(object sender, EventArgs e)
		{
		}

		/// <summary>
		/// Colors each GridFour row just before it paints. The row is red when activeSession's
		/// ModuleID has the given prefix and the bound item's Format contains the marker; otherwise
		/// it is navy. A null activeSession gives navy. Every row must be bound to a TableDataRowP,
		/// or the cast throws.
		/// </summary>
		private void FormatRowColors(object sender, DataGridViewRowPrePaintEventArgs e)
		{
			if (FeatureFlags.IsEnabled(1992))
			{
				bool moduleMatches = false;
				if (this.activeSession != null && this.activeSession.ModuleID.StartsWith(StringTable.GetString(130210)))
				{
					moduleMatches = true;
				}
				if (moduleMatches && ((TableDataRowP)this.GridFour.Rows[e.RowIndex].DataBoundItem).getDataItem().Format.Contains(StringTable.GetString(130212)))
				{
					this.GridFour.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Red;
					this.GridFour.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.Red;
				}
				else
				{
					this.GridFour.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.Navy;
					this.GridFour.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.Navy;
				}
			}
		}

		/// <summary>
		/// Replaces only the message line in each open dialog. Each dialog's current title and
		/// subtitle are read back and shown again unchanged.
		/// </summary>
		private void WriteToReaders(string message)
		{
			if (FeatureFlags.IsEnabled(1996))
			{
				if (this.confirmDialog != null)
				{
					string title = this.confirmDialog.PrimaryText;
					string subtitle = this.confirmDialog.SecondaryText;
					this.confirmDialog.ShowPrompt(title, subtitle, message, false, 0);
				}
				if (this.progressDialog != null)
				{
					string title = this.progressDialog.GetHeaderText();
					string subtitle = this.progressDialog.GetDetailText();
					this.progressDialog.ShowMessage(title, subtitle, message, false, 0);
				}
				if (this.detailDialog != null)
				{
					string title = this.detailDialog.GetHeadline();
					string subtitle = this.detailDialog.GetMessage();
					this.detailDialog.ShowMessage(title, subtitle, message, false, 0);
				}
			}
		}

		/// <summary>
		/// Post-order walk: a control's descendants are listed before the control itself. Example:
		/// called with depth 1 on the form, children are expanded while depth is below 10, so
		/// controls down to 9 levels under the form are returned and deeper ones are skipped.
		/// </summary>
		public static List<Control> CollectControls(Control parent, int depth)
		{
			List<Control> controls = new List<Control>();
			if (depth < 10)
			{
				foreach (Control control in parent.Controls)
				{
					controls.AddRange(MainForm.CollectControls(control, depth + 1));
					controls.Add(control);
				}
			}
			return controls;
		}

		/// <summary>
		/// Filters ParameterGrid's DataView by the id in SubGrid's first selected row. With no
		/// selection the id is -1. The id 999 switches to the recent-values filter, but only when
		/// that list is non-empty. The cell value must be a boxed int, or the cast throws. A null
		/// DataView means nothing is done.
		/// </summary>
		private void FilterDataByRow(object sender, EventArgs e)
		{
			if (!FeatureFlags.IsEnabled(2000))
			{
				int selectedId = -1;
				if (this.SubGrid.SelectedRows.Count > 0)
				{
					selectedId = (int)this.SubGrid.SelectedRows[0].Cells[this.SubIdColumn.Name].Value;
				}
				DataView dataView = (DataView)this.ParameterGrid.DataSource;
				if (!(dataView == null))
				{
					if (selectedId == 999 && AppSettings.RecentValues().Length > 0)
					{
						dataView.RowFilter = StringTable.GetString(125650) + AppSettings.RecentValues() + FeatureFlags.GetString2(4588);
					}
					else
					{
						dataView.RowFilter = StringTable.GetString(125657) + selectedId.ToString();
					}
					// The same view is assigned back to DataSource, then the highlight pass runs
					// again with null arguments.
					this.ParameterGrid.DataSource = dataView;
					this.HighlightSelectedRows(null, null);
				}
			}
		}

		/// <summary>
		/// Copies the Key of the first selected GridFour row into inputBox, and clears the box when
		/// nothing is selected.
		/// </summary>
		private void ShowSelectedRowText(object sender, EventArgs e)
		{
			if (this.GridFour.SelectedRows.Count > 0)
			{
				this.inputBox.Text = ((TableDataRowP)this.GridFour.SelectedRows[0].DataBoundItem).getDataItem().Key;
			}
			else
			{
				this.inputBox.Text = "";
			}
		}

		/// <summary>
		/// Timer checks run while the flag is on. With tracing off, passing the lower threshold
		/// shows a warning once, and passing the higher threshold stops both timers, shows a
		/// message and closes the form.
		/// </summary>
		private void OnTimerTick(object sender, EventArgs e)
		{
			bool disabled = !FeatureFlags.IsEnabled(2004);
			if (!disabled)
			{
				if (!TraceLogger.IsTraceEnabled && TraceLogger.ElapsedMillis() > 1202018)
				{
					this.SearchTimer.Enabled = false;
					this.refreshTimer.Enabled = false;
					MessageBox.Show(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66760)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					base.Close();
				}
				// isScanning is set true after the warning, so the warning shows only once.
				// SearchTimer is off while the modal box is open and is switched back on
				// afterwards.
				if (!TraceLogger.IsTraceEnabled && TraceLogger.ElapsedMillis() > 1134982 && !this.isScanning)
				{
					this.SearchTimer.Enabled = false;
					MessageBox.Show(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66764)), LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66576)), MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					if (this.isScanning)
					{
						base.Close();
					}
					this.isScanning = true;
					this.SearchTimer.Enabled = true;
				}
				// retryCount counts ticks down. Once it reaches zero, every tick clears
				// SearchLabel and serviceNote.
				if (this.retryCount > 0)
				{
					this.retryCount--;
				}
				else
				{
					this.SearchLabel.Text = "";
					this.serviceNote = "";
				}
				// Runs once, because Indices[3] leaves 3 at once. It becomes 9 for the two
				// matching process names, and otherwise 5, which turns tracing off (it was on) and
				// logs the change.
				if (TraceLogger.IsTraceEnabled && AppSettings.Indices[3] == 3 && TraceLogger.ElapsedMillis() > 50984)
				{
					AppSettings.Indices[3] = 5;
					string moduleName = EcuScanUtilities.GetProcessModuleName().ToLower();
					if (moduleName == StringTable.GetString(129711) || moduleName == StringTable.GetString(129735))
					{
						AppSettings.Indices[3] = 9;
					}
					if (AppSettings.Indices[3] < 9)
					{
						TraceLogger.IsTraceEnabled = !TraceLogger.IsTraceEnabled;
						TraceLogger.AppendLog(StringTable.GetString(129780), 0);
					}
				}
				// Gauges are refreshed only while the data tab is shown. Mono's TabControl keeps its
				// selected index when the Close above disposes its pages, and SelectedTab then throws.
				if (!(base.IsDisposed || this.mainTabs.SelectedTab != this.dataTab))
				{
					if (TraceLogger.IsEnabled && this.activeSession != null && this.activeSession.IsPaused())
					{
						// EndTime / 1000 is an integer division, so any fraction is dropped before
						// formatting.
						this.statusLabel.Text = (TraceLogger.CurrentRecord().EndTime / 1000).ToString(FeatureFlags.GetString2(66768));
						// Ping-pong panel cycle: EndTime / 600 gives a step, and |step % 6 - 3| yields
						// 3,2,1,0,1,2 for steps 0..5, so exactly one of the four panels is visible
						// at a time.
						int step = TraceLogger.CurrentRecord().EndTime / 600;
						step = Math.Abs(step % 6 - 3);
						this.filterPanelD.Visible = step == 0;
						this.filterPanelB.Visible = step == 1;
						this.filterPanelC.Visible = step == 2;
						this.dockPanel.Visible = step == 3;
						this.gaugeLayout.Invalidate();
						this.gaugePanel.Invalidate();
						TraceLogger.IsSealed = false;
					}
					// A paused session is unpaused on each tick while the data tab shows, and the
					// gauge panel is redrawn right away.
					if (this.activeSession != null && this.activeSession.IsPaused())
					{
						this.activeSession.SetPaused(false);
						this.gaugePanel.Refresh();
					}
					// IsSealed is cleared as it is read, so each time it is set causes a single
					// invalidate.
					bool isSealed = TraceLogger.IsSealed;
					if (isSealed)
					{
						TraceLogger.IsSealed = false;
						this.gaugeLayout.Invalidate();
					}
				}
			}
		}

		/// <summary>
		/// Sends the same content to every open dialog. confirmDialog takes it through ShowPrompt
		/// and the other two through ShowMessage, with showButtons and progress passed as given.
		/// </summary>
		private void WriteCommandAll(string title, string subtitle, string message, bool showButtons, int progress)
		{
			if (this.confirmDialog != null)
			{
				this.confirmDialog.ShowPrompt(title, subtitle, message, showButtons, progress);
			}
			if (this.progressDialog != null)
			{
				this.progressDialog.ShowMessage(title, subtitle, message, showButtons, progress);
			}
			if (this.detailDialog != null)
			{
				this.detailDialog.ShowMessage(title, subtitle, message, showButtons, progress);
			}
		}

		/// <summary>
		/// Opens the scan form modally. After it closes, browseButton shows only when the log is
		/// longer than 50, the hint panel is hidden and the user label is rebuilt.
		/// </summary>
		private void OpenSettingsDialog(object sender, EventArgs e)
		{
			new ScanForm(false).ShowDialog();
			this.browseButton.Visible = TraceLogger.GetLogLength() > 50;
			this.hintPanel.Visible = false;
			this.UpdateStatusLabel();
		}

		/// <summary>
		/// Any exception from showing versionLabel is swallowed.
		/// </summary>
		private void ShowStatusPanel()
		{
			try
			{
				this.versionLabel.Visible = true;
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Same steps as DisposeReaders. Afterwards the wait loops that check confirmDialog treat
		/// it as cancelled.
		/// </summary>
		private void ResetReaders()
		{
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
		}

		/// <summary>
		/// Startup setup. It maximizes the form, builds the version title, loads settings from the
		/// startup path, binds the channel-note grid, sets the online state and endpoint, and
		/// reports the host module.
		/// </summary>
		private void InitializeSession()
		{
			if (FeatureFlags.IsEnabled(2008))
			{
				TraceLogger.AppendLog(StringTable.GetString(124857), 0);
				base.WindowState = FormWindowState.Maximized;
				this.statusMessageLabel.ForeColor = Color.Red;
				this.alertLabel.Visible = false;
				Version version = Assembly.GetExecutingAssembly().GetName().Version;
				int revision = version.Revision;
				int minor = version.Minor;
				int major = version.Major;
				// Example: version 2.4 with revision 12 gives major, separator, minor and suffix,
				// then the revision part. Revision 0 adds nothing.
				string versionText = major.ToString() + FeatureFlags.GetString2(92) + minor.ToString() + FeatureFlags.GetString2(66772);
				if (revision > 0)
				{
					versionText = versionText + FeatureFlags.GetString2(66776) + revision.ToString();
				}
				// The tag joins minor and revision as digits with no separator. Example: minor 4
				// and revision 12 give "412" after the prefix.
				TraceLogger.Tag = FeatureFlags.GetString2(4328) + minor.ToString() + revision.ToString();
				TraceLogger.Title = StringTable.GetString(124859) + versionText;
				this.Text = TraceLogger.Title;
				TraceLogger.AppendLog(StringTable.GetString(124894), 0);
				// The base path must be set before LoadSettings, and settings must be loaded
				// before the font and channel reads below.
				AppSettings.SetBasePath(Application.StartupPath);
				AppSettings.LoadSettings();
				AppSettings.SetTertiaryText(Application.ExecutablePath);
				TraceLogger.ProductVersion = EcuScanUtilities.GetFallbackMachineId().Replace(FeatureFlags.GetString2(44), "");
				TraceLogger.AppendLog(StringTable.GetString(124920), 0);
				this.progressLabel.Font = new Font(AppSettings.SubHeaderFont().FontFamily, this.progressLabel.Font.Size, this.progressLabel.Font.Style);
				AppSettings.LoadChannelNotes();
				this.SimpleValues.Clear();
				// SimpleValues is rebuilt from attemptCounts after LoadChannelNotes, so each entry
				// pairs a count with the note loaded for it.
				foreach (int count in this.attemptCounts)
				{
					this.SimpleValues.Add(new SimpleValueData(count, AppSettings.GetChannelNote(count)));
				}
				this.errorGrid.DataSource = this.SimpleValues;
				AppSettings.LoadChannelData();
				TraceLogger.AppendLog(StringTable.GetString(124956), 0);
				// The online state is set from VisibleOnStart() only when no note is stored.
				if (AppSettings.Note().Length == 0)
				{
					AppSettings.SetOnlineState(AppSettings.VisibleOnStart());
				}
				TraceLogger.Endpoint = EcuScanUtilities.PrepareSessionToken().Replace(FeatureFlags.GetString2(44), "");
				TraceLogger.IsTraceEnabled = this.SimpleValues.Count < 0;
				this.ReportHostModule();
				TraceLogger.AppendLog(StringTable.GetString(124983), 0);
				this.AppendLog(versionText);
			}
		}

		/// <summary>
		/// Replaces Name and Key with coded text. The first six characters of each are the code and
		/// the rest is passed as the second argument. Both strings need at least six characters, or
		/// Substring throws.
		/// </summary>
		private void DecodeRecord(CommandEntry entry)
		{
			if (FeatureFlags.IsEnabled(2012))
			{
				string prefix = entry.Name.Substring(0, 6);
				entry.Name = LocalizedTextLoader.GetCodedText(EcuScanUtilities.ToIntOrZero(prefix), entry.Name.Substring(6));
				prefix = entry.Key.Substring(0, 6);
				// Codes from Key are offset by 40000, so prefix "000012" looks up 40012.
				entry.Key = LocalizedTextLoader.GetCodedText(40000 + EcuScanUtilities.ToIntOrZero(prefix), entry.Key.Substring(6));
				// DisplayUnit is passed as both the key and the default, so the unit stays as it
				// is when no translation exists.
				entry.DisplayUnit = LocalizedTextLoader.GetTextOrDefault(entry.DisplayUnit, entry.DisplayUnit);
				// Needs Labels to hold at least one element; only Labels[0] is split and the result
				// replaces the whole array.
				if (entry.Format.ToLower() == StringTable.GetString(126500) || entry.Format.ToLower().Contains(StringTable.GetString(126542)))
				{
					entry.Labels = EcuScanUtilities.SplitDecodedRecords(entry.Labels[0]);
				}
				else
				{
					entry.Labels = EcuScanUtilities.SplitShortRecords(entry.Labels[0]);
				}
			}
		}

		private string GetExecutablePath()
		{
			return Application.ExecutablePath;
		}
	}
}
