/*
 * A scrolling list that shows TraceLogger.Entries as rows, each with a check box, a name label and
 * a value label, using a pool of row controls sized to the panel's height. OnPanelResize measures
 * the row height from a hidden label, works out how many rows fit, splits the width between the
 * name and value columns, grows the pools and sets the scroll range. OnPanelPaint moves the
 * controls when layoutDirty is set, then fills each slot from the entry at slot plus
 * scrollBar.Value. Keyboard methods, clicks and the scroll bar change selectedIndex or the offset
 * and invalidate, so the next paint shows the change. Dragging the second splitter moves the
 * boundary between the name and value columns.
 */
using Sessions2;
using CheckControls;
using LabelControls;
using App.Diagnostics2;
using Resources2;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace App.Controls2
{
    public class VirtualListPanel : Panel
    {
        private VScrollBar scrollBar;
        private Label measureLabel;
        private Panel firstSplitter;
        private Panel secondSplitter;
        /// <summary>
        /// Pixel height of one row, read from measureLabel; each row control is one pixel shorter
        /// so the separator fits below it.
        /// </summary>
        private int rowHeight;
        /// <summary>
        /// Widths of the tick, name and value columns in that order; the name and value widths keep
        /// their ratio across resizes.
        /// </summary>
        private int[] columnWidths;
        /// <summary>
        /// Number of row slots that fit the current height; the control pools grow to this count
        /// but are never shrunk.
        /// </summary>
        private int visibleRows;
        /// <summary>
        /// An index into TraceLogger.Entries, not a slot; the slot that shows it is selectedIndex
        /// minus scrollBar.Value.
        /// </summary>
        private int selectedIndex;
        private int auxIndex;
        private int dragStartWidth;
        private int dragStartX;
        private bool isDragging;
        /// <summary>
        /// Set by resize and splitter drags so the next paint moves every row control to the
        /// current column widths.
        /// </summary>
        private bool layoutDirty;
        /// <summary>
        /// The four pools are parallel: item i of each list belongs to slot i, and slot i shows
        /// entry i plus scrollBar.Value.
        /// </summary>
        private List<IndexedCheckBox> checkBoxes;
        private List<FixedLabel> nameLabels;
        private List<FixedLabel> valueLabels;
        private List<Panel> separators;
        private Color selectedBackColor;
        private Color normalBackColor;
        private Color checkedForeColor;
        private Color uncheckedForeColor;
        private int auxValue;

        /// <summary>
        /// The tick column is 20 px wide; OnPanelResize splits the rest and adds the rows.
        /// </summary>
        public VirtualListPanel()
        {
            columnWidths = new int[] { 20, 0, 0 };
            checkBoxes = new List<IndexedCheckBox>();
            nameLabels = new List<FixedLabel>();
            valueLabels = new List<FixedLabel>();
            separators = new List<Panel>();
            selectedBackColor = Color.FromArgb(255, 255, 128);
            normalBackColor = Color.White;
            checkedForeColor = Color.Red;
            uncheckedForeColor = Color.Navy;
            InitializeComponent();
        }

        /// <summary>
        /// Work is done only when FeatureFlags.IsEnabled(2468) is true; layout is suspended around
        /// all the property changes and resumed on both exits.
        /// </summary>
        private void OnPanelPaint(object sender, PaintEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2468))
            {
                this.SuspendLayout();
                if (layoutDirty)
                {
                    // The splitters sit at the column edges, so with widths 20, 150 and 80 the
                    // first is at x 20 and the second at x 170.
                    firstSplitter.Location = new System.Drawing.Point(columnWidths[0], 0);
                    firstSplitter.Size = new System.Drawing.Size(1, this.Height);
                    secondSplitter.Location = new System.Drawing.Point(columnWidths[0] + columnWidths[1], 0);
                    secondSplitter.Size = new System.Drawing.Size(1, this.Height);
                    for (int row = 0; row < checkBoxes.Count; row++)
                    {
                        int top = row * rowHeight;
                        checkBoxes[row].Location = new System.Drawing.Point(0, top);
                        checkBoxes[row].Size = new Size(columnWidths[0], rowHeight - 1);
                        nameLabels[row].Location = new System.Drawing.Point(columnWidths[0] + 1, top);
                        nameLabels[row].Size = new Size(columnWidths[1], rowHeight - 1);
                        // The extra two pixels skip both one-pixel splitters; with the widths
                        // above the name label starts at 21 and the value label at 172.
                        valueLabels[row].Location = new System.Drawing.Point(columnWidths[0] + columnWidths[1] + 2, top);
                        valueLabels[row].Size = new Size(columnWidths[2], rowHeight - 1);
                        separators[row].Size = new Size(this.Width, 1);
                        separators[row].Location = new System.Drawing.Point(0, top + rowHeight);
                    }
                    layoutDirty = false;
                }
                List<CommandEntry> entries = TraceLogger.Entries;
                // With no entries every slot is hidden or blanked. ResumeLayout must still pair
                // with the SuspendLayout above on this early exit.
                if (entries.Count == 0)
                {
                    for (int row = 0; row < checkBoxes.Count; row++)
                    {
                        checkBoxes[row].Visible = false;
                        nameLabels[row].Text = "";
                        valueLabels[row].Text = "";
                    }
                    this.ResumeLayout();
                    return;
                }
                // The scroll value is the index of the entry in slot 0; with offset 5 and 7
                // entries, slots 0 and 1 show entries 5 and 6 and the rest are blanked.
                int offset = scrollBar.Value;
                for (int row = 0; row < checkBoxes.Count; row++)
                {
                    if (entries.Count <= row + offset)
                    {
                        checkBoxes[row].Visible = false;
                    }
                    else
                    {
                        checkBoxes[row].Visible = true;
                        // Properties are written only when they differ, so a paint with nothing
                        // new does not reset each control.
                        if (checkBoxes[row].Checked != entries[row + offset].IsSelected)
                        {
                            checkBoxes[row].Checked = entries[row + offset].IsSelected;
                        }
                    }
                    if (entries.Count <= row + offset)
                    {
                        nameLabels[row].Text = "";
                    }
                    else
                    {
                        nameLabels[row].ForeColor = entries[row + offset].IsSelected ? checkedForeColor : uncheckedForeColor;
                        if (nameLabels[row].Text != entries[row + offset].Name)
                        {
                            nameLabels[row].Text = entries[row + offset].Name;
                        }
                    }
                    if (entries.Count <= row + offset)
                    {
                        valueLabels[row].Text = "";
                    }
                    else
                    {
                        valueLabels[row].ForeColor = entries[row + offset].IsSelected ? checkedForeColor : uncheckedForeColor;
                        // The shown value is GetValue, then the string from
                        // FeatureFlags.GetString2(44), then DisplayUnit, built the same way for
                        // the comparison and the assignment.
                        if (valueLabels[row].Text != (entries[row + offset].GetValue() + FeatureFlags.GetString2(44) + entries[row + offset].DisplayUnit))
                        {
                            valueLabels[row].Text = entries[row + offset].GetValue() + FeatureFlags.GetString2(44) + entries[row + offset].DisplayUnit;
                        }
                    }
                    // The check box BackColor is used as the marker for the whole row, so all
                    // three controls are recoloured together only on a change.
                    if (selectedIndex == row + offset && checkBoxes[row].BackColor != selectedBackColor)
                    {
                        checkBoxes[row].BackColor = selectedBackColor;
                        nameLabels[row].BackColor = selectedBackColor;
                        valueLabels[row].BackColor = selectedBackColor;
                    }
                    else if (selectedIndex != row + offset && checkBoxes[row].BackColor != normalBackColor)
                    {
                        checkBoxes[row].BackColor = normalBackColor;
                        nameLabels[row].BackColor = normalBackColor;
                        valueLabels[row].BackColor = normalBackColor;
                    }
                }
                this.ResumeLayout();
            }
        }

        /// <summary>
        /// Builds the scroll bar, the hidden measuring label and both splitters; only the second
        /// splitter gets drag handlers, and the panel's Paint and Resize events drive everything
        /// else.
        /// </summary>
        private void InitializeComponent()
        {
            if (FeatureFlags.IsEnabled(2472))
            {
                this.scrollBar = new System.Windows.Forms.VScrollBar();
                this.measureLabel = new System.Windows.Forms.Label();
                this.firstSplitter = new System.Windows.Forms.Panel();
                this.secondSplitter = new System.Windows.Forms.Panel();
                this.SuspendLayout();
                this.scrollBar.Dock = System.Windows.Forms.DockStyle.Right;
                this.scrollBar.Name = FeatureFlags.GetString2(68104);
                this.scrollBar.TabIndex = 1;
                this.scrollBar.ValueChanged += new System.EventHandler(this.OnScrollValueChanged);
                this.measureLabel.AutoSize = true;
                this.measureLabel.ForeColor = System.Drawing.Color.White;
                this.measureLabel.Location = new System.Drawing.Point(1, 1);
                this.measureLabel.Name = FeatureFlags.GetString2(67980);
                this.measureLabel.TabIndex = 15;
                this.measureLabel.Tag = "";
                this.measureLabel.Text = FeatureFlags.GetString2(68108);
                this.measureLabel.Padding = new System.Windows.Forms.Padding(0, 2, 0, 2);
                this.firstSplitter.BackColor = System.Drawing.SystemColors.ControlDark;
                this.firstSplitter.Location = new System.Drawing.Point(0, 0);
                this.firstSplitter.Size = new System.Drawing.Size(1, 10);
                this.firstSplitter.Name = FeatureFlags.GetString2(68112);
                this.firstSplitter.Cursor = System.Windows.Forms.Cursors.SizeWE;
                this.secondSplitter.BackColor = System.Drawing.SystemColors.ControlDark;
                this.secondSplitter.Location = new System.Drawing.Point(10, 0);
                this.secondSplitter.Size = new System.Drawing.Size(1, 10);
                this.secondSplitter.Name = FeatureFlags.GetString2(68116);
                this.secondSplitter.Cursor = System.Windows.Forms.Cursors.SizeWE;
                this.secondSplitter.MouseDown += new System.Windows.Forms.MouseEventHandler(this.OnSplitterMouseDown);
                this.secondSplitter.MouseUp += new System.Windows.Forms.MouseEventHandler(this.OnSplitterMouseUp);
                this.secondSplitter.MouseMove += new System.Windows.Forms.MouseEventHandler(this.OnSplitterMouseMove);
                this.AutoSize = false;
                this.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
                this.Controls.Add(this.scrollBar);
                this.Controls.Add(this.measureLabel);
                this.Controls.Add(this.firstSplitter);
                this.Controls.Add(this.secondSplitter);
                this.Paint += new System.Windows.Forms.PaintEventHandler(this.OnPanelPaint);
                this.Resize += new System.EventHandler(this.OnPanelResize);
                this.ResumeLayout(false);
                this.PerformLayout();
            }
        }

        /// <summary>
        /// Setting the font re-runs the resize logic, so rowHeight is measured again from
        /// measureLabel with the new font.
        /// </summary>
        public override System.Drawing.Font Font
        {
            get
            {
                return base.Font;
            }
            set
            {
                base.Font = value;
                OnPanelResize(null, null);
            }
        }

        /// <summary>
        /// A page step moves by visibleRows; the index is then clamped to the last entry, so with
        /// no entries it becomes -1.
        /// </summary>
        public void MoveDown(bool page)
        {
            if (page)
            {
                selectedIndex = selectedIndex + visibleRows;
            }
            else
            {
                selectedIndex = selectedIndex + 1;
            }
            if (selectedIndex >= TraceLogger.Entries.Count)
            {
                selectedIndex = TraceLogger.Entries.Count - 1;
            }
            // When the selection falls below the last visible slot it becomes the bottom row: with
            // 10 rows, offset 0 and selectedIndex 10, the offset becomes 1.
            if (selectedIndex >= visibleRows + scrollBar.Value)
            {
                // Entries added since the last resize are brought into the scroll range first.
                OnPanelResize(this, System.EventArgs.Empty);
                scrollBar.Value = selectedIndex - visibleRows + 1;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Steps up by one or by a page and clamps at 0; when the selection goes above the first
        /// visible slot it becomes the top row.
        /// </summary>
        public void MoveUp(bool page)
        {
            if (page)
            {
                selectedIndex = selectedIndex - visibleRows;
            }
            else
            {
                selectedIndex = selectedIndex - 1;
            }
            if (selectedIndex < 0)
            {
                selectedIndex = 0;
            }
            if (selectedIndex < scrollBar.Value)
            {
                scrollBar.Value = selectedIndex;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Flips IsSelected on the selected entry; an index at or past the end of the list leaves
        /// the entries unchanged.
        /// </summary>
        public void ToggleCurrent()
        {
            if (selectedIndex < TraceLogger.Entries.Count)
            {
                TraceLogger.Entries[selectedIndex].IsSelected = !TraceLogger.Entries[selectedIndex].IsSelected;
            }
            this.Invalidate();
        }

        /// <summary>
        /// When FeatureFlags.IsEnabled(2476) is true nothing is measured or added and the method
        /// returns at once.
        /// </summary>
        private void OnPanelResize(object sender, System.EventArgs e)
        {
            if (FeatureFlags.IsEnabled(2476))
            {
                return;
            }
            this.measureLabel.Visible = true;
            // The label is shown only long enough to read its auto-sized height, which follows the
            // font and its two-pixel top and bottom padding.
            this.rowHeight = this.measureLabel.Height;
            this.measureLabel.Visible = false;
            int previousRows = visibleRows;
            // With Height 200 and rowHeight 20 this gives 10 slots; a partial row at the bottom is
            // not counted.
            visibleRows = this.Height / rowHeight;
            // Before any split exists the ratio is 0.65 to 0.35; with Width 300, a 17 px scroll
            // bar and the 20 px tick column, 263 px remain, giving widths 170 and 92.
            float nameRatio = columnWidths[1] + columnWidths[2] == 0 ? 0.65f : (float)columnWidths[1] / (float)(columnWidths[1] + columnWidths[2]);
            float valueRatio = columnWidths[1] + columnWidths[2] == 0 ? 0.35f : (float)columnWidths[2] / (float)(columnWidths[1] + columnWidths[2]);
            columnWidths[1] = (int)((this.Width - scrollBar.Width - columnWidths[0]) * nameRatio);
            columnWidths[2] = (int)((this.Width - scrollBar.Width - columnWidths[0]) * valueRatio);
            // Only the slots from the old count up to the new one are created, each told its slot
            // number so click handlers can map back to an entry.
            if (previousRows < visibleRows)
            {
                for (int row = previousRows; row < visibleRows; row++)
                {
                    int top = row * rowHeight;
                    checkBoxes.Add(new IndexedCheckBox());
                    checkBoxes[row].Location = new System.Drawing.Point(0, top);
                    checkBoxes[row].Size = new Size(columnWidths[0], rowHeight - 1);
                    checkBoxes[row].CheckAlign = System.Drawing.ContentAlignment.MiddleCenter;
                    checkBoxes[row].Margin = new Padding(0);
                    checkBoxes[row].SetIndex(row);
                    checkBoxes[row].MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnCheckBoxDoubleClick);
                    checkBoxes[row].MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnCheckBoxClick);
                    this.Controls.Add(checkBoxes[row]);
                    nameLabels.Add(new FixedLabel());
                    nameLabels[row].Location = new System.Drawing.Point(columnWidths[0] + 1, top);
                    nameLabels[row].Size = new Size(columnWidths[1], rowHeight - 1);
                    nameLabels[row].ForeColor = System.Drawing.Color.Navy;
                    nameLabels[row].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    nameLabels[row].Margin = new Padding(0);
                    nameLabels[row].SetSlotIndex(row);
                    nameLabels[row].MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelDoubleClick);
                    nameLabels[row].MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelClick);
                    this.Controls.Add(nameLabels[row]);
                    valueLabels.Add(new FixedLabel());
                    valueLabels[row].Location = new System.Drawing.Point(columnWidths[0] + columnWidths[1] + 2, top);
                    valueLabels[row].Size = new Size(columnWidths[2], rowHeight - 1);
                    valueLabels[row].ForeColor = System.Drawing.Color.Navy;
                    valueLabels[row].TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
                    valueLabels[row].Margin = new Padding(0);
                    valueLabels[row].SetSlotIndex(row);
                    valueLabels[row].MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelDoubleClick);
                    valueLabels[row].MouseClick += new System.Windows.Forms.MouseEventHandler(this.OnLabelClick);
                    this.Controls.Add(valueLabels[row]);
                    separators.Add(new Panel());
                    separators[row].Location = new System.Drawing.Point(0, top + rowHeight);
                    separators[row].Size = new Size(this.Width, 1);
                    separators[row].BackColor = System.Drawing.SystemColors.ControlDark;
                    this.Controls.Add(separators[row]);
                }
            }
            layoutDirty = true;
            // The scroll bar is enabled once there are at least as many entries as slots; with 25
            // entries and 10 rows, Maximum is 25 and LargeChange 10.
            if (TraceLogger.Entries.Count - visibleRows + 1 > 0)
            {
                scrollBar.Enabled = true;
                scrollBar.Maximum = TraceLogger.Entries.Count;
                scrollBar.LargeChange = visibleRows;
            }
            else
            {
                // The offset is reset to 0 before Maximum, so slot 0 shows the first entry again
                // when everything fits.
                scrollBar.Enabled = false;
                scrollBar.Value = 0;
                scrollBar.Maximum = 0;
            }
            this.Invalidate();
        }

        private void OnScrollValueChanged(object sender, System.EventArgs e)
        {
            this.Invalidate();
        }

        private void OnSplitterMouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The width at drag start is the base, and each move adds how far the mouse has gone
            // since. e.X is relative to the splitter, which moves on each paint, so its left is
            // added.
            dragStartWidth = columnWidths[1];
            dragStartX = secondSplitter.Left + e.X;
            isDragging = true;
        }

        private void OnSplitterMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            isDragging = false;
        }

        /// <summary>
        /// When FeatureFlags.IsEnabled(2480) is true drag moves are ignored.
        /// </summary>
        private void OnSplitterMouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (FeatureFlags.IsEnabled(2480))
            {
                return;
            }
            if (isDragging)
            {
                // The new name width is the start width plus how far the mouse has moved in panel
                // coordinates since the press.
                columnWidths[1] = dragStartWidth + secondSplitter.Left + e.X - dragStartX;
                if (columnWidths[1] < 10)
                {
                    columnWidths[1] = 10;
                }
                // The value column keeps at least 10 px: with Width 300, a 17 px scroll bar and
                // tick width 20, a name width of 260 becomes 253 and the value width 10.
                if (columnWidths[0] + columnWidths[1] + scrollBar.Width + 10 > this.Width)
                {
                    columnWidths[1] = this.Width - scrollBar.Width - columnWidths[0] - 10;
                }
                // The value column takes whatever the name column leaves, so the two always fill
                // the space beside the scroll bar.
                columnWidths[2] = this.Width - scrollBar.Width - columnWidths[0] - columnWidths[1];
                layoutDirty = true;
                this.Invalidate();
            }
        }

        /// <summary>
        /// A single click only selects: the slot number plus the scroll offset gives the entry
        /// index.
        /// </summary>
        private void OnLabelClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int slot = ((FixedLabel)sender).GetSlotIndex();
            selectedIndex = slot + scrollBar.Value;
            this.Invalidate();
        }

        /// <summary>
        /// A double click selects the entry and flips its IsSelected; slots past the last entry
        /// change only the selection.
        /// </summary>
        private void OnLabelDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int slot = ((FixedLabel)sender).GetSlotIndex();
            selectedIndex = slot + scrollBar.Value;
            if (selectedIndex < TraceLogger.Entries.Count)
            {
                TraceLogger.Entries[selectedIndex].IsSelected = !TraceLogger.Entries[selectedIndex].IsSelected;
            }
            this.Invalidate();
        }

        /// <summary>
        /// On the check box a single click both selects the entry and flips IsSelected, and the
        /// next paint syncs Checked from the entry.
        /// </summary>
        private void OnCheckBoxClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int slot = ((IndexedCheckBox)sender).GetIndex();
            selectedIndex = slot + scrollBar.Value;
            if (selectedIndex < TraceLogger.Entries.Count)
            {
                TraceLogger.Entries[selectedIndex].IsSelected = !TraceLogger.Entries[selectedIndex].IsSelected;
            }
            this.Invalidate();
        }

        /// <summary>
        /// Double clicks on a check box flip IsSelected in the same way, using the slot number the
        /// check box was given when created.
        /// </summary>
        private void OnCheckBoxDoubleClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            int slot = ((IndexedCheckBox)sender).GetIndex();
            selectedIndex = slot + scrollBar.Value;
            if (selectedIndex < TraceLogger.Entries.Count)
            {
                TraceLogger.Entries[selectedIndex].IsSelected = !TraceLogger.Entries[selectedIndex].IsSelected;
            }
            this.Invalidate();
        }
    }
}
