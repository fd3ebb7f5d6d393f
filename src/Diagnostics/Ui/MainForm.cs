/*
 * Main window of an ECU diagnostic tool. It holds the active session, row lists and prompt
 * references, and maps keyboard shortcuts to actions depending on which tab is selected. Most
 * shortcuts run the same handler as an on-screen button, and only while that button is enabled.
 * Other methods show the port settings dialog and reapply localization when fonts or labels
 * change, switch the trace record set and refresh the gauge view, and open a detail prompt for the
 * selected command row after an optional countdown confirmation. The confirm, progress and detail
 * prompt fields are null whenever no such prompt is open, and the detail prompt will not open
 * while any of them is set.
 */
using Core;
using App.Data;
using LayoutControls;
using SearchDialogs;
using ChecksumDialogs;
using Diagnostics.Ui;
using Prompts2;
using App.Prompts;
using PortSettings;
using Localization;
using Preferences;
using App.Diagnostics2;
using Resources2;
using ValueDataViewer;
using PdfSharp.Pdf;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Text;
using System.Windows.Forms;

namespace Diagnostics.Ui
{
    public partial class MainForm : Form
    {
        private List<Sessions2.CommandEntry> GroupTwoRows;
        private List<Sessions2.CommandEntry> GroupThreeRows;
        private List<Sessions2.CommandEntry> GroupFourRows;
        private List<Sessions2.CommandEntry> GroupOneRows;
        private List<Protocol2.Reading> faultCodes;
        private List<Sessions2.CommandEntry> GroupNineRows;
        private List<string> messages;
        private List<ValueDataViewer.SimpleValueData> SimpleValues;
        private bool RestartOnExit;
        /// <summary>
        /// Session used by the shortcut and scan-error handlers. It can be null, so those handlers
        /// test it before calling into it.
        /// </summary>
        private Core.SessionBase activeSession;
        private App.Data.DataLoader dataStore;
        /// <summary>
        /// Set only while the countdown confirmation is on screen. OpenDetailDialog treats a
        /// non-null value as "a prompt is already open" and does nothing.
        /// </summary>
        private Prompts.CountdownPrompt confirmDialog;
        /// <summary>
        /// Checked alongside the other two prompt fields in OpenDetailDialog. If it is non-null,
        /// the detail prompt cannot be opened.
        /// </summary>
        private Prompts2.TimedPromptForm progressDialog;
        /// <summary>
        /// Holds the detail prompt only while its modal ShowDialog call is running, and is reset to
        /// null afterwards. This keeps a second F9 press from stacking another prompt.
        /// </summary>
        private App.Prompts.PromptForm detailDialog;
        private bool isScanning;
        private int pageIndex;
        private List<Protocol2.Reading> displayedItems;
        private bool isRefreshing;
        private bool isDirty;
        private string ecuName;
        private string ecuIdText;
        private string limitMessageFormat;
        private string softwareVersion;
        private string alertMessageFormat;
        private string calibrationId;
        /// <summary>
        /// Text written to the status label when Ctrl+Shift+F9 is pressed on the diagnostics tab.
        /// </summary>
        private string readyStatus;
        private string excludedPrefix;
        private string expectedValue;
        private string exportFolder;
        private string logFilePath;
        private string reportTitle;
        private int retryCount;
        private string protocolName;
        private string busName;
        private string ecuAddress2;
        private string dtcPrefix;
        private int[] attemptCounts;
        private string failureMessage;
        private string lastProtocol;
        private string lastResult;
        private string serviceNote;
        private IContainer components;
        /// <summary>
        /// Pages can be removed from this tab control. For that reason the function-key shortcuts
        /// check that a page is present before selecting it, and EnsureTabVisible puts pages back.
        /// </summary>
        private TabControl mainTabs;
        private TabPage infoTab;
        private MenuStrip mainMenu;
        private ToolStripMenuItem fileMenu;
        private ToolStripMenuItem helpMenu;
        private DataGridView GridOne;
        private TabPage homeTab;
        private TabPage pendingTab;
        private TabPage extendedTab;
        private TabPage dataTab;
        private DataGridView GridTwo;
        private Timer refreshTimer;
        private TextBox commandBox;
        private Label commandLabel;
        private ComboBox ToleranceSelector;
        private Button readButton;
        private Button eraseButton;
        private Label protocolLabel;
        private TextBox addressBox;
        private TabPage auxTab;
        private TabPage hookTab;
        private TextBox detailTextBox;
        private DataGridView GridThree;
        private Label dataLabel;
        private ComboBox dataTypeBox;
        private Button writeButton;
        private Button actionButton;
        private Label statusLabel;
        private Button clearButton;
        private TextBox searchBox;
        private DataGridView checkGrid;
        private Timer pendingTimer;
        private SaveFileDialog SaveDialog;
        private TabPage diagTab;
        private Button startButton;
        private Button stopButton;
        private DataGridView MainGrid;
        private Button connectButton;
        private Label hintLabel;
        private Label ecuLabel;
        private Panel toolbarPanel;
        private Button saveButton;
        private Label countLabel;
        private DataGridView ParameterGrid;
        private DataGridView SubGrid;
        private Label keyLabel;
        private Label valueLabel;
        private DataGridViewTextBoxColumn SubIdColumn;
        private DataGridViewTextBoxColumn valueColumn;
        private Button logButton;
        private Button unlockButton;
        private Label versionLabel;
        private ImageList iconList;
        private DataGridView DetailGrid;
        private Label modeLabel;
        private SplitContainer mainSplit;
        private DataGridViewTextBoxColumn nameColumn;
        private DataGridViewTextBoxColumn ParameterIdColumn;
        private DataGridViewTextBoxColumn ParameterNameColumn;
        private DataGridViewTextBoxColumn dateColumn;
        private DataGridViewTextBoxColumn DetailIdColumn;
        private DataGridViewTextBoxColumn noteColumn;
        private Button refreshButton;
        private Panel leftPanel;
        private Panel rightPanel;
        private Label titleLabel;
        private Panel headerPanel;
        private Panel bodyPanel;
        private Panel footerPanel;
        private SplitContainer upperSplit;
        private SplitContainer lowerSplit;
        private DataGridViewTextBoxColumn codeColumn;
        private DataGridViewTextBoxColumn infoKeyColumn;
        private SplitContainer pendingSplit;
        private DataGridViewTextBoxColumn lengthColumn;
        private DataGridViewTextBoxColumn descriptionColumn;
        private LayoutControls.BufferedTableLayoutPanel gaugeLayout;
        private Label gaugeLabel;
        private ComboBox LayoutSelector;
        private LayoutControls.BufferedTableLayoutPanel gaugePanel;
        private Panel graphPanel;
        private ComboBox SetSelector;
        private Label channelLabel;
        private Button resetButton;
        private Panel controlPanel;
        private Panel middlePanel;
        private TextBox filterBox;
        private SplitContainer gridSplit;
        private Panel gridPanelA;
        private Panel gridPanelB;
        private SplitContainer innerSplit;
        private DataGridView GridFour;
        private TextBox inputBox;
        private Button compareButton;
        /// <summary>
        /// Toggled by the R key on the extended tab, but only while the box is enabled.
        /// </summary>
        private CheckBox AutoSelectCheck;
        private DataGridView compareGrid;
        private DataGridViewCheckBoxColumn selectColumn;
        private DataGridViewTextBoxColumn idColumn;
        private DataGridViewTextBoxColumn unitColumn;
        private DataGridViewCheckBoxColumn enabledColumn;
        private DataGridViewTextBoxColumn minColumn;
        private DataGridViewTextBoxColumn maxColumn;
        private FlowLayoutPanel buttonFlow;
        /// <summary>
        /// Its interval is recomputed from the zoom level every time RunSettingsDialog runs.
        /// </summary>
        private Timer SearchTimer;
        private Label progressLabel;
        private DataGridViewTextBoxColumn timeColumn;
        private DataGridViewTextBoxColumn rateColumn;
        private DataGridViewTextBoxColumn stateColumn;
        private DataGridViewTextBoxColumn commentColumn;
        private Button openButton;
        private Button closeButton;
        private Button nextButton;
        private Button testButton;
        private Button backButton;
        private Label infoLabel;
        private DataGridView errorGrid;
        private DataGridViewTextBoxColumn errorCodeColumn;
        private DataGridViewTextBoxColumn errorTextColumn;
        private OpenFileDialog OpenDialog;
        private Button loadButton;
        private Button browseButton;
        private Label SearchLabel;
        /// <summary>
        /// Toggled by the E key on the extended tab, but only while the box is enabled.
        /// </summary>
        private CheckBox editCheck;
        private Label noteLabel;
        private ToolTip tooltip;
        private Panel actionPanel;
        private Button nextStepButton;
        private Button allButton;
        private DataGridViewTextBoxColumn ModuleRowColumn;
        private DataGridViewTextBoxColumn rawColumn;
        private DataGridViewTextBoxColumn scaleColumn;
        private DataGridViewTextBoxColumn ModuleIdColumn;
        private DataGridViewTextBoxColumn ModuleNameColumn;
        private DataGridViewTextBoxColumn ModuleHexColumn;
        private DataGridViewTextBoxColumn groupColumn;
        private DataGridViewTextBoxColumn ModuleCodeColumn;
        private DataGridViewTextBoxColumn ModuleFlagColumn;
        private DataGridViewTextBoxColumn pinColumn;
        private DataGridViewTextBoxColumn labelColumn;
        private FlowLayoutPanel toolFlow;
        private Button abortButton;
        private TextBox pinBox;
        private Panel keypadPanel;
        private Button connectButton2;
        private Button digitButtonTwo;
        private DataGridViewCheckBoxColumn checkColumn;
        private DataGridViewTextBoxColumn fieldColumn;
        private DataGridViewTextBoxColumn formatColumn;
        private DataGridViewCheckBoxColumn lockColumn;
        private DataGridViewTextBoxColumn sortColumn;
        private DataGridViewTextBoxColumn priorityColumn;
        private FlowLayoutPanel bottomFlow;
        private Button applyButton;
        private FlowLayoutPanel middleFlow;
        private Button cancelButton;
        private FlowLayoutPanel topFlow;
        private Button helpButton;
        private FlowLayoutPanel sideFlow;
        private Button resetAllButton;
        private Panel dockPanel;
        private Panel filterPanelB;
        private Panel filterPanelC;
        private Panel filterPanelD;
        private Label dateLabel;
        private Label userLabel;
        private Label statusMessageLabel;
        private Panel innerPanelD;
        private FlowLayoutPanel footerFlow;
        private Label alertLabel;
        private Panel hintPanel;

        /// <summary>
        /// Event handler that moves keyboard focus to the second grid so the arrow keys act on it.
        /// </summary>
        private void FocusFaultGrid(object sender, EventArgs e)
        {
            GridTwo.Focus();
        }

        /// <summary>
        /// Reads the running executable's main module name and passes it to one of two paths.
        /// StartSession is used while TraceLogger reports it is stopping; ConnectAndLoad is used
        /// otherwise.
        /// </summary>
        private void ReportHostModule()
        {
            string moduleName = Process.GetCurrentProcess().MainModule.ModuleName;
            if (App.Diagnostics2.TraceLogger.IsStopping)
            {
                // The early return keeps ConnectAndLoad from also running in the stopping case.
                StartSession(moduleName);
                return;
            }
            ConnectAndLoad(moduleName);
        }

        /// <summary>
        /// Puts a page back into the tab control if it is missing. The home tab is never added by
        /// this method, even when absent. The Contains test prevents adding a page a second time.
        /// </summary>
        private void EnsureTabVisible(TabPage page)
        {
            if (!mainTabs.TabPages.Contains(page) && page != homeTab)
            {
                mainTabs.TabPages.Add(page);
            }
        }

        /// <summary>
        /// Keyboard dispatcher for the form. It does nothing unless feature flag 1920 is enabled.
        /// Within the else-if chain, the first matching key/modifier/tab combination wins, so the
        /// order of the branches matters. Most branches set Handled before checking whether the
        /// matching button is enabled, so the key is consumed even when the action does not run.
        /// </summary>
        private void HandleShortcutKeys(object sender, KeyEventArgs e)
        {
            if (Resources2.FeatureFlags.IsEnabled(1920))
            {
                if (e.KeyCode == Keys.F2 && !e.Alt && !e.Control && mainTabs.SelectedTab != diagTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(diagTab))
                    {
                        mainTabs.SelectedTab = diagTab;
                    }
                }
                // F2–F7 select the info, pending, extended, data, aux and hook tabs. Each one acts
                // only when that tab is not already selected and is still in the tab control.
                if (e.KeyCode == Keys.F2 && !e.Alt && !e.Control && mainTabs.SelectedTab != infoTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(infoTab))
                    {
                        mainTabs.SelectedTab = infoTab;
                    }
                }
                else if (e.KeyCode == Keys.F3 && !e.Alt && !e.Control && mainTabs.SelectedTab != pendingTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(pendingTab))
                    {
                        mainTabs.SelectedTab = pendingTab;
                    }
                }
                else if (e.KeyCode == Keys.F4 && !e.Alt && !e.Control && mainTabs.SelectedTab != extendedTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(extendedTab))
                    {
                        mainTabs.SelectedTab = extendedTab;
                    }
                }
                else if (e.KeyCode == Keys.F5 && !e.Alt && !e.Control && mainTabs.SelectedTab != dataTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(dataTab))
                    {
                        mainTabs.SelectedTab = dataTab;
                    }
                }
                else if (e.KeyCode == Keys.F6 && !e.Alt && !e.Control && mainTabs.SelectedTab != auxTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(auxTab))
                    {
                        mainTabs.SelectedTab = auxTab;
                    }
                }
                else if (e.KeyCode == Keys.F7 && !e.Alt && !e.Control && mainTabs.SelectedTab != hookTab)
                {
                    e.Handled = true;
                    if (mainTabs.Contains(hookTab))
                    {
                        mainTabs.SelectedTab = hookTab;
                    }
                }
                else if (e.KeyCode == Keys.F10 && !e.Alt && mainTabs.SelectedTab == diagTab)
                {
                    e.Handled = true;
                    App.Diagnostics2.TraceLogger.IsReady = e.Control;
                    App.Diagnostics2.TraceLogger.IsFrozen = e.Shift;
                    if (stopButton.Enabled)
                    {
                        StartScan(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F9 && !e.Alt && mainTabs.SelectedTab == diagTab)
                {
                    e.Handled = true;
                    if (e.Shift && e.Control)
                    {
                        statusMessageLabel.Text = readyStatus;
                    }
                    else if (startButton.Enabled)
                    {
                        RunSettingsDialog(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F11 && !e.Alt && !e.Control && mainTabs.SelectedTab == diagTab)
                {
                    e.Handled = true;
                    if (refreshButton.Enabled)
                    {
                        OpenSettingsDialog(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F12 && !e.Alt && !e.Control && mainTabs.SelectedTab == diagTab)
                {
                    e.Handled = true;
                    App.Diagnostics2.TraceLogger.IsFrozen = e.Shift;
                    if (abortButton.Enabled)
                    {
                        OpenOptions(null, null);
                    }
                }
                else if (e.KeyCode == Keys.P && !e.Alt && e.Control && mainTabs.SelectedTab == diagTab)
                {
                    e.Handled = true;
                    ExportPdfReport(null, null);
                }
                else if (e.KeyCode == Keys.F11 && !e.Alt && !e.Control && mainTabs.SelectedTab != diagTab && activeSession != null && activeSession.IsOperational())
                {
                    e.Handled = true;
                    if (connectButton.Enabled)
                    {
                        ShowScanError(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F10 && !e.Alt && !e.Control && mainTabs.SelectedTab == pendingTab)
                {
                    e.Handled = true;
                    if (clearButton.Enabled)
                    {
                        RunProtocolSetup(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F9 && !e.Alt && !e.Control && mainTabs.SelectedTab == auxTab)
                {
                    e.Handled = true;
                    if (actionButton.Enabled)
                    {
                        OpenDetailDialog(null, null);
                    }
                }
                else if (e.KeyCode == Keys.F10 && !e.Alt && !e.Control && mainTabs.SelectedTab == auxTab)
                {
                    e.Handled = true;
                    if (writeButton.Enabled)
                    {
                        EditSelectedRecord(null, null);
                    }
                }
                else if (e.KeyCode == Keys.V && e.Alt && e.Control && mainTabs.SelectedTab == auxTab)
                {
                    e.Handled = true;
                    if (writeButton.Enabled && activeSession != null)
                    {
                        SearchDialogs.SearchForm searchForm = new SearchDialogs.SearchForm(activeSession);
                        searchForm.ShowDialog();
                    }
                }
                else if (e.KeyCode == Keys.F10 && !e.Alt && !e.Control && mainTabs.SelectedTab == hookTab)
                {
                    e.Handled = true;
                    if (compareButton.Enabled)
                    {
                        OnActionClick(null, null);
                    }
                }
                else if (e.KeyCode == Keys.C && e.Alt && e.Control && mainTabs.SelectedTab == hookTab)
                {
                    e.Handled = true;
                    if (compareButton.Enabled && activeSession != null && activeSession.ModuleID.StartsWith(App.Messages.StringTable.GetString(125529)))
                    {
                        // The coding bytes are shown as hex text. The editor returns text, which
                        // HexToBytes turns back into bytes.
                        string codingHex = EcuDiagnostics.Support.EcuScanUtilities.BytesToHex(activeSession.GetCodingData());
                        ChecksumDialogs.ChecksumEditorForm checksumEditor = new ChecksumDialogs.ChecksumEditorForm(codingHex);
                        if (checksumEditor.ShowDialog() == DialogResult.OK)
                        {
                            // A changed result is logged at level 2 as two lines: string 125538,
                            // then the new hex text. Unchanged text is not logged.
                            if (codingHex != checksumEditor.GetResultText())
                            {
                                App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(125538), 2);
                                App.Diagnostics2.TraceLogger.AppendLog(checksumEditor.GetResultText(), 2);
                            }
                            codingHex = checksumEditor.GetResultText();
                            // On OK the coding data is written back even when the text did not
                            // change.
                            activeSession.SetCodingData(EcuDiagnostics.Support.EcuScanUtilities.HexToBytes(codingHex));
                        }
                    }
                }
                else if (e.KeyCode == Keys.S && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (saveButton.Enabled)
                    {
                        RefreshTableRows(null, null);
                    }
                }
                else if (e.KeyCode == Keys.U && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (unlockButton.Enabled)
                    {
                        ExportRows(null, null);
                    }
                }
                else if (e.KeyCode == Keys.L && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (logButton.Enabled)
                    {
                        RefreshRows(null, null);
                    }
                }
                else if (e.KeyCode == Keys.T && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (testButton.Enabled)
                    {
                        ShowValueList(null, null);
                    }
                }
                else if (e.KeyCode == Keys.R && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (AutoSelectCheck.Enabled)
                    {
                        AutoSelectCheck.Checked = !AutoSelectCheck.Checked;
                    }
                }
                else if (e.KeyCode == Keys.E && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (editCheck.Enabled)
                    {
                        editCheck.Checked = !editCheck.Checked;
                    }
                }
                else if (e.KeyCode == Keys.A && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (allButton.Enabled)
                    {
                        SelectAllRows(null, null);
                    }
                }
                else if (e.KeyCode == Keys.N && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (nextStepButton.Enabled)
                    {
                        ClearSelectionsAndFocus(null, null);
                    }
                }
                else if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Alt && !e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    UpdateSelection((int)(e.KeyCode - Keys.D0));
                }
                else if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Alt && e.Control && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    SendChannelSelection((int)(e.KeyCode - Keys.D0));
                }
                else if (e.KeyCode == Keys.V && e.Alt && e.Control && !e.Shift && mainTabs.SelectedTab == extendedTab)
                {
                    e.Handled = true;
                    if (activeSession != null)
                    {
                        SearchDialogs.SearchForm searchForm = new SearchDialogs.SearchForm(activeSession);
                        searchForm.ShowDialog();
                    }
                }
                else if (e.KeyCode == Keys.F10 && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                {
                    e.Handled = true;
                    if (readButton.Enabled)
                    {
                        ApplySpeedChange(null, null);
                    }
                }
                else if (mainTabs.SelectedTab != dataTab || (!filterBox.Focused && !errorGrid.Focused && !errorGrid.IsCurrentCellInEditMode))
                {
                    if (e.KeyCode == Keys.E && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        if (eraseButton.Enabled)
                        {
                            OnExportClick(null, null);
                        }
                    }
                    else if (e.KeyCode == Keys.R && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        if (dataTypeBox.Enabled)
                        {
                            // Focusing the combo box before opening its list lets the arrow keys
                            // and Enter pick an entry straight away. The S and G branches use the
                            // same pattern.
                            dataTypeBox.Focus();
                            dataTypeBox.DroppedDown = true;
                        }
                    }
                    else if (e.KeyCode == Keys.S && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        if (ToleranceSelector.Enabled)
                        {
                            ToleranceSelector.Focus();
                            ToleranceSelector.DroppedDown = true;
                        }
                    }
                    else if (e.KeyCode == Keys.G && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        if (LayoutSelector.Enabled)
                        {
                            LayoutSelector.Focus();
                            LayoutSelector.DroppedDown = true;
                        }
                    }
                    else if (e.KeyCode == Keys.T && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        // T toggles the side panel only while tracing is enabled. Otherwise the
                        // key is consumed with no effect.
                        if (App.Diagnostics2.TraceLogger.IsTraceEnabled)
                        {
                            ToggleSidePanel();
                        }
                    }
                    else if (e.KeyCode >= Keys.D0 && e.KeyCode <= Keys.D9 && !e.Alt && !e.Control && mainTabs.SelectedTab == dataTab)
                    {
                        e.Handled = true;
                        // Same digit arithmetic as the extended tab: pressing 4 passes 4 to
                        // ApplyParameterValue.
                        ApplyParameterValue((int)(e.KeyCode - Keys.D0));
                    }
                }
            }
        }

        /// <summary>
        /// Handles a scan error. It writes string 129272 to the log at level 1 and shows the
        /// localized error in red in the status label. It then disconnects the session with
        /// arguments (false, true) if one exists, and hides the alert label whether or not a
        /// session was present.
        /// </summary>
        private void ShowScanError(object sender, EventArgs e)
        {
            App.Diagnostics2.TraceLogger.AppendLog(App.Messages.StringTable.GetString(129272), 1);
            statusMessageLabel.Text = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66612));
            statusMessageLabel.ForeColor = System.Drawing.Color.Red;
            if (activeSession != null)
            {
                activeSession.Disconnect(false, true);
            }
            alertLabel.Visible = false;
        }

        /// <summary>
        /// Opens the port settings form. It reapplies localization only when the user confirms with
        /// OK and either the first label or a font description has changed.
        /// </summary>
        private void RunSettingsDialog(object sender, EventArgs e)
        {
            // These values are captured before the form opens so they can be compared with the
            // values saved afterwards.
            string previousText = Preferences.AppSettings.FirstLabel();
            string previousTitleFont = EcuDiagnostics.Support.EcuScanUtilities.DescribeFont(Preferences.AppSettings.HeaderFont());
            // The header and subheader font descriptions are joined into one string so that a
            // single comparison detects a change in either font.
            string previousFonts = previousTitleFont + EcuDiagnostics.Support.EcuScanUtilities.DescribeFont(Preferences.AppSettings.SubHeaderFont());
            PortSettings.PortSettingsForm portSettingsForm = new PortSettings.PortSettingsForm();
            if (portSettingsForm.ShowDialog() == DialogResult.OK)
            {
                string currentTitleFont = EcuDiagnostics.Support.EcuScanUtilities.DescribeFont(Preferences.AppSettings.HeaderFont());
                string currentFonts = currentTitleFont + EcuDiagnostics.Support.EcuScanUtilities.DescribeFont(Preferences.AppSettings.SubHeaderFont());
                if (previousText != Preferences.AppSettings.FirstLabel() || previousFonts != currentFonts)
                {
                    ApplyLocalization();
                }
            }
            // Runs whether or not the dialog was confirmed. The zoom level picks the search timer
            // delay in milliseconds: level 0 gives 180, level 1 gives 500, and any other level
            // gives 800.
            SearchTimer.Interval = ((Preferences.AppSettings.ZoomLevel() == 0) ? 180 : ((Preferences.AppSettings.ZoomLevel() == 1) ? 500 : 800));
        }

        /// <summary>
        /// Acts only when the selector index differs from TraceLogger.RecordIndex. Selecting the
        /// already-active set therefore rebuilds nothing.
        /// </summary>
        private void OnChannelChanged(object sender, EventArgs e)
        {
            if (App.Diagnostics2.TraceLogger.RecordIndex != SetSelector.SelectedIndex)
            {
                // The new index is stored before the view is rebuilt and before the current
                // record's layout is read.
                App.Diagnostics2.TraceLogger.RecordIndex = SetSelector.SelectedIndex;
                RebuildSessionView(false, true);
                // Brings the layout combo box in line with the newly chosen record, using its
                // LayoutIndex as text.
                LayoutSelector.SelectedItem = (App.Diagnostics2.TraceLogger.CurrentRecord().LayoutIndex.ToString() ?? "");
                UpdateToolbarState();
                // Invalidate schedules a repaint of the gauge layout so it reflects the new record
                // set.
                gaugeLayout.Invalidate();
            }
        }

        /// <summary>
        /// Opens the detail prompt for the first selected command row. It runs only when feature
        /// flag 1924 is on, no confirm, progress or detail prompt is open, and at least one row is
        /// selected.
        /// </summary>
        private void OpenDetailDialog(object sender, EventArgs e)
        {
            if (Resources2.FeatureFlags.IsEnabled(1924) && confirmDialog == null && progressDialog == null && detailDialog == null && GridThree.SelectedRows.Count != 0)
            {
                // The selected grid row is bound to a TableDataRowP, which supplies the underlying
                // command entry.
                Sessions2.CommandEntry dataItem = ((TableDataRowP)GridThree.SelectedRows[0].DataBoundItem).getDataItem();
                // Rows whose Format contains string 130161 need a yes answer in a countdown prompt
                // before the detail prompt opens.
                if (dataItem.Format.Contains(App.Messages.StringTable.GetString(130161)))
                {
                    confirmDialog = new Prompts.CountdownPrompt(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66616)), "", Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66620)), true, 0);
                    confirmDialog.ShowDialog();
                    // If the field is null once the modal prompt returns, the method stops without
                    // reading an answer or opening the detail prompt.
                    if (confirmDialog == null)
                    {
                        return;
                    }
                    // The answer is read before the field is cleared, so the prompt-open guard is
                    // released whether the user accepted or declined.
                    bool confirmed = confirmDialog.YesPressed;
                    confirmDialog = null;
                    if (!confirmed)
                    {
                        return;
                    }
                }
                // Two level-2 log lines are written: a localized heading, then the entry's
                // description.
                App.Diagnostics2.TraceLogger.AppendLog(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66624)), 2);
                App.Diagnostics2.TraceLogger.AppendLog(dataItem.Description, 2);
                string message = Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66628));
                // The prompt receives the row's description as its title along with the command
                // entry and the session.
                detailDialog = new App.Prompts.PromptForm(dataItem.Description, Resources2.FeatureFlags.GetString2(44), message, dataItem, activeSession);
                detailDialog.ShowDialog();
                // Cleared after the modal call returns so that the guard at the top allows the
                // next detail prompt.
                detailDialog = null;
            }
        }
    }
}
