namespace ProgressControls
{
    /// <summary>
    /// What a PercentProgressBar writes over its bar: the percentage, or the text it was given.
    /// </summary>
    public enum ProgressStyle
    {
        Percentage,
        Text
    }
}
