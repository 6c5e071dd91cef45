using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 温度单位
    /// </summary>
    public enum UnitTypes
    {
        /// <summary>
        /// 摄氏度
        /// </summary>
        [Description("°C")]
        [ResourceKey("Enum_TempUnitTypes_C")]
        C = 1,

        /// <summary>
        /// 华氏度
        /// </summary>
        [Description("°F")]
        [ResourceKey("Enum_TempUnitTypes_F")]
        F = 3
    }
}
