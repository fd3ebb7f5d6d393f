/*
 * Shows a borderless red prompt with three text lines (header, detail and footer), a read-only
 * grid and No, dismiss and Yes buttons, and records which choice the user made. ApplyMessage loads
 * the text and clears the choice flags and the two TraceLogger flags. It then shrinks over-wide
 * labels, sizes the form and centers the labels. ShowMessage runs ApplyMessage on the form's
 * thread. An 800 ms timer counts elapsed time, closes the form when a positive auto-close time has
 * passed or after a dismiss, animates the detail line and applies text queued by the Set...Text
 * methods. Callers read the outcome through IsDismissed, IsYesPressed and IsNoPressed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Prompts2
{
	public class TimedPromptForm : Form
	{
		/// <summary>
		/// Set by Escape or the dismiss button; closing then waits for the next tick and happens
		/// only when autoCloseMs is positive.
		/// </summary>
		private bool dismissed;
		/// <summary>
		/// Setting yesPressed or noPressed always clears the other, so at most one of them is true.
		/// </summary>
		private bool yesPressed;
		private bool noPressed;
		/// <summary>
		/// Decides whether Y, N and the Yes and No buttons close the form with DialogResult.OK or
		/// only record the choice.
		/// </summary>
		private bool closesOnKeyPress;
		private string headerText;
		/// <summary>
		/// Tells each timer tick to copy headerText into the label and recenter it, so a
		/// SetHeaderText call shows up on the next tick rather than at once.
		/// </summary>
		private bool headerTextChanged;
		private string detailText;
		private bool detailTextChanged;
		private bool animateDetail;
		private string footerText;
		private bool footerTextChanged;
		private int elapsedMs;
		/// <summary>
		/// Zero or negative turns off both the timed close and the close after a dismiss.
		/// </summary>
		private int autoCloseMs;
		private float headerFontSize;
		private float detailFontSize;
		private float footerFontSize;
		private IContainer components;
		private Panel messagePanel;
		private Label detailLabel;
		private Label headerLabel;
		private Label footerLabel;
		private System.Windows.Forms.Timer refreshTimer;
		private Button yesButton;
		private Button noButton;
		private TableLayoutPanel buttonLayout;
		private Button dismissButton;
		private Panel bottomPanel;
		private DataGridView itemsGrid;
		private DataGridViewCheckBoxColumn selectedColumn;
		private DataGridViewTextBoxColumn nameColumn;
		private DataGridViewTextBoxColumn valueColumn;

		public TimedPromptForm(string header, string detail, string footer, bool closeOnKeyPress, int autoCloseTimeMs)
		{
			InitializeComponent();
			// The designer sizes are kept, so an over-wide line shrinks from them.
			headerFontSize = headerLabel.Font.Size;
			detailFontSize = detailLabel.Font.Size;
			footerFontSize = footerLabel.Font.Size;
			// Runs after the designer font sizes are saved, because it may replace the label fonts
			// with smaller ones.
			ApplyMessage(header, detail, footer, closeOnKeyPress, autoCloseTimeMs);
		}

		/// <summary>
		/// KeyPreview is on, so these keys arrive here even when a button or the grid has focus.
		/// Alt or Ctrl combinations are ignored.
		/// </summary>
		private void OnFormKeyUp(object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape && !e.Alt && !e.Control)
			{
				e.Handled = true;
				dismissed = true;
				App.Diagnostics2.TraceLogger.IsDirty = true;
				return;
			}
			if (e.KeyCode == Keys.Y && !e.Alt && !e.Control)
			{
				e.Handled = true;
				yesPressed = true;
				noPressed = false;
				App.Diagnostics2.TraceLogger.IsCollecting = true;
				if (closesOnKeyPress)
				{
					DialogResult = DialogResult.OK;
					Close();
					return;
				}
			}
			else if (e.KeyCode == Keys.N && !e.Alt && !e.Control)
			{
				e.Handled = true;
				noPressed = true;
				yesPressed = false;
				if (closesOnKeyPress)
				{
					DialogResult = DialogResult.OK;
					Close();
				}
			}
		}

		public bool IsDismissed()
		{
			return dismissed;
		}

		public bool IsYesPressed()
		{
			return yesPressed;
		}

		public bool IsNoPressed()
		{
			return noPressed;
		}

		public void SetHeaderText(string text)
		{
			headerText = text;
			headerTextChanged = true;
		}

		public string GetHeaderText()
		{
			return headerText;
		}

		public void SetDetailText(string text)
		{
			detailText = text;
			detailTextChanged = true;
		}

		public string GetDetailText()
		{
			return detailText;
		}

		public void SetFooterText(string text)
		{
			footerText = text;
			footerTextChanged = true;
		}

		/// <summary>
		/// Control.Invoke runs ApplyMessage synchronously on the form's thread, so callers on other
		/// threads block until the layout is done.
		/// </summary>
		public void ShowMessage(string header, string detail, string footer, bool closeOnKeyPress, int autoCloseTimeMs)
		{
			Invoke(new ShowMessageHandler(ApplyMessage), header, detail, footer, closeOnKeyPress, autoCloseTimeMs);
		}

		public void ApplyMessage(string header, string detail, string footer, bool closeOnKeyPress, int autoCloseTimeMs)
		{
			headerText = header;
			detailText = detail;
			footerText = footer;
			// detail must not be null, because Equals is called on it.
			animateDetail = detail.Equals(Localization.LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66660)));
			headerLabel.Text = header;
			detailLabel.Text = detail + (animateDetail ? Resources2.FeatureFlags.GetString2(4388) : "");
			footerLabel.Text = footer;
			closesOnKeyPress = closeOnKeyPress;
			elapsedMs = 0;
			autoCloseMs = autoCloseTimeMs;
			dismissed = false;
			yesPressed = false;
			noPressed = false;
			App.Diagnostics2.TraceLogger.IsCollecting = false;
			App.Diagnostics2.TraceLogger.IsDirty = false;
			// Screens narrower than 640 count as 640. At 1920, maxWidth is 1728 and minWidth is
			// 1344.
			int screenWidth = Screen.PrimaryScreen.Bounds.Width;
			if (screenWidth < 640)
			{
				screenWidth = 640;
			}
			int maxWidth = (int)(screenWidth * 0.9);
			int minWidth = (int)(screenWidth * 0.7);
			int width;
			if (headerLabel.Width > maxWidth)
			{
				float headerScale = (float)maxWidth / headerLabel.Width;
				// With maxWidth 1728 and a 2000 px header, the scale is 0.864 and the saved 28.2
				// pt becomes about 24.4 pt. AutoSize then shrinks the label.
				headerLabel.Font = new Font(headerLabel.Font.FontFamily, headerFontSize * headerScale, FontStyle.Bold);
			}
			if (detailLabel.Width > maxWidth)
			{
				float detailScale = (float)maxWidth / detailLabel.Width;
				detailLabel.Font = new Font(detailLabel.Font.FontFamily, detailFontSize * detailScale, FontStyle.Bold);
			}
			if (footerLabel.Width > maxWidth)
			{
				float footerScale = (float)maxWidth / footerLabel.Width;
				footerLabel.Font = new Font(footerLabel.Font.FontFamily, footerFontSize * footerScale, FontStyle.Bold);
			}
			width = headerLabel.Width;
			if (detailLabel.Width > width)
			{
				width = detailLabel.Width;
			}
			if (footerLabel.Width > width)
			{
				width = footerLabel.Width;
			}
			// The form is the widest label plus 80 but never less than minWidth. A widest label of
			// 900 gives 980, which is raised to 1344.
			width += 80;
			base.Width = ((width < minWidth) ? minWidth : width);
			// Labels are centered within messagePanel, which is anchored to all four edges of the
			// form.
			headerLabel.Location = new Point((messagePanel.Width - headerLabel.Width) / 2, headerLabel.Location.Y);
			detailLabel.Location = new Point((messagePanel.Width - detailLabel.Width) / 2, detailLabel.Location.Y);
			footerLabel.Location = new Point((messagePanel.Width - footerLabel.Width) / 2, footerLabel.Location.Y);
		}

		private void OnRefreshTimerTick(object sender, EventArgs e)
		{
			// With autoCloseMs 3000, elapsed time reaches 800, 1600, 2400 and then 3200, so the
			// form closes on the fourth tick.
			elapsedMs += refreshTimer.Interval;
			if (autoCloseMs > 0 && (elapsedMs > autoCloseMs || dismissed))
			{
				Close();
			}
			// After Close, or while the form is hidden, the label updates are skipped.
			if (!base.Visible)
			{
				return;
			}
			if (animateDetail)
			{
				detailLabel.Text += Resources2.FeatureFlags.GetString2(92);
				// The suffix grows by one piece per tick. Once it runs more than six characters
				// past detailText, it restarts.
				if (detailLabel.Text.Length > detailText.Length + 6)
				{
					detailLabel.Text = detailText + Resources2.FeatureFlags.GetString2(67500);
				}
			}
			itemsGrid.Invalidate();
			if (headerTextChanged)
			{
				headerLabel.Text = headerText;
				headerLabel.Location = new Point((messagePanel.Width - headerLabel.Width) / 2, headerLabel.Location.Y);
			}
			if (detailTextChanged)
			{
				detailLabel.Text = detailText;
				detailLabel.Location = new Point((messagePanel.Width - detailLabel.Width) / 2, detailLabel.Location.Y);
			}
			if (footerTextChanged)
			{
				footerLabel.Text = footerText;
				footerLabel.Location = new Point((messagePanel.Width - footerLabel.Width) / 2, footerLabel.Location.Y);
			}
		}

		private void OnNoButtonClick(object sender, EventArgs e)
		{
			noPressed = true;
			yesPressed = false;
			if (closesOnKeyPress)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Only marks the dismissal; the timer closes the form later.
		/// </summary>
		private void OnDismissButtonClick(object sender, EventArgs e)
		{
			dismissed = true;
			App.Diagnostics2.TraceLogger.IsDirty = true;
		}

		private void OnYesButtonClick(object sender, EventArgs e)
		{
			yesPressed = true;
			noPressed = false;
			App.Diagnostics2.TraceLogger.IsCollecting = true;
			if (closesOnKeyPress)
			{
				DialogResult = DialogResult.OK;
				Close();
			}
		}

		/// <summary>
		/// Stops the timer so no tick runs against a closed form.
		/// </summary>
		private void OnFormClosed(object sender, FormClosedEventArgs e)
		{
			refreshTimer.Stop();
		}

		protected override void Dispose(bool disposing)
		{
			// components owns the refresh timer, so disposing it also releases the timer.
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			components = new System.ComponentModel.Container();
			messagePanel = new System.Windows.Forms.Panel();
			footerLabel = new System.Windows.Forms.Label();
			detailLabel = new System.Windows.Forms.Label();
			headerLabel = new System.Windows.Forms.Label();
			buttonLayout = new System.Windows.Forms.TableLayoutPanel();
			dismissButton = new System.Windows.Forms.Button();
			noButton = new System.Windows.Forms.Button();
			yesButton = new System.Windows.Forms.Button();
			refreshTimer = new System.Windows.Forms.Timer(components);
			bottomPanel = new System.Windows.Forms.Panel();
			itemsGrid = new System.Windows.Forms.DataGridView();
			selectedColumn = new DataGridViewCheckBoxColumn();
			nameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			valueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
			messagePanel.SuspendLayout();
			buttonLayout.SuspendLayout();
			bottomPanel.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)itemsGrid).BeginInit();
			SuspendLayout();
			messagePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			messagePanel.BackColor = System.Drawing.Color.Black;
			messagePanel.Controls.Add(footerLabel);
			messagePanel.Controls.Add(detailLabel);
			messagePanel.Controls.Add(headerLabel);
			messagePanel.ForeColor = System.Drawing.Color.Red;
			messagePanel.Location = new System.Drawing.Point(14, 15);
			messagePanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			messagePanel.Name = App.Messages.StringTable.GetString(146507);
			messagePanel.Size = new System.Drawing.Size(924, 200);
			messagePanel.TabIndex = 0;
			footerLabel.AutoSize = true;
			footerLabel.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146509), 16.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			footerLabel.ForeColor = System.Drawing.Color.White;
			footerLabel.Location = new System.Drawing.Point(86, 141);
			footerLabel.Name = App.Messages.StringTable.GetString(146554);
			footerLabel.Size = new System.Drawing.Size(258, 38);
			footerLabel.TabIndex = 2;
			footerLabel.Text = App.Messages.StringTable.GetString(146557);
			detailLabel.AutoSize = true;
			detailLabel.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146603), 16.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			detailLabel.ForeColor = System.Drawing.Color.White;
			detailLabel.Location = new System.Drawing.Point(86, 95);
			detailLabel.Name = App.Messages.StringTable.GetString(146645);
			detailLabel.Size = new System.Drawing.Size(258, 38);
			detailLabel.TabIndex = 1;
			detailLabel.Text = App.Messages.StringTable.GetString(146691);
			headerLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
			headerLabel.AutoSize = true;
			headerLabel.BackColor = System.Drawing.Color.Transparent;
			headerLabel.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146706), 28.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			headerLabel.Location = new System.Drawing.Point(39, 18);
			headerLabel.Name = App.Messages.StringTable.GetString(146734);
			headerLabel.Size = new System.Drawing.Size(452, 66);
			headerLabel.TabIndex = 0;
			headerLabel.Text = App.Messages.StringTable.GetString(146757);
			headerLabel.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			buttonLayout.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			buttonLayout.ColumnCount = 3;
			buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333f));
			buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333f));
			buttonLayout.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 33.33333f));
			buttonLayout.Controls.Add(dismissButton, 1, 0);
			buttonLayout.Controls.Add(noButton, 0, 0);
			buttonLayout.Controls.Add(yesButton, 2, 0);
			buttonLayout.Location = new System.Drawing.Point(0, 10);
			buttonLayout.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			buttonLayout.Name = App.Messages.StringTable.GetString(146763);
			buttonLayout.RowCount = 1;
			buttonLayout.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100f));
			buttonLayout.Size = new System.Drawing.Size(951, 60);
			buttonLayout.TabIndex = 7;
			dismissButton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			dismissButton.AutoSize = true;
			dismissButton.BackColor = System.Drawing.Color.WhiteSmoke;
			dismissButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146795), 13.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			dismissButton.ForeColor = System.Drawing.Color.Black;
			dismissButton.ImageKey = App.Messages.StringTable.GetString(146812);
			dismissButton.Location = new System.Drawing.Point(320, 4);
			dismissButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			dismissButton.Name = App.Messages.StringTable.GetString(146838);
			dismissButton.Size = new System.Drawing.Size(311, 52);
			dismissButton.TabIndex = 7;
			dismissButton.Tag = "";
			dismissButton.Text = Resources2.FeatureFlags.GetString2(144);
			dismissButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			dismissButton.UseVisualStyleBackColor = false;
			dismissButton.Click += new System.EventHandler(OnDismissButtonClick);
			noButton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			noButton.AutoSize = true;
			noButton.BackColor = System.Drawing.Color.WhiteSmoke;
			noButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146887), 13.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			noButton.ForeColor = System.Drawing.Color.Red;
			noButton.ImageKey = App.Messages.StringTable.GetString(146899);
			noButton.Location = new System.Drawing.Point(3, 4);
			noButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			noButton.Name = App.Messages.StringTable.GetString(146911);
			noButton.Size = new System.Drawing.Size(311, 52);
			noButton.TabIndex = 6;
			noButton.Tag = "";
			noButton.Text = Resources2.FeatureFlags.GetString2(66752);
			noButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			noButton.UseVisualStyleBackColor = false;
			noButton.Click += new System.EventHandler(OnNoButtonClick);
			yesButton.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			yesButton.AutoSize = true;
			yesButton.BackColor = System.Drawing.Color.WhiteSmoke;
			yesButton.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(146912), 13.8f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			yesButton.ForeColor = System.Drawing.Color.Green;
			yesButton.ImageKey = App.Messages.StringTable.GetString(146954);
			yesButton.Location = new System.Drawing.Point(637, 4);
			yesButton.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			yesButton.Name = App.Messages.StringTable.GetString(146965);
			yesButton.Size = new System.Drawing.Size(311, 52);
			yesButton.TabIndex = 5;
			yesButton.Tag = "";
			yesButton.Text = Resources2.FeatureFlags.GetString2(5540);
			yesButton.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			yesButton.UseVisualStyleBackColor = false;
			yesButton.Click += new System.EventHandler(OnYesButtonClick);
			refreshTimer.Enabled = true;
			refreshTimer.Interval = 800;
			refreshTimer.Tick += new System.EventHandler(OnRefreshTimerTick);
			bottomPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			bottomPanel.BackColor = System.Drawing.Color.White;
			bottomPanel.Controls.Add(itemsGrid);
			bottomPanel.Controls.Add(buttonLayout);
			bottomPanel.Location = new System.Drawing.Point(0, 230);
			bottomPanel.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			bottomPanel.Name = App.Messages.StringTable.GetString(146975);
			bottomPanel.Size = new System.Drawing.Size(951, 404);
			bottomPanel.TabIndex = 1;
			itemsGrid.AllowUserToAddRows = false;
			itemsGrid.AllowUserToDeleteRows = false;
			itemsGrid.AllowUserToResizeRows = false;
			itemsGrid.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
			itemsGrid.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCells;
			itemsGrid.BackgroundColor = System.Drawing.Color.White;
			itemsGrid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
			itemsGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			itemsGrid.ColumnHeadersVisible = false;
			itemsGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[]
			{
				selectedColumn,
				nameColumn,
				valueColumn
			});
			itemsGrid.Location = new System.Drawing.Point(6, 78);
			itemsGrid.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			itemsGrid.MultiSelect = false;
			itemsGrid.Name = App.Messages.StringTable.GetString(146996);
			itemsGrid.ReadOnly = true;
			itemsGrid.RowHeadersVisible = false;
			itemsGrid.RowTemplate.DefaultCellStyle.BackColor = System.Drawing.Color.White;
			itemsGrid.RowTemplate.DefaultCellStyle.Font = new System.Drawing.Font(App.Messages.StringTable.GetString(147005), 10.2f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 204);
			itemsGrid.RowTemplate.DefaultCellStyle.ForeColor = System.Drawing.Color.Navy;
			itemsGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.FromArgb(255, 255, 128);
			itemsGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = System.Drawing.Color.Navy;
			itemsGrid.RowTemplate.Height = 24;
			itemsGrid.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			itemsGrid.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
			itemsGrid.ShowEditingIcon = false;
			itemsGrid.Size = new System.Drawing.Size(939, 320);
			itemsGrid.StandardTab = true;
			itemsGrid.TabIndex = 8;
			itemsGrid.Tag = Resources2.FeatureFlags.GetString2(66672);
			selectedColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			selectedColumn.DataPropertyName = App.Messages.StringTable.GetString(147008);
			selectedColumn.HeaderText = App.Messages.StringTable.GetString(147050);
			selectedColumn.MinimumWidth = 40;
			selectedColumn.Name = App.Messages.StringTable.GetString(147067);
			selectedColumn.ReadOnly = true;
			selectedColumn.Resizable = System.Windows.Forms.DataGridViewTriState.True;
			selectedColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
			selectedColumn.Visible = false;
			selectedColumn.Width = 40;
			nameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			nameColumn.DataPropertyName = App.Messages.StringTable.GetString(147094);
			nameColumn.FillWeight = 70f;
			nameColumn.HeaderText = App.Messages.StringTable.GetString(147105);
			nameColumn.Name = App.Messages.StringTable.GetString(147121);
			nameColumn.ReadOnly = true;
			valueColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			valueColumn.DataPropertyName = App.Messages.StringTable.GetString(147150);
			valueColumn.FillWeight = 30f;
			valueColumn.HeaderText = App.Messages.StringTable.GetString(147175);
			valueColumn.Name = App.Messages.StringTable.GetString(147179);
			valueColumn.ReadOnly = true;
			valueColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			base.AutoScaleDimensions = new System.Drawing.SizeF(9f, 20f);
			base.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			base.AutoSize = true;
			BackColor = System.Drawing.Color.Red;
			base.ClientSize = new System.Drawing.Size(951, 632);
			ControlBox = false;
			Controls.Add(bottomPanel);
			Controls.Add(messagePanel);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			KeyPreview = true;
			Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
			MaximizeBox = false;
			MinimizeBox = false;
			Name = App.Messages.StringTable.GetString(147181);
			base.ShowIcon = false;
			ShowInTaskbar = false;
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			FormClosed += new System.Windows.Forms.FormClosedEventHandler(OnFormClosed);
			KeyUp += new System.Windows.Forms.KeyEventHandler(OnFormKeyUp);
			messagePanel.ResumeLayout(false);
			messagePanel.PerformLayout();
			buttonLayout.ResumeLayout(false);
			buttonLayout.PerformLayout();
			bottomPanel.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)itemsGrid).EndInit();
			ResumeLayout(false);
		}

		/// <summary>
		/// Matches ApplyMessage's signature so that ShowMessage can pass it to Invoke.
		/// </summary>
		private delegate void ShowMessageHandler(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS);
	}
}
