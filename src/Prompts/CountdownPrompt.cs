/*
 * Shows a borderless form with three message lines and No, Stop and Yes buttons. Keys and buttons
 * only set flags, which the caller reads through EscapePressed, YesPressed and NoPressed. A 400 ms
 * timer does the rest on the UI thread: it counts time, closes the form, animates the second line
 * and applies texts set through the properties. DisplayPrompt resets the flags and sizes the
 * labels and the form. ShowPrompt sends it to the form's thread while the form is shown.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using App.Diagnostics2;
using App.Messages;
using Localization;
using Resources2;

// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
// Function : Borderless prompt with three message lines and Yes / Stop / No 
// buttons. Can close itself after a given time. 

// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
namespace Prompts
{
	public class CountdownPrompt : Form
	{
		/// <summary>
		/// Set by Shown and cleared by FormClosing, so ShowPrompt calls Invoke only between those
		/// two events.
		/// </summary>
		private bool isShown;
		private bool escapePressed;
		private bool yesPressed;
		private bool noPressed;
		private bool closeOnKeyPress;
		private string primaryText;
		/// <summary>
		/// Never cleared after it is set, so every later visible tick assigns primaryText again and
		/// re-centres the label.
		/// </summary>
		private bool primaryTextChanged;
		private string secondaryText;
		private bool secondaryTextChanged;
		/// <summary>
		/// True while the second line is the one looked-up text that gets an animated suffix.
		/// </summary>
		private bool animateSecondary;
		private string tertiaryText;
		private bool tertiaryTextChanged;
		/// <summary>
		/// Sum of timer intervals since the last DisplayPrompt. With the 400 ms interval and
		/// autoCloseTimeMs 1000, it reads 400, 800, 1200, so the form closes on the third tick.
		/// </summary>
		private int elapsedMs;
		private int autoCloseTimeMs;
		private float primaryFontSize;
		private float secondaryFontSize;
		private float tertiaryFontSize;
		private IContainer components;
		private Panel panelMessages;
		private Label labelSecondary;
		private Label labelPrimary;
		private Label labelTertiary;
		private Timer refreshTimer;
		private Button buttonYes;
		private Button buttonNo;
		private TableLayoutPanel tableLayoutButtons;
		private Button buttonStop;
		private Panel panelButtons;

		public CountdownPrompt(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS)
		{
			this.InitializeComponent();
			// The designer sizes are kept, so an over-wide line shrinks from them.
			primaryFontSize = labelPrimary.Font.Size;
			secondaryFontSize = labelSecondary.Font.Size;
			tertiaryFontSize = labelTertiary.Font.Size;
			this.DisplayPrompt(message1, message2, message3, closeOnKeyPress, autoCloseTimeMS);
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Marks the form as shown. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void CountdownPrompt_Shown(object sender, EventArgs e)
		{
			isShown = true;
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Marks the form as no longer shown. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void CountdownPrompt_FormClosing(object sender, FormClosingEventArgs e)
		{
			isShown = false;
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Handles ESC, Y and N key presses. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void CountdownPrompt_KeyUp(object sender, KeyEventArgs e)
		{
			// ESC does not close the form itself; the timer closes it on its next tick, but only
			// when autoCloseTimeMs is above 0. Alt and Control combinations are ignored.
			if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control)
			{
				e.Handled = true;
				escapePressed = true;
				TraceLogger.IsDirty = true;
				return;
			}
			// Y and N each clear the other flag, so at most one of them is true. The form closes
			// with OK only when closeOnKeyPress is set.
			if (e.KeyCode == Keys.Y && !e.Alt && !e.Control)
			{
				e.Handled = true;
				yesPressed = true;
				noPressed = false;
				TraceLogger.IsCollecting = true;
				if (closeOnKeyPress)
				{
					this.DialogResult = DialogResult.OK;
					this.Close();
					return;
				}
			}
			else
			{
				if (e.KeyCode == Keys.N && !e.Alt && !e.Control)
				{
					e.Handled = true;
					noPressed = true;
					yesPressed = false;
					if (closeOnKeyPress)
					{
						this.DialogResult = DialogResult.OK;
						this.Close();
					}
				}
			}
		}

		// Returns whether ESC or the stop button was pressed. 
		public bool EscapePressed
		{
			get
			{
				return escapePressed;
			}
		}

		// Returns whether Y or the yes button was pressed. 
		public bool YesPressed
		{
			get
			{
				return yesPressed;
			}
		}

		// Returns whether N or the no button was pressed. 
		public bool NoPressed
		{
			get
			{
				return noPressed;
			}
		}

		/// <summary>
		/// The setter does not touch the label. The next timer tick copies the text while the form
		/// is visible.
		/// </summary>
		public string PrimaryText
		{
			get
			{
				return primaryText;
			}
			set
			{
				primaryText = value;
				primaryTextChanged = true;
			}
		}

		public string SecondaryText
		{
			get
			{
				return secondaryText;
			}
			set
			{
				secondaryText = value;
				secondaryTextChanged = true;
			}
		}

		/// <summary>
		/// Write-only; the value reaches labelTertiary on the next visible tick.
		/// </summary>
		public string TertiaryText
		{
			set
			{
				tertiaryText = value;
				tertiaryTextChanged = true;
			}
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Shows the messages on the form's thread if the form is shown. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		public void ShowPrompt(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS)
		{
			// Invoke blocks until DisplayPrompt has finished on the form's thread. Before Shown or
			// after FormClosing, the call does nothing.
			if (isShown)
			{
				this.Invoke(new ShowPromptHandler(this.DisplayPrompt), new object[] { message1, message2, message3, closeOnKeyPress, autoCloseTimeMS });
			}
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Sets the messages, resets the key states and fits the labels 
		// and the form to the screen width. 
		// Parameter: closeOnKeyPress - Close the form when Y or N is pressed. 
		// Parameter: autoCloseTimeMS - Greater than 0: milliseconds after which 
		// the form closes. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		public void DisplayPrompt(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS)
		{
			primaryText = message1;
			secondaryText = message2;
			tertiaryText = message3;
			// message2 must not be null, because Equals is called on it.
			animateSecondary = message2.Equals(LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)));
			this.labelPrimary.Text = message1;
			this.labelSecondary.Text = message2 + (animateSecondary ? FeatureFlags.GetString2(4388) : "");
			this.labelTertiary.Text = message3;
			this.closeOnKeyPress = closeOnKeyPress;
			elapsedMs = 0;
			autoCloseTimeMs = autoCloseTimeMS;
			escapePressed = false;
			yesPressed = false;
			noPressed = false;
			TraceLogger.IsCollecting = false;
			TraceLogger.IsDirty = false;
			// Screens narrower than 640 are treated as 640. A 1920-wide screen gives maxLabelWidth
			// 1728 and minFormWidth 1344. A 600-wide screen gives 576 and 448.
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			if (screenWidth < 640)
			{
				screenWidth = 640;
			}
			int maxLabelWidth = (int)(screenWidth * 0.9);
			int minFormWidth = (int)(screenWidth * 0.7);
			int formWidth;
			// The font shrinks in proportion to the overflow, starting from the designer size. A
			// primary label 2000 wide with a limit of 1728 gives a ratio of 0.864, so 28.2 pt
			// becomes about 24.4 pt. A font is only replaced when its line is too wide, so a
			// shorter later message keeps the smaller font.
			if (labelPrimary.Width > maxLabelWidth)
			{
				float ratio = (float)maxLabelWidth / labelPrimary.Width;
				labelPrimary.Font = new Font(labelPrimary.Font.FontFamily, primaryFontSize * ratio, FontStyle.Bold);
			}
			if (labelSecondary.Width > maxLabelWidth)
			{
				float ratio = (float)maxLabelWidth / labelSecondary.Width;
				labelSecondary.Font = new Font(labelSecondary.Font.FontFamily, secondaryFontSize * ratio, FontStyle.Bold);
			}
			if (labelTertiary.Width > maxLabelWidth)
			{
				float ratio = (float)maxLabelWidth / labelTertiary.Width;
				labelTertiary.Font = new Font(labelTertiary.Font.FontFamily, tertiaryFontSize * ratio, FontStyle.Bold);
			}
			// The form is the widest label plus 80, but never less than minFormWidth. A widest
			// label of 1000 on a 1920 screen gives 1080, which is raised to 1344.
			formWidth = labelPrimary.Width;
			if (labelSecondary.Width > formWidth)
			{
				formWidth = labelSecondary.Width;
			}
			if (labelTertiary.Width > formWidth)
			{
				formWidth = labelTertiary.Width;
			}
			formWidth += 80;
			this.Width = formWidth < minFormWidth ? minFormWidth : formWidth;
			// panelMessages is anchored on all sides and resizes with the form, so each label is
			// centred in the panel's new width.
			this.labelPrimary.Location = new Point((this.panelMessages.Width - labelPrimary.Width) / 2, labelPrimary.Location.Y);
			this.labelSecondary.Location = new Point((this.panelMessages.Width - labelSecondary.Width) / 2, labelSecondary.Location.Y);
			this.labelTertiary.Location = new Point((this.panelMessages.Width - labelTertiary.Width) / 2, labelTertiary.Location.Y);
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Handles timer events. Closes the form when the time is up or 
		// ESC was pressed, animates the second line and applies changed texts. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void refreshTimer_Tick(object sender, EventArgs e)
		{
			// Time is counted even when auto-close is off, but it is only compared when
			// autoCloseTimeMs is above 0.
			elapsedMs += refreshTimer.Interval;
			if (autoCloseTimeMs > 0)
			{
				if (elapsedMs > autoCloseTimeMs || escapePressed)
				{
					this.Close();
				}
			}

			// After Close above, or while hidden, the label updates are skipped.
			if (!this.Visible)
			{
				return;
			}

			if (animateSecondary)
			{
				// A suffix is added each tick. Once the text is more than six characters longer
				// than secondaryText, it restarts from secondaryText plus another suffix.
				labelSecondary.Text += FeatureFlags.GetString2(92);
				if (labelSecondary.Text.Length > secondaryText.Length + 6)
				{
					labelSecondary.Text = secondaryText + FeatureFlags.GetString2(67500);
				}
			}

			if (primaryTextChanged)
			{
				labelPrimary.Text = primaryText;
				labelPrimary.Location = new Point((this.panelMessages.Width - labelPrimary.Width) / 2, labelPrimary.Location.Y);
			}

			if (secondaryTextChanged)
			{
				labelSecondary.Text = secondaryText;
				labelSecondary.Location = new Point((this.panelMessages.Width - labelSecondary.Width) / 2, labelSecondary.Location.Y);
			}

			if (tertiaryTextChanged)
			{
				labelTertiary.Text = tertiaryText;
				labelTertiary.Location = new Point((this.panelMessages.Width - labelTertiary.Width) / 2, labelTertiary.Location.Y);
			}
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Sets N as pressed. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void buttonNo_Click(object sender, EventArgs e)
		{
			// Does the same as the N key.
			noPressed = true;
			yesPressed = false;
			if (closeOnKeyPress)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Sets ESC as pressed. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void buttonStop_Click(object sender, EventArgs e)
		{
			// Does the same as ESC: the form stays open until a tick with auto-close enabled.
			escapePressed = true;
			TraceLogger.IsDirty = true;
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Sets Y as pressed. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void buttonYes_Click(object sender, EventArgs e)
		{
			// Does the same as the Y key, including setting TraceLogger.IsCollecting.
			yesPressed = true;
			noPressed = false;
			TraceLogger.IsCollecting = true;
			if (closeOnKeyPress)
			{
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		}

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		// Function: Stops the refresh timer. 

		// // // // // // // // // // // // // // // // // // // // // // // // // // // // 
		private void CountdownPrompt_FormClosed(object sender, FormClosedEventArgs e)
		{
			// Stops ticks after closing, so refreshTimer_Tick no longer runs on a closed form.
			refreshTimer.Stop();
		}

		/// <summary>
		/// components owns refreshTimer, so disposing it also disposes the timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The timer is enabled here, so ticks begin once the message loop runs. KeyPreview lets
		/// the form's KeyUp handler see keys even when a button has focus.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new Container();
			this.panelMessages = new Panel();
			this.labelTertiary = new Label();
			this.labelSecondary = new Label();
			this.labelPrimary = new Label();
			this.tableLayoutButtons = new TableLayoutPanel();
			this.buttonStop = new Button();
			this.buttonNo = new Button();
			this.buttonYes = new Button();
			this.refreshTimer = new Timer(this.components);
			this.panelButtons = new Panel();
			this.panelMessages.SuspendLayout();
			this.tableLayoutButtons.SuspendLayout();
			this.panelButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// panelMessages
			// 
			this.panelMessages.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panelMessages.BackColor = Color.Black;
			this.panelMessages.Controls.Add(this.labelTertiary);
			this.panelMessages.Controls.Add(this.labelSecondary);
			this.panelMessages.Controls.Add(this.labelPrimary);
			this.panelMessages.ForeColor = Color.Red;
			this.panelMessages.Location = new Point(14, 15);
			this.panelMessages.Margin = new Padding(3, 4, 3, 4);
			this.panelMessages.Name = StringTable.GetString(145741);
			this.panelMessages.Size = new Size(924, 200);
			this.panelMessages.TabIndex = 0;
			// 
			// labelTertiary
			// 
			this.labelTertiary.AutoSize = true;
			this.labelTertiary.Font = new Font(StringTable.GetString(145764), 16.2f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.labelTertiary.ForeColor = Color.White;
			this.labelTertiary.Location = new Point(86, 141);
			this.labelTertiary.Name = StringTable.GetString(145802);
			this.labelTertiary.Size = new Size(258, 38);
			this.labelTertiary.TabIndex = 2;
			this.labelTertiary.Text = StringTable.GetString(145805);
			// 
			// labelSecondary
			// 
			this.labelSecondary.AutoSize = true;
			this.labelSecondary.Font = new Font(StringTable.GetString(145836), 16.2f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.labelSecondary.ForeColor = Color.White;
			this.labelSecondary.Location = new Point(86, 95);
			this.labelSecondary.Name = StringTable.GetString(145878);
			this.labelSecondary.Size = new Size(258, 38);
			this.labelSecondary.TabIndex = 1;
			this.labelSecondary.Text = StringTable.GetString(145899);
			// 
			// labelPrimary
			// 
			this.labelPrimary.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
			this.labelPrimary.AutoSize = true;
			this.labelPrimary.BackColor = Color.Transparent;
			this.labelPrimary.Font = new Font(StringTable.GetString(145910), 28.2f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.labelPrimary.Location = new Point(39, 18);
			this.labelPrimary.Name = StringTable.GetString(145937);
			this.labelPrimary.Size = new Size(452, 66);
			this.labelPrimary.TabIndex = 0;
			this.labelPrimary.Text = StringTable.GetString(145947);
			this.labelPrimary.TextAlign = ContentAlignment.MiddleCenter;
			// 
			// tableLayoutButtons
			// 
			this.tableLayoutButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.tableLayoutButtons.ColumnCount = 3;
			this.tableLayoutButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			this.tableLayoutButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			this.tableLayoutButtons.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 33.33333f));
			this.tableLayoutButtons.Controls.Add(this.buttonStop, 1, 0);
			this.tableLayoutButtons.Controls.Add(this.buttonNo, 0, 0);
			this.tableLayoutButtons.Controls.Add(this.buttonYes, 2, 0);
			this.tableLayoutButtons.Location = new Point(0, 10);
			this.tableLayoutButtons.Margin = new Padding(3, 4, 3, 4);
			this.tableLayoutButtons.Name = StringTable.GetString(145955);
			this.tableLayoutButtons.RowCount = 1;
			this.tableLayoutButtons.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.tableLayoutButtons.Size = new Size(951, 60);
			this.tableLayoutButtons.TabIndex = 7;
			// 
			// buttonStop
			// 
			this.buttonStop.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonStop.AutoSize = true;
			this.buttonStop.BackColor = Color.WhiteSmoke;
			this.buttonStop.Font = new Font(StringTable.GetString(145969), 13.8f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.buttonStop.ForeColor = Color.Black;
			this.buttonStop.ImageKey = StringTable.GetString(146004);
			this.buttonStop.Location = new Point(320, 4);
			this.buttonStop.Margin = new Padding(3, 4, 3, 4);
			this.buttonStop.Name = StringTable.GetString(146012);
			this.buttonStop.Size = new Size(311, 52);
			this.buttonStop.TabIndex = 7;
			this.buttonStop.Tag = "";
			this.buttonStop.Text = FeatureFlags.GetString2(144);
			this.buttonStop.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.buttonStop.UseVisualStyleBackColor = false;
			this.buttonStop.Click += new EventHandler(this.buttonStop_Click);
			// 
			// buttonNo
			// 
			this.buttonNo.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonNo.AutoSize = true;
			this.buttonNo.BackColor = Color.WhiteSmoke;
			this.buttonNo.Font = new Font(StringTable.GetString(146015), 13.8f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.buttonNo.ForeColor = Color.Red;
			this.buttonNo.ImageKey = StringTable.GetString(146056);
			this.buttonNo.Location = new Point(3, 4);
			this.buttonNo.Margin = new Padding(3, 4, 3, 4);
			this.buttonNo.Name = StringTable.GetString(146074);
			this.buttonNo.Size = new Size(311, 52);
			this.buttonNo.TabIndex = 6;
			this.buttonNo.Tag = "";
			this.buttonNo.Text = FeatureFlags.GetString2(66752);
			this.buttonNo.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.buttonNo.UseVisualStyleBackColor = false;
			this.buttonNo.Click += new EventHandler(this.buttonNo_Click);
			// 
			// buttonYes
			// 
			this.buttonYes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.buttonYes.AutoSize = true;
			this.buttonYes.BackColor = Color.WhiteSmoke;
			this.buttonYes.Font = new Font(StringTable.GetString(146097), 13.8f, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
			this.buttonYes.ForeColor = Color.Green;
			this.buttonYes.ImageKey = StringTable.GetString(146103);
			this.buttonYes.Location = new Point(637, 4);
			this.buttonYes.Margin = new Padding(3, 4, 3, 4);
			this.buttonYes.Name = StringTable.GetString(146143);
			this.buttonYes.Size = new Size(311, 52);
			this.buttonYes.TabIndex = 5;
			this.buttonYes.Tag = "";
			this.buttonYes.Text = FeatureFlags.GetString2(5540);
			this.buttonYes.TextImageRelation = TextImageRelation.ImageBeforeText;
			this.buttonYes.UseVisualStyleBackColor = false;
			this.buttonYes.Click += new EventHandler(this.buttonYes_Click);
			// 
			// refreshTimer
			// 
			this.refreshTimer.Enabled = true;
			this.refreshTimer.Interval = 400;
			this.refreshTimer.Tick += new EventHandler(this.refreshTimer_Tick);
			// 
			// panelButtons
			// 
			this.panelButtons.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
			this.panelButtons.BackColor = Color.White;
			this.panelButtons.Controls.Add(this.tableLayoutButtons);
			this.panelButtons.Location = new Point(0, 231);
			this.panelButtons.Margin = new Padding(3, 4, 3, 4);
			this.panelButtons.Name = StringTable.GetString(146159);
			this.panelButtons.Size = new Size(951, 78);
			this.panelButtons.TabIndex = 1;
			// 
			// CountdownPrompt
			// 
			this.AutoScaleDimensions = new SizeF(9f, 20f);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.AutoSize = true;
			this.BackColor = Color.Red;
			this.ClientSize = new Size(951, 308);
			this.ControlBox = false;
			this.Controls.Add(this.panelButtons);
			this.Controls.Add(this.panelMessages);
			this.FormBorderStyle = FormBorderStyle.None;
			this.KeyPreview = true;
			this.Margin = new Padding(3, 4, 3, 4);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = StringTable.GetString(146166);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = FormStartPosition.CenterScreen;
			this.FormClosing += new FormClosingEventHandler(this.CountdownPrompt_FormClosing);
			this.Shown += new EventHandler(this.CountdownPrompt_Shown);
			this.FormClosed += new FormClosedEventHandler(this.CountdownPrompt_FormClosed);
			this.KeyUp += new KeyEventHandler(this.CountdownPrompt_KeyUp);
			this.panelMessages.ResumeLayout(false);
			this.panelMessages.PerformLayout();
			this.tableLayoutButtons.ResumeLayout(false);
			this.tableLayoutButtons.PerformLayout();
			this.panelButtons.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Matches the signature of DisplayPrompt, so ShowPrompt can pass that method to Invoke.
		/// </summary>
		private delegate void ShowPromptHandler(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS);
	}
}
