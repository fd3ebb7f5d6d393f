using System.Text;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;
using PdfSharp.Snippets.Font;

namespace Reports
{
    /// <summary>
    /// Turns a trace buffer into a PDF document, one line of the buffer per line of text, on as
    /// many A4 pages as it needs.
    /// </summary>
    public class PdfExporter
    {
        private const double Margin = 40;
        private const double LineHeight = 12;

        public PdfDocument CreateDocument(StringBuilder text)
        {
            // PdfSharp finds no system fonts under Mono; the fail-safe resolver brings its own.
            if (GlobalFontSettings.FontResolver == null)
            {
                GlobalFontSettings.FontResolver = new FailsafeFontResolver();
            }
            PdfDocument document = new PdfDocument();
            XFont font = new XFont("Segoe UI", 9);
            PdfPage page = null;
            XGraphics graphics = null;
            double y = 0;
            foreach (string line in text.ToString().Replace("\r", "").Split('\n'))
            {
                if (page == null || y > page.Height.Point - Margin)
                {
                    if (graphics != null)
                    {
                        graphics.Dispose();
                    }
                    page = document.AddPage();
                    graphics = XGraphics.FromPdfPage(page);
                    y = Margin;
                }
                graphics.DrawString(line, font, XBrushes.Black, Margin, y);
                y += LineHeight;
            }
            if (graphics != null)
            {
                graphics.Dispose();
            }
            return document;
        }
    }
}
