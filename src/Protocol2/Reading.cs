namespace Protocol2
{
    /// <summary>
    /// One fault code read from an ECU, with its status byte and the texts that describe it.
    /// </summary>
    public class Reading
    {
        public string Code = "";
        public string FullCode = "";
        public string DisplayCode = "";
        public string Details = "";
        public byte Status;
        public int Count;
        public string Category = "";
        public string StatusText = "";
        public string CountText = "";
        public bool IsActive;
        public int TextId;

        /// <summary>
        /// The code as shown in summaries: DisplayCode, or Code when there is none.
        /// </summary>
        public string ToDisplayString()
        {
            return this.DisplayCode != "" ? this.DisplayCode : this.Code;
        }
    }
}
