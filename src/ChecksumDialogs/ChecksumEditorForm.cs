/*
 * Form whose multiline monospace box is filled by the constructor and handed back unchanged by
 * GetResultText. Typed letters come in as capitals, and OK and Cancel close the form by setting
 * DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Localization;
using Resources2;

namespace ChecksumDialogs
{
    /// <summary>
    /// Shows the coding data as hex for editing. The caller reads the edited text through
    /// GetResultText after OK.
    /// </summary>
    public class ChecksumEditorForm : Form
    {
        private TextBox hexTextBox;
        private Button okButton;
        private Button cancelButton;

        public ChecksumEditorForm(string hexText)
        {
            InitializeComponent();
            hexTextBox.Text = hexText;
        }

        public string GetResultText()
        {
            // No hex check is made here.
            return hexTextBox.Text;
        }

        private void InitializeComponent()
        {
            hexTextBox = new TextBox();
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            hexTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            hexTextBox.CharacterCasing = CharacterCasing.Upper;
            hexTextBox.Font = new Font(FontFamily.GenericMonospace, 12f, FontStyle.Bold);
            hexTextBox.ForeColor = Color.Navy;
            hexTextBox.Location = new Point(14, 15);
            hexTextBox.Multiline = true;
            hexTextBox.ScrollBars = ScrollBars.Vertical;
            hexTextBox.Size = new Size(692, 200);
            hexTextBox.TabIndex = 0;
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(492, 230);
            okButton.Size = new Size(104, 34);
            okButton.TabIndex = 1;
            okButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66056));
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(602, 230);
            cancelButton.Size = new Size(104, 34);
            cancelButton.TabIndex = 2;
            cancelButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66044));
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(718, 278);
            Controls.Add(hexTextBox);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
