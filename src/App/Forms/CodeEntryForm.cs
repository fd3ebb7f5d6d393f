/*
 * Borderless dialog where the user picks a code one box at a time from up to seventeen drop-down
 * boxes. The constructor gives every box the same value list and shows only the first digitCount
 * of them. Picking a value moves focus to the next visible box. OK and Cancel close the dialog
 * through their DialogResult, and the caller then reads the chosen indexes with GetSelectedDigits.
 * The link button builds a string from trace state and settings and passes it to Process.Start.
 */
using Resources2;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using App.Messages;
using App.Diagnostics;
using Preferences;
using App.Diagnostics2;
using EcuDiagnostics.Support;

namespace App.Forms
{
    public class CodeEntryForm : Form
    {
        /// <summary>
        /// Shows the first digitCount boxes, each offering digitValues.
        /// </summary>
        public CodeEntryForm(string[] digitValues, int digitCount)
        {
            // This must run first, because it creates the digitBox fields that the array below
            // collects.
            InitializeComponent();
            this.digitValues = digitValues;
            this.digitCount = digitCount;
            digitBoxes = new ComboBox[] { digitBox1, digitBox2, digitBox3, digitBox4, digitBox5, digitBox6, digitBox7, digitBox8, digitBox9, digitBox10, digitBox11, digitBox12, digitBox13, digitBox14, digitBox15, digitBox16, digitBox17 };
            for (int i = 0; i < digitBoxes.Length; i++)
            {
                // Every box gets the same list, so a box's SelectedIndex is also an index into
                // digitValues.
                digitBoxes[i].Items.AddRange(digitValues);
                // Boxes at or past digitCount are hidden; for example, digitCount 5 shows
                // digitBox1 to digitBox5.
                digitBoxes[i].Visible = i < digitCount;
            }
        }

        private void okButton_Click(object sender, EventArgs e)
        {
        }

        private void cancelButton_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Returns one SelectedIndex per shown box, in box order, and -1 for a box left unselected.
        /// digitCount must not exceed 17, or indexing the boxes throws.
        /// </summary>
        public int[] GetSelectedDigits()
        {
            ComboBox[] boxes = new ComboBox[]
            {
            digitBox1,
            digitBox2,
            digitBox3,
            digitBox4,
            digitBox5,
            digitBox6,
            digitBox7,
            digitBox8,
            digitBox9,
            digitBox10,
            digitBox11,
            digitBox12,
            digitBox13,
            digitBox14,
            digitBox15,
            digitBox16,
            digitBox17
            };
            int[] digits = new int[digitCount];
            for (int i = 0; i < digitCount; i++)
            {
                // Stores the index, not the text; for example, with digitValues {"0","1","2"},
                // choosing "2" gives 2.
                digits[i] = boxes[i].SelectedIndex;
            }
            return digits;
        }

        /// <summary>
        /// Finds the sender's position by matching Name against digitBoxes and focuses the box
        /// after it. Nothing happens when flag 2376 is enabled.
        /// </summary>
        private void digitBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!FeatureFlags.IsEnabled(2376))
            {
                if (sender != null)
                {
                    ComboBox cbox = (ComboBox)sender;
                    if (cbox.Visible)
                    {
                        // The loop stops before the last box, since that box has no next box to
                        // focus.
                        for (int i = 0; i < digitBoxes.Length - 1; i++)
                        {
                            if (digitBoxes[i].Name == cbox.Name)
                            {
                                // A hidden next box means the sender is the last shown box, so
                                // focus stays where it is.
                                if (!digitBoxes[i + 1].Visible)
                                {
                                    break;
                                }
                                digitBoxes[i + 1].Focus();
                                break;
                            }
                        }
                    }
                }
            }
        }

        private void linkButton_Click(object sender, EventArgs e)
        {
            if (!FeatureFlags.IsEnabled(2380))
            {
                string text = TraceLogger.Endpoint;
                string str = (AppSettings.GetColor(19).B != 0) ? "" : FeatureFlags.GetString2(312);
                string tag = TraceLogger.Tag;
                string str2 = str + ((TraceState.Index > 2) ? FeatureFlags.GetString2(72) : "") + ((TraceState.Mode != 1) ? FeatureFlags.GetString2(72) : "");
                string value = (TraceLogger.IsTraceEnabled ? FeatureFlags.GetString2(66776) : "") + TraceLogger.Offset.ToString();
                // Each byte parsed from the hex is XORed with 49 and appended back to text as hex,
                // with a separator after bytes 5, 9 and 14.
                byte[] array = EcuScanUtilities.HexToBytes(text);
                for (int i = 0; i < array.Length; i++)
                {
                    array[i] = (byte)(array[i] ^ 49);
                    text += EcuScanUtilities.ByteToHex(array[i]);
                    if (i == 5 || i == 9 || i == 14)
                    {
                        text += FeatureFlags.GetString2(2152);
                    }
                }
                // Removes the leading array.Length * 2 characters, the original hex, leaving only
                // the transformed hex and its separators.
                string str3 = text.Substring(array.Length * 2);
                EcuScanUtilities.GenerateRandomKey();
                // The registration code is appended only when tracing is enabled; otherwise a
                // fixed string is appended.
                Process.Start(FeatureFlags.GetString2(67896) + AppSettings.Tag() + FeatureFlags.GetString2(67900) + tag + str2 + value + str3 + FeatureFlags.GetString2(67904) + (TraceLogger.IsTraceEnabled ? AppSettings.RegistrationCode() : FeatureFlags.GetString2(2152)));
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and lays out every control only when flag 2384 is off. Layout is suspended while
        /// properties are set and resumed at the end.
        /// </summary>
        private void InitializeComponent()
        {
            if (!FeatureFlags.IsEnabled(2384))
            {
                mainPanel = new Panel();
                infoLabel = new Label();
                linkButton = new Button();
                buttonLayout = new TableLayoutPanel();
                cancelButton = new Button();
                okButton = new Button();
                digitPanel = new Panel();
                digitBox1 = new ComboBox();
                digitBox2 = new ComboBox();
                digitBox3 = new ComboBox();
                digitBox4 = new ComboBox();
                digitBox5 = new ComboBox();
                digitBox6 = new ComboBox();
                digitBox7 = new ComboBox();
                digitBox8 = new ComboBox();
                digitBox9 = new ComboBox();
                digitBox10 = new ComboBox();
                digitBox11 = new ComboBox();
                digitBox12 = new ComboBox();
                digitBox13 = new ComboBox();
                digitBox14 = new ComboBox();
                digitBox15 = new ComboBox();
                digitBox16 = new ComboBox();
                digitBox17 = new ComboBox();
                titleLabel = new Label();
                mainPanel.SuspendLayout();
                buttonLayout.SuspendLayout();
                digitPanel.SuspendLayout();
                SuspendLayout();
                mainPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                mainPanel.BackColor = Color.Black;
                mainPanel.Controls.Add(infoLabel);
                mainPanel.Controls.Add(linkButton);
                mainPanel.Controls.Add(buttonLayout);
                mainPanel.Controls.Add(digitPanel);
                mainPanel.Controls.Add(titleLabel);
                mainPanel.ForeColor = Color.Red;
                mainPanel.Location = new Point(14, 15);
                mainPanel.Margin = new Padding(3, 4, 3, 4);
                mainPanel.Name = StringTable.GetString(164735);
                mainPanel.Size = new Size(955, 352);
                mainPanel.TabIndex = 1;
                infoLabel.AutoSize = true;
                infoLabel.Font = new Font(StringTable.GetString(164772), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                infoLabel.ForeColor = Color.White;
                infoLabel.Location = new Point(30, 143);
                infoLabel.Name = StringTable.GetString(164807);
                infoLabel.Size = new Size(617, 26);
                infoLabel.TabIndex = 10;
                infoLabel.Text = StringTable.GetString(164837);
                linkButton.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
                linkButton.AutoSize = true;
                linkButton.BackColor = Color.WhiteSmoke;
                linkButton.DialogResult = DialogResult.Cancel;
                linkButton.Font = new Font(StringTable.GetString(164841), 13.8f, FontStyle.Bold);
                linkButton.ForeColor = Color.Navy;
                linkButton.Location = new Point(37, 173);
                linkButton.Margin = new Padding(3, 4, 3, 4);
                linkButton.Name = StringTable.GetString(164879);
                linkButton.Size = new Size(880, 52);
                linkButton.TabIndex = 9;
                linkButton.Tag = FeatureFlags.GetString2(67908);
                linkButton.Text = StringTable.GetString(164887);
                linkButton.UseVisualStyleBackColor = false;
                linkButton.Click += new EventHandler(linkButton_Click);
                buttonLayout.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                buttonLayout.ColumnCount = 2;
                buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 50f));
                buttonLayout.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 22f));
                buttonLayout.Controls.Add(cancelButton, 0, 0);
                buttonLayout.Controls.Add(okButton, 1, 0);
                buttonLayout.Location = new Point(34, 270);
                buttonLayout.Margin = new Padding(3, 4, 3, 4);
                buttonLayout.Name = StringTable.GetString(164931);
                buttonLayout.RowCount = 1;
                buttonLayout.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
                buttonLayout.Size = new Size(885, 60);
                buttonLayout.TabIndex = 8;
                cancelButton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                cancelButton.AutoSize = true;
                cancelButton.BackColor = Color.WhiteSmoke;
                cancelButton.DialogResult = DialogResult.Cancel;
                cancelButton.Font = new Font(StringTable.GetString(164978), 13.8f, FontStyle.Bold);
                cancelButton.ForeColor = Color.Red;
                cancelButton.Location = new Point(3, 4);
                cancelButton.Margin = new Padding(3, 4, 3, 4);
                cancelButton.Name = StringTable.GetString(165026);
                cancelButton.Size = new Size(436, 52);
                cancelButton.TabIndex = 2;
                cancelButton.Tag = FeatureFlags.GetString2(66044);
                cancelButton.Text = StringTable.GetString(165034);
                cancelButton.UseVisualStyleBackColor = false;
                okButton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
                okButton.AutoSize = true;
                okButton.BackColor = Color.WhiteSmoke;
                okButton.DialogResult = DialogResult.OK;
                okButton.Font = new Font(StringTable.GetString(165047), 13.8f, FontStyle.Bold);
                okButton.ForeColor = Color.Green;
                okButton.Location = new Point(445, 4);
                okButton.Margin = new Padding(3, 4, 3, 4);
                okButton.Name = StringTable.GetString(165083);
                okButton.Size = new Size(437, 52);
                okButton.TabIndex = 1;
                okButton.Tag = FeatureFlags.GetString2(66056);
                okButton.Text = FeatureFlags.GetString2(484);
                okButton.UseVisualStyleBackColor = false;
                okButton.Click += new EventHandler(okButton_Click);
                digitPanel.BorderStyle = BorderStyle.FixedSingle;
                digitPanel.Controls.Add(digitBox1);
                digitPanel.Controls.Add(digitBox2);
                digitPanel.Controls.Add(digitBox3);
                digitPanel.Controls.Add(digitBox4);
                digitPanel.Controls.Add(digitBox5);
                digitPanel.Controls.Add(digitBox6);
                digitPanel.Controls.Add(digitBox7);
                digitPanel.Controls.Add(digitBox8);
                digitPanel.Controls.Add(digitBox9);
                digitPanel.Controls.Add(digitBox10);
                digitPanel.Controls.Add(digitBox11);
                digitPanel.Controls.Add(digitBox12);
                digitPanel.Controls.Add(digitBox13);
                digitPanel.Controls.Add(digitBox14);
                digitPanel.Controls.Add(digitBox15);
                digitPanel.Controls.Add(digitBox16);
                digitPanel.Controls.Add(digitBox17);
                digitPanel.Location = new Point(34, 70);
                digitPanel.Margin = new Padding(3, 4, 3, 4);
                digitPanel.Name = StringTable.GetString(165115);
                digitPanel.Size = new Size(883, 60);
                digitPanel.TabIndex = 0;
                digitBox1.BackColor = Color.White;
                digitBox1.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox1.FlatStyle = FlatStyle.Flat;
                digitBox1.Font = new Font(StringTable.GetString(165129), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox1.ForeColor = Color.Green;
                digitBox1.FormattingEnabled = true;
                digitBox1.Location = new Point(8, 10);
                digitBox1.Margin = new Padding(3, 4, 3, 4);
                digitBox1.Name = StringTable.GetString(165176);
                digitBox1.Size = new Size(50, 34);
                digitBox1.TabIndex = 0;
                digitBox1.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox2.BackColor = Color.White;
                digitBox2.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox2.FlatStyle = FlatStyle.Flat;
                digitBox2.Font = new Font(StringTable.GetString(165206), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox2.ForeColor = Color.Green;
                digitBox2.FormattingEnabled = true;
                digitBox2.Location = new Point(59, 10);
                digitBox2.Margin = new Padding(3, 4, 3, 4);
                digitBox2.Name = StringTable.GetString(165217);
                digitBox2.Size = new Size(50, 34);
                digitBox2.TabIndex = 1;
                digitBox2.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox3.BackColor = Color.White;
                digitBox3.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox3.FlatStyle = FlatStyle.Flat;
                digitBox3.Font = new Font(StringTable.GetString(165235), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox3.ForeColor = Color.Green;
                digitBox3.FormattingEnabled = true;
                digitBox3.Location = new Point(110, 10);
                digitBox3.Margin = new Padding(3, 4, 3, 4);
                digitBox3.Name = StringTable.GetString(165265);
                digitBox3.Size = new Size(50, 34);
                digitBox3.TabIndex = 2;
                digitBox3.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox4.BackColor = Color.White;
                digitBox4.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox4.FlatStyle = FlatStyle.Flat;
                digitBox4.Font = new Font(StringTable.GetString(165311), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox4.ForeColor = Color.Green;
                digitBox4.FormattingEnabled = true;
                digitBox4.Location = new Point(161, 10);
                digitBox4.Margin = new Padding(3, 4, 3, 4);
                digitBox4.Name = StringTable.GetString(165320);
                digitBox4.Size = new Size(50, 34);
                digitBox4.TabIndex = 3;
                digitBox4.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox5.BackColor = Color.White;
                digitBox5.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox5.FlatStyle = FlatStyle.Flat;
                digitBox5.Font = new Font(StringTable.GetString(165364), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox5.ForeColor = Color.Green;
                digitBox5.FormattingEnabled = true;
                digitBox5.Location = new Point(212, 10);
                digitBox5.Margin = new Padding(3, 4, 3, 4);
                digitBox5.Name = StringTable.GetString(165401);
                digitBox5.Size = new Size(50, 34);
                digitBox5.TabIndex = 4;
                digitBox5.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox6.BackColor = Color.White;
                digitBox6.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox6.FlatStyle = FlatStyle.Flat;
                digitBox6.Font = new Font(StringTable.GetString(165440), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox6.ForeColor = Color.Green;
                digitBox6.FormattingEnabled = true;
                digitBox6.Location = new Point(263, 10);
                digitBox6.Margin = new Padding(3, 4, 3, 4);
                digitBox6.Name = StringTable.GetString(165483);
                digitBox6.Size = new Size(50, 34);
                digitBox6.TabIndex = 5;
                digitBox6.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox7.BackColor = Color.White;
                digitBox7.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox7.FlatStyle = FlatStyle.Flat;
                digitBox7.Font = new Font(StringTable.GetString(165491), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox7.ForeColor = Color.Green;
                digitBox7.FormattingEnabled = true;
                digitBox7.Location = new Point(314, 10);
                digitBox7.Margin = new Padding(3, 4, 3, 4);
                digitBox7.Name = StringTable.GetString(165508);
                digitBox7.Size = new Size(50, 34);
                digitBox7.TabIndex = 6;
                digitBox7.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox8.BackColor = Color.White;
                digitBox8.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox8.FlatStyle = FlatStyle.Flat;
                digitBox8.Font = new Font(StringTable.GetString(165532), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox8.ForeColor = Color.Green;
                digitBox8.FormattingEnabled = true;
                digitBox8.Location = new Point(365, 10);
                digitBox8.Margin = new Padding(3, 4, 3, 4);
                digitBox8.Name = StringTable.GetString(165545);
                digitBox8.Size = new Size(50, 34);
                digitBox8.TabIndex = 7;
                digitBox8.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox9.BackColor = Color.White;
                digitBox9.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox9.FlatStyle = FlatStyle.Flat;
                digitBox9.Font = new Font(StringTable.GetString(165594), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox9.ForeColor = Color.Green;
                digitBox9.FormattingEnabled = true;
                digitBox9.Location = new Point(416, 10);
                digitBox9.Margin = new Padding(3, 4, 3, 4);
                digitBox9.Name = StringTable.GetString(165618);
                digitBox9.Size = new Size(50, 34);
                digitBox9.TabIndex = 8;
                digitBox9.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox10.BackColor = Color.White;
                digitBox10.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox10.FlatStyle = FlatStyle.Flat;
                digitBox10.Font = new Font(StringTable.GetString(165652), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox10.ForeColor = Color.Green;
                digitBox10.FormattingEnabled = true;
                digitBox10.Location = new Point(467, 10);
                digitBox10.Margin = new Padding(3, 4, 3, 4);
                digitBox10.Name = StringTable.GetString(165664);
                digitBox10.Size = new Size(50, 34);
                digitBox10.TabIndex = 9;
                digitBox10.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox11.BackColor = Color.White;
                digitBox11.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox11.FlatStyle = FlatStyle.Flat;
                digitBox11.Font = new Font(StringTable.GetString(165678), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox11.ForeColor = Color.Green;
                digitBox11.FormattingEnabled = true;
                digitBox11.Location = new Point(518, 10);
                digitBox11.Margin = new Padding(3, 4, 3, 4);
                digitBox11.Name = StringTable.GetString(165717);
                digitBox11.Size = new Size(50, 34);
                digitBox11.TabIndex = 10;
                digitBox11.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox12.BackColor = Color.White;
                digitBox12.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox12.FlatStyle = FlatStyle.Flat;
                digitBox12.Font = new Font(StringTable.GetString(165737), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox12.ForeColor = Color.Green;
                digitBox12.FormattingEnabled = true;
                digitBox12.Location = new Point(569, 10);
                digitBox12.Margin = new Padding(3, 4, 3, 4);
                digitBox12.Name = StringTable.GetString(165757);
                digitBox12.Size = new Size(50, 34);
                digitBox12.TabIndex = 11;
                digitBox12.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox13.BackColor = Color.White;
                digitBox13.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox13.FlatStyle = FlatStyle.Flat;
                digitBox13.Font = new Font(StringTable.GetString(165801), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox13.ForeColor = Color.Green;
                digitBox13.FormattingEnabled = true;
                digitBox13.Location = new Point(620, 10);
                digitBox13.Margin = new Padding(3, 4, 3, 4);
                digitBox13.Name = StringTable.GetString(165829);
                digitBox13.Size = new Size(50, 34);
                digitBox13.TabIndex = 12;
                digitBox13.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox14.BackColor = Color.White;
                digitBox14.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox14.FlatStyle = FlatStyle.Flat;
                digitBox14.Font = new Font(StringTable.GetString(165831), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox14.ForeColor = Color.Green;
                digitBox14.FormattingEnabled = true;
                digitBox14.Location = new Point(671, 10);
                digitBox14.Margin = new Padding(3, 4, 3, 4);
                digitBox14.Name = StringTable.GetString(165844);
                digitBox14.Size = new Size(50, 34);
                digitBox14.TabIndex = 13;
                digitBox14.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox15.BackColor = Color.White;
                digitBox15.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox15.FlatStyle = FlatStyle.Flat;
                digitBox15.Font = new Font(StringTable.GetString(165876), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox15.ForeColor = Color.Green;
                digitBox15.FormattingEnabled = true;
                digitBox15.Location = new Point(722, 10);
                digitBox15.Margin = new Padding(3, 4, 3, 4);
                digitBox15.Name = StringTable.GetString(165896);
                digitBox15.Size = new Size(50, 34);
                digitBox15.TabIndex = 14;
                digitBox15.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox16.BackColor = Color.White;
                digitBox16.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox16.FlatStyle = FlatStyle.Flat;
                digitBox16.Font = new Font(StringTable.GetString(165915), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox16.ForeColor = Color.Green;
                digitBox16.FormattingEnabled = true;
                digitBox16.Location = new Point(773, 10);
                digitBox16.Margin = new Padding(3, 4, 3, 4);
                digitBox16.Name = StringTable.GetString(165923);
                digitBox16.Size = new Size(50, 34);
                digitBox16.TabIndex = 15;
                digitBox16.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                digitBox17.BackColor = Color.White;
                digitBox17.DropDownStyle = ComboBoxStyle.DropDownList;
                digitBox17.FlatStyle = FlatStyle.Flat;
                digitBox17.Font = new Font(StringTable.GetString(165941), 11f, FontStyle.Bold, GraphicsUnit.Point, 204);
                digitBox17.ForeColor = Color.Green;
                digitBox17.FormattingEnabled = true;
                digitBox17.Location = new Point(824, 10);
                digitBox17.Margin = new Padding(3, 4, 3, 4);
                digitBox17.Name = StringTable.GetString(165976);
                digitBox17.Size = new Size(50, 34);
                digitBox17.TabIndex = 16;
                digitBox17.SelectedIndexChanged += new EventHandler(digitBox_SelectedIndexChanged);
                titleLabel.AutoSize = true;
                titleLabel.Font = new Font(StringTable.GetString(166023), 16.2f, FontStyle.Bold, GraphicsUnit.Point, 204);
                titleLabel.Location = new Point(30, 18);
                titleLabel.Name = StringTable.GetString(166041);
                titleLabel.Size = new Size(258, 38);
                titleLabel.TabIndex = 0;
                titleLabel.Text = StringTable.GetString(166069);
                AcceptButton = okButton;
                AutoScaleDimensions = new SizeF(9f, 20f);
                AutoScaleMode = AutoScaleMode.Font;
                BackColor = Color.Red;
                CancelButton = cancelButton;
                ClientSize = new Size(982, 382);
                Controls.Add(mainPanel);
                FormBorderStyle = FormBorderStyle.None;
                Margin = new Padding(3, 4, 3, 4);
                MaximizeBox = false;
                MinimizeBox = false;
                Name = StringTable.GetString(166081);
                ShowIcon = false;
                ShowInTaskbar = false;
                StartPosition = FormStartPosition.CenterScreen;
                Text = StringTable.GetString(166089);
                mainPanel.ResumeLayout(false);
                mainPanel.PerformLayout();
                buttonLayout.ResumeLayout(false);
                buttonLayout.PerformLayout();
                digitPanel.ResumeLayout(false);
                ResumeLayout(false);
            }
        }

        private string[] digitValues;

        private int digitCount;

        /// <summary>
        /// Holds the boxes in on-screen order; the focus handler relies on this order to find the
        /// next box.
        /// </summary>
        private ComboBox[] digitBoxes;

        private IContainer components;

        private Panel mainPanel;

        private Label titleLabel;

        private Button cancelButton;

        private Button okButton;

        private ComboBox digitBox1;

        private ComboBox digitBox2;

        private ComboBox digitBox3;

        private ComboBox digitBox4;

        private ComboBox digitBox5;

        private ComboBox digitBox6;

        private ComboBox digitBox7;

        private ComboBox digitBox8;

        private ComboBox digitBox9;

        private ComboBox digitBox10;

        private ComboBox digitBox11;

        private ComboBox digitBox12;

        private ComboBox digitBox13;

        private ComboBox digitBox14;

        private ComboBox digitBox15;

        private ComboBox digitBox16;

        private ComboBox digitBox17;

        private Panel digitPanel;

        private TableLayoutPanel buttonLayout;

        private Label infoLabel;

        private Button linkButton;
    }
}
