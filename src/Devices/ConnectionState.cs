namespace Devices
{
    /// <summary>
    /// What a session does once connected: stay on line for live values, read the fault codes
    /// once, clear them and read them again, or only read the identification.
    /// </summary>
    public enum ConnectionState
    {
        Live,
        ReadFaults,
        ClearFaults,
        Identify
    }
}
