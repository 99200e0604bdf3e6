/*
 * Holds two compile-time constants, a GUID string and a false version flag.
 */
namespace ConnectCoreQ
{
    class SystemConstants
    {
        public const string WMPlatformGuid = "7E6B29E6-AAE1-41dc-9849-049507CBA2B0";
        public const bool bIsPrimaryTargetVersion = false;
    }
}
