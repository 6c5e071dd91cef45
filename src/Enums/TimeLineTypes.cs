using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 时间轴类型
    /// </summary>
    public enum TimeLineTypes
    {
        /// <summary>
        /// 时间
        /// </summary>
        [Description("Time")]
        [ResourceKey("Enum_TimeLineTypes_Time")]
        Time = 1,

        /// <summary>
        /// 日期
        /// </summary>
        [Description("Date")]
        [ResourceKey("Enum_TimeLineTypes_Date")]
        Date = 2,

        /// <summary>
        /// 计数
        /// </summary>
        [Description("Number")]
        [ResourceKey("Enum_TimeLineTypes_Number")]
        Number = 3
    }
}
