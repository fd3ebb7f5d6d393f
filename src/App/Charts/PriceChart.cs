/*
 * Draws recorded channel data from TraceLogger.CurrentRecord() in a buffered child panel, in one
 * of two modes. The time plot draws each channel's value against record position and has a
 * horizontal scrollbar. When the combo box selects a channel, the XY plot draws every shown
 * channel against that channel's values. Paint of the outer control, scrollbar moves, clicks and
 * combo changes all end in plotPanel.Invalidate, so PlotPanel_Paint calls DrawGraph, which hands
 * off to DrawXyGraph when SelectedIndex is above 0. Channels with the same unit share one vertical
 * scale built from that unit's lowest minimum and highest maximum. The inherited scrollRange holds
 * the cursor's x pixel, set by clicks and the scroll methods and snapped to a data point while
 * drawing.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Threading;
using System.Windows.Forms;
using App.Controls;
using App.Diagnostics2;
using Diagnostics.Ui;
using EcuDiagnostics.Support;
using Localization;
using PanelControls;
using Preferences;

namespace App.Charts {
  //
  // Summary:
  //     Implementation of XyPlotter widget.
  public class PriceChart : ScrollablePanelBase {

    // True if the scrollbar has to be run to the end
    private bool scrollToEnd;

    /// <summary>
    /// Width in pixels left of the plot area for the y-axis labels; the plot area begins at this x,
    /// and labels are right-aligned at x 58 just inside it.
    /// </summary>
    private const float LeftMargin = 60f;

    /// <summary>
    /// Height kept below the plot area for the time or x-axis labels, which are drawn 3 px under
    /// its bottom edge.
    /// </summary>
    private const float BottomMargin = 20f;

    /// <summary>
    /// Right-hand gap subtracted from the clip width, along with LeftMargin, to get the plot width.
    /// </summary>
    private const float BorderX = 4f;

    /// <summary>
    /// Top offset of the plot area; the plot's bottom sits at plotHeight + BorderY, and every y
    /// value is measured upward from there.
    /// </summary>
    private const float BorderY = 4f;

    /// <summary>
    /// Pixel spacing of the x-axis value labels in DrawXyGraph, starting at offset 0 from
    /// LeftMargin.
    /// </summary>
    private const float GridStep = 40f;

    // To detect of some ANALOG changed names
    private string channelSignature;

    // User selection 
    private ComboBox channelSelector;

    /// <summary>
    /// Shown only while the combo box is on its first item; its Value is the index of the first
    /// record drawn in the time plot.
    /// </summary>
    private HScrollBar scrollBar;

    /// <summary>
    /// Child panel that receives all drawing; its Paint handler runs DrawGraph and its clicks place
    /// the cursor.
    /// </summary>
    private BufferedPanel plotPanel;

    //
    // Summary:
    //     Constructor
    public PriceChart() {
      // Starting with scrollToEnd true makes the first DrawGraph that enables the scrollbar jump
      // to its Maximum, so the newest records are shown; DrawGraph clears it afterwards.
      scrollToEnd = true;
      channelSignature = "";
      SetupWidget();
    }

    //
    // Summary:
    //     Constructor
    public PriceChart(int position) {
      scrollToEnd = true;
      channelSignature = "";
      // scrollPosition is the second index into ChannelFlags in both draw methods, so the value
      // passed here decides which channels this chart plots.
      scrollPosition = position;
      SetupWidget();
    }


    // Set up the widget
    private void SetupWidget() {
      // Every child control is created, wired and laid out only inside this check; when IsEnabled
      // returns false the three control fields stay null.
      if (Resources2.FeatureFlags.IsEnabled(2388)) {
        scrollBar = new HScrollBar();
        channelSelector = new ComboBox();
        plotPanel = new BufferedPanel();
        // Layout is suspended while children are added and sized, and resumed without an immediate
        // layout pass.
        SuspendLayout();
        BorderStyle = BorderStyle.FixedSingle;
        Paint += new PaintEventHandler(Widget_Paint);
        //
        // BackColor
        //
        BackColor = Color.White;

        plotPanel.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        plotPanel.Location = new Point(2, 2);
        // The plot panel fills the control inside a 2 px border and leaves the bottom 24 px free
        // for the scrollbar and combo box; its four-side anchor keeps that gap when the control
        // resizes.
        plotPanel.Size = new Size(Width - 4, Height - 26);
        plotPanel.Name = Resources2.FeatureFlags.GetString2(67912);
        plotPanel.Paint += new PaintEventHandler(PlotPanel_Paint);
        plotPanel.MouseClick += new MouseEventHandler(PlotPanel_MouseClick);
        plotPanel.BackColor = Color.Black;
        Controls.Add(plotPanel);
        channelSelector.DropDownStyle = ComboBoxStyle.DropDownList;
        channelSelector.FlatStyle = FlatStyle.Flat;
        channelSelector.Font = new Font(Resources2.FeatureFlags.GetString2(66032), 8f, FontStyle.Regular, GraphicsUnit.Point, 204);
        channelSelector.FormattingEnabled = true;
        // The combo list is a fixed first item followed by one entry per channel name, so item i +
        // 1 is channel i; DrawXyGraph relies on this by using SelectedIndex - 1 as the channel
        // index.
        App.Recording.ChannelSet channels = TraceLogger.CurrentRecord();
        channelSelector.Items.Add(LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66676)));
        channelSignature = "";
        if (channels != null) {
          for (int i = 0; i < channels.Names.Count; i++) {
            channelSelector.Items.Add(channels.Names[i]);
            // channelSignature is every name followed by the same separator string; DrawGraph
            // builds the same string on each paint and compares the two to detect renamed, added
            // or removed channels.
            channelSignature = channelSignature + channels.Names[i] + Resources2.FeatureFlags.GetString2(67916);
          }
        }

        // Index 0 starts the chart in the time plot with the scrollbar visible.
        channelSelector.SelectedIndex = 0;
        channelSelector.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
        // Selector and scrollbar share the bottom strip: with Width 600, the scrollbar spans x 2
        // to 401 (Width - 201 wide) and the 195 px selector starts at 403, so they don't overlap.
        channelSelector.Location = new Point(Width - 197, Height - 24);
        channelSelector.Name = Resources2.FeatureFlags.GetString2(67920);
        channelSelector.Size = new Size(195, 22);
        channelSelector.BackColor = Color.FromArgb(248, 248, 168);
        channelSelector.TabIndex = 2;
        channelSelector.Tag = Resources2.FeatureFlags.GetString2(66676);
        channelSelector.SelectedIndexChanged += new EventHandler(ChannelSelector_SelectedIndexChanged);
        Controls.Add(channelSelector);
        scrollBar.Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
        scrollBar.Location = new Point(2, Height - 24);
        scrollBar.Name = Resources2.FeatureFlags.GetString2(67924);
        scrollBar.Size = new Size(Width - 201, 22);
        scrollBar.Scroll += new ScrollEventHandler(ScrollBar_Scroll);
        scrollBar.TabIndex = 0;
        Controls.Add(scrollBar);
        ResumeLayout(false);
      }
    }


    //
    // Summary:
    //     Moves the plot by 1 position, from the most recent to the oldest record.
    // Parameters:
    //   large:
    //     True fro a larger move.
    //
    // Remarks:
    //     Doesn't have effect, if the plot is visible as a whole.
    public override void ScrollIncrease(bool large) {
      // When IsEnabled(2392) returns true the call changes nothing; otherwise it steps the
      // scrollbar value.
      if (Resources2.FeatureFlags.IsEnabled(2392)) {
      }
      else {
        // A hidden scrollbar means the XY plot is selected, so scrolling is ignored.
        if (!scrollBar.Visible) {
          return;
        }

        // A step past Maximum is clamped, and the step times scrollFactor moves the cursor x
        // (scrollRange) right instead; e.g. SmallChange 1 and scrollFactor 3 move it 3 px.
        int value = scrollBar.Value + (large ? scrollBar.LargeChange : scrollBar.SmallChange);
        if (value > scrollBar.Maximum) {
          value = scrollBar.Maximum;
          scrollRange += (int)((large ? scrollBar.LargeChange : scrollBar.SmallChange) * scrollFactor);
        }

        if (value < scrollBar.Minimum) {
          value = scrollBar.Minimum;
        }

        // A cursor x below 70 is reset to 60 + 2 * scrollFactor, e.g. 66 for scrollFactor 3, which
        // places it just right of LeftMargin.
        if (scrollRange < 70) {
          scrollRange = 60 + (int)(2f * scrollFactor);
        }

        scrollBar.Value = value;
      }
    }


    //
    // Summary:
    //     Moves the plot by 1 position, from the oldest to the most recent record.
    // Parameters:
    //   large:
    //     True fro a larger move.
    //
    // Remarks:
    //     Doesn't have effect, if the plot is visible as a whole.
    public override void ScrollDescrease(bool large) {
      if (Resources2.FeatureFlags.IsEnabled(2396)) {
      }
      else {
        if (!scrollBar.Visible) {
          return;
        }

        // Mirror of ScrollIncrease: stepping below Minimum clamps the value and moves the cursor x
        // left by the step times scrollFactor. There is no lower reset of scrollRange here;
        // DrawGraph clamps negatives to 0 on the next paint.
        int value = scrollBar.Value - (large ? scrollBar.LargeChange : scrollBar.SmallChange);
        if (value > scrollBar.Maximum) {
          value = scrollBar.Maximum;
        }

        if (value < scrollBar.Minimum) {
          value = scrollBar.Minimum;
          scrollRange -= (int)((large ? scrollBar.LargeChange : scrollBar.SmallChange) * scrollFactor);
        }

        // Setting Value in code raises ValueChanged rather than Scroll, so ScrollBar_Scroll does
        // not run for these calls.
        scrollBar.Value = value;
      }
    }


    // Scrollbar changed
    private void ScrollBar_Scroll(object sender, ScrollEventArgs e) {
      // Any user scroll repaints the plot, which reads scrollBar.Value as the first record to
      // draw.
      plotPanel.Invalidate();
    }

    //
    // Summary:
    //     Draw the graph
    // Parameters:
    //   g:
    //     The graphics handle
    private void DrawGraph(Graphics g) {
      // Runs on every plot panel paint; the combo list is first brought in step with the current
      // channel names, then the chosen plot is drawn.
      if (Resources2.FeatureFlags.IsEnabled(2400)) {
        App.Recording.ChannelSet channels = TraceLogger.CurrentRecord();
        string signature = "";
        if (channels != null) {
          for (int i = 0; i < channels.Names.Count; i++) {
            signature = signature + channels.Names[i] + Resources2.FeatureFlags.GetString2(67916);
          }
        }

        // When the names changed, the list is rebuilt and the previously selected name is searched
        // for; its new index is j + 1 because item 0 is the fixed first entry, and if the name is
        // gone the selection falls back to 0, the time plot. Setting SelectedIndex raises
        // SelectedIndexChanged, which resets scrollbar visibility and invalidates the panel.
        if (signature != channelSignature) {
          string selectedName = EcuScanUtilities.ToStringOrEmpty(channelSelector.SelectedItem);
          channelSelector.Items.Clear();
          channelSelector.Items.Add(LocalizedTextLoader.GetTextTableValue(Resources2.FeatureFlags.GetString2(66676)));
          channelSignature = "";
          int selectedIndex = 0;
          if (channels != null) {
            for (int j = 0; j < channels.Names.Count; j++) {
              channelSelector.Items.Add(channels.Names[j]);
              channelSignature = channelSignature + channels.Names[j] + Resources2.FeatureFlags.GetString2(67916);
              if (channels.Names[j] == selectedName) {
                selectedIndex = j + 1;
              }
            }
          }

          channelSelector.SelectedIndex = selectedIndex;
        }

        // High-quality smoothing is used only when TraceLogger is not enabled and ZoomLevel is
        // below 2; otherwise lines are drawn without anti-aliasing.
        if (!TraceLogger.IsEnabled && AppSettings.ZoomLevel() < 2) {
          g.SmoothingMode = SmoothingMode.HighQuality;
        }
        else {
          g.SmoothingMode = SmoothingMode.None;
        }

        // Any item past the first selects the XY plot; the rest of this method draws only the time
        // plot.
        if (channelSelector.SelectedIndex > 0) {
          DrawXyGraph(g);
          return;
        }

        if (channels == null) {
          return;
        }

        if (channels.Names.Count == 0) {
          return;
        }

        // waarde = grafiek gebied = client gebied - linker en rechter aslabel - border

        float plotWidth = g.VisibleClipBounds.Width - LeftMargin - BorderX;
        // Plot area in pixels: with a 700 x 300 clip, plotWidth is 700 - 60 - 4 = 636 and
        // plotHeight is 300 - 20 - 4 = 276.
        float plotHeight = g.VisibleClipBounds.Height - BottomMargin - BorderY;
        // scrollFactor is pixels per record; later steps divide by it, so the method returns on
        // zero.
        float zoom = scrollFactor;
        if (zoom == 0f) {
          return;
        }

        // Row spacing in pixels for horizontal grid lines and y-axis labels.
        int tel1000ms = 40;
        // The cursor x is clamped to 0..plotWidth before use.
        if (scrollRange < 0) {
          scrollRange = 0;
        }

        if (scrollRange > plotWidth) {
          scrollRange = (int)plotWidth;
        }

        // set the scrollbar
        if (channels.Records.Count > 0) {
          // Scrollbar range counts records: with 500 records, zoom 2 and plotWidth 600 the data
          // needs 1000 px, so Maximum is 500 - 300 = 200 and the last 300 records fit when Value
          // is 200. If the data fits, Maximum is 0 and the scrollbar is disabled.
          int totalWidth = (int)(channels.Records.Count * zoom);

          // user is watching the scrollbar at the moment, so we've got to go on showing the last record
          bool followLast = scrollBar.Value > scrollBar.Maximum - 30 && TraceLogger.IsEnabled;
          // followLast (Value within 30 of Maximum while logging) or the one-time scrollToEnd pins
          // Value to the new Maximum, so live data keeps scrolling into view.
          if (totalWidth > plotWidth) {
            scrollBar.Maximum = channels.Records.Count - (int)(plotWidth / zoom);
            scrollBar.Enabled = true;
            if (followLast || scrollToEnd) {
              scrollBar.Value = scrollBar.Maximum;
            }
          }
          else {
            scrollBar.Maximum = 0;
            scrollBar.Enabled = false;
          }
        }
        else {
          scrollBar.Maximum = 0;
          scrollBar.Enabled = false;
        }

        // scrollToEnd only affects the first draw after construction.
        scrollToEnd = false;

        // we weten nu hoeveel procent de gegevens in beslag nemen, waardoor we ook weten 
        // weten hoeveel records er getekend moeten kunnen worden.

        // maak een histogram van de records die zichtbaar zijn, zodat we weten welke waarde
        // de hoogste en de laagste waarde is, zodat we deze waarden op de y as kunnen 
        // samenvoegen

        List<string> units = new List<string>();
        // Parallel lists indexed by unit group: each distinct unit among shown channels gets one
        // entry with its combined minimum, maximum, pixels-per-unit scale and the colour of its
        // first channel.
        List<float> scales = new List<float>();
        List<Color> colors = new List<Color>();
        List<decimal> minimums = new List<decimal>();
        List<decimal> maximums = new List<decimal>();
        for (int k = 0; k < channels.Names.Count; k++) {
          if (channels.ChannelFlags[k][scrollPosition]) {
            int unitIndex = -1;
            for (int l = 0; l < units.Count; l++) {
              if (units[l] == channels.Units[k]) {
                unitIndex = l;
                break;
              }
            }

            float scale = 1f;
            if (unitIndex == -1) {
              units.Add(channels.Units[k]);
              minimums.Add(channels.Minimum[k]);
              maximums.Add(channels.Maximum[k]);
              // Scale is plotHeight divided by the value range: range 0..50 with plotHeight 200
              // gives 4 px per unit. A zero range keeps 1, and the scale is capped at 100000.
              if (channels.Maximum[k] - channels.Minimum[k] != decimal.Zero) {
                scale = plotHeight / decimal.ToSingle(channels.Maximum[k] - channels.Minimum[k]);
              }

              if (scale > 100000f) {
                scale = 100000f;
              }

              if (scale == 0f) {
                scale = 1f;
              }

              scales.Add(scale);
              colors.Add(AppSettings.GetColor(k));
            }
            else {
              // A later channel with the same unit widens the group's range and recomputes the
              // scale from it, so all channels of one unit share one y axis.
              if (minimums[unitIndex] > channels.Minimum[k]) {
                minimums[unitIndex] = channels.Minimum[k];
              }

              if (maximums[unitIndex] < channels.Maximum[k]) {
                maximums[unitIndex] = channels.Maximum[k];
              }

              if (maximums[unitIndex] - minimums[unitIndex] != decimal.Zero) {
                scale = plotHeight / decimal.ToSingle(maximums[unitIndex] - minimums[unitIndex]);
              }

              if (scale > 100000f) {
                scale = 100000f;
              }

              if (scale == 0f) {
                scale = 1f;
              }

              scales[unitIndex] = scale;
            }
          }
        }

        // The painting thread pauses 3 ms at ZoomLevel 2 and 1 ms otherwise before drawing starts.
        if (AppSettings.ZoomLevel() == 2) {
          Thread.Sleep(3);
        }
        else {
          Thread.Sleep(1);
        }

        // teken de achtergrond en de lijnen
        plotPanel.BackColor = AppSettings.BackgroundColor();
        // Dotted border pen: vertical edges at LeftMargin and LeftMargin + plotWidth, vertical
        // grid lines every 40 px from x 100, then top and bottom edges.
        Pen pen = new Pen(AppSettings.BorderColor());
        pen.DashStyle = DashStyle.Dot;
        g.DrawLine(pen, LeftMargin, BorderY, LeftMargin, plotHeight + BorderY);
        g.DrawLine(pen, plotWidth + LeftMargin, BorderY, plotWidth + LeftMargin, plotHeight + BorderY);
        for (int m = 100; m < plotWidth + LeftMargin; m += 40) {
          g.DrawLine(pen, m, BorderY, m, plotHeight + BorderY);
        }

        g.DrawLine(pen, LeftMargin, BorderY, plotWidth + LeftMargin, BorderY);
        g.DrawLine(pen, LeftMargin, plotHeight + BorderY, plotWidth + LeftMargin, plotHeight + BorderY);
        {
          // Horizontal grid lines start one row above the bottom edge and stop above BorderY.
          for (int y = (int)(plotHeight + BorderY - tel1000ms); y > BorderY; y -= tel1000ms) {
            g.DrawLine(pen, LeftMargin, y, plotWidth + LeftMargin, y);
          }

          Font tinyFont = AppSettings.SmallFont();
          // tinyHeight is the small font's line height, used to lift marker text above the plot's
          // bottom edge.
          int tinyHeight = (int)g.MeasureString(Resources2.FeatureFlags.GetString2(67928), tinyFont).Height;
          StringFormat farFormat = new StringFormat();
          farFormat.Alignment = StringAlignment.Far;
          // One label column per unit group: at each row the value is minimum + pixels above
          // bottom / scale, e.g. minimum 0, scale 4 and 40 px up give 10. The format is chosen by
          // magnitude with thresholds above 10, 100 and 1000, and each group is drawn 10 px higher
          // than the one before so the columns don't overlap.
          for (int n = 0; n < scales.Count; n++) {
            SolidBrush axisBrush = new SolidBrush(colors[n]);
            int labelY;
            for (labelY = (int)(plotHeight + BorderY); labelY > BorderY; labelY -= tel1000ms) {
              string format = Resources2.FeatureFlags.GetString2(67932);
              double value = decimal.ToSingle(minimums[n]) + (plotHeight + BorderY - labelY) / scales[n];
              if (Math.Abs(value) > 10.0) {
                format = Resources2.FeatureFlags.GetString2(67936);
              }

              if (Math.Abs(value) > 100.0) {
                format = Resources2.FeatureFlags.GetString2(67940);
              }

              if (Math.Abs(value) > 1000.0) {
                format = Resources2.FeatureFlags.GetString2(3752);
              }

              g.DrawString(string.Format(format, value) + Resources2.FeatureFlags.GetString2(44) + units[n], tinyFont, axisBrush, 58f, labelY - n * 10, farFormat);
            }
          }

          Font headingFont = AppSettings.TitleFont();
          farFormat = new StringFormat();
          farFormat.Alignment = StringAlignment.Far;
          // Legend names of shown channels are stacked right-aligned in the top right corner, one
          // measured line height apart, starting at y 9.
          float legendY = 9f;
          int legendLineHeight = (int)g.MeasureString(Resources2.FeatureFlags.GetString2(67944), headingFont).Height;
          for (int k = 0; k < channels.Names.Count; k++) {
            if (channels.ChannelFlags[k][scrollPosition]) {
              SolidBrush legendBrush = new SolidBrush(AppSettings.GetColor(k));
              g.DrawString(channels.Names[k], headingFont, legendBrush, LeftMargin + plotWidth - 3f, legendY, farFormat);
              legendY += legendLineHeight;
            }
          }

          Font smallFont = AppSettings.MediumFont();
          StringFormat centerFormat = new StringFormat();
          centerFormat.Alignment = StringAlignment.Center;
          SolidBrush textBrush = new SolidBrush(AppSettings.TextColor());
          StringFormat nearFormat = new StringFormat();
          nearFormat.Alignment = StringAlignment.Near;
          // cursorShown records whether any point matched the cursor, so the vertical cursor line
          // is drawn once after all channels.
          bool cursorShown = false;
          Pen markerPen = new Pen(Color.Red, 1f);
          markerPen.DashStyle = DashStyle.Dash;
          SolidBrush markerBrush = new SolidBrush(Color.Red);
          for (int channel = 0; channel < channels.Names.Count; channel++) {
            if (AppSettings.ZoomLevel() == 2) {
              Thread.Sleep(2);
            }
            else {
              Thread.Sleep(1);
            }

            if (!channels.ChannelFlags[channel][scrollPosition]) {
              continue;
            }

            Pen linePen = new Pen(AppSettings.GetColor(channel), AppSettings.LineWidth());
            // Drawing starts at the scrollbar's record index, limited to the record count.
            int start = scrollBar.Value;
            if (channels.Records.Count < start) {
              start = channels.Records.Count;
            }

            float x0 = LeftMargin;
            float y0 = plotHeight + BorderY;
            // x1 starts one zoom step left of LeftMargin so the first record lands exactly on
            // LeftMargin; no line is drawn for it because pointCount is still 0.
            float x1 = LeftMargin - zoom;
            float y1 = plotHeight + BorderY;
            int pointCount = 0;
            float channelScale = 1f;
            decimal channelMinimum = default;
            // The channel takes the scale and minimum of its unit group; y = bottom - (value -
            // minimum) * scale, e.g. value 25, minimum 0, scale 4 and bottom 204 give y 104.
            for (int u = 0; u < units.Count; u++) {
              if (units[u] == channels.Units[channel]) {
                channelScale = scales[u];
                channelMinimum = minimums[u];
                break;
              }
            }

            // Time labels go at the first point reaching x 100, 140, 180 and so on, matching the
            // vertical grid; Time is divided by 1000 for display.
            int nextTimeLabel = 100;
            // At most plotWidth / zoom records are drawn, e.g. 300 for plotWidth 600 and zoom 2.
            for (int rec = start; rec < channels.Records.Count && rec < start + (int)(plotWidth / zoom); rec++) {
              x0 = x1;
              y0 = y1;
              x1 += zoom;
              y1 = plotHeight + BorderY - decimal.ToSingle(channels.Records[rec].Values[channel] - channelMinimum) * channelScale;
              if (pointCount > 0) {
                g.DrawLine(linePen, x0, y0, x1, y1);
              }

              if (x1 >= nextTimeLabel && x0 < nextTimeLabel) {
                g.DrawString(string.Format(Resources2.FeatureFlags.GetString2(67940), (float)channels.Records[rec].Time / 1000.0), smallFont, textBrush, x1, plotHeight + BorderY + 3f, centerFormat);
                nextTimeLabel += 40;
              }

              if (channels.Records[rec].Label != null && channels.Records[rec].Label.Length > 0) {
                g.DrawString(channels.Records[rec].Label, smallFont, textBrush, x1, y1, centerFormat);
              }

              // Markers are drawn only for channel 0 and only where the text differs from the
              // previous record's, so a run of equal markers gives one red dashed line with its
              // text near the bottom.
              if (channels.Records[rec].Marker != null && channels.Records[rec].Marker.Length > 0 && (rec < 1 || channels.Records[rec].Marker != channels.Records[rec - 1].Marker) && channel == 0) {
                g.DrawString(channels.Records[rec].Marker, tinyFont, markerBrush, x1, plotHeight + BorderY - tinyHeight - 2f, nearFormat);
                g.DrawLine(markerPen, x1, BorderY, x1, plotHeight + BorderY);
              }

              // Cursor hit: when TraceLogger is not enabled and scrollRange is at least LeftMargin
              // and strictly within half a zoom step of this point's x, the value is printed
              // beside the point and scrollRange snaps to the point's x. With zoom 2 and a point
              // at x 100, the cursor must lie strictly between 99 and 101.
              if (!TraceLogger.IsEnabled && !(scrollRange <= x1 - zoom / 2f) && !(scrollRange >= x1 + zoom / 2f) && !(scrollRange < LeftMargin)) {
                decimal cursorValue = channels.Records[rec].Values[channel];
                string cursorFormat = Resources2.FeatureFlags.GetString2(67932);
                if (Math.Abs(cursorValue) > 10m) {
                  cursorFormat = Resources2.FeatureFlags.GetString2(67936);
                }

                if (Math.Abs(cursorValue) > 100m) {
                  cursorFormat = Resources2.FeatureFlags.GetString2(67940);
                }

                if (Math.Abs(cursorValue) > 1000m) {
                  cursorFormat = Resources2.FeatureFlags.GetString2(3752);
                }

                SolidBrush valueBrush = new SolidBrush(AppSettings.GetColor(channel));
                g.DrawString(string.Format(cursorFormat, cursorValue) + Resources2.FeatureFlags.GetString2(44) + channels.Units[channel], smallFont, valueBrush, x1 + 2f, y1, nearFormat);
                scrollRange = (int)x1;
                cursorShown = true;
              }

              pointCount++;
            }
          }

          // The dashed cursor line uses scrollRange after snapping, so it passes through the last
          // matched point.
          if (cursorShown) {
            pen = new Pen(AppSettings.TextColor());
            pen.DashStyle = DashStyle.Dash;
            g.DrawLine(pen, scrollRange, BorderY, scrollRange, plotHeight + BorderY);
          }
        }
      }
    }

    //
    // Summary:
    //     Draw the graph against the selected channel
    // Parameters:
    //   g:
    //     The graphics handle
    private void DrawXyGraph(Graphics g) {
      // Plots every shown channel against the values of the channel picked in the combo box, using
      // the same per-unit y grouping, grid and legend as the time plot.
      if (Resources2.FeatureFlags.IsEnabled(2404)) {
        float plotWidth = g.VisibleClipBounds.Width - LeftMargin - BorderX;
        float plotHeight = g.VisibleClipBounds.Height - BottomMargin - BorderY;
        App.Recording.ChannelSet channels = TraceLogger.CurrentRecord();
        if (channels == null) {
          return;
        }

        if (channels.Names.Count == 0) {
          return;
        }

        List<string> units = new List<string>();
        List<float> scales = new List<float>();
        List<Color> colors = new List<Color>();
        List<decimal> minimums = new List<decimal>();
        List<decimal> maximums = new List<decimal>();
        int xChannel = -1;
        decimal xMinimum = default;
        decimal xMaximum = default;
        float xScale = 0f;
        for (int i = 0; i < channels.Names.Count; i++) {
          // Item i + 1 of the combo is channel i, so SelectedIndex - 1 picks the X channel, even
          // when that channel is not itself shown. Its range gives xScale in pixels per unit, e.g.
          // range 0..800 over plotWidth 400 gives 0.5, with the same zero-range and cap rules as
          // the y scales.
          if (channelSelector.SelectedIndex - 1 == i) {
            xChannel = i;
            xMinimum = channels.Minimum[i];
            xMaximum = channels.Maximum[i];
            xScale = 1f;
            if (channels.Maximum[i] - channels.Minimum[i] != decimal.Zero) {
              xScale = plotWidth / decimal.ToSingle(channels.Maximum[i] - channels.Minimum[i]);
            }

            if (xScale > 100000f) {
              xScale = 100000f;
            }

            if (xScale == 0f) {
              xScale = 1f;
            }
          }

          if (!channels.ChannelFlags[i][scrollPosition]) {
            continue;
          }

          int unitIndex = -1;
          for (int j = 0; j < units.Count; j++) {
            if (units[j] == channels.Units[i]) {
              unitIndex = j;
              break;
            }
          }

          float scale = 1f;
          if (unitIndex == -1) {
            units.Add(channels.Units[i]);
            minimums.Add(channels.Minimum[i]);
            maximums.Add(channels.Maximum[i]);
            if (channels.Maximum[i] - channels.Minimum[i] != decimal.Zero) {
              scale = plotHeight / decimal.ToSingle(channels.Maximum[i] - channels.Minimum[i]);
            }

            if (scale > 100000f) {
              scale = 100000f;
            }

            if (scale == 0f) {
              scale = 1f;
            }

            scales.Add(scale);
            colors.Add(AppSettings.GetColor(i));
          }
          else {
            if (minimums[unitIndex] > channels.Minimum[i]) {
              minimums[unitIndex] = channels.Minimum[i];
            }

            if (maximums[unitIndex] < channels.Maximum[i]) {
              maximums[unitIndex] = channels.Maximum[i];
            }

            if (maximums[unitIndex] - minimums[unitIndex] != decimal.Zero) {
              scale = plotHeight / decimal.ToSingle(maximums[unitIndex] - minimums[unitIndex]);
            }

            if (scale > 100000f) {
              scale = 100000f;
            }

            if (scale == 0f) {
              scale = 1f;
            }

            scales[unitIndex] = scale;
          }
        }

        // If no channel matched, or the X range is zero, nothing is drawn; the decimal built here
        // is 0.0, which compares equal to zero.
        if (xChannel == -1) {
          return;
        }

        decimal xRange = xMaximum - xMinimum;
        if (xRange == new decimal(0, 0, 0, false, 1)) {
          return;
        }

        // Pairs of record index and X value are passed to GridFormatter.Sort, and points are
        // joined in the resulting order rather than in record order.
        List<App.Charts.IndexedValue> sorted = new List<App.Charts.IndexedValue>();
        for (int k = 0; k < channels.Records.Count; k++) {
          sorted.Add(new App.Charts.IndexedValue(k, channels.Records[k].Values[xChannel]));
        }

        GridFormatter.Sort(sorted);
        // xStep is X units per pixel, the inverse of xScale: range 800 over 400 px gives 2, so the
        // label at offset 40 shows xMinimum + 80.
        float xStep = decimal.ToSingle(xRange) / plotWidth;
        if (xStep == 0f) {
          return;
        }

        int tel500ms = 40;
        int rowStep = 40;
        // Cursor clamping, the pause, the background and the grid follow DrawGraph, with 40 px
        // grid steps.
        if (scrollRange < 0) {
          scrollRange = 0;
        }

        if (scrollRange > plotWidth) {
          scrollRange = (int)plotWidth;
        }

        if (AppSettings.ZoomLevel() == 2) {
          Thread.Sleep(3);
        }
        else {
          Thread.Sleep(1);
        }

        // teken de achtergrond en de lijnen
        plotPanel.BackColor = AppSettings.BackgroundColor();
        Pen pen = new Pen(AppSettings.BorderColor());
        pen.DashStyle = DashStyle.Dot;
        g.DrawLine(pen, LeftMargin, BorderY, LeftMargin, plotHeight + BorderY);
        g.DrawLine(pen, plotWidth + LeftMargin, BorderY, plotWidth + LeftMargin, plotHeight + BorderY);
        for (int tel1000ms = 100; tel1000ms < plotWidth + LeftMargin; tel1000ms += tel500ms) {
          g.DrawLine(pen, tel1000ms, BorderY, tel1000ms, plotHeight + BorderY);
        }

        g.DrawLine(pen, LeftMargin, BorderY, plotWidth + LeftMargin, BorderY);
        g.DrawLine(pen, LeftMargin, plotHeight + BorderY, plotWidth + LeftMargin, plotHeight + BorderY);
        for (int y = (int)(plotHeight + BorderY - rowStep); y > BorderY; y -= rowStep) {
          g.DrawLine(pen, LeftMargin, y, plotWidth + LeftMargin, y);
        }

        Font tinyFont = AppSettings.SmallFont();
        StringFormat farFormat = new StringFormat();
        farFormat.Alignment = StringAlignment.Far;
        for (int m = 0; m < scales.Count; m++) {
          SolidBrush axisBrush = new SolidBrush(colors[m]);
          int labelY;
          for (labelY = (int)(plotHeight + BorderY); labelY > BorderY; labelY -= rowStep) {
            string format = Resources2.FeatureFlags.GetString2(67932);
            double value = decimal.ToSingle(minimums[m]) + (plotHeight + BorderY - labelY) / scales[m];
            if (Math.Abs(value) > 10.0) {
              format = Resources2.FeatureFlags.GetString2(67936);
            }

            if (Math.Abs(value) > 100.0) {
              format = Resources2.FeatureFlags.GetString2(67940);
            }

            if (Math.Abs(value) > 1000.0) {
              format = Resources2.FeatureFlags.GetString2(3752);
            }

            g.DrawString(string.Format(format, value) + Resources2.FeatureFlags.GetString2(44) + units[m], tinyFont, axisBrush, 58f, labelY - m * 10, farFormat);
          }
        }

        Font headingFont = AppSettings.TitleFont();
        farFormat = new StringFormat();
        farFormat.Alignment = StringAlignment.Far;
        float legendY = 9f;
        int legendLineHeight = (int)g.MeasureString(Resources2.FeatureFlags.GetString2(67944), headingFont).Height;
        for (int n = 0; n < channels.Names.Count; n++) {
          if (channels.ChannelFlags[n][scrollPosition]) {
            SolidBrush legendBrush = new SolidBrush(AppSettings.GetColor(n));
            g.DrawString(channels.Names[n], headingFont, legendBrush, LeftMargin + plotWidth - 3f, legendY, farFormat);
            legendY += legendLineHeight;
          }
        }

        Font smallFont = AppSettings.MediumFont();
        StringFormat centerFormat = new StringFormat();
        centerFormat.Alignment = StringAlignment.Center;
        SolidBrush textBrush = new SolidBrush(AppSettings.TextColor());
        // X-axis value labels every GridStep pixels from LeftMargin, with the same magnitude-based
        // format choice as the y labels.
        for (float offset = 0f; offset < plotWidth; offset += GridStep) {
          float axisValue = decimal.ToSingle(xMinimum) + xStep * offset;
          string axisFormat = Resources2.FeatureFlags.GetString2(67932);
          if (Math.Abs(axisValue) > 10f) {
            axisFormat = Resources2.FeatureFlags.GetString2(67936);
          }

          if (Math.Abs(axisValue) > 100f) {
            axisFormat = Resources2.FeatureFlags.GetString2(67940);
          }

          if (Math.Abs(axisValue) > 1000f) {
            axisFormat = Resources2.FeatureFlags.GetString2(3752);
          }

          g.DrawString(string.Format(axisFormat, axisValue), smallFont, textBrush, LeftMargin + offset, plotHeight + BorderY + 3f, centerFormat);
        }

        Font cursorFont = AppSettings.MediumFont();
        centerFormat = new StringFormat();
        centerFormat.Alignment = StringAlignment.Center;
        StringFormat nearFormat = new StringFormat();
        nearFormat.Alignment = StringAlignment.Near;
        bool cursorShown = false;
        Pen markerPen = new Pen(Color.Red, 1f);
        markerPen.DashStyle = DashStyle.Dash;
        for (int channel = 0; channel < channels.Names.Count; channel++) {
          if (AppSettings.ZoomLevel() == 2) {
            Thread.Sleep(2);
          }
          else {
            Thread.Sleep(1);
          }

          if (!channels.ChannelFlags[channel][scrollPosition]) {
            continue;
          }

          Pen linePen = new Pen(AppSettings.GetColor(channel), AppSettings.LineWidth());
          float x0 = LeftMargin;
          float y0 = plotHeight + BorderY;
          // Both x1 and y1 start at the bottom-left corner; the p > 0 check skips drawing a line
          // from there to the first point.
          float x1 = LeftMargin;
          float y1 = plotHeight + BorderY;
          float channelScale = 1f;
          decimal channelMinimum = default;
          for (int u = 0; u < units.Count; u++) {
            if (units[u] == channels.Units[channel]) {
              channelScale = scales[u];
              channelMinimum = minimums[u];
              break;
            }
          }

          for (int p = 0; p < sorted.Count; p++) {
            int recordIndex = sorted[p].Index;
            x0 = x1;
            y0 = y1;
            // x comes from the record's X value, not its position: LeftMargin + (x value -
            // xMinimum) * xScale.
            x1 = LeftMargin + decimal.ToSingle(channels.Records[recordIndex].Values[xChannel] - xMinimum) * xScale;
            y1 = plotHeight + BorderY - decimal.ToSingle(channels.Records[recordIndex].Values[channel] - channelMinimum) * channelScale;
            if (p > 0) {
              g.DrawLine(linePen, x0, y0, x1, y1);
            }

            // A cursor hit here needs scrollRange strictly between the previous and current
            // point's x, so it matches only segments running rightward; the current point's value
            // is printed and scrollRange snaps to its x.
            if (TraceLogger.IsEnabled || scrollRange <= x0 || scrollRange >= x1 || scrollRange < LeftMargin) {
              continue;
            }

            decimal cursorValue = channels.Records[recordIndex].Values[channel];
            string cursorFormat = Resources2.FeatureFlags.GetString2(67932);
            if (Math.Abs(cursorValue) > 10m) {
              cursorFormat = Resources2.FeatureFlags.GetString2(67936);
            }

            if (Math.Abs(cursorValue) > 100m) {
              cursorFormat = Resources2.FeatureFlags.GetString2(67940);
            }

            if (Math.Abs(cursorValue) > 1000m) {
              cursorFormat = Resources2.FeatureFlags.GetString2(3752);
            }

            SolidBrush valueBrush = new SolidBrush(AppSettings.GetColor(channel));
            g.DrawString(string.Format(cursorFormat, cursorValue) + Resources2.FeatureFlags.GetString2(44) + channels.Units[channel], cursorFont, valueBrush, x1 + 2f, y1, nearFormat);
            scrollRange = (int)x1;
            cursorShown = true;
          }
        }

        if (cursorShown) {
          pen = new Pen(AppSettings.TextColor());
          pen.DashStyle = DashStyle.Dash;
          g.DrawLine(pen, scrollRange, BorderY, scrollRange, plotHeight + BorderY);
        }
      }
    }

    // User flipped to another record
    private void ChannelSelector_SelectedIndexChanged(object sender, EventArgs e) {
      // The scrollbar is shown only for the time plot (index 0); ScrollIncrease and
      // ScrollDescrease return early while it is hidden.
      scrollBar.Visible = channelSelector.SelectedIndex == 0;
      plotPanel.Invalidate();
    }

    // Paint event of the grid panel
    private void PlotPanel_Paint(object sender, PaintEventArgs e) {
      Graphics graphics = e.Graphics;
      // All drawing happens with the panel's Graphics during its Paint event.
      DrawGraph(graphics);
    }

    // Paint event of the widget
    private void Widget_Paint(object sender, PaintEventArgs e) {
      // Repainting the outer control also repaints the plot panel.
      plotPanel.Invalidate();
    }

    // User clicked on the graph
    private void PlotPanel_MouseClick(object sender, MouseEventArgs e) {
      // Click x becomes the cursor position; the next draw snaps it to a matching point, or draws
      // no cursor if none matches.
      scrollRange = e.X;
      plotPanel.Invalidate();
    }
  }
}
