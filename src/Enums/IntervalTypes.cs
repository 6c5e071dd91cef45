using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 采样间隔（毫秒）
    /// </summary>
    public enum IntervalTypes
    {
        /// <summary>
        /// 100毫秒
        /// </summary>
        [Description("100ms")]
        [ResourceKey("Enum_IntervalTypes_100ms")]
        Ms100 = 100,

        /// <summary>
        /// 200毫秒
        /// </summary>
        [Description("200ms")]
        [ResourceKey("Enum_IntervalTypes_200ms")]
        Ms200 = 200,

        /// <summary>
        /// 500毫秒
        /// </summary>
        [Description("500ms")]
        [ResourceKey("Enum_IntervalTypes_500ms")]
        Ms500 = 500,

        /// <summary>
        /// 1秒
        /// </summary>
        [Description("1S")]
        [ResourceKey("Enum_IntervalTypes_1S")]
        S1 = 1000,

        /// <summary>
        /// 2秒
        /// </summary>
        [Description("2S")]
        [ResourceKey("Enum_IntervalTypes_2S")]
        S2 = 2000,

        /// <summary>
        /// 5秒
        /// </summary>
        [Description("5S")]
        [ResourceKey("Enum_IntervalTypes_5S")]
        S5 = 5000,

        /// <summary>
        /// 10秒
        /// </summary>
        [Description("10S")]
        [ResourceKey("Enum_IntervalTypes_10S")]
        S10 = 10000,

        /// <summary>
        /// 20秒
        /// </summary>
        [Description("20S")]
        [ResourceKey("Enum_IntervalTypes_20S")]
        S20 = 20000,

        /// <summary>
        /// 30秒
        /// </summary>
        [Description("30S")]
        [ResourceKey("Enum_IntervalTypes_30S")]
        S30 = 30000,

        /// <summary>
        /// 1分钟
        /// </summary>
        [Description("1min")]
        [ResourceKey("Enum_IntervalTypes_1min")]
        Min1 = 60000,

        /// <summary>
        /// 2分钟
        /// </summary>
        [Description("2min")]
        [ResourceKey("Enum_IntervalTypes_2min")]
        Min2 = 120000,

        /// <summary>
        /// 5分钟
        /// </summary>
        [Description("5min")]
        [ResourceKey("Enum_IntervalTypes_5min")]
        Min5 = 300000,

        /// <summary>
        /// 10分钟
        /// </summary>
        [Description("10min")]
        [ResourceKey("Enum_IntervalTypes_10min")]
        Min10 = 600000,

        /// <summary>
        /// 20分钟
        /// </summary>
        [Description("20min")]
        [ResourceKey("Enum_IntervalTypes_20min")]
        Min20 = 1200000,

        /// <summary>
        /// 30分钟
        /// </summary>
        [Description("30min")]
        [ResourceKey("Enum_IntervalTypes_30min")]
        Min30 = 1800000,

        /// <summary>
        /// 1小时
        /// </summary>
        [Description("1h")]
        [ResourceKey("Enum_IntervalTypes_1h")]
        H1 = 3600000,

        /// <summary>
        /// 2小时
        /// </summary>
        [Description("2h")]
        [ResourceKey("Enum_IntervalTypes_2h")]
        H2 = 7200000
    }
}
