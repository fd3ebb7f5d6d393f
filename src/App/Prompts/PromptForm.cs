/*
 * Shows a borderless prompt with three text lines and one button per entry in entry.Labels, and
 * turns the chosen option into a command for the session. Button clicks, digit keys, Escape and
 * the two-minute timeout all end in SelectOption, which picks frames from entry.Frames by the
 * option's first four characters and starts them with session.StartCommandThread. Replies come
 * back through ShowMessage, which uses Invoke to run ApplyMessage on the form's thread, clears the
 * pending state and resizes the form to fit the text. The setters only store text and raise a
 * flag, and the 400 ms timer copies flagged text into the labels. SelectOption and ApplyMessage
 * share the static TraceLogger.IsDirty flag to tell a cancel from a normal reply.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using App.Diagnostics2;
using App.Messages;
using Core;
using EcuDiagnostics.Support;
using Resources2;
using Sessions2;

namespace App.Prompts
{
    /// <summary>
    /// Borderless prompt that sends the diagnostic requests tied to the chosen option to the
    /// session. The last entry in entry.Labels always acts as cancel: Escape, the timeout and the
    /// close path all use it.
    /// </summary>
    public class PromptForm : Form
    {
        private string headline;

        private bool headlineChanged;

        /// <summary>
        /// Base text of the middle line. Replies are appended to it, and the dot animation is
        /// measured against its length.
        /// </summary>
        private string message;

        private bool messageChanged;

        /// <summary>
        /// True only when the opening message equals one localized text. Each timer tick then adds
        /// characters to the middle line.
        /// </summary>
        private bool animateDots;

        private string footer;

        private bool footerChanged;

        /// <summary>
        /// Milliseconds counted by the timer since construction or since the last ApplyMessage. It
        /// drives the two-minute cancel.
        /// </summary>
        private int elapsedMs;

        private float headlineFontSize;

        private float messageFontSize;

        private float footerFontSize;

        /// <summary>
        /// Holds the choices and frames. Each label starts with four request-index characters, and
        /// the rest of the label is the button text.
        /// </summary>
        private CommandEntry entry;

        /// <summary>
        /// May be null. Then nothing is sent, and the operational check in the timer is skipped.
        /// </summary>
        private SessionBase session;

        /// <summary>
        /// Set when a command is started and cleared by ApplyMessage. While it is set, SelectOption
        /// accepts only a choice made while TraceLogger.IsDirty is true.
        /// </summary>
        private bool commandPending;

        private IContainer components;

        private Panel messagePanel;

        private Label messageLabel;

        private Label headlineLabel;

        private Label footerLabel;

        private Timer refreshTimer;

        private Panel buttonPanel;

        private ImageList buttonImages;

        private FlowLayoutPanel buttonFlowPanel;

        /// <summary>
        /// A null message throws at the Equals call. A label shorter than four characters throws at
        /// Substring(4).
        /// </summary>
        public PromptForm(string headline, string message, string footer, CommandEntry entry, SessionBase session)
        {
            InitializeComponent();
            this.entry = entry;
            this.session = session;
            // The designer sizes are kept, so an over-wide line shrinks from them.
            headlineFontSize = headlineLabel.Font.Size;
            messageFontSize = messageLabel.Font.Size;
            footerFontSize = footerLabel.Font.Size;
            this.headline = headline;
            this.message = message;
            this.footer = footer;
            animateDots = message.Equals(Localization.LocalizedTextLoader.GetTextTableValue(FeatureFlags.GetString2(66660)));
            headlineLabel.Text = headline;
            messageLabel.Text = message;
            footerLabel.Text = footer;
            // One button per choice, showing the text after the four request indexes. The flow
            // runs right to left, so the buttons are added last first and read in choice order.
            for (int i = entry.Labels.Length - 1; i >= 0; i--)
            {
                Button button = new Button();
                button.AutoSize = true;
                button.BackColor = Color.WhiteSmoke;
                button.Font = new Font(footerLabel.Font.FontFamily, 13.8f, FontStyle.Bold, GraphicsUnit.Point, 204);
                button.ForeColor = Color.Navy;
                button.ImageList = buttonImages;
                button.ImageIndex = i;
                button.Size = new Size(200, 52);
                // The tag is a fixed prefix plus the choice index. OnOptionButtonClick strips the
                // prefix to recover the index, so the index does not depend on the button's place
                // in the flow.
                button.Tag = FeatureFlags.GetString2(72) + i.ToString();
                button.Text = entry.Labels[i].Substring(4);
                button.TextImageRelation = TextImageRelation.ImageBeforeText;
                button.UseVisualStyleBackColor = false;
                button.Click += OnOptionButtonClick;
                buttonFlowPanel.Controls.Add(button);
            }
            // Centers each label in messagePanel. For example, a 258 px label in the 924 px panel
            // gets x = (924 - 258) / 2 = 333.
            headlineLabel.Location = new Point((messagePanel.Width - headlineLabel.Width) / 2, headlineLabel.Location.Y);
            messageLabel.Location = new Point((messagePanel.Width - messageLabel.Width) / 2, messageLabel.Location.Y);
            footerLabel.Location = new Point((messagePanel.Width - footerLabel.Width) / 2, footerLabel.Location.Y);
        }

        /// <summary>
        /// KeyPreview is set in InitializeComponent, so these keys reach the form even when a
        /// button has focus. Top-row digits 1 to 8 map to choices 0 to 7, and any digit past the
        /// last choice is dropped by SelectOption. Alt and Control turn a key off, but Shift is not
        /// checked.
        /// </summary>
        private void OnKeyUp(object sender, KeyEventArgs args)
        {
            if (FeatureFlags.IsEnabled(2208))
            {
                if (args.KeyCode == Keys.Escape && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    // IsDirty is raised before the call, so the cancel gets past the
                    // commandPending check and makes the next ApplyMessage close the form.
                    TraceLogger.IsDirty = true;
                    SelectOption(entry.Labels.Length - 1);
                }
                else if (args.KeyCode == Keys.D1 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(0);
                }
                else if (args.KeyCode == Keys.D2 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(1);
                }
                else if (args.KeyCode == Keys.D3 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(2);
                }
                else if (args.KeyCode == Keys.D4 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(3);
                }
                else if (args.KeyCode == Keys.D5 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(4);
                }
                else if (args.KeyCode == Keys.D6 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(5);
                }
                else if (args.KeyCode == Keys.D7 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(6);
                }
                else if (args.KeyCode == Keys.D8 && !args.Alt && !args.Control)
                {
                    args.Handled = true;
                    SelectOption(7);
                }
            }
        }

        /// <summary>
        /// No control is touched here. The next timer tick copies the value into the label and
        /// recenters it.
        /// </summary>
        public void SetHeadline(string value)
        {
            headline = value;
            headlineChanged = true;
        }

        public string GetHeadline()
        {
            return headline;
        }

        public void SetMessage(string value)
        {
            message = value;
            messageChanged = true;
        }

        public string GetMessage()
        {
            return message;
        }

        public void SetFooter(string value)
        {
            footer = value;
            footerChanged = true;
        }

        /// <summary>
        /// Invoke blocks the caller until ApplyMessage has finished on the form's thread.
        /// </summary>
        public void ShowMessage(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS)
        {
            Invoke(new ShowMessageHandler(ApplyMessage), message1, message2, message3, closeOnKeyPress, autoCloseTimeMS);
        }

        public void ApplyMessage(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS)
        {
            if (!FeatureFlags.IsEnabled(2212))
            {
                return;
            }
            // The reply is appended after a separator, so replies pile up in message across calls.
            message = message + FeatureFlags.GetString2(2848) + message1;
            messageLabel.Text = message;
            // A cancel closes the form with OK, and the resets below still run in the same call.
            if (TraceLogger.IsDirty)
            {
                base.DialogResult = DialogResult.OK;
                Close();
            }
            commandPending = false;
            elapsedMs = 0;
            TraceLogger.IsCollecting = false;
            TraceLogger.IsDirty = false;
            // The primary screen width is floored at 640. A 1920 px screen gives a maximum of 1728
            // and a minimum of 1344, and a narrower screen gives 576 and 448.
            int screenWidth = Screen.PrimaryScreen.Bounds.Width;
            if (screenWidth < 640)
            {
                screenWidth = 640;
            }
            int maxWidth = (int)(screenWidth * 0.9);
            int minWidth = (int)(screenWidth * 0.7);
            if (headlineLabel.Width > maxWidth)
            {
                // The scale applies to the designer size, not to the current font. For example, a
                // 1000 px headline with a 900 px limit gets 28.2 × 0.9 = 25.38 pt.
                float headlineScale = (float)maxWidth / (float)headlineLabel.Width;
                headlineLabel.Font = new Font(headlineLabel.Font.FontFamily, headlineFontSize * headlineScale, FontStyle.Bold);
            }
            if (messageLabel.Width > maxWidth)
            {
                float messageScale = (float)maxWidth / (float)messageLabel.Width;
                messageLabel.Font = new Font(messageLabel.Font.FontFamily, messageFontSize * messageScale, FontStyle.Bold);
            }
            if (footerLabel.Width > maxWidth)
            {
                float footerScale = (float)maxWidth / (float)footerLabel.Width;
                footerLabel.Font = new Font(footerLabel.Font.FontFamily, footerFontSize * footerScale, FontStyle.Bold);
            }
            // The labels are AutoSize, so these widths already reflect any shrunk font.
            int contentWidth = headlineLabel.Width;
            if (messageLabel.Width > contentWidth)
            {
                contentWidth = messageLabel.Width;
            }
            if (footerLabel.Width > contentWidth)
            {
                contentWidth = footerLabel.Width;
            }
            // Adds 80 px of margin. For example, a widest label of 1000 px gives 1080, which is
            // raised to the 1344 minimum on a 1920 px screen.
            contentWidth += 80;
            base.Width = ((contentWidth < minWidth) ? minWidth : contentWidth);
            headlineLabel.Location = new Point((messagePanel.Width - headlineLabel.Width) / 2, headlineLabel.Location.Y);
            messageLabel.Location = new Point((messagePanel.Width - messageLabel.Width) / 2, messageLabel.Location.Y);
            footerLabel.Location = new Point((messagePanel.Width - footerLabel.Width) / 2, footerLabel.Location.Y);
        }

        private void OnTimerTick(object sender, EventArgs args)
        {
            // While this flag is on, ticks do nothing at all, including the timeout.
            if (FeatureFlags.IsEnabled(2216))
            {
                return;
            }
            // Counting happens before the visibility check, so hidden prompts still time out. With
            // the 400 ms interval, elapsedMs passes 120000 on the 301st tick (120400 ms). Only
            // ApplyMessage resets it, so the last choice is picked only once until then.
            elapsedMs += refreshTimer.Interval;
            if (elapsedMs > 120000 && elapsedMs - refreshTimer.Interval <= 120000)
            {
                SelectOption(entry.Labels.Length - 1);
            }
            if (!base.Visible)
            {
                return;
            }
            // Close does not end the tick. The steps below still run on the closing form.
            if (session != null && !session.IsOperational())
            {
                Close();
            }
            if (animateDots)
            {
                messageLabel.Text += FeatureFlags.GetString2(92);
                // Characters are added each tick until the text is more than six characters longer
                // than message. Then the text restarts from message plus a fixed suffix.
                if (messageLabel.Text.Length > message.Length + 6)
                {
                    messageLabel.Text = message + FeatureFlags.GetString2(67500);
                }
            }
            // The changed flags are never cleared, so once raised, every later tick reassigns the
            // text and recenters the label.
            if (headlineChanged)
            {
                headlineLabel.Text = headline;
                headlineLabel.Location = new Point((messagePanel.Width - headlineLabel.Width) / 2, headlineLabel.Location.Y);
            }
            // This runs after the dot step, so while messageChanged is set the label ends each
            // tick showing message alone.
            if (messageChanged)
            {
                messageLabel.Text = message;
                messageLabel.Location = new Point((messagePanel.Width - messageLabel.Width) / 2, messageLabel.Location.Y);
            }
            if (footerChanged)
            {
                footerLabel.Text = footer;
                footerLabel.Location = new Point((messagePanel.Width - footerLabel.Width) / 2, footerLabel.Location.Y);
            }
        }

        private void OnOptionButtonClick(object sender, EventArgs args)
        {
            int index = EcuScanUtilities.ToIntOrZero(((Button)sender).Tag.ToString().Replace(FeatureFlags.GetString2(72), ""));
            SelectOption(index);
        }

        /// <summary>
        /// Indexes at or past the number of labels are ignored, which covers digit keys with no
        /// matching button.
        /// </summary>
        private void SelectOption(int index)
        {
            if (FeatureFlags.IsEnabled(2220) || index >= entry.Labels.Length)
            {
                return;
            }
            // The last choice raises IsDirty even when no frames are sent later, so the next
            // ApplyMessage still closes the form.
            if (index == entry.Labels.Length - 1)
            {
                TraceLogger.IsDirty = true;
            }
            if (commandPending && !TraceLogger.IsDirty)
            {
                return;
            }
            string option = entry.Labels[index];
            // Each of the first four characters of the choice becomes one byte. A byte is a
            // 1-based index into entry.Frames, and zero leaves that slot empty. A choice shorter
            // than four characters throws here.
            byte[] requestIndexes = EcuScanUtilities.HexToBytes(FeatureFlags.GetString2(268) + option.Substring(0, 1) + FeatureFlags.GetString2(268) + option.Substring(1, 1) + FeatureFlags.GetString2(268) + option.Substring(2, 1) + FeatureFlags.GetString2(268) + option.Substring(3, 1));
            // Worked example: a label starting "1300" gives indexes 1, 3, 0, 0, which send
            // Frames[0] and Frames[2] in that order.
            List<byte[]> requests = new List<byte[]>();
            for (int i = 0; i < 4; i++)
            {
                if (requestIndexes[i] > 0)
                {
                    // One index past the end of entry.Frames cancels the whole selection, not
                    // just that slot.
                    if (requestIndexes[i] - 1 >= entry.Frames.Length)
                    {
                        return;
                    }
                    requests.Add(entry.Frames[requestIndexes[i] - 1]);
                }
            }
            // A choice whose four indexes are all zero sends nothing and leaves message and
            // commandPending unchanged.
            if (requests.Count <= 0)
            {
                return;
            }
            // The new text reaches the label on the next tick through messageChanged.
            message = option.Substring(4) + FeatureFlags.GetString2(4428);
            messageChanged = true;
            // The command copies the entry's metadata and labels. It carries only the chosen
            // frames and uses a fixed format string.
            CommandEntry command = new CommandEntry();
            command.Frames = requests.ToArray();
            command.Format = FeatureFlags.GetString2(1068);
            command.DisplayUnit = entry.DisplayUnit;
            command.Description = entry.Description;
            command.Offset = entry.Offset;
            command.Length = entry.Length;
            command.Labels = entry.Labels;
            // The flag is set even with no session, so later choices wait for ApplyMessage or a
            // cancel.
            commandPending = true;
            if (session != null)
            {
                session.StartCommandThread(command);
            }
        }

        private void OnFormClosed(object sender, FormClosedEventArgs args)
        {
            // Stopping the timer stops further ticks, which also ends the timeout countdown.
            refreshTimer.Stop();
        }

        /// <summary>
        /// The timer and image list were created with components, so disposing the container
        /// disposes them as well.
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
        /// The timer is enabled here with a 400 ms interval, so elapsedMs counts from construction
        /// once the message loop runs. The button flow runs right to left without wrapping, and
        /// KeyPreview routes keys to OnKeyUp.
        /// </summary>
        private void InitializeComponent()
        {
            if (FeatureFlags.IsEnabled(2224))
            {
                return;
            }
            components = new Container();
            ComponentResourceManager componentResourceManager = new ComponentResourceManager(typeof(PromptForm));
            messagePanel = new Panel();
            footerLabel = new Label();
            messageLabel = new Label();
            headlineLabel = new Label();
            refreshTimer = new Timer(components);
            buttonPanel = new Panel();
            buttonImages = new ImageList(components);
            buttonFlowPanel = new FlowLayoutPanel();
            messagePanel.SuspendLayout();
            buttonPanel.SuspendLayout();
            SuspendLayout();
            messagePanel.Anchor = (AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            messagePanel.BackColor = Color.Black;
            messagePanel.Controls.Add(footerLabel);
            messagePanel.Controls.Add(messageLabel);
            messagePanel.Controls.Add(headlineLabel);
            messagePanel.ForeColor = Color.Navy;
            messagePanel.Location = new Point(14, 15);
            messagePanel.Margin = new Padding(3, 4, 3, 4);
            messagePanel.Name = StringTable.GetString(148391);
            messagePanel.Size = new Size(924, 200);
            messagePanel.TabIndex = 0;
            footerLabel.AutoSize = true;
            footerLabel.Font = new Font(StringTable.GetString(148392), 16.2f, FontStyle.Bold, GraphicsUnit.Point, 204);
            footerLabel.ForeColor = Color.White;
            footerLabel.Location = new Point(86, 141);
            footerLabel.Name = StringTable.GetString(148428);
            footerLabel.Size = new Size(258, 38);
            footerLabel.TabIndex = 2;
            footerLabel.Text = StringTable.GetString(148467);
            messageLabel.AutoSize = true;
            messageLabel.Font = new Font(StringTable.GetString(148492), 16.2f, FontStyle.Bold, GraphicsUnit.Point, 204);
            messageLabel.ForeColor = Color.White;
            messageLabel.Location = new Point(86, 95);
            messageLabel.Name = StringTable.GetString(148510);
            messageLabel.Size = new Size(258, 38);
            messageLabel.TabIndex = 1;
            messageLabel.Text = StringTable.GetString(148541);
            headlineLabel.Anchor = (AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right);
            headlineLabel.AutoSize = true;
            headlineLabel.BackColor = Color.Transparent;
            headlineLabel.Font = new Font(StringTable.GetString(148585), 28.2f, FontStyle.Bold, GraphicsUnit.Point, 204);
            headlineLabel.ForeColor = Color.Red;
            headlineLabel.Location = new Point(39, 18);
            headlineLabel.Name = StringTable.GetString(148614);
            headlineLabel.Size = new Size(452, 66);
            headlineLabel.TabIndex = 0;
            headlineLabel.Text = StringTable.GetString(148654);
            headlineLabel.TextAlign = ContentAlignment.MiddleCenter;
            refreshTimer.Enabled = true;
            refreshTimer.Interval = 400;
            refreshTimer.Tick += OnTimerTick;
            buttonPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            buttonPanel.BackColor = Color.White;
            buttonPanel.Controls.Add(buttonFlowPanel);
            buttonPanel.Location = new Point(0, 231);
            buttonPanel.Margin = new Padding(3, 4, 3, 4);
            buttonPanel.Name = StringTable.GetString(148683);
            buttonPanel.Size = new Size(951, 78);
            buttonPanel.TabIndex = 1;
            buttonImages.ImageStream = (ImageListStreamer)componentResourceManager.GetObject(StringTable.GetString(148709));
            buttonImages.TransparentColor = Color.Transparent;
            buttonImages.Images.SetKeyName(0, StringTable.GetString(148744));
            buttonImages.Images.SetKeyName(1, StringTable.GetString(148760));
            buttonImages.Images.SetKeyName(2, StringTable.GetString(148778));
            buttonImages.Images.SetKeyName(3, StringTable.GetString(148790));
            buttonImages.Images.SetKeyName(4, StringTable.GetString(148834));
            buttonImages.Images.SetKeyName(5, StringTable.GetString(148873));
            buttonImages.Images.SetKeyName(6, StringTable.GetString(148896));
            buttonImages.Images.SetKeyName(7, StringTable.GetString(148941));
            buttonImages.Images.SetKeyName(8, StringTable.GetString(148951));
            buttonFlowPanel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right);
            buttonFlowPanel.FlowDirection = FlowDirection.RightToLeft;
            buttonFlowPanel.Location = new Point(0, 12);
            buttonFlowPanel.Name = StringTable.GetString(148988);
            buttonFlowPanel.Size = new Size(951, 60);
            buttonFlowPanel.TabIndex = 8;
            buttonFlowPanel.WrapContents = false;
            base.AutoScaleDimensions = new SizeF(9f, 20f);
            base.AutoScaleMode = AutoScaleMode.Font;
            base.AutoSize = true;
            BackColor = Color.Red;
            base.ClientSize = new Size(951, 308);
            base.ControlBox = false;
            base.Controls.Add(buttonPanel);
            base.Controls.Add(messagePanel);
            base.FormBorderStyle = FormBorderStyle.None;
            base.KeyPreview = true;
            base.Margin = new Padding(3, 4, 3, 4);
            base.MaximizeBox = false;
            base.MinimizeBox = false;
            base.Name = StringTable.GetString(149031);
            base.ShowIcon = false;
            base.ShowInTaskbar = false;
            base.StartPosition = FormStartPosition.CenterScreen;
            base.FormClosed += OnFormClosed;
            KeyUp += OnKeyUp;
            messagePanel.ResumeLayout(false);
            messagePanel.PerformLayout();
            buttonPanel.ResumeLayout(false);
            ResumeLayout(false);
        }

        /// <summary>
        /// Matches the signature of ApplyMessage, so ShowMessage can pass its arguments through
        /// Invoke.
        /// </summary>
        private delegate void ShowMessageHandler(string message1, string message2, string message3, bool closeOnKeyPress, int autoCloseTimeMS);
    }
}
