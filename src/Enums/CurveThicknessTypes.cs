using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 曲线粗细（像素）
    /// </summary>
    public enum CurveThicknessTypes
    {
        /// <summary>
        /// 1像素
        /// </summary>
        [Description("1px")]
        [ResourceKey("Enum_CurveThicknessTypes_Pixels1")]
        Pixels1 = 1,

        /// <summary>
        /// 2像素
        /// </summary>
        [Description("2px")]
        [ResourceKey("Enum_CurveThicknessTypes_Pixels2")]
        Pixels2 = 2,

        /// <summary>
        /// 3像素
        /// </summary>
        [Description("3px")]
        [ResourceKey("Enum_CurveThicknessTypes_Pixels3")]
        Pixels3 = 3,

        /// <summary>
        /// 4像素
        /// </summary>
        [Description("4px")]
        [ResourceKey("Enum_CurveThicknessTypes_Pixels4")]
        Pixels4 = 4,

        /// <summary>
        /// 5像素
        /// </summary>
        [Description("5px")]
        [ResourceKey("Enum_CurveThicknessTypes_Pixels5")]
        Pixels5 = 5
    }
}
