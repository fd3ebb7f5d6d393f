			/*
			 * Probes each row of a long built-in table of bus addresses on a worker thread,
			 * reports what answers, and then lets the user clear the faults it found, export the
			 * trace log to PDF or upload a report. ScanAll, ClearFaults and SendReport each run on
			 * their own thread and never touch controls. They append to logText, move
			 * progressValue and progressMaximum, and clear logTextShown; RefreshTimer_Tick copies
			 * those onto the text box and progress bar every 800 ms. ShowEntry turns each
			 * identified row into text and records its key in foundKeys so the row is not probed
			 * or printed again, and it sets vehicleGroup, which narrows the rows ScanAll tries
			 * next. Each worker ends through Invoke on OnScanCompleted, OnClearFinished or
			 * UpdateSendReportButton unless the form has closed, and ScanForm_FormClosing raises
			 * cancelRequested, which every wait loop polls.
			 */
			namespace ScanForms
			{
				public class ScanForm : System.Windows.Forms.Form
				{
					/// <summary>
					/// Text shown in outputTextBox. Worker threads append to it and then clear
					/// logTextShown, and only RefreshTimer_Tick moves it into the control, so
					/// appending needs no Invoke. In this class it only grows, so every tick that
					/// has something new replaces the whole text of the box with the full string.
					/// </summary>
					private string logText;
					/// <summary>
					/// False means logText holds text the box has not shown yet. Each writer of
					/// logText clears it right after appending, and RefreshTimer_Tick sets it just
					/// before copying.
					/// </summary>
					private bool logTextShown;
					private System.Data.DataTable resultTable;
					/// <summary>
					/// Set only by ScanForm_FormClosing. ScanAll and ClearFaults test it between
					/// steps and after every 100 ms sleep of their wait loops, so a closing form
					/// stops a worker at its next check rather than in the middle of a session
					/// call.
					/// </summary>
					private bool cancelRequested;
					/// <summary>
					/// False while a worker is running. ScanAll and ClearFaults set it when they
					/// end normally or stop at a cancel check, and ClearFaults clears it again when
					/// it starts. ScanForm_FormClosing reads it to choose between writing the
					/// interrupted line and flushing the trace file, and waits on it for up to one
					/// second.
					/// </summary>
					private bool scanFinished;
					/// <summary>
					/// Set in ScanForm_FormClosing before its wait loop. Every worker tests it
					/// before calling Invoke, so a thread that finishes after the close has begun
					/// does not call back into the form.
					/// </summary>
					private bool formClosed;
					/// <summary>
					/// Raised by ScanAll when TestDefaultSerialPort fails. The next timer tick
					/// clears it and shows the countdown prompt, so the prompt window is created on
					/// the UI thread while the worker waits in its own loop.
					/// </summary>
					private bool showConnectPrompt;
					/// <summary>
					/// Progress as counted by the workers. RefreshTimer_Tick copies it to the bar
					/// only when it is larger than the bar's value, so lowering it shows nothing
					/// until OnScanCompleted or ClearFaultsButton_Click also sets the bar back to
					/// 0.
					/// </summary>
					private int progressValue;
					/// <summary>
					/// Maximum as the workers see it. ScanAll starts it at the number of table
					/// rows, ShowEntry and the gatewayFound step raise it whenever progressValue
					/// would reach or pass it, and the timer copies any change onto the bar.
					/// </summary>
					private int progressMaximum;
					/// <summary>
					/// Chooses IdentifyWithFaults over Identify in ScanAll and gates whether
					/// ShowEntry prints faults and adds rows to faultyEntries. When it is false
					/// faultyEntries stays empty, so OnScanCompleted never shows clearFaultsButton.
					/// </summary>
					private bool readFaults;
					/// <summary>
					/// Rows that ShowEntry found with at least one fault, in the order shown.
					/// OnScanCompleted offers clearing only when this is non-empty, and ClearFaults
					/// walks it with progress running from 0 to its Count.
					/// </summary>
					private System.Collections.Generic.List<ScanForms.ListEntry> faultyEntries;
					/// <summary>
					/// Supplies the LinkMappings and RecordDetails tables that ShowEntry filters to
					/// turn an EcuCode into a description and a module id.
					/// </summary>
					private App.Data.DataLoader dataLoader;
					/// <summary>
					/// GetEntryKey values of every row ShowEntry has printed. ScanAll skips rows
					/// whose key is already here, and ShowEntry returns early for them, so one key
					/// is reported once even when several table rows or an EntryFound event reach
					/// it.
					/// </summary>
					private System.Collections.Generic.List<string> foundKeys;
					/// <summary>
					/// Set by ShowEntry when a shown row has address 203. ScanAll checks it once
					/// after the table walk and then appends one extra notice to both logs.
					/// </summary>
					private bool showExtraNotice;
					/// <summary>
					/// Set by ShowEntry when a shown row's protocol contains the id 122760 string,
					/// and never cleared. ScanAll reads it only in special mode B or on port index
					/// 15, to drop rows whose Groups holds the id 121722 group string for the
					/// current vehicleGroup.
					/// </summary>
					private bool skipVariantEntries;
					/// <summary>
					/// 0 until ShowEntry classifies the first shown row, then a number from 1 to 9.
					/// ScanAll builds group strings from it for every row and skips rows whose
					/// Groups lacks them, so the first identified row narrows every later probe.
					/// </summary>
					private int vehicleGroup;
					/// <summary>
					/// Set after a row whose protocol contains the id 122194 string has been probed
					/// while foundKeys is non-empty. From then on ScanAll drops rows whose protocol
					/// contains the id 4352 string but not the id 121770 string, without opening a
					/// session.
					/// </summary>
					private bool gatewayFound;
					/// <summary>
					/// Remembers whether sendReportButton was showing when a clear run started, so
					/// OnClearFinished restores that state instead of forcing the button visible.
					/// </summary>
					private bool sendReportWasVisible;
					private System.ComponentModel.IContainer components;
					private System.Windows.Forms.TextBox outputTextBox;
					/// <summary>
					/// Enabled with an 800 ms interval in InitializeComponent, so it ticks from the
					/// moment the form runs its message loop. It is the only path by which worker
					/// results reach the screen.
					/// </summary>
					private System.Windows.Forms.Timer refreshTimer;
					private System.Windows.Forms.Button closeButton;
					/// <summary>
					/// Placed at the same location as sendReportButton in InitializeComponent;
					/// OnScanCompleted hides the bar when it shows that button, and
					/// ClearFaultsButton_Click does the reverse.
					/// </summary>
					private ProgressControls.PercentProgressBar progressBar;
					private System.Windows.Forms.Button sendReportButton;
					private System.Windows.Forms.Button clearFaultsButton;
					private System.Windows.Forms.ImageList imageList;
					/// <summary>
					/// Acts as the export button: clicking it writes the trace buffer to a PDF. It
					/// is shown only after a scan or a clear run has ended.
					/// </summary>
					private System.Windows.Forms.Panel pdfPanel;
					/// <summary>
					/// readFaults is the caller's licence state. The lists and the loader are made
					/// here, before the scan needs them. IsDirty, the cancel flag that the last
					/// closing left set, is cleared here, as the prompt windows clear it when
					/// they open, or every session of this scan would stop at once.
					/// </summary>
					public ScanForm(bool readFaults)
					{
						InitializeComponent();
						App.Diagnostics2.TraceLogger.IsDirty = false;
						this.readFaults = readFaults;
						faultyEntries = new System.Collections.Generic.List<ScanForms.ListEntry>();
						foundKeys = new System.Collections.Generic.List<string>();
						dataLoader = new App.Data.DataLoader();
						Shown += new System.EventHandler(ScanForm_Shown);
					}
					/// <summary>
					/// The scan starts once the window exists, because its end is handed to the
					/// form through Invoke. With no interface in the settings (kind 0 in the first
					/// slot), ScanProgressForm first waits for one to be plugged in; the port it
					/// finds becomes the first slot (DeviceLink2.SelectFirstPort).
					/// </summary>
					private void ScanForm_Shown(object sender, System.EventArgs e)
					{
						// The modal ScanProgressForm blocks this handler until it closes, so
						// ScanAll never starts while that window is open.
						if (Preferences.AppSettings.GetChannelNumber(0) == 0)
						{
							new ScanForms.ScanProgressForm().ShowDialog();
						}
						// A Thread is a foreground thread unless IsBackground is set, so the
						// process stays alive until ScanAll returns, even after the form has
						// closed. Stopping it early relies on cancelRequested.
						new System.Threading.Thread(new System.Threading.ThreadStart(ScanAll)).Start();
					}
					/// <summary>
					/// Runs on the UI thread through Invoke at the end of ScanAll, and also on the
					/// early exit taken when DetectDevice throws. Zeroing the field and the bar
					/// together keeps the next tick from pushing the old progress back, since the
					/// tick only ever raises the bar's value.
					/// </summary>
					private void OnScanCompleted()
					{
						// Sets the close button label from id 66056; ClearFaultsButton_Click sets
						// the id 66044 label, the same id InitializeComponent stores in
						// closeButton.Tag, while a clear run is going.
						closeButton.Text = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66056));
						progressValue = 0;
						progressBar.Value = 0;
						progressBar.Visible = false;
						sendReportButton.Visible = true;
						pdfPanel.Visible = true;
						// Clearing is offered only when the scan found faults with readFaults on.
						// With an empty list the button stays hidden, and F10 does nothing,
						// because ScanForm_KeyUp checks Visible as well.
						clearFaultsButton.Visible = faultyEntries.Count > 0;
					}
					/// <summary>
					/// Builds a PDF from TraceLogger.TraceBuffer and opens it. The file name is
					/// basePath, then an attempt number, then a fixed suffix; when Save throws, the
					/// next number is tried, so an earlier export still open elsewhere does not
					/// block a new one.
					/// </summary>
					private void PdfPanel_Click(object sender, System.EventArgs e)
					{
						// Returns at once while the panel is hidden, that is, until a scan or a
						// clear run has ended.
						if (!pdfPanel.Visible)
						{
							return;
						}
						// Logged before the document is built, so the export message itself is
						// part of the buffer that CreateDocument reads.
						App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109455), 0);
						Reports.PdfExporter exporter = new Reports.PdfExporter();
						PdfSharp.Pdf.PdfDocument document = exporter.CreateDocument(App.Diagnostics2.TraceLogger.TraceBuffer);
						// Base path from the settings plus a fixed name stem; the attempt number
						// and the suffix are added inside the loop.
						string basePath = Preferences.AppSettings.BasePath() + App.Messages.StringTable.GetString(109473);
						string fileName = "";
						int attempt = 1;
						// At most nine names are tried, numbers 1 to 9. Trace: Save throws for 1
						// and 2 and succeeds for 3, so fileName keeps the name with 3 and attempt
						// jumps to 100, which ends the loop.
						while (attempt < 10 && fileName == "")
						{
							try
							{
								fileName = basePath + attempt.ToString() + App.Messages.StringTable.GetString(109519);
								// Logged before every Save, so each failed attempt also leaves its
								// message in the trace log.
								App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109563), 0);
								document.Save(fileName);
								attempt = 100;
							}
							catch (System.Exception)
							{
								attempt++;
								// Resetting the name keeps the loop going and, after the ninth
								// failure, is what the check below reads as total failure.
								fileName = "";
							}
						}
						// Empty only when all nine saves threw; the user gets an error box and
						// nothing is opened.
						if (fileName == "")
						{
							System.Windows.Forms.MessageBox.Show(App.Messages.StringTable.GetString(109570), App.Messages.StringTable.GetString(109617), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
							return;
						}
						try
						{
							// The file name is passed as the argument to the program named by
							// string 109631. Any exception from starting it shows the second error
							// box; the saved PDF stays on disk either way.
							System.Diagnostics.Process.Start(App.Messages.StringTable.GetString(109631), fileName);
						}
						catch (System.Exception)
						{
							System.Windows.Forms.MessageBox.Show(App.Messages.StringTable.GetString(109640), App.Messages.StringTable.GetString(109646), System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
						}
					}
					/// <summary>
					/// Left empty: closeButton has DialogResult OK from InitializeComponent, which
					/// closes the form when it is shown with ShowDialog, and the shutdown work sits
					/// in ScanForm_FormClosing.
					/// </summary>
					private void CloseButton_Click(object sender, System.EventArgs e)
					{
					}
					/// <summary>
					/// Collects three answers from OptionsForm and records them in logText before
					/// uploading. When the dialog ends with anything but OK nothing is sent and the
					/// button stays visible for another try.
					/// </summary>
					private void SendReportButton_Click(object sender, System.EventArgs e)
					{
						OptionDialogs.OptionsForm optionsForm = new OptionDialogs.OptionsForm();
						if (optionsForm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
						{
							// Hidden before the upload starts so the same report cannot be started
							// twice at once; UpdateSendReportButton decides afterwards whether it
							// comes back.
							sendReportButton.Visible = false;
							// Three labelled lines, one per OptionsForm getter, then a blank line
							// and a status line follow.
							logText = logText + App.Messages.StringTable.GetString(108823) + optionsForm.GetCategory() + System.Environment.NewLine;
							logText = logText + App.Messages.StringTable.GetString(108858) + optionsForm.GetInput() + System.Environment.NewLine;
							logText = logText + App.Messages.StringTable.GetString(108895) + optionsForm.GetOption() + System.Environment.NewLine;
							logText += System.Environment.NewLine;
							// These lines reach logText before SendReport starts, and SendReport
							// copies logText into the uploaded log, so the user's answers travel
							// with the report.
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66140)) + App.Messages.StringTable.GetString(108933) + System.Environment.NewLine;
							logTextShown = false;
							// Foreground thread like the scan, so an upload in progress keeps the
							// process alive until it finishes or fails.
							new System.Threading.Thread(new System.Threading.ThreadStart(SendReport)).Start();
						}
					}
					/// <summary>
					/// Runs on its own thread after ClearFaultsButton_Click. For each row in
					/// faultyEntries it opens a fresh session, asks it to clear faults, then reads
					/// faults again and prints either those still present or a success line. Output
					/// goes to logText and, at level 2, to the trace log.
					/// </summary>
					private void ClearFaults()
					{
						// Marks a worker as running again, so a close during clearing writes the
						// interrupted line and waits for this thread instead of flushing the trace
						// file.
						scanFinished = false;
						App.Diagnostics2.TraceLogger.AppendLog("", 2);
						App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66144)) + Resources2.FeatureFlags.GetString2(4428), 2);
						App.Diagnostics2.TraceLogger.AppendLog("", 2);
						// The five blank lines set the clear report apart from the scan output
						// above it in the text box; the trace log gets only the single blank lines
						// written around its header.
						logText = logText + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + System.Environment.NewLine + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66144)) + System.Environment.NewLine + System.Environment.NewLine;
						logTextShown = false;
						for (int index = 0; index < faultyEntries.Count; index++)
						{
							ScanForms.ListEntry entry = faultyEntries[index];
							// Title here is the multi-line header ShowEntry stored back into the
							// row, so each block repeats the category, description and ECU code
							// line of that row.
							logText = logText + entry.Title + System.Environment.NewLine;
							logTextShown = false;
							App.Diagnostics2.TraceLogger.AppendLog(entry.Title, 2);
							// Set to the index before the row is handled: with three rows the bar
							// shows 0, 1 and 2 during the run and 3 after the final increment.
							progressValue = index;
							if (cancelRequested)
							{
								scanFinished = true;
								return;
							}
							// A new session per row with empty command and extra command lists,
							// since here it is used only for ClearFaults and GetFaults. Protocol,
							// Bus, Address and Interface come from the row as scanned.
							Core.SessionBase session = Core.SessionBase.Create(entry.Protocol, entry.Bus, entry.Address, new System.Collections.Generic.List<Sessions2.CommandEntry>(), new System.Collections.Generic.List<Sessions2.CommandEntry>(), entry.Interface, null);
							// A null session skips the row; only its title has been printed, with
							// no result line under it.
							if (session != null)
							{
								// ModuleId was set by ShowEntry from RecordDetails and is empty
								// when the EcuCode had no matching row there.
								session.ModuleID = entry.ModuleId;
								// Two-second pause, twenty sleeps of 100 ms with a cancel check
								// after each, for the listed protocols, port indexes 6 and 7, and
								// extended mode. The port and extended-mode tests match those
								// ScanAll uses before identifying; the protocol strings come from
								// different ids.
								if (entry.Protocol == App.Messages.StringTable.GetString(109326) || entry.Protocol == App.Messages.StringTable.GetString(109356) || entry.Protocol == App.Messages.StringTable.GetString(109357) || entry.Protocol == App.Messages.StringTable.GetString(109406) || Preferences.AppSettings.PortIndex() == 6 || Preferences.AppSettings.PortIndex() == 7 || Preferences.AppSettings.HasExtendedMode())
								{
									for (int i = 0; i < 20; i++)
									{
										System.Threading.Thread.Sleep(100);
										if (cancelRequested)
										{
											scanFinished = true;
											return;
										}
									}
								}
								session.ClearFaults();
								// GetFaults is read after ClearFaults, so a non-empty list means
								// faults are still reported and they are printed under two heading
								// lines; null or an empty list counts as success.
								if (session.GetFaults() != null && session.GetFaults().Count > 0)
								{
									App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(5168)), 2);
									logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(5168)) + System.Environment.NewLine;
									App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66148)), 2);
									logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66148)) + System.Environment.NewLine;
									foreach (Protocol2.Reading reading in session.GetFaults())
									{
										App.Diagnostics2.TraceLogger.AppendLog(reading.Details, 2);
										logText = logText + reading.Details + System.Environment.NewLine;
									}
									App.Diagnostics2.TraceLogger.AppendLog("", 2);
									logTextShown = false;
								}
								else
								{
									App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(5160)), 2);
									App.Diagnostics2.TraceLogger.AppendLog("", 2);
									logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(5160)) + System.Environment.NewLine;
									logTextShown = false;
								}
								// Blank line after every handled row, cleared or not, keeps one
								// block per row in the text box.
								logText += System.Environment.NewLine;
								if (cancelRequested)
								{
									scanFinished = true;
									return;
								}
							}
						}
						// Cancel seen here means the close came after the last per-row check, so
						// the finishing line takes the cancelled text instead of the normal one.
						if (!cancelRequested)
						{
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)) + System.Environment.NewLine;
						}
						else
						{
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1156)) + System.Environment.NewLine;
						}
						logTextShown = false;
						// Moves progressValue from Count minus one to Count, the maximum
						// ClearFaultsButton_Click gave the bar.
						progressValue++;
						scanFinished = true;
						// Skipped once ScanForm_FormClosing has run; otherwise OnClearFinished
						// resets the buttons on the UI thread and this thread waits for it.
						if (!formClosed)
						{
							this.Invoke(new FinishedDelegate(OnClearFinished));
						}
					}
					/// <summary>
					/// Runs on the UI thread, also from F10 with null arguments, which it never
					/// reads. It hides the other actions, prepares the bar for faultyEntries.Count
					/// steps and starts ClearFaults; OnClearFinished undoes the hiding except for
					/// clearFaultsButton, and only OnScanCompleted shows that button, so a form
					/// clears faults at most once.
					/// </summary>
					private void ClearFaultsButton_Click(object sender, System.EventArgs e)
					{
						// Sets the close button label from id 66044, the id also held in
						// closeButton.Tag; OnClearFinished puts back the id 66056 label.
						closeButton.Text = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66044));
						clearFaultsButton.Visible = false;
						// Saved before hiding, so the state after the clear run matches the state
						// before it.
						sendReportWasVisible = sendReportButton.Visible;
						sendReportButton.Visible = false;
						pdfPanel.Visible = false;
						progressBar.Value = 0;
						progressValue = 0;
						// Maximum goes to both the bar and progressMaximum, so the next tick finds
						// them equal and leaves the bar alone.
						progressBar.Maximum = faultyEntries.Count;
						progressMaximum = faultyEntries.Count;
						progressBar.Visible = true;
						if (faultyEntries.Count > 0)
						{
							new System.Threading.Thread(new System.Threading.ThreadStart(ClearFaults)).Start();
						}
					}
					/// <summary>
					/// Key used in foundKeys: category, separator, address as hex from ByteToHex,
					/// separator, bus. Protocol and Interface are not part of it, so table rows
					/// that differ only in those share a key and only the first of them that
					/// ShowEntry prints is reported; ScanAll skips the rest.
					/// </summary>
					private string GetEntryKey(ScanForms.ListEntry entry)
					{
						return entry.Category + Resources2.FeatureFlags.GetString2(3320) + EcuDiagnostics.Support.EcuScanUtilities.ByteToHex(entry.Address) + Resources2.FeatureFlags.GetString2(3320) + entry.Bus;
					}
					/// <summary>
					/// Invoked when SendReport ends, after success or failure. It only ever shows
					/// the button, and only when TraceLogger reports a log length above 10;
					/// otherwise the button stays hidden as SendReportButton_Click left it.
					/// </summary>
					private void UpdateSendReportButton()
					{
						if (App.Diagnostics2.TraceLogger.GetLogLength() > 10)
						{
							sendReportButton.Visible = true;
						}
					}
					/// <summary>
					/// Worker started from ScanForm_Shown. In order it resets the trace buffers,
					/// calls DetectDevice, waits for or connects a port depending on the settings,
					/// builds the table and seven command lists, then walks the rows, opening a
					/// session for each one that passes the duplicate, grouping and gatewayFound
					/// filters and handing identified rows to ShowEntry. It ends with the finishing
					/// line and OnScanCompleted.
					/// </summary>
					private void ScanAll()
					{
						// All lists are local, so each ScanForm builds its own table. A command
						// list is shared by reference among every row that is given it.
						System.Collections.Generic.List<ScanForms.ListEntry> entries = new System.Collections.Generic.List<ScanForms.ListEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> defaultCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> alternateCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> extendedCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> fullCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> legacyCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> blockCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						System.Collections.Generic.List<Sessions2.CommandEntry> singleCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
						// Reset before the first AppendLog, so everything this scan logs follows
						// the reset.
						App.Diagnostics2.TraceLogger.ResetTraceBuffers();
						App.Diagnostics2.TraceLogger.AppendLog(this.Text + Resources2.FeatureFlags.GetString2(4428), 2);
						App.Diagnostics2.TraceLogger.AppendLog("", 2);
						// IsFrozen adds a line here and later also turns on the address sweep over
						// 0 to 240, which clears it.
						if (App.Diagnostics2.TraceLogger.IsFrozen)
						{
							logText = logText + App.Messages.StringTable.GetString(109678) + System.Environment.NewLine;
						}
						logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66152)) + System.Environment.NewLine;
						logTextShown = false;
						ScanForms.ListEntry previousEntry, entry;
						string entryKey;
						try
						{
							// Any exception from DetectDevice goes to the outer catch, which ends
							// the scan but still calls OnScanCompleted so the form leaves its
							// running state.
							Scanning.DeviceLink2.DetectDevice(App.Messages.StringTable.GetString(109698));
							// The port description is optional: the inner catch swallows any
							// exception while building it, and the scan goes on without the
							// description.
							if (Preferences.AppSettings.PortIndex() != 0)
							{
								try
								{
									// Options is indexed by PortIndex, so the line names the port
									// setting in use, followed by the port name or a mode note
									// when those modes apply.
									logText += Preferences.AppSettings.Options[Preferences.AppSettings.PortIndex()];
									if (Preferences.AppSettings.IsPlainMode())
									{
										logText = logText + App.Messages.StringTable.GetString(109741) + Preferences.AppSettings.PortName();
									}
									else if (Preferences.AppSettings.IsRawCode())
									{
										logText += App.Messages.StringTable.GetString(109749);
									}
									logText = logText + System.Environment.NewLine + System.Environment.NewLine;
									logTextShown = false;
								}
								catch (System.Exception)
								{
								}
							}
						}
						catch (System.Exception ex)
						{
							// scanFinished is set before Invoke, so a close on this path does not
							// wait, and the buttons then switch as they do after a normal end.
							scanFinished = true;
							logText += App.Messages.StringTable.GetString(109794);
							logTextShown = false;
							App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109796) + ex.Message, 0);
							if (!formClosed)
							{
								this.Invoke(new ResetDelegate(OnScanCompleted));
							}
							return;
						}
						logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66092)) + System.Environment.NewLine + System.Environment.NewLine;
						logTextShown = false;
						// Twenty sleeps of 100 ms, each after a cancel check, before
						// ConnectPrimary; a close during the wait ends the scan within one step.
						if (Preferences.AppSettings.IsSpecialModeB() && !App.Diagnostics2.TraceLogger.IsReady)
						{
							for (int i = 0; i < 20; i++)
							{
								if (cancelRequested)
								{
									scanFinished = true;
									return;
								}
								System.Threading.Thread.Sleep(100);
							}
							Scanning.DeviceLink2.ConnectPrimary();
						}
						// Port indexes 4, 5 and 10 need a default serial connection while
						// TraceLogger is not ready. Indexes 5 and 10 first wait three seconds
						// more, and after connecting they settle for four seconds instead of one.
						if (Preferences.AppSettings.PortIndex() == 4 || Preferences.AppSettings.PortIndex() == 5 || Preferences.AppSettings.PortIndex() == 10)
						{
							if (!App.Diagnostics2.TraceLogger.IsReady)
							{
								if (Preferences.AppSettings.PortIndex() == 5 || Preferences.AppSettings.PortIndex() == 10)
								{
									for (int i = 0; i < 30; i++)
									{
										if (cancelRequested)
										{
											scanFinished = true;
											return;
										}
										System.Threading.Thread.Sleep(100);
									}
								}
								// When the port test fails the user is asked through the prompt
								// the timer shows. IsCollecting is cleared first, so only a change
								// made elsewhere while the prompt is up can end the wait.
								if (!Scanning.DeviceLink2.TestDefaultSerialPort())
								{
									App.Diagnostics2.TraceLogger.IsCollecting = false;
									showConnectPrompt = true;
									// 1200 sleeps of 100 ms give up to 120 seconds; the loop also
									// ends on cancel or as soon as IsCollecting becomes true.
									int waitTicks = 1200;
									while (!App.Diagnostics2.TraceLogger.IsCollecting && (waitTicks > 0 && !cancelRequested))
									{
										waitTicks--;
										System.Threading.Thread.Sleep(100);
									}
									if (waitTicks == 0 || cancelRequested)
									{
										return;
									}
									App.Diagnostics2.TraceLogger.IsCollecting = false;
									Scanning.DeviceLink2.ConnectDefaultSerial(true);
									// Settle time after connecting: 10 steps of 100 ms, or 40 for
									// port indexes 5 and 10, each step after a cancel check.
									int delayTicks = 10;
									if (Preferences.AppSettings.PortIndex() == 5 || Preferences.AppSettings.PortIndex() == 10)
									{
										delayTicks = 40;
									}
									for (int i = 0; i < delayTicks; i++)
									{
										if (cancelRequested)
										{
											scanFinished = true;
											return;
										}
										System.Threading.Thread.Sleep(100);
									}
								}
							}
						}
						// A further half second, five steps of 100 ms, before the table is built,
						// taken for every port setting.
						for (int i = 0; i < 5; i++)
						{
							if (cancelRequested)
							{
								scanFinished = true;
								return;
							}
							System.Threading.Thread.Sleep(100);
						}
						// The table's order is the probe order. The main loop compares each row
						// with the one before it and skips it when Address, Protocol, Category and
						// Bus all match, so a row repeating all four of its predecessor is probed
						// only in special mode B or on port index 15.
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66156), 0, Resources2.FeatureFlags.GetString2(20), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66156), 0, Resources2.FeatureFlags.GetString2(20), Resources2.FeatureFlags.GetString2(3936), "", Resources2.FeatureFlags.GetString2(66164)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66156), 0, Resources2.FeatureFlags.GetString2(16), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66168)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66156), 0, Resources2.FeatureFlags.GetString2(16), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66156), 0, Resources2.FeatureFlags.GetString2(2308), Resources2.FeatureFlags.GetString2(5072), "", Resources2.FeatureFlags.GetString2(66176)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66180), 0, Resources2.FeatureFlags.GetString2(2424), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry("", Resources2.FeatureFlags.GetString2(66180), 0, Resources2.FeatureFlags.GetString2(2432), Resources2.FeatureFlags.GetString2(5072), "", Resources2.FeatureFlags.GetString2(66184)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(0), 16, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66188)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(0), 10, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66188)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), Resources2.FeatureFlags.GetString2(0), 33, Resources2.FeatureFlags.GetString2(66192), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66196)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(0), 90, Resources2.FeatureFlags.GetString2(66192), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66196)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), Resources2.FeatureFlags.GetString2(0), 153, Resources2.FeatureFlags.GetString2(66200), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66204)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(0), 49, Resources2.FeatureFlags.GetString2(66200), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66204)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), Resources2.FeatureFlags.GetString2(0), 41, Resources2.FeatureFlags.GetString2(66200), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66204)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(0), 89, Resources2.FeatureFlags.GetString2(66200), Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66204)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(109827), 16, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), Resources2.FeatureFlags.GetString2(3196), App.Messages.StringTable.GetString(109872)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(109885), 96, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(109926), App.Messages.StringTable.GetString(109967)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(109975), 16, App.Messages.StringTable.GetString(109987), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(110016), App.Messages.StringTable.GetString(110023)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(110051), 16, App.Messages.StringTable.GetString(110084), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(110113), App.Messages.StringTable.GetString(110147)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(110152), 64, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(110188), App.Messages.StringTable.GetString(110216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110264), 11, App.Messages.StringTable.GetString(110265), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110286), App.Messages.StringTable.GetString(110299)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(110338), 11, Resources2.FeatureFlags.GetString2(2920), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110387), App.Messages.StringTable.GetString(110414)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(110443), 11, App.Messages.StringTable.GetString(110483), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110507), App.Messages.StringTable.GetString(110522)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110571), 135, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110582), App.Messages.StringTable.GetString(110602)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110632), 106, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110661), App.Messages.StringTable.GetString(110707)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110753), 130, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110767), App.Messages.StringTable.GetString(110772)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110797), 99, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110835), App.Messages.StringTable.GetString(110845)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(110886), 97, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(110923), App.Messages.StringTable.GetString(110962)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111002), 133, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111018), App.Messages.StringTable.GetString(111041)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111059), 138, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111089), App.Messages.StringTable.GetString(111094)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111113), 217, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111117), App.Messages.StringTable.GetString(111139)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111182), 131, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111218), App.Messages.StringTable.GetString(111251)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111264), 139, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111296), App.Messages.StringTable.GetString(111315)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(111349), 50, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111351), App.Messages.StringTable.GetString(111369)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(111412), 152, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111425), App.Messages.StringTable.GetString(111444)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(111480), 153, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111527), App.Messages.StringTable.GetString(111531)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(111564), 194, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111602), App.Messages.StringTable.GetString(111642)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(111674), 208, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111677), App.Messages.StringTable.GetString(111687)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(111728), 98, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111757), App.Messages.StringTable.GetString(111782)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(111783), 101, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111792), App.Messages.StringTable.GetString(111803)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(111809), 200, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111831), App.Messages.StringTable.GetString(111874)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(111885), 201, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(111915), App.Messages.StringTable.GetString(111922)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(111970), 162, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112007), App.Messages.StringTable.GetString(112049)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(112062), 163, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112095), App.Messages.StringTable.GetString(112126)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(112161), 43, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112202), App.Messages.StringTable.GetString(112238)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(112279), 74, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112327), App.Messages.StringTable.GetString(112351)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(112371), 84, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112375), App.Messages.StringTable.GetString(112393)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(112412), 85, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(112447), App.Messages.StringTable.GetString(112489)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(0), 18, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66208)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(0), 145, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66208)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112503), 23, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112540), App.Messages.StringTable.GetString(112542)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112554), 66, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112557), App.Messages.StringTable.GetString(112565)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112573), 16, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), Resources2.FeatureFlags.GetString2(3196), Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112585), 67, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112608), App.Messages.StringTable.GetString(112616)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112644), 68, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112674), App.Messages.StringTable.GetString(112698)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112730), 71, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112763), App.Messages.StringTable.GetString(112775)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112813), 72, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112824), App.Messages.StringTable.GetString(112836)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112856), 69, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112861), App.Messages.StringTable.GetString(112870)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(112916), 80, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(112928), App.Messages.StringTable.GetString(112952)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(113001), 86, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113031), App.Messages.StringTable.GetString(113032)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(113062), 87, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113068), App.Messages.StringTable.GetString(113110)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(113146), 75, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113182), App.Messages.StringTable.GetString(113184)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(113230), 18, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113272), App.Messages.StringTable.GetString(113278)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(113314), 21, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113348), App.Messages.StringTable.GetString(113383)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(113388), 76, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113410), App.Messages.StringTable.GetString(113418)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(113446), 79, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113459), App.Messages.StringTable.GetString(113466)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), App.Messages.StringTable.GetString(113484), 1, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113501), App.Messages.StringTable.GetString(113542)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), Resources2.FeatureFlags.GetString2(0), 2, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113551), 24, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113567), App.Messages.StringTable.GetString(113575)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113583), 25, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113598), App.Messages.StringTable.GetString(113636)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113641), 26, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113682), App.Messages.StringTable.GetString(113722)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113760), 33, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(113764), App.Messages.StringTable.GetString(113791)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113799), 32, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(113831), App.Messages.StringTable.GetString(113849)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(113864), 31, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(113906), App.Messages.StringTable.GetString(113949)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(113972), 64, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114008), App.Messages.StringTable.GetString(114048)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(114055), 199, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114057), App.Messages.StringTable.GetString(114083)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(114109), 203, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114125), App.Messages.StringTable.GetString(114158)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(114160), 203, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114179), App.Messages.StringTable.GetString(114227)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), Resources2.FeatureFlags.GetString2(0), 32, "", Resources2.FeatureFlags.GetString2(3964), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(114245), 40, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114277), App.Messages.StringTable.GetString(114291)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(114301), 40, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114322), App.Messages.StringTable.GetString(114361)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(114396), 43, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114424), App.Messages.StringTable.GetString(114445)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(114459), 63, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114500), App.Messages.StringTable.GetString(114502)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(114517), 62, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114565), App.Messages.StringTable.GetString(114596)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(0), 233, "", Resources2.FeatureFlags.GetString2(3968), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(0), 233, "", Resources2.FeatureFlags.GetString2(3972), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(12), 233, Resources2.FeatureFlags.GetString2(66212), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(12), 233, Resources2.FeatureFlags.GetString2(66212), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(12), 168, Resources2.FeatureFlags.GetString2(66220), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(12), 168, Resources2.FeatureFlags.GetString2(66220), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(114605), 48, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114652), App.Messages.StringTable.GetString(114691)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(114731), 48, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114744), App.Messages.StringTable.GetString(114765)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(114778), 196, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(114823), App.Messages.StringTable.GetString(114853)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(114855), 134, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114858), App.Messages.StringTable.GetString(114873)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(12), 1, Resources2.FeatureFlags.GetString2(66224), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(12), 1, Resources2.FeatureFlags.GetString2(66224), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(114904), 192, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(114936), App.Messages.StringTable.GetString(114985)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(114990), 192, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(114994), App.Messages.StringTable.GetString(115017)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(115058), 192, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(115079), App.Messages.StringTable.GetString(115101)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(115114), 88, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(115162), App.Messages.StringTable.GetString(115173)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(12), 4, Resources2.FeatureFlags.GetString2(66228), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(12), 4, Resources2.FeatureFlags.GetString2(66228), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(12), 174, Resources2.FeatureFlags.GetString2(66232), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(12), 174, Resources2.FeatureFlags.GetString2(66232), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(12), 133, Resources2.FeatureFlags.GetString2(66236), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(12), 133, Resources2.FeatureFlags.GetString2(66236), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(12), 157, Resources2.FeatureFlags.GetString2(66240), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(12), 157, Resources2.FeatureFlags.GetString2(66240), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(115201), 96, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115230), App.Messages.StringTable.GetString(115244)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(115266), 97, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115275), App.Messages.StringTable.GetString(115319)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(115357), 135, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115398), App.Messages.StringTable.GetString(115401)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), Resources2.FeatureFlags.GetString2(0), 8, "", Resources2.FeatureFlags.GetString2(3968), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(115446), 198, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(115463), App.Messages.StringTable.GetString(115482)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(115525), 132, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(115536), App.Messages.StringTable.GetString(115542)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), Resources2.FeatureFlags.GetString2(12), 8, Resources2.FeatureFlags.GetString2(66244), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), Resources2.FeatureFlags.GetString2(12), 8, Resources2.FeatureFlags.GetString2(66244), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(115570), 152, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115576), App.Messages.StringTable.GetString(115613)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), App.Messages.StringTable.GetString(115646), 153, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115654), App.Messages.StringTable.GetString(115673)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(115698), 112, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(115703), App.Messages.StringTable.GetString(115749)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(115771), 112, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(115780), App.Messages.StringTable.GetString(115818)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(115847), 113, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(115871), App.Messages.StringTable.GetString(115899)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(115909), 160, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(115954), App.Messages.StringTable.GetString(116003)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116032), 160, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(116044), App.Messages.StringTable.GetString(116078)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116086), 160, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(116126), App.Messages.StringTable.GetString(116162)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116198), 56, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(116211), App.Messages.StringTable.GetString(116223)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116235), 49, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(116270), App.Messages.StringTable.GetString(116285)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116316), 65, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(116328), App.Messages.StringTable.GetString(116370)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116387), 65, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(116401), App.Messages.StringTable.GetString(116416)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116451), 65, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(116480), App.Messages.StringTable.GetString(116520)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116561), 42, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(116565), App.Messages.StringTable.GetString(116590)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116607), 162, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(116608), App.Messages.StringTable.GetString(116609)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116616), 162, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(116626), App.Messages.StringTable.GetString(116644)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116669), 163, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(116705), App.Messages.StringTable.GetString(116727)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116746), 161, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3776), App.Messages.StringTable.GetString(116760), App.Messages.StringTable.GetString(116809)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116831), 161, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(116852), App.Messages.StringTable.GetString(116867)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116868), 161, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(116915), App.Messages.StringTable.GetString(116960)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(116968), 161, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(116981), App.Messages.StringTable.GetString(117000)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(117031), 30, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), Resources2.FeatureFlags.GetString2(3204), App.Messages.StringTable.GetString(117072)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(117118), 29, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), Resources2.FeatureFlags.GetString2(3200), App.Messages.StringTable.GetString(117163)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)), Resources2.FeatureFlags.GetString2(0), 25, "", Resources2.FeatureFlags.GetString2(3972), "", Resources2.FeatureFlags.GetString2(66248)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)), Resources2.FeatureFlags.GetString2(0), 41, "", Resources2.FeatureFlags.GetString2(3972), "", Resources2.FeatureFlags.GetString2(66248)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)), Resources2.FeatureFlags.GetString2(0), 59, "", Resources2.FeatureFlags.GetString2(66252), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)), Resources2.FeatureFlags.GetString2(0), 155, "", Resources2.FeatureFlags.GetString2(66252), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18716)), Resources2.FeatureFlags.GetString2(0), 176, "", Resources2.FeatureFlags.GetString2(66252), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 14, Resources2.FeatureFlags.GetString2(66256), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 14, Resources2.FeatureFlags.GetString2(66256), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 13, Resources2.FeatureFlags.GetString2(66260), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 13, Resources2.FeatureFlags.GetString2(66260), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 138, Resources2.FeatureFlags.GetString2(66264), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 138, Resources2.FeatureFlags.GetString2(66264), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 134, Resources2.FeatureFlags.GetString2(66268), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 134, Resources2.FeatureFlags.GetString2(66268), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 26, Resources2.FeatureFlags.GetString2(66272), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 26, Resources2.FeatureFlags.GetString2(66272), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 155, Resources2.FeatureFlags.GetString2(66276), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(12), 155, Resources2.FeatureFlags.GetString2(66276), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66216)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(0), 157, "", Resources2.FeatureFlags.GetString2(3968), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(8), 133, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18712)), Resources2.FeatureFlags.GetString2(8), 8, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(8), 0, "", Resources2.FeatureFlags.GetString2(452), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(8), 0, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(8), 145, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(8), 28, "", Resources2.FeatureFlags.GetString2(66252), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(66280), 0, "", Resources2.FeatureFlags.GetString2(452), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(66280), 0, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(4), 16, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18680)), Resources2.FeatureFlags.GetString2(8), 16, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66160)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), Resources2.FeatureFlags.GetString2(4), 32, "", Resources2.FeatureFlags.GetString2(3964), "", Resources2.FeatureFlags.GetString2(66172)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), Resources2.FeatureFlags.GetString2(4), 32, "", Resources2.FeatureFlags.GetString2(3960), "", Resources2.FeatureFlags.GetString2(66160)));
						// The sweep runs only while IsFrozen is set and clears it first, so it
						// runs once for each time IsFrozen is set elsewhere.
						if (App.Diagnostics2.TraceLogger.IsFrozen)
						{
							App.Diagnostics2.TraceLogger.IsFrozen = false;
							// A byte counter bounded by 241 visits 0 to 240 and stops before it
							// could wrap past 255. Each address costs a linear search of the whole
							// table, which grows as the sweep adds rows.
							for (byte address = 0; address < 241; address++)
							{
								bool exists = false;
								foreach (ScanForms.ListEntry existing in entries)
								{
									// An address is skipped only when one existing row matches it
									// on Address, Bus, Protocol and Interface at once; rows this
									// loop has already added count for later addresses.
									if (existing.Address == address && existing.Bus == Resources2.FeatureFlags.GetString2(248) && existing.Protocol == App.Messages.StringTable.GetString(117175) && existing.Interface == Resources2.FeatureFlags.GetString2(3756))
									{
										exists = true;
										break;
									}
								}
								if (!exists)
								{
									entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(117185), address, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(117198), App.Messages.StringTable.GetString(117222)));
								}
							}
							// The second and third sweeps repeat the check with other protocol and
							// interface strings, so one address can receive up to three sweep
							// rows.
							for (byte address = 0; address < 241; address++)
							{
								bool exists = false;
								foreach (ScanForms.ListEntry existing in entries)
								{
									if (existing.Address == address && existing.Bus == Resources2.FeatureFlags.GetString2(248) && existing.Protocol == App.Messages.StringTable.GetString(117239) && existing.Interface == Resources2.FeatureFlags.GetString2(3936))
									{
										exists = true;
										break;
									}
								}
								if (!exists)
								{
									entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(117249), address, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(3936), App.Messages.StringTable.GetString(117287), App.Messages.StringTable.GetString(117295)));
								}
							}
							for (byte address = 0; address < 241; address++)
							{
								bool exists = false;
								foreach (ScanForms.ListEntry existing in entries)
								{
									if (existing.Address == address && existing.Bus == Resources2.FeatureFlags.GetString2(248) && existing.Protocol == App.Messages.StringTable.GetString(117304) && existing.Interface == Resources2.FeatureFlags.GetString2(5072))
									{
										exists = true;
										break;
									}
								}
								if (!exists)
								{
									entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(117344), address, Resources2.FeatureFlags.GetString2(248), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(117383), App.Messages.StringTable.GetString(117419)));
								}
							}
						}
						// These rows are appended after the sweep, so the sweep's existence check
						// never saw them, and an address may appear both here and among the sweep
						// rows.
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(117448), 2, App.Messages.StringTable.GetString(117451), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(117494), App.Messages.StringTable.GetString(117531)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(117579), 2, App.Messages.StringTable.GetString(117622), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(117634), App.Messages.StringTable.GetString(117681)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(117724), 8, App.Messages.StringTable.GetString(117769), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(117812), App.Messages.StringTable.GetString(117861)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(117895), 8, App.Messages.StringTable.GetString(117926), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(117970), App.Messages.StringTable.GetString(118004)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(118044), 8, App.Messages.StringTable.GetString(118051), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118086), App.Messages.StringTable.GetString(118095)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), App.Messages.StringTable.GetString(118099), 11, App.Messages.StringTable.GetString(118111), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118159), App.Messages.StringTable.GetString(118167)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(118179), 4, Resources2.FeatureFlags.GetString2(2444), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118191), App.Messages.StringTable.GetString(118197)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(118207), 32, App.Messages.StringTable.GetString(118233), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118274), App.Messages.StringTable.GetString(118287)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(118318), 0, App.Messages.StringTable.GetString(118344), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118359), App.Messages.StringTable.GetString(118377)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(118419), 0, App.Messages.StringTable.GetString(118433), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118459), App.Messages.StringTable.GetString(118479)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(118517), 13, App.Messages.StringTable.GetString(118547), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118596), App.Messages.StringTable.GetString(118599)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(118615), 11, App.Messages.StringTable.GetString(118632), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118645), App.Messages.StringTable.GetString(118685)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(118720), 3, App.Messages.StringTable.GetString(118735), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(118739), App.Messages.StringTable.GetString(118757)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(118759), 11, App.Messages.StringTable.GetString(118764), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(118795), App.Messages.StringTable.GetString(118827)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(118845), 11, App.Messages.StringTable.GetString(118850), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(118885), App.Messages.StringTable.GetString(118911)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(118948), 11, App.Messages.StringTable.GetString(118986), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(118988), App.Messages.StringTable.GetString(119010)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(119012), 11, App.Messages.StringTable.GetString(119044), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119056), App.Messages.StringTable.GetString(119080)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(119100), 11, App.Messages.StringTable.GetString(119114), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119117), App.Messages.StringTable.GetString(119137)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119151), 5, App.Messages.StringTable.GetString(119187), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119234), App.Messages.StringTable.GetString(119263)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119268), 6, App.Messages.StringTable.GetString(119277), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119309), App.Messages.StringTable.GetString(119350)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119398), 7, App.Messages.StringTable.GetString(119420), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119441), App.Messages.StringTable.GetString(119486)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119508), 9, App.Messages.StringTable.GetString(119532), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119543), App.Messages.StringTable.GetString(119569)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119613), 10, Resources2.FeatureFlags.GetString2(2940), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119645), App.Messages.StringTable.GetString(119646)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119683), 10, Resources2.FeatureFlags.GetString2(2948), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119711), App.Messages.StringTable.GetString(119712)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119745), 11, App.Messages.StringTable.GetString(119746), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119774), App.Messages.StringTable.GetString(119801)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119803), 11, Resources2.FeatureFlags.GetString2(2944), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(119836), App.Messages.StringTable.GetString(119841)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119879), 11, App.Messages.StringTable.GetString(119900), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119922), App.Messages.StringTable.GetString(119935)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119969), 11, App.Messages.StringTable.GetString(119973), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(119989), App.Messages.StringTable.GetString(119997)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(119999), 11, Resources2.FeatureFlags.GetString2(2924), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(120027), App.Messages.StringTable.GetString(120037)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(120060), 11, Resources2.FeatureFlags.GetString2(2928), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(120104), App.Messages.StringTable.GetString(120131)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(120146), 11, App.Messages.StringTable.GetString(120163), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120170), App.Messages.StringTable.GetString(120219)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(120246), 11, App.Messages.StringTable.GetString(120267), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120303), App.Messages.StringTable.GetString(120333)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(120370), 4, App.Messages.StringTable.GetString(120383), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120398), App.Messages.StringTable.GetString(120439)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(120453), 32, Resources2.FeatureFlags.GetString2(3004), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120457), App.Messages.StringTable.GetString(120503)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(120504), 0, App.Messages.StringTable.GetString(120531), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120539), App.Messages.StringTable.GetString(120587)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(120623), 13, Resources2.FeatureFlags.GetString2(2988), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120634), App.Messages.StringTable.GetString(120636)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(120684), 3, Resources2.FeatureFlags.GetString2(2980), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120717), App.Messages.StringTable.GetString(120755)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(120776), 11, App.Messages.StringTable.GetString(120821), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120840), App.Messages.StringTable.GetString(120882)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(120886), 11, App.Messages.StringTable.GetString(120927), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(120942), App.Messages.StringTable.GetString(120976)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(121000), 11, Resources2.FeatureFlags.GetString2(2992), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121018), App.Messages.StringTable.GetString(121051)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(121073), 10, App.Messages.StringTable.GetString(121100), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(121124), App.Messages.StringTable.GetString(121136)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(121155), 10, App.Messages.StringTable.GetString(121164), Resources2.FeatureFlags.GetString2(5072), App.Messages.StringTable.GetString(121197), App.Messages.StringTable.GetString(121206)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(121253), 5, App.Messages.StringTable.GetString(121295), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121334), App.Messages.StringTable.GetString(121347)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), App.Messages.StringTable.GetString(121358), 4, Resources2.FeatureFlags.GetString2(3036), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121359), App.Messages.StringTable.GetString(121361)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), App.Messages.StringTable.GetString(121363), 32, Resources2.FeatureFlags.GetString2(3028), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121387), App.Messages.StringTable.GetString(121396)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), App.Messages.StringTable.GetString(121413), 0, Resources2.FeatureFlags.GetString2(3048), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121427), App.Messages.StringTable.GetString(121446)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), App.Messages.StringTable.GetString(121470), 3, Resources2.FeatureFlags.GetString2(3032), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121482), App.Messages.StringTable.GetString(121489)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), App.Messages.StringTable.GetString(121515), 13, Resources2.FeatureFlags.GetString2(66284), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121532), App.Messages.StringTable.GetString(121569)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), App.Messages.StringTable.GetString(121603), 11, App.Messages.StringTable.GetString(121625), Resources2.FeatureFlags.GetString2(3756), App.Messages.StringTable.GetString(121674), App.Messages.StringTable.GetString(121682)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18696)), Resources2.FeatureFlags.GetString2(20), 24, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18704)), Resources2.FeatureFlags.GetString2(20), 64, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18684)), Resources2.FeatureFlags.GetString2(20), 40, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(20), 96, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18692)), Resources2.FeatureFlags.GetString2(20), 48, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18688)), Resources2.FeatureFlags.GetString2(20), 192, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18720)), Resources2.FeatureFlags.GetString2(20), 160, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66288)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(2308), 135, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(66292), "", Resources2.FeatureFlags.GetString2(66296)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(16), 96, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3776), "", Resources2.FeatureFlags.GetString2(66168)));
						entries.Add(new ScanForms.ListEntry(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(18700)), Resources2.FeatureFlags.GetString2(20), 96, Resources2.FeatureFlags.GetString2(2316), Resources2.FeatureFlags.GetString2(3756), "", Resources2.FeatureFlags.GetString2(66164)));
						// The trailing number on a command matches the Id values ShowEntry
						// looks for. 11722 is the part number, 10744 and 10745 are the hardware
						// version and revision, and 11497 and 11498 are the software version and
						// revision. Commands without one of these ids are never displayed by
						// ShowEntry.
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 165}}, 1, 5, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, "", 10455));
						// defaultCommands serves protocols containing the id 121799 or id 121882
						// strings. Every row given this list shares these CommandEntry objects,
						// which is why the main loop clears every value before each session.
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 135}}, 1, 1, Resources2.FeatureFlags.GetString2(66304), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 140}}, 1, 1, Resources2.FeatureFlags.GetString2(66308), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 144}}, 1, 17, Resources2.FeatureFlags.GetString2(66312), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11722));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 146}}, 1, 11, Resources2.FeatureFlags.GetString2(5556), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 10744));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 147}}, 1, 1, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 10745));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 148}}, 1, 11, Resources2.FeatureFlags.GetString2(5572), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11497));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 149}}, 1, 2, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 11498));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 150}}, 1, 1, Resources2.FeatureFlags.GetString2(66316), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 160}}, 1, 1, Resources2.FeatureFlags.GetString2(66320), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 164}}, 1, 1, Resources2.FeatureFlags.GetString2(66324), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 11}}, 1, 1, Resources2.FeatureFlags.GetString2(66328), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 84}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 85}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						// The last command repeats the label of the request ending in 140 but with
						// a request ending in 0 and other numbers.
						defaultCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 0}}, 2, 2, Resources2.FeatureFlags.GetString2(66308), Resources2.FeatureFlags.GetString2(2056), "", "", new string[]{""}, ""));
						// alternateCommands, for protocols containing the id 121848 string on bus
						// 2316 or at addresses 66 to 72 except 70. It matches defaultCommands
						// except for its first request and numbers, the label of the request
						// ending in 140, and the absence of the requests ending in 164 and the
						// trailing one ending in 0.
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 0}}, 2, 2, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(2056), "", "", new string[]{""}, "", 10455));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 135}}, 1, 1, Resources2.FeatureFlags.GetString2(66304), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 140}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 144}}, 1, 17, Resources2.FeatureFlags.GetString2(66312), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11722));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 146}}, 1, 11, Resources2.FeatureFlags.GetString2(5556), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 10744));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 147}}, 1, 1, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 10745));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 148}}, 1, 11, Resources2.FeatureFlags.GetString2(5572), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11497));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 149}}, 1, 2, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 11498));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 150}}, 1, 1, Resources2.FeatureFlags.GetString2(66316), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 160}}, 1, 1, Resources2.FeatureFlags.GetString2(66320), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 11}}, 1, 1, Resources2.FeatureFlags.GetString2(66328), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 84}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						alternateCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 85}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						// legacyCommands, for protocols containing the id 121937 string. Three of
						// its commands send the same request bytes with different numbers and
						// carry the ids 10455, 10745 and 11498, so those fields take their values
						// from commands sharing one request.
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 3, 2, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(2376), "", "", new string[]{""}, "", 10455));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 136}}, 1, 1, Resources2.FeatureFlags.GetString2(66336), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 144}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 156}}, 1, 1, Resources2.FeatureFlags.GetString2(66328), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 157}}, 1, 1, Resources2.FeatureFlags.GetString2(66340), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 49, 1}}, 1, 1, Resources2.FeatureFlags.GetString2(66344), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 6, 2, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 10745));
						legacyCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 8, 3, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 11498));
						// extendedCommands, for protocols containing the id 121939 string unless
						// the bus is 2444. The 11722 command uses the request ending in 160 where
						// defaultCommands uses 144, and there is no 10744 or 11497 command, so
						// ShowEntry takes its revision-only branches for these rows.
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 0}}, 2, 2, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(2376), "", "", new string[]{""}, "", 10455));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 144}}, 1, 1, Resources2.FeatureFlags.GetString2(66352), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 150}}, 1, 1, Resources2.FeatureFlags.GetString2(66316), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 160}}, 1, 17, Resources2.FeatureFlags.GetString2(66312), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11722));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 11}}, 1, 1, Resources2.FeatureFlags.GetString2(66304), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 18}}, 1, 1, Resources2.FeatureFlags.GetString2(66356), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 34}}, 1, 1, Resources2.FeatureFlags.GetString2(66360), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 50}}, 1, 1, Resources2.FeatureFlags.GetString2(66364), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 80}}, 1, 3, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 10745));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 81}}, 1, 3, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 11498));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 83}}, 1, 1, Resources2.FeatureFlags.GetString2(66336), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 84}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 85}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 88}}, 1, 1, Resources2.FeatureFlags.GetString2(66328), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 91}}, 1, 1, Resources2.FeatureFlags.GetString2(66340), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						extendedCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 112}}, 1, 1, Resources2.FeatureFlags.GetString2(66344), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						// fullCommands, for protocols containing the id 121919 string and for the
						// id 121939 string on bus 2444. It holds the extendedCommands set, further
						// requests, and the legacyCommands set under other labels. Ids repeat, so
						// ShowEntry's first-non-empty rule works in list order: part number comes
						// from the request ending in 160 and falls back to the last command only
						// when that one is empty.
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 0}}, 2, 2, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(2376), "", "", new string[]{""}, "", 10455));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 144}}, 1, 1, Resources2.FeatureFlags.GetString2(66352), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 150}}, 1, 1, Resources2.FeatureFlags.GetString2(66316), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 160}}, 1, 17, Resources2.FeatureFlags.GetString2(66312), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11722));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 11}}, 1, 1, Resources2.FeatureFlags.GetString2(66304), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 18}}, 1, 1, Resources2.FeatureFlags.GetString2(66356), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 34}}, 1, 1, Resources2.FeatureFlags.GetString2(66360), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 50}}, 1, 1, Resources2.FeatureFlags.GetString2(66364), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 80}}, 1, 3, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 10745));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 81}}, 1, 3, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 11498));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 83}}, 1, 1, Resources2.FeatureFlags.GetString2(66336), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 84}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 85}}, 1, 1, Resources2.FeatureFlags.GetString2(66332), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 88}}, 1, 1, Resources2.FeatureFlags.GetString2(66328), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 91}}, 1, 1, Resources2.FeatureFlags.GetString2(66340), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 241, 112}}, 1, 1, Resources2.FeatureFlags.GetString2(66344), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 32}}, 1, 1, Resources2.FeatureFlags.GetString2(66368), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 33}}, 1, 1, Resources2.FeatureFlags.GetString2(66372), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 34}}, 1, 1, Resources2.FeatureFlags.GetString2(66376), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 35}}, 1, 1, Resources2.FeatureFlags.GetString2(66380), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 36}}, 1, 1, Resources2.FeatureFlags.GetString2(66384), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 37}}, 1, 1, Resources2.FeatureFlags.GetString2(66388), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 38}}, 1, 1, Resources2.FeatureFlags.GetString2(66392), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 39}}, 1, 1, Resources2.FeatureFlags.GetString2(66396), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 48}}, 1, 1, Resources2.FeatureFlags.GetString2(66400), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 49}}, 1, 1, Resources2.FeatureFlags.GetString2(66404), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 50}}, 1, 1, Resources2.FeatureFlags.GetString2(66408), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 51}}, 1, 1, Resources2.FeatureFlags.GetString2(66412), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 52}}, 1, 1, Resources2.FeatureFlags.GetString2(66416), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 53}}, 1, 1, Resources2.FeatureFlags.GetString2(66420), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 54}}, 1, 1, Resources2.FeatureFlags.GetString2(66424), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 55}}, 1, 1, Resources2.FeatureFlags.GetString2(66428), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 56}}, 1, 1, Resources2.FeatureFlags.GetString2(66432), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 57}}, 1, 1, Resources2.FeatureFlags.GetString2(66436), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 58}}, 1, 1, Resources2.FeatureFlags.GetString2(66440), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 59}}, 1, 1, Resources2.FeatureFlags.GetString2(66444), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 60}}, 1, 1, Resources2.FeatureFlags.GetString2(66448), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 61}}, 1, 1, Resources2.FeatureFlags.GetString2(66452), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 62}}, 1, 1, Resources2.FeatureFlags.GetString2(66456), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 63}}, 1, 1, Resources2.FeatureFlags.GetString2(66460), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 64}}, 1, 1, Resources2.FeatureFlags.GetString2(66464), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 65}}, 1, 1, Resources2.FeatureFlags.GetString2(66468), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 66}}, 1, 1, Resources2.FeatureFlags.GetString2(66472), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 67}}, 1, 1, Resources2.FeatureFlags.GetString2(66476), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 68}}, 1, 1, Resources2.FeatureFlags.GetString2(66480), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 69}}, 1, 1, Resources2.FeatureFlags.GetString2(66484), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 70}}, 1, 1, Resources2.FeatureFlags.GetString2(66488), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 71}}, 1, 1, Resources2.FeatureFlags.GetString2(66492), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 72}}, 1, 1, Resources2.FeatureFlags.GetString2(66496), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 1, 73}}, 1, 1, Resources2.FeatureFlags.GetString2(66500), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 160, 80}}, 1, 1, Resources2.FeatureFlags.GetString2(66504), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 160, 81}}, 1, 1, Resources2.FeatureFlags.GetString2(66508), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 160, 82}}, 1, 1, Resources2.FeatureFlags.GetString2(66512), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 160, 83}}, 1, 1, Resources2.FeatureFlags.GetString2(66516), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{3, 34, 160, 84}}, 1, 1, Resources2.FeatureFlags.GetString2(66520), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 3, 2, Resources2.FeatureFlags.GetString2(66524), Resources2.FeatureFlags.GetString2(2376), "", "", new string[]{""}, "", 10455));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 136}}, 1, 1, Resources2.FeatureFlags.GetString2(66528), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 144}}, 1, 1, Resources2.FeatureFlags.GetString2(66532), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 156}}, 1, 1, Resources2.FeatureFlags.GetString2(66536), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 157}}, 1, 1, Resources2.FeatureFlags.GetString2(66540), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 49, 1}}, 1, 1, Resources2.FeatureFlags.GetString2(66544), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 6, 2, Resources2.FeatureFlags.GetString2(66548), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 10745));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 135}}, 8, 3, Resources2.FeatureFlags.GetString2(66552), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 11498));
						// The last four commands use a request starting 2, 33 and give a third
						// source for the 10745 and 11498 ids and a second for 11722; they fill
						// those fields only when every earlier command with the same id came back
						// empty.
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 33, 128}}, 5, 1, Resources2.FeatureFlags.GetString2(66556), Resources2.FeatureFlags.GetString2(2376), "", "", new string[]{""}, "", 10455));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 33, 128}}, 14, 2, Resources2.FeatureFlags.GetString2(66560), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 10745));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 33, 128}}, 16, 2, Resources2.FeatureFlags.GetString2(66564), Resources2.FeatureFlags.GetString2(66348), "", "", new string[]{""}, "", 11498));
						fullCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 33, 129}}, 0, 17, Resources2.FeatureFlags.GetString2(66568), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11722));
						// singleCommands, for buses 66200 and 66192, holds one command with id
						// 10455, which ShowEntry does not read, so such rows print no version
						// lines.
						singleCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 138}}, 1, 16, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 10455));
						// blockCommands, for protocols equal to the id 121957 or id 121997
						// strings, has commands for 10744, 10745, 11497 and 11498 but none for
						// 11722, so no part number line appears for them.
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 151}}, 1, 5, Resources2.FeatureFlags.GetString2(66300), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, "", 10455));
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 128}}, 1, 1, Resources2.FeatureFlags.GetString2(66304), Resources2.FeatureFlags.GetString2(36), "", "", new string[]{""}, ""));
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 146}}, 1, 11, Resources2.FeatureFlags.GetString2(5556), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 10744));
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 147}}, 1, 1, Resources2.FeatureFlags.GetString2(5564), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 10745));
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 148}}, 1, 11, Resources2.FeatureFlags.GetString2(5572), Resources2.FeatureFlags.GetString2(24), "", "", new string[]{""}, "", 11497));
						blockCommands.Add(new Sessions2.CommandEntry(new byte[][]{new byte[]{2, 26, 149}}, 1, 2, Resources2.FeatureFlags.GetString2(5580), Resources2.FeatureFlags.GetString2(40), "", "", new string[]{""}, "", 11498));
						// entryKey is recomputed for every row the consecutive-row test lets
						// through; the value left from an earlier row is never read.
						entryKey = "";
						// One step per table row to start with; ShowEntry and the gatewayFound
						// step raise this when they push progressValue ahead.
						progressMaximum = entries.Count;
						for (int index = 0; index < entries.Count; index++)
						{
							if (cancelRequested)
							{
								scanFinished = true;
								return;
							}
							// Never lowers progressValue, which ShowEntry and the gatewayFound
							// step may have moved past the row index. Example: after a jump to 50
							// at row 40, rows 41 to 49 leave it at 50.
							if (index > progressValue)
							{
								progressValue = index;
							}
							if (index > 0)
							{
								previousEntry = entries[index - 1];
							}
							else
							{
								// Placeholder for row 0; the test below already passes when index
								// is 0, so its fields are never compared.
								previousEntry = new ScanForms.ListEntry("", "", 0, "", "", "", "");
							}
							entry = entries[index];
							// Handles the first row and any row differing from its predecessor in
							// Address, Protocol, Category or Bus; special mode B and port index 15
							// handle every row. The comparison is with the previous table row even
							// when that row was dropped by a later filter.
							if (index <= 0 || entry.Address != previousEntry.Address || !(entry.Protocol == previousEntry.Protocol) || !(entry.Category == previousEntry.Category) || !(entry.Bus == previousEntry.Bus) || Preferences.AppSettings.IsSpecialModeB() || Preferences.AppSettings.PortIndex() == 15)
							{
								entryKey = GetEntryKey(entry);
								// Rows whose key ShowEntry has already printed are not probed
								// again.
								if (!foundKeys.Contains(entryKey))
								{
									// Special mode B and port index 15 use a three-way group test
									// plus the skipVariantEntries exclusion; every other setting
									// needs the single group string built from id 488.
									if (Preferences.AppSettings.IsSpecialModeB() || Preferences.AppSettings.PortIndex() == 15)
									{
										// Group strings are rebuilt from vehicleGroup for each
										// row, so a change ShowEntry makes during one row's
										// session applies from the next row on; before any row is
										// shown they are built with 0.
										if (skipVariantEntries && entry.Groups.Contains(App.Messages.StringTable.GetString(121722) + vehicleGroup.ToString() + Resources2.FeatureFlags.GetString2(908)))
										{
											continue;
										}
										if (!entry.Groups.Contains(Resources2.FeatureFlags.GetString2(488) + vehicleGroup.ToString() + Resources2.FeatureFlags.GetString2(908)) && !entry.Groups.Contains(Resources2.FeatureFlags.GetString2(66572) + vehicleGroup.ToString() + Resources2.FeatureFlags.GetString2(908)) && !entry.Groups.Contains(App.Messages.StringTable.GetString(121757) + vehicleGroup.ToString() + Resources2.FeatureFlags.GetString2(908)))
										{
											continue;
										}
									}
									else if (!entry.Groups.Contains(Resources2.FeatureFlags.GetString2(488) + vehicleGroup.ToString() + Resources2.FeatureFlags.GetString2(908)))
									{
										continue;
									}
									// A row passes unless gatewayFound is set and its protocol
									// contains the id 4352 string without the id 121770 string;
									// such rows are dropped without a session.
									if (!gatewayFound || !entry.Protocol.Contains(Resources2.FeatureFlags.GetString2(4352)) || entry.Protocol.Contains(App.Messages.StringTable.GetString(121770)))
									{
										App.Diagnostics2.TraceLogger.IsReady = false;
										// The first matching test wins. Example: a protocol
										// containing the id 121848 string on another bus at
										// address 16 fails the alternateCommands test and goes on
										// to the later Contains tests; if none match, its bus is
										// not 66200 or 66192 and the protocol is not a block
										// string, it gets an empty list.
										if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121799)))
										{
											entry.Commands = defaultCommands;
										}
										else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121848)) && (entry.Bus == Resources2.FeatureFlags.GetString2(2316) || entry.Address == 66 || entry.Address == 67 || entry.Address == 68 || entry.Address == 69 || entry.Address == 71 || entry.Address == 72))
										{
											entry.Commands = alternateCommands;
										}
										else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121882)))
										{
											entry.Commands = defaultCommands;
										}
										else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121919)))
										{
											entry.Commands = fullCommands;
										}
										else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121937)))
										{
											entry.Commands = legacyCommands;
										}
										else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(121939)))
										{
											if (entry.Bus == Resources2.FeatureFlags.GetString2(2444))
											{
												entry.Commands = fullCommands;
											}
											else
											{
												entry.Commands = extendedCommands;
											}
										}
										else if (entry.Bus == Resources2.FeatureFlags.GetString2(66200) || entry.Bus == Resources2.FeatureFlags.GetString2(66192))
										{
											entry.Commands = singleCommands;
										}
										else if (entry.Protocol == App.Messages.StringTable.GetString(121957) || entry.Protocol == App.Messages.StringTable.GetString(121997))
										{
											entry.Commands = blockCommands;
										}
										// Rows matching no test get an empty list, so the session
										// has no commands and ShowEntry prints no version lines
										// for them.
										if (entry.Commands == null)
										{
											entry.Commands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
										}
										if (entry.ExtraCommands == null)
										{
											entry.ExtraCommands = new System.Collections.Generic.List<Sessions2.CommandEntry>();
										}
										Core.SessionBase session;
										// The lists are shared by every row given them, so values
										// left by the previous row's session are cleared before
										// this one runs and cannot appear under the wrong row.
										foreach (Sessions2.CommandEntry command in entry.Commands)
										{
											command.SetValue("");
										}
										// When Create returns null the row is skipped without any
										// log line.
										session = Core.SessionBase.Create(entry.Protocol, entry.Bus, entry.Address, entry.Commands, entry.ExtraCommands, entry.Interface, null);
										if (session != null)
										{
											if (cancelRequested)
											{
												scanFinished = true;
												return;
											}
											// Two-second pause before identifying, for the four
											// listed protocols, port indexes 6 and 7, and extended
											// mode, with a cancel check after each 100 ms.
											if (entry.Protocol == App.Messages.StringTable.GetString(122032) || entry.Protocol == App.Messages.StringTable.GetString(122077) || entry.Protocol == App.Messages.StringTable.GetString(122108) || entry.Protocol == App.Messages.StringTable.GetString(122141) || Preferences.AppSettings.PortIndex() == 6 || Preferences.AppSettings.PortIndex() == 7 || Preferences.AppSettings.HasExtendedMode())
											{
												for (int i = 0; i < 20; i++)
												{
													System.Threading.Thread.Sleep(100);
													if (cancelRequested)
													{
														scanFinished = true;
														return;
													}
												}
											}
											// For protocols containing the id 122149 string the
											// session gets the whole table and may raise
											// EntryFound, which goes through Session_EntryFound to
											// ShowEntry. The handler is attached before Identify
											// so reports raised while identifying are caught.
											if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122149)))
											{
												session.SetEntries(entries);
												session.EntryFound += new ScanEvents.ScanEventHandler(Session_EntryFound);
											}
											// Only with readFaults set does ShowEntry go on to
											// print entry.Faults and collect the row in
											// faultyEntries.
											if (readFaults)
											{
												session.IdentifyWithFaults();
											}
											else
											{
												session.Identify();
											}
											// Checked after Identify returns and before printing,
											// so a close during identification prints nothing more
											// for this row.
											if (cancelRequested)
											{
												scanFinished = true;
												return;
											}
											// Rows whose protocol contains the id 122191 string
											// are not passed to ShowEntry from here.
											if (!entry.Protocol.Contains(App.Messages.StringTable.GetString(122191)))
											{
												// EcuCode and Faults are copied onto the row before
												// ShowEntry, which reads them together with the
												// values the session left in entry.Commands.
												entry.EcuCode = session.GetEcuCode();
												entry.Faults = session.GetFaults();
												ShowEntry(entry);
											}
											// Counts any key in foundKeys, not only one from this
											// row. Trace: progressValue 40 and progressMaximum 45
											// give 50 for both, so the value never passes the
											// maximum.
											if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122194)) && foundKeys.Count > 0)
											{
												gatewayFound = true;
												if (progressMaximum <= progressValue + 10)
												{
													progressMaximum = progressValue + 10;
												}
												progressValue += 10;
											}
										}
									}
								}
							}
						}
						// The notice is appended once after the walk, however many address-203
						// rows were shown.
						if (showExtraNotice)
						{
							App.Diagnostics2.TraceLogger.AppendLog("", 2);
							App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(122233), 2);
							logText = logText + App.Messages.StringTable.GetString(122274) + System.Environment.NewLine + System.Environment.NewLine;
							logTextShown = false;
						}
						if (!cancelRequested)
						{
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(380)) + System.Environment.NewLine;
						}
						else
						{
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1156)) + System.Environment.NewLine;
						}
						logTextShown = false;
						// The last step brings progressValue to at least the table length; if
						// ShowEntry or the gatewayFound step raised the maximum above that, the
						// bar stops short, and OnScanCompleted hides it anyway.
						progressValue++;
						scanFinished = true;
						if (!formClosed)
						{
							// Invoke runs OnScanCompleted on the UI thread and this thread waits
							// for it to return before ending.
							this.Invoke(new ResetDelegate(OnScanCompleted));
						}
					}
					/// <summary>
					/// Runs on the UI thread for every close, Escape and the close button included.
					/// It never cancels the close: it signals the workers, then blocks for at most
					/// ten sleeps of 100 ms, one second, waiting on scanFinished. A worker still
					/// running after that goes on until its next cancel check.
					/// </summary>
					private void ScanForm_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e)
					{
						if (!scanFinished)
						{
							// Written only while a worker is running; since logText reaches the
							// screen only on a tick, this line may not be seen before the form is
							// gone.
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(1152)) + System.Environment.NewLine;
							logTextShown = false;
						}
						else
						{
							App.Diagnostics2.TraceLogger.FlushTraceFile();
						}
						cancelRequested = true;
						App.Diagnostics2.TraceLogger.IsDirty = true;
						// Set before the wait: while the UI thread sleeps below it cannot run an
						// Invoke, and a worker that tests formClosed after this point skips its
						// Invoke instead of blocking on it.
						formClosed = true;
						for (int ticks = 10; ticks > 0 && !scanFinished; ticks--)
						{
							System.Threading.Thread.Sleep(100);
						}
					}
					/// <summary>
					/// Runs on the UI thread every 800 ms and is the only place worker state
					/// reaches controls: the connect prompt first, then the log text, then the
					/// progress bar.
					/// </summary>
					private void RefreshTimer_Tick(object sender, System.EventArgs e)
					{
						if (showConnectPrompt)
						{
							// Cleared before ShowDialog because a Windows Forms timer keeps
							// ticking inside a modal dialog's message loop; a tick that runs
							// meanwhile skips this block and still updates the log and bar.
							showConnectPrompt = false;
							// Modal, so this tick stays inside ShowDialog until the prompt closes,
							// while ScanAll waits for IsCollecting on its own thread.
							new Prompts.CountdownPrompt(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66576)), Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66580)), Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66584)), true, 120000).ShowDialog();
						}
						if (!logTextShown)
						{
							// Marked shown before the copy: text appended between the two is still
							// picked up, because the copy reads logText afterwards, and text
							// appended after the copy clears the flag again for the next tick.
							logTextShown = true;
							outputTextBox.Text = logText;
							// Moving the caret to the end and scrolling to it keeps the newest
							// lines in view after the whole text is replaced.
							outputTextBox.SelectionStart = outputTextBox.Text.Length;
							outputTextBox.ScrollToCaret();
						}
						// Maximum is synced before Value, so a value beyond the old maximum is
						// written only after the maximum has been raised.
						if (progressMaximum != progressBar.Maximum)
						{
							progressBar.Maximum = progressMaximum;
						}
						// The bar value only moves up here; OnScanCompleted and
						// ClearFaultsButton_Click reset the bar and the field together when a new
						// count starts.
						if (progressBar.Value < progressValue)
						{
							progressBar.Value = progressValue;
						}
					}
					/// <summary>
					/// KeyPreview is on, so these keys reach the form whichever control has focus.
					/// Combinations with Alt or Ctrl are left alone, and a plain key is marked
					/// handled even when its action is unavailable.
					/// </summary>
					private void ScanForm_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
					{
						if (e.KeyCode == System.Windows.Forms.Keys.Escape && !e.Alt && !e.Control)
						{
							if (closeButton.Enabled)
							{
								// Close goes through ScanForm_FormClosing like any other close.
								Close();
							}
							e.Handled = true;
							return;
						}
						if (e.KeyCode == System.Windows.Forms.Keys.F10 && !e.Alt && !e.Control)
						{
							if (clearFaultsButton.Enabled && clearFaultsButton.Visible)
							{
								// Calls the click handler directly with null arguments, gated by
								// the same Visible test that makes the button clickable with the
								// mouse.
								ClearFaultsButton_Click(null, null);
							}
							e.Handled = true;
						}
					}
					/// <summary>
					/// Invoked at the end of ClearFaults. It restores what ClearFaultsButton_Click
					/// hid except clearFaultsButton itself, and leaves progressValue at its final
					/// count, since the bar is hidden.
					/// </summary>
					private void OnClearFinished()
					{
						closeButton.Text = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66056));
						progressBar.Visible = false;
						pdfPanel.Visible = true;
						sendReportButton.Visible = sendReportWasVisible;
					}
					/// <summary>
					/// Worker started by SendReportButton_Click. It uploads over FTP a file named
					/// from the current time whose content is the whole TraceLogger log, with
					/// logText appended, encoded as UTF-16 through Encoding.Unicode. The outcome is
					/// written to logText, and UpdateSendReportButton then runs on the UI thread.
					/// </summary>
					private void SendReport()
					{
						try
						{
							string fileName = App.Messages.StringTable.GetString(108957) + System.DateTime.Now.ToString(App.Messages.StringTable.GetString(108962)) + App.Messages.StringTable.GetString(109004);
							// Both strings given by the resource ids are removed from the whole
							// name, the formatted time included.
							fileName = fileName.Replace(Resources2.FeatureFlags.GetString2(32), "").Replace(Resources2.FeatureFlags.GetString2(5200), "");
							// WebRequest.Create picks the request class from the address scheme,
							// so the cast to FtpWebRequest holds only for an FTP address; any
							// other makes it throw into the catch below.
							System.Net.FtpWebRequest request = (System.Net.FtpWebRequest)System.Net.WebRequest.Create(App.Messages.StringTable.GetString(109044) + fileName);
							request.Method = Resources2.FeatureFlags.GetString2(5208);
							request.Credentials = new System.Net.NetworkCredential(App.Messages.StringTable.GetString(109068), App.Messages.StringTable.GetString(109068));
							System.IO.Stream stream = request.GetRequestStream();
							try
							{
								App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109146), 2);
								App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109194), 2);
								App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109239), 2);
								// logText enters the trace log at this point, so the upload holds
								// both the trace lines and everything shown in the text box,
								// including the OptionsForm answers.
								App.Diagnostics2.TraceLogger.AppendLog(logText, 2);
								byte[] data = System.Text.Encoding.Unicode.GetBytes(App.Diagnostics2.TraceLogger.GetLogText());
								stream.Write(data, 0, data.Length);
								// The log buffer is reset only after Write returns; if Write
								// throws, the catch runs and the log keeps its content.
								App.Diagnostics2.TraceLogger.ResetLogBuffer();
								logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(5160)) + System.Environment.NewLine;
							}
							finally
							{
								// The stream is closed on both paths; an exception from Close
								// itself also lands in the catch.
								stream.Close();
							}
						}
						catch (System.Exception ex)
						{
							// Every failure, from building the request to closing the stream, adds
							// the same failure line to logText and the message to the trace log.
							logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66596)) + System.Environment.NewLine;
							App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(109288) + ex.Message, 0);
						}
						logTextShown = false;
						if (!formClosed)
						{
							// Skipped after the form has closed, like the other worker callbacks.
							this.Invoke(new RetryDelegate(UpdateSendReportButton));
						}
					}
					/// <summary>
					/// Attached by ScanAll to sessions whose protocol contains the id 122149
					/// string. An event handler runs on the thread that raises the event, and each
					/// reported row goes through the same ShowEntry path, foundKeys check included.
					/// </summary>
					private void Session_EntryFound(object sender, ScanEvents.ScanEventArgs e)
					{
						ShowEntry(e.GetEntry());
					}
					/// <summary>
					/// Prints one identified row and updates the scan state that depends on it,
					/// touching only fields and the trace log. Besides the text, it records the key
					/// in foundKeys, stores the header and ModuleId on the row, collects faulty
					/// rows when readFaults is set, and may change vehicleGroup, skipVariantEntries
					/// and showExtraNotice, which affect the rows ScanAll tries next.
					/// </summary>
					private void ShowEntry(ScanForms.ListEntry entry)
					{
						// Rows with an empty EcuCode are left out entirely; a null EcuCode still
						// passes this test, and the filter below guards it with the
						// null-coalescing operator.
						if (entry.EcuCode != "")
						{
							// Progress moves one step for every row reaching here, repeats
							// included, with the maximum raised first to stay ahead. Trace: value
							// 12 and maximum 12 give maximum 13, then value 13.
							if (progressMaximum <= progressValue)
							{
								progressMaximum = progressValue + 1;
							}
							progressValue++;
							string key = GetEntryKey(entry);
							// A repeat, for example a key reported both through EntryFound and by
							// its own table row, adds nothing further.
							if (foundKeys.Contains(key))
							{
								return;
							}
							foundKeys.Add(key);
							string description = App.Messages.StringTable.GetString(122299);
							string moduleId = "";
							// Doubling single quotes keeps a quote inside the EcuCode from ending
							// the string literal of the DataTable filter expression. The first
							// matching mapping row's link id then selects the RecordDetails row.
							System.Data.DataRow[] rows = dataLoader.LinkMappings.Select(App.Messages.StringTable.GetString(122307) + (entry.EcuCode ?? "").Replace("'", "''") + Resources2.FeatureFlags.GetString2(66600));
							string text, header, partNumber, hardwareVersion, hardwareRevision, softwareVersion, softwareRevision;
							bool isSpecialEntry;
							// With no mapping row or no details row the default description stays
							// and moduleId stays empty, which later gives DataRecordLoader and
							// ClearFaults an empty module id. Only the first row of each result is
							// used.
							if (rows.Length != 0)
							{
								int linkId = (int)rows[0][Resources2.FeatureFlags.GetString2(18752)];
								rows = dataLoader.RecordDetails.Select(Resources2.FeatureFlags.GetString2(66604) + linkId.ToString());
								if (rows.Length != 0)
								{
									description = (string)rows[0][Resources2.FeatureFlags.GetString2(18728)];
									moduleId = (string)rows[0][Resources2.FeatureFlags.GetString2(5456)];
								}
							}
							text = "";
							// A non-empty Title adds a separator and the title after the category;
							// an empty one shows the category alone. Both forms go on with the
							// description and the ECU code line, and this header is later stored
							// back into entry.Title.
							if (entry.Title != "")
							{
								text = entry.Category + Resources2.FeatureFlags.GetString2(780) + entry.Title + System.Environment.NewLine + description + System.Environment.NewLine + Localization.LocalizedTextLoader.GetCodedText(10455, App.Messages.StringTable.GetString(122312)) + Resources2.FeatureFlags.GetString2(1344) + entry.EcuCode;
							}
							else
							{
								text = entry.Category + System.Environment.NewLine + description + System.Environment.NewLine + Localization.LocalizedTextLoader.GetCodedText(10455, App.Messages.StringTable.GetString(122327)) + Resources2.FeatureFlags.GetString2(1344) + entry.EcuCode;
							}
							header = text;
							if (text != "")
							{
								text += System.Environment.NewLine;
							}
							partNumber = "";
							hardwareVersion = "";
							hardwareRevision = "";
							softwareVersion = "";
							softwareRevision = "";
							// For each of the five ids the first non-empty value wins. A slot that
							// received an empty value is still "" and can be filled by a later
							// command with the same Id.
							foreach (Sessions2.CommandEntry command in entry.Commands)
							{
								if (command.Id == 11722 && partNumber == "")
								{
									partNumber = command.GetValue();
								}
								else if (command.Id == 10744 && hardwareVersion == "")
								{
									hardwareVersion = command.GetValue();
								}
								else if (command.Id == 10745 && hardwareRevision == "")
								{
									hardwareRevision = command.GetValue();
								}
								else if (command.Id == 11497 && softwareVersion == "")
								{
									softwareVersion = command.GetValue();
								}
								else if (command.Id == 11498 && softwareRevision == "")
								{
									softwareRevision = command.GetValue();
								}
							}
							// A present version prints as version, separator and revision, even
							// when the revision is empty; a missing version with a present
							// revision prints the revision alone under its own label. Example:
							// hardware version empty and revision B give one line with the 10745
							// label and B.
							if (partNumber != "")
							{
								text = text + Localization.LocalizedTextLoader.GetCodedText(11722, Resources2.FeatureFlags.GetString2(66312)) + Resources2.FeatureFlags.GetString2(1344) + partNumber + System.Environment.NewLine;
							}
							if (hardwareVersion != "")
							{
								text = text + Localization.LocalizedTextLoader.GetCodedText(10744, Resources2.FeatureFlags.GetString2(5556)) + Resources2.FeatureFlags.GetString2(1344) + hardwareVersion + Resources2.FeatureFlags.GetString2(66608) + hardwareRevision + System.Environment.NewLine;
							}
							else if (hardwareRevision != "")
							{
								text = text + Localization.LocalizedTextLoader.GetCodedText(10745, Resources2.FeatureFlags.GetString2(5564)) + Resources2.FeatureFlags.GetString2(1344) + hardwareRevision + System.Environment.NewLine;
							}
							if (softwareVersion != "")
							{
								text = text + Localization.LocalizedTextLoader.GetCodedText(11497, Resources2.FeatureFlags.GetString2(5572)) + Resources2.FeatureFlags.GetString2(1344) + softwareVersion + Resources2.FeatureFlags.GetString2(66608) + softwareRevision + System.Environment.NewLine;
							}
							else if (softwareRevision != "")
							{
								text = text + Localization.LocalizedTextLoader.GetCodedText(11498, Resources2.FeatureFlags.GetString2(5580)) + Resources2.FeatureFlags.GetString2(1344) + softwareRevision + System.Environment.NewLine;
							}
							// The same lines then go to the trace log, one AppendLog call each,
							// with a different string id for the ECU code label.
							logText += text;
							logTextShown = false;
							if (entry.Title != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(entry.Category + Resources2.FeatureFlags.GetString2(780) + entry.Title, 2);
							}
							else
							{
								App.Diagnostics2.TraceLogger.AppendLog(entry.Category, 2);
							}
							App.Diagnostics2.TraceLogger.AppendLog(description, 2);
							App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(10455, App.Messages.StringTable.GetString(122374)) + Resources2.FeatureFlags.GetString2(1344) + entry.EcuCode, 2);
							if (partNumber != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(11722, Resources2.FeatureFlags.GetString2(66312)) + Resources2.FeatureFlags.GetString2(1344) + partNumber, 2);
							}
							if (hardwareVersion != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(10744, Resources2.FeatureFlags.GetString2(5556)) + Resources2.FeatureFlags.GetString2(1344) + hardwareVersion + Resources2.FeatureFlags.GetString2(66608) + hardwareRevision, 2);
							}
							else if (hardwareRevision != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(10745, Resources2.FeatureFlags.GetString2(5564)) + Resources2.FeatureFlags.GetString2(1344) + hardwareRevision, 2);
							}
							if (softwareVersion != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(11497, Resources2.FeatureFlags.GetString2(5572)) + Resources2.FeatureFlags.GetString2(1344) + softwareVersion + Resources2.FeatureFlags.GetString2(66608) + softwareRevision, 2);
							}
							else if (softwareRevision != "")
							{
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetCodedText(11498, Resources2.FeatureFlags.GetString2(5580)) + Resources2.FeatureFlags.GetString2(1344) + softwareRevision, 2);
							}
							// Title becomes the multi-line header so ClearFaults prints the full
							// block for this row; a second ShowEntry for the same key returns
							// before reading Title, so the header is never wrapped twice.
							entry.Title = header;
							// ModuleId is what ClearFaults later copies into session.ModuleID.
							entry.ModuleId = moduleId;
							// Only with readFaults on and at least one fault does the row join
							// faultyEntries, and fault lines are printed only in this case.
							if (readFaults && entry.Faults != null && entry.Faults.Count > 0)
							{
								faultyEntries.Add(entry);
								System.Collections.Generic.List<Protocol2.Reading> knownFaults = new System.Collections.Generic.List<Protocol2.Reading>();
								// The records are copied into knownFaults first, so the nested
								// loop below scans a plain list rather than the data view for
								// every fault.
								App.Items.DataRecordLoader loader = new App.Items.DataRecordLoader(moduleId);
								Protocol2.Reading item = new Protocol2.Reading();
								foreach (System.Data.DataRowView row in new System.Data.DataView(loader.Records))
								{
									item = new Protocol2.Reading();
									item.Code = EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(row[Resources2.FeatureFlags.GetString2(6392)]);
									item.Details = EcuDiagnostics.Support.EcuScanUtilities.ToStringOrEmpty(row[Resources2.FeatureFlags.GetString2(6396)]);
									item.TextId = EcuDiagnostics.Support.EcuScanUtilities.ToIntOrZero(row[Resources2.FeatureFlags.GetString2(5496)]);
									knownFaults.Add(item);
								}
								// The heading is printed once per faulty row, before its fault
								// lines.
								App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66148)), 2);
								logText = logText + Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66148)) + System.Environment.NewLine;
								// Each fault takes the first record with the same Code. Its
								// localized description is appended after a separator when the
								// fault already has text. The status text is added only when both
								// Category and StatusText are non-empty. A fault with no
								// matching record keeps its own description.
								foreach (Protocol2.Reading fault in entry.Faults)
								{
									foreach (Protocol2.Reading known in knownFaults)
									{
										if (known.Code == fault.Code)
										{
											if (fault.Details != "")
											{
												fault.Details += Resources2.FeatureFlags.GetString2(1136);
											}
											fault.Details += Localization.LocalizedTextLoader.GetCodedText(known.TextId, known.Details);
											if (!(fault.Category != "") || !(fault.StatusText != ""))
											{
												break;
											}
											fault.Details = fault.Details + Resources2.FeatureFlags.GetString2(1136) + fault.StatusText;
											break;
										}
									}
									// Every fault is printed, matched or not; only the matched
									// ones gain the localized text.
									App.Diagnostics2.TraceLogger.AppendLog(fault.Details, 2);
									logText = logText + fault.Details + System.Environment.NewLine;
								}
							}
							// Blank line after every printed row, in both logs.
							logText += System.Environment.NewLine;
							logTextShown = false;
							App.Diagnostics2.TraceLogger.AppendLog("", 2);
							// isSpecialEntry keeps only this one combination of protocol,
							// interface and address 192 out of the first group test; it can still
							// match the later tests.
							isSpecialEntry = entry.Protocol == App.Messages.StringTable.GetString(122390) && entry.Interface == Resources2.FeatureFlags.GetString2(3756) && entry.Address == 192;
							// The group is set by the first shown row and set again by any later
							// row on bus 66192. Tests run in order and the first match wins; a row
							// on bus 66192 that matches no protocol or address test gets 9, and
							// the final fallback to 1 applies only while the group is still 0.
							if (vehicleGroup == 0 || entry.Bus == Resources2.FeatureFlags.GetString2(66192))
							{
								if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122408)) && !isSpecialEntry)
								{
									vehicleGroup = 2;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122444)) && entry.Bus == Resources2.FeatureFlags.GetString2(2316))
								{
									vehicleGroup = 7;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122446)))
								{
									vehicleGroup = 3;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122468)))
								{
									vehicleGroup = 4;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122517)))
								{
									vehicleGroup = 5;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122553)) && entry.Bus == Resources2.FeatureFlags.GetString2(2316))
								{
									vehicleGroup = 8;
								}
								else if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122601)))
								{
									vehicleGroup = 6;
								}
								else if (entry.Address == 16 && entry.EcuCode == App.Messages.StringTable.GetString(122636))
								{
									vehicleGroup = 9;
								}
								else if (entry.Address == 16 && entry.EcuCode == App.Messages.StringTable.GetString(122685))
								{
									vehicleGroup = 9;
								}
								else if (entry.Bus == Resources2.FeatureFlags.GetString2(66192))
								{
									vehicleGroup = 9;
								}
								else if (vehicleGroup == 0)
								{
									vehicleGroup = 1;
								}
								// Logged at level 0 each time this block runs, even when the group
								// did not change.
								App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(122712) + vehicleGroup.ToString(), 0);
							}
							// Once set, skipVariantEntries stays set for the rest of this form's
							// scan.
							if (entry.Protocol.Contains(App.Messages.StringTable.GetString(122760)))
							{
								skipVariantEntries = true;
							}
							// Only raises the flag; ScanAll appends the notice after the walk.
							if (entry.Address == 203)
							{
								showExtraNotice = true;
							}
						}
					}
					/// <summary>
					/// Disposes the designer container, which owns refreshTimer and imageList, and
					/// then the base form; worker threads are not stopped here.
					/// </summary>
					protected override void Dispose(bool disposing)
					{
						if (disposing && components != null)
						{
							components.Dispose();
						}
						base.Dispose(disposing);
					}
					/// <summary>
					/// Builds the controls. refreshTimer is enabled here with its 800 ms interval,
					/// closeButton carries DialogResult OK, ControlBox is off so the title bar has
					/// no close box, and KeyPreview is on for ScanForm_KeyUp. sendReportButton,
					/// clearFaultsButton and pdfPanel start hidden and progressBar visible; the bar
					/// shares its location with sendReportButton and clearFaultsButton overlaps its
					/// span. FormClosing and KeyUp are wired here, Shown in the constructor.
					/// </summary>
					private void InitializeComponent()
					{
						components = new System.ComponentModel.Container();
						System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScanForm));
						outputTextBox = new System.Windows.Forms.TextBox();
						refreshTimer = new System.Windows.Forms.Timer(components);
						closeButton = new System.Windows.Forms.Button();
						imageList = new System.Windows.Forms.ImageList(components);
						sendReportButton = new System.Windows.Forms.Button();
						clearFaultsButton = new System.Windows.Forms.Button();
						pdfPanel = new System.Windows.Forms.Panel();
						progressBar = new ProgressControls.PercentProgressBar();
						this.SuspendLayout();
						outputTextBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
						outputTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
						outputTextBox.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(122836), 12f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)204);
						outputTextBox.ForeColor = System.Drawing.Color.Navy;
						outputTextBox.Location = new System.Drawing.Point(14, 15);
						outputTextBox.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
						outputTextBox.Multiline = true;
						outputTextBox.Name = App.Messages.StringTable.GetString(122854);
						outputTextBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
						outputTextBox.Size = new System.Drawing.Size(692, 470);
						outputTextBox.TabIndex = 0;
						refreshTimer.Enabled = true;
						refreshTimer.Interval = 800;
						refreshTimer.Tick += new System.EventHandler(RefreshTimer_Tick);
						closeButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
						closeButton.AutoSize = true;
						closeButton.BackColor = System.Drawing.Color.WhiteSmoke;
						closeButton.DialogResult = System.Windows.Forms.DialogResult.OK;
						closeButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(122890), 13.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
						closeButton.ForeColor = System.Drawing.Color.Navy;
						closeButton.ImageKey = App.Messages.StringTable.GetString(122931);
						closeButton.ImageList = imageList;
						closeButton.Location = new System.Drawing.Point(465, 509);
						closeButton.Margin = new System.Windows.Forms.Padding(0);
						closeButton.Name = App.Messages.StringTable.GetString(122946);
						closeButton.Size = new System.Drawing.Size(241, 46);
						closeButton.TabIndex = 10;
						closeButton.Tag = Resources2.FeatureFlags.GetString2(66044);
						closeButton.Text = App.Messages.StringTable.GetString(122991);
						closeButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
						closeButton.UseVisualStyleBackColor = false;
						closeButton.Click += new System.EventHandler(CloseButton_Click);
						imageList.ImageStream = (System.Windows.Forms.ImageListStreamer)resources.GetObject(App.Messages.StringTable.GetString(123019));
						imageList.TransparentColor = System.Drawing.Color.Transparent;
						imageList.Images.SetKeyName(0, App.Messages.StringTable.GetString(123057));
						imageList.Images.SetKeyName(1, App.Messages.StringTable.GetString(123074));
						sendReportButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
						sendReportButton.BackColor = System.Drawing.Color.Red;
						sendReportButton.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
						sendReportButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(123100), 8.064f, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, (byte)204);
						sendReportButton.ForeColor = System.Drawing.Color.White;
						sendReportButton.Location = new System.Drawing.Point(14, 509);
						sendReportButton.Name = App.Messages.StringTable.GetString(123142);
						sendReportButton.Size = new System.Drawing.Size(168, 36);
						sendReportButton.TabIndex = 25;
						sendReportButton.Tag = Resources2.FeatureFlags.GetString2(66588);
						sendReportButton.Text = App.Messages.StringTable.GetString(123151);
						sendReportButton.UseVisualStyleBackColor = false;
						sendReportButton.Visible = false;
						sendReportButton.Click += new System.EventHandler(SendReportButton_Click);
						clearFaultsButton.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
						clearFaultsButton.AutoSize = true;
						clearFaultsButton.BackColor = System.Drawing.Color.WhiteSmoke;
						clearFaultsButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(123196), 13.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, (byte)204);
						clearFaultsButton.ForeColor = System.Drawing.Color.Navy;
						clearFaultsButton.ImageKey = App.Messages.StringTable.GetString(123227);
						clearFaultsButton.ImageList = imageList;
						clearFaultsButton.Location = new System.Drawing.Point(115, 509);
						clearFaultsButton.Margin = new System.Windows.Forms.Padding(0);
						clearFaultsButton.Name = App.Messages.StringTable.GetString(123260);
						clearFaultsButton.Size = new System.Drawing.Size(285, 46);
						clearFaultsButton.TabIndex = 26;
						clearFaultsButton.Tag = Resources2.FeatureFlags.GetString2(66592);
						clearFaultsButton.Text = App.Messages.StringTable.GetString(123268);
						clearFaultsButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
						clearFaultsButton.UseVisualStyleBackColor = false;
						clearFaultsButton.Visible = false;
						clearFaultsButton.Click += new System.EventHandler(ClearFaultsButton_Click);
						pdfPanel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right;
						pdfPanel.BackgroundImage = (System.Drawing.Image)resources.GetObject(App.Messages.StringTable.GetString(123300));
						pdfPanel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
						pdfPanel.Cursor = System.Windows.Forms.Cursors.Hand;
						pdfPanel.Location = new System.Drawing.Point(411, 509);
						pdfPanel.Margin = new System.Windows.Forms.Padding(0, 0, 8, 0);
						pdfPanel.Name = App.Messages.StringTable.GetString(123333);
						pdfPanel.Size = new System.Drawing.Size(46, 46);
						pdfPanel.TabIndex = 27;
						pdfPanel.Visible = false;
						pdfPanel.Click += new System.EventHandler(PdfPanel_Click);
						progressBar.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
						progressBar.SetOverlayText(null);
						progressBar.SetProgressStyle(default(ProgressControls.ProgressStyle));
						progressBar.ForeColor = System.Drawing.Color.Navy;
						progressBar.Location = new System.Drawing.Point(14, 509);
						progressBar.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
						progressBar.Name = App.Messages.StringTable.GetString(123363);
						progressBar.Size = new System.Drawing.Size(440, 46);
						progressBar.TabIndex = 11;
						this.AutoScaleDimensions = new System.Drawing.SizeF(9f, 20f);
						this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
						this.BackColor = System.Drawing.Color.White;
						ClientSize = new System.Drawing.Size(721, 570);
						ControlBox = false;
						this.Controls.Add(pdfPanel);
						this.Controls.Add(clearFaultsButton);
						this.Controls.Add(sendReportButton);
						this.Controls.Add(progressBar);
						this.Controls.Add(closeButton);
						this.Controls.Add(outputTextBox);
						KeyPreview = true;
						Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
						this.Name = App.Messages.StringTable.GetString(123410);
						ShowInTaskbar = false;
						StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
						this.Text = App.Messages.StringTable.GetString(123441);
						FormClosing += new System.Windows.Forms.FormClosingEventHandler(ScanForm_FormClosing);
						this.KeyUp += new System.Windows.Forms.KeyEventHandler(ScanForm_KeyUp);
						this.ResumeLayout(false);
						this.PerformLayout();
					}
					/// <summary>
					/// Three parameterless delegate types for Invoke: RetryDelegate wraps
					/// UpdateSendReportButton, FinishedDelegate wraps OnClearFinished, and
					/// ResetDelegate wraps OnScanCompleted. Their signatures are identical, so any
					/// of them could wrap any of the three methods.
					/// </summary>
					private delegate void RetryDelegate();
					private delegate void FinishedDelegate();
					private delegate void ResetDelegate();
				}
			}
