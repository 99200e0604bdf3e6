// Stand-in for the option flags of the portable-device layer; only the one the callers pass.
namespace Portable
{
    /// <summary>
    /// Options given to DeviceManger.InitInstance.
    /// </summary>
    public enum PortableDevice_UT
    {
        Option_None = 0
    }
}
