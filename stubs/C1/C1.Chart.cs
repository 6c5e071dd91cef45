// 替身：ComponentOne FlexChart for WPF (C1.Chart 命名空间) 的枚举。只含本程序调用的成员。
namespace C1.Chart
{
    /// <summary>
    /// 图表类型
    /// </summary>
    public enum ChartType
    {
        Line,
        Area,
        Scatter,
        Bubble
    }

    /// <summary>
    /// 数据点标记
    /// </summary>
    public enum SymbolMarker
    {
        None,
        Dot
    }

    /// <summary>
    /// 序列可见性
    /// </summary>
    public enum SeriesVisibility
    {
        Visible,
        Legend,
        Hidden
    }

    /// <summary>
    /// 图片格式
    /// </summary>
    public enum ImageFormat
    {
        Png,
        Svg
    }

    /// <summary>
    /// 选择模式
    /// </summary>
    public enum ChartSelectionMode
    {
        None,
        Series
    }
}
