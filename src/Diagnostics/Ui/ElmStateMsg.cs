namespace Diagnostics.Ui
{
    /// <summary>
    /// Row type whose property metadata the main window loads at start-up.
    /// </summary>
    public class ElmStateMsg
    {
    }
}
