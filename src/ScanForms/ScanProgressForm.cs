/*
 * Shows a progress dialog while a background thread polls for a device, and closes itself once a
 * device is found. OnShown starts a 300 ms UI timer and the worker thread. The worker and the form
 * share stopRequested, HasResult and ResultText, which callers read after the dialog closes. The
 * worker sets stopRequested when it leaves its loop, and the timer closes the form once both that
 * flag and HasResult are set.
 */
using Scanning;
using Resources2;
using Localization;
using App.Messages;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

namespace ScanForms
{
    public class ScanProgressForm : Form
	{
		/// <summary>
		/// Set by Cancel, by form closing, or by the worker itself; the worker checks it before
		/// each 50 ms sleep.
		/// </summary>
		private bool stopRequested = false;
        public bool HasResult = false;
        public string ResultText = "";
        private IContainer components;
		private ProgressBar progressBar;
		private Button cancelButton;
		private Label statusLabel;
		private TextBox infoTextBox;
		private System.Windows.Forms.Timer progressTimer;

		public ScanProgressForm()
		{
            this.ResultText = "";
            this.InitializeComponent();
        }

		private void OnShown(object sender, EventArgs e)
		{
			this.progressBar.Maximum = 30;
			this.progressBar.Value = 0;
			this.progressTimer.Enabled = true;
			this.cancelButton.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66044));
			this.statusLabel.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66060));
			this.infoTextBox.Text = LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66064));
			this.stopRequested = false;
			new Thread(this.ScanWorker).Start();
		}

		private void OnCancelClick(object sender, EventArgs e)
		{
			this.stopRequested = true;
			Thread.Sleep(200);
			base.Close();
		}

		private void ScanWorker()
		{
			if (FeatureFlags.IsEnabled(1840))
			{
				return;
			}
			while (!this.stopRequested)
			{
				this.HasResult = DeviceLink2.HasUsbDeviceMatch();
				this.ResultText = DeviceLink2.SelectFirstPort();
				// A USB match with no port name yet waits up to 2 s (40 × 50 ms), then asks for
				// the port once more.
				if (this.HasResult && !this.stopRequested && this.ResultText == "")
				{
					for (int i = 0; i < 40; i++)
					{
						if (!this.stopRequested)
						{
							Thread.Sleep(50);
						}
					}
					this.ResultText = DeviceLink2.SelectFirstPort();
				}
				// Either signal counts as found. HasResult is forced true so the timer's close
				// check passes.
				if (this.HasResult || this.ResultText != "")
				{
					this.HasResult = true;
					break;
				}
				// Otherwise waits about 1 s (20 × 50 ms) before polling again; after a stop
				// request the loop skips the sleeps.
				for (int j = 0; j < 20; j++)
				{
					if (!this.stopRequested)
					{
						Thread.Sleep(50);
					}
				}
			}
			this.stopRequested = true;
		}

		private void OnTimerTick(object sender, EventArgs e)
		{
			// The bar cycles: with Maximum 30 and a 300 ms tick it fills in about 9 s, then
			// restarts at 0.
			if (this.progressBar.Value < this.progressBar.Maximum)
			{
				this.progressBar.Value++;
			}
			else
			{
				this.progressBar.Value = 0;
			}
			// After Cancel, HasResult may be false, so this tick does not close; OnCancelClick
			// closes the form itself.
			if (this.HasResult && this.stopRequested)
			{
				Thread.Sleep(200);
				base.Close();
			}
		}

		private void OnFormClosing(object sender, FormClosingEventArgs e)
		{
			this.stopRequested = true;
			this.progressTimer.Enabled = false;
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
			if (!FeatureFlags.IsEnabled(1844))
			{
				return;
			}
			this.components = new Container();
			this.progressBar = new ProgressBar();
			this.cancelButton = new Button();
			this.statusLabel = new Label();
			this.infoTextBox = new TextBox();
			this.progressTimer = new System.Windows.Forms.Timer(this.components);
			base.SuspendLayout();
			this.progressBar.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.progressBar.Location = new Point(12, 38);
			this.progressBar.Name = StringTable.GetString(101297);
			this.progressBar.Size = new Size(418, 23);
			this.progressBar.TabIndex = 0;
			this.cancelButton.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.cancelButton.DialogResult = DialogResult.Cancel;
			this.cancelButton.Location = new Point(315, 138);
			this.cancelButton.Name = StringTable.GetString(101331);
			this.cancelButton.Size = new Size(115, 27);
			this.cancelButton.TabIndex = 25;
			this.cancelButton.Text = StringTable.GetString(101336);
			this.cancelButton.UseVisualStyleBackColor = true;
			this.cancelButton.Click += this.OnCancelClick;
			this.statusLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			this.statusLabel.AutoSize = true;
			this.statusLabel.Location = new Point(12, 16);
			this.statusLabel.Name = StringTable.GetString(101342);
			this.statusLabel.Size = new Size(204, 16);
			this.statusLabel.TabIndex = 26;
			this.statusLabel.Text = StringTable.GetString(101362);
			this.infoTextBox.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			this.infoTextBox.BackColor = Color.White;
			this.infoTextBox.BorderStyle = BorderStyle.None;
			this.infoTextBox.Location = new Point(12, 67);
			this.infoTextBox.Multiline = true;
			this.infoTextBox.Name = StringTable.GetString(101380);
			this.infoTextBox.ReadOnly = true;
			this.infoTextBox.Size = new Size(418, 65);
			this.infoTextBox.TabIndex = 27;
			this.infoTextBox.Text = StringTable.GetString(101418) + StringTable.GetString(101430);
			this.infoTextBox.TextAlign = HorizontalAlignment.Center;
			this.progressTimer.Interval = 300;
			this.progressTimer.Tick += this.OnTimerTick;
			base.AutoScaleDimensions = new SizeF(8f, 16f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.White;
			base.ClientSize = new Size(442, 177);
			base.Controls.Add(this.infoTextBox);
			base.Controls.Add(this.statusLabel);
			base.Controls.Add(this.cancelButton);
			base.Controls.Add(this.progressBar);
			base.FormBorderStyle = FormBorderStyle.FixedSingle;
			base.Name = StringTable.GetString(101439);
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			base.StartPosition = FormStartPosition.CenterParent;
			this.Text = StringTable.GetString(101470);
			base.Shown += this.OnShown;
			base.FormClosing += this.OnFormClosing;
			base.ResumeLayout(false);
			base.PerformLayout();
		}
	}
}
