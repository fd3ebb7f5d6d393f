/*
 * Lists TraceLogger.Entries in a scrolling three-column table of check box, name and value with
 * unit, reusing a fixed set of row controls. OnPanelResize measures a hidden label for the row
 * height, adds rows until they fill the panel and sets the scroll bar's range; the Paint handler
 * then maps each row slot i to entry i plus the scroll bar's value and copies that entry's state
 * into the slot. selectedIndex holds an absolute entry position that MoveDown, MoveUp and the
 * click handlers change, scrolling as needed, while check box clicks and double clicks flip the
 * entry's IsSelected flag. Dragging near a column border resizes the first two columns.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using Resources2;
using Preferences;
using App.Diagnostics2;
using Localization;
using Sessions2;
using App.Recording;
using CheckControls;
using LabelControls;
using LayoutControls;

#pragma warning disable CS1591
namespace App.Listing
{
    public class ItemListPanel:Panel
    {
        /// <summary>
        /// Its Value is the index of the entry shown in the top row.
        /// </summary>
        private VScrollBar scrollBar;
        private BufferedTableLayoutPanel table;
        private Label measureLabel;
        /// <summary>
        /// Height of measureLabel as last read by OnPanelResize, in pixels; each row is given one
        /// pixel less.
        /// </summary>
        private int rowHeight;
        /// <summary>
        /// Absolute index into TraceLogger.Entries, not a row slot; MoveDown sets it to -1 when the
        /// list is empty.
        /// </summary>
        private int selectedIndex;
        /// <summary>
        /// Positive while a column border is being dragged; OnTableMouseUp sets it to -1, and its
        /// starting value 0 also means no drag.
        /// </summary>
        private int dragStartX;
        /// <summary>
        /// Column whose width a drag changes, 0 or 1.
        /// </summary>
        private int dragColumn;

        /// <summary>
        /// Per-slot controls; the three lists grow together, so slot i is checkBoxes[i],
        /// nameLabels[i] and titleLabels[i].
        /// </summary>
        private List<IndexedCheckBox> checkBoxes;
        private List<FixedLabel> nameLabels;
        private List<FixedLabel> titleLabels;

        private Color selectedBackColor;
        private Color normalBackColor;
        private Color checkedForeColor;
        private Color uncheckedForeColor;

        /// <summary>
        /// The table gets its three columns here; OnPanelResize sizes them and adds the rows.
        /// </summary>
        public ItemListPanel()
        {
            this.checkBoxes = new List<IndexedCheckBox>();
            this.nameLabels = new List<FixedLabel>();
            this.titleLabels = new List<FixedLabel>();
            this.selectedBackColor = Color.FromArgb(255, 255, 128);
            this.normalBackColor = Color.White;
            this.checkedForeColor = Color.Red;
            this.uncheckedForeColor = Color.Navy;
            InitializeComponent();
            this.table.ColumnCount = 3;
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 40));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
            this.table.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 0));
        }

        void OnPanelPaint(object e, PaintEventArgs s)
        {
            if (FeatureFlags.IsEnabled(2440))
                return;
            List<CommandEntry> entries = TraceLogger.Entries;
            // With no entries every slot is hidden or blanked before the early exit.
            if (entries.Count == 0)
            {
                for (int i = 0; i < checkBoxes.Count; i++)
                {
                    this.checkBoxes[i].Visible = false;
                    this.nameLabels[i].Text = "";
                    this.titleLabels[i].Text = "";
                }
                return;
            }

            // index i databasen för den första raden i gridet
            int firstRow = this.scrollBar.Value;


            // Each slot past the end of the list is hidden or blanked; the others are written only
            // where their value differs, so unchanged controls are not rewritten on every repaint.
            for (int i = 0; i < checkBoxes.Count; i++)
            {
                // kontrollera om den raden finns i databasen
                if (entries.Count <= i + firstRow)
                {
                    this.checkBoxes[i].Visible = false;
                }
                else
                {
                    this.checkBoxes[i].Visible = true;
                    // Checked follows IsSelected here; clicks change IsSelected and the next
                    // repaint brings the box in line.
                    if (this.checkBoxes[i].Checked != entries[i + firstRow].IsSelected)
                        this.checkBoxes[i].Checked = entries[i + firstRow].IsSelected;
                }

                if (entries.Count <= i + firstRow)
                {
                    this.nameLabels[i].Text = "";
                }
                else
                {
                    this.nameLabels[i].ForeColor = entries[i + firstRow].IsSelected ? this.checkedForeColor : this.uncheckedForeColor;
                    if (nameLabels[i].Text != entries[i + firstRow].Name)
                        this.nameLabels[i].Text = entries[i + firstRow].Name;
                }

                if (entries.Count <= i + firstRow)
                {
                    this.titleLabels[i].Text = "";
                }
                else
                {
                    this.titleLabels[i].ForeColor = entries[i + firstRow].IsSelected ? this.checkedForeColor : this.uncheckedForeColor;
                    // Title text is GetValue(), a separator string and DisplayUnit, built the same way
                    // as in the detail panel.
                    if (titleLabels[i].Text != entries[i + firstRow].GetValue() + FeatureFlags.GetString2(44) + entries[i + firstRow].DisplayUnit)
                        this.titleLabels[i].Text = entries[i + firstRow].GetValue() + FeatureFlags.GetString2(44) + entries[i + firstRow].DisplayUnit;
                }

                // Only the check box's colour is tested, so the three controls of a slot are
                // recoloured together. With firstRow 5 and selectedIndex 7, slot 2 is highlighted.
                if (this.selectedIndex == i + firstRow && this.checkBoxes[i].BackColor != this.selectedBackColor)
                {
                    this.checkBoxes[i].BackColor = this.selectedBackColor;
                    this.nameLabels[i].BackColor = this.selectedBackColor;
                    this.titleLabels[i].BackColor = this.selectedBackColor;
                }
                else if (this.selectedIndex != i + firstRow && this.checkBoxes[i].BackColor != this.normalBackColor)
                {
                    this.checkBoxes[i].BackColor = this.normalBackColor;
                    this.nameLabels[i].BackColor = this.normalBackColor;
                    this.titleLabels[i].BackColor = this.normalBackColor;
                }

            }

        }

        /// <summary>
        /// Creates the table, scroll bar and measuring label and hooks the mouse, scroll, paint and
        /// resize handlers; rows are added later by OnPanelResize. When
        /// FeatureFlags.IsEnabled(2444) is true nothing is created.
        /// </summary>
        private void InitializeComponent()
        {

            if (FeatureFlags.IsEnabled(2444))
                return;
            this.scrollBar = new VScrollBar();
            this.table = new BufferedTableLayoutPanel();
            measureLabel = new Label();

            this.SuspendLayout();

            // table
            this.table.Dock = DockStyle.Fill;
            this.table.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.table.ColumnCount = 0;
            this.table.Name = FeatureFlags.GetString2(68100);
            this.table.RowCount = 0;
            this.table.TabIndex = 1;
            this.table.MouseMove += new MouseEventHandler(OnTableMouseMove);
            this.table.MouseDown += new MouseEventHandler(OnTableMouseDown);
            this.table.MouseUp += new MouseEventHandler(OnTableMouseUp);

            // scrollBar
            this.scrollBar.Dock = DockStyle.Right;
            this.scrollBar.Name = FeatureFlags.GetString2(68104);
            this.scrollBar.TabIndex = 1;
            this.scrollBar.ValueChanged += new EventHandler(OnScrollValueChanged);

            //measureLabel
            this.measureLabel.AutoSize = true;
            this.measureLabel.ForeColor = System.Drawing.Color.White;
            this.measureLabel.Location = new System.Drawing.Point(1, 1);
            this.measureLabel.Name = FeatureFlags.GetString2(67980);
            this.measureLabel.TabIndex = 15;
            this.measureLabel.Tag = "";
            this.measureLabel.Text = FeatureFlags.GetString2(68108);
            this.measureLabel.Padding = new Padding(0, 2, 0, 2);


            this.BorderStyle = BorderStyle.FixedSingle;
            this.Controls.Add(this.table);
            this.Controls.Add(this.scrollBar);
            this.Controls.Add(this.measureLabel);
            this.Paint += new PaintEventHandler(OnPanelPaint);
            this.Resize += new EventHandler(OnPanelResize);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// Setting a font reruns OnPanelResize with null arguments, which remeasures the row height
        /// and, because the sender is null, resizes every existing row too.
        /// </summary>
        public override Font Font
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


        // pilknappar uppåt och neråt samv tangnttryckningar
        public void MoveDown(bool e)
        {
            if (FeatureFlags.IsEnabled(2448))
                return;
            List<CommandEntry> entries = TraceLogger.Entries;

            // With e true the selection jumps one page, the number of table rows; otherwise one
            // entry. Past the end it is clamped to the last entry.
            if (e)
            {
                this.selectedIndex += this.table.RowCount;
            }
            else
            {
                this.selectedIndex++;
            }

            if (this.selectedIndex >= entries.Count)
            {
                this.selectedIndex = entries.Count - 1;
            }

            // When the selection falls below the last visible row, the list scrolls so it becomes
            // the bottom row. For example, with 10 rows and Value 0, selectedIndex 10 sets Value
            // to 1, showing entries 1 to 10.
            if (this.selectedIndex >= this.table.RowCount + this.scrollBar.Value)
            {
                // Entries added since the last resize are brought into the scroll range first.
                OnPanelResize(this, EventArgs.Empty);
                this.scrollBar.Value = this.selectedIndex - this.table.RowCount + 1;
            }

            
            this.Invalidate();

        }

        public void MoveUp(bool e)
        {

            // Moves up one entry or one page, is clamped at 0, and if the selection is above the
            // top row the list scrolls so it becomes the top row. Unlike MoveDown it has no
            // feature flag check.
            if (e)
            {
                this.selectedIndex -= this.table.RowCount;
            }
            else
            {
                this.selectedIndex--;
            }

            if (this.selectedIndex < 0)
            {
                this.selectedIndex = 0;
            }

            if (this.selectedIndex < this.scrollBar.Value)
            {
                this.scrollBar.Value = this.selectedIndex;
            }

            this.Invalidate();
        }

        public void ToggleSelected()
        {
            List<CommandEntry> entries = TraceLogger.Entries;

            // A selectedIndex at or past the end of the list only triggers a repaint.
            if (this.selectedIndex < entries.Count)
            {
                entries[this.selectedIndex].IsSelected = !entries[this.selectedIndex].IsSelected;
            }

            this.Invalidate();
        }


        private void OnPanelResize(object e, EventArgs s)
        {
            // All work happens only when FeatureFlags.IsEnabled(2452) returns true; measureLabel
            // is shown just long enough to read its Height as the row height.
            if (FeatureFlags.IsEnabled(2452))
            {
                this.measureLabel.Visible = true;
                this.rowHeight = measureLabel.Height;
                this.measureLabel.Visible = false;


                // Rows that fit the panel height, rounded down: a 200-pixel panel with 20-pixel
                // rows gives 10.
                int rowCount = this.Height / this.rowHeight;

                // Column 0 is reset to 40 pixels and columns 1 and 2 each get 65% of the rest; a
                // 240-pixel table leaves 200, so each gets 130.
                float available = table.Width - 40;
                float columnWidth = available * 0.65f;

                table.ColumnStyles[0].Width = 40;
                table.ColumnStyles[1].Width = columnWidth;
                table.ColumnStyles[2].Width = columnWidth;


                // Rows are only ever added, never removed, so a shrinking panel keeps its extra
                // rows. Each new slot gets its index through SetIndex or SetSlotIndex so the click
                // handlers can map it back to an entry.
                if (this.table.RowCount < rowCount)
                {
                    int oldRowCount = this.table.RowCount;
                    this.table.RowCount = rowCount;

                    for (int i = oldRowCount; i < rowCount; i++)
                    {
                        this.table.RowStyles.Add(new RowStyle(SizeType.Absolute, this.rowHeight - 1));

                        this.checkBoxes.Add(new IndexedCheckBox());
                        this.checkBoxes[i].Dock = DockStyle.Fill;
                        this.checkBoxes[i].CheckAlign = ContentAlignment.MiddleCenter;
                        this.checkBoxes[i].Margin = new Padding(0);
                        this.checkBoxes[i].SetIndex(i);
                        this.checkBoxes[i].MouseDoubleClick += new MouseEventHandler(OnCheckBoxDoubleClick);
                        this.checkBoxes[i].MouseClick += new MouseEventHandler(OnCheckBoxClick);
                        this.table.Controls.Add(this.checkBoxes[i]);

                        this.nameLabels.Add(new FixedLabel());
                        this.nameLabels[i].Dock = DockStyle.Fill;
                        this.nameLabels[i].ForeColor = Color.Navy;
                        this.nameLabels[i].TextAlign = ContentAlignment.MiddleLeft;
                        this.nameLabels[i].Margin = new Padding(0);
                        this.nameLabels[i].SetSlotIndex(i);
                        this.nameLabels[i].MouseDoubleClick += new MouseEventHandler(OnLabelDoubleClick);
                        this.nameLabels[i].MouseClick += new MouseEventHandler(OnLabelClick);
                        this.table.Controls.Add(this.nameLabels[i]);

                        this.titleLabels.Add(new FixedLabel());
                        this.titleLabels[i].Dock = DockStyle.Fill;
                        this.titleLabels[i].ForeColor = Color.Navy;
                        this.titleLabels[i].TextAlign = ContentAlignment.MiddleLeft;
                        this.titleLabels[i].Margin = new Padding(0);
                        this.titleLabels[i].SetSlotIndex(i);
                        this.titleLabels[i].MouseDoubleClick += new MouseEventHandler(OnLabelDoubleClick);
                        this.titleLabels[i].MouseClick += new MouseEventHandler(OnLabelClick);
                        this.table.Controls.Add(this.titleLabels[i]);

                    }

                }

                // A null sender comes from the Font setter; then all rows, old and new, take the
                // newly measured height.
                if (e == null)
                {
                    foreach (RowStyle rowStyle in this.table.RowStyles)
                    {
                        rowStyle.Height = this.rowHeight - 1;
                    }
                }

                List<CommandEntry> entries = TraceLogger.Entries;

                // The bar is enabled once there are at least as many entries as rows. With 10 rows
                // and 10 entries, Maximum is 10 and LargeChange 10, so the user can scroll to
                // Value 1 at most; with 9 entries it is disabled and reset to the top.
                if (entries.Count - this.table.RowCount + 1 > 0)
                {
                    this.scrollBar.Enabled = true;
                    this.scrollBar.Maximum = entries.Count;
                    this.scrollBar.LargeChange = this.table.RowCount;
                }
                else
                {
                    this.scrollBar.Enabled = false;
                    this.scrollBar.Value = 0;
                    this.scrollBar.Maximum = 0;
                }

                this.Invalidate();
            }
        }

        private void OnScrollValueChanged(object e, EventArgs s)
        {
            // Scrolling only changes which entries the slots show, so a repaint is enough.
            this.Invalidate();
        }


        private void OnTableMouseDown(object e, MouseEventArgs s)
        {
            if (FeatureFlags.IsEnabled(2456))
                return;
            // A press within 10 pixels of the right edge of column 0 starts dragging that column,
            // and one near the right edge of column 1 drags column 1. With widths 40 and 130, X
            // from 31 to 49 picks column 0 and 161 to 179 picks column 1.
            if (s.X > (int)this.table.ColumnStyles[0].Width - 10 &&
                s.X < (int)this.table.ColumnStyles[0].Width + 10)
            {
                Cursor.Current = Cursors.VSplit;
                this.dragColumn = 0;
                this.dragStartX = s.X;
            }
            else
            if (s.X > (int)this.table.ColumnStyles[0].Width + (int)this.table.ColumnStyles[1].Width - 10 &&
                s.X < (int)this.table.ColumnStyles[0].Width + (int)this.table.ColumnStyles[1].Width + 10)
            {
                Cursor.Current = Cursors.VSplit;
                this.dragColumn = 1;
                this.dragStartX = s.X;
            }
        }

        private void OnTableMouseUp(object e, MouseEventArgs s)
        {
            // Only a drag in progress is ended, restoring the default cursor.
            if (this.dragStartX > 0)
            {
                Cursor.Current = Cursors.Default;
                this.dragStartX = -1;
            }

        }

        private void OnTableMouseMove(object e, MouseEventArgs s)
        {
            if (FeatureFlags.IsEnabled(2460))
                return;
            // During a drag the mouse position sets the width: column 0 takes X directly, and
            // column 1 takes X minus column 0's width, so with column 0 at 40 a move to X 200
            // makes column 1 160 wide.
            if (this.dragStartX > 0 && this.dragColumn == 0)
            {
                this.table.ColumnStyles[this.dragColumn].Width = s.X;
                return;
            }
            else
            if (this.dragStartX > 0 && this.dragColumn == 1)
            {
                this.table.ColumnStyles[this.dragColumn].Width = s.X - this.table.ColumnStyles[0].Width;
                return;
            }


            // Without a drag, the cursor shows a split arrow over either border zone and the
            // default elsewhere.
            if (s.X > (int)this.table.ColumnStyles[0].Width - 10 &&
                s.X < (int)this.table.ColumnStyles[0].Width + 10)
            {
                Cursor.Current = Cursors.VSplit;
            }
            else
            if (s.X > (int)this.table.ColumnStyles[0].Width + (int)this.table.ColumnStyles[1].Width - 10 &&
                s.X < (int)this.table.ColumnStyles[0].Width + (int)this.table.ColumnStyles[1].Width + 10)
            {
                Cursor.Current = Cursors.VSplit;
            }
            else
            {
                Cursor.Current = Cursors.Default;
            }

        }

        private void OnLabelClick(object e, MouseEventArgs s)
        {

            int row = ((FixedLabel)e).GetSlotIndex();

            // A single click on a name or value only moves the selection; slot plus scroll
            // position gives the absolute entry index.
            this.selectedIndex = row + this.scrollBar.Value;

            this.Invalidate();

        }

        /// <summary>
        /// A double click selects the entry and flips its IsSelected flag, as ToggleSelected does.
        /// </summary>
        private void OnLabelDoubleClick(object e, MouseEventArgs s)
        {
            int row = ((FixedLabel)e).GetSlotIndex();

            this.selectedIndex = row + this.scrollBar.Value;

            List<CommandEntry> entries = TraceLogger.Entries;

            if (this.selectedIndex < entries.Count)
            {
                entries[this.selectedIndex].IsSelected = !entries[this.selectedIndex].IsSelected;
            }

            this.Invalidate();

        }

        /// <summary>
        /// A click on a check box both selects its entry and flips IsSelected; the next repaint
        /// sets the box's Checked from the entry.
        /// </summary>
        private void OnCheckBoxClick(object e, MouseEventArgs s)
        {

            int row = ((IndexedCheckBox)e).GetIndex();

            this.selectedIndex = row + this.scrollBar.Value;

            List<CommandEntry> entries = TraceLogger.Entries;

            if (this.selectedIndex < entries.Count)
            {
                entries[this.selectedIndex].IsSelected = !entries[this.selectedIndex].IsSelected;
            }

            this.Invalidate();

        }

        /// <summary>
        /// A double click on a check box flips IsSelected again, in the same way as a single click.
        /// </summary>
        private void OnCheckBoxDoubleClick(object e, MouseEventArgs s)
        {

            int row = ((IndexedCheckBox)e).GetIndex();

            this.selectedIndex = row + this.scrollBar.Value;

            List<CommandEntry> entries = TraceLogger.Entries;

            if (this.selectedIndex < entries.Count)
            {
                entries[this.selectedIndex].IsSelected = !entries[this.selectedIndex].IsSelected;
            }

            this.Invalidate();

        }
    }
}
