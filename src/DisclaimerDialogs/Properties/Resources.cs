namespace DisclaimerDialogs.Properties
{
    /// <summary>
    /// The program's resources. The disclaimer text is not shipped, so it is empty.
    /// </summary>
    public static class Resources
    {
        public static string StringDisclaimer
        {
            get { return ""; }
        }
    }
}
