/*
 * Delegate type for handlers taking a sender and FlagEventArgs.
 */
namespace FlagEvents
{
    public delegate void ModuleStateHandler(object sender, FlagEvents.FlagEventArgs e);
}
