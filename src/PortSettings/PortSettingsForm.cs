/*
 * Edits the application settings in a dialog with tabs for general, connection, color and option
 * settings. The constructor copies AppSettings values into the controls, and OkButtonClick writes
 * every control back and saves. Changing an interface combo starts a worker thread running
 * LoadPortList. That thread merges a WMI device query with the serial port names, waits on the
 * formShown flag, and passes the list through Invoke to FillPortLists, which rebuilds both port
 * combos while keeping their selection. Captions and tooltips come from text-table keys held in
 * each control's Tag. Many handlers are gated by FeatureFlags.IsEnabled checks with numeric ids.
 */
namespace PortSettings {
    using App.Messages;
    using Localization;
    using Preferences;
    using App.Diagnostics2;
    using EcuDiagnostics.Support;
    using Resources2;
    using DeviceDetection;
    using DeviceProbe;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.IO.Ports;
    using System.Linq;
    using System.Management;
    using System.Media;
    using System.Threading;
    using System.Windows.Forms;

    public class PortSettingsForm : Form {
        /// <summary>
        /// Set by the Shown event and cleared on closing. LoadPortList worker threads read it and
        /// wait for it before calling Invoke, which needs the form's window handle to exist.
        /// </summary>
        bool formShown;
        /// <summary>
        /// Owns the ToolTip created with it in InitializeComponent and is disposed in Dispose.
        /// </summary>
        IContainer components;
        Button okButton;
        Button cancelButton;
        Label languageLabel;
        ComboBox languageComboBox;
        Label secondaryLanguageLabel;
        ComboBox secondaryLanguageComboBox;
        TabControl tabControl;
        TabPage generalTabPage;
        TabPage colorsTabPage;
        /// <summary>
        /// The sixteen palette panels match indexes 0–15 of AppSettings.GetColor and SetColor. Each
        /// holds its pending color as BackColor and opens the color dialog on click.
        /// </summary>
        Panel palette7Panel;
        Panel palette6Panel;
        Panel palette5Panel;
        Panel palette4Panel;
        Panel palette3Panel;
        Panel palette2Panel;
        Panel palette1Panel;
        Panel palette0Panel;
        Label paletteLabel;
        Label gridColorLabel;
        Panel gridColorPanel;
        Label backColorLabel;
        Panel backColorPanel;
        Label tinyFontLabel;
        ComboBox lineWidthComboBox;
        Label lineWidthLabel;
        Button headingFontButton;
        Label headingFontSampleLabel;
        Label headingFontLabel;
        Button smallFontButton;
        Label smallFontSampleLabel;
        Label smallFontLabel;
        Button tinyFontButton;
        Label tinyFontSampleLabel;
        Label descriptionLabel;
        Label footerLabel;
        TextBox descriptionTextBox;
        /// <summary>
        /// Shared by all five font buttons; each handler sets Font and ShowColor before showing it.
        /// </summary>
        FontDialog fontDialog;
        ColorDialog colorDialog;
        Label summaryLabel;
        TextBox summaryTextBox;
        ComboBox footerComboBox;
        Button subtitleFontButton;
        Label subtitleFontSampleLabel;
        Label subtitleFontLabel;
        Button titleFontButton;
        Label titleFontSampleLabel;
        Label titleFontLabel;
        TabPage connectionTabPage;
        Label timeoutLabel;
        ComboBox timeoutComboBox;
        CheckBox autoSaveCheckBox;
        GroupBox primaryInterfaceGroupBox;
        Button primaryTestButton;
        Label primaryInterfaceLabel;
        ComboBox primaryPortComboBox;
        Label primaryPortLabel;
        ComboBox primaryInterfaceComboBox;
        ComboBox primarySpeedComboBox;
        GroupBox secondaryInterfaceGroupBox;
        Button secondaryTestButton;
        Label secondaryInterfaceLabel;
        ComboBox secondaryPortComboBox;
        Label secondaryPortLabel;
        ComboBox secondaryInterfaceComboBox;
        ComboBox secondarySpeedComboBox;
        Button detectButton;
        GroupBox generalGroupBox;
        GroupBox reportGroupBox;
        GroupBox connectionOptionsGroupBox;
        ToolTip toolTip;
        CheckBox autoConnectCheckBox;
        ComboBox levelComboBox;
        Label levelLabel;
        CheckBox connectedCheckBox;
        Button clearHistoryButton;
        /// <summary>
        /// The address text boxes share AddressTextBoxValidating. They sit at the same spot as the
        /// port combos (176, 60), and the visibility rules show one or the other.
        /// </summary>
        TextBox secondaryAddressTextBox;
        TextBox primaryAddressTextBox;
        Label secondaryAddressLabel;
        Label primaryAddressLabel;
        Panel palette15Panel;
        Panel palette14Panel;
        Panel palette13Panel;
        Panel palette12Panel;
        Panel palette11Panel;
        Panel palette10Panel;
        Panel palette9Panel;
        Panel palette8Panel;
        TabPage optionsTabPage;
        GroupBox hiddenGroupBox;
        RadioButton hiddenOnRadioButton;
        RadioButton hiddenOffRadioButton;
        GroupBox lockedGroupBox;
        RadioButton lockedOnRadioButton;
        RadioButton lockedOffRadioButton;
        GroupBox compactGroupBox;
        RadioButton compactOnRadioButton;
        RadioButton compactOffRadioButton;
        GroupBox tracedGroupBox;
        RadioButton tracedOnRadioButton;
        RadioButton tracedOffRadioButton;
        GroupBox debugModeGroupBox;
        RadioButton debugModeOnRadioButton;
        RadioButton debugModeOffRadioButton;

        /// <summary>
        /// Fills the lists and loads the saved settings into the controls, so that OK saves them
        /// back unchanged unless edited. The interface combos list AppSettings.Options, which the
        /// handlers look names up in. Selecting an interface presets its speed and address, so the
        /// saved ones are set after it; the saved port is selected by FillPortLists.
        /// </summary>
        public PortSettingsForm() {
            InitializeComponent();
            // Clearing drops the designer placeholder item, so only keys from LocalizedTextLoader
            // are offered.
            languageComboBox.Items.Clear();
            secondaryLanguageComboBox.Items.Clear();

            // Both language combos get the same list. These item strings are what AppSettings
            // stores and what LoadTextTable receives.
            foreach (string language in LocalizedTextLoader.GetSecondaryKeys()) {
                languageComboBox.Items.Add(language);
                secondaryLanguageComboBox.Items.Add(language);
            }

            // A selection change raises SelectedIndexChanged, which loads that language's table
            // and re-applies captions before the rest of the constructor runs.
            languageComboBox.SelectedItem = AppSettings.FirstLabel();
            secondaryLanguageComboBox.SelectedItem = AppSettings.SecondLabel();
            primaryInterfaceComboBox.Items.Clear();
            secondaryInterfaceComboBox.Items.Clear();
            // The items are the AppSettings.Options entries themselves. For distinct names, a
            // combo's SelectedIndex therefore equals GetInterfaceIndex of its item, and the
            // visibility rules rely on that when they test SelectedIndex > 0.
            primaryInterfaceComboBox.Items.AddRange(AppSettings.Options);
            secondaryInterfaceComboBox.Items.AddRange(AppSettings.Options);
            // Each selection raises InterfaceComboBoxSelectedIndexChanged, so construction can
            // start two LoadPortList threads. formShown is still false here, so those threads wait
            // for Shown, up to 2 s, before filling the port combos.
            primaryInterfaceComboBox.SelectedItem = AppSettings.Options[AppSettings.GetChannelNumber(0)];
            secondaryInterfaceComboBox.SelectedItem = AppSettings.Options[AppSettings.GetChannelNumber(1)];
            primarySpeedComboBox.SelectedItem = AppSettings.GetChannelBaudRate(0).ToString();
            secondarySpeedComboBox.SelectedItem = AppSettings.GetChannelBaudRate(1).ToString();

            if (AppSettings.GetChannelLabel(0).StartsWith(FeatureFlags.GetString2(4448)))
                primaryAddressTextBox.Text = AppSettings.GetChannelLabel(0).Substring(FeatureFlags.GetString2(4448).Length);

            if (AppSettings.GetChannelLabel(1).StartsWith(FeatureFlags.GetString2(4448)))
                secondaryAddressTextBox.Text = AppSettings.GetChannelLabel(1).Substring(FeatureFlags.GetString2(4448).Length);

            autoSaveCheckBox.Checked = AppSettings.AlarmEnabled();
            // The stored index must fit the combo's items: 4 timeout entries and 3 level entries
            // are defined in InitializeComponent. Otherwise the SelectedIndex setter throws
            // ArgumentOutOfRangeException.
            timeoutComboBox.SelectedIndex = AppSettings.Selection();
            connectedCheckBox.Checked = AppSettings.LoggingEnabled();
            levelComboBox.SelectedIndex = AppSettings.ZoomLevel();
            autoConnectCheckBox.Checked = AppSettings.AutoConnect();
            // Each on/off pair is set explicitly, so one button per group starts checked;
            // OkButtonClick reads only the Off button.
            hiddenOnRadioButton.Checked = AppSettings.IsHidden();
            hiddenOffRadioButton.Checked = !AppSettings.IsHidden();
            lockedOnRadioButton.Checked = AppSettings.Locked();
            lockedOffRadioButton.Checked = !AppSettings.Locked();
            debugModeOnRadioButton.Checked = AppSettings.IsDebugMode();
            debugModeOffRadioButton.Checked = !AppSettings.IsDebugMode();
            tracedOnRadioButton.Checked = AppSettings.IsTraced();
            tracedOffRadioButton.Checked = !AppSettings.IsTraced();
            compactOnRadioButton.Checked = AppSettings.IsCompact();
            compactOffRadioButton.Checked = !AppSettings.IsCompact();
            footerComboBox.SelectedItem = AppSettings.Caption();
            descriptionTextBox.Text = AppSettings.PrimaryDelimiter();
            summaryTextBox.Text = AppSettings.SecondaryDelimiter();

            // Array order gives panel i the color at index i, and OkButtonClick writes the colors
            // back with the same indexes.
            Panel[] palettePanels = { palette0Panel, palette1Panel, palette2Panel, palette3Panel, palette4Panel, palette5Panel, palette6Panel, palette7Panel,
                palette8Panel, palette9Panel, palette10Panel, palette11Panel, palette12Panel, palette13Panel, palette14Panel, palette15Panel };

            for (int i = 0; i < palettePanels.Length; i++)
                palettePanels[i].BackColor = AppSettings.GetColor(i);

            backColorPanel.BackColor = AppSettings.BackgroundColor();
            gridColorPanel.BackColor = AppSettings.BorderColor();
            lineWidthComboBox.SelectedItem = AppSettings.LineWidth().ToString();
            // Sample labels show each font in their own Font and describe it in their Text. They
            // have no Tag, so ApplyLocalizedTexts leaves that description alone, and OkButtonClick
            // saves fonts from these labels.
            tinyFontSampleLabel.Font = AppSettings.SmallFont();
            tinyFontSampleLabel.Text = EcuScanUtilities.DescribeFont(tinyFontSampleLabel.Font);
            smallFontSampleLabel.Font = AppSettings.MediumFont();
            smallFontSampleLabel.Text = EcuScanUtilities.DescribeFont(smallFontSampleLabel.Font);
            // smallFontSampleLabel also carries the pending text color as ForeColor. It mirrors
            // the background panel, so it previews the text on the chosen background.
            smallFontSampleLabel.ForeColor = AppSettings.TextColor();
            smallFontSampleLabel.BackColor = backColorPanel.BackColor;
            headingFontSampleLabel.Font = AppSettings.TitleFont();
            headingFontSampleLabel.Text = EcuScanUtilities.DescribeFont(headingFontSampleLabel.Font);
            titleFontSampleLabel.Font = AppSettings.HeaderFont();
            titleFontSampleLabel.Text = EcuScanUtilities.DescribeFont(titleFontSampleLabel.Font);
            subtitleFontSampleLabel.Font = AppSettings.SubHeaderFont();
            subtitleFontSampleLabel.Text = EcuScanUtilities.DescribeFont(subtitleFontSampleLabel.Font);
            // Runs last so that localized captions replace the designer texts set in
            // InitializeComponent.
            ApplyLocalizedTexts();
        }

        /// <summary>
        /// Only this font dialog shows a color picker. The chosen color is kept in the sample's
        /// ForeColor and saved as the text color on OK. Cancel leaves both the font and the color
        /// untouched.
        /// </summary>
        void SmallFontButtonClick(object sender, EventArgs e) {
            fontDialog.Font = smallFontSampleLabel.Font;
            fontDialog.Color = smallFontSampleLabel.ForeColor;
            fontDialog.ShowColor = true;

            if (fontDialog.ShowDialog() == DialogResult.OK) {
                smallFontSampleLabel.Text = EcuScanUtilities.DescribeFont(fontDialog.Font);
                smallFontSampleLabel.Font = fontDialog.Font;
                smallFontSampleLabel.ForeColor = fontDialog.Color;
            }
        }

        /// <summary>
        /// Runs on a worker thread, so it builds the list without touching controls and hands it
        /// over through Invoke. It returns with no list when FeatureFlags.IsEnabled(2264) is true.
        /// </summary>
        void LoadPortList() {
            if (FeatureFlags.IsEnabled(2264))
                return;

            // WMI entries, each built below as name + GetString2(4740) + description +
            // GetString2(4588).
            List<string> ports = new List<string>();

            // A failure of the query or of parsing any caption ends the WMI pass. Entries added
            // before the failure remain, and the serial port names are still merged afterwards.
            try {
                ManagementObjectCollection devices;

                // The searcher is disposed right after Get; the returned collection is disposed
                // separately once the loop completes.
                using (ManagementObjectSearcher searcher = new ManagementObjectSearcher(StringTable.GetString(153719))) {
                    devices = searcher.Get();
                }

                foreach (ManagementBaseObject device in devices) {
                    // The name is cut from the last StringTable.GetString(153773) onward. The same
                    // two strings that wrap the description at the end are then removed from it.
                    string caption = (string)device.GetPropertyValue(StringTable.GetString(153742));
                    string portName = caption.Substring(caption.LastIndexOf(StringTable.GetString(153773)))
                        .Replace(FeatureFlags.GetString2(4740), string.Empty).Replace(FeatureFlags.GetString2(4588), string.Empty);

                    // Counting down matters because the test is Contains. For a name holding
                    // prefix + "12", counting up would stop at i = 1, since prefix + "1" is inside
                    // prefix + "12". Counting down matches 12 first.
                    for (int i = 250; i > 0; i--) {
                        if (portName.Contains(FeatureFlags.GetString2(4744) + i.ToString())) {
                            // The name is rebuilt as prefix + number + one of three suffixes
                            // chosen by digit count: above 99, 10 to 99, or below 10. For example,
                            // i = 7 takes GetString2(67528) and i = 42 takes GetString2(2848). If
                            // no number from 1 to 250 matches, the name stays as parsed.
                            portName = FeatureFlags.GetString2(4744) + i.ToString() +
                                (i > 99 ? FeatureFlags.GetString2(44) : (i > 9 ? FeatureFlags.GetString2(2848) : FeatureFlags.GetString2(67528)));
                            break;
                        }
                    }

                    // The description is the caption up to the last StringTable.GetString(153813),
                    // trimmed. If that string is absent, Substring throws and the catch ends the
                    // WMI pass.
                    ports.Add(portName + FeatureFlags.GetString2(4740) + caption.Substring(0, caption.LastIndexOf(StringTable.GetString(153813))).Trim() + FeatureFlags.GetString2(4588));
                }

                devices.Dispose();
            }
            catch (Exception) { }

            // The display list, merged from both sources by the pass below.
            List<string> portList = new List<string>();
            bool found = false;
            // Mono has no WMI (the query above throws) and its GetPortNames lists only /dev/tty*:
            // the ports this code names, GetString2(4744) + number, are the files of that name in
            // the working directory (the simulator's pseudo-terminal, README).
            string[] portNames = SerialPort.GetPortNames().Concat(Directory.GetFiles(".", FeatureFlags.GetString2(4744) + "*").Select(Path.GetFileName)).ToArray();

            // Merge pass, also counting 250 down to 1, so portList ends up in descending port
            // order. Ports numbered above 250 are never listed.
            for (int i = 250; i > 0; i--) {
                // found is reset for each number, so a WMI entry for i suppresses only the bare
                // entry for that same i.
                found = false;

                for (int j = 0; j < ports.Count; j++) {
                    // Only the first WMI entry starting with prefix + i + GetString2(44) is taken.
                    // Blanking it to "" keeps it from matching again.
                    if (ports[j].StartsWith(FeatureFlags.GetString2(4744) + i.ToString() + FeatureFlags.GetString2(44))) {
                        portList.Add(ports[j]);
                        ports[j] = "";
                        found = true;

                        break;
                    }
                }

                // A serial name starting with prefix + i adds a bare prefix + i +
                // GetString2(67528) entry, but only when no WMI entry was found. The name is
                // blanked either way, so at i = 1 a name prefix + "12", already blanked at i = 12,
                // is not matched again.
                for (int j = 0; j < portNames.Length; j++) {
                    if (portNames[j].StartsWith(FeatureFlags.GetString2(4744) + i.ToString())) {
                        if (!found)
                            portList.Add(FeatureFlags.GetString2(4744) + i.ToString() + FeatureFlags.GetString2(67528));

                        portNames[j] = "";

                        break;
                    }
                }
            }

            // Waits up to 20 × 100 ms = 2 s for the Shown event; threads started after Shown pass
            // straight through.
            int waitCount = 20;

            while (!formShown && waitCount > 0) {
                waitCount--;
                Thread.Sleep(100);
            }

            // If the form was not shown in time, or is closing, the list is dropped and the port
            // combos keep their items. Invoke blocks this thread until FillPortLists finishes on
            // the UI thread.
            if (formShown)
                Invoke(new PortListCallback(FillPortLists), portList);
        }

        /// <summary>
        /// Previews the chosen language at once by loading its table and re-applying captions. The
        /// choice is stored only by OkButtonClick, and FormClosingHandler reloads the stored
        /// language's table.
        /// </summary>
        void LanguageComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            LocalizedTextLoader.LoadTextTable(languageComboBox.SelectedItem.ToString());
            ApplyLocalizedTexts();
        }

        /// <summary>
        /// Writes every control back to AppSettings and saves, but only when
        /// FeatureFlags.IsEnabled(2268) is true. The OK button's DialogResult then closes the form,
        /// and FormClosingHandler loads the newly stored first language.
        /// </summary>
        void OkButtonClick(object sender, EventArgs e) {
            if (FeatureFlags.IsEnabled(2268)) {
                // Names are mapped back to indexes; a missing selection becomes "" and so index 0.
                AppSettings.SetChannelNumber(0, GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)));
                AppSettings.SetChannelNumber(1, GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)));

                // The label is rewritten only when the port combo or the address box is visible;
                // otherwise the stored label is kept. An address is stored as GetString2(4448) +
                // text. A port is stored as the first six characters of the selected entry,
                // trimmed, or of the old label + GetString2(67532) when nothing is selected.
                if (primaryPortComboBox.Visible || primaryAddressTextBox.Visible)
                    AppSettings.SetChannelLabel(0, primaryAddressTextBox.Visible ? FeatureFlags.GetString2(4448) + primaryAddressTextBox.Text :
                        EcuScanUtilities.ToStringOrDefault(primaryPortComboBox.SelectedItem, AppSettings.GetChannelLabel(0) + FeatureFlags.GetString2(67532)).Substring(0, 6).Trim());

                if (secondaryPortComboBox.Visible || secondaryAddressTextBox.Visible)
                    AppSettings.SetChannelLabel(1, secondaryAddressTextBox.Visible ? FeatureFlags.GetString2(4448) + secondaryAddressTextBox.Text :
                        EcuScanUtilities.ToStringOrDefault(secondaryPortComboBox.SelectedItem, AppSettings.GetChannelLabel(1) + FeatureFlags.GetString2(67532)).Substring(0, 6).Trim());

                AppSettings.SetChannelBaudRate(0, EcuScanUtilities.ToIntOrZero(primarySpeedComboBox.SelectedItem));
                AppSettings.SetChannelBaudRate(1, EcuScanUtilities.ToIntOrZero(secondarySpeedComboBox.SelectedItem));
                // Every save resets the port index to 0.
                AppSettings.SetPortIndex(0);
                AppSettings.SetAlarmEnabled(autoSaveCheckBox.Checked);
                AppSettings.SetSelection(timeoutComboBox.SelectedIndex);
                AppSettings.SetLoggingEnabled(connectedCheckBox.Checked);
                AppSettings.SetZoomLevel(levelComboBox.SelectedIndex);
                AppSettings.SetAutoConnect(autoConnectCheckBox.Checked);
                // Each option is stored as "not Off", so it is true whenever its Off button is
                // unchecked.
                AppSettings.SetHidden(!hiddenOffRadioButton.Checked);
                AppSettings.SetLocked(!lockedOffRadioButton.Checked);
                AppSettings.SetDebugMode(!debugModeOffRadioButton.Checked);
                AppSettings.SetTraced(!tracedOffRadioButton.Checked);
                AppSettings.SetCompact(!compactOffRadioButton.Checked);
                // The cast yields null when no footer entry is selected.
                AppSettings.SetCaption((string)footerComboBox.SelectedItem);
                AppSettings.SetPrimaryDelimiter(descriptionTextBox.Text);
                AppSettings.SetSecondaryDelimiter(summaryTextBox.Text);
                AppSettings.SetColor(0, palette0Panel.BackColor);
                AppSettings.SetColor(1, palette1Panel.BackColor);
                AppSettings.SetColor(2, palette2Panel.BackColor);
                AppSettings.SetColor(3, palette3Panel.BackColor);
                AppSettings.SetColor(4, palette4Panel.BackColor);
                AppSettings.SetColor(5, palette5Panel.BackColor);
                AppSettings.SetColor(6, palette6Panel.BackColor);
                AppSettings.SetColor(7, palette7Panel.BackColor);
                AppSettings.SetColor(8, palette8Panel.BackColor);
                AppSettings.SetColor(9, palette9Panel.BackColor);
                AppSettings.SetColor(10, palette10Panel.BackColor);
                AppSettings.SetColor(11, palette11Panel.BackColor);
                AppSettings.SetColor(12, palette12Panel.BackColor);
                AppSettings.SetColor(13, palette13Panel.BackColor);
                AppSettings.SetColor(14, palette14Panel.BackColor);
                AppSettings.SetColor(15, palette15Panel.BackColor);
                AppSettings.SetBackgroundColor(backColorPanel.BackColor);
                AppSettings.SetBorderColor(gridColorPanel.BackColor);
                AppSettings.SetLineWidth(EcuScanUtilities.ToIntOrZero(lineWidthComboBox.SelectedItem));
                // Pending fonts and the text color are read back from the sample labels, because
                // the font handlers keep them nowhere else.
                AppSettings.SetSmallFont(tinyFontSampleLabel.Font);
                AppSettings.SetMediumFont(smallFontSampleLabel.Font);
                AppSettings.SetTitleFont(headingFontSampleLabel.Font);
                AppSettings.SetTextColor(smallFontSampleLabel.ForeColor);
                AppSettings.SetFirstLabel(languageComboBox.SelectedItem.ToString());
                AppSettings.SetSecondLabel(secondaryLanguageComboBox.SelectedItem.ToString());
                AppSettings.SetHeaderFont(titleFontSampleLabel.Font);
                AppSettings.SetSubHeaderFont(subtitleFontSampleLabel.Font);
                // Starts loading the tables for both stored languages before the settings are
                // written out.
                LocalizedTextLoader.LoadAsync(AppSettings.FirstLabel(), AppSettings.SecondLabel());
                AppSettings.SaveSettings();
            }
        }

        /// <summary>
        /// Shows the font dialog without a color picker, seeded with the sample's font. On OK the
        /// sample label takes the new font and its description.
        /// </summary>
        void TinyFontButtonClick(object sender, EventArgs e) {
            fontDialog.Font = tinyFontSampleLabel.Font;
            fontDialog.ShowColor = false;

            if (fontDialog.ShowDialog() == DialogResult.OK) {
                tinyFontSampleLabel.Text = EcuScanUtilities.DescribeFont(fontDialog.Font);
                tinyFontSampleLabel.Font = fontDialog.Font;
            }
        }

        /// <summary>
        /// Clears the stored history at once, so Cancel does not undo it.
        /// </summary>
        void ClearHistoryButtonClick(object sender, EventArgs e) {
            AppSettings.SetRecentValues("");
        }

        /// <summary>
        /// Linear search of AppSettings.Options by string equality that returns the first match's
        /// index. It returns 0 for null or unknown names, which are therefore treated as the first
        /// option. For example, a name equal to Options[9] returns 9.
        /// </summary>
        int GetInterfaceIndex(string name) {
            int index = 0;

            for (int i = 0; i < AppSettings.Options.Length; i++) {
                if (AppSettings.Options[i] == name) {
                    index = i;
                    break;
                }
            }

            return index;
        }

        /// <summary>
        /// Same pattern as TinyFontButtonClick for the heading sample, whose font OkButtonClick
        /// saves as the title font.
        /// </summary>
        void HeadingFontButtonClick(object sender, EventArgs e) {
            fontDialog.Font = headingFontSampleLabel.Font;
            fontDialog.ShowColor = false;

            if (fontDialog.ShowDialog() == DialogResult.OK) {
                headingFontSampleLabel.Text = EcuScanUtilities.DescribeFont(fontDialog.Font);
                headingFontSampleLabel.Font = fontDialog.Font;
            }
        }

        /// <summary>
        /// Post-order walk: each child's descendants come before the child itself. Recursion stops
        /// when depth reaches 10, so a call with depth 1 lists controls down to nine levels below
        /// the parent; this form nests four deep.
        /// </summary>
        public static List<Control> CollectControls(Control parent, int depth) {
            List<Control> controls = new List<Control>();

            if (depth < 10) {
                foreach (Control child in parent.Controls) {
                    controls.AddRange(CollectControls(child, depth + 1));
                    controls.Add(child);
                }
            }

            return controls;
        }

        /// <summary>
        /// Opens a ProbeForm for the secondary channel as currently edited, not as saved. Returns
        /// at once when FeatureFlags.IsEnabled(2272) is true.
        /// </summary>
        void SecondaryTestButtonClick(object sender, EventArgs e) {
            if (FeatureFlags.IsEnabled(2272))
                return;

            Cursor.Current = Cursors.WaitCursor;

            try {
                // Network interfaces are probed by the prefixed address with speed 0. Others are
                // probed by the selected speed and the first six characters of the selected port,
                // or of GetString2(67536) when no port is selected, trimmed.
                if (!IsNetworkInterface((string)secondaryInterfaceComboBox.SelectedItem))
                    new ProbeForm(EcuScanUtilities.ToStringOrDefault(secondaryPortComboBox.SelectedItem, FeatureFlags.GetString2(67536)).Substring(0, 6).Trim(),
                        EcuScanUtilities.ToIntOrZero(secondarySpeedComboBox.SelectedItem.ToString()), GetInterfaceIndex(secondaryInterfaceComboBox.SelectedItem.ToString())).ShowDialog();
                else
                    new ProbeForm(FeatureFlags.GetString2(4448) + secondaryAddressTextBox.Text, 0, GetInterfaceIndex(secondaryInterfaceComboBox.SelectedItem.ToString())).ShowDialog();
            }
            catch (Exception) { }

            // Any exception from building or showing the probe is swallowed, so the wait cursor is
            // always restored here.
            Cursor.Current = Cursors.Default;
        }

        /// <summary>
        /// Uses each tagged control's Tag as a text-table key. Returns at once when
        /// FeatureFlags.IsEnabled(2276) is true.
        /// </summary>
        void ApplyLocalizedTexts() {
            if (FeatureFlags.IsEnabled(2276))
                return;

            // A label and its input control often share a Tag, such as the port label and port
            // combo. The label then takes the caption and the combo takes the tooltip from the
            // same key.
            foreach (Control control in CollectControls(this, 1)) {
                if (control.Tag != null) {
                    string caption = LocalizedTextLoader.GetTextTableValue(control.Tag.ToString());
                    // The tooltip key is Tag + GetString2(66664). Missing or empty tips are
                    // skipped, and GetString2(66668) inside a tip becomes a line break.
                    string tip = LocalizedTextLoader.GetTextTableValue(control.Tag.ToString() + FeatureFlags.GetString2(66664));

                    if (tip != null && tip != "") {
                        if (control is Button || control is CheckBox || control is ComboBox || control is TextBox)
                            toolTip.SetToolTip(control, tip.Replace(FeatureFlags.GetString2(66668), Environment.NewLine));
                    }

                    // Only a null caption is skipped. ComboBox and TextBox never take a caption,
                    // and RadioButton, which is not a Button, Label or CheckBox, takes neither a
                    // caption nor a tip.
                    if (caption != null) {
                        if (control is Label)
                            ((Label)control).Text = caption;

                        if (control is Button)
                            ((Button)control).Text = caption;

                        if (control is CheckBox)
                            ((CheckBox)control).Text = caption;

                        // Group box captions are wrapped in GetString2(44) on both sides.
                        if (control is GroupBox)
                            ((GroupBox)control).Text = FeatureFlags.GetString2(44) + caption + FeatureFlags.GetString2(44);
                    }
                }
            }

            // Tab pages and the form title have no Tag, so they are looked up by fixed keys and
            // keep their designer text when a key is missing.
            string text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67540));

            if (text != null)
                generalTabPage.Text = text;

            text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67544));

            if (text != null)
                colorsTabPage.Text = text;

            text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67548));

            if (text != null)
                connectionTabPage.Text = text;

            text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67552));

            if (text != null)
                optionsTabPage.Text = text;

            text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(67556));

            if (text != null)
                Text = text;
        }

        /// <summary>
        /// Handles both interface combos and returns at once when FeatureFlags.IsEnabled(2280) is
        /// true. Every change starts another LoadPortList thread, so fast changes can leave several
        /// running; each one rebuilds both port combos when it finishes.
        /// </summary>
        void InterfaceComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            if (FeatureFlags.IsEnabled(2280))
                return;

            new Thread(new ThreadStart(LoadPortList)).Start();
            // Choosing the first primary interface hides the test button, the secondary group and
            // the autoSave box.
            primaryTestButton.Visible = primaryInterfaceComboBox.SelectedIndex > 0;
            secondaryTestButton.Visible = secondaryInterfaceComboBox.SelectedIndex > 0;
            secondaryInterfaceGroupBox.Visible = primaryInterfaceComboBox.SelectedIndex > 0;
            autoSaveCheckBox.Visible = primaryInterfaceComboBox.SelectedIndex > 0;

            // Network interfaces (indexes 9, 10, 12 and 13) show the address box in place of the
            // port combo.
            bool primaryIsNetwork = IsNetworkInterface((string)primaryInterfaceComboBox.SelectedItem);
            bool secondaryIsNetwork = IsNetworkInterface((string)secondaryInterfaceComboBox.SelectedItem);

            primaryAddressTextBox.Visible = primaryIsNetwork;
            secondaryAddressTextBox.Visible = secondaryIsNetwork;
            // The port combo is hidden for network interfaces, for the first entry and for
            // interface 14.
            primaryPortComboBox.Visible = !primaryIsNetwork && primaryInterfaceComboBox.SelectedIndex > 0 && GetInterfaceIndex((string)primaryInterfaceComboBox.SelectedItem) != 14;
            secondaryPortComboBox.Visible = !secondaryIsNetwork && secondaryInterfaceComboBox.SelectedIndex > 0 && GetInterfaceIndex((string)secondaryInterfaceComboBox.SelectedItem) != 14;
            // Speed shows only for interface indexes above 1 with a visible port combo, and never
            // while TraceLogger.IsSuspended is true. For example, interface 2 on a port shows
            // speed, but interface 1 does not.
            primarySpeedComboBox.Visible = !primaryIsNetwork && GetInterfaceIndex((string)primaryInterfaceComboBox.SelectedItem) > 1 && !TraceLogger.IsSuspended && primaryPortComboBox.Visible;
            secondarySpeedComboBox.Visible = !secondaryIsNetwork && GetInterfaceIndex((string)secondaryInterfaceComboBox.SelectedItem) > 1 && !TraceLogger.IsSuspended && secondaryPortComboBox.Visible;
            primaryAddressLabel.Visible = primaryIsNetwork;
            secondaryAddressLabel.Visible = secondaryIsNetwork;
            primaryPortLabel.Visible = primaryPortComboBox.Visible;
            secondaryPortLabel.Visible = secondaryPortComboBox.Visible;

            // The timeout controls show when either channel uses interface 1 or 6.
            bool showTimeout = GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 1 || GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 1 ||
                GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 6 || GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 6;

            timeoutComboBox.Visible = showTimeout;
            timeoutLabel.Visible = showTimeout;
            connectedCheckBox.Visible = showTimeout;

            // The sender's Name decides which channel gets presets, and only for interface indexes
            // above 1. Interfaces 2, 8 and 11 preset speed index 2, interface 4 presets index 0,
            // and other non-network interfaces preset index 4. Interfaces 9, 10, 12 and 13 preset
            // a StringTable address instead.
            if (((ComboBox)sender).Name == StringTable.GetString(153494) && GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) > 1) {
                if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 2)
                    primarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 4)
                    primarySpeedComboBox.SelectedIndex = 0;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 8)
                    primarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 9)
                    primaryAddressTextBox.Text = StringTable.GetString(153513);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 10)
                    primaryAddressTextBox.Text = StringTable.GetString(153524);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 11)
                    primarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 12)
                    primaryAddressTextBox.Text = StringTable.GetString(153549);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(primaryInterfaceComboBox.SelectedItem)) == 13)
                    primaryAddressTextBox.Text = StringTable.GetString(153593);
                else
                    primarySpeedComboBox.SelectedIndex = 4;
            }
            else if (((ComboBox)sender).Name == StringTable.GetString(153614) && GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) > 1) {
                // Same preset table for the secondary channel, with its own address strings.
                if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 2)
                    secondarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 4)
                    secondarySpeedComboBox.SelectedIndex = 0;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 8)
                    secondarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 9)
                    secondaryAddressTextBox.Text = StringTable.GetString(153624);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 10)
                    secondaryAddressTextBox.Text = StringTable.GetString(153663);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 11)
                    secondarySpeedComboBox.SelectedIndex = 2;
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 12)
                    secondaryAddressTextBox.Text = StringTable.GetString(153687);
                else if (GetInterfaceIndex(EcuScanUtilities.ToStringOrEmpty(secondaryInterfaceComboBox.SelectedItem)) == 13)
                    secondaryAddressTextBox.Text = StringTable.GetString(153706);
                else
                    secondarySpeedComboBox.SelectedIndex = 4;
            }
        }

        /// <summary>
        /// Mirrors SecondaryTestButtonClick for the primary channel, but its body runs only when
        /// FeatureFlags.IsEnabled(2284) is true.
        /// </summary>
        void PrimaryTestButtonClick(object sender, EventArgs e) {
            if (FeatureFlags.IsEnabled(2284)) {
                Cursor.Current = Cursors.WaitCursor;

                try {
                    if (!IsNetworkInterface((string)primaryInterfaceComboBox.SelectedItem))
                        new ProbeForm(EcuScanUtilities.ToStringOrDefault(primaryPortComboBox.SelectedItem, FeatureFlags.GetString2(67536)).Substring(0, 6).Trim(),
                            EcuScanUtilities.ToIntOrZero(primarySpeedComboBox.SelectedItem.ToString()), GetInterfaceIndex(primaryInterfaceComboBox.SelectedItem.ToString())).ShowDialog();
                    else
                        new ProbeForm(FeatureFlags.GetString2(4448) + primaryAddressTextBox.Text, 0, GetInterfaceIndex(primaryInterfaceComboBox.SelectedItem.ToString())).ShowDialog();
                }
                catch (Exception) { }

                Cursor.Current = Cursors.Default;
            }
        }

        /// <summary>
        /// True for interface indexes 6, 7 and 15, which get an extra first entry in the port
        /// combos.
        /// </summary>
        bool HasDefaultPortEntry(string name) {
            int id = GetInterfaceIndex(name);

            return id == 6 || id == 7 || id == 15;
        }

        void TitleFontButtonClick(object sender, EventArgs e) {
            fontDialog.Font = titleFontSampleLabel.Font;
            fontDialog.ShowColor = false;

            if (fontDialog.ShowDialog() == DialogResult.OK) {
                titleFontSampleLabel.Text = EcuScanUtilities.DescribeFont(fontDialog.Font);
                titleFontSampleLabel.Font = fontDialog.Font;
            }
        }

        void SubtitleFontButtonClick(object sender, EventArgs e) {
            fontDialog.Font = subtitleFontSampleLabel.Font;
            fontDialog.ShowColor = false;

            if (fontDialog.ShowDialog() == DialogResult.OK) {
                subtitleFontSampleLabel.Text = EcuScanUtilities.DescribeFont(fontDialog.Font);
                subtitleFontSampleLabel.Font = fontDialog.Font;
            }
        }

        void AutoSaveCheckBoxCheckedChanged(object sender, EventArgs e) { }

        /// <summary>
        /// Shared by every color panel; the dialog opens on the clicked panel's color.
        /// </summary>
        void ColorPanelClick(object sender, EventArgs e) {
            colorDialog.Color = ((Panel)sender).BackColor;

            if (colorDialog.ShowDialog() == DialogResult.OK) {
                ((Panel)sender).BackColor = colorDialog.Color;
                // Refreshes the small-font sample's background in case the background panel was
                // the one changed.
                smallFontSampleLabel.BackColor = backColorPanel.BackColor;
            }
        }

        /// <summary>
        /// True for interface indexes 9, 10, 12 and 13, whose channels use an address instead of a
        /// port and speed.
        /// </summary>
        bool IsNetworkInterface(string name) {
            int id = GetInterfaceIndex(name);

            return id == 9 || id == 10 || id == 13 || id == 12;
        }

        /// <summary>
        /// Signature used to pass the finished port list from the worker thread through Invoke.
        /// </summary>
        delegate void PortListCallback(List<string> ports);

        /// <summary>
        /// Runs on the UI thread through Invoke, and its body runs only when
        /// FeatureFlags.IsEnabled(2288) is true.
        /// </summary>
        void FillPortLists(List<string> ports) {
            if (FeatureFlags.IsEnabled(2288)) {
                bool primaryHasDefault = HasDefaultPortEntry((string)primaryInterfaceComboBox.SelectedItem);
                bool secondaryHasDefault = HasDefaultPortEntry((string)secondaryInterfaceComboBox.SelectedItem);
                // The current choice is captured before Clear, which loses the selection. Its
                // first six characters become the prefix to reselect; with nothing selected, as on
                // the first fill, the stored label + GetString2(67532) is used.
                string primaryPort = EcuScanUtilities.ToStringOrDefault(primaryPortComboBox.SelectedItem, AppSettings.GetChannelLabel(0) + FeatureFlags.GetString2(67532)).Substring(0, 6);
                string secondaryPort = EcuScanUtilities.ToStringOrDefault(secondaryPortComboBox.SelectedItem, AppSettings.GetChannelLabel(1) + FeatureFlags.GetString2(67532)).Substring(0, 6);
                primaryPortComboBox.Items.Clear();
                secondaryPortComboBox.Items.Clear();

                // The StringTable entry goes first and is selected if the remembered prefix starts
                // with GetString2(4420). A matching port entry added later still overrides it.
                if (primaryHasDefault) {
                    primaryPortComboBox.Items.Add(StringTable.GetString(153862));

                    if (primaryPort.StartsWith(FeatureFlags.GetString2(4420)))
                        primaryPortComboBox.SelectedIndex = 0;
                }

                if (secondaryHasDefault) {
                    secondaryPortComboBox.Items.Add(StringTable.GetString(153908));

                    if (secondaryPort.StartsWith(FeatureFlags.GetString2(4420)))
                        secondaryPortComboBox.SelectedIndex = 0;
                }

                // Walks portList backwards so the combo shows ascending order. For example,
                // portList {12, 3, 1} is listed as 1, 3, 12. When several entries match the
                // prefix, the last one added wins.
                for (int i = ports.Count - 1; i >= 0; i--) {
                    primaryPortComboBox.Items.Add(ports[i]);
                    secondaryPortComboBox.Items.Add(ports[i]);

                    if (ports[i].StartsWith(primaryPort))
                        primaryPortComboBox.SelectedIndex = primaryPortComboBox.Items.Count - 1;

                    if (ports[i].StartsWith(secondaryPort))
                        secondaryPortComboBox.SelectedIndex = secondaryPortComboBox.Items.Count - 1;
                }
            }
        }

        /// <summary>
        /// Clearing formShown stops workers that reach their check after closing from invoking into
        /// the form. Reloading the stored first language undoes any preview from the language
        /// combo; after OK, that is already the new choice.
        /// </summary>
        void FormClosingHandler(object sender, FormClosingEventArgs e) {
            formShown = false;
            LocalizedTextLoader.LoadTextTable(AppSettings.FirstLabel());
        }

        /// <summary>
        /// Copies PortDetectionForm results into the channel controls and returns at once when
        /// FeatureFlags.IsEnabled(2292) is true. resultKinds, resultPorts and resultBaudRates are
        /// read as parallel lists: entry 0 feeds the primary channel and entry 1 the secondary.
        /// </summary>
        void DetectButtonClick(object sender, EventArgs e) {
            if (FeatureFlags.IsEnabled(2292))
                return;

            PortDetectionForm detection = new PortDetectionForm();

            if (detection.ShowDialog() == DialogResult.OK) {
                // While TraceLogger.IsSuspended is true, a single result sets only the primary
                // port and speed, leaving the interface as it is. Two or more results then change
                // nothing.
                if (TraceLogger.IsSuspended && detection.resultKinds.Count <= 1) {
                    if (detection.resultKinds.Count == 1) {
                        primaryPortComboBox.SelectedItem = detection.resultPorts[0];
                        primarySpeedComboBox.SelectedItem = detection.resultBaudRates[0].ToString() ?? "";
                    }
                }
                else if (!TraceLogger.IsSuspended) {
                    string prefix = FeatureFlags.GetString2(44);

                    // With no results, the primary interface falls back to the first entry; the
                    // secondary does the same when there is no second result.
                    if (detection.resultKinds.Count > 0) {
                        // Setting the interface fires its handler, which presets the speed and
                        // starts a port-list thread. The port is then picked from the current
                        // items by port + GetString2(44), where the last match wins, and the
                        // detected speed replaces the preset.
                        primaryInterfaceComboBox.SelectedItem = AppSettings.Options[detection.resultKinds[0]];
                        prefix = detection.resultPorts[0] + FeatureFlags.GetString2(44);

                        for (int i = 0; i < primaryPortComboBox.Items.Count; i++) {
                            if (EcuScanUtilities.ToStringOrEmpty(primaryPortComboBox.Items[i]).StartsWith(prefix))
                                primaryPortComboBox.SelectedIndex = i;
                        }

                        primarySpeedComboBox.SelectedItem = detection.resultBaudRates[0].ToString() ?? "";
                    }
                    else
                        primaryInterfaceComboBox.SelectedIndex = 0;

                    if (detection.resultKinds.Count > 1) {
                        secondaryInterfaceComboBox.SelectedItem = AppSettings.Options[detection.resultKinds[1]];
                        prefix = detection.resultPorts[1] + FeatureFlags.GetString2(44);

                        for (int i = 0; i < secondaryPortComboBox.Items.Count; i++) {
                            if (EcuScanUtilities.ToStringOrEmpty(secondaryPortComboBox.Items[i]).StartsWith(prefix))
                                secondaryPortComboBox.SelectedIndex = i;
                        }

                        secondarySpeedComboBox.SelectedItem = detection.resultBaudRates[1].ToString() ?? "";
                    }
                    else
                        secondaryInterfaceComboBox.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Accepts only four dot-separated numbers from 0 to 255, a colon, and a port from 0 to
        /// 65535. Returns at once when FeatureFlags.IsEnabled(2296) is true.
        /// </summary>
        void AddressTextBoxValidating(object sender, CancelEventArgs e) {
            if (FeatureFlags.IsEnabled(2296))
                return;

            string address = ((TextBox)sender).Text;

            try {
                string[] parts = address.Split(':');
                string[] octets = parts[0].Split('.');

                if (parts.Length == 2 && octets.Length == 4) {
                    // Convert.ToInt32 throws on text that is not a number, including an empty
                    // octet, and the catch turns that into a rejection.
                    int octet1 = Convert.ToInt32(octets[0]);
                    int octet2 = Convert.ToInt32(octets[1]);
                    int octet3 = Convert.ToInt32(octets[2]);
                    int octet4 = Convert.ToInt32(octets[3]);
                    int port = Convert.ToInt32(parts[1]);

                    if (octet1 >= 0 && octet1 <= 255 && octet2 >= 0 && octet2 <= 255 && octet3 >= 0 && octet3 <= 255 &&
                        octet4 >= 0 && octet4 <= 255 && port >= 0 && port <= 65535)
                        return;
                }
            }
            catch (Exception) { }

            // Cancel keeps focus in the box, and the beep and full selection prompt the user to
            // retype.
            e.Cancel = true;
            SystemSounds.Beep.Play();
            ((TextBox)sender).SelectAll();
        }

        /// <summary>
        /// Releases the LoadPortList threads that are waiting for the form to appear.
        /// </summary>
        void FormShownHandler(object sender, EventArgs e) {
            formShown = true;
        }

        /// <summary>
        /// Disposing the container also disposes the ToolTip created with it.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();

            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates and lays out every control and wires all event handlers, but only when
        /// FeatureFlags.IsEnabled(2300) is true. The Tags set here are the text-table keys used by
        /// ApplyLocalizedTexts. The constructor replaces the language and interface item lists, and
        /// the line width combo is the only editable combo.
        /// </summary>
        void InitializeComponent() {
            if (FeatureFlags.IsEnabled(2300)) {
                components = new Container();
                okButton = new Button();
                cancelButton = new Button();
                secondaryLanguageLabel = new Label();
                secondaryLanguageComboBox = new ComboBox();
                languageLabel = new Label();
                languageComboBox = new ComboBox();
                tabControl = new TabControl();
                generalTabPage = new TabPage();
                reportGroupBox = new GroupBox();
                footerComboBox = new ComboBox();
                descriptionTextBox = new TextBox();
                footerLabel = new Label();
                summaryLabel = new Label();
                descriptionLabel = new Label();
                summaryTextBox = new TextBox();
                generalGroupBox = new GroupBox();
                clearHistoryButton = new Button();
                levelComboBox = new ComboBox();
                levelLabel = new Label();
                autoConnectCheckBox = new CheckBox();
                subtitleFontButton = new Button();
                subtitleFontSampleLabel = new Label();
                subtitleFontLabel = new Label();
                titleFontButton = new Button();
                titleFontLabel = new Label();
                titleFontSampleLabel = new Label();
                connectionTabPage = new TabPage();
                connectionOptionsGroupBox = new GroupBox();
                connectedCheckBox = new CheckBox();
                timeoutComboBox = new ComboBox();
                timeoutLabel = new Label();
                detectButton = new Button();
                secondaryInterfaceGroupBox = new GroupBox();
                secondaryAddressLabel = new Label();
                secondaryAddressTextBox = new TextBox();
                secondaryTestButton = new Button();
                secondaryInterfaceLabel = new Label();
                secondaryPortComboBox = new ComboBox();
                secondaryPortLabel = new Label();
                secondaryInterfaceComboBox = new ComboBox();
                secondarySpeedComboBox = new ComboBox();
                primaryInterfaceGroupBox = new GroupBox();
                primaryAddressLabel = new Label();
                primaryAddressTextBox = new TextBox();
                primaryTestButton = new Button();
                primaryInterfaceLabel = new Label();
                primaryPortComboBox = new ComboBox();
                primaryPortLabel = new Label();
                primaryInterfaceComboBox = new ComboBox();
                primarySpeedComboBox = new ComboBox();
                autoSaveCheckBox = new CheckBox();
                colorsTabPage = new TabPage();
                palette15Panel = new Panel();
                lineWidthComboBox = new ComboBox();
                palette14Panel = new Panel();
                lineWidthLabel = new Label();
                palette13Panel = new Panel();
                headingFontButton = new Button();
                palette12Panel = new Panel();
                headingFontSampleLabel = new Label();
                palette11Panel = new Panel();
                headingFontLabel = new Label();
                palette10Panel = new Panel();
                smallFontButton = new Button();
                palette9Panel = new Panel();
                smallFontSampleLabel = new Label();
                palette8Panel = new Panel();
                smallFontLabel = new Label();
                tinyFontButton = new Button();
                tinyFontSampleLabel = new Label();
                tinyFontLabel = new Label();
                gridColorLabel = new Label();
                gridColorPanel = new Panel();
                backColorLabel = new Label();
                backColorPanel = new Panel();
                palette7Panel = new Panel();
                palette6Panel = new Panel();
                palette5Panel = new Panel();
                palette4Panel = new Panel();
                palette3Panel = new Panel();
                palette2Panel = new Panel();
                palette1Panel = new Panel();
                palette0Panel = new Panel();
                paletteLabel = new Label();
                optionsTabPage = new TabPage();
                compactGroupBox = new GroupBox();
                compactOnRadioButton = new RadioButton();
                compactOffRadioButton = new RadioButton();
                tracedGroupBox = new GroupBox();
                tracedOnRadioButton = new RadioButton();
                tracedOffRadioButton = new RadioButton();
                debugModeGroupBox = new GroupBox();
                debugModeOnRadioButton = new RadioButton();
                debugModeOffRadioButton = new RadioButton();
                lockedGroupBox = new GroupBox();
                lockedOnRadioButton = new RadioButton();
                lockedOffRadioButton = new RadioButton();
                hiddenGroupBox = new GroupBox();
                hiddenOnRadioButton = new RadioButton();
                hiddenOffRadioButton = new RadioButton();
                fontDialog = new FontDialog();
                colorDialog = new ColorDialog();
                toolTip = new ToolTip(components);
                tabControl.SuspendLayout();
                generalTabPage.SuspendLayout();
                reportGroupBox.SuspendLayout();
                generalGroupBox.SuspendLayout();
                connectionTabPage.SuspendLayout();
                connectionOptionsGroupBox.SuspendLayout();
                secondaryInterfaceGroupBox.SuspendLayout();
                primaryInterfaceGroupBox.SuspendLayout();
                colorsTabPage.SuspendLayout();
                optionsTabPage.SuspendLayout();
                compactGroupBox.SuspendLayout();
                tracedGroupBox.SuspendLayout();
                debugModeGroupBox.SuspendLayout();
                lockedGroupBox.SuspendLayout();
                hiddenGroupBox.SuspendLayout();
                SuspendLayout();

                // 
                // okButton
                // 
                okButton.DialogResult = DialogResult.OK;
                okButton.Location = new Point(603, 598);
                okButton.Margin = new Padding(3, 4, 3, 4);
                okButton.Name = StringTable.GetString(154814);
                okButton.Size = new Size(119, 34);
                okButton.TabIndex = 1;
                okButton.Tag = FeatureFlags.GetString2(66056);
                okButton.Text = FeatureFlags.GetString2(484);
                okButton.UseVisualStyleBackColor = true;
                okButton.Click += OkButtonClick;
                // 
                // cancelButton
                // 
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Location = new Point(477, 598);
                cancelButton.Margin = new Padding(3, 4, 3, 4);
                cancelButton.Name = StringTable.GetString(154849);
                cancelButton.Size = new Size(119, 34);
                cancelButton.TabIndex = 2;
                cancelButton.Tag = FeatureFlags.GetString2(66044);
                cancelButton.Text = StringTable.GetString(154894);
                cancelButton.UseVisualStyleBackColor = true;
                // 
                // secondaryLanguageLabel
                // 
                secondaryLanguageLabel.AutoSize = true;
                secondaryLanguageLabel.Location = new Point(17, 78);
                secondaryLanguageLabel.Name = StringTable.GetString(154941);
                secondaryLanguageLabel.Size = new Size(111, 20);
                secondaryLanguageLabel.TabIndex = 12;
                secondaryLanguageLabel.Tag = FeatureFlags.GetString2(67560);
                secondaryLanguageLabel.Text = StringTable.GetString(154944);
                // 
                // secondaryLanguageComboBox
                // 
                secondaryLanguageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                secondaryLanguageComboBox.FormattingEnabled = true;
                secondaryLanguageComboBox.Items.AddRange(new object[] { StringTable.GetString(154945) });
                secondaryLanguageComboBox.Location = new Point(174, 74);
                secondaryLanguageComboBox.Margin = new Padding(3, 4, 3, 4);
                secondaryLanguageComboBox.Name = StringTable.GetString(154962);
                secondaryLanguageComboBox.Size = new Size(494, 28);
                secondaryLanguageComboBox.TabIndex = 1;
                secondaryLanguageComboBox.Tag = FeatureFlags.GetString2(67560);
                // 
                // languageLabel
                // 
                languageLabel.AutoSize = true;
                languageLabel.Location = new Point(17, 40);
                languageLabel.Name = StringTable.GetString(154993);
                languageLabel.Size = new Size(93, 20);
                languageLabel.TabIndex = 10;
                languageLabel.Tag = FeatureFlags.GetString2(67564);
                languageLabel.Text = StringTable.GetString(155001);
                // 
                // languageComboBox
                // 
                languageComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                languageComboBox.FormattingEnabled = true;
                languageComboBox.Items.AddRange(new object[] { StringTable.GetString(155022) });
                languageComboBox.Location = new Point(174, 36);
                languageComboBox.Margin = new Padding(3, 4, 3, 4);
                languageComboBox.Name = StringTable.GetString(155026);
                languageComboBox.Size = new Size(494, 28);
                languageComboBox.TabIndex = 0;
                languageComboBox.Tag = FeatureFlags.GetString2(67564);
                languageComboBox.SelectedIndexChanged += LanguageComboBoxSelectedIndexChanged;
                // 
                // tabControl
                // 
                tabControl.Controls.Add(generalTabPage);
                tabControl.Controls.Add(connectionTabPage);
                tabControl.Controls.Add(colorsTabPage);
                tabControl.Controls.Add(optionsTabPage);
                tabControl.Location = new Point(14, 15);
                tabControl.Margin = new Padding(3, 4, 3, 4);
                tabControl.Name = StringTable.GetString(155044);
                tabControl.SelectedIndex = 0;
                tabControl.Size = new Size(712, 575);
                tabControl.TabIndex = 0;
                // 
                // generalTabPage
                // 
                generalTabPage.Controls.Add(reportGroupBox);
                generalTabPage.Controls.Add(generalGroupBox);
                generalTabPage.Location = new Point(4, 29);
                generalTabPage.Margin = new Padding(3, 4, 3, 4);
                generalTabPage.Name = StringTable.GetString(155071);
                generalTabPage.Padding = new Padding(3, 4, 3, 4);
                generalTabPage.Size = new Size(704, 542);
                generalTabPage.TabIndex = 0;
                generalTabPage.Text = StringTable.GetString(155074);
                generalTabPage.UseVisualStyleBackColor = true;
                // 
                // reportGroupBox
                // 
                reportGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                reportGroupBox.Controls.Add(footerComboBox);
                reportGroupBox.Controls.Add(descriptionTextBox);
                reportGroupBox.Controls.Add(footerLabel);
                reportGroupBox.Controls.Add(summaryLabel);
                reportGroupBox.Controls.Add(descriptionLabel);
                reportGroupBox.Controls.Add(summaryTextBox);
                reportGroupBox.Location = new Point(7, 384);
                reportGroupBox.Margin = new Padding(3, 4, 3, 4);
                reportGroupBox.Name = StringTable.GetString(155102);
                reportGroupBox.Padding = new Padding(3, 4, 3, 4);
                reportGroupBox.Size = new Size(690, 147);
                reportGroupBox.TabIndex = 0x2c;
                reportGroupBox.TabStop = false;
                reportGroupBox.Tag = FeatureFlags.GetString2(67568);
                reportGroupBox.Text = StringTable.GetString(155133);
                // 
                // footerComboBox
                // 
                footerComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                footerComboBox.FormattingEnabled = true;
                footerComboBox.Items.AddRange(new object[] { FeatureFlags.GetString2(66864), FeatureFlags.GetString2(67572), FeatureFlags.GetString2(2352) });
                footerComboBox.Location = new Point(173, 32);
                footerComboBox.Margin = new Padding(3, 4, 3, 4);
                footerComboBox.Name = StringTable.GetString(155162);
                footerComboBox.Size = new Size(122, 28);
                footerComboBox.TabIndex = 0;
                footerComboBox.Tag = FeatureFlags.GetString2(67576);
                // 
                // descriptionTextBox
                // 
                descriptionTextBox.Location = new Point(173, 67);
                descriptionTextBox.Margin = new Padding(3, 4, 3, 4);
                descriptionTextBox.Name = StringTable.GetString(155192);
                descriptionTextBox.Size = new Size(495, 26);
                descriptionTextBox.TabIndex = 1;
                descriptionTextBox.Tag = FeatureFlags.GetString2(67580);
                // 
                // footerLabel
                // 
                footerLabel.AutoSize = true;
                footerLabel.Location = new Point(16, 35);
                footerLabel.Name = StringTable.GetString(155218);
                footerLabel.Size = new Size(117, 20);
                footerLabel.TabIndex = 0x10;
                footerLabel.Tag = FeatureFlags.GetString2(67576);
                footerLabel.Text = StringTable.GetString(155254);
                // 
                // summaryLabel
                // 
                summaryLabel.AutoSize = true;
                summaryLabel.Location = new Point(16, 105);
                summaryLabel.Name = StringTable.GetString(155255);
                summaryLabel.Size = new Size(92, 20);
                summaryLabel.TabIndex = 0x13;
                summaryLabel.Tag = FeatureFlags.GetString2(67584);
                summaryLabel.Text = StringTable.GetString(155281);
                // 
                // descriptionLabel
                // 
                descriptionLabel.AutoSize = true;
                descriptionLabel.Location = new Point(16, 71);
                descriptionLabel.Name = StringTable.GetString(155303);
                descriptionLabel.Size = new Size(91, 20);
                descriptionLabel.TabIndex = 0x11;
                descriptionLabel.Tag = FeatureFlags.GetString2(67580);
                descriptionLabel.Text = StringTable.GetString(155342);
                // 
                // summaryTextBox
                // 
                summaryTextBox.Location = new Point(173, 102);
                summaryTextBox.Margin = new Padding(3, 4, 3, 4);
                summaryTextBox.Name = StringTable.GetString(155358);
                summaryTextBox.Size = new Size(495, 26);
                summaryTextBox.TabIndex = 2;
                summaryTextBox.Tag = FeatureFlags.GetString2(67584);
                // 
                // generalGroupBox
                // 
                generalGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                generalGroupBox.Controls.Add(clearHistoryButton);
                generalGroupBox.Controls.Add(levelComboBox);
                generalGroupBox.Controls.Add(levelLabel);
                generalGroupBox.Controls.Add(autoConnectCheckBox);
                generalGroupBox.Controls.Add(languageComboBox);
                generalGroupBox.Controls.Add(subtitleFontButton);
                generalGroupBox.Controls.Add(languageLabel);
                generalGroupBox.Controls.Add(subtitleFontSampleLabel);
                generalGroupBox.Controls.Add(secondaryLanguageComboBox);
                generalGroupBox.Controls.Add(subtitleFontLabel);
                generalGroupBox.Controls.Add(secondaryLanguageLabel);
                generalGroupBox.Controls.Add(titleFontButton);
                generalGroupBox.Controls.Add(titleFontLabel);
                generalGroupBox.Controls.Add(titleFontSampleLabel);
                generalGroupBox.Location = new Point(7, 6);
                generalGroupBox.Margin = new Padding(3, 4, 3, 4);
                generalGroupBox.Name = StringTable.GetString(155377);
                generalGroupBox.Padding = new Padding(3, 4, 3, 4);
                generalGroupBox.Size = new Size(690, 369);
                generalGroupBox.TabIndex = 0x2b;
                generalGroupBox.TabStop = false;
                generalGroupBox.Tag = FeatureFlags.GetString2(67588);
                generalGroupBox.Text = StringTable.GetString(155403);
                // 
                // clearHistoryButton
                // 
                clearHistoryButton.Location = new Point(20, 328);
                clearHistoryButton.Margin = new Padding(3, 4, 3, 4);
                clearHistoryButton.Name = StringTable.GetString(155404);
                clearHistoryButton.Size = new Size(648, 34);
                clearHistoryButton.TabIndex = 0x1f;
                clearHistoryButton.Tag = FeatureFlags.GetString2(67592);
                clearHistoryButton.Text = StringTable.GetString(155442);
                clearHistoryButton.UseVisualStyleBackColor = true;
                clearHistoryButton.Click += ClearHistoryButtonClick;
                // 
                // levelComboBox
                // 
                levelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                levelComboBox.FormattingEnabled = true;
                levelComboBox.Items.AddRange(new object[] { StringTable.GetString(155481), StringTable.GetString(155515), StringTable.GetString(155533) });
                levelComboBox.Location = new Point(174, 222);
                levelComboBox.Margin = new Padding(3, 4, 3, 4);
                levelComboBox.Name = StringTable.GetString(155540);
                levelComboBox.Size = new Size(235, 28);
                levelComboBox.TabIndex = 0x1d;
                levelComboBox.Tag = FeatureFlags.GetString2(67596);
                // 
                // levelLabel
                // 
                levelLabel.AutoSize = true;
                levelLabel.Location = new Point(17, 226);
                levelLabel.Name = StringTable.GetString(155550);
                levelLabel.Size = new Size(113, 20);
                levelLabel.TabIndex = 30;
                levelLabel.Tag = FeatureFlags.GetString2(67596);
                levelLabel.Text = StringTable.GetString(155562);
                // 
                // autoConnectCheckBox
                // 
                autoConnectCheckBox.AutoSize = true;
                autoConnectCheckBox.Location = new Point(20, 266);
                autoConnectCheckBox.Margin = new Padding(3, 4, 3, 4);
                autoConnectCheckBox.Name = StringTable.GetString(155570);
                autoConnectCheckBox.Size = new Size(466, 24);
                autoConnectCheckBox.TabIndex = 0x1b;
                autoConnectCheckBox.Tag = FeatureFlags.GetString2(67600);
                autoConnectCheckBox.Text = StringTable.GetString(155606);
                autoConnectCheckBox.UseVisualStyleBackColor = true;
                // 
                // subtitleFontButton
                // 
                subtitleFontButton.Location = new Point(548, 168);
                subtitleFontButton.Margin = new Padding(3, 4, 3, 4);
                subtitleFontButton.Name = StringTable.GetString(155629);
                subtitleFontButton.Size = new Size(120, 34);
                subtitleFontButton.TabIndex = 3;
                subtitleFontButton.Tag = FeatureFlags.GetString2(67604);
                subtitleFontButton.Text = StringTable.GetString(155661);
                subtitleFontButton.UseVisualStyleBackColor = true;
                subtitleFontButton.Click += SubtitleFontButtonClick;
                // 
                // subtitleFontSampleLabel
                // 
                subtitleFontSampleLabel.AutoSize = true;
                subtitleFontSampleLabel.Location = new Point(170, 175);
                subtitleFontSampleLabel.Name = StringTable.GetString(155679);
                subtitleFontSampleLabel.Size = new Size(71, 20);
                subtitleFontSampleLabel.TabIndex = 0x1a;
                subtitleFontSampleLabel.Text = StringTable.GetString(155722);
                // 
                // subtitleFontLabel
                // 
                subtitleFontLabel.AutoSize = true;
                subtitleFontLabel.Location = new Point(17, 174);
                subtitleFontLabel.Name = StringTable.GetString(155765);
                subtitleFontLabel.Size = new Size(76, 20);
                subtitleFontLabel.TabIndex = 0x19;
                subtitleFontLabel.Tag = FeatureFlags.GetString2(67608);
                subtitleFontLabel.Text = StringTable.GetString(155802);
                // 
                // titleFontButton
                // 
                titleFontButton.Location = new Point(548, 119);
                titleFontButton.Margin = new Padding(3, 4, 3, 4);
                titleFontButton.Name = StringTable.GetString(155803);
                titleFontButton.Size = new Size(120, 34);
                titleFontButton.TabIndex = 2;
                titleFontButton.Tag = FeatureFlags.GetString2(67604);
                titleFontButton.Text = StringTable.GetString(155809);
                titleFontButton.UseVisualStyleBackColor = true;
                titleFontButton.Click += TitleFontButtonClick;
                // 
                // titleFontLabel
                // 
                titleFontLabel.AutoSize = true;
                titleFontLabel.Location = new Point(17, 125);
                titleFontLabel.Name = StringTable.GetString(155830);
                titleFontLabel.Size = new Size(76, 20);
                titleFontLabel.TabIndex = 0x17;
                titleFontLabel.Tag = FeatureFlags.GetString2(67612);
                titleFontLabel.Text = StringTable.GetString(155876);
                // 
                // titleFontSampleLabel
                // 
                titleFontSampleLabel.AutoSize = true;
                titleFontSampleLabel.Location = new Point(170, 126);
                titleFontSampleLabel.Name = StringTable.GetString(155892);
                titleFontSampleLabel.Size = new Size(71, 20);
                titleFontSampleLabel.TabIndex = 0x18;
                titleFontSampleLabel.Text = StringTable.GetString(155927);
                // 
                // connectionTabPage
                // 
                connectionTabPage.Controls.Add(connectionOptionsGroupBox);
                connectionTabPage.Controls.Add(detectButton);
                connectionTabPage.Controls.Add(secondaryInterfaceGroupBox);
                connectionTabPage.Controls.Add(primaryInterfaceGroupBox);
                connectionTabPage.Controls.Add(autoSaveCheckBox);
                connectionTabPage.Location = new Point(4, 29);
                connectionTabPage.Margin = new Padding(3, 4, 3, 4);
                connectionTabPage.Name = StringTable.GetString(155969);
                connectionTabPage.Padding = new Padding(3, 4, 3, 4);
                connectionTabPage.Size = new Size(704, 542);
                connectionTabPage.TabIndex = 2;
                connectionTabPage.Text = StringTable.GetString(155972);
                connectionTabPage.UseVisualStyleBackColor = true;
                // 
                // connectionOptionsGroupBox
                // 
                connectionOptionsGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                connectionOptionsGroupBox.Controls.Add(connectedCheckBox);
                connectionOptionsGroupBox.Controls.Add(timeoutComboBox);
                connectionOptionsGroupBox.Controls.Add(timeoutLabel);
                connectionOptionsGroupBox.Location = new Point(7, 267);
                connectionOptionsGroupBox.Margin = new Padding(3, 4, 3, 4);
                connectionOptionsGroupBox.Name = StringTable.GetString(155982);
                connectionOptionsGroupBox.Padding = new Padding(3, 4, 3, 4);
                connectionOptionsGroupBox.Size = new Size(690, 62);
                connectionOptionsGroupBox.TabIndex = 0x2d;
                connectionOptionsGroupBox.TabStop = false;
                connectionOptionsGroupBox.Tag = "";
                connectionOptionsGroupBox.Text = StringTable.GetString(156006);
                // 
                // connectedCheckBox
                // 
                connectedCheckBox.AutoSize = true;
                connectedCheckBox.Location = new Point(479, 26);
                connectedCheckBox.Margin = new Padding(3, 4, 3, 4);
                connectedCheckBox.Name = StringTable.GetString(156016);
                connectedCheckBox.Size = new Size(166, 24);
                connectedCheckBox.TabIndex = 0x28;
                connectedCheckBox.Tag = FeatureFlags.GetString2(67616);
                connectedCheckBox.Text = StringTable.GetString(156047);
                connectedCheckBox.UseVisualStyleBackColor = true;
                // 
                // timeoutComboBox
                // 
                timeoutComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                timeoutComboBox.FormattingEnabled = true;
                timeoutComboBox.Items.AddRange(new object[] { StringTable.GetString(156092), StringTable.GetString(156105), StringTable.GetString(156112), StringTable.GetString(156144) });
                timeoutComboBox.Location = new Point(176, 24);
                timeoutComboBox.Margin = new Padding(3, 4, 3, 4);
                timeoutComboBox.Name = StringTable.GetString(156177);
                timeoutComboBox.Size = new Size(252, 28);
                timeoutComboBox.TabIndex = 0;
                timeoutComboBox.Tag = FeatureFlags.GetString2(67620);
                // 
                // timeoutLabel
                // 
                timeoutLabel.AutoSize = true;
                timeoutLabel.Location = new Point(18, 28);
                timeoutLabel.Name = StringTable.GetString(156202);
                timeoutLabel.Size = new Size(138, 20);
                timeoutLabel.TabIndex = 0x27;
                timeoutLabel.Tag = FeatureFlags.GetString2(67620);
                timeoutLabel.Text = StringTable.GetString(156219);
                // 
                // detectButton
                // 
                detectButton.Location = new Point(362, 501);
                detectButton.Margin = new Padding(3, 4, 3, 4);
                detectButton.Name = StringTable.GetString(156261);
                detectButton.Size = new Size(335, 34);
                detectButton.TabIndex = 1;
                detectButton.Tag = FeatureFlags.GetString2(66128);
                detectButton.Text = StringTable.GetString(156279);
                detectButton.UseVisualStyleBackColor = true;
                detectButton.Click += DetectButtonClick;
                // 
                // secondaryInterfaceGroupBox
                // 
                secondaryInterfaceGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                secondaryInterfaceGroupBox.Controls.Add(secondaryAddressLabel);
                secondaryInterfaceGroupBox.Controls.Add(secondaryAddressTextBox);
                secondaryInterfaceGroupBox.Controls.Add(secondaryTestButton);
                secondaryInterfaceGroupBox.Controls.Add(secondaryInterfaceLabel);
                secondaryInterfaceGroupBox.Controls.Add(secondaryPortComboBox);
                secondaryInterfaceGroupBox.Controls.Add(secondaryPortLabel);
                secondaryInterfaceGroupBox.Controls.Add(secondaryInterfaceComboBox);
                secondaryInterfaceGroupBox.Controls.Add(secondarySpeedComboBox);
                secondaryInterfaceGroupBox.Location = new Point(7, 123);
                secondaryInterfaceGroupBox.Margin = new Padding(3, 4, 3, 4);
                secondaryInterfaceGroupBox.Name = StringTable.GetString(156316);
                secondaryInterfaceGroupBox.Padding = new Padding(3, 4, 3, 4);
                secondaryInterfaceGroupBox.Size = new Size(690, 100);
                secondaryInterfaceGroupBox.TabIndex = 0x2b;
                secondaryInterfaceGroupBox.TabStop = false;
                secondaryInterfaceGroupBox.Tag = FeatureFlags.GetString2(67624);
                secondaryInterfaceGroupBox.Text = StringTable.GetString(156351);
                // 
                // secondaryAddressLabel
                // 
                secondaryAddressLabel.AutoSize = true;
                secondaryAddressLabel.Location = new Point(18, 64);
                secondaryAddressLabel.Name = StringTable.GetString(156363);
                secondaryAddressLabel.Size = new Size(87, 20);
                secondaryAddressLabel.TabIndex = 0x2f;
                secondaryAddressLabel.Tag = FeatureFlags.GetString2(67628);
                secondaryAddressLabel.Text = StringTable.GetString(156381);
                // 
                // secondaryAddressTextBox
                // 
                secondaryAddressTextBox.Location = new Point(176, 60);
                secondaryAddressTextBox.Margin = new Padding(3, 4, 3, 4);
                secondaryAddressTextBox.Name = StringTable.GetString(156422);
                secondaryAddressTextBox.Size = new Size(380, 26);
                secondaryAddressTextBox.TabIndex = 0x2e;
                secondaryAddressTextBox.Tag = FeatureFlags.GetString2(67628);
                secondaryAddressTextBox.Validating += AddressTextBoxValidating;
                // 
                // secondaryTestButton
                // 
                secondaryTestButton.Location = new Point(575, 22);
                secondaryTestButton.Margin = new Padding(3, 4, 3, 4);
                secondaryTestButton.Name = StringTable.GetString(156442);
                secondaryTestButton.Size = new Size(96, 34);
                secondaryTestButton.TabIndex = 2;
                secondaryTestButton.Tag = FeatureFlags.GetString2(67632);
                secondaryTestButton.Text = StringTable.GetString(156486);
                secondaryTestButton.UseVisualStyleBackColor = true;
                secondaryTestButton.Click += SecondaryTestButtonClick;
                // 
                // secondaryInterfaceLabel
                // 
                secondaryInterfaceLabel.AutoSize = true;
                secondaryInterfaceLabel.Location = new Point(18, 29);
                secondaryInterfaceLabel.Name = StringTable.GetString(156492);
                secondaryInterfaceLabel.Size = new Size(107, 20);
                secondaryInterfaceLabel.TabIndex = 0x29;
                secondaryInterfaceLabel.Tag = FeatureFlags.GetString2(67636);
                secondaryInterfaceLabel.Text = StringTable.GetString(156539);
                // 
                // secondaryPortComboBox
                // 
                secondaryPortComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                secondaryPortComboBox.FormattingEnabled = true;
                secondaryPortComboBox.Location = new Point(176, 60);
                secondaryPortComboBox.Margin = new Padding(3, 4, 3, 4);
                secondaryPortComboBox.Name = StringTable.GetString(156547);
                secondaryPortComboBox.Size = new Size(380, 28);
                secondaryPortComboBox.TabIndex = 1;
                secondaryPortComboBox.Tag = FeatureFlags.GetString2(67640);
                // 
                // secondaryPortLabel
                // 
                secondaryPortLabel.AutoSize = true;
                secondaryPortLabel.Location = new Point(18, 64);
                secondaryPortLabel.Name = StringTable.GetString(156589);
                secondaryPortLabel.Size = new Size(81, 20);
                secondaryPortLabel.TabIndex = 40;
                secondaryPortLabel.Tag = FeatureFlags.GetString2(67640);
                secondaryPortLabel.Text = StringTable.GetString(156597);
                // 
                // secondaryInterfaceComboBox
                // 
                secondaryInterfaceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                secondaryInterfaceComboBox.FormattingEnabled = true;
                secondaryInterfaceComboBox.Items.AddRange(new object[] {
                    StringTable.GetString(156635),
                    StringTable.GetString(156657),
                    StringTable.GetString(156691),
                    StringTable.GetString(156735),
                    StringTable.GetString(156758),
                    StringTable.GetString(156769),
                    StringTable.GetString(156785),
                    StringTable.GetString(156830)
                });
                secondaryInterfaceComboBox.Location = new Point(176, 25);
                secondaryInterfaceComboBox.Margin = new Padding(3, 4, 3, 4);
                secondaryInterfaceComboBox.Name = StringTable.GetString(156867);
                secondaryInterfaceComboBox.Size = new Size(380, 28);
                secondaryInterfaceComboBox.TabIndex = 0;
                secondaryInterfaceComboBox.Tag = FeatureFlags.GetString2(67636);
                secondaryInterfaceComboBox.SelectedIndexChanged += InterfaceComboBoxSelectedIndexChanged;
                // 
                // secondarySpeedComboBox
                // 
                secondarySpeedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                secondarySpeedComboBox.FormattingEnabled = true;
                secondarySpeedComboBox.Items.AddRange(new object[] {
                    FeatureFlags.GetString2(67644),
                    FeatureFlags.GetString2(67648),
                    FeatureFlags.GetString2(67652),
                    FeatureFlags.GetString2(67656),
                    FeatureFlags.GetString2(67660),
                    FeatureFlags.GetString2(67664),
                    FeatureFlags.GetString2(67668)
                });
                secondarySpeedComboBox.Location = new Point(575, 60);
                secondarySpeedComboBox.Margin = new Padding(3, 4, 3, 4);
                secondarySpeedComboBox.Name = StringTable.GetString(156891);
                secondarySpeedComboBox.Size = new Size(95, 28);
                secondarySpeedComboBox.TabIndex = 3;
                secondarySpeedComboBox.Tag = FeatureFlags.GetString2(67672);
                // 
                // primaryInterfaceGroupBox
                // 
                primaryInterfaceGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                primaryInterfaceGroupBox.Controls.Add(primaryAddressLabel);
                primaryInterfaceGroupBox.Controls.Add(primaryAddressTextBox);
                primaryInterfaceGroupBox.Controls.Add(primaryTestButton);
                primaryInterfaceGroupBox.Controls.Add(primaryInterfaceLabel);
                primaryInterfaceGroupBox.Controls.Add(primaryPortComboBox);
                primaryInterfaceGroupBox.Controls.Add(primaryPortLabel);
                primaryInterfaceGroupBox.Controls.Add(primaryInterfaceComboBox);
                primaryInterfaceGroupBox.Controls.Add(primarySpeedComboBox);
                primaryInterfaceGroupBox.Location = new Point(7, 17);
                primaryInterfaceGroupBox.Margin = new Padding(3, 4, 3, 4);
                primaryInterfaceGroupBox.Name = StringTable.GetString(156935);
                primaryInterfaceGroupBox.Padding = new Padding(3, 4, 3, 4);
                primaryInterfaceGroupBox.Size = new Size(690, 100);
                primaryInterfaceGroupBox.TabIndex = 0x2a;
                primaryInterfaceGroupBox.TabStop = false;
                primaryInterfaceGroupBox.Tag = FeatureFlags.GetString2(67676);
                primaryInterfaceGroupBox.Text = StringTable.GetString(156981);
                // 
                // primaryAddressLabel
                // 
                primaryAddressLabel.AutoSize = true;
                primaryAddressLabel.Location = new Point(18, 64);
                primaryAddressLabel.Name = StringTable.GetString(157010);
                primaryAddressLabel.Size = new Size(87, 20);
                primaryAddressLabel.TabIndex = 0x2e;
                primaryAddressLabel.Tag = FeatureFlags.GetString2(67628);
                primaryAddressLabel.Text = StringTable.GetString(157026);
                // 
                // primaryAddressTextBox
                // 
                primaryAddressTextBox.Location = new Point(176, 60);
                primaryAddressTextBox.Margin = new Padding(3, 4, 3, 4);
                primaryAddressTextBox.Name = StringTable.GetString(157071);
                primaryAddressTextBox.Size = new Size(380, 26);
                primaryAddressTextBox.TabIndex = 0x2d;
                primaryAddressTextBox.Tag = FeatureFlags.GetString2(67628);
                primaryAddressTextBox.Validating += AddressTextBoxValidating;
                // 
                // primaryTestButton
                // 
                primaryTestButton.Location = new Point(575, 22);
                primaryTestButton.Margin = new Padding(3, 4, 3, 4);
                primaryTestButton.Name = StringTable.GetString(157101);
                primaryTestButton.Size = new Size(96, 34);
                primaryTestButton.TabIndex = 2;
                primaryTestButton.Tag = FeatureFlags.GetString2(67632);
                primaryTestButton.Text = StringTable.GetString(157142);
                primaryTestButton.UseVisualStyleBackColor = true;
                primaryTestButton.Click += PrimaryTestButtonClick;
                // 
                // primaryInterfaceLabel
                // 
                primaryInterfaceLabel.AutoSize = true;
                primaryInterfaceLabel.Location = new Point(18, 29);
                primaryInterfaceLabel.Name = StringTable.GetString(157191);
                primaryInterfaceLabel.Size = new Size(107, 20);
                primaryInterfaceLabel.TabIndex = 0x29;
                primaryInterfaceLabel.Tag = FeatureFlags.GetString2(67636);
                primaryInterfaceLabel.Text = StringTable.GetString(157234);
                // 
                // primaryPortComboBox
                // 
                primaryPortComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                primaryPortComboBox.FormattingEnabled = true;
                primaryPortComboBox.Location = new Point(176, 60);
                primaryPortComboBox.Margin = new Padding(3, 4, 3, 4);
                primaryPortComboBox.Name = StringTable.GetString(157261);
                primaryPortComboBox.Size = new Size(380, 28);
                primaryPortComboBox.TabIndex = 1;
                primaryPortComboBox.Tag = FeatureFlags.GetString2(67640);
                // 
                // primaryPortLabel
                // 
                primaryPortLabel.AutoSize = true;
                primaryPortLabel.Location = new Point(18, 64);
                primaryPortLabel.Name = StringTable.GetString(157262);
                primaryPortLabel.Size = new Size(81, 20);
                primaryPortLabel.TabIndex = 0x28;
                primaryPortLabel.Tag = FeatureFlags.GetString2(67640);
                primaryPortLabel.Text = StringTable.GetString(157282);
                // 
                // primaryInterfaceComboBox
                // 
                primaryInterfaceComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                primaryInterfaceComboBox.FormattingEnabled = true;
                primaryInterfaceComboBox.Items.AddRange(new object[] {
                    StringTable.GetString(157295),
                    StringTable.GetString(157316),
                    StringTable.GetString(157326),
                    StringTable.GetString(157355),
                    StringTable.GetString(157379),
                    StringTable.GetString(157394),
                    StringTable.GetString(157442),
                    StringTable.GetString(157488)
                });
                primaryInterfaceComboBox.Location = new Point(176, 25);
                primaryInterfaceComboBox.Margin = new Padding(3, 4, 3, 4);
                primaryInterfaceComboBox.Name = StringTable.GetString(157501);
                primaryInterfaceComboBox.Size = new Size(380, 28);
                primaryInterfaceComboBox.TabIndex = 0;
                primaryInterfaceComboBox.Tag = FeatureFlags.GetString2(67636);
                primaryInterfaceComboBox.SelectedIndexChanged += InterfaceComboBoxSelectedIndexChanged;
                // 
                // primarySpeedComboBox
                // 
                primarySpeedComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
                primarySpeedComboBox.FormattingEnabled = true;
                primarySpeedComboBox.Items.AddRange(new object[] {
                    FeatureFlags.GetString2(67644),
                    FeatureFlags.GetString2(67648),
                    FeatureFlags.GetString2(67652),
                    FeatureFlags.GetString2(67656),
                    FeatureFlags.GetString2(67660),
                    FeatureFlags.GetString2(67664),
                    FeatureFlags.GetString2(67668)
                });
                primarySpeedComboBox.Location = new Point(575, 60);
                primarySpeedComboBox.Margin = new Padding(3, 4, 3, 4);
                primarySpeedComboBox.Name = StringTable.GetString(157518);
                primarySpeedComboBox.Size = new Size(95, 28);
                primarySpeedComboBox.TabIndex = 3;
                primarySpeedComboBox.Tag = FeatureFlags.GetString2(67672);
                // 
                // autoSaveCheckBox
                // 
                autoSaveCheckBox.AutoSize = true;
                autoSaveCheckBox.Location = new Point(7, 231);
                autoSaveCheckBox.Margin = new Padding(3, 4, 3, 4);
                autoSaveCheckBox.Name = StringTable.GetString(157535);
                autoSaveCheckBox.Size = new Size(212, 24);
                autoSaveCheckBox.TabIndex = 0;
                autoSaveCheckBox.Tag = FeatureFlags.GetString2(67680);
                autoSaveCheckBox.Text = StringTable.GetString(157558);
                autoSaveCheckBox.UseVisualStyleBackColor = true;
                autoSaveCheckBox.CheckedChanged += AutoSaveCheckBoxCheckedChanged;
                // 
                // colorsTabPage
                // 
                colorsTabPage.Controls.Add(palette15Panel);
                colorsTabPage.Controls.Add(lineWidthComboBox);
                colorsTabPage.Controls.Add(palette14Panel);
                colorsTabPage.Controls.Add(lineWidthLabel);
                colorsTabPage.Controls.Add(palette13Panel);
                colorsTabPage.Controls.Add(headingFontButton);
                colorsTabPage.Controls.Add(palette12Panel);
                colorsTabPage.Controls.Add(headingFontSampleLabel);
                colorsTabPage.Controls.Add(palette11Panel);
                colorsTabPage.Controls.Add(headingFontLabel);
                colorsTabPage.Controls.Add(palette10Panel);
                colorsTabPage.Controls.Add(smallFontButton);
                colorsTabPage.Controls.Add(palette9Panel);
                colorsTabPage.Controls.Add(smallFontSampleLabel);
                colorsTabPage.Controls.Add(palette8Panel);
                colorsTabPage.Controls.Add(smallFontLabel);
                colorsTabPage.Controls.Add(tinyFontButton);
                colorsTabPage.Controls.Add(tinyFontSampleLabel);
                colorsTabPage.Controls.Add(tinyFontLabel);
                colorsTabPage.Controls.Add(gridColorLabel);
                colorsTabPage.Controls.Add(gridColorPanel);
                colorsTabPage.Controls.Add(backColorLabel);
                colorsTabPage.Controls.Add(backColorPanel);
                colorsTabPage.Controls.Add(palette7Panel);
                colorsTabPage.Controls.Add(palette6Panel);
                colorsTabPage.Controls.Add(palette5Panel);
                colorsTabPage.Controls.Add(palette4Panel);
                colorsTabPage.Controls.Add(palette3Panel);
                colorsTabPage.Controls.Add(palette2Panel);
                colorsTabPage.Controls.Add(palette1Panel);
                colorsTabPage.Controls.Add(palette0Panel);
                colorsTabPage.Controls.Add(paletteLabel);
                colorsTabPage.Location = new Point(4, 29);
                colorsTabPage.Margin = new Padding(3, 4, 3, 4);
                colorsTabPage.Name = StringTable.GetString(157566);
                colorsTabPage.Padding = new Padding(3, 4, 3, 4);
                colorsTabPage.Size = new Size(704, 542);
                colorsTabPage.TabIndex = 1;
                colorsTabPage.Text = StringTable.GetString(157607);
                colorsTabPage.UseVisualStyleBackColor = true;
                // 
                // palette15Panel
                // 
                palette15Panel.BorderStyle = BorderStyle.FixedSingle;
                palette15Panel.Location = new Point(618, 62);
                palette15Panel.Margin = new Padding(3, 4, 3, 4);
                palette15Panel.Name = StringTable.GetString(157629);
                palette15Panel.Size = new Size(46, 30);
                palette15Panel.TabIndex = 8;
                palette15Panel.Click += ColorPanelClick;
                // 
                // lineWidthComboBox
                // 
                lineWidthComboBox.FormattingEnabled = true;
                lineWidthComboBox.Items.AddRange(new object[] { FeatureFlags.GetString2(164), FeatureFlags.GetString2(66916), FeatureFlags.GetString2(66672), FeatureFlags.GetString2(3268) });
                lineWidthComboBox.Location = new Point(254, 306);
                lineWidthComboBox.Margin = new Padding(3, 4, 3, 4);
                lineWidthComboBox.Name = StringTable.GetString(157667);
                lineWidthComboBox.Size = new Size(96, 28);
                lineWidthComboBox.TabIndex = 3;
                // 
                // palette14Panel
                // 
                palette14Panel.BorderStyle = BorderStyle.FixedSingle;
                palette14Panel.Location = new Point(566, 62);
                palette14Panel.Margin = new Padding(3, 4, 3, 4);
                palette14Panel.Name = StringTable.GetString(157678);
                palette14Panel.Size = new Size(46, 30);
                palette14Panel.TabIndex = 10;
                palette14Panel.Click += ColorPanelClick;
                // 
                // lineWidthLabel
                // 
                lineWidthLabel.AutoSize = true;
                lineWidthLabel.Location = new Point(22, 310);
                lineWidthLabel.Name = StringTable.GetString(157692);
                lineWidthLabel.Size = new Size(114, 20);
                lineWidthLabel.TabIndex = 0x11;
                lineWidthLabel.Tag = FeatureFlags.GetString2(67684);
                lineWidthLabel.Text = StringTable.GetString(157693);
                // 
                // palette13Panel
                // 
                palette13Panel.BorderStyle = BorderStyle.FixedSingle;
                palette13Panel.Location = new Point(514, 62);
                palette13Panel.Margin = new Padding(3, 4, 3, 4);
                palette13Panel.Name = StringTable.GetString(157740);
                palette13Panel.Size = new Size(46, 30);
                palette13Panel.TabIndex = 11;
                palette13Panel.Click += ColorPanelClick;
                // 
                // headingFontButton
                // 
                headingFontButton.Location = new Point(544, 259);
                headingFontButton.Margin = new Padding(3, 4, 3, 4);
                headingFontButton.Name = StringTable.GetString(157770);
                headingFontButton.Size = new Size(120, 34);
                headingFontButton.TabIndex = 2;
                headingFontButton.Tag = FeatureFlags.GetString2(67604);
                headingFontButton.Text = StringTable.GetString(157783);
                headingFontButton.UseVisualStyleBackColor = true;
                headingFontButton.Click += HeadingFontButtonClick;
                // 
                // palette12Panel
                // 
                palette12Panel.BorderStyle = BorderStyle.FixedSingle;
                palette12Panel.Location = new Point(462, 62);
                palette12Panel.Margin = new Padding(3, 4, 3, 4);
                palette12Panel.Name = StringTable.GetString(157824);
                palette12Panel.Size = new Size(46, 30);
                palette12Panel.TabIndex = 12;
                palette12Panel.Click += ColorPanelClick;
                // 
                // headingFontSampleLabel
                // 
                headingFontSampleLabel.AutoSize = true;
                headingFontSampleLabel.Location = new Point(254, 265);
                headingFontSampleLabel.Name = StringTable.GetString(157839);
                headingFontSampleLabel.Size = new Size(71, 20);
                headingFontSampleLabel.TabIndex = 15;
                headingFontSampleLabel.Text = StringTable.GetString(157877);
                // 
                // palette11Panel
                // 
                palette11Panel.BorderStyle = BorderStyle.FixedSingle;
                palette11Panel.Location = new Point(410, 62);
                palette11Panel.Margin = new Padding(3, 4, 3, 4);
                palette11Panel.Name = StringTable.GetString(157903);
                palette11Panel.Size = new Size(46, 30);
                palette11Panel.TabIndex = 9;
                palette11Panel.Click += ColorPanelClick;
                // 
                // headingFontLabel
                // 
                headingFontLabel.AutoSize = true;
                headingFontLabel.Location = new Point(22, 265);
                headingFontLabel.Name = StringTable.GetString(157928);
                headingFontLabel.Size = new Size(120, 20);
                headingFontLabel.TabIndex = 14;
                headingFontLabel.Tag = FeatureFlags.GetString2(67688);
                headingFontLabel.Text = StringTable.GetString(157943);
                // 
                // palette10Panel
                // 
                palette10Panel.BorderStyle = BorderStyle.FixedSingle;
                palette10Panel.Location = new Point(358, 62);
                palette10Panel.Margin = new Padding(3, 4, 3, 4);
                palette10Panel.Name = StringTable.GetString(157958);
                palette10Panel.Size = new Size(46, 30);
                palette10Panel.TabIndex = 6;
                palette10Panel.Click += ColorPanelClick;
                // 
                // smallFontButton
                // 
                smallFontButton.Location = new Point(544, 218);
                smallFontButton.Margin = new Padding(3, 4, 3, 4);
                smallFontButton.Name = StringTable.GetString(158006);
                smallFontButton.Size = new Size(120, 34);
                smallFontButton.TabIndex = 1;
                smallFontButton.Tag = FeatureFlags.GetString2(67604);
                smallFontButton.Text = StringTable.GetString(158020);
                smallFontButton.UseVisualStyleBackColor = true;
                smallFontButton.Click += SmallFontButtonClick;
                // 
                // palette9Panel
                // 
                palette9Panel.BorderStyle = BorderStyle.FixedSingle;
                palette9Panel.Location = new Point(306, 62);
                palette9Panel.Margin = new Padding(3, 4, 3, 4);
                palette9Panel.Name = StringTable.GetString(158036);
                palette9Panel.Size = new Size(46, 30);
                palette9Panel.TabIndex = 7;
                palette9Panel.Click += ColorPanelClick;
                // 
                // smallFontSampleLabel
                // 
                smallFontSampleLabel.AutoSize = true;
                smallFontSampleLabel.Location = new Point(254, 224);
                smallFontSampleLabel.Name = StringTable.GetString(158043);
                smallFontSampleLabel.Size = new Size(71, 20);
                smallFontSampleLabel.TabIndex = 12;
                smallFontSampleLabel.Text = StringTable.GetString(158062);
                // 
                // palette8Panel
                // 
                palette8Panel.BorderStyle = BorderStyle.FixedSingle;
                palette8Panel.Location = new Point(254, 62);
                palette8Panel.Margin = new Padding(3, 4, 3, 4);
                palette8Panel.Name = StringTable.GetString(158071);
                palette8Panel.Size = new Size(46, 30);
                palette8Panel.TabIndex = 5;
                palette8Panel.Click += ColorPanelClick;
                // 
                // smallFontLabel
                // 
                smallFontLabel.AutoSize = true;
                smallFontLabel.Location = new Point(22, 224);
                smallFontLabel.Name = StringTable.GetString(158085);
                smallFontLabel.Size = new Size(91, 20);
                smallFontLabel.TabIndex = 11;
                smallFontLabel.Tag = FeatureFlags.GetString2(67692);
                smallFontLabel.Text = StringTable.GetString(158119);
                // 
                // tinyFontButton
                // 
                tinyFontButton.Location = new Point(544, 176);
                tinyFontButton.Margin = new Padding(3, 4, 3, 4);
                tinyFontButton.Name = StringTable.GetString(158163);
                tinyFontButton.Size = new Size(120, 34);
                tinyFontButton.TabIndex = 0;
                tinyFontButton.Tag = FeatureFlags.GetString2(67604);
                tinyFontButton.Text = StringTable.GetString(158199);
                tinyFontButton.UseVisualStyleBackColor = true;
                tinyFontButton.Click += TinyFontButtonClick;
                // 
                // tinyFontSampleLabel
                // 
                tinyFontSampleLabel.AutoSize = true;
                tinyFontSampleLabel.Location = new Point(254, 182);
                tinyFontSampleLabel.Name = StringTable.GetString(158201);
                tinyFontSampleLabel.Size = new Size(71, 20);
                tinyFontSampleLabel.TabIndex = 9;
                tinyFontSampleLabel.Text = StringTable.GetString(158248);
                // 
                // tinyFontLabel
                // 
                tinyFontLabel.AutoSize = true;
                tinyFontLabel.Location = new Point(22, 182);
                tinyFontLabel.Name = StringTable.GetString(158289);
                tinyFontLabel.Size = new Size(91, 20);
                tinyFontLabel.TabIndex = 8;
                tinyFontLabel.Tag = FeatureFlags.GetString2(67696);
                tinyFontLabel.Text = StringTable.GetString(158301);
                // 
                // gridColorLabel
                // 
                gridColorLabel.AutoSize = true;
                gridColorLabel.Location = new Point(22, 144);
                gridColorLabel.Name = StringTable.GetString(158329);
                gridColorLabel.Size = new Size(80, 20);
                gridColorLabel.TabIndex = 7;
                gridColorLabel.Tag = FeatureFlags.GetString2(67700);
                gridColorLabel.Text = StringTable.GetString(158358);
                // 
                // gridColorPanel
                // 
                gridColorPanel.BorderStyle = BorderStyle.FixedSingle;
                gridColorPanel.Location = new Point(254, 141);
                gridColorPanel.Margin = new Padding(3, 4, 3, 4);
                gridColorPanel.Name = StringTable.GetString(158364);
                gridColorPanel.Size = new Size(46, 30);
                gridColorPanel.TabIndex = 6;
                gridColorPanel.Click += ColorPanelClick;
                // 
                // backColorLabel
                // 
                backColorLabel.AutoSize = true;
                backColorLabel.Location = new Point(22, 106);
                backColorLabel.Name = StringTable.GetString(158373);
                backColorLabel.Size = new Size(136, 20);
                backColorLabel.TabIndex = 5;
                backColorLabel.Tag = FeatureFlags.GetString2(67704);
                backColorLabel.Text = StringTable.GetString(158378);
                // 
                // backColorPanel
                // 
                backColorPanel.BorderStyle = BorderStyle.FixedSingle;
                backColorPanel.Location = new Point(254, 104);
                backColorPanel.Margin = new Padding(3, 4, 3, 4);
                backColorPanel.Name = StringTable.GetString(158386);
                backColorPanel.Size = new Size(46, 30);
                backColorPanel.TabIndex = 4;
                backColorPanel.Click += ColorPanelClick;
                // 
                // palette7Panel
                // 
                palette7Panel.BorderStyle = BorderStyle.FixedSingle;
                palette7Panel.Location = new Point(618, 25);
                palette7Panel.Margin = new Padding(3, 4, 3, 4);
                palette7Panel.Name = StringTable.GetString(158389);
                palette7Panel.Size = new Size(46, 30);
                palette7Panel.TabIndex = 4;
                palette7Panel.Click += ColorPanelClick;
                // 
                // palette6Panel
                // 
                palette6Panel.BorderStyle = BorderStyle.FixedSingle;
                palette6Panel.Location = new Point(566, 25);
                palette6Panel.Margin = new Padding(3, 4, 3, 4);
                palette6Panel.Name = StringTable.GetString(158428);
                palette6Panel.Size = new Size(46, 30);
                palette6Panel.TabIndex = 4;
                palette6Panel.Click += ColorPanelClick;
                // 
                // palette5Panel
                // 
                palette5Panel.BorderStyle = BorderStyle.FixedSingle;
                palette5Panel.Location = new Point(514, 25);
                palette5Panel.Margin = new Padding(3, 4, 3, 4);
                palette5Panel.Name = StringTable.GetString(158457);
                palette5Panel.Size = new Size(46, 30);
                palette5Panel.TabIndex = 4;
                palette5Panel.Click += ColorPanelClick;
                // 
                // palette4Panel
                // 
                palette4Panel.BorderStyle = BorderStyle.FixedSingle;
                palette4Panel.Location = new Point(462, 25);
                palette4Panel.Margin = new Padding(3, 4, 3, 4);
                palette4Panel.Name = StringTable.GetString(158483);
                palette4Panel.Size = new Size(46, 30);
                palette4Panel.TabIndex = 4;
                palette4Panel.Click += ColorPanelClick;
                // 
                // palette3Panel
                // 
                palette3Panel.BorderStyle = BorderStyle.FixedSingle;
                palette3Panel.Location = new Point(410, 25);
                palette3Panel.Margin = new Padding(3, 4, 3, 4);
                palette3Panel.Name = StringTable.GetString(158487);
                palette3Panel.Size = new Size(46, 30);
                palette3Panel.TabIndex = 4;
                palette3Panel.Click += ColorPanelClick;
                // 
                // palette2Panel
                // 
                palette2Panel.BorderStyle = BorderStyle.FixedSingle;
                palette2Panel.Location = new Point(358, 25);
                palette2Panel.Margin = new Padding(3, 4, 3, 4);
                palette2Panel.Name = StringTable.GetString(158526);
                palette2Panel.Size = new Size(46, 30);
                palette2Panel.TabIndex = 4;
                palette2Panel.Click += ColorPanelClick;
                // 
                // palette1Panel
                // 
                palette1Panel.BorderStyle = BorderStyle.FixedSingle;
                palette1Panel.Location = new Point(306, 25);
                palette1Panel.Margin = new Padding(3, 4, 3, 4);
                palette1Panel.Name = StringTable.GetString(158575);
                palette1Panel.Size = new Size(46, 30);
                palette1Panel.TabIndex = 4;
                palette1Panel.Click += ColorPanelClick;
                // 
                // palette0Panel
                // 
                palette0Panel.BorderStyle = BorderStyle.FixedSingle;
                palette0Panel.Location = new Point(254, 25);
                palette0Panel.Margin = new Padding(3, 4, 3, 4);
                palette0Panel.Name = StringTable.GetString(158604);
                palette0Panel.Size = new Size(46, 30);
                palette0Panel.TabIndex = 3;
                palette0Panel.Click += ColorPanelClick;
                // 
                // paletteLabel
                // 
                paletteLabel.AutoSize = true;
                paletteLabel.Location = new Point(22, 30);
                paletteLabel.Name = StringTable.GetString(158649);
                paletteLabel.Size = new Size(132, 20);
                paletteLabel.TabIndex = 2;
                paletteLabel.Tag = FeatureFlags.GetString2(67708);
                paletteLabel.Text = StringTable.GetString(158689);
                // 
                // optionsTabPage
                // 
                optionsTabPage.Controls.Add(compactGroupBox);
                optionsTabPage.Controls.Add(tracedGroupBox);
                optionsTabPage.Controls.Add(debugModeGroupBox);
                optionsTabPage.Controls.Add(lockedGroupBox);
                optionsTabPage.Controls.Add(hiddenGroupBox);
                optionsTabPage.Location = new Point(4, 29);
                optionsTabPage.Margin = new Padding(3, 4, 3, 4);
                optionsTabPage.Name = StringTable.GetString(158736);
                optionsTabPage.Padding = new Padding(3, 4, 3, 4);
                optionsTabPage.Size = new Size(704, 542);
                optionsTabPage.TabIndex = 3;
                optionsTabPage.Text = StringTable.GetString(158775);
                optionsTabPage.UseVisualStyleBackColor = true;
                // 
                // compactGroupBox
                // 
                compactGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                compactGroupBox.Controls.Add(compactOnRadioButton);
                compactGroupBox.Controls.Add(compactOffRadioButton);
                compactGroupBox.Location = new Point(17, 331);
                compactGroupBox.Name = StringTable.GetString(158808);
                compactGroupBox.Size = new Size(664, 70);
                compactGroupBox.TabIndex = 4;
                compactGroupBox.TabStop = false;
                // 
                // compactOnRadioButton
                // 
                compactOnRadioButton.AutoSize = true;
                compactOnRadioButton.Location = new Point(239, 33);
                compactOnRadioButton.Name = StringTable.GetString(158840);
                compactOnRadioButton.Size = new Size(64, 24);
                compactOnRadioButton.TabIndex = 1;
                compactOnRadioButton.TabStop = true;
                compactOnRadioButton.Text = StringTable.GetString(158854);
                compactOnRadioButton.UseVisualStyleBackColor = true;
                // 
                // compactOffRadioButton
                // 
                compactOffRadioButton.AutoSize = true;
                compactOffRadioButton.Location = new Point(23, 33);
                compactOffRadioButton.Name = StringTable.GetString(158857);
                compactOffRadioButton.Size = new Size(81, 24);
                compactOffRadioButton.TabIndex = 0;
                compactOffRadioButton.TabStop = true;
                compactOffRadioButton.Text = StringTable.GetString(158859);
                compactOffRadioButton.UseVisualStyleBackColor = true;
                // 
                // tracedGroupBox
                // 
                tracedGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                tracedGroupBox.Controls.Add(tracedOnRadioButton);
                tracedGroupBox.Controls.Add(tracedOffRadioButton);
                tracedGroupBox.Location = new Point(17, 255);
                tracedGroupBox.Name = StringTable.GetString(158876);
                tracedGroupBox.Size = new Size(664, 70);
                tracedGroupBox.TabIndex = 3;
                tracedGroupBox.TabStop = false;
                // 
                // tracedOnRadioButton
                // 
                tracedOnRadioButton.AutoSize = true;
                tracedOnRadioButton.Location = new Point(239, 33);
                tracedOnRadioButton.Name = StringTable.GetString(158914);
                tracedOnRadioButton.Size = new Size(79, 24);
                tracedOnRadioButton.TabIndex = 1;
                tracedOnRadioButton.TabStop = true;
                tracedOnRadioButton.Text = StringTable.GetString(158946);
                tracedOnRadioButton.UseVisualStyleBackColor = true;
                // 
                // tracedOffRadioButton
                // 
                tracedOffRadioButton.AutoSize = true;
                tracedOffRadioButton.Location = new Point(23, 33);
                tracedOffRadioButton.Name = StringTable.GetString(158955);
                tracedOffRadioButton.Size = new Size(93, 24);
                tracedOffRadioButton.TabIndex = 0;
                tracedOffRadioButton.TabStop = true;
                tracedOffRadioButton.Text = StringTable.GetString(158959);
                tracedOffRadioButton.UseVisualStyleBackColor = true;
                // 
                // debugModeGroupBox
                // 
                debugModeGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                debugModeGroupBox.Controls.Add(debugModeOnRadioButton);
                debugModeGroupBox.Controls.Add(debugModeOffRadioButton);
                debugModeGroupBox.Location = new Point(17, 179);
                debugModeGroupBox.Name = StringTable.GetString(158975);
                debugModeGroupBox.Size = new Size(664, 70);
                debugModeGroupBox.TabIndex = 2;
                debugModeGroupBox.TabStop = false;
                // 
                // debugModeOnRadioButton
                // 
                debugModeOnRadioButton.AutoSize = true;
                debugModeOnRadioButton.Location = new Point(239, 33);
                debugModeOnRadioButton.Name = StringTable.GetString(159002);
                debugModeOnRadioButton.Size = new Size(54, 24);
                debugModeOnRadioButton.TabIndex = 1;
                debugModeOnRadioButton.TabStop = true;
                debugModeOnRadioButton.Text = FeatureFlags.GetString2(67212);
                debugModeOnRadioButton.UseVisualStyleBackColor = true;
                // 
                // debugModeOffRadioButton
                // 
                debugModeOffRadioButton.AutoSize = true;
                debugModeOffRadioButton.Location = new Point(23, 33);
                debugModeOffRadioButton.Name = StringTable.GetString(159051);
                debugModeOffRadioButton.Size = new Size(57, 24);
                debugModeOffRadioButton.TabIndex = 0;
                debugModeOffRadioButton.TabStop = true;
                debugModeOffRadioButton.Text = FeatureFlags.GetString2(6208);
                debugModeOffRadioButton.UseVisualStyleBackColor = true;
                // 
                // lockedGroupBox
                // 
                lockedGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                lockedGroupBox.Controls.Add(lockedOnRadioButton);
                lockedGroupBox.Controls.Add(lockedOffRadioButton);
                lockedGroupBox.Location = new Point(17, 103);
                lockedGroupBox.Name = StringTable.GetString(159100);
                lockedGroupBox.Size = new Size(664, 70);
                lockedGroupBox.TabIndex = 1;
                lockedGroupBox.TabStop = false;
                // 
                // lockedOnRadioButton
                // 
                lockedOnRadioButton.AutoSize = true;
                lockedOnRadioButton.Location = new Point(239, 33);
                lockedOnRadioButton.Name = StringTable.GetString(159139);
                lockedOnRadioButton.Size = new Size(49, 24);
                lockedOnRadioButton.TabIndex = 1;
                lockedOnRadioButton.TabStop = true;
                lockedOnRadioButton.Text = FeatureFlags.GetString2(67208);
                lockedOnRadioButton.UseVisualStyleBackColor = true;
                // 
                // lockedOffRadioButton
                // 
                lockedOffRadioButton.AutoSize = true;
                lockedOffRadioButton.Location = new Point(23, 33);
                lockedOffRadioButton.Name = StringTable.GetString(159141);
                lockedOffRadioButton.Size = new Size(50, 24);
                lockedOffRadioButton.TabIndex = 0;
                lockedOffRadioButton.TabStop = true;
                lockedOffRadioButton.Text = FeatureFlags.GetString2(5708);
                lockedOffRadioButton.UseVisualStyleBackColor = true;
                // 
                // hiddenGroupBox
                // 
                hiddenGroupBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right;
                hiddenGroupBox.Controls.Add(hiddenOnRadioButton);
                hiddenGroupBox.Controls.Add(hiddenOffRadioButton);
                hiddenGroupBox.Location = new Point(17, 27);
                hiddenGroupBox.Name = StringTable.GetString(159155);
                hiddenGroupBox.Size = new Size(664, 70);
                hiddenGroupBox.TabIndex = 0;
                hiddenGroupBox.TabStop = false;
                // 
                // hiddenOnRadioButton
                // 
                hiddenOnRadioButton.AutoSize = true;
                hiddenOnRadioButton.Location = new Point(239, 33);
                hiddenOnRadioButton.Name = StringTable.GetString(159190);
                hiddenOnRadioButton.Size = new Size(89, 24);
                hiddenOnRadioButton.TabIndex = 1;
                hiddenOnRadioButton.TabStop = true;
                hiddenOnRadioButton.Text = StringTable.GetString(159223);
                hiddenOnRadioButton.UseVisualStyleBackColor = true;
                // 
                // hiddenOffRadioButton
                // 
                hiddenOffRadioButton.AutoSize = true;
                hiddenOffRadioButton.Location = new Point(23, 33);
                hiddenOffRadioButton.Name = StringTable.GetString(159241);
                hiddenOffRadioButton.Size = new Size(97, 24);
                hiddenOffRadioButton.TabIndex = 0;
                hiddenOffRadioButton.TabStop = true;
                hiddenOffRadioButton.Text = StringTable.GetString(159262);
                hiddenOffRadioButton.UseVisualStyleBackColor = true;
                // 
                // toolTip
                // 
                toolTip.AutoPopDelay = 20000;
                toolTip.InitialDelay = 500;
                toolTip.IsBalloon = true;
                toolTip.ReshowDelay = 100;
                // 
                // PortSettingsForm
                // 
                AcceptButton = okButton;
                AutoScaleDimensions = new SizeF(9f, 20f);
                AutoScaleMode = AutoScaleMode.Font;
                AutoSize = true;
                AutoSizeMode = AutoSizeMode.GrowAndShrink;
                CancelButton = cancelButton;
                ClientSize = new Size(738, 642);
                Controls.Add(tabControl);
                Controls.Add(cancelButton);
                Controls.Add(okButton);
                FormBorderStyle = FormBorderStyle.FixedDialog;
                Margin = new Padding(3, 4, 3, 4);
                Name = StringTable.GetString(159269);
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterParent;
                Text = StringTable.GetString(159281);
                FormClosing += FormClosingHandler;
                Shown += FormShownHandler;
                tabControl.ResumeLayout(false);
                generalTabPage.ResumeLayout(false);
                reportGroupBox.ResumeLayout(false);
                reportGroupBox.PerformLayout();
                generalGroupBox.ResumeLayout(false);
                generalGroupBox.PerformLayout();
                connectionTabPage.ResumeLayout(false);
                connectionTabPage.PerformLayout();
                connectionOptionsGroupBox.ResumeLayout(false);
                connectionOptionsGroupBox.PerformLayout();
                secondaryInterfaceGroupBox.ResumeLayout(false);
                secondaryInterfaceGroupBox.PerformLayout();
                primaryInterfaceGroupBox.ResumeLayout(false);
                primaryInterfaceGroupBox.PerformLayout();
                colorsTabPage.ResumeLayout(false);
                colorsTabPage.PerformLayout();
                optionsTabPage.ResumeLayout(false);
                compactGroupBox.ResumeLayout(false);
                compactGroupBox.PerformLayout();
                tracedGroupBox.ResumeLayout(false);
                tracedGroupBox.PerformLayout();
                debugModeGroupBox.ResumeLayout(false);
                debugModeGroupBox.PerformLayout();
                lockedGroupBox.ResumeLayout(false);
                lockedGroupBox.PerformLayout();
                hiddenGroupBox.ResumeLayout(false);
                hiddenGroupBox.PerformLayout();
                ResumeLayout(false);
            }
        }
    }
}
