/*
 * Draws up to 64 measurement channels as series of one chart, fed live through the CurrentData
 * setter or in one batch through DispHistory. Each point carries one Value property per channel
 * and is kept twice: AllDataList holds the whole history, and DataList is the window the chart is
 * bound to. Live batches are moved to the UI thread, where UpdateCurve adds or fills points by
 * Number, stamps new points with a clock that steps by the measure interval, and can trim the
 * window to 1200 points. Outside online mode the mouse wheel pages the window through AllDataList
 * in steps of 300 points. The public setters change colors, visibility, chart type, thickness,
 * axes and track mode, mostly from the shared user configuration.
 */
using C1.Chart;
using C1.WPF.Chart;
using IXVEVAN.Comm;
using IXVEVAN.Configs;
using IXVEVAN.Enums;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.Models.ViewModels;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// NewCurvePage.xaml 的交互逻辑
    /// </summary>
    public partial class NewCurvePage : Page
    {
        /// <summary>
        /// Full history in arrival or load order. Wheel paging reads index i as the point whose
        /// Number is i + 1. The getter creates an empty list on first use, so it is never null.
        /// </summary>
        private List<DeviceDataViewModel> _allDataList;
        /// <summary>
        /// Window of points the chart draws. Several methods replace the collection rather than
        /// edit it, and this property raises no change notice, so each of them also sets
        /// FlexChart.ItemsSource again.
        /// </summary>
        public ObservableCollection<DeviceDataViewModel> DataList { get; set; }

        public List<DeviceDataViewModel> AllDataList
        {
            get { return _allDataList ?? (_allDataList = new List<DeviceDataViewModel>()); }
            set { _allDataList = value; }
        }

        /// <summary>
        /// Indexed by channel ID (1 to 64), not by series index, so it needs at least 65 entries;
        /// InitCharts never reads entry 0.
        /// </summary>
        public List<Color> ColorList { get; set; }

        public CurrentDataModel CurrentData
        {
            get { return _data; }
            set
            {
                // _data is stored before dispatching because UpdateCurve reads the batch back
                // through CurrentData. Dispatcher.Invoke is synchronous, so the caller waits until
                // the chart update has finished.
                _data = value;
                // Data arrives from outside the UI thread. The bound DataList and the chart must
                // be changed on the dispatcher. Errors are logged, and a failing batch is lost.
                Dispatcher.Invoke(() =>
                {
                    try
                    {
                        UpdateCurve();
                        //记录当前正在采集的通道。
                        foreach (ChannelModel channel in _data.DataList)
                        {
                            // Each channel ID is kept once, including channels that UpdateCurve
                            // skipped as out of range or invalid.
                            if (!ResponseChannels.Contains(channel.ChannelId)) ResponseChannels.Add(channel.ChannelId);
                        }
                    }
                    catch (Exception ex)
                    {
                        Log4NetHelper.Error("NewCurvePage.CurrentData", ex);
                    }
                });
            }
        }

        private CurrentDataModel _data = new CurrentDataModel();

        //隐藏的曲线的通道
        private List<int> HideCurves { get; set; }

        //从服务器收到数据的通道
        private List<int> ResponseChannels { get; set; }

        /// <summary>
        /// Largest window length: the X axis spans 0 to this value, SetAxis clamps to it, and track
        /// mode 1 trims DataList to it.
        /// </summary>
        readonly int CurvePointCount = 1200;

        /// <summary>
        /// Read from the user configuration on each access, and a count of zero or below falls back
        /// to 16. UpdateCurve drops values of channels above this count.
        /// </summary>
        int ChannelCnt
        {
            get
            {
                DeviceConfig config = UserConfigHelper<UserConfig>.Instance.Device;
                int chncnt = config.ChannelCount;
                if (chncnt <= 0) chncnt = 16;
                return chncnt;
            }
        }

        //当前程序模式（1=在线，2=历史）
        private int _AppMode = 2;

        //进入这个界面首次获取数据时的时间
        private DateTime DateTimeOld { get; set; }

        /// <summary>
        /// This constructor does not call Init, so DataList, HideCurves and ResponseChannels stay
        /// null and no series exist. The color-list constructor is the one that sets them up.
        /// </summary>
        public NewCurvePage()
        {
            InitializeComponent();
        }

        public NewCurvePage(List<Color> colors)
        {
            InitializeComponent();
            ColorList = colors;
            // Init errors are swallowed. With a ColorList shorter than 65 entries, InitCharts
            // stops at the first missing color and the page keeps only the series added before it.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
            }
        }

        private void FlexChart_OnSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                SelectSeries(FlexChart.SelectedSeries);
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Resets every series to the configured CurveThickness before widening the chosen one by
        /// 2, so only one series stays emphasized. A configured thickness of 1 gives 3 for the
        /// selection. A null selection leaves all thicknesses as they are.
        /// </summary>
        private void SelectSeries(Series series)
        {
            try
            {
                if (series == null) return;
                CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
                int thickness = curveConfig.CurveThickness;
                foreach (Series x in FlexChart.Series)
                {
                    x.Style.StrokeThickness = thickness;
                }
                series.Style.StrokeThickness = thickness + 2;
            }
            catch (Exception ex)
            {
                // ignored
            }
        }

        /// <summary>
        /// Wheel up prepends older points and lets the window grow to 1200. Wheel down appends
        /// newer ones and drops as many from the front, so the window keeps its length.
        /// </summary>
        private void FlexChart_OnMouseWheel(object sender, MouseWheelEventArgs e)
        {
            try
            {
                int count = 300;
                int number = 0;
                // Online mode (1) turns paging off; SetAppMode sets the mode.
                if (_AppMode == 1) return;
                // Wheel up prepends older points. AllDataList index i is read as the point whose
                // Number is i + 1. Example: the window starts at Number 901, so number = 900,
                // index = 600, and GetRange(600, 300) returns Numbers 601..900. The filter keeps
                // 601..900, and after the join and the cap the window is 601..1800.
                if (e.Delta > 0)
                {
                    //获取当前曲线起始的测点编号，且测试曲线必须从0线开始画。
                    DeviceDataViewModel firstPoint = DataList.FirstOrDefault();
                    // An empty window gives -1 here, which is clamped to 0 below.
                    if (firstPoint == null) number = DataList.Count - 1; else number = firstPoint.Number - 1;
                    // Clamped to 0 so a window already at the first point yields an empty filtered
                    // set and returns without change.
                    if (number < 0) number = 0;
                    // Near the start the index is clamped. A window starting at Number 101 gives
                    // number 100 and index -200, which becomes 0. GetRange(0, 300) returns Numbers
                    // 1..300, and the filter keeps 1..100, so no point appears twice.
                    int index = number - count;//测试时的序号
                    if (index < 0) index = 0;
                    // GetRange throws if AllDataList holds fewer than index + 300 entries. The
                    // catch below then leaves the window unchanged.
                    List<DeviceDataViewModel> res = AllDataList.GetRange(index, count);
                    //必须仅取 Number< number，否则会从0开始画1200条导致数据超过1200；
                    //若每次仅取300个加上前面的数据，则时间轴=300，达不到效果，因此必须保持1200个。
                    res = res.Where(x => x.Number <= number).ToList();
                    if (!res.Any()) return;
                    //记录是0开始的。若是中间开始的，则会造成插入超限
                    res.AddRange(DataList.ToList());
                    if (res.Count > CurvePointCount) res = res.GetRange(0, CurvePointCount);
                    DataList = new ObservableCollection<DeviceDataViewModel>(res);
                    FlexChart.ItemsSource = DataList;
                }
                else if (e.Delta < 0)
                {
                    DeviceDataViewModel lastPoint = DataList.LastOrDefault();
                    // number is the first Number after the window, which sits at AllDataList index
                    // number - 1. An empty window starts from Number 1.
                    if (lastPoint == null) number = 1; else number = lastPoint.Number + 1;
                    // Near the end the step shrinks to what is left. With 2000 points and a window
                    // ending at 1800, number is 1801 and count becomes 200, so Numbers 1801..2000
                    // are appended and 200 are dropped from the front. At the very end count is 0
                    // and the window stays the same.
                    if (number - 1 + count > AllDataList.Count)
                    {
                        count = AllDataList.Count - (number - 1);//获取剩余的值
                    }
                    List<DeviceDataViewModel> res = AllDataList.GetRange(number - 1, count);
                    List<DeviceDataViewModel> data = DataList.ToList();
                    data.AddRange(res);
                    data.RemoveRange(0, count);
                    DataList = new ObservableCollection<DeviceDataViewModel>(data);
                    FlexChart.ItemsSource = DataList;
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// The lists must exist before InitCharts, which binds the chart to DataList.
        /// </summary>
        private void Init()
        {
            HideCurves = new List<int>();
            ResponseChannels = new List<int>();
            DataList = new ObservableCollection<DeviceDataViewModel>();
            InitCharts();
        }

        /// <summary>
        /// Rebuilds all 64 series from the configuration and rebinds the chart to the current
        /// DataList; Reset calls it too. Every series is created hidden, and SetCurveVisible or
        /// DispHistory makes it visible.
        /// </summary>
        public void InitCharts()
        {
            FlexChart.Series.Clear();
            // Y grid lines use alternating dash and gap lengths of 30, 30, 15 and 15.
            List<double> dashes = new List<double>();
            dashes.Add(30);
            dashes.Add(30);
            dashes.Add(15);
            dashes.Add(15);

            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            // An X grid setting of zero or below falls back to a major unit of 10 points.
            int xgrid = curveConfig.XlineGrid; if (xgrid <= 0) xgrid = 10;
            FlexChart.AxisX = new Axis
            {
                Min = 0,
                Max = CurvePointCount,
                MajorUnit = xgrid,
                MajorGrid = false //这里由Series标记的时间轴Column所取代。
            };
            FlexChart.AxisY = new Axis
            {
                Min = curveConfig.YlineGridMin,
                Max = curveConfig.YlineGridMax,
                MajorGrid = true,
                MajorGridStyle = new ChartStyle
                {
                    //独立测试时可看到颜色为黑色，集成时看到的是白色，不知为何？
                    Stroke = new SolidColorBrush(System.Windows.Media.Colors.White), //这个还是必须的
                    StrokeThickness = 0.3,
                    StrokeDashArray = new DoubleCollection(dashes)
                }
            };

            FlexChart.ItemsSource = DataList;
            // The setting is cast to TimeLineTypes and its name is used as the X binding path. For
            // any value other than Number, that name has to match a DeviceDataViewModel property;
            // Number maps to SNum instead.
            TimeLineTypes timeLine = (TimeLineTypes)curveConfig.TimeLine;
            string bindingMember = timeLine.ToString();
            if (timeLine == TimeLineTypes.Number) bindingMember = "SNum";
            FlexChart.BindingX = bindingMember;
            ChartType chartType = ChartType.Line;
            // With CurveType forced to 2, the Area branch below is not taken, so the chart always
            // starts with lines; SetCurveType can switch it later. The assignment also changes the
            // shared configuration object.
            curveConfig.CurveType = 2; //本地保存时没有写入配置文件中的该值，因此这里强制要这样设置，所有客户一样的设置。
            if (curveConfig.CurveType == 1) chartType = ChartType.Area;
            SeriesVisibility visibility = SeriesVisibility.Hidden;
            int nums = 8;
            // Channels 1 to 64 map to series indexes 0 to 63, and the other methods index
            // FlexChart.Series with channelId - 1 on this basis. Names are padded to three digits
            // (channel 7 gives "007"), and each series binds to the matching property, such as
            // Value7.
            for (int channelId = 1; channelId < 65; channelId++)
            {
                if (channelId > nums) visibility = SeriesVisibility.Hidden;
                Series series = new Series
                {
                    SeriesName = channelId.ToString().PadLeft(3, '0'),
                    Binding = "Value" + channelId.ToString(),
                    ChartType = chartType,
                    SymbolMarker = SymbolMarker.None,
                    Visibility = visibility,
                    Style = new ChartStyle
                    {
                        Stroke = new SolidColorBrush(ColorList[channelId]),
                        StrokeThickness = curveConfig.CurveThickness
                    }
                };
                FlexChart.Series.Add(series);
            }
        }

        /// <summary>
        /// Points are matched by Number, so values of different channels with the same Number fill
        /// one point. Each accepted value costs one linear search through DataList and another
        /// through AllDataList.
        /// </summary>
        private void UpdateCurve()
        {
            try
            {
                CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
                int CurveTrack = curveConfig.CurveTrack;

                bool first = true;
                foreach (var model in CurrentData.DataList)
                {
                    // A value is skipped if its channel is above the configured count or outside 1
                    // to 128, or if it equals the invalid marker. Skipped values neither create
                    // points nor move DateTimeOld.
                    if (model.ChannelId > ChannelCnt) continue;
                    if (model.ChannelId < 1 || model.ChannelId > 128) continue;
                    if (model.Value == InstructionSet.Invalid_Decimal) continue;
                    DeviceDataViewModel node = DataList.FirstOrDefault(x => x.Number == model.Number);

                    DeviceDataViewModel resNode = AllDataList.FirstOrDefault(x => x.Number == model.Number);

                    // Only the first accepted value of a batch moves the point clock. If its time
                    // lies within the interval plus 6 seconds of DateTimeOld either way, the clock
                    // advances by exactly one interval; otherwise it jumps to the device time.
                    // Example with a 5000 ms interval and the clock at 10:00:00: a value at
                    // 10:00:07 (span 7 < 11) sets 10:00:05, and a value at 10:00:20 sets 10:00:20.
                    // On the first batch DateTimeOld still has its default, so it jumps.
                    if (first)
                    {
                        MeasureConfig measureConfig = UserConfigHelper<UserConfig>.Instance.Measure;
                        TimeSpan span = model.DateTime - DateTimeOld;
                        // Integer division drops the milliseconds: 1500 ms counts as 1 second, and
                        // anything below 1000 ms counts as 0.
                        int MeasureIntv = measureConfig.Interval / 1000;
                        if (span.TotalSeconds < MeasureIntv + 6 && span.TotalSeconds > -6 - MeasureIntv)
                        {
                            DateTimeOld = DateTimeOld.AddSeconds(MeasureIntv);
                        }
                        else
                        {
                            DateTimeOld = model.DateTime;
                        }
                        first = false;
                    }

                    // New points take their date and time from the clock above, not from the
                    // device time. A Clone() of each new point goes into AllDataList.
                    if (node == null)
                    {
                        node = new DeviceDataViewModel();
                        node.Number = model.Number;
                        node.SNum = model.Number.ToString();
                        node.Date = DateTimeOld.ToString("yyyy-MM-dd");
                        node.Time = DateTimeOld.ToString("HH:mm:ss");
                        DataList.Add(node);
                        resNode = node.Clone();
                        AllDataList.Add(resNode);
                    }
                    // The property name is Value plus the channel ID. Writing to both node and
                    // resNode gives the window point and the history point the same channel
                    // values.
                    UtilHelper.SetInstancePropValue(node, "Value" + model.ChannelId.ToString(), model.Value);
                    UtilHelper.SetInstancePropValue(resNode, "Value" + model.ChannelId.ToString(), model.Value);
                    // Track mode 1 removes the oldest window point whenever the window exceeds
                    // 1200, so it stays at 1200 while AllDataList keeps growing. In other modes
                    // DataList grows without limit.
                    if (CurveTrack == 1 && DataList.Count > CurvePointCount)
                    {
                        DataList.RemoveAt(0);
                    }
                }
            }
            catch (Exception ex)
            {
                // Rethrown so the CurrentData setter logs it. Values already merged from this
                // batch stay in both lists.
                throw;
            }
        }

        //修改单个曲线颜色
        public void SetCurveColor(int channelId, Color color)
        {
            // channelId runs from 1 to 64: series are indexed from 0, but ColorList is indexed by
            // the channel ID. The series ends up visible whatever its state before, and HideCurves
            // and the configured selection are not updated.
            FlexChart.Series[channelId - 1].Visibility = SeriesVisibility.Hidden;
            FlexChart.Series[channelId - 1].Style.Stroke = new SolidColorBrush(color);
            ColorList[channelId] = color;
            FlexChart.Series[channelId - 1].Visibility = SeriesVisibility.Visible;
        }

        //以便支持多条曲线同时修改。
        public void SetCurveVisible(Dictionary<int, bool> dic)
        {
            // Keys are channel IDs from 1. Each entry updates HideCurves without duplicates, sets
            // the IsSelected flag in the shared channel configuration that DispHistory reads, and
            // changes the series itself.
            foreach (var item in dic)
            {
                SeriesVisibility visibility = SeriesVisibility.Visible;
                if (!item.Value)
                {
                    visibility = SeriesVisibility.Hidden;
                    if (!HideCurves.Contains(item.Key)) HideCurves.Add(item.Key);
                }
                else
                {
                    HideCurves.Remove(item.Key);
                }
                UserConfigHelper<UserConfig>.Instance.Channel.Channels[item.Key - 1].IsSelected = item.Value;
                FlexChart.Series[item.Key - 1].Visibility = visibility;
            }
        }

        //设置曲线类型：线型/面型
        public void SetCurveType(int type)
        {
            // Type 1 gives area curves and any other value gives lines. Only the series change;
            // the configuration is not written.
            ChartType chartType = ChartType.Line;
            if (type == 1) chartType = ChartType.Area;
            foreach(Series series in FlexChart.Series)
            {
                series.ChartType = chartType;
            }
        }

        //设置曲线的线粗
        public void SetCurveThickness(int thickness)
        {
            // Clamped to 1..5, and the configuration is not written. SelectSeries resets thickness
            // from the configured CurveThickness, so a different value set here lasts only until
            // the next selection.
            if (thickness < 1) thickness = 1;
            if (thickness > 5) thickness = 5;
            foreach (Series series in FlexChart.Series)
            {
                series.Style.StrokeThickness = thickness;
            }
        }

        //设置时间轴：计数/日期/时间
        public void SetTimeLine() //重选时间轴
        {
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            // TimeLine 2 binds X to Date, 1 binds it to Time, and anything else binds it to SNum.
            // InitCharts maps the same setting through TimeLineTypes names instead.
            if (curveConfig.TimeLine == 2) FlexChart.BindingX = "Date";
            else if (curveConfig.TimeLine == 1) FlexChart.BindingX = "Time";
            else FlexChart.BindingX = "SNum";
        }

        //设置坐标轴，以便重置放大和还原默认值
        public void SetAxis(double xmin, double xmax)
        {
            // Callers must pass xmin below xmax. The method only clamps the range to 0..1200.
            if (xmin < 0) xmin = 0;
            if (xmax > CurvePointCount) xmax = CurvePointCount;
            FlexChart.AxisX.Min = xmin;
            FlexChart.AxisX.Max = xmax;
        }

        //重新查询X轴的网格
        public void SetAxisXGrid()
        {
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            // A grid setting of zero or below turns the X grid off here, while InitCharts falls
            // back to 10.
            if (curveConfig.XlineGrid > 0)
            {
                FlexChart.AxisX.MajorGrid = true;
                FlexChart.AxisX.MajorUnit = curveConfig.XlineGrid;
            }
            else
            {
                FlexChart.AxisX.MajorGrid = false;
            }
        }

        //带参数的时间轴
        public void SetAxisXGrid(int majorUnit)
        {
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            // The configured setting only decides whether the grid is on; the spacing comes from
            // majorUnit.
            if (curveConfig.XlineGrid > 0)
            {
                FlexChart.AxisX.MajorGrid = true;
                FlexChart.AxisX.MajorUnit = majorUnit;
            }
            else
            {
                FlexChart.AxisX.MajorGrid = false;
            }
        }

        //重新查询Y轴的网格
        public void SetAxisYGrid()
        {
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            int yMin = curveConfig.YlineGridMin;
            int yMax = curveConfig.YlineGridMax;
            FlexChart.AxisY.Min = yMin;
            FlexChart.AxisY.Max = yMax;
            // Ten divisions by integer division, with a minimum of 5. A range of 0..100 gives 10;
            // a range of 0..30 gives 3, which is raised to 5.
            int majorUnit = (yMax - yMin) / 10; //分为10份
            if (majorUnit < 5) majorUnit = 5;
            FlexChart.AxisY.MajorUnit = majorUnit;
        }

        //重新查询曲线追踪方式
        public void SetCurveTrack()
        {
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            int trackType = curveConfig.CurveTrack;
            // Track modes other than 1 and 2 leave the window unchanged.
            if (trackType != 2 && trackType != 1)
            {
                return;
            }
            List<DeviceDataViewModel> current = new List<DeviceDataViewModel>();
            int cnt = AllDataList.Count;
            // Mode 1 with more than 100 points shows the last 100 and shares those objects with
            // AllDataList. Otherwise the window gets clones of the whole history.
            if (cnt > 100 && trackType == 1)
                current = AllDataList.Skip(cnt - 100).Take(100).ToList();
            else
                current = AllDataList.Select(x => x.Clone()).ToList();
            
            // Clear and Add keep the same collection instance, so ItemsSource need not be set
            // again.
            DataList.Clear();
            foreach (DeviceDataViewModel item in current)
            {
                DataList.Add(item);
            }
        }

        //设置App模式：在线还是历史
        public void SetAppMode(int mode)
        {
            // Mode 1 (online) blocks wheel paging; any other value allows it.
            _AppMode = mode;
        }

        //需要重置以便显示历史数据
        public void Reset()
        {
            // ResponseChannels and DateTimeOld are kept. InitCharts then rebuilds every series
            // hidden, as lines, with the configured colors and thickness.
            HideCurves.Clear();
            DataList.Clear();
            AllDataList.Clear();
            InitCharts();
        }

        /// <summary>
        /// Reads channel channelId (1 to 64) from the window point at index j. Any other channel
        /// returns 0, and a j outside the window throws.
        /// </summary>
        public decimal GetValue(int channelId, int j)
        {
            decimal value = default(decimal);
            switch (channelId)
            {
                case 1:
                    value = DataList[j].Value1;
                    break;
                case 2:
                    value = DataList[j].Value2;
                    break;
                case 3:
                    value = DataList[j].Value3;
                    break;
                case 4:
                    value = DataList[j].Value4;
                    break;
                case 5:
                    value = DataList[j].Value5;
                    break;
                case 6:
                    value = DataList[j].Value6;
                    break;
                case 7:
                    value = DataList[j].Value7;
                    break;
                case 8:
                    value = DataList[j].Value8;
                    break;
                case 9:
                    value = DataList[j].Value9;
                    break;
                case 10:
                    value = DataList[j].Value10;
                    break;
                case 11:
                    value = DataList[j].Value11;
                    break;
                case 12:
                    value = DataList[j].Value12;
                    break;
                case 13:
                    value = DataList[j].Value13;
                    break;
                case 14:
                    value = DataList[j].Value14;
                    break;
                case 15:
                    value = DataList[j].Value15;
                    break;
                case 16:
                    value = DataList[j].Value16;
                    break;
                case 17:
                    value = DataList[j].Value17;
                    break;
                case 18:
                    value = DataList[j].Value18;
                    break;
                case 19:
                    value = DataList[j].Value19;
                    break;
                case 20:
                    value = DataList[j].Value20;
                    break;
                case 21:
                    value = DataList[j].Value21;
                    break;
                case 22:
                    value = DataList[j].Value22;
                    break;
                case 23:
                    value = DataList[j].Value23;
                    break;
                case 24:
                    value = DataList[j].Value24;
                    break;
                case 25:
                    value = DataList[j].Value25;
                    break;
                case 26:
                    value = DataList[j].Value26;
                    break;
                case 27:
                    value = DataList[j].Value27;
                    break;
                case 28:
                    value = DataList[j].Value28;
                    break;
                case 29:
                    value = DataList[j].Value29;
                    break;
                case 30:
                    value = DataList[j].Value30;
                    break;
                case 31:
                    value = DataList[j].Value31;
                    break;
                case 32:
                    value = DataList[j].Value32;
                    break;
                case 33:
                    value = DataList[j].Value33;
                    break;
                case 34:
                    value = DataList[j].Value34;
                    break;
                case 35:
                    value = DataList[j].Value35;
                    break;
                case 36:
                    value = DataList[j].Value36;
                    break;
                case 37:
                    value = DataList[j].Value37;
                    break;
                case 38:
                    value = DataList[j].Value38;
                    break;
                case 39:
                    value = DataList[j].Value39;
                    break;
                case 40:
                    value = DataList[j].Value40;
                    break;
                case 41:
                    value = DataList[j].Value41;
                    break;
                case 42:
                    value = DataList[j].Value42;
                    break;
                case 43:
                    value = DataList[j].Value43;
                    break;
                case 44:
                    value = DataList[j].Value44;
                    break;
                case 45:
                    value = DataList[j].Value45;
                    break;
                case 46:
                    value = DataList[j].Value46;
                    break;
                case 47:
                    value = DataList[j].Value47;
                    break;
                case 48:
                    value = DataList[j].Value48;
                    break;
                case 49:
                    value = DataList[j].Value49;
                    break;
                case 50:
                    value = DataList[j].Value50;
                    break;
                case 51:
                    value = DataList[j].Value51;
                    break;
                case 52:
                    value = DataList[j].Value52;
                    break;
                case 53:
                    value = DataList[j].Value53;
                    break;
                case 54:
                    value = DataList[j].Value54;
                    break;
                case 55:
                    value = DataList[j].Value55;
                    break;
                case 56:
                    value = DataList[j].Value56;
                    break;
                case 57:
                    value = DataList[j].Value57;
                    break;
                case 58:
                    value = DataList[j].Value58;
                    break;
                case 59:
                    value = DataList[j].Value59;
                    break;
                case 60:
                    value = DataList[j].Value60;
                    break;
                case 61:
                    value = DataList[j].Value61;
                    break;
                case 62:
                    value = DataList[j].Value62;
                    break;
                case 63:
                    value = DataList[j].Value63;
                    break;
                case 64:
                    value = DataList[j].Value64;
                    break;
            }
            return value;
        }

        public void DispHistory(List<DeviceDataViewModel> list)
        {
            // AllDataList becomes a new list holding the given points, so later adds to or
            // removals from list do not reach it.
            AllDataList = new List<DeviceDataViewModel>();
            AllDataList.AddRange(list);
            CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;
            int CurveTrack = curveConfig.CurveTrack;
            //若要锁定最近的1200数据。
            List<DeviceDataViewModel> current = AllDataList;
            // Track mode 1 shows the first 1200 points from the start of the history, and wheel
            // down then pages forward. In other modes the window holds the whole history.
            if (CurveTrack == 1) current = AllDataList.Take(CurvePointCount).ToList();
            DataList = new ObservableCollection<DeviceDataViewModel>(current);
            FlexChart.ItemsSource = DataList;
            // Visibility is decided for channels 1 to ChannelCount, judged only by the loaded
            // window. The raw configured count is used, so a count of zero or below changes no
            // series, unlike the fallback to 16 in ChannelCnt. Series above the count keep their
            // state.
            for (int j = 0; j < UserConfigHelper<UserConfig>.Instance.Device.ChannelCount; j++)
            {
                bool isValid = true; //设传感器是好的
                //没有带值为19999的，则显示曲线
                for (int i = 0; i < DataList.Count; i++)
                {
                    if (GetValue(j + 1, i) == InstructionSet.Invalid_Decimal)
                    {
                        isValid = false; break;
                    }
                }
                //增加全部值为0时禁止出现相应的通道，否则当历史数据仅取1或2个测点名则，
                //而该仪器有16个通道时，显示16个通道显得很拥挤模糊不利于查看。
                bool hasValue = false; //设传感器是好的 && 有值，则显示曲线
                for (int i = 0; i < DataList.Count; i++)
                {
                    if (GetValue(j + 1, i) != 0)
                    {
                        hasValue = true; break;
                    }
                }

                // A curve is shown only when its channel is selected in the configuration, no
                // window value equals the invalid marker, and at least one window value is
                // nonzero. Example: values 0, 0 and 12.5 show the curve, while all zeros hide it.
                if (UserConfigHelper<UserConfig>.Instance.Channel.Channels[j].IsSelected && isValid && hasValue)
                {
                    FlexChart.Series[j].Visibility = SeriesVisibility.Visible;
                }
                else
                {
                    FlexChart.Series[j].Visibility = SeriesVisibility.Hidden;
                }
            }
        }
    }
}
