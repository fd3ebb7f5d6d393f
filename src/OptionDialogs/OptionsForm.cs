/*
 * Asks the user for a category, a free-text input and an option in a fixed dialog. After it
 * closes, callers read the choices through the three getters. Each getter returns the control's
 * raw Text, so a typed value that is not in a list comes back as typed. OK and Cancel close the
 * dialog only through their DialogResult values.
 */
using Localization;
using Resources2;
using App.Messages;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace OptionDialogs
{
    public class OptionsForm : Form
    {
        private IContainer components;
        private TextBox inputTextBox;
        private Label inputLabel;
        private ComboBox categoryComboBox;
        private Label categoryLabel;
        private Button cancelButton;
        private Button okButton;
        private ComboBox optionComboBox;

        public OptionsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces the designer captions with localized text when the form is first shown. Each
        /// control's Tag holds the same lookup key.
        /// </summary>
        private void OnShown(object sender, EventArgs e)
        {
            cancelButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66044));
            okButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66056));
            categoryLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66076));
            inputLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66080));
        }

        public string GetCategory()
        {
            return this.categoryComboBox.Text;
        }
        public string GetInput()
        {
            return inputTextBox.Text;
        }

        public string GetOption()
        {
            return optionComboBox.Text;
        }
        /// <summary>
        /// Left empty: the button's DialogResult alone closes the form with OK.
        /// </summary>
        private void OnOkClick(object sender, EventArgs e)
        {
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
            if (!FeatureFlags.IsEnabled(1852))
            {
                return;
            }
            this.inputTextBox = new TextBox();
            this.inputLabel = new Label();
            this.categoryComboBox = new ComboBox();
            this.categoryLabel = new Label();
            this.cancelButton = new Button();
            this.okButton = new Button();
            this.optionComboBox = new ComboBox();
            base.SuspendLayout();
            this.inputTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.inputTextBox.BackColor = Color.WhiteSmoke;
            this.inputTextBox.BorderStyle = BorderStyle.FixedSingle;
            this.inputTextBox.Location = new Point(179, 61);
            this.inputTextBox.Margin = new Padding(3, 4, 3, 4);
            this.inputTextBox.Name = StringTable.GetString(103900);
            this.inputTextBox.Size = new Size(505, 26);
            this.inputTextBox.TabIndex = 1;
            this.inputTextBox.Tag = "";
            this.inputLabel.AutoSize = true;
            this.inputLabel.Location = new Point(25, 64);
            this.inputLabel.Name = StringTable.GetString(103935);
            this.inputLabel.Size = new Size(110, 20);
            this.inputLabel.TabIndex = 37;
            this.inputLabel.Tag = FeatureFlags.GetString2(66080);
            this.inputLabel.Text = StringTable.GetString(103954);
            this.categoryComboBox.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            this.categoryComboBox.BackColor = Color.WhiteSmoke;
            this.categoryComboBox.FlatStyle = FlatStyle.Flat;
            this.categoryComboBox.FormattingEnabled = true;
            this.categoryComboBox.Items.AddRange(new object[]
            {
                StringTable.GetString(103988),
                StringTable.GetString(104015),
                StringTable.GetString(104050),
                StringTable.GetString(104079),
                StringTable.GetString(104128),
                StringTable.GetString(104132),
                StringTable.GetString(104141)
            });
            this.categoryComboBox.Location = new Point(179, 25);
            this.categoryComboBox.Margin = new Padding(3, 4, 3, 4);
            this.categoryComboBox.Name = StringTable.GetString(104158);
            this.categoryComboBox.Size = new Size(505, 28);
            this.categoryComboBox.TabIndex = 0;
            this.categoryComboBox.Tag = "";
            this.categoryLabel.AutoSize = true;
            this.categoryLabel.Location = new Point(25, 28);
            this.categoryLabel.Name = StringTable.GetString(104190);
            this.categoryLabel.Size = new Size(48, 20);
            this.categoryLabel.TabIndex = 36;
            this.categoryLabel.Tag = FeatureFlags.GetString2(66076);
            this.categoryLabel.Text = StringTable.GetString(104197);
            this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.cancelButton.BackColor = Color.WhiteSmoke;
            this.cancelButton.DialogResult = DialogResult.Cancel;
            this.cancelButton.Location = new Point(439, 137);
            this.cancelButton.Margin = new Padding(3, 4, 3, 4);
            this.cancelButton.Name = StringTable.GetString(104201);
            this.cancelButton.Size = new Size(119, 34);
            this.cancelButton.TabIndex = 3;
            this.cancelButton.Tag = FeatureFlags.GetString2(66044);
            this.cancelButton.Text = StringTable.GetString(104214);
            this.cancelButton.UseVisualStyleBackColor = false;
            this.okButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
            this.okButton.BackColor = Color.WhiteSmoke;
            this.okButton.DialogResult = DialogResult.OK;
            this.okButton.Location = new Point(565, 137);
            this.okButton.Margin = new Padding(3, 4, 3, 4);
            this.okButton.Name = StringTable.GetString(104215);
            this.okButton.Size = new Size(119, 34);
            this.okButton.TabIndex = 2;
            this.okButton.Tag = FeatureFlags.GetString2(66056);
            this.okButton.Text = FeatureFlags.GetString2(484);
            this.okButton.UseVisualStyleBackColor = false;
            this.okButton.Click += this.OnOkClick;
            this.optionComboBox.BackColor = Color.WhiteSmoke;
            this.optionComboBox.FlatStyle = FlatStyle.Flat;
            this.optionComboBox.FormattingEnabled = true;
            this.optionComboBox.Items.AddRange(new object[]
            {
                FeatureFlags.GetString2(66084),
                FeatureFlags.GetString2(66088),
                FeatureFlags.GetString2(15076),
                FeatureFlags.GetString2(15084),
                FeatureFlags.GetString2(15088),
                FeatureFlags.GetString2(15096),
                FeatureFlags.GetString2(15104),
                FeatureFlags.GetString2(15112),
                FeatureFlags.GetString2(15120),
                FeatureFlags.GetString2(15128),
                FeatureFlags.GetString2(15136),
                FeatureFlags.GetString2(15144),
                FeatureFlags.GetString2(15152),
                FeatureFlags.GetString2(15160),
                FeatureFlags.GetString2(15168),
                FeatureFlags.GetString2(15172),
                FeatureFlags.GetString2(15176)
            });
            this.optionComboBox.Location = new Point(179, 95);
            this.optionComboBox.Margin = new Padding(3, 4, 3, 4);
            this.optionComboBox.Name = StringTable.GetString(104263);
            this.optionComboBox.Size = new Size(214, 28);
            this.optionComboBox.TabIndex = 38;
            this.optionComboBox.Tag = "";
            base.AcceptButton = this.okButton;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.White;
            base.CancelButton = this.cancelButton;
            base.ClientSize = new Size(709, 195);
            base.Controls.Add(this.optionComboBox);
            base.Controls.Add(this.inputTextBox);
            base.Controls.Add(this.inputLabel);
            base.Controls.Add(this.categoryComboBox);
            base.Controls.Add(this.categoryLabel);
            base.Controls.Add(this.cancelButton);
            base.Controls.Add(this.okButton);
            base.FormBorderStyle = FormBorderStyle.FixedSingle;
            base.Margin = new Padding(3, 4, 3, 4);
            base.Name = StringTable.GetString(104291);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterParent;
            this.Text = StringTable.GetString(104317);
            base.Shown += this.OnShown;
            base.ResumeLayout(false);
            base.PerformLayout();
        }
    }
}
