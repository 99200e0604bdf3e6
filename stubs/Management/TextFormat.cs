// Stand-in for System.Management.TextFormat (WMI, which Mono does not implement).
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
