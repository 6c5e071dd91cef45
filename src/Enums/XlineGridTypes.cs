using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// X轴网格间隔（测点数）
    /// </summary>
    public enum XlineGridTypes
    {
        /// <summary>
        /// 10秒
        /// </summary>
        [Description("Second10")]
        [ResourceKey("Enum_XlineGridTypes_Second10")]
        Second10 = 10,

        /// <summary>
        /// 30秒
        /// </summary>
        [Description("Second30")]
        [ResourceKey("Enum_XlineGridTypes_Second30")]
        Second30 = 30,

        /// <summary>
        /// 1分钟
        /// </summary>
        [Description("Min1")]
        [ResourceKey("Enum_XlineGridTypes_Min1")]
        Min1 = 60,

        /// <summary>
        /// 2分钟
        /// </summary>
        [Description("Min2")]
        [ResourceKey("Enum_XlineGridTypes_Min2")]
        Min2 = 120,

        /// <summary>
        /// 5分钟
        /// </summary>
        [Description("Min5")]
        [ResourceKey("Enum_XlineGridTypes_Min5")]
        Min5 = 300,

        /// <summary>
        /// 10分钟
        /// </summary>
        [Description("Min10")]
        [ResourceKey("Enum_XlineGridTypes_Min10")]
        Min10 = 600,

        /// <summary>
        /// 20分钟
        /// </summary>
        [Description("Min20")]
        [ResourceKey("Enum_XlineGridTypes_Min20")]
        Min20 = 1200,

        /// <summary>
        /// 1小时
        /// </summary>
        [Description("Hour1")]
        [ResourceKey("Enum_XlineGridTypes_Hour1")]
        Hour1 = 3600
    }
}
