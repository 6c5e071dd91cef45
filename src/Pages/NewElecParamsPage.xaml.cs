/*
 * Plots five electrical quantities as five chart series: voltage, current, power, frequency and
 * power factor. Each series is fed by its own observable point list in DicFlexChart under keys 0
 * to 4 and drawn in the colour at the same index of ColorList. Each assignment of ElecParams adds
 * one point to every list whose value is not InstructionSet.Invalid_Decimal, numbered from that
 * list's count. Reset empties both the chart and the lists, the next assignment rebuilds the
 * series, and LanguageChanged renames the series in place.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using IXVEVAN.Comm;
using IXVEVAN.Configs;
using IXVEVAN.Enums;
using IXVEVAN.Helpers;
using IXVEVAN.Models;
using IXVEVAN.Models.CommModels;
using IXVEVAN.MultiLang;
using System.Windows.Media;
using C1.Chart;
using C1.WPF.Chart;
using Axis = C1.WPF.Chart.Axis;
using ChartType = C1.Chart.ChartType;
using Series = C1.WPF.Chart.Series;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// ElecParamsPage.xaml 的交互逻辑
    /// </summary>
    public partial class NewElecParamsPage : Page
    {
        /// <summary>
        /// Every assignment, even of the same object, calls SetCurve and adds points, so assigning
        /// the property records one sample. The starting value set in the field does not go through
        /// the setter and adds nothing.
        /// </summary>
        public ElecParamsModel ElecParams { get { return _elecParams; }
            set
            {
                _elecParams = value;
                this.SetCurve();
            }
        }

        public List<Color> ColorList { get; set; }


        /// <summary>
        /// Keys 0 to 4 stand for voltage, current, power, frequency and power factor, in the same
        /// order as the series and the colours.
        /// </summary>
        public Dictionary<int, ObservableCollection<ValueModel>> DicFlexChart { get; set; }

        private ElecParamsModel _elecParams = new ElecParamsModel();

        /// <summary>
        /// Ctor.构造器
        /// </summary>
        public NewElecParamsPage()
        {
            InitializeComponent();
            try
            {
                // Init needs the FlexChart created by InitializeComponent, so it must come after
                // it. A failure is only logged, which can leave DicFlexChart or the series unset.
                this.Init();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("ElecParamsPage.ElecParamsPage", ex);
            }
        }

        /// <summary>
        /// 页面初始化
        /// </summary>
        private void Init()
        {
            // Exactly five keys are created, and InitCharts and SetCurve index 0 to 4 directly, so
            // the lists, the colours and the series must stay in step.
            this.DicFlexChart = new Dictionary<int, ObservableCollection<ValueModel>>();
            this.DicFlexChart.Add(0, new ObservableCollection<ValueModel>());
            this.DicFlexChart.Add(1, new ObservableCollection<ValueModel>());
            this.DicFlexChart.Add(2, new ObservableCollection<ValueModel>());
            this.DicFlexChart.Add(3, new ObservableCollection<ValueModel>());
            this.DicFlexChart.Add(4, new ObservableCollection<ValueModel>());

            this.InitCurvesColor();

            // 图表初始化
            InitCharts();
        }

        /// <summary>
        /// 初始化曲线颜色池
        /// </summary>
        private void InitCurvesColor()
        {
            // The order matters: the colour at index i draws the series at index i.
            this.ColorList = new List<Color>();
            this.ColorList.Add(Colors.Aqua);
            this.ColorList.Add(Colors.Brown);
            this.ColorList.Add(Colors.RoyalBlue);
            this.ColorList.Add(Colors.Blue);
            this.ColorList.Add(Colors.Lime);
        }

        /// <summary>
        /// 初始化图表
        /// </summary>
        private void InitCharts()
        {
            // The series are cleared first, so calling this again rebuilds the five series instead
            // of adding five more.
            this.FlexChart.Series.Clear();
            // 实时数据显示区域
            var curveConfig = UserConfigHelper<UserConfig>.Instance.Curve;

            // The curve type is read from the configuration each time this runs, so a change only
            // shows after Reset and the next SetCurve rebuild the series.
            ChartType ctype = ChartType.Scatter;
            // A CurveType of 1 (straight lines) joins the points with lines. Any other value keeps
            // the scatter type.
            if (curveConfig.CurveType == 1) ctype = ChartType.Line;

            // x轴
            this.FlexChart.AxisX = new Axis { Min = 0, Max = 100 };
            // y轴
            this.FlexChart.AxisY = new Axis { Min = 0, Max = 100 };
            // The order in which the series are added fixes the indexes 0 to 4 that
            // LanguageChanged relies on.
            this.FlexChart.Series.Add(new Series
            {
                SeriesName = MultiLangGloble.GetString("ElecParams_Voltage"),
                ChartType = ctype,
                SymbolMarker = SymbolMarker.Dot,
                ItemsSource = this.DicFlexChart[0],
                Style = new ChartStyle() { StrokeThickness = 1, Stroke = new SolidColorBrush(this.ColorList[0]), }
            });

            this.FlexChart.Series.Add(new Series
            {
                SeriesName = MultiLangGloble.GetString("ElecParams_Current"),
                ChartType = ctype,
                SymbolMarker = SymbolMarker.Dot,
                ItemsSource = this.DicFlexChart[1],
                Style = new ChartStyle() { StrokeThickness = 1, Stroke = new SolidColorBrush(this.ColorList[1]), }
            });

            this.FlexChart.Series.Add(new Series
            {
                SeriesName = MultiLangGloble.GetString("ElecParams_Power"),
                ChartType = ctype,
                SymbolMarker = SymbolMarker.Dot,
                ItemsSource = this.DicFlexChart[2],
                Style = new ChartStyle() { StrokeThickness = 1, Stroke = new SolidColorBrush(this.ColorList[2]), }
            });

            this.FlexChart.Series.Add(new Series
            {
                SeriesName = MultiLangGloble.GetString("ElecParams_Frequency"),
                ChartType = ctype,
                SymbolMarker = SymbolMarker.Dot,
                ItemsSource = this.DicFlexChart[3],
                Style = new ChartStyle() { StrokeThickness = 1, Stroke = new SolidColorBrush(this.ColorList[3]), }
            });

            this.FlexChart.Series.Add(new Series
            {
                SeriesName = MultiLangGloble.GetString("ElecParams_PowerFactor"),
                ChartType = ctype,
                SymbolMarker = SymbolMarker.Dot,
                ItemsSource = this.DicFlexChart[4],
                Style = new ChartStyle() { StrokeThickness = 1, Stroke = new SolidColorBrush(this.ColorList[4]), }
            });
        }
        private void SetCurve()
        {
            // Rebuilds the series after Reset has cleared them and their points.
            if (this.FlexChart.Series.Count < 5 ) this.InitCharts();
            
            // A value equal to the invalid sentinel adds no point, so the five lists can end up
            // with different lengths.
            if (this.ElecParams.Volt != InstructionSet.Invalid_Decimal)
            {
                // Number is the list's count plus one; with three points already stored, the new
                // point gets 4. After Reset, numbering starts again at 1.
                this.DicFlexChart[0].Add(new ValueModel
                {
                    Number = this.DicFlexChart[0].Count + 1,
                    Value = (double)this.ElecParams.Volt
                });
            }
            if (this.ElecParams.Current != InstructionSet.Invalid_Decimal)
            {
                this.DicFlexChart[1].Add(new ValueModel
                {
                    Number = this.DicFlexChart[1].Count + 1,
                    Value = (double)this.ElecParams.Current
                });
            }
            if (this.ElecParams.Power != InstructionSet.Invalid_Decimal)
            {
                this.DicFlexChart[2].Add(new ValueModel
                {
                    Number = this.DicFlexChart[2].Count + 1,
                    Value = (double)this.ElecParams.Power
                });
            }
            if (this.ElecParams.Frequency != InstructionSet.Invalid_Decimal)
            {
                this.DicFlexChart[3].Add(new ValueModel
                {
                    Number = this.DicFlexChart[3].Count + 1,
                    Value = (double)this.ElecParams.Frequency
                });
            }
            if (this.ElecParams.PowerFactor != InstructionSet.Invalid_Decimal)
            {
                this.DicFlexChart[4].Add(new ValueModel
                {
                    Number = this.DicFlexChart[4].Count + 1,
                    Value = (double)this.ElecParams.PowerFactor
                });
            }
        }

        /// <summary>
        /// 重置
        /// </summary>
        public void Reset()
        {
            // The series and the points in DicFlexChart are removed, so numbering starts again at
            // 1. Calling LanguageChanged before the next SetCurve would index an empty series list.
            this.FlexChart.Series.Clear();
            // The lists are cleared rather than replaced, so the same collections are bound again
            // when InitCharts runs next.
            foreach (var points in this.DicFlexChart.Values)
            {
                points.Clear();
            }
        }

        /// <summary>
        /// 更改语言
        /// </summary>
        public void LanguageChanged()
        {
            // Relies on the series order from InitCharts: index 0 is voltage, up to index 4 for
            // power factor.
            var series = this.FlexChart.Series[0];
            series.SeriesName = MultiLangGloble.GetString("ElecParams_Voltage");
            series = this.FlexChart.Series[1];
            series.SeriesName = MultiLangGloble.GetString("ElecParams_Current");
            series = this.FlexChart.Series[2];
            series.SeriesName = MultiLangGloble.GetString("ElecParams_Power");
            series = this.FlexChart.Series[3];
            series.SeriesName = MultiLangGloble.GetString("ElecParams_Frequency");
            series = this.FlexChart.Series[4];
            series.SeriesName = MultiLangGloble.GetString("ElecParams_PowerFactor");
        }

    }
}
