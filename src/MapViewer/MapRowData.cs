/*
 * Row object for a grid of 17 fixed columns: SetCol and SetColStyle write into two parallel arrays
 * by index, the read-only Col0 to Col16 properties expose the texts for binding, and GetColStyle
 * reads a style back widened to int.
 */
namespace MapViewer
{
    /// <summary>
    /// One row of the map grid: the text and the colour style of each cell. Column i binds to
    /// property Col<i>; style 255 marks a cell with no value.
    /// </summary>
    public class MapRowData
    {
        /// <summary>
        /// Both arrays hold exactly 17 slots, so an index outside 0 to 16 throws
        /// IndexOutOfRangeException in every setter and getter; texts never set read as null.
        /// </summary>
        private string[] cols = new string[17];
        /// <summary>
        /// A new byte array is zeroed, so a cell never given a style reads 0, not 255.
        /// </summary>
        private byte[] colStyles = new byte[17];

        public string Col0 { get { return this.cols[0]; } }
        public string Col1 { get { return this.cols[1]; } }
        public string Col2 { get { return this.cols[2]; } }
        public string Col3 { get { return this.cols[3]; } }
        public string Col4 { get { return this.cols[4]; } }
        public string Col5 { get { return this.cols[5]; } }
        public string Col6 { get { return this.cols[6]; } }
        public string Col7 { get { return this.cols[7]; } }
        public string Col8 { get { return this.cols[8]; } }
        public string Col9 { get { return this.cols[9]; } }
        public string Col10 { get { return this.cols[10]; } }
        public string Col11 { get { return this.cols[11]; } }
        public string Col12 { get { return this.cols[12]; } }
        public string Col13 { get { return this.cols[13]; } }
        public string Col14 { get { return this.cols[14]; } }
        public string Col15 { get { return this.cols[15]; } }
        public string Col16 { get { return this.cols[16]; } }

        public void SetCol(int index, string text)
        {
            this.cols[index] = text;
        }

        public void SetColStyle(int index, byte style)
        {
            this.colStyles[index] = style;
        }

        public int GetColStyle(int index)
        {
            return this.colStyles[index];
        }
    }
}
