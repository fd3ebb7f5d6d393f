using System.Windows.Forms;
using App.Messages;
using Resources2;

namespace Serial.Monitor
{
    public partial class SerialMonitorForm : Form
    {
        private System.ComponentModel.IContainer components;
        private TextBox textBoxInfo;
        private Button buttonClose;
        private System.Windows.Forms.Timer timerRefresh;
        private Button buttonBegin;

        /// <summary>
        /// Liberare tutte le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Il metodo richiesto per il routing. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            textBoxInfo = new TextBox();
            buttonClose = new Button();
            timerRefresh = new System.Windows.Forms.Timer(components);
            buttonBegin = new Button();
            SuspendLayout();
            textBoxInfo.BorderStyle = BorderStyle.FixedSingle;
            textBoxInfo.Location = new System.Drawing.Point(12, 12);
            textBoxInfo.Multiline = true;
            textBoxInfo.Name = StringTable.GetString(163088);
            textBoxInfo.ScrollBars = ScrollBars.Vertical;
            textBoxInfo.Size = new System.Drawing.Size(440, 377);
            textBoxInfo.TabIndex = 0;
            buttonClose.DialogResult = DialogResult.OK;
            buttonClose.Location = new System.Drawing.Point(186, 404);
            buttonClose.Name = StringTable.GetString(163103);
            buttonClose.Size = new System.Drawing.Size(92, 27);
            buttonClose.TabIndex = 2;
            buttonClose.Tag = FeatureFlags.GetString2(66056);
            buttonClose.Text = FeatureFlags.GetString2(484);
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += buttonClose_Click;
            timerRefresh.Enabled = true;
            timerRefresh.Interval = 200;
            timerRefresh.Tick += timerRefresh_Tick;
            buttonBegin.Location = new System.Drawing.Point(12, 404);
            buttonBegin.Name = StringTable.GetString(163111);
            buttonBegin.Size = new System.Drawing.Size(106, 27);
            buttonBegin.TabIndex = 3;
            buttonBegin.Text = StringTable.GetString(163134);
            buttonBegin.UseVisualStyleBackColor = true;
            buttonBegin.Click += buttonBegin_Click;
            AutoScaleDimensions = new System.Drawing.SizeF(8f, 16f);
            AutoScaleMode = AutoScaleMode.Font;
            AutoSize = true;
            ClientSize = new System.Drawing.Size(465, 444);
            ControlBox = false;
            Controls.Add(buttonBegin);
            Controls.Add(buttonClose);
            Controls.Add(textBoxInfo);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = StringTable.GetString(163159);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = StringTable.GetString(163174);
            FormClosing += SerialMonitorForm_FormClosing;
            ResumeLayout(false);
            PerformLayout();
        }

        #endregion
    }
}
