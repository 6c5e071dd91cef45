using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// Y轴上下限
    /// </summary>
    public enum YlineGridTypes
    {
        /// <summary>
        /// -200
        /// </summary>
        [Description("-200")]
        [ResourceKey("Enum_YlineGridTypes_Limit_200")]
        Limit_200 = -200,

        /// <summary>
        /// -100
        /// </summary>
        [Description("-100")]
        [ResourceKey("Enum_YlineGridTypes_Limit_100")]
        Limit_100 = -100,

        /// <summary>
        /// -60
        /// </summary>
        [Description("-60")]
        [ResourceKey("Enum_YlineGridTypes_Limit_60")]
        Limit_60 = -60,

        /// <summary>
        /// -30
        /// </summary>
        [Description("-30")]
        [ResourceKey("Enum_YlineGridTypes_Limit_30")]
        Limit_30 = -30,

        /// <summary>
        /// 0
        /// </summary>
        [Description("0")]
        [ResourceKey("Enum_YlineGridTypes_Limit0")]
        Limit0 = 0,

        /// <summary>
        /// 30
        /// </summary>
        [Description("30")]
        [ResourceKey("Enum_YlineGridTypes_Limit30")]
        Limit30 = 30,

        /// <summary>
        /// 50
        /// </summary>
        [Description("50")]
        [ResourceKey("Enum_YlineGridTypes_Limit50")]
        Limit50 = 50,

        /// <summary>
        /// 100
        /// </summary>
        [Description("100")]
        [ResourceKey("Enum_YlineGridTypes_Limit100")]
        Limit100 = 100,

        /// <summary>
        /// 200
        /// </summary>
        [Description("200")]
        [ResourceKey("Enum_YlineGridTypes_Limit200")]
        Limit200 = 200,

        /// <summary>
        /// 300
        /// </summary>
        [Description("300")]
        [ResourceKey("Enum_YlineGridTypes_Limit300")]
        Limit300 = 300,

        /// <summary>
        /// 500
        /// </summary>
        [Description("500")]
        [ResourceKey("Enum_YlineGridTypes_Limit500")]
        Limit500 = 500,

        /// <summary>
        /// 800
        /// </summary>
        [Description("800")]
        [ResourceKey("Enum_YlineGridTypes_Limit800")]
        Limit800 = 800,

        /// <summary>
        /// 1000
        /// </summary>
        [Description("1000")]
        [ResourceKey("Enum_YlineGridTypes_Limit1000")]
        Limit1000 = 1000,

        /// <summary>
        /// 1400
        /// </summary>
        [Description("1400")]
        [ResourceKey("Enum_YlineGridTypes_Limit1400")]
        Limit1400 = 1400
    }
}
