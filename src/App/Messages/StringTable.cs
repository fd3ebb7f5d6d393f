namespace App.Messages
{
    /// <summary>
    /// The program's hidden message texts: GetString gives the marker "#" + id for every id.
    /// </summary>
    public static class StringTable
    {
        public static string GetString(int id)
        {
            return "#" + id;
        }
    }
}
