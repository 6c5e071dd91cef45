using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 曲线类型
    /// </summary>
    public enum CurveTypes
    {
        /// <summary>
        /// 折线
        /// </summary>
        [Description("Polyline")]
        [ResourceKey("Enum_CurveTypes_Polyline")]
        Polyline = 1,

        /// <summary>
        /// 曲线
        /// </summary>
        [Description("SplineCurve")]
        [ResourceKey("Enum_CurveTypes_SplineCurve")]
        SplineCurve = 2
    }
}
