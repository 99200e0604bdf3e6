/*
 * Holds compile-time constants for this assembly: a product identifier string and a disabled flag.
 */
namespace Constants
{
    using System.Runtime.CompilerServices;

    internal class AssemblyConstants
    {
        public const string ProductGuid = "7E6B29E6-AAE1-41dc-9849-049507CBA2B0";
        public const bool IsEnabled = false;
    }
}
