namespace af
{
    /// <summary>
    /// What a session does once connected: stay on line for live values, read the fault codes
    /// once, or clear them and read them again.
    /// </summary>
    public enum ConnectionState
    {
        Live,
        ReadFaults,
        ClearFaults
    }
}
