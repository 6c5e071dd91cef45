/*
 * Shows per-channel measurement records in a FlexChart with one series per channel, and lets the
 * user hide channels in groups of eight, zoom by dragging or through the axis lists and buttons,
 * page through records with the mouse wheel, and export the chart into a Word document or print
 * it. Data comes from the dictionary passed to the constructor or from an .xls file chosen in
 * Load, which replaces DicChannelsData and AllDataList and reruns Init. Init disables the buttons,
 * builds the checkbox grid with InitCheckBox and then the axes and series with InitCharts, and
 * enables the buttons again. InitCharts reads AllDataList, so that list must be set before Init
 * runs on a non-empty dictionary. The checkbox handlers find a channel's series by the channel's
 * position among the dictionary keys, and IsOneChecked keeps a group box from acting on its whole
 * group while a single channel box is changing it.
 */
using C1.Chart;
using C1.WPF.Chart;
using IXVEVAN.Configs;
using IXVEVAN.Enums;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.Models;
using IXVEVAN.Models.CommModels;
using IXVEVAN.Models.ViewModels;
using NPOI.XWPF.UserModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Color = System.Windows.Media.Color;
using Point = System.Windows.Point;

namespace IXVEVAN
{
    /// <summary>
    /// ExportWindow.xaml 的交互逻辑
    /// </summary>
    public partial class ExportWindow : Window
    {
        /// <summary>
        /// Backing field for DataList, which creates it on first read when it is null.
        /// </summary>
        public ObservableCollection<DeviceDataViewModel> _dataList;

        /// <summary>
        /// Channel id to that channel's points; each point has a Number and a Value. Axis ranges,
        /// the series list and the series index of each checkbox all come from its keys and values.
        /// </summary>
        public Dictionary<int, List<ChannelModel>> DicChannelsData { get; set; }

        /// <summary>
        /// Init fills this with one empty collection for every id from the smallest to the largest
        /// key, so ids without data get an entry too.
        /// </summary>
        public Dictionary<int, ObservableCollection<ChannelModel>> DicFlexChart { get; set; }

        public ObservableCollection<DeviceDataViewModel> FlexChartDataList { get; set; }

        /// <summary>
        /// Records currently bound to the chart. InitCharts and the mouse wheel replace the whole
        /// collection and rebind FlexChart.ItemsSource, rather than editing it in place.
        /// </summary>
        public ObservableCollection<DeviceDataViewModel> DataList
        {
            get
            {
                if (_dataList == null) _dataList = new ObservableCollection<DeviceDataViewModel>();
                return _dataList;
            }
            set { _dataList = value; }
        }

        /// <summary>
        /// Full record list, the source for the window that InitCharts binds and for the records
        /// the mouse wheel adds.
        /// </summary>
        public List<DeviceDataViewModel> AllDataList { get; set; }

        /// <summary>
        /// Default window size, and the cap on the list length after records are prepended by the
        /// mouse wheel.
        /// </summary>
        private readonly int CurvePointCount = 100;
        /// <summary>
        /// Current window size for tracking mode. Amplify halves it, Reduce doubles it, and Init
        /// and Reset set it back to CurvePointCount.
        /// </summary>
        private int ShownPointCount = 100;

        /// <summary>
        /// True between a left button press and its release on the chart, while the zoom frame is
        /// being dragged.
        /// </summary>
        private bool zooming = false;
        /// <summary>
        /// Drag start in frame-canvas coordinates, meaning the chart position plus the 120-pixel
        /// offset.
        /// </summary>
        private Point ptStart = new Point();
        private int zoomstep = 0;

        /// <summary>
        /// Set by InitCheckBox to the largest channel key.
        /// </summary>
        private int MaxChannelId { get; set; }

        /// <summary>
        /// Group number, starting at 1, to the channel ids in that group. CheckOne compares the
        /// number of checked channels against a group's count.
        /// </summary>
        private Dictionary<int, List<int>> GroupList { get; set; }

        /// <summary>
        /// Holds both group boxes, tagged "G" plus the group number, and channel boxes, tagged with
        /// the integer channel id, in the order they were created.
        /// </summary>
        private List<CheckBox> CheckBoxList { get; set; }

        /// <summary>
        /// Indexed directly by channel id, both for series strokes and for the label colours.
        /// </summary>
        public List<Color> ChannelsColor { get; set; }

        /// <summary>
        /// Set while a channel box is being unchecked. If CheckOne then unchecks the group box, the
        /// nested Chk_Unchecked sees the flag and leaves the group's other channels alone. Each
        /// handler's finally clears it.
        /// </summary>
        private bool IsOneChecked { get; set; }

        /// <summary>
        /// This constructor leaves DicChannelsData null, so Init returns after disabling the
        /// buttons and the data has to come from Load.
        /// </summary>
        public ExportWindow()
        {
            InitializeComponent();
        }

        //初始化
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Any failure in Init reports a localized error, logs it and closes the window.
            try
            {
                Init();
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Error(this, MultiLang.MultiLangGloble.GetString("Exception_Message_UiInitFailure"));
                Log4NetHelper.Error("ExportWindow.Window_Loaded", ex);
                Close();
            }
        }

        /// <summary>
        /// Only stores the dictionary. Window_Loaded builds the controls from it later.
        /// </summary>
        public ExportWindow(Dictionary<int, List<ChannelModel>> dic)
        {
            InitializeComponent();

            DicChannelsData = dic;
        }

        //加载数据
        private void LoadData_Click(object sender, RoutedEventArgs e)
        {
            // A CustomException shows its own message as a warning. Any other exception shows a
            // generic error and is logged.
            try
            {
                Load();
            }
            catch (CustomException cex)
            {
                MessageBoxHelper.Warning(this, cex.Message);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Error(this, MultiLang.MultiLangGloble.GetString("Text_UnhandledException"));
                Log4NetHelper.Error("ExportWindow.LoadData_Click", ex);
            }
        }

        //保存
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Save();
            }
            catch (CustomException cex)
            {
                MessageBoxHelper.Warning(this, cex.Message);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Error(this, MultiLang.MultiLangGloble.GetString("Text_UnhandledException"));
                Log4NetHelper.Error("ExportWindow.Save_Click", ex);
            }
        }

        //y轴最小值改变
        private void YlineGridMin_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                // SelectedIndex is -1 while nothing is selected, and IsInitialized is false while
                // XAML is still loading, so changes in either state are ignored.
                if (this.YlineGridMin.SelectedIndex < 0) return;
                if (!this.IsInitialized) return;
                var entity = this.YlineGridMin.SelectedItem as EnumModel;
                if (entity == null) return;
                var value = entity.Value;

                // A minimum above the current maximum throws a CustomException, which the catch
                // below shows as an error, and the axis keeps its old minimum.
                if (value > this.FlexChart.AxisY.Max)
                {
                    var msg = MultiLang.MultiLangGloble.GetString("Text_MinValueInvalid");
                    throw new CustomException(msg);
                }
                else
                {
                    // BeginUpdate and EndUpdate group the change so the chart redraws once.
                    FlexChart.BeginUpdate();
                    FlexChart.AxisY.Min = value;
                    FlexChart.EndUpdate();
                }
            }
            catch (CustomException cex)
            {
                MessageBoxHelper.Error(this, cex.Message);
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("MainWindow", ex);
            }
        }

        //y轴最大值改变
        private void YlineGridMax_OnSelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                if (this.YlineGridMax.SelectedIndex < 0) return;
                if (!this.IsInitialized) return;
                var entity = this.YlineGridMax.SelectedItem as EnumModel;
                if (entity == null) return;
                var value = entity.Value;

                // A maximum below the current minimum is rejected the same way, and the axis keeps
                // its old maximum.
                if (value < this.FlexChart.AxisY.Min)
                {
                    var msg = MultiLang.MultiLangGloble.GetString("Text_MaxValueInvalid");
                    throw new CustomException(msg);
                }
                else
                {
                    FlexChart.BeginUpdate();
                    FlexChart.AxisY.Max = value;
                    FlexChart.EndUpdate();
                }
            }
            catch (CustomException cex)
            {
                MessageBoxHelper.Error(this, cex.Message);
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("ExportWindow.YlineGridMax_OnSelectionChanged", ex);
            }
        }

        /// <summary>
        /// 打印
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Print_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                Print();
            }
            catch (CustomException cex)
            {
                MessageBoxHelper.Warning(this, cex.Message);
            }
            catch (Exception ex)
            {
                MessageBoxHelper.Error(this, MultiLang.MultiLangGloble.GetString("Text_UnhandledException"));
                Log4NetHelper.Error("ExportWindow.Print_Click", ex);
            }
        }

        /// <summary>
        /// Items are EnumModel entries. The selected value comes from Value, and the displayed text
        /// comes from ResourceValue.
        /// </summary>
        private void BindComboBox(ComboBox combo, List<EnumModel> source)
        {
            combo.ItemsSource = source;
            combo.SelectedValuePath = "Value";
            combo.DisplayMemberPath = "ResourceValue";
        }

        //初始化
        private void Init()
        {
            // The buttons are disabled first, so an empty or null dictionary leaves them all off
            // after the early return below.
            SaveButton.IsEnabled = false;
            PrintButton.IsEnabled = false;
            ResetButton.IsEnabled = false;
            ReduceButton.IsEnabled = false;
            UpZoom.IsEnabled = false;
            DownZoom.IsEnabled = false;
            AmplifyButton.IsEnabled = false;

            if (DicChannelsData == null || !DicChannelsData.Any()) return;

            // New collections are made on every call, so loading a file drops the previous groups,
            // checkbox references and colours.
            DicFlexChart = new Dictionary<int, ObservableCollection<ChannelModel>>();

            GroupList = new Dictionary<int, List<int>>();
            CheckBoxList = new List<CheckBox>();
            ChannelsColor = new List<Color>();
            var colors = UtilHelper.GetColorList(128);
            ChannelsColor.AddRange(colors);

            // For keys {2, 5} this adds empty collections for ids 2, 3, 4 and 5.
            int minChannelId = DicChannelsData.Keys.Min();
            int maxChannelId = DicChannelsData.Keys.Max();
            for (int i = minChannelId; i <= maxChannelId; i++)
            {
                DicFlexChart.Add(i, new ObservableCollection<ChannelModel>());
            }

            //Y轴最小值
            var yLinesMin = EnumHelper.GetEnums(typeof(YlineGridTypes));
            // The minimum list gets every YlineGridTypes entry.
            this.BindComboBox(this.YlineGridMin, yLinesMin);

            //Y轴最大值
            var yLinesMax = EnumHelper.GetEnums(typeof(YlineGridTypes));
            // The maximum list drops the first entry that the minimum list keeps.
            yLinesMax.RemoveAt(0);
            this.BindComboBox(this.YlineGridMax, yLinesMax);

            // The grid covers ids 1 up to the largest key. Boxes for ids that have no data have no
            // series and change nothing on the chart.
            InitCheckBox(DicChannelsData.Keys.Max());
            ShownPointCount = CurvePointCount;
            InitCharts(ShownPointCount);

            // The buttons are enabled only after the grid and the chart are both built.
            SaveButton.IsEnabled = true;
            PrintButton.IsEnabled = true;
            ResetButton.IsEnabled = true;
            ReduceButton.IsEnabled = true;
            AmplifyButton.IsEnabled = true;
            UpZoom.IsEnabled = true;
            DownZoom.IsEnabled = true;
        }

        //初始化多语言
        private void InitLang()
        {
            // Turns the stored language value into its LangTypes description and passes that
            // description to ChangeLanguage.
            var lang = UserConfigHelper<UserConfig>.Instance.Lang;
            var languageValue = lang.Lang;
            var currentLanguage = EnumHelper.GetEnumDescriptionByValue(languageValue, typeof(LangTypes));
            MultiLang.MultiLangGloble.ChangeLanguage(currentLanguage);
        }

        //初始化图形
        private void InitCharts(int pointCount)
        {
            #region X轴

            // InitCharts rebuilds the axes and series each time it is called, and replaces any
            // zoom or axis values chosen before.
            this.FlexChartDataList = new ObservableCollection<DeviceDataViewModel>();

            var curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;

            int maxChannelId = this.DicChannelsData.Keys.Max();

            // The X axis ends 10 past the largest Number of any channel. For example, a largest
            // Number of 250 gives 260.
            var maxNumber = this.DicChannelsData.Values.Max(x => x.Max(y => y.Number)) + 10;

            // Y bounds span every value of every channel, rounded outward to whole numbers. For
            // example, 3.4 and 47.2 become 3 and 48.
            double minValue = (double)this.DicChannelsData.Values.Min(x => x.Min(y => y.Value));
            double maxValue = (double)this.DicChannelsData.Values.Max(x => x.Max(y => y.Value));

            minValue = Math.Floor(minValue);
            maxValue = Math.Ceiling(maxValue);

            int interval = curveConfig.XlineGrid;
            // A configured X grid step of zero or less falls back to 10.
            if (interval <= 0) interval = 10;
            // The Y grid step is a tenth of the span, truncated. For example, 3 to 48 gives 4.5,
            // which becomes 4, and any span under 10 gives 0.
            int majorUnitY = (int)((maxValue - minValue) / 10);

            // WPF dash lengths are multiples of the stroke thickness: 30 on, 30 off, 15 on, 15
            // off.
            var dash = new List<double>();
            dash.Add(30);
            dash.Add(30);
            dash.Add(15);
            dash.Add(15);

            // Outside tracking mode the whole record list is bound, and pointCount has no effect.
            List<DeviceDataViewModel> items = this.AllDataList;

            // In tracking mode only the first pointCount records are shown, and the X axis ends
            // at that count instead of at the data maximum.
            if (curveConfig.CurveTrack == 1)
            {
                items = this.AllDataList.Take(pointCount).ToList();
                maxNumber = pointCount;
            }

            DataList = new ObservableCollection<DeviceDataViewModel>(items);

            // A new Axis object replaces the old one, which discards any zoom range and any
            // minimum or maximum chosen in the lists.
            this.FlexChart.AxisX = new Axis()
            {
                Min = 0,
                Max = maxNumber,
                MajorUnit = interval,
                MajorGrid = true,
                MajorGridStyle = new ChartStyle()
                {
                    Stroke = new SolidColorBrush(Colors.White),
                    StrokeThickness = 0.25,
                    StrokeDashArray = new DoubleCollection(dash)
                }
            };

            this.FlexChart.AxisY = new Axis()
            {
                Min = minValue,
                Max = maxValue,
                MajorUnit = majorUnitY,
                MajorGrid = true,
                MajorGridStyle = new ChartStyle()
                {
                    Stroke = new SolidColorBrush(Colors.White),
                    StrokeThickness = 0.25,
                    StrokeDashArray = new DoubleCollection(dash)
                }
            };

            // A CurveType of 1 draws lines, and any other value draws dots only.
            var ct = ChartType.Scatter;
            if (curveConfig.CurveType == 1) ct = ChartType.Line;

            var sv = SeriesVisibility.Visible;

            // The TimeLineTypes name is used as the X binding property, except Number, which binds
            // to SNum.
            var timeLineType = (TimeLineTypes)curveConfig.TimeLine;
            string bindingX = timeLineType.ToString();
            if (timeLineType == TimeLineTypes.Number) bindingX = "SNum";

            FlexChart.BindingX = bindingX;
            // Clearing the series first keeps repeated calls from adding duplicate series.
            FlexChart.Series.Clear();
            DataList = new ObservableCollection<DeviceDataViewModel>(items);
            FlexChart.ItemsSource = DataList;
            // The keys are listed in dictionary order. The position of a channel in this list is
            // the index of its series, which CheckGroup and CheckOne depend on.
            var channels = new List<int>(DicChannelsData.Keys);

            int minChannelId = this.DicChannelsData.Keys.Min();

            // Positions i - minChannelId index the key list. For keys {1, 2, 5}, i runs from 1 to
            // 5: positions 0 to 2 add series 001, 002 and 005, bound to Value1, Value2 and Value5.
            // Positions 3 and 4 throw and are skipped by the empty catch, so one series is added
            // per key.
            for (int i = minChannelId; i <= maxChannelId; i++)
            {
                try
                {
                    var series = new Series()
                    {
                        SeriesName = channels[i - minChannelId].ToString().PadLeft(3, '0'),
                        Binding = "Value" + channels[i - minChannelId],
                        ChartType = ct,
                        SymbolMarker = SymbolMarker.Dot,
                        Visibility = sv,
                        Style = new ChartStyle()
                        {
                            Stroke = new SolidColorBrush(this.ChannelsColor[channels[i - minChannelId]]),
                            StrokeThickness = curveConfig.CurveThickness
                        }
                    };
                    FlexChart.Series.Add(series);
                }
                catch
                {
                }
            }
            #endregion
        }

        //初始化复选框
        private void InitCheckBox(int maxChannelId)
        {
            // Old controls and rows are removed so that a repeated Init does not stack a second
            // grid.
            ChannelsGrid.Children.Clear();
            ChannelsGrid.RowDefinitions.Clear();

            // The group count is the total divided by 8, rounded up. For example, 20 gives 2 with
            // remainder 4, so 3 groups.
            int total = maxChannelId;
            MaxChannelId = total;
            int groupCount = total / 8;
            if (total % 8 > 0) groupCount += 1;

            Dictionary<int, List<int>> dicGroup = new Dictionary<int, List<int>>();
            int num = 0;
            // Group g holds ids 8(g-1)+1 to 8g, and the last group stops at the total. With 20,
            // that gives 1-8, 9-16 and 17-20.
            for (int i = 0; i < groupCount; i++)
            {
                dicGroup.Add(i + 1, new List<int>());
                for (int j = 0; j < 8; j++)
                {
                    dicGroup[i + 1].Add(i * 8 + j + 1);
                    num++;
                    if (num >= total) break;
                }
            }

            //暂存复选框与通道的对应关系，勾选通道时隐藏组显示对应系列，反之亦然
            GroupList = dicGroup;

            //复选框列的生成
            var row = dicGroup.Count;
            // The first ceil(groups/2) groups go in columns 0 and 1, and the rest go in columns 2
            // and 3. With 3 groups, G1 and G2 are on the left and G3 is on the right.
            var halfRow = row / 2 + row % 2;
            foreach (var kv in dicGroup)
            {
                var col = 0;
                if (kv.Key <= halfRow) col = 0; else col = 2;
                var r = 0;
                // Each group takes 9 rows: a header row, then 8 channel rows. G2 on the left
                // starts at row 9, and G3 on the right starts at row 0.
                if (kv.Key <= halfRow) r = (kv.Key - 1) * 9; else r = (kv.Key - halfRow - 1) * 9;
                // Only one row is added at a time. This works because the left groups come first
                // in ascending order and reach each row in turn, and the right groups reuse those
                // rows.
                if (ChannelsGrid.RowDefinitions.Count < r + 1) ChannelsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });
                // Every box starts checked, which matches the visible series. Setting IsChecked
                // here is done before the handlers are attached, so no handler runs.
                var checkBoxGroup = new CheckBox()
                {
                    IsChecked = true,
                    Foreground = new SolidColorBrush(Colors.White),
                    Tag = string.Format("G{0}", kv.Key),
                    VerticalAlignment = VerticalAlignment.Center,
                    HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                };
                CheckBoxList.Add(checkBoxGroup);
                checkBoxGroup.Checked += Chk_Checked;
                checkBoxGroup.Unchecked += Chk_Unchecked;
                ChannelsGrid.Children.Add(checkBoxGroup);
                // The group box sits in the same column as its channel boxes, on the header row.
                Grid.SetColumn(checkBoxGroup, col + 1);
                Grid.SetRow(checkBoxGroup, r);

                foreach (var cId in kv.Value)
                {
                    int rr = 0;
                    // The row is the group header plus the channel's place in the group. For
                    // channel 11 in G2 on the left, that is 9 + 2 + 1 = 12.
                    if (kv.Key <= halfRow) rr = (kv.Key - 1) * 9 + (cId - 1) % 8 + 1; else rr = (kv.Key - halfRow - 1) * 9 + (cId - 1) % 8 + 1;
                    if (ChannelsGrid.RowDefinitions.Count < rr + 1) ChannelsGrid.RowDefinitions.Add(new RowDefinition() { Height = new GridLength(25, GridUnitType.Pixel) });

                    // The label uses the same colour as the channel's series.
                    var labelChannel = new Label()
                    {
                        Content = cId.ToString().PadLeft(3, '0'),
                        Tag = cId,
                        Foreground = new SolidColorBrush(ChannelsColor[cId]),
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                    };
                    var checkBox = new CheckBox()
                    {
                        IsChecked = true,
                        Tag = cId,
                        VerticalAlignment = VerticalAlignment.Center,
                        HorizontalAlignment = System.Windows.HorizontalAlignment.Center
                    };
                    CheckBoxList.Add(checkBox);
                    checkBox.Checked += Chk_Checked;
                    checkBox.Unchecked += Chk_Unchecked;
                    ChannelsGrid.Children.Add(labelChannel);
                    Grid.SetColumn(labelChannel, col + 0);
                    Grid.SetRow(labelChannel, rr);
                    ChannelsGrid.Children.Add(checkBox);
                    Grid.SetColumn(checkBox, col + 1);
                    Grid.SetRow(checkBox, rr);
                }
            }
        }

        private void Chk_Unchecked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox chk = sender as CheckBox;
                if (chk == null || chk.Tag == null) return;
                // A tag of "G3" is read as group 3. Any other tag is parsed as a channel id.
                string cstr = chk.Tag.ToString().ToUpper();
                if (cstr.StartsWith("G"))
                {
                    // If the flag is set, this group box was unchecked by CheckOne for one
                    // channel, so the other channels in the group stay as they are.
                    if (IsOneChecked)
                    {
                        return;
                    }
                    int g = Convert.ToInt32(cstr.Substring(1));
                    CheckGroup(g, false);
                }
                else
                {
                    // The flag is set before CheckOne, because CheckOne can uncheck the group box
                    // and run this handler again before returning.
                    IsOneChecked = true;
                    int c = Convert.ToInt32(cstr);
                    CheckOne(c, false);
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("ExportWindow.Chk_Unchecked", ex);
            }
            finally
            {
                // This also runs after the early returns, so the flag never outlives one event.
                IsOneChecked = false;
            }
        }

        /// <summary>
        /// When all eight channels become checked, CheckOne checks the group box and CheckGroup
        /// runs. Setting boxes that are already checked raises no Checked event, so the chain stops
        /// there.
        /// </summary>
        private void Chk_Checked(object sender, RoutedEventArgs e)
        {
            try
            {
                CheckBox chk = sender as CheckBox;
                if (chk == null || chk.Tag == null) return;
                string cstr = chk.Tag.ToString().ToUpper();
                if (cstr.StartsWith("G"))
                {
                    if (IsOneChecked)
                    {
                        return;
                    }
                    int g = Convert.ToInt32(cstr.Substring(1));
                    CheckGroup(g, true);
                }
                else
                {
                    int c = Convert.ToInt32(cstr);
                    CheckOne(c, true);
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("ExportWindow.Chk_Checked", ex);
            }
            finally
            {
                IsOneChecked = false;
            }
        }

        private void CheckGroup(int groupId, bool isChecked)
        {
            // Group 2 covers channels 9 to 16.
            int minChannelId = (groupId - 1) * 8 + 1;
            int maxChannelId = groupId * 8;

            SeriesVisibility sv = SeriesVisibility.Visible;
            if (!isChecked) sv = SeriesVisibility.Hidden;
            var channels = new List<int>(DicChannelsData.Keys);

            // Changing a channel box here raises that box's own handler, which also calls CheckOne
            // for that channel.
            foreach (var checkBox in CheckBoxList)
            {
                string cstr = checkBox.Tag.ToString().ToUpper();
                if (cstr.StartsWith("G")) continue;
                int tagChannel = Convert.ToInt32(cstr);
                if (tagChannel >= minChannelId && tagChannel <= maxChannelId)
                {
                    checkBox.IsChecked = isChecked;
                    // Series are added in the order of the channel keys, so the series index is
                    // the channel's position among the keys. A channel without data has no series.
                    var index = channels.IndexOf(tagChannel);
                    if (index >= 0) FlexChart.Series[index].Visibility = sv;
                }
            }
        }

        private void CheckOne(int channelId, bool isChecked)
        {
            // The group number is the channel id divided by 8, rounded up. For example, 11 gives
            // group 2 and 16 also gives group 2.
            int group = channelId / 8;
            if (channelId % 8 > 0) group += 1;
            int minChannelId = (group - 1) * 8 + 1;
            int maxChannelId = group * 8;

            int total = 0;
            CheckBox chkGroup = null;
            foreach (CheckBox chk in CheckBoxList)
            {
                string cstr = chk.Tag.ToString().ToUpper();
                if (cstr.StartsWith("G"))
                {
                    if (cstr == ("G" + group.ToString()))
                    {
                        chkGroup = chk;
                    }
                    continue;
                }
                // When unchecking, no count is needed, and the loop only looks for the group box.
                if (isChecked == false)
                {
                    continue;
                }
                int tagChannel = Convert.ToInt32(cstr);
                bool chkChecked = chk.IsChecked.GetValueOrDefault();
                // The box that raised the event already holds its new state, so it is included in
                // the count.
                if (tagChannel >= minChannelId && tagChannel <= maxChannelId && chkChecked == isChecked) total++;
            }
            // A full group checks its group box, which runs CheckGroup. When unchecking, the count
            // stays 0, so the group box is unchecked whenever it is found.
            if (total == GroupList[group].Count && chkGroup != null && isChecked) chkGroup.IsChecked = isChecked;
            else if (total < GroupList[group].Count && chkGroup != null && isChecked == false) chkGroup.IsChecked = false;

            SeriesVisibility sv = SeriesVisibility.Visible;
            if (!isChecked) sv = SeriesVisibility.Hidden;

            // The series is found the same way as in CheckGroup. An id without data gives -1, and
            // no series changes.
            var seriesIndex = DicChannelsData.Keys.ToList().IndexOf(channelId);
            if (seriesIndex >= 0) FlexChart.Series[seriesIndex].Visibility = sv;
        }

        //加载
        private void Load()
        {
            // An empty folder setting uses the default folder for the dialog, and the default is
            // not written back to the setting.
            FileConfig fileConfig = UserConfigHelper<UserConfig>.Instance.File;
            string folder = fileConfig.Folder;
            if (string.IsNullOrEmpty(folder))
            {
                folder = UtilHelper.SetDefaultFolder();
            }

            System.Windows.Forms.OpenFileDialog ofd = new System.Windows.Forms.OpenFileDialog()
            {
                InitialDirectory = folder,
                Filter = string.Format("{0}|*.xls", MultiLang.MultiLangGloble.GetString("Text_ExcelFile")),
            };

            var dlgResult = ofd.ShowDialog();

            // Cancelling the dialog keeps the current data and chart.
            if (dlgResult != System.Windows.Forms.DialogResult.OK) return;

            // Errors from reading the file propagate to LoadData_Click.
            CurrentDataModel dm = UtilHelper.LoadData(ofd.FileName);

            // The file contents become the per-channel dictionary and the record list, and then
            // Init rebuilds everything from them.
            DicChannelsData = UtilHelper.GetDicChannelDataSm(dm);
            AllDataList = UtilHelper.GetDataList(dm.DataList);

            //重新初始化
            Init();
        }

        //保存
        private void Save()
        {
            // The user confirms before any dialog opens. Any answer other than Yes ends the save.
            var r = MessageBoxHelper.Confirm(this, MultiLang.MultiLangGloble.GetString("Text_QuestSave"));
            if (r != MessageBoxResult.Yes) return;
            FileConfig fileConfig = UserConfigHelper<UserConfig>.Instance.File;
            string folder = fileConfig.Folder;
            if (string.IsNullOrEmpty(folder))
            {
                folder = UtilHelper.SetDefaultFolder();
                // The default folder is stored in the file settings so that later dialogs start
                // there.
                fileConfig.Folder = folder;
            }
            if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);

            System.Windows.Forms.SaveFileDialog sfd = new System.Windows.Forms.SaveFileDialog()
            {
                FileName = DateTime.Now.ToFileTime().ToString() + ".docx",
                Filter = string.Format("{0}|*.docx", MultiLang.MultiLangGloble.GetString("Text_WordDocument")),
                InitialDirectory = folder
            };
            var dlgResult = sfd.ShowDialog();
            if (dlgResult != System.Windows.Forms.DialogResult.OK) return;

            string fileName = sfd.FileName;
            // Overwriting an existing file needs a second confirmation.
            if (File.Exists(fileName))
            {
                r = MessageBoxHelper.Confirm(this, MultiLang.MultiLangGloble.GetString("Text_FileAlreadyExists"));
                if (r != MessageBoxResult.Yes) return;
            }

            MemoryStream stream = new MemoryStream();

            try
            {
                // The chart is rendered as a 550 by 550 PNG into memory. The stream is then
                // rewound so GenerateDocx reads the image from the start.
                FlexChart.SaveImage(stream, ImageFormat.Png, 550, 550);
                stream.Position = 0;
                GenerateDocx(fileName, stream);
                stream.Close();
                stream.Dispose();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("ExportWindow.Save", ex);
                // If rendering or writing fails, the error is logged and the user is offered an
                // SVG export instead. The file's extension is parsed case-insensitively as an
                // ImageFormat name.
                Microsoft.Win32.SaveFileDialog svgFileDlg = new Microsoft.Win32.SaveFileDialog() { Filter = "SVG|*.svg" };
                if (svgFileDlg.ShowDialog() == true)
                {
                    using (Stream strSvg = svgFileDlg.OpenFile())
                    {
                        var ext = Path.GetExtension(svgFileDlg.SafeFileName).TrimStart('.');
                        ImageFormat svg = (ImageFormat)Enum.Parse(typeof(ImageFormat), ext, true);
                        FlexChart.SaveImage(strSvg, svg, 0, 0);
                    }
                }
            }
        }

        //Word文档生成
        private XWPFDocument GenerateDocx(string filename, Stream s)
        {
            // The document holds a bold 16-point centred title, then three left-aligned
            // paragraphs. Each of those pairs two localized labels separated by six tabs, and a
            // centred picture paragraph ends the document.
            XWPFDocument doc = new XWPFDocument();
            XWPFParagraph p = doc.CreateParagraph();
            p.Alignment = ParagraphAlignment.CENTER;
            XWPFRun r = p.CreateRun();
            r.FontSize = 16;
            r.IsBold = true;
            r.SetText(MultiLang.MultiLangGloble.GetString("TestingReport_Params_Title"));

            p = doc.CreateParagraph();
            p.Alignment = ParagraphAlignment.LEFT;
            r = p.CreateRun();
            r.SetText(string.Format("{0}\t\t\t\t\t\t{1}", MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrProductType"), MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrManufacturer")));

            p = doc.CreateParagraph();
            p.Alignment = ParagraphAlignment.LEFT;
            r = p.CreateRun();
            r.SetText(string.Format("{0}\t\t\t\t\t\t{1}", MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrProductNumber"), MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrHumidity")));

            p = doc.CreateParagraph();
            p.Alignment = ParagraphAlignment.LEFT;
            r = p.CreateRun();
            r.SetText(string.Format("{0}\t\t\t\t\t\t{1}", MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrTester"), MultiLang.MultiLangGloble.GetString("TestingReport_Params_StrTestDate")));

            p = doc.CreateParagraph();
            p.Alignment = ParagraphAlignment.CENTER;

            r = p.CreateRun();
            // NPOI takes the size in EMUs, at 914,400 per inch, so 5,200,000 is about 5.7 inches
            // square.
            r.AddPicture(s, (int)NPOI.SS.UserModel.PictureType.PNG, "1.png", 5200000, 5200000);

            // An empty filename skips writing, and the document is still built and returned.
            // FileMode.Create overwrites any existing file.
            if (!string.IsNullOrEmpty(filename))
            {
                using (FileStream f = new FileStream(filename, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                    doc.Write(f);
            }

            return doc;
        }

        /// <summary>
        /// 打印
        /// </summary>
        private void Print()
        {
            // Cancelling the print dialog prints nothing.
            System.Windows.Forms.PrintDialog pd = new System.Windows.Forms.PrintDialog();
            var result = pd.ShowDialog();
            if (result != System.Windows.Forms.DialogResult.OK) return;

            var pdirectory = Path.Combine(UtilHelper.GetCurrentDirectory(), "temp");
            if (!Directory.Exists(pdirectory)) Directory.CreateDirectory(pdirectory);
            // The chart is rendered 700 by 700 into a timestamped file in a temp folder under the
            // current directory. The using block closes the file before PrintHelper opens it.
            var pFileName = Path.Combine(pdirectory, DateTime.Now.ToFileTime().ToString() + ".jpg");
            using (FileStream pstream = new FileStream(pFileName, FileMode.Create, FileAccess.Write, FileShare.ReadWrite))
                FlexChart.SaveImage(pstream, ImageFormat.Png, 700, 700);

            PrintHelper ph = new PrintHelper() { CurveImage = pFileName, Printer = pd.PrinterSettings.PrinterName };
            // After printing, the handler deletes the temporary image.
            ph.OnPrintComplete += Ph_OnPrintComplete;
            ph.Print();
        }

        private void Ph_OnPrintComplete(PrintCompleteEventArgs e)
        {
            try
            {
                // If deletion fails, the error is ignored and the file stays in temp.
                File.Delete(e.FileName);
            }
            catch (Exception ex)
            {
            }
        }

        private void FlexChart_OnSelectionChanged(object sender, EventArgs e)
        {
            try
            {
                CurveConfig curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;

                // The selected series is drawn 2 thicker than the configured thickness, and every
                // other series is set back to that thickness. With no selection, curSeries is
                // null, the comparison throws, and the empty catch leaves the thicknesses as they
                // are.
                Series curSeries = FlexChart.SelectedSeries;
                foreach (Series series in FlexChart.Series)
                {
                    if (series.GetHashCode() == curSeries.GetHashCode()) series.Style.StrokeThickness = curveConfig.CurveThickness + 2;
                    else series.Style.StrokeThickness = curveConfig.CurveThickness;
                }
            }
            catch (Exception ex)
            {
            }
        }

        private void FlexChart_OnMouseWheel(object sender, System.Windows.Input.MouseWheelEventArgs e)
        {
            try
            {
                // Each wheel notch moves the window by up to 5 records.
                int count = 5;
                int number = 0;

                if (e.Delta > 0)
                {
                    var dataItem = DataList.FirstOrDefault();
                    // With an empty window, number becomes -1 here and is then clamped to 0.
                    if (dataItem == null) number = DataList.Count - 1;
                    else number = dataItem.Number - 1;

                    // The value is clamped to 0, so a window already at Number 1 finds nothing to
                    // prepend.
                    if (number < 0) number = 0;

                    // For a first visible Number of 21, number is 20 and index is 15, so records
                    // 16 to 20 are prepended. For a first visible Number of 3, the range holds 1
                    // to 5, and the filter keeps 1 and 2.
                    int index = number - count;
                    if (index < 0) index = 0;

                    // Scrolling up shows earlier data. Up to 5 records before the first visible
                    // Number, up to and including Number first-1, are prepended. The call assumes
                    // AllDataList index i holds Number i+1.
                    var items = AllDataList.GetRange(index, count);
                    items = items.Where(x => x.Number <= number).ToList();
                    if (!items.Any()) return;

                    items.AddRange(DataList.ToList());

                    // Only the first CurvePointCount records are kept, so records are dropped from
                    // the end. For example, 100 visible plus 5 prepended drops the last 5.
                    if (items.Count > CurvePointCount) items = items.GetRange(0, CurvePointCount);

                    DataList = new ObservableCollection<DeviceDataViewModel>(items);
                    FlexChart.ItemsSource = DataList;

                }
                else if (e.Delta < 0)
                {
                    // An empty window starts reading from the first record.
                    var dataItem = DataList.LastOrDefault();
                    if (dataItem == null) number = 1;
                    else number = dataItem.Number + 1;

                    // Scrolling down appends up to 5 records after the last visible Number and
                    // drops as many from the front, so the window size stays the same.
                    var items = AllDataList.Skip(number - 1).Take(count).ToList();
                    var vms = DataList.ToList();
                    vms.AddRange(items);
                    vms.RemoveRange(0, items.Count);

                    DataList = new ObservableCollection<DeviceDataViewModel>(vms);
                    FlexChart.ItemsSource = DataList;
                }

            }
            catch (Exception ex)
            {
            }
        }

        private void SetupChart()
        {
            FlexChart.BeginUpdate();
            FlexChart.EndUpdate();
        }

        private void FlexChart_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The zoom frame overlay is shown as soon as the button is pressed.
            reversibleFrameContainer.Visibility = Visibility.Visible;
            // start zooming
            zooming = true;
            ptStart = e.GetPosition(FlexChart);
            // The frame canvas spans both grid columns, while positions are read relative to the
            // chart in the second column. Adding the 120-pixel width of the channel list column
            // turns a chart X into a canvas X. The same offset is applied in MouseMove and
            // MouseLeftButtonUp, so the start and end points stay in one coordinate space, and
            // PerformZoom takes it off again.
            ptStart.X += 120;
            // Capturing the mouse keeps move and up events coming to the chart even when the
            // pointer leaves it during the drag.
            FlexChart.CaptureMouse();
        }

        private void FlexChart_MouseMove(object sender, MouseEventArgs e)
        {
            // drag out zoom rectangle
            if (zooming)
            {
                Point ptLast = e.GetPosition(FlexChart);
                ptLast.X += 120;
                DrawReversibleRectangle(ptStart, ptLast);
            }
        }

        private void FlexChart_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            zooming = false;
            // The frame is hidden and emptied before the zoom is applied.
            reversibleFrameContainer.Visibility = Visibility.Collapsed;
            reversibleFrame.Rect = new Rect();

            var ptEnd = e.GetPosition(FlexChart);
            ptEnd.X += 120;
            PerformZoom(ptStart, ptEnd);
            // The start point is reset to the chart origin in canvas coordinates, which is (120,
            // 0).
            ptStart = new Point();
            ptStart.X += 120;
            FlexChart.ReleaseMouseCapture();
        }

        void PerformZoom(Point ptStart, Point ptLast)
        {
            // A click without a drag spans no area and leaves the axes as they are.
            if (ptStart.X == ptLast.X || ptStart.Y == ptLast.Y) return;
            // The points are in canvas coordinates; taking off the 120-pixel channel list column
            // gives chart coordinates again.
            var pt1 = FlexChart.PointToData(new Point(ptStart.X - 120, ptStart.Y));
            // PointToData turns pixels into data values. Min and Max are used for each axis so the
            // drag can go in any direction.
            var pt2 = FlexChart.PointToData(new Point(ptLast.X - 120, ptLast.Y));

            FlexChart.BeginUpdate();
            FlexChart.AxisX.Min = Math.Min(pt1.X, pt2.X);
            FlexChart.AxisY.Min = Math.Min(pt1.Y, pt2.Y);
            FlexChart.AxisX.Max = Math.Max(pt1.X, pt2.X);
            FlexChart.AxisY.Max = Math.Max(pt1.Y, pt2.Y);
            FlexChart.AxisX.MajorGrid = true;
            // After a zoom, the X grid has a line at every whole unit.
            FlexChart.AxisX.MajorUnit = 1;
            FlexChart.EndUpdate();
        }

        void DrawReversibleRectangle(Point p1, Point p2)
        {
            // draw reversible frame (in canvas coordinates)
            var r = new System.Windows.Rect(
                Math.Min(p1.X, p2.X),
                Math.Min(p1.Y, p2.Y),
                Math.Abs(p2.X - p1.X),
                Math.Abs(p2.Y - p1.Y));
            reversibleFrame.Rect = r;
        }
        private void FlexChart_Loaded(object sender, RoutedEventArgs e)
        {
        }

        private void Reset_Click(object sender, RoutedEventArgs e)
        {
            ShownPointCount = CurvePointCount;
            // The window size returns to the default, and the axes are rebuilt.
            InitCharts(ShownPointCount);

            FlexChart.BeginUpdate();
            FlexChart.AxisX.MajorGrid = true;
            FlexChart.AxisX.MajorUnit = 1;
            // NaN is the unset value and replaces the fixed 0 to maxNumber X range set by
            // InitCharts.
            FlexChart.AxisX.Min = double.NaN;
            FlexChart.AxisX.Max = double.NaN;
            FlexChart.EndUpdate();
        }

        private void Amp_Click(object sender, RoutedEventArgs e)
        {

        }

        private void Reduce_Click(object sender, RoutedEventArgs e)
        {
            // The count doubles with no upper limit: 100, 200, 400. In tracking mode the X axis
            // ends at this count even when there are fewer records.
            ShownPointCount = ShownPointCount * 2;
            InitCharts(ShownPointCount);
        }

        private void Image_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

        }

        private void Amplify_Click(object sender, RoutedEventArgs e)
        {
            // The point count halves with integer division: 100, 50, 25, 12, 6, 3, 1, and stays
            // at 1.
            if (ShownPointCount > 1) ShownPointCount = ShownPointCount / 2;
            // pointCount only matters in tracking mode, so outside it the chart is simply rebuilt
            // unchanged.
            InitCharts(ShownPointCount);
        }

        private void UpZoom_Click(object sender, RoutedEventArgs e)
        {
            // The step is 10% of the raw data span, taken before any rounding. For example, values
            // from 3.4 to 47.2 give 4.38, and each click raises the Y maximum by that amount,
            // which makes the curves look smaller.
            double minValue = (double)this.DicChannelsData.Values.Min(x => x.Min(y => y.Value));
            double maxValue = (double)this.DicChannelsData.Values.Max(x => x.Max(y => y.Value));

            var dy = (maxValue - minValue) * 0.1;   //y轴百分之十

            FlexChart.BeginUpdate();
            FlexChart.AxisY.Max = FlexChart.AxisY.Max + dy;
            FlexChart.EndUpdate();
        }

        private void DownZoom_Click(object sender, RoutedEventArgs e)
        {
            double minValue = (double)this.DicChannelsData.Values.Min(x => x.Min(y => y.Value));
            double maxValue = (double)this.DicChannelsData.Values.Max(x => x.Max(y => y.Value));

            var dy = (maxValue - minValue) * 0.1;   //y轴百分之十

            FlexChart.BeginUpdate();
            // Each click lowers the Y minimum by the same 10% step, so repeated clicks keep
            // widening the range.
            FlexChart.AxisY.Min = FlexChart.AxisY.Min - dy;
            FlexChart.EndUpdate();
        }
    }
}
