/*
 * Enumerates build configurations; Default shares the value 0 with Prebuilt.
 */
namespace Syncfusion.Install.Utils
{
    public enum ConfigType
    {
        Prebuilt = 0x0,
        Debug = 0x1,
        Release = 0x2,
        Default = 0x0,
    }
}
