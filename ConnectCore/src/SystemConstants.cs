namespace ConnectCore
{
    /// <summary>
    /// Const values are copied into callers at compile time; rebuild them after changes.
    /// </summary>
    class SystemConstants
    {
        // GUID used by WM; not exposed by Comm API interop assembly
        public const string WMPlatformGuid = "7E6B29E6-AAE1-41dc-9849-049507CBA2B0";
        public const bool bIsPrimaryTargetVersion = true;
    }
}
