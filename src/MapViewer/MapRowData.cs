namespace MapViewer
{
    /// <summary>
    /// One row of the map grid: the text and the colour style of each cell. Column i binds to
    /// property dihames<i>; style 255 marks a cell with no value.
    /// </summary>
    public class MapRowData
    {
        private string[] cols = new string[17];
        private byte[] colStyles = new byte[17];

        public string dihames0 { get { return this.cols[0]; } }
        public string dihames1 { get { return this.cols[1]; } }
        public string dihames2 { get { return this.cols[2]; } }
        public string dihames3 { get { return this.cols[3]; } }
        public string dihames4 { get { return this.cols[4]; } }
        public string dihames5 { get { return this.cols[5]; } }
        public string dihames6 { get { return this.cols[6]; } }
        public string dihames7 { get { return this.cols[7]; } }
        public string dihames8 { get { return this.cols[8]; } }
        public string dihames9 { get { return this.cols[9]; } }
        public string dihames10 { get { return this.cols[10]; } }
        public string dihames11 { get { return this.cols[11]; } }
        public string dihames12 { get { return this.cols[12]; } }
        public string dihames13 { get { return this.cols[13]; } }
        public string dihames14 { get { return this.cols[14]; } }
        public string dihames15 { get { return this.cols[15]; } }
        public string dihames16 { get { return this.cols[16]; } }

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
