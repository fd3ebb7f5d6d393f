namespace App.Charts
{
    /// <summary>
    /// A record index paired with one of its values.
    /// </summary>
    public class IndexedValue
    {
        public int Index;

        public decimal Value;

        public IndexedValue(int index, decimal value)
        {
            Index = index;
            Value = value;
        }
    }
}
