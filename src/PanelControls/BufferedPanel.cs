using System.Windows.Forms;

namespace PanelControls
{
    /// <summary>
    /// A panel that paints through a back buffer, so redrawing a plot does not flicker.
    /// </summary>
    public class BufferedPanel : Panel
    {
        public BufferedPanel()
        {
            this.DoubleBuffered = true;
        }
    }
}
