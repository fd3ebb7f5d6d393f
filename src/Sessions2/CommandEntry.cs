namespace Sessions2
{
    /// <summary>
    /// One value or action of an ECU: the request frames, where its value lies in the reply and
    /// how it is shown, and the last value read.
    /// </summary>
    public class CommandEntry
    {
        public byte[][] Frames = new byte[0][];
        public string Name = "";
        public string Key = "";
        public string Format = "";
        public string DisplayUnit = "";
        public string Description = "";
        public int Offset;
        public int Length;
        public string[] Labels = new string[0];
        public int Id;
        // The unit as the value decoding compares it: DisplayUnit in lower case.
        public string Unit = "";
        public string ResponsePrefix = "";
        public int Interval = 1;
        public bool IsSelected;
        private string value = "";

        public CommandEntry()
        {
        }

        public CommandEntry(byte[][] frames, int offset, int length, string name, string format, string displayUnit, string description, string[] labels, string key, int id = 0)
        {
            this.Frames = frames;
            this.Offset = offset;
            this.Length = length;
            this.Name = name;
            this.Format = format;
            this.DisplayUnit = displayUnit;
            this.Description = description;
            this.Labels = labels;
            this.Key = key;
            this.Id = id;
            this.Unit = displayUnit.ToLower();
        }

        public string GetValue()
        {
            return this.value;
        }

        public void SetValue(string value)
        {
            this.value = value;
        }
    }
}
