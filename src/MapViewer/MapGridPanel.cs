/*
 * Shows a grid of Z values laid over X and Y breakpoints, computed from the samples of the record
 * returned by TraceLogger.CurrentRecord() and from three channels picked in the X, Y and Z combo
 * boxes. The constructors set the grid size and call InitializeProgram, which builds a
 * DataGridView with columnCount+1 read-only columns bound to a list of rowCount+1 MapRowData rows,
 * fills the combo boxes and selects the first channel. Each Paint of the panel runs UpdateMap.
 * UpdateMap resyncs the combo boxes when the channel names change, writes the breakpoints into row
 * 0 and column 0, and puts an interpolated Z text and a style code into every other cell. It
 * invalidates the grid only when the text has changed, and RowPrePaint then turns each cell's
 * style code into a background and text colour. The rows list, channelListSnapshot and
 * lastRenderedText carry state from one paint to the next.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Text;
using System.Windows.Forms;
using App.Controls;
using App.Diagnostics2;
using EcuDiagnostics.Support;
using Preferences;

namespace MapViewer
{
    /// <summary>
    /// Derives from ScrollablePanelBase; the inherited scroll hooks are left empty here, and the
    /// inherited scrollPosition and scrollRange fields are written by the constructors and by
    /// daMapMouseMove.
    /// </summary>
    public class MapGridPanel: ScrollablePanelBase
    {
        private bool useColors = true; // uso colori
        private const float LeftMargin = 60f;
        private const float BottomMargin = 20f;
        private const float TopMargin = 4f;
        private const float RightMargin = 4f;
        private const float AxisSpace = 40f;
        /// <summary>
        /// Each channel name is followed by ';', so channels A and B give "A;B;" and an empty or
        /// missing record gives "". UpdateMap rebuilds the same string on every paint and compares
        /// it with this one.
        /// </summary>
        private string channelListSnapshot; // copia della lista canali per rilevare un eventuale cambio canali
        /// <summary>
        /// Number of X breakpoints, which is one grid column each; the grid holds one more column,
        /// column 0, for the Y breakpoints. rowCount works the same way for rows, with row 0 for
        /// the X breakpoints.
        /// </summary>
        private int columnCount;
        private int rowCount;
        private List<MapRowData> rows; // struttura dati del datagridview
        /// <summary>
        /// Holds every cell text written by the last UpdateMap, concatenated in write order, so
        /// that an unchanged map causes no grid invalidation.
        /// </summary>
        private string lastRenderedText; // abbiamo un testo per scartare se possibile invalidare la grafica

        private DataGridView mapGrid;
        private ComboBox xChannelComboBox;
        private ComboBox yChannelComboBox;
        private ComboBox zChannelComboBox;
        private Label xLabel;
        private Label yLabel;
        private Label zLabel;

        /// <summary>
        /// Keeps the 16 by 16 default, giving a grid of 17 columns and 17 rows.
        /// </summary>
        public MapGridPanel(int _windownumber)
        {
            useColors = true; // uso colori
            channelListSnapshot = "";
            columnCount = 16;
            rowCount = 16;
            rows = new List<MapRowData>();
            lastRenderedText = "";
            scrollPosition = _windownumber; // indice della finestra
            InitializeProgram();
        }

        public MapGridPanel(int _windownumber, int _res, int _lines)
        {
            useColors = true; // uso colori
            channelListSnapshot = "";
            columnCount = 16;
            rowCount = 16;
            rows = new List<MapRowData>();
            lastRenderedText = "";
            scrollPosition = _windownumber; // indice della finestra
            // These replace the 16 by 16 defaults set above, so the grid gets _lines+1 columns and
            // _res+1 rows. UpdateMap indexes [count - 1] on both arrays, so each value must be at
            // least 1. With a value of 1, the single breakpoint ends up as the channel's Maximum,
            // because the Maximum is written after the Minimum.
            columnCount = _lines;  // numerosita' di colonne
            rowCount = _res; // numerosita' di righe
            InitializeProgram();
        }

        /// <summary>
        /// Builds the child controls and the bound row list. It must finish before the first Paint,
        /// because UpdateMap indexes rows[0] to rows[rowCount] and reads the combo boxes'
        /// SelectedIndex without checking that they exist.
        /// </summary>
        private void InitializeProgram()
        {
            this.SuspendLayout();
            this.BorderStyle = BorderStyle.FixedSingle;
            this.Paint += new PaintEventHandler(MyPaint);
            this.BackColor = Color.White;
            // datagridview
            mapGrid = new DataGridView();
            xChannelComboBox = new ComboBox();
            yChannelComboBox = new ComboBox();
            zChannelComboBox = new ComboBox();
            xLabel = new Label();
            yLabel = new Label();
            zLabel = new Label();

            (mapGrid as ISupportInitialize).BeginInit();

            mapGrid.AllowUserToAddRows = false;
            mapGrid.AllowUserToDeleteRows = false;
            mapGrid.AllowUserToResizeRows = false;
            // Anchoring on all four sides makes the grid resize with the panel. Its starting size
            // below is taken from the panel's size at construction time.
            mapGrid.Anchor = ((AnchorStyles)((((AnchorStyles.Top | AnchorStyles.Bottom) | AnchorStyles.Left) | AnchorStyles.Right)));
            mapGrid.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            mapGrid.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.AllCells;
            mapGrid.BackgroundColor = Color.White;
            mapGrid.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
            mapGrid.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            mapGrid.ColumnHeadersVisible = false;

            // One extra column, index 0, holds the Y breakpoints. DataPropertyName binds column i
            // to the row object's property named "Col" plus i, which is what SetCol writes.
            for (int i = 0; i < columnCount + 1; i++)
            {
                DataGridViewTextBoxColumn daMappaDataTableColumn1 = new DataGridViewTextBoxColumn();
                daMappaDataTableColumn1.DataPropertyName = "Col" + i.ToString();
                daMappaDataTableColumn1.Name = "dihame" + i.ToString();
                daMappaDataTableColumn1.ReadOnly = true;
                daMappaDataTableColumn1.Visible = true;
                // Column 0 is the Y-breakpoint header, so its template is white on navy.
                // RowPrePaint sets the same colours again on every non-header row.
                if (i == 0)
                {
                    daMappaDataTableColumn1.CellTemplate.Style.BackColor = Color.Navy;
                    daMappaDataTableColumn1.CellTemplate.Style.ForeColor = Color.White;
                }
                mapGrid.Columns.Add(daMappaDataTableColumn1);
            }
            mapGrid.Location = new Point(2, 2);
            // Leaves a strip at the bottom of the panel, where the combo boxes sit at Height - 24
            // and the labels at Height - 21. Those controls are anchored bottom-left, so they stay
            // below the grid when the panel resizes.
            mapGrid.Size = new Size(Width - 4, Height - 26);
            mapGrid.Name = "daMappaDataGridView";
            mapGrid.ReadOnly = true;
            mapGrid.RowHeadersVisible = false;
            mapGrid.RowTemplate.DefaultCellStyle.BackColor = Color.White;

            mapGrid.RowTemplate.DefaultCellStyle.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            mapGrid.RowTemplate.DefaultCellStyle.ForeColor = Color.Navy;
            mapGrid.RowTemplate.DefaultCellStyle.SelectionBackColor = Color.White;
            mapGrid.RowTemplate.DefaultCellStyle.SelectionForeColor = Color.Navy;
            mapGrid.RowTemplate.DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
            mapGrid.RowTemplate.Height = 24;
            mapGrid.ScrollBars = ScrollBars.Both;
            mapGrid.SelectionMode = DataGridViewSelectionMode.CellSelect;
            mapGrid.ShowEditingIcon = false;
            mapGrid.TabIndex = 1;
            // RowPrePaint is where each row's colours are applied. It reads the style codes that
            // UpdateMap stores in the MapRowData rows.
            mapGrid.RowPrePaint += new DataGridViewRowPrePaintEventHandler(daMappaDataGridView_RowPrePaint);
            mapGrid.Paint += new PaintEventHandler(MyPaint1);

            this.Controls.Add(mapGrid);

            xChannelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            xChannelComboBox.FlatStyle = FlatStyle.Flat;
            xChannelComboBox.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            xChannelComboBox.FormattingEnabled = true;
            xChannelComboBox.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
            // The X, Y and Z combo boxes and their labels are laid out from left to right at fixed
            // horizontal offsets.
            xChannelComboBox.Location = new Point(32, Height - 24);
            xChannelComboBox.Name = "daMappaChannelComboBox";
            xChannelComboBox.Size = new Size(195, 22);
            xChannelComboBox.BackColor = Color.FromArgb(248, 248, 168);
            xChannelComboBox.TabIndex = 2;
            xChannelComboBox.Tag = "daMappaChannelCombobox";
            xChannelComboBox.SelectedIndexChanged += new EventHandler(daMappaComboBox_SelectedIndexChanged);
            this.Controls.Add(xChannelComboBox);

            yChannelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            yChannelComboBox.FlatStyle = FlatStyle.Flat;
            yChannelComboBox.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            yChannelComboBox.FormattingEnabled = true;
            yChannelComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            yChannelComboBox.Location = new Point(277, Height - 24);
            yChannelComboBox.Name = "daMappaChannelComboBox";
            yChannelComboBox.Size = new Size(195, 22);
            yChannelComboBox.BackColor = Color.FromArgb(248, 248, 168);
            yChannelComboBox.TabIndex = 2;
            yChannelComboBox.Tag = "daMappaChannelCombobox";
            yChannelComboBox.SelectedIndexChanged += new EventHandler(daMappaComboBox_SelectedIndexChanged1);
            this.Controls.Add(yChannelComboBox);

            zChannelComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
            zChannelComboBox.FlatStyle = FlatStyle.Flat;
            zChannelComboBox.Font = new Font("Segoe UI", 8F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(204)));
            zChannelComboBox.FormattingEnabled = true;
            zChannelComboBox.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            zChannelComboBox.Location = new Point(525, Height - 24);
            zChannelComboBox.Name = "daMappaChannelComboBox";
            zChannelComboBox.Size = new Size(195, 22);
            zChannelComboBox.BackColor = Color.FromArgb(248, 248, 168);
            zChannelComboBox.TabIndex = 2;
            zChannelComboBox.Tag = "daMappaChannelCombobox";
            zChannelComboBox.SelectedIndexChanged += new EventHandler(daMappaComboBox_SelectedIndexChanged2);
            this.Controls.Add(zChannelComboBox);

            xLabel.AutoSize = true;
            xLabel.FlatStyle = FlatStyle.Flat;
            xLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            xLabel.ForeColor = Color.Navy;
            xLabel.Location = new Point(2, Height - 21);
            xLabel.Name = "dafaMappaChannelLabel";
            xLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            xLabel.Size = new Size(30, 20);
            xLabel.TabIndex = 10;
            xLabel.Tag = "";
            xLabel.Text = "X:";
            this.Controls.Add(xLabel);

            yLabel.AutoSize = true;
            yLabel.FlatStyle = FlatStyle.Flat;
            yLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            yLabel.ForeColor = Color.Navy;
            yLabel.Location = new Point(247, Height - 21);
            yLabel.Name = "dafaMappaChannelLabel";
            yLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            yLabel.Size = new Size(30, 20);
            yLabel.TabIndex = 10;
            yLabel.Tag = "";
            yLabel.Text = "Y:";
            this.Controls.Add(yLabel);

            zLabel.AutoSize = true;
            zLabel.FlatStyle = FlatStyle.Flat;
            zLabel.Font = new Font("Segoe UI", 9F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(204)));
            zLabel.ForeColor = Color.Navy;
            zLabel.Location = new Point(495, Height - 21);
            zLabel.Name = "dafaMappaChannelLabel";
            zLabel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            zLabel.Size = new Size(30, 20);
            zLabel.TabIndex = 10;
            zLabel.Tag = "";
            zLabel.Text = "Z:";
            this.Controls.Add(zLabel);

            // Fills all three combo boxes with the same channel names, in record order, so the
            // same SelectedIndex means the same channel in each box. It also builds the first
            // snapshot, so the first UpdateMap does not rebuild the lists unless the names have
            // changed since.
            App.Recording.ChannelSet scanCollection = TraceLogger.CurrentRecord();
            channelListSnapshot = "";
            if (scanCollection != null)
            {
                for (int i = 0; i < scanCollection.Names.Count; i++)
                {
                    xChannelComboBox.Items.Add(scanCollection.Names[i]);
                    yChannelComboBox.Items.Add(scanCollection.Names[i]);
                    zChannelComboBox.Items.Add(scanCollection.Names[i]);
                    channelListSnapshot = channelListSnapshot + scanCollection.Names[i] + ";";
                }
            }
            // When channels exist, X, Y and Z all start on the first channel. With no channels,
            // every SelectedIndex stays -1, and UpdateMap clears the map and returns before it
            // reads them.
            if (xChannelComboBox.Items.Count > 0)
            {
                xChannelComboBox.SelectedIndex = 0;
                yChannelComboBox.SelectedIndex = 0;
                zChannelComboBox.SelectedIndex = 0;
            }
            // Row 0 holds the X breakpoints, rows 1..rowCount the map; ClearMap and UpdateMap
            // write into them.
            for (int i = 0; i < rowCount + 1; i++)
            {
                rows.Add(new MapRowData());
            }
            // The list raises no change notifications, so after UpdateMap writes new cell values
            // it invalidates the grid to get them shown.
            mapGrid.DataSource = rows;

            (mapGrid as ISupportInitialize).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Both scroll overrides do nothing; the grid moves with its own scroll bars, which are set
        /// to ScrollBars.Both.
        /// </summary>
        public override void ScrollIncrease(bool _mouseevent)
        {

        }

        public override void ScrollDescrease(bool _mouseevent)
        {

        }

        private void daMappaDataGridView_Scroll(object sender, ScrollEventArgs e)
        {
            mapGrid.Invalidate();
        }

        /// <summary>
        /// Colours one row just before the grid paints it. Row 0 gets header colours; in other rows
        /// every data cell gets a background derived from its style code and red text when that
        /// code is above 100.
        /// </summary>
        private void daMappaDataGridView_RowPrePaint(object sender, DataGridViewRowPrePaintEventArgs e)
        {
            // Row 0 holds the X breakpoints. Its selection colours match its normal colours, so a
            // selected header cell looks the same as an unselected one.
            if (e.RowIndex == 0)
            {
                mapGrid.Rows[e.RowIndex].DefaultCellStyle.ForeColor = Color.White;
                mapGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionForeColor = Color.White;
                mapGrid.Rows[e.RowIndex].DefaultCellStyle.BackColor = Color.Navy;
                mapGrid.Rows[e.RowIndex].DefaultCellStyle.SelectionBackColor = Color.Navy;
            }
            else
            {
                mapGrid.Rows[e.RowIndex].Cells[0].Style.ForeColor = Color.White;
                mapGrid.Rows[e.RowIndex].Cells[0].Style.BackColor = Color.Navy;
                MapRowData daMappaRowData = (MapRowData)mapGrid.Rows[e.RowIndex].DataBoundItem;
                int colorValue = 0;
                int highShade = 0;
                int daMappaBlueColorValue = 0;
                int lowShade = 0;
                for (int i = 1; i < mapGrid.Columns.Count; i++)
                {
                    colorValue = daMappaRowData.GetColStyle(i);
                    // Code 255 marks a cell with no value; all three shades are 0, so its
                    // background is plain white.
                    if (colorValue == 255)
                    {
                        highShade = 0;
                        daMappaBlueColorValue = 0;
                        lowShade = 0;
                    }
                    else
                    {
                        // Extrapolated cells carry codes from 110 to 210. Taking 110 off maps them
                        // onto the same 0..100 colour scale as interpolated cells, so 160 is
                        // coloured like 50. Code 100 itself is not above 100 and is left as it is.
                        if (colorValue > 100)
                        {
                            colorValue -= 110;
                        }
                        // The red shade applies only from 70 upward: 70 gives 23, 90 gives 70 and
                        // 100 gives 93, each truncated by the int cast.
                        highShade = colorValue < 70 ? 0 : (int)(70f * (colorValue - 60f) / 30f);
                        // The blue shade applies only up to 30: 0 gives 70, 15 gives 35 and 30
                        // gives 0.
                        lowShade = colorValue > 30 ? 0 : (int)(70f * (1f - colorValue / 30f));
                        // The green shade peaks at 50 with 70, falls to 0 at 25 and at 75, and is
                        // 42 at 40 and at 60.
                        daMappaBlueColorValue = colorValue > 75 || colorValue < 25 ? 0 : (int)(70f * (1f - Math.Abs(colorValue - 50f) / 25f));
                    }
                    // Uses the raw code rather than the shifted one, so only extrapolated cells
                    // (110 to 210) get red text. Code 100 and interpolated cells keep navy text.
                    mapGrid.Rows[e.RowIndex].Cells[i].Style.ForeColor = daMappaRowData.GetColStyle(i) > 100 ? Color.Red : Color.Navy;
                    // Each shade darkens the two channels other than its own hue. For example, 0
                    // gives (185,185,255), light blue; 50 gives (185,255,185), light green; and
                    // 100 gives (255,162,162), light red.
                    mapGrid.Rows[e.RowIndex].Cells[i].Style.BackColor = Color.FromArgb(255-lowShade - daMappaBlueColorValue, 255-highShade - lowShade, 255-highShade - daMappaBlueColorValue);
                }
            }
        }

        /// <summary>
        /// Blanks every cell, including the breakpoint row and column, and sets every style code to
        /// 255, which RowPrePaint paints white. It does not invalidate the grid itself.
        /// </summary>
        private void ClearMap()
        {
            for (int i = 0; i < rowCount+1; i++)
            {
                MapRowData daMappaRowData = rows[i];
                for (int j = 0; j < columnCount+1; j++)
                {
                    daMappaRowData.SetCol(j, "");
                    daMappaRowData.SetColStyle(j, 255);
                }
            }
        }

        /// <summary>
        /// Recomputes the whole map from the current record on each panel paint. The Graphics
        /// argument is used only to set its SmoothingMode; the values reach the screen through the
        /// bound rows and a grid invalidation.
        /// </summary>
        private void UpdateMap(Graphics daMappaGraphics)
        {
            // The record is fetched again on each call, so every paint reflects the record's
            // current names, limits and samples.
            App.Recording.ChannelSet scanCollection = TraceLogger.CurrentRecord();
            string daMappaChannelList = "";
            if (scanCollection != null)
            {
                for (int i = 0; i < scanCollection.Names.Count; i++)
                {
                    daMappaChannelList = daMappaChannelList + scanCollection.Names[i] + ";";
                }
            }
            // When the channel names have changed, the lists are rebuilt and each box keeps its
            // previous channel by name. If that name no longer exists, the box falls back to index
            // 0.
            if (daMappaChannelList != channelListSnapshot)
            {
                string daMappaSelectedChannelX = EcuScanUtilities.ToStringOrEmpty(xChannelComboBox.SelectedItem);
                string daMappaSelectedChannelY = EcuScanUtilities.ToStringOrEmpty(yChannelComboBox.SelectedItem);
                string daMappaSelectedChannelZ = EcuScanUtilities.ToStringOrEmpty(zChannelComboBox.SelectedItem);
                xChannelComboBox.Items.Clear();
                yChannelComboBox.Items.Clear();
                zChannelComboBox.Items.Clear();
                channelListSnapshot = "";
                // Index 0 is the default, used when a name is not found. If a channel name appears
                // twice, the last match wins.
                int restoredXIndex = 0;
                int restoredYIndex = 0;
                int restoredZIndex = 0;
                if (scanCollection != null)
                {
                    for (int i = 0; i < scanCollection.Names.Count; i++)
                    {
                        xChannelComboBox.Items.Add(scanCollection.Names[i]);
                        yChannelComboBox.Items.Add(scanCollection.Names[i]);
                        zChannelComboBox.Items.Add(scanCollection.Names[i]);
                        channelListSnapshot = channelListSnapshot + scanCollection.Names[i] + ";";
                        if (scanCollection.Names[i] == daMappaSelectedChannelX)
                        {
                            restoredXIndex = i;
                        }
                        if (scanCollection.Names[i] == daMappaSelectedChannelY)
                        {
                            restoredYIndex = i;
                        }
                        if (scanCollection.Names[i] == daMappaSelectedChannelZ)
                        {
                            restoredZIndex = i;
                        }
                    }
                }
                // With an empty list, 0 < 0 is false, so no selection is set and SelectedIndex
                // stays at -1. That value is caught by the range check further down.
                if (restoredXIndex < xChannelComboBox.Items.Count)
                {
                    xChannelComboBox.SelectedIndex = restoredXIndex;
                }
                if (restoredYIndex < yChannelComboBox.Items.Count)
                {
                    yChannelComboBox.SelectedIndex = restoredYIndex;
                }
                if (restoredZIndex < zChannelComboBox.Items.Count)
                {
                    zChannelComboBox.SelectedIndex = restoredZIndex;
                }
            }
            // High-quality smoothing is used only when TraceLogger.IsEnabled is false and
            // AppSettings.ZoomLevel() is below 2; in every other case smoothing is turned off.
            if (TraceLogger.IsEnabled == false && AppSettings.ZoomLevel() < 2)
            {
                daMappaGraphics.SmoothingMode = SmoothingMode.HighQuality;
            }
            else
            {
                daMappaGraphics.SmoothingMode = SmoothingMode.None;
            }
            StringBuilder daMappaStringBuilder = new StringBuilder();
            // A missing record and an empty channel list both blank the grid and repaint it.
            if (scanCollection == null)
            {
                ClearMap();
                mapGrid.Invalidate();
                return;
            }

            if (scanCollection.Names.Count == 0)
            {
                ClearMap();
                mapGrid.Invalidate();
                return;
            }
            int daMappaSelectedChannelXIndex = xChannelComboBox.SelectedIndex;
            int daMappaSelectedChannelYIndex = yChannelComboBox.SelectedIndex;
            int daMappaSelectedChannelZIndex = zChannelComboBox.SelectedIndex;
            // Guards every index used below into Minimum, Maximum and Values. Unlike the two exits
            // above, this one clears the rows without invalidating the grid.
            if (daMappaSelectedChannelXIndex >= scanCollection.Names.Count || daMappaSelectedChannelYIndex >= scanCollection.Names.Count || daMappaSelectedChannelZIndex >= scanCollection.Names.Count || daMappaSelectedChannelXIndex < 0 || daMappaSelectedChannelYIndex < 0 || daMappaSelectedChannelZIndex < 0)
            {
                ClearMap();
                return; // non dovrebbe succedere
            }
            // Holds one X breakpoint per data column, taken from the X channel's Minimum and
            // Maximum rather than from the sampled values.
            float[] daMappaAsFloat = new float[columnCount];
            // X breakpoints run from Minimum to Maximum of the X channel. Interior steps divide the span
            // by columnCount. Example: 0..160 with 16 columns gives 0, 10, ..., 140 and then 160
            // in the last cell.
            daMappaAsFloat[0] = decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelXIndex]);
            daMappaAsFloat[columnCount - 1] = decimal.ToSingle(scanCollection.Maximum[daMappaSelectedChannelXIndex]);
            for (int i = 1; i < columnCount - 1; i++)
            {
                daMappaAsFloat[i] = decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelXIndex] + (scanCollection.Maximum[daMappaSelectedChannelXIndex] - scanCollection.Minimum[daMappaSelectedChannelXIndex]) / columnCount * i);
            }
            // The Y breakpoints are spaced the same way over rowCount. For example, 1000..2600
            // with 16 rows gives 1000, 1100, ..., 2400 and then 2600.
            float[] daMappaXFloat = new float[rowCount];
            daMappaXFloat[0] = decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelYIndex]);
            daMappaXFloat[rowCount - 1] = decimal.ToSingle(scanCollection.Maximum[daMappaSelectedChannelYIndex]);
            for (int i = 1; i < rowCount - 1; i++)
            {
                daMappaXFloat[i] = decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelYIndex] + (scanCollection.Maximum[daMappaSelectedChannelYIndex] - scanCollection.Minimum[daMappaSelectedChannelYIndex]) / rowCount * i);
            }
            // The format is chosen from the magnitude of the last breakpoint, the channel's
            // Maximum, and is used for every X breakpoint. Below 10 it is one optional decimal,
            // from 10 two, from 100 three, and from 1000 one again; for example, a Maximum of 500
            // shows 12.3456 as 12.346.
            string daMappaFormattedStringf = "{0:0.#}";
            if (Math.Abs(daMappaAsFloat[columnCount - 1]) >= 10)
            {
                daMappaFormattedStringf = "{0:0.##}";
            }
            if (Math.Abs(daMappaAsFloat[columnCount - 1]) >= 100)
            {
                daMappaFormattedStringf = "{0:0.###}";
            }
            if (Math.Abs(daMappaAsFloat[columnCount - 1]) >= 1000)
            {
                daMappaFormattedStringf = "{0:0.#}";
            }
            for (int i = 0; i < columnCount; i++)
            {
                daMappaStringBuilder.Append(string.Format(daMappaFormattedStringf, daMappaAsFloat[i]));
                // X breakpoints go into row 0, in data columns 1..columnCount, and are also
                // appended to the text used for change detection.
                rows[0].SetCol(i + 1, string.Format(daMappaFormattedStringf, daMappaAsFloat[i]));
            }
            daMappaFormattedStringf = "{0:0.#}";
            if (Math.Abs(daMappaXFloat[rowCount - 1]) >= 10)
            {
                daMappaFormattedStringf = "{0:0.##}";
            }
            if (Math.Abs(daMappaXFloat[rowCount - 1]) >= 100)
            {
                daMappaFormattedStringf = "{0:0.###}";
            }
            if (Math.Abs(daMappaXFloat[rowCount - 1]) >= 1000)
            {
                daMappaFormattedStringf = "{0:0.#}";
            }
            for (int i = 0; i < rowCount; i++)
            {
                daMappaStringBuilder.Append(string.Format(daMappaFormattedStringf, daMappaXFloat[i]));
                // Y breakpoints go into column 0 of rows 1..rowCount. Cell (0,0) is written only
                // by ClearMap.
                rows[i + 1].SetCol(0, string.Format(daMappaFormattedStringf, daMappaXFloat[i]));
            }
            float[] daMappaXYZFloat = new float[3];
            float[] daMappaXYZLastFloat = new float[3];
            List<float[]> daMappaXYZFloatList = new List<float[]>();
            // Copies every sample's X, Y and Z values out of the record as floats, one fresh array
            // per sample, in record order.
            for (int i = 0; i < scanCollection.Records.Count; i++)
            {
                daMappaXYZFloat = new float[3];
                daMappaXYZFloat[0] = decimal.ToSingle(scanCollection.Records[i].Values[daMappaSelectedChannelXIndex]);
                daMappaXYZFloat[1] = decimal.ToSingle(scanCollection.Records[i].Values[daMappaSelectedChannelYIndex]);
                daMappaXYZFloat[2] = decimal.ToSingle(scanCollection.Records[i].Values[daMappaSelectedChannelZIndex]);
                daMappaXYZFloatList.Add(daMappaXYZFloat);
            }
            // For each X breakpoint, every pair of consecutive samples yields one point (Y, Z) at
            // that X. The Y breakpoints of that column are then interpolated over these points.
            for (int j = 0; j < columnCount; j++)
            {
                float daMappaInterpolateOnFrame1 = daMappaAsFloat[j];
                SortedList<float, float> daMappaSortedList1 = new SortedList<float, float>();
                for (int i = 0; i < daMappaXYZFloatList.Count; i++)
                {
                    // Keeps the previous sample's values. At i == 0 these come from whatever array
                    // was used last, which is why the pair test below requires i > 0.
                    daMappaXYZLastFloat[0] = daMappaXYZFloat[0];
                    daMappaXYZLastFloat[1] = daMappaXYZFloat[1];
                    daMappaXYZLastFloat[2] = daMappaXYZFloat[2];
                    daMappaXYZFloat = daMappaXYZFloatList[i];
                    // Pairs with equal X are skipped, which keeps the divisions below from
                    // dividing by zero.
                    if ((i > 0) && (daMappaXYZFloat[0] != daMappaXYZLastFloat[0]))
                    {
                        // Both Y and Z are placed on the straight line through the two samples,
                        // and the fraction is not limited to 0..1. For example, samples (X 0, Y
                        // 1000, Z 10) and (X 20, Y 2000, Z 30) give Y 1500 and Z 20 at breakpoint
                        // 10, and Y 3000 and Z 50 at breakpoint 40.
                        float daMappaInterpolatedYFromFrameXY = daMappaXYZLastFloat[1] + (daMappaXYZFloat[1] - daMappaXYZLastFloat[1]) * (daMappaInterpolateOnFrame1 - daMappaXYZLastFloat[0]) / (daMappaXYZFloat[0] - daMappaXYZLastFloat[0]);
                        float daMappaZValueChannelZFromFrameXYZ = daMappaXYZLastFloat[2] + (daMappaXYZFloat[2] - daMappaXYZLastFloat[2]) * (daMappaInterpolateOnFrame1 - daMappaXYZLastFloat[0]) / (daMappaXYZFloat[0] - daMappaXYZLastFloat[0]);
                        // A point is kept only if its Z lies between Minimum and Maximum of the Z channel,
                        // both ends included.
                        if (daMappaZValueChannelZFromFrameXYZ >= decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelZIndex]) && daMappaZValueChannelZFromFrameXYZ <= decimal.ToSingle(scanCollection.Maximum[daMappaSelectedChannelZIndex]))
                        {
                            // Keys are float Y values and match only on exact equality. On a
                            // repeated key, the stored Z becomes the mean of the stored and new
                            // values: 10 then 20 gives 15, and a third value of 30 gives 22.5.
                            if (daMappaSortedList1.ContainsKey(daMappaInterpolatedYFromFrameXY))
                            {
                                float daMappaPreviusvalue = daMappaSortedList1[daMappaInterpolatedYFromFrameXY];
                                if (daMappaZValueChannelZFromFrameXYZ > daMappaPreviusvalue)
                                {
                                    daMappaSortedList1[daMappaInterpolatedYFromFrameXY] = daMappaPreviusvalue;
                                }
                                daMappaSortedList1[daMappaInterpolatedYFromFrameXY] = (daMappaPreviusvalue + daMappaZValueChannelZFromFrameXYZ) / 2;
                            }
                            else
                            {
                                daMappaSortedList1.Add(daMappaInterpolatedYFromFrameXY, daMappaZValueChannelZFromFrameXYZ);
                            }
                        }
                    }
                }
                // Fills every data cell of column j+1, one per Y breakpoint, using the points
                // sorted by Y in daMappaSortedList1.
                for (int i = 0; i < rowCount; i++)
                {
                    float daMappaIndexYToVerify = daMappaXFloat[i];
                    byte daMappaNextStyle = 0;
                    float daMappaLastX = 0;
                    float daMappaNextX = 0;
                    float daLastY = 0;
                    float daNextY = 0;
                    float daMappaInterpolated = 0;
                    bool daEchoIsPresent = false;
                    // Looks for the first pair of neighbouring keys that encloses the Y breakpoint
                    // and interpolates Z between them. For example, keys 1000 and 2000 with values
                    // 20 and 40 give 30 at breakpoint 1500.
                    for (int j2 = 0; j2 < daMappaSortedList1.Count; j2++)
                    {
                        daMappaLastX = daMappaNextX;
                        daMappaNextX = daMappaSortedList1.Keys[j2];
                        // At j2 == 0, daMappaLastX still holds its starting 0 rather than a key,
                        // so that step only loads the first key.
                        if ((j2 > 0) && (daMappaIndexYToVerify >= daMappaLastX && (daMappaIndexYToVerify <= daMappaNextX)))
                        {
                            daLastY = daMappaSortedList1.Values[j2 - 1];
                            daNextY = daMappaSortedList1.Values[j2];
                            daMappaInterpolated = daLastY + (daNextY - daLastY) * (daMappaIndexYToVerify - daMappaLastX) / (daMappaNextX - daMappaLastX);
                            daEchoIsPresent = true;
                            break;
                        }
                    }
                    // When the search finds nothing, at least two points are needed to
                    // extrapolate, and the cell's code starts at 110 to mark it as extrapolated.
                    // With one point or none, the value stays 0 and the cell is left without a
                    // value.
                    if (!daEchoIsPresent && daMappaSortedList1.Count > 1) // abbiamo punti su altre frame
                    {
                        daMappaNextStyle = (byte)(daMappaNextStyle + 110);  // extrapolation
                        // Below the first key, the line through the first two points is used. For
                        // example, keys 1000 and 2000 with values 20 and 40 give 10 at breakpoint
                        // 500.
                        if (daMappaIndexYToVerify < daMappaSortedList1.Keys[0]) // per il prima
                        {
                            daMappaLastX = daMappaSortedList1.Keys[0];
                            daMappaNextX = daMappaSortedList1.Keys[1];
                            daLastY = daMappaSortedList1.Values[0];
                            daNextY = daMappaSortedList1.Values[1];
                            daMappaInterpolated = daLastY + (daNextY - daLastY) * (daMappaIndexYToVerify - daMappaLastX) / (daMappaNextX - daMappaLastX);
                            daEchoIsPresent = true;
                        }
                        else  // per il dopo
                            if (daMappaIndexYToVerify > daMappaSortedList1.Keys[daMappaSortedList1.Count - 1])
                            {
                                // Above the last key, the search loop has run to its end, so
                                // daMappaLastX and daMappaNextX already hold the last two keys.
                                // With keys 1000 and 2000 and values 20 and 40, breakpoint 2500
                                // gives 50.
                                daLastY = daMappaSortedList1.Values[daMappaSortedList1.Count - 2];
                                daNextY = daMappaSortedList1.Values[daMappaSortedList1.Count - 1];
                                daMappaInterpolated = daLastY + (daNextY - daLastY) * (daMappaIndexYToVerify - daMappaLastX) / (daMappaNextX - daMappaLastX);
                                daEchoIsPresent = true;
                            }
                    }
                    // A value outside the Z channel's Minimum..Maximum range is dropped, even when
                    // it was interpolated between points that were inside the range.
                    if ((daMappaInterpolated < decimal.ToSingle(scanCollection.Minimum[daMappaSelectedChannelZIndex])) || (daMappaInterpolated > decimal.ToSingle(scanCollection.Maximum[daMappaSelectedChannelZIndex])))
                    {
                        daEchoIsPresent = false;
                    }
                    if (!daEchoIsPresent)
                    {
                        // Code 255 makes RowPrePaint paint the cell white, and the cell text stays
                        // empty.
                        daMappaNextStyle = 255;  // niente eco
                    }
                    else
                        if (daMappaInterpolated > decimal.ToSingle(scanCollection.Maximum[daMappaSelectedChannelZIndex]) || scanCollection.Maximum[daMappaSelectedChannelZIndex] == scanCollection.Minimum[daMappaSelectedChannelZIndex])
                    {
                        // Values above Maximum were already dropped, so this branch is taken only
                        // when the Z channel's Minimum equals Maximum. It uses a fixed 100, or 210
                        // when extrapolated, in place of the ratio, whose divisor would be zero.
                        daMappaNextStyle = (byte)(daMappaNextStyle + 100);   // presente sopra il massimo o min e max identici
                    }
                    else
                    {
                        // Position inside the Z range, scaled to 0..100 and truncated by the byte
                        // cast. Example: Minimum 0, Maximum 200 and value 50 give 25, or 135 when
                        // extrapolated.
                        daMappaNextStyle = (byte)(daMappaNextStyle + 100 * (((decimal)daMappaInterpolated - scanCollection.Minimum[daMappaSelectedChannelZIndex]) / (scanCollection.Maximum[daMappaSelectedChannelZIndex] - scanCollection.Minimum[daMappaSelectedChannelZIndex])));  // eco entro i list
                    }
                    string daMappaNextValueToDraw = "";
                    // Value cells use the same magnitude-based format rule as the breakpoints,
                    // applied to each value on its own.
                    daMappaFormattedStringf = "{0:0.#}";
                    if (Math.Abs(daMappaInterpolated) >= 10)
                    {
                        daMappaFormattedStringf = "{0:0.##}";
                    }
                    if (Math.Abs(daMappaInterpolated) >= 100)
                    {
                        daMappaFormattedStringf = "{0:0.###}";
                    }
                    if (Math.Abs(daMappaInterpolated) >= 1000)
                    {
                        daMappaFormattedStringf = "{0:0.#}";
                    }
                    // Cells without a value get an empty string, and this empty text also goes
                    // into the change-detection text.
                    if (daEchoIsPresent)
                    {
                        daMappaNextValueToDraw = string.Format(daMappaFormattedStringf, daMappaInterpolated);
                    }
                    daMappaStringBuilder.Append(daMappaNextValueToDraw);
                    // The offsets of one skip the breakpoint row 0 and the breakpoint column 0.
                    rows[i + 1].SetCol(j + 1, daMappaNextValueToDraw);
                    rows[i + 1].SetColStyle(j + 1, daMappaNextStyle);
                }
            }
            // Only the cell texts are compared, so a change in style codes alone does not
            // invalidate the grid.
            if (daMappaStringBuilder.ToString() != lastRenderedText)
            {
                lastRenderedText = daMappaStringBuilder.ToString();
                mapGrid.Invalidate();
            }
        }

        /// <summary>
        /// The three combo-box handlers do nothing; a new channel choice takes effect when
        /// UpdateMap next reads SelectedIndex during a panel Paint.
        /// </summary>
        private void daMappaComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {

        }

        private void daMappaComboBox_SelectedIndexChanged1(object sender, EventArgs e)
        {

        }

        private void daMappaComboBox_SelectedIndexChanged2(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Attached to the grid's Paint event; the grid's content comes from the bound rows and
        /// from the RowPrePaint colours, not from this handler.
        /// </summary>
        private void MyPaint1(object sender, PaintEventArgs e)
        {

        }

        /// <summary>
        /// Runs the full map recomputation on every Paint of the panel.
        /// </summary>
        private void MyPaint(object sender, PaintEventArgs e)
        {
            Graphics daMappaGraphics = e.Graphics;
            UpdateMap(daMappaGraphics);
        }

        /// <summary>
        /// Stores the pointer's horizontal position, in panel coordinates, in the inherited
        /// scrollRange field.
        /// </summary>
        private void daMapMouseMove(object sender, MouseEventArgs e)
        {
            scrollRange = e.X;
        }
    }
}
