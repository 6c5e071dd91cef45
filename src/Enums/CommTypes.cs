using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 通讯类型
    /// </summary>
    public enum CommTypes
    {
        /// <summary>
        /// USB
        /// </summary>
        [Description("USB")]
        [ResourceKey("Enum_CommTypes_USB")]
        USB = 1,

        /// <summary>
        /// RS232串口
        /// </summary>
        [Description("RS232")]
        [ResourceKey("Enum_CommTypes_Com")]
        Com = 2
    }
}
