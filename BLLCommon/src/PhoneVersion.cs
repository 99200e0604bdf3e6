namespace CalrezaClient
{
    /// <summary>
    /// The phone's OS generation, as DevicesListener tells it from the device's driver service.
    /// </summary>
    public enum PhoneVersion
    {
        V7,
        V8
    }
}
