/*
 * Plots up to 128 channels of readings on a FlexChart, one series per channel, and keeps two
 * stores per channel. DicData holds every received reading and DicFlexChart holds the points
 * currently bound to each series. Setting CurrentData first pushes the readings into the plotted
 * collections through UpdateCurve, which then rescales the X axis from channel 1, and only
 * afterwards appends clones to the history and records which channels responded. The public Set
 * methods reapply values from the user curve configuration, and SetCurveTrack rebuilds the plotted
 * collections from the history. Only the colors constructor calls InitializeComponent and Init;
 * the parameterless one leaves the dictionaries and lists null.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Color = System.Windows.Media.Color;
using C1.Chart;
using C1.WPF.Chart;
using IXVEVAN.Comm;
using IXVEVAN.Configs;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.MultiLang;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// C1CurvePage.xaml 的交互逻辑
    /// </summary>
    public partial class C1CurvePage : System.Windows.Controls.Page
    {
        /// <summary>
        /// Plotted points per channel id 1 to 128; each collection is the ItemsSource of series id
        /// - 1.
        /// </summary>
        public Dictionary<int, ObservableCollection<ChannelModel>> DicFlexChart { get; set; }
        /// <summary>
        /// Full reading history per channel id 1 to 128, including readings that are never plotted;
        /// SetCurveTrack rebuilds the chart from it.
        /// </summary>
        public Dictionary<int, List<ChannelModel>> DicData { get; set; }

        private CurrentDataModel _data = new CurrentDataModel();

        /// <summary>
        /// Indexed by channel id, so entry 0 is unused and the list needs at least 129 colors.
        /// </summary>
        public List<Color> ColorList { get; set; }
        public CurrentDataModel CurrentData
        {
            get { return _data; }
            set
            {
                _data = value;
                // UpdateCurve runs before ResponseChannels is updated below, so a channel's first
                // reading is still seen as new there and turns its series visible.
                UpdateCurve();

                foreach (var item in _data.DataList)
                {
                    DicData[item.ChannelId].Add(item.Clone());
                    if (!ResponseChannels.Contains(item.ChannelId))
                        ResponseChannels.Add(item.ChannelId);
                }
            }
        }

        /// <summary>
        /// Channel ids the user has hidden through SetCurveVisible; a channel's first reading after
        /// a reset removes it again.
        /// </summary>
        private List<int> HideCurves { get; set; }
        /// <summary>
        /// Channel ids that have sent at least one reading since construction or the last Reset.
        /// </summary>
        private List<int> ResponseChannels { get; set; }

        public C1CurvePage()
        {
        }


        public C1CurvePage(List<Color> colors)
        {
            InitializeComponent();
            ColorList = colors;
            try
            {
                // An exception from Init is swallowed, so the page still constructs with whatever
                // Init had set up by then.
                Init();
            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            //初始化数据列表
            DicData = new Dictionary<int, List<ChannelModel>>();
            // Keys 1 to 128 match channel ids, so the CurrentData setter can index by ChannelId
            // directly.
            for (int i = 1; i <= 128; i++)
            {
                DicData.Add(i, new List<ChannelModel>());
            }
            //初始化隐藏曲线列表
            HideCurves = new List<int>();
            //初始化相应通道列表
            ResponseChannels = new List<int>();


            InitCharts();
        }

        /// <summary>
        /// 初始化曲线
        /// </summary>
        private void InitCharts()
        {
            // Reset calls this again, so old series are cleared to keep the Series[channelId - 1]
            // indexing valid.
            FlexChart.Series.Clear();
            List<double> dash = new List<double>();
            // Dash pattern of 30 on, 30 off, 15 on, 15 off, shared by both axis grids.
            dash.Add(30);
            dash.Add(30);
            dash.Add(15);
            dash.Add(15);

            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;
            // A non-positive grid unit falls back to 10 here, whereas SetAxisXGrid turns the X
            // grid off for the same value.
            int unit = config.XlineGrid;
            if (unit <= 0)
                unit = 10;

            // The X range starts at 0 to 100; SetAxis widens it as channel 1 gains points.
            FlexChart.AxisX = new Axis
            {
                Min = 0,
                Max = 100,
                Labels = true,
                MajorUnit = unit,
                MajorGrid = true,
                MajorGridStyle = new ChartStyle
                {
                    Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White),
                    StrokeThickness = 0.25,
                    StrokeDashArray = new System.Windows.Media.DoubleCollection(dash)
                }
            };

            FlexChart.AxisY = new Axis
            {
                Min = config.YlineGridMin,
                Max = config.YlineGridMax,
                MajorGrid = true,
                Labels = true,
                MajorGridStyle = new ChartStyle
                {
                    Stroke = new System.Windows.Media.SolidColorBrush(System.Windows.Media.Colors.White),
                    StrokeThickness = 0.25,
                    StrokeDashArray = new System.Windows.Media.DoubleCollection(dash)
                }
            };

            // New collections replace the old ones, so after Reset the series bind to empty
            // collections.
            DicFlexChart = new Dictionary<int, ObservableCollection<ChannelModel>>();
            for (int i = 1; i <= 128; i++)
            {
                DicFlexChart.Add(i, new ObservableCollection<ChannelModel>());
            }

            ChartType type = ChartType.Line;
            // CurveType 1 draws areas; every other value draws lines.
            if (config.CurveType == 1)
                type = ChartType.Area;
            foreach (var item in DicFlexChart)
            {
                int curveId = item.Key;
                SeriesVisibility visibility = SeriesVisibility.Visible;
                // Channels 1 to 8 are drawn from the start; channels 9 to 128 appear only in the
                // legend until they send a reading.
                if (curveId > 8)
                    visibility = SeriesVisibility.Legend;
                // Series are added for keys 1 upward, which the rest of the class relies on when
                // it indexes Series[channelId - 1].
                FlexChart.Series.Add(new Series
                {
                    SeriesName = curveId.ToString().PadLeft(3, '0'),
                    ItemsSource = DicFlexChart[curveId],
                    BindingX = FlexChart.BindingX ?? "Number",
                    Binding = "Value",
                    ChartType = type,
                    SymbolMarker = SymbolMarker.None,
                    Visibility = visibility,
                    Style = new ChartStyle
                    {
                        Stroke = new System.Windows.Media.SolidColorBrush(ColorList[curveId]),
                        StrokeThickness = config.CurveThickness
                    }
                });
            }
        }


        /// <summary>
        /// 更新 曲线值
        /// </summary>
        private void UpdateCurve()
        {
            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;
            int track = config.CurveTrack;
            // For each incoming reading, updates series visibility, then appends the reading to
            // its channel's plotted collection.
            foreach (var item in CurrentData.DataList)
            {
                // Ids outside 1 to 128 have no series or collection and are skipped.
                if (item.ChannelId < 1 || item.ChannelId > 128) continue;
                // The first reading from a channel makes its series visible, even one the user
                // hid, and drops it from HideCurves.
                if (!ResponseChannels.Contains(item.ChannelId))
                {
                    FlexChart.Series[item.ChannelId - 1].Visibility = SeriesVisibility.Visible;
                    //图片也要显示出来              
                    if (HideCurves.Contains(item.ChannelId))
                        HideCurves.Remove(item.ChannelId);
                }
                // Invalid readings are left off the chart but still reach DicData through the
                // CurrentData setter.
                if (item.Value == InstructionSet.Invalid_Decimal) continue;
                DicFlexChart[item.ChannelId].Add(item);
                // In track mode 1 each channel keeps its newest 100 points: the 101st point pushes
                // out the oldest; other modes let the collection grow.
                if (track == 1 && DicFlexChart[item.ChannelId].Count > 100)
                    DicFlexChart[item.ChannelId].RemoveAt(0);
            }

            SetAxis();
        }


        /// <summary>
        /// 设置坐标轴的Min Max
        /// </summary>
        private void SetAxis()
        {
            //第一个通道的最小和最大的Number作为坐标轴Min和Max
            //第一个通道 是因为绑定的也是第一个 当然应该是第一个通道

            int min = DicFlexChart.First().Value.Any() ? DicFlexChart.First().Value.Min(x => x.Number) : 0;
            // With no points on channel 1 the range is 0 to 100, whatever the other channels hold.
            int max = DicFlexChart.First().Value.Any() ? DicFlexChart.First().Value.Max(x => x.Number) : 100;

            if (min < 0) min = 0;
            // The range is clamped to start at 0 or above and end at 100 or beyond: Numbers 150 to
            // 249 give 150 to 249, while 0 to 40 gives 0 to 100.
            if (max < 100) max = 100;

            FlexChart.AxisX.Min = min;
            FlexChart.AxisX.Max = max;
        }




        /// <summary>
        /// 设置显示曲线
        /// </summary>
        /// <param name="channelId"></param>
        /// <param name="color"></param>
        public void SetCurveColor(int channelId, Color color)
        {
            // Ends with the series Visible whatever its earlier state, and HideCurves is not
            // updated.
            FlexChart.Series[channelId - 1].Visibility = SeriesVisibility.Legend;
            FlexChart.Series[channelId - 1].Style.Stroke = new System.Windows.Media.SolidColorBrush(color);
            // Storing the color lets a rebuild through Reset keep it.
            ColorList[channelId] = color;
            FlexChart.Series[channelId - 1].Visibility = SeriesVisibility.Visible;
        }

        /// <summary>
        /// 设置是否显示曲线
        /// </summary>
        /// <param name="dic"></param>
        public void SetCurveVisible(Dictionary<int, bool> dic)
        {
            // Each key is a channel id 1 to 128; false shows the series only in the legend and
            // records it in HideCurves, true removes that record.
            foreach (var item in dic)
            {
                SeriesVisibility visibility = SeriesVisibility.Visible;
                if (!item.Value)
                {
                    visibility = SeriesVisibility.Legend;
                    if (!HideCurves.Contains(item.Key))
                        HideCurves.Add(item.Key);
                }
                else
                {
                    HideCurves.Remove(item.Key);
                }
                FlexChart.Series[item.Key - 1].Visibility = visibility;
            }
        }



        /// <summary>
        /// 画线 样式
        /// </summary>
        /// <param name="type">0 曲线 1 区域</param>
        public void SetCurveType(int type)
        {
            ChartType chartType = ChartType.Line;
            // Uses the same mapping as CurveType in InitCharts, but takes the value from the
            // caller instead of the configuration.
            if (type == 1)
                chartType = ChartType.Area;
            foreach (var item in FlexChart.Series)
            {
                item.ChartType = chartType;
            }
        }
        /// <summary>
        /// 设置线条粗细
        /// </summary>
        public void SetCurveThickness(int thickness)
        {
            // The width is clamped to 1 to 5: 0 becomes 1 and 9 becomes 5.
            if (thickness < 1)
                thickness = 1;
            if (thickness > 5)
                thickness = 5;
            foreach (var item in FlexChart.Series)
            {
                item.Style.StrokeThickness = thickness;
            }
        }

        /// <summary>
        /// 设置时间轴
        /// </summary>
        public void SetTimeLine()
        {
            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;

            if (config.TimeLine == 2)//日期
            {
                FlexChart.BindingX = "StrDate";
                // The label list is taken once from channel 1's current points and does not grow
                // as later points arrive.
                FlexChart.AxisX.ItemsSource = DicFlexChart[1].Select(x => x.StrDate).ToList();
            }
            else if (config.TimeLine == 1)// 时间
                FlexChart.BindingX = "StrTime";
            else//序号
                FlexChart.BindingX = "Number";
            // Each series binds its own X values, so it takes the new binding too.
            foreach (var item in FlexChart.Series)
            {
                item.BindingX = FlexChart.BindingX;
            }
        }

        /// <summary>
        /// 设置X轴网格
        /// </summary>
        public void SetAxisXGrid()
        {
            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;
            // A positive unit enables the grid with that spacing; zero or less hides it and leaves
            // the old unit in place.
            if (config.XlineGrid > 0)
            {
                FlexChart.AxisX.MajorGrid = true;
                FlexChart.AxisX.MajorUnit = config.XlineGrid;
            }
            else
            {
                FlexChart.AxisX.MajorGrid = false;
            }
        }

        /// <summary>
        /// 设置Y轴网格
        /// </summary>
        public void SetAxisYGrid()
        {
            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;
            int min = config.YlineGridMin;
            int max = config.YlineGridMax;
            FlexChart.AxisY.Min = min;
            FlexChart.AxisY.Max = max;
            // Integer division with a floor of 5: 0 to 200 gives 20, while 0 to 30 gives 3, raised
            // to 5.
            int unit = (max - min) / 10;
            if (unit < 5)
                unit = 5;
            FlexChart.AxisY.MajorUnit = unit;
        }


        /// <summary>
        /// 设置曲线显示方式
        /// </summary>
        public void SetCurveTrack()
        {
            CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;
            int track = config.CurveTrack;

            // Only modes 1 and 2 rebuild. Mode 1 keeps the last 100 plotted points per channel and
            // mode 2 keeps all of them; readings of 19999 are not plotted, as in UpdateCurve.
            if (track < 1 || track > 2) return;//0滚动 1满页滚动 全部显示
            // Builds fresh lists first, so DicFlexChart is only replaced once every channel has
            // been filtered.
            Dictionary<int, List<ChannelModel>> tempDic = new Dictionary<int, List<ChannelModel>>();
            foreach (var item in DicData)
            {
                List<ChannelModel> list = item.Value.Where(x => x.Value != InstructionSet.Invalid_Decimal).ToList();
                if (list.Count() > 100 && track == 1)
                {
                    int cnt = list.Count();
                    // list is a new list, so the trim never shortens the history in DicData. For
                    // example, 250 points lose the first 150.
                    list.RemoveRange(0, cnt - 100);//原先采集了200 当前为1 除去前100数据
                }
                tempDic.Add(item.Key, list);
            }

            foreach (var item in tempDic)
            {
                // The series is rebound as well, because replacing the dictionary entry alone
                // would leave it drawing the old collection.
                DicFlexChart[item.Key] = new ObservableCollection<ChannelModel>(item.Value);
                FlexChart.Series[item.Key - 1].ItemsSource = DicFlexChart[item.Key];
            }
            // The X range is recomputed from channel 1's rebuilt points.
            SetAxis();
        }



        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            HideCurves.Clear();
            // Only the chart side is rebuilt and DicData stays as it was. ResponseChannels is
            // cleared, so a channel's next reading makes its series visible again.
            ResponseChannels.Clear();
            DicFlexChart.Clear();
            // InitCharts refills keys 1 to 128 and rebuilds every series, so the plot starts
            // empty; SetCurveTrack can later redraw it from DicData.
            InitCharts();
        }

        private void FlexChart_OnSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                // An exception here is swallowed so selection never breaks the page.
                SelectSeries(FlexChart.SelectedSeries);
            }
            catch (Exception)
            {
            }
        }

        private void SelectSeries(Series series)
        {
            try
            {
                if (series == null) return;
                CurveConfig config = UserConfigHelper<UserConfig>.Instance.Curve;

                int thickness = config.CurveThickness;
                // All series go back to the configured width before the selected one is widened by
                // 2, so at most one stands out: a width of 2 gives 4.
                foreach (var item in FlexChart.Series)
                {
                    item.Style.StrokeThickness = thickness;
                }
                series.Style.StrokeThickness = thickness + 2;
            }
            catch (Exception)
            {
            }
        }
    }
}
