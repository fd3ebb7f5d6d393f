/*
 * ProgressBar that paints itself: both setters store their value and call Invalidate, and OnPaint
 * fills the bar in proportion to Value, then centres either the stored text or a whole-number
 * percentage over it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace ProgressControls
{
    /// <summary>
    /// A progress bar that writes its percentage, or a text of its own, over the bar.
    /// </summary>
    public class PercentProgressBar : ProgressBar
    {
        private string overlayText;
        private ProgressControls.ProgressStyle progressStyle;

        public PercentProgressBar()
        {
            // UserPaint routes all drawing through OnPaint, and the buffering flags stop the
            // repaint from flickering.
            this.SetStyle(ControlStyles.UserPaint | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
        }

        public void SetOverlayText(string text)
        {
            this.overlayText = text;
            this.Invalidate();
        }

        public void SetProgressStyle(ProgressControls.ProgressStyle style)
        {
            this.progressStyle = style;
            this.Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            Rectangle bounds = this.ClientRectangle;
            int range = this.Maximum - this.Minimum;
            // Widened to long so width times progress cannot overflow int; width 200, Minimum 0,
            // Maximum 50 and Value 20 give 80 pixels, and a zero range draws no fill.
            int filled = range > 0 ? (int)((long)bounds.Width * (this.Value - this.Minimum) / range) : 0;
            e.Graphics.FillRectangle(SystemBrushes.Control, bounds);
            e.Graphics.FillRectangle(SystemBrushes.Highlight, 0, 0, filled, bounds.Height);
            // The stored text wins only in the Text style and when not null; otherwise 20 of 50
            // shows 40%, division truncating, and a zero range shows nothing.
            string text = this.progressStyle == ProgressControls.ProgressStyle.Text && this.overlayText != null
                ? this.overlayText
                : (range > 0 ? (100 * (this.Value - this.Minimum) / range) + "%" : "");
            TextRenderer.DrawText(e.Graphics, text, this.Font, bounds, SystemColors.ControlText,
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
