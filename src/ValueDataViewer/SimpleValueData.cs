namespace ValueDataViewer
{
    /// <summary>
    /// One numbered text, a row of the value list.
    /// </summary>
    public class SimpleValueData
    {
        public int Key { get; private set; }
        public string Value { get; private set; }

        public SimpleValueData(int key, string value)
        {
            this.Key = key;
            this.Value = value;
        }
    }
}
