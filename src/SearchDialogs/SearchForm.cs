/*
 * Read-only text dialog that stores the session passed to its constructor; its single button
 * closes it with OK, and both Enter and Esc trigger that button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Core;
using Localization;
using Resources2;

namespace SearchDialogs
{
    /// <summary>
    /// Modal dialog over the connected session, opened with Ctrl+Alt+V.
    /// </summary>
    public class SearchForm : Form
    {
        private SessionBase session;
        private TextBox outputTextBox;
        private Button closeButton;

        public SearchForm(SessionBase session)
        {
            InitializeComponent();
            this.session = session;
        }

        private void InitializeComponent()
        {
            outputTextBox = new TextBox();
            closeButton = new Button();
            SuspendLayout();
            outputTextBox.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            outputTextBox.Location = new Point(14, 15);
            outputTextBox.Multiline = true;
            outputTextBox.ReadOnly = true;
            outputTextBox.ScrollBars = ScrollBars.Vertical;
            outputTextBox.Size = new Size(692, 470);
            outputTextBox.TabIndex = 0;
            closeButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            closeButton.DialogResult = DialogResult.OK;
            closeButton.Location = new Point(602, 500);
            closeButton.Size = new Size(104, 34);
            closeButton.TabIndex = 1;
            closeButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66056));
            AcceptButton = closeButton;
            CancelButton = closeButton;
            ClientSize = new Size(718, 548);
            Controls.Add(outputTextBox);
            Controls.Add(closeButton);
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
