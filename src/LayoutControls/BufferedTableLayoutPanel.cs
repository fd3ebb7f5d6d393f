using System.Windows.Forms;

namespace LayoutControls
{
    /// <summary>
    /// A table layout panel that paints through a back buffer, so redrawing its cells does not
    /// flicker.
    /// </summary>
    public class BufferedTableLayoutPanel : TableLayoutPanel
    {
        public BufferedTableLayoutPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
