/*
 * Shows the details of one entry of the channel set returned by TraceLogger.CurrentRecord() and
 * lets the user edit that entry's four channel flags and its interval. The Paint handler does the
 * refresh: on each repaint it rereads the current record, sets which channel boxes are visible,
 * enables or disables the option box, and rewrites the value and limit labels. The check box and
 * combo box handlers write straight back into that shared record, so the panel keeps no copy of
 * the data. The constructor's index selects the same slot in Entries, ChannelFlags, Units, Minimum
 * and Maximum.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Resources2;
using Preferences;
using App.Diagnostics2;
using Localization;
using App.Recording;

namespace App.Details
{
    public class ItemDetailPanel : Panel
    {
        private Label detailLabel;
        private Label lowerLimitLabel;
        private Label upperLimitLabel;
        private CheckBox channel1CheckBox;
        private CheckBox channel2CheckBox;
        private CheckBox channel3CheckBox;
        private CheckBox channel4CheckBox;
        private Label titleLabel;
        private ComboBox optionComboBox;

        /// <summary>
        /// Holds the last Enabled value given to optionComboBox, so the box is only touched when
        /// TraceLogger.IsEnabled changes; the code keeps it the opposite of IsEnabled.
        /// </summary>
        private bool optionEnabled = true;
        /// <summary>
        /// Zero-based position of this panel's entry; every lookup into the current record uses it.
        /// </summary>
        private int index;

        public ItemDetailPanel(int index)
        {
            optionEnabled = true;
            this.index = index;
            InitializeComponent();
        }

        void OnPanelPaint(object e, PaintEventArgs s)
        {
            if (FeatureFlags.IsEnabled(2428))
                return;
            // The record is fetched again on each repaint; if it is null, too short for index, or
            // holds null at index, the controls keep what they last showed.
            ChannelSet channelSet = TraceLogger.CurrentRecord();
           
            if (channelSet == null)
            {
                return;
            }

            if (channelSet.Entries.Count <= index)
            {
                return;
            }

            if (channelSet.Entries[index] == null)
            {
                return;
            }

            try
            {
                // True when the entry's Format starts with any of six strings from
                // FeatureFlags.GetString2; only then are channel boxes and limits shown.
                bool hasChannels = channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(52)) ||
                        channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(108)) ||
                        channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(68008)) ||
                        channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(3276)) ||
                        channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(3292)) ||
                        channelSet.Entries[index].Format.StartsWith(FeatureFlags.GetString2(3300));

                // Box n shows only when LayoutIndex is greater than n - 1. For example,
                // LayoutIndex 2 shows boxes 1 and 2.
                this.channel1CheckBox.Visible = channelSet.LayoutIndex > 0 & hasChannels;
                this.channel2CheckBox.Visible = channelSet.LayoutIndex > 1 & hasChannels;
                this.channel3CheckBox.Visible = channelSet.LayoutIndex > 2 & hasChannels;
                this.channel4CheckBox.Visible = channelSet.LayoutIndex > 3 & hasChannels;

                // Runs only when the two are out of step. For example, with optionEnabled true and
                // IsEnabled true, optionEnabled becomes false and the combo box is disabled; the
                // next repaint compares false with true and does nothing.
                if (optionEnabled == TraceLogger.IsEnabled)
                {
                    optionEnabled = !TraceLogger.IsEnabled;
                    optionComboBox.Enabled = optionEnabled;
                }

                // Formats without channels have all four boxes hidden, so their flags are cleared
                // during painting; a flag set earlier through a box does not outlive a repaint
                // once the format has no channels.
                if (!hasChannels)
                {
                    channelSet.ChannelFlags[index][0] = false;
                    channelSet.ChannelFlags[index][1] = false;
                    channelSet.ChannelFlags[index][2] = false;
                    channelSet.ChannelFlags[index][3] = false;
                }
                

                // An unselected entry leaves detailLabel with its previous text rather than
                // clearing it.
                if (channelSet.Entries[index].IsSelected == true)
                {
                    this.detailLabel.Text = channelSet.Entries[index].GetValue() + FeatureFlags.GetString2(44) + channelSet.Units[index];
                }

                // Limits show only when Minimum is not empty and the entry has channels; otherwise
                // both labels are blanked. Minimum and Maximum are both read at index, so an index
                // past either list throws and is caught below.
                if (channelSet != null && channelSet.Minimum.Count > 0 & hasChannels)
                {
                    this.lowerLimitLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(68012)) + FeatureFlags.GetString2(1344) + channelSet.Minimum[index];
                    this.upperLimitLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(68016)) + FeatureFlags.GetString2(1344) + channelSet.Maximum[index];
                }
                else
                {
                    this.lowerLimitLabel.Text = "";
                    this.upperLimitLabel.Text = "";
                }
            }
            catch (Exception)
            {
                // Any exception in the refresh is logged at level 1, and the controls keep
                // whatever was set before the throw.
                TraceLogger.AppendLog(FeatureFlags.GetString2(68020), 1);
            }

        }

        /// <summary>
        /// Builds the labels, four channel boxes and option box at fixed pixel positions, wires
        /// their handlers and hooks OnPanelPaint. When FeatureFlags.IsEnabled(2432) is true nothing
        /// is created or wired, so the panel stays empty and none of its handlers run.
        /// </summary>
        void InitializeComponent()
        {

            if (FeatureFlags.IsEnabled(2432))
                return;
            this.titleLabel = new Label();
            this.detailLabel = new Label();
            this.lowerLimitLabel = new Label();
            this.upperLimitLabel = new Label();
            this.channel1CheckBox = new CheckBox();
            this.channel2CheckBox = new CheckBox();
            this.channel3CheckBox = new CheckBox();
            this.channel4CheckBox = new CheckBox();
            this.optionComboBox = new ComboBox();
            this.SuspendLayout();

            // titleLabel
            this.titleLabel.AutoSize = true;
            this.titleLabel.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.titleLabel.Location = new Point(2, 2);
            this.titleLabel.Name = FeatureFlags.GetString2(68024);
            this.titleLabel.Size = new Size(208, 18);
            this.titleLabel.TabIndex = 0;
            this.titleLabel.Text = FeatureFlags.GetString2(68028);


            // detailLabel 
            this.detailLabel.AutoSize = true;
            this.detailLabel.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 10F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            this.detailLabel.Location = new Point(2, 30);
            this.detailLabel.Name = FeatureFlags.GetString2(68032);
            this.detailLabel.Size = new Size(76, 17);
            this.detailLabel.TabIndex = 0;
            this.detailLabel.Text = FeatureFlags.GetString2(68036);


            // lowerLimitLabel

            this.lowerLimitLabel.AutoSize = true;
            this.lowerLimitLabel.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.lowerLimitLabel.Location = new Point(122, 24);
            this.lowerLimitLabel.Name = FeatureFlags.GetString2(68040);
            this.lowerLimitLabel.Size = new Size(78, 13);
            this.lowerLimitLabel.TabIndex = 0;
            this.lowerLimitLabel.Text = FeatureFlags.GetString2(68044);


            // upperLimitLabel
            this.upperLimitLabel.AutoSize = true;
            this.upperLimitLabel.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.upperLimitLabel.Location = new Point(122, 38);
            this.upperLimitLabel.Name = FeatureFlags.GetString2(68048);
            this.upperLimitLabel.Size = new Size(78, 13);
            this.upperLimitLabel.TabIndex = 0;
            this.upperLimitLabel.Text = FeatureFlags.GetString2(68052);


            // channel1CheckBox
    
            this.channel1CheckBox.AutoSize = true;
            this.channel1CheckBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.channel1CheckBox.Location = new Point(5, 54);
            this.channel1CheckBox.Name = FeatureFlags.GetString2(68056);
            this.channel1CheckBox.Size = new Size(38, 20);
            this.channel1CheckBox.TabIndex = 0;
            this.channel1CheckBox.Text = FeatureFlags.GetString2(164);
            this.channel1CheckBox.UseVisualStyleBackColor = true;
            this.channel1CheckBox.CheckedChanged += new EventHandler(OnChannel1CheckedChanged);

            // channel2CheckBox

            this.channel2CheckBox.AutoSize = true;
            this.channel2CheckBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.channel2CheckBox.Location = new Point(45, 54);
            this.channel2CheckBox.Name = FeatureFlags.GetString2(68060);
            this.channel2CheckBox.Size = new Size(38, 20);
            this.channel2CheckBox.TabIndex = 0;
            this.channel2CheckBox.Text = FeatureFlags.GetString2(66916);
            this.channel2CheckBox.UseVisualStyleBackColor = true;
            this.channel2CheckBox.CheckedChanged += new EventHandler(OnChannel2CheckedChanged);


            // channel3CheckBox

            this.channel3CheckBox.AutoSize = true;
            this.channel3CheckBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.channel3CheckBox.Location = new Point(85, 54);
            this.channel3CheckBox.Name = FeatureFlags.GetString2(68064);
            this.channel3CheckBox.Size = new Size(38, 20);
            this.channel3CheckBox.TabIndex = 0;
            this.channel3CheckBox.Text = FeatureFlags.GetString2(66672);
            this.channel3CheckBox.UseVisualStyleBackColor = true;
            this.channel3CheckBox.CheckedChanged += new EventHandler(OnChannel3CheckedChanged);

            // channel4CheckBox
            this.channel4CheckBox.AutoSize = true;
            this.channel4CheckBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.channel4CheckBox.Location = new Point(125, 54);
            this.channel4CheckBox.Name = FeatureFlags.GetString2(68068);
            this.channel4CheckBox.Size = new Size(38, 20);
            this.channel4CheckBox.TabIndex = 0;
            this.channel4CheckBox.Text = FeatureFlags.GetString2(3268);
            this.channel4CheckBox.UseVisualStyleBackColor = true;
            this.channel4CheckBox.CheckedChanged += new EventHandler(OnChannel4CheckedChanged);

            //optionComboBox
            this.optionComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            this.optionComboBox.Font = new Font(AppSettings.SubHeaderFont().FontFamily, 5F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            this.optionComboBox.FormattingEnabled = true;
            this.optionComboBox.Items.AddRange(new object[] { FeatureFlags.GetString2(164), FeatureFlags.GetString2(66916), FeatureFlags.GetString2(66920), FeatureFlags.GetString2(3964), FeatureFlags.GetString2(68072) });
            this.optionComboBox.Location = new Point(165, 54);
            this.optionComboBox.Name = FeatureFlags.GetString2(68076);
            this.optionComboBox.Size = new Size(45, 20);
            this.optionComboBox.TabIndex = 0;
            this.optionComboBox.FlatStyle = FlatStyle.Flat;
            this.optionComboBox.BackColor = Color.FromArgb(248, 248, 168);
            this.optionComboBox.Tag = "";
            this.optionComboBox.SelectedIndexChanged += new EventHandler(OnOptionChanged);

            this.Controls.Add(this.titleLabel);
            this.Controls.Add(this.detailLabel);
            this.Controls.Add(this.lowerLimitLabel);
            this.Controls.Add(this.upperLimitLabel);
            this.Controls.Add(this.channel1CheckBox);
            this.Controls.Add(this.channel2CheckBox);
            this.Controls.Add(this.channel3CheckBox);
            this.Controls.Add(this.channel4CheckBox);
            this.Controls.Add(this.optionComboBox);
            this.Paint += new PaintEventHandler(OnPanelPaint);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// Copies box 1's state into column 0 of this entry's flags and sets TraceLogger.IsSealed;
        /// the handlers for boxes 2 to 4 do the same for columns 1 to 3. A null record or an index
        /// past Entries leaves both untouched, and other exceptions are logged.
        /// </summary>
        void OnChannel1CheckedChanged(object e, EventArgs s)
        {
            try
            {
                ChannelSet channelSet = TraceLogger.CurrentRecord();

                if (channelSet == null)
                {
                    return;
                }

                if (channelSet.Entries.Count <= this.index)
                {
                    return;
                }

                channelSet.ChannelFlags[index][0] = this.channel1CheckBox.Checked;
                TraceLogger.IsSealed = true;
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(68080), 1);
            }
        }

        void OnChannel2CheckedChanged(object e, EventArgs s)
        {
            try
            {
                ChannelSet channelSet = TraceLogger.CurrentRecord();

                if (channelSet == null)
                {
                    return;
                }

                if (channelSet.Entries.Count <= this.index)
                {
                    return;
                }

                channelSet.ChannelFlags[index][1] = this.channel2CheckBox.Checked;
                TraceLogger.IsSealed = true;
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(68084), 1);
            }
        }

        void OnChannel3CheckedChanged(object e, EventArgs s)
        {
            try
            {
                ChannelSet channelSet = TraceLogger.CurrentRecord();

                if (channelSet == null)
                {
                    return;
                }

                if (channelSet.Entries.Count <= this.index)
                {
                    return;
                }

                channelSet.ChannelFlags[index][2] = this.channel3CheckBox.Checked;
                TraceLogger.IsSealed = true;
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(68088), 1);
            }
        }

        void OnChannel4CheckedChanged(object e, EventArgs s)
        {
            try
            {
                ChannelSet channelSet = TraceLogger.CurrentRecord();

                if (channelSet == null)
                {
                    return;
                }

                if (channelSet.Entries.Count <= this.index)
                {
                    return;
                }

                channelSet.ChannelFlags[index][3] = this.channel4CheckBox.Checked;
                TraceLogger.IsSealed = true;
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(68092), 1);
            }
        }

        /// <summary>
        /// Interval is parsed from the selected item's text. A null selection or non-numeric text
        /// throws, is logged, and leaves Interval unchanged.
        /// </summary>
        void OnOptionChanged(object e, EventArgs s)
        {
            try
            {
                ChannelSet channelSet = TraceLogger.CurrentRecord();

                if (channelSet == null)
                {
                    return;
                }

                if (channelSet.Entries.Count <= this.index)
                {
                    return;
                }

                // Unlike the check box handlers, this does not set TraceLogger.IsSealed.
                channelSet.Entries[index].Interval = Convert.ToInt32(optionComboBox.SelectedItem.ToString());
            }
            catch (Exception)
            {
                TraceLogger.AppendLog(FeatureFlags.GetString2(68096), 1);
            }
        }
    }
}
