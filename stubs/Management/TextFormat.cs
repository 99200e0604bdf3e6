// Stand-in for System.Management.TextFormat (WMI, which Mono lacks).
namespace System.Management
{
    /// <summary>
    /// The text forms of an instance.
    /// </summary>
    public enum TextFormat
    {
        Mof = 0,
    }
}
