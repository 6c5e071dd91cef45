using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 波特率
    /// </summary>
    public enum BaudRateTypes
    {
        /// <summary>
        /// 4800 bps
        /// </summary>
        [Description("4800")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate4800")]
        BaudRate4800 = 4800,

        /// <summary>
        /// 9600 bps
        /// </summary>
        [Description("9600")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate9600")]
        BaudRate9600 = 9600,

        /// <summary>
        /// 19200 bps
        /// </summary>
        [Description("19200")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate19200")]
        BaudRate19200 = 19200,

        /// <summary>
        /// 38400 bps
        /// </summary>
        [Description("38400")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate38400")]
        BaudRate38400 = 38400,

        /// <summary>
        /// 57600 bps
        /// </summary>
        [Description("57600")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate57600")]
        BaudRate57600 = 57600,

        /// <summary>
        /// 115200 bps
        /// </summary>
        [Description("115200")]
        [ResourceKey("Enum_BaudRateTypes_BaudRate115200")]
        BaudRate115200 = 115200
    }
}
