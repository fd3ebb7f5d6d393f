/*
 * Shows a fixed-size disclaimer dialog. The constructor builds the controls, then loads rich text
 * from a resource into a read-only box. Links inside that text and the two navy labels are opened
 * with Process.Start. OK is the accept button and returns DialogResult.OK. Pressing it stores the
 * check box state, checked by default, through AppSettings.SetVisibleOnStart.
 */
using Preferences;
using Resources2;
using App.Messages;
using DisclaimerDialogs.Properties;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace DisclaimerDialogs
{
    public class DisclaimerForm : Form
    {
        private IContainer components;
        private CheckBox acceptCheckBox;
        private Button okButton;
        private Panel disclaimerPanel;
        private RichTextBox disclaimerRichTextBox;
        private TextBox warningTextBox;
        private Label firstWarningLabel;
        private Label secondWarningLabel;
        private Label firstLinkLabel;
        private Label secondLinkLabel;

        public DisclaimerForm()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which creates the rich text box and leaves its text
            // empty.
            this.disclaimerRichTextBox.Rtf = Resources.StringDisclaimer;
        }

        private void OnOkClick(object sender, EventArgs e)
        {
            // Only the OK button writes this setting, so closing the dialog any other way leaves
            // the stored value unchanged.
            AppSettings.SetVisibleOnStart(this.acceptCheckBox.Checked);
        }

        private void OnDisclaimerLinkClicked(object sender, LinkClickedEventArgs e)
        {
            // The link text taken from the RTF goes unchanged to the shell.
            Process.Start(e.LinkText);
        }

        private void OnFirstLinkClick(object sender, MouseEventArgs e)
        {
            Process.Start(FeatureFlags.GetString2(66068));
        }

        private void OnSecondLinkClick(object sender, MouseEventArgs e)
        {
            Process.Start(FeatureFlags.GetString2(66072));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && this.components != null)
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            if (FeatureFlags.IsEnabled(1848))
            {
                return;
            }
            this.acceptCheckBox = new CheckBox();
            this.okButton = new Button();
            this.disclaimerPanel = new Panel();
            this.disclaimerRichTextBox = new RichTextBox();
            this.warningTextBox = new TextBox();
            this.firstWarningLabel = new Label();
            this.secondWarningLabel = new Label();
            this.firstLinkLabel = new Label();
            this.secondLinkLabel = new Label();
            this.disclaimerPanel.SuspendLayout();
            base.SuspendLayout();
            this.acceptCheckBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.acceptCheckBox.AutoSize = true;
            this.acceptCheckBox.Checked = true;
            this.acceptCheckBox.CheckState = CheckState.Checked;
            this.acceptCheckBox.Location = new Point(12, 450);
            this.acceptCheckBox.Name = StringTable.GetString(102936);
            this.acceptCheckBox.Size = new Size(244, 20);
            this.acceptCheckBox.TabIndex = 0;
            this.acceptCheckBox.Text = StringTable.GetString(102983);
            this.acceptCheckBox.UseVisualStyleBackColor = true;
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(465, 445);
            this.okButton.Name = StringTable.GetString(103008);
            this.okButton.Size = new Size(97, 27);
            this.okButton.TabIndex = 1;
            this.okButton.Text = StringTable.GetString(103036);
            this.okButton.UseVisualStyleBackColor = true;
            this.okButton.Click += this.OnOkClick;
            this.disclaimerPanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.disclaimerPanel.BorderStyle = BorderStyle.FixedSingle;
            this.disclaimerPanel.Controls.Add(this.disclaimerRichTextBox);
            this.disclaimerPanel.Location = new Point(12, 76);
            this.disclaimerPanel.Name = StringTable.GetString(103056);
            this.disclaimerPanel.Size = new Size(550, 256);
            this.disclaimerPanel.TabIndex = 2;
            this.disclaimerRichTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            this.disclaimerRichTextBox.BorderStyle = BorderStyle.None;
            this.disclaimerRichTextBox.Location = new Point(3, 3);
            this.disclaimerRichTextBox.Name = StringTable.GetString(103082);
            this.disclaimerRichTextBox.ReadOnly = true;
            this.disclaimerRichTextBox.Size = new Size(542, 248);
            this.disclaimerRichTextBox.TabIndex = 1;
            this.disclaimerRichTextBox.Text = "";
            this.disclaimerRichTextBox.LinkClicked += this.OnDisclaimerLinkClicked;
            this.warningTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.warningTextBox.BackColor = Color.Red;
            this.warningTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.warningTextBox.Font = new Font(StringTable.GetString(103100), 12f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.warningTextBox.ForeColor = Color.White;
            this.warningTextBox.Location = new Point(12, 12);
            this.warningTextBox.Multiline = true;
            this.warningTextBox.Name = StringTable.GetString(103130);
            this.warningTextBox.ReadOnly = true;
            this.warningTextBox.Size = new Size(550, 58);
            this.warningTextBox.TabIndex = 3;
            this.warningTextBox.Text = StringTable.GetString(103149) + StringTable.GetString(103179);
            this.warningTextBox.TextAlign = HorizontalAlignment.Center;
            this.firstWarningLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.firstWarningLabel.AutoSize = true;
            this.firstWarningLabel.Font = new Font(StringTable.GetString(103204), 9.216f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.firstWarningLabel.ForeColor = Color.Red;
            this.firstWarningLabel.Location = new Point(9, 343);
            this.firstWarningLabel.Name = StringTable.GetString(103232);
            this.firstWarningLabel.Size = new Size(504, 19);
            this.firstWarningLabel.TabIndex = 4;
            this.firstWarningLabel.Text = StringTable.GetString(103238);
            this.secondWarningLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.secondWarningLabel.AutoSize = true;
            this.secondWarningLabel.Font = new Font(StringTable.GetString(103275), 9.216f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.secondWarningLabel.ForeColor = Color.Red;
            this.secondWarningLabel.Location = new Point(9, 395);
            this.secondWarningLabel.Name = StringTable.GetString(103309);
            this.secondWarningLabel.Size = new Size(401, 19);
            this.secondWarningLabel.TabIndex = 5;
            this.secondWarningLabel.Text = StringTable.GetString(103353);
            this.firstLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.firstLinkLabel.AutoSize = true;
            this.firstLinkLabel.Cursor = Cursors.Hand;
            this.firstLinkLabel.Font = new Font(StringTable.GetString(103397), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.firstLinkLabel.ForeColor = Color.Navy;
            this.firstLinkLabel.Location = new Point(34, 365);
            this.firstLinkLabel.Name = StringTable.GetString(103437);
            this.firstLinkLabel.Size = new Size(319, 19);
            this.firstLinkLabel.TabIndex = 29;
            this.firstLinkLabel.Text = StringTable.GetString(103481);
            this.firstLinkLabel.MouseClick += this.OnFirstLinkClick;
            this.secondLinkLabel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            this.secondLinkLabel.AutoSize = true;
            this.secondLinkLabel.Cursor = Cursors.Hand;
            this.secondLinkLabel.Font = new Font(StringTable.GetString(103524), 9f, FontStyle.Bold, GraphicsUnit.Point, (byte)204);
            this.secondLinkLabel.ForeColor = Color.Navy;
            this.secondLinkLabel.Location = new Point(34, 418);
            this.secondLinkLabel.Name = StringTable.GetString(103572);
            this.secondLinkLabel.Size = new Size(346, 19);
            this.secondLinkLabel.TabIndex = 30;
            this.secondLinkLabel.Text = StringTable.GetString(103585);
            this.secondLinkLabel.MouseClick += this.OnSecondLinkClick;
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(8f, 16f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.ClientSize = new Size(574, 484);
            base.Controls.Add(this.secondLinkLabel);
            base.Controls.Add(this.firstLinkLabel);
            base.Controls.Add(this.secondWarningLabel);
            base.Controls.Add(this.firstWarningLabel);
            base.Controls.Add(this.warningTextBox);
            base.Controls.Add(this.disclaimerPanel);
            base.Controls.Add(this.okButton);
            base.Controls.Add(this.acceptCheckBox);
            base.FormBorderStyle = FormBorderStyle.FixedDialog;
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.GetString(103588);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.GetString(103617);
            this.disclaimerPanel.ResumeLayout(false);
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
