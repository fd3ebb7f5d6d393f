/*
 * Two-button dialog with no other content: each button closes the form through its DialogResult,
 * with Enter mapped to OK and Esc to Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Localization;
using Resources2;

namespace Pairing
{
    /// <summary>
    /// Modal dialog the main window opens before a restart; OK asks for the restart.
    /// </summary>
    public class PairingForm : Form
    {
        private Button okButton;
        private Button cancelButton;

        public PairingForm()
        {
            InitializeComponent();
        }

        private void InitializeComponent()
        {
            okButton = new Button();
            cancelButton = new Button();
            SuspendLayout();
            okButton.DialogResult = DialogResult.OK;
            okButton.Location = new Point(14, 15);
            okButton.Size = new Size(104, 34);
            okButton.TabIndex = 0;
            okButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66056));
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(124, 15);
            cancelButton.Size = new Size(104, 34);
            cancelButton.TabIndex = 1;
            cancelButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66044));
            AcceptButton = okButton;
            CancelButton = cancelButton;
            ClientSize = new Size(242, 64);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            ResumeLayout(false);
        }
    }
}
