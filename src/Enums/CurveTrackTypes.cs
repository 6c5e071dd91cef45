using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 曲线轨迹
    /// </summary>
    public enum CurveTrackTypes
    {
        /// <summary>
        /// 平移：保留最近的测点
        /// </summary>
        [Description("Smooth")]
        [ResourceKey("Enum_CurveTrackTypes_Smooth")]
        Smooth = 1,

        /// <summary>
        /// 全屏：显示全部测点
        /// </summary>
        [Description("FullScreen")]
        [ResourceKey("Enum_CurveTrackTypes_FullScreen")]
        FullScreen = 2
    }
}
