// 替身：ComponentOne FlexChart for WPF (C1.WPF.Chart) 的控件。图表渲染器不在此重建：
// 控件只保存页面设置的序列、坐标轴和数据源，SaveImage 把控件自身的呈现写成 PNG，
// PointToData 按坐标轴的 Min/Max 和控件大小线性换算。
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using C1.Chart;

[assembly: XmlnsDefinition("http://schemas.componentone.com/winfx/2006/xaml", "C1.WPF.Chart")]

namespace C1.WPF.Chart
{
    /// <summary>
    /// 线条样式
    /// </summary>
    public class ChartStyle
    {
        public Brush Stroke { get; set; }
        public double StrokeThickness { get; set; }
        public DoubleCollection StrokeDashArray { get; set; }
    }

    /// <summary>
    /// 坐标轴
    /// </summary>
    public class Axis
    {
        public Axis()
        {
            Min = double.NaN;
            Max = double.NaN;
        }

        public double Min { get; set; }
        public double Max { get; set; }
        public double MajorUnit { get; set; }
        public bool MajorGrid { get; set; }
        public ChartStyle MajorGridStyle { get; set; }
        public bool Labels { get; set; }
        public object ItemsSource { get; set; }
    }

    /// <summary>
    /// 数据序列
    /// </summary>
    public class Series
    {
        public string SeriesName { get; set; }
        public string Binding { get; set; }
        public string BindingX { get; set; }
        public ChartType ChartType { get; set; }
        public SymbolMarker SymbolMarker { get; set; }
        public SeriesVisibility Visibility { get; set; }
        public ChartStyle Style { get; set; }
        public IEnumerable ItemsSource { get; set; }
    }

    /// <summary>
    /// 图表控件
    /// </summary>
    public class C1FlexChart : Control
    {
        private Series _selectedSeries;

        public C1FlexChart()
        {
            Series = new ObservableCollection<Series>();
            AxisX = new Axis();
            AxisY = new Axis();
        }

        public event EventHandler SelectionChanged;

        public ObservableCollection<Series> Series { get; private set; }
        public Axis AxisX { get; set; }
        public Axis AxisY { get; set; }
        public IEnumerable ItemsSource { get; set; }
        public string BindingX { get; set; }
        public ChartSelectionMode SelectionMode { get; set; }

        public Series SelectedSeries
        {
            get { return _selectedSeries; }
            set
            {
                _selectedSeries = value;
                SelectionChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Empty here, unlike FlexChart, where BeginUpdate holds back redrawing until EndUpdate.
        /// </summary>
        public void BeginUpdate()
        {
        }

        public void EndUpdate()
        {
            InvalidateVisual();
        }

        /// <summary>
        /// 控件坐标换算为数据坐标
        /// </summary>
        public Point PointToData(Point pt)
        {
            // Maps over the whole control using only the set Min/Max, so the default NaN limits
            // give NaN. FlexChart maps within its plot area using the actual axis range.
            var x = AxisX.Min + pt.X / ActualWidth * (AxisX.Max - AxisX.Min);
            var y = AxisY.Max - pt.Y / ActualHeight * (AxisY.Max - AxisY.Min);
            return new Point(x, y);
        }

        /// <summary>
        /// 保存控件的呈现为 PNG；宽高为 0 时取控件实际大小
        /// </summary>
        public void SaveImage(Stream stream, ImageFormat format, int width, int height)
        {
            // format is ignored and PNG is always written, unlike FlexChart, which writes SVG for
            // ImageFormat.Svg.
            var w = width > 0 ? width : Math.Max(1, (int)ActualWidth);
            var h = height > 0 ? height : Math.Max(1, (int)ActualHeight);
            var bitmap = new RenderTargetBitmap(w, h, 96, 96, PixelFormats.Pbgra32);
            bitmap.Render(this);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(bitmap));
            encoder.Save(stream);
        }
    }
}
