/*
 * Connects to the measuring device, polls it on a timer and routes its replies into the channel,
 * curve, data and electrical-parameter pages. Combo boxes write settings into the shared
 * UserConfig and save it at once. Connect subscribes to a device instance only once, and each
 * device event is posted back to the UI thread. A connect-test reply stores the model and channel
 * count, rebuilds the channel page and then asks for the unit. Each timer tick requests current
 * data and electrical parameters. Data replies are numbered, timestamped, accumulated for saving
 * and reports, and shown; history files are loaded back into the same pages.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using IXVEVAN.Comm;
using IXVEVAN.Configs;
using IXVEVAN.Enums;
using IXVEVAN.Events;
using IXVEVAN.Exceptions;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.MultiLang;
using IXVEVAN.Pages;

namespace IXVEVAN
{
    /// <summary>
    /// MainWindow.xaml 的交互逻辑
    /// </summary>
    public partial class MainWindow : Window
    {
        #region 页面

        /// <summary>
        /// 通道页
        /// </summary>
        private readonly NewChannelsPage _channelsPage;
        /// <summary>
        /// 曲线页
        /// </summary>
        private readonly NewCurvePage _curvePage;
        /// <summary>
        /// 数据页
        /// </summary>
        private readonly NewDataPage _dataPage;
        /// <summary>
        /// 电参数页
        /// </summary>
        private readonly NewElecParamsPage _elecParamsPage;

        #endregion

        #region 变量

        /// <summary>
        /// 已订阅事件的设备
        /// </summary>
        private IComm _device;
        /// <summary>
        /// 测量定时器
        /// </summary>
        private readonly DispatcherTimer _measureTimer = new DispatcherTimer();
        /// <summary>
        /// 本次测量的数据（保存、报告用）
        /// </summary>
        private readonly CurrentDataModel _measuredData = new CurrentDataModel();
        /// <summary>
        /// 测点编号
        /// </summary>
        private int _sampleNumber;
        /// <summary>
        /// 正在显示历史数据
        /// </summary>
        private bool _isHistory;
        /// <summary>
        /// 正在设置文本和下拉框，不应用选择
        /// </summary>
        private bool _isSettingTexts;

        private static UserConfig Config
        {
            // Every read goes through the shared singleton, so a value changed here is the one
            // that UserConfigHelper.Save persists.
            get { return UserConfigHelper<UserConfig>.Instance; }
        }

        #endregion

        public MainWindow()
        {
            InitializeComponent();
            // One list of 128 colours is passed to both the curve page and the channel page, so
            // both work from the same palette.
            var colors = UtilHelper.GetColorList(128);
            _curvePage = new NewCurvePage(colors);
            _channelsPage = new NewChannelsPage() { ChannelsColor = colors };
            _dataPage = new NewDataPage();
            _elecParamsPage = new NewElecParamsPage();
            // A selection change in the channel list toggles both the curve and the table column
            // of each changed channel.
            _channelsPage.ChannelSelectedChanged += (s, e) =>
            {
                _curvePage.SetCurveVisible(e.ChangedList);
                _dataPage.SetColumnsVisible(e.ChangedList);
            };
            _channelsPage.ChannelCurveColorChanged += (s, e) => _curvePage.SetCurveColor(e.ChannelId, e.Color);
            ChannelsFrame.Content = _channelsPage;
            CurveFrame.Content = _curvePage;
            DataFrame.Content = _dataPage;
            ElecParamsFrame.Content = _elecParamsPage;

            // The timer starts with the saved interval in milliseconds; for example, 1000
            // corresponds to IntervalTypes.S1.
            _measureTimer.Interval = TimeSpan.FromMilliseconds(Config.Measure.Interval);
            _measureTimer.Tick += MeasureTimer_Tick;
            // This runs last because it binds the combo boxes, and their SelectionChanged handlers
            // use the pages and the timer created above.
            ChangeLanguage(Config.Lang.Lang);
        }

        #region 界面文本

        /// <summary>
        /// 切换语言，重新设置界面文本
        /// </summary>
        private void ChangeLanguage(int lang)
        {
            MultiLangGloble.ChangeLanguage(EnumHelper.GetEnumDescriptionByValue(lang, typeof(LangTypes)));
            // While this flag is set, Apply and Coms_SelectionChanged ignore the selection changes
            // that the bindings below raise, so rebinding neither saves config nor re-enters
            // ChangeLanguage. The finally block clears the flag even if a binding throws.
            _isSettingTexts = true;
            try
            {
                // The window's Tag holds the resource key of its title.
                Title = MultiLangGloble.GetString((string)Tag);
                SetTexts(this);
                BindComboBox(CommTypeCombo, typeof(CommTypes), Config.Comm.CommType);
                BindComboBox(BaudRateCombo, typeof(BaudRateTypes), Config.Comm.BaudRate);
                BindComboBox(IntervalCombo, typeof(IntervalTypes), Config.Measure.Interval);
                BindComboBox(UnitCombo, typeof(UnitTypes), Config.Device.Unit);
                BindComboBox(CurveTypeCombo, typeof(CurveTypes), Config.Curve.CurveType);
                BindComboBox(CurveThicknessCombo, typeof(CurveThicknessTypes), Config.Curve.CurveThickness);
                BindComboBox(TimeLineCombo, typeof(TimeLineTypes), Config.Curve.TimeLine);
                BindComboBox(XlineGridCombo, typeof(XlineGridTypes), Config.Curve.XlineGrid);
                BindComboBox(YlineGridMinCombo, typeof(YlineGridTypes), Config.Curve.YlineGridMin);
                BindComboBox(YlineGridMaxCombo, typeof(YlineGridTypes), Config.Curve.YlineGridMax);
                BindComboBox(CurveTrackCombo, typeof(CurveTrackTypes), Config.Curve.CurveTrack);
                BindComboBox(LangCombo, typeof(LangTypes), lang);
                // The port list is re-read on each language change, and the saved port is
                // reselected if it is still present.
                ComsCombo.ItemsSource = UtilHelper.GetCommList();
                ComsCombo.SelectedItem = Config.Comm.Com;
            }
            finally
            {
                _isSettingTexts = false;
            }
            try
            {
                // Errors from the page are only logged, so the window's own texts stay switched.
                _elecParamsPage.LanguageChanged();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("MainWindow.ChangeLanguage", ex);
            }
        }

        /// <summary>
        /// 按 Tag 中的资源键设置标题和内容，不进入页面
        /// </summary>
        private void SetTexts(DependencyObject parent)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(parent).OfType<DependencyObject>())
            {
                // Frames are skipped so the content of the embedded pages is not walked.
                if (child is Frame) continue;
                var key = (child as FrameworkElement)?.Tag as string;
                // HeaderedContentControl is tested first because it also derives from
                // ContentControl: header controls get a Header, other content controls get
                // Content. Children are walked whether or not they have a Tag.
                if (child is HeaderedContentControl && key != null)
                    ((HeaderedContentControl)child).Header = MultiLangGloble.GetString(key);
                else if (child is ContentControl && key != null)
                    ((ContentControl)child).Content = MultiLangGloble.GetString(key);
                SetTexts(child);
            }
        }

        private void BindComboBox(ComboBox combo, Type enumType, int value)
        {
            combo.ItemsSource = EnumHelper.GetEnums(enumType);
            // The selection is made by the enum's int value; for example, 9600 selects
            // BaudRate9600.
            combo.SelectedValue = value;
        }

        /// <summary>
        /// 显示状态文本
        /// </summary>
        private void ShowStatus(string key)
        {
            StatusText.Text = MultiLangGloble.GetString(key);
        }

        /// <summary>
        /// 报告异常：自定义异常显示其消息，其余记录日志
        /// </summary>
        private void ReportError(string source, Exception ex)
        {
            // 设备由 CommFactory 以 new T() 创建，构造函数中的异常被 TargetInvocationException 包装
            if (ex is TargetInvocationException && ex.InnerException != null) ex = ex.InnerException;
            // A CustomException carries a message meant for the user, so it is shown as a warning
            // without logging. Anything else is logged and shown as a generic error.
            if (ex is CustomException)
            {
                MessageBoxHelper.Warning(this, ex.Message);
                return;
            }
            Log4NetHelper.Error(source, ex);
            MessageBoxHelper.Error(this, MultiLangGloble.GetString("Text_UnhandledException"));
        }

        #endregion

        #region 设备

        /// <summary>
        /// 连接设备，订阅事件并请求连接测试
        /// </summary>
        private void Connect()
        {
            try
            {
                // UtilHelper.Device may return the instance already held; handlers are attached
                // only when it differs from _device, so reconnecting to the same object never
                // subscribes twice.
                var device = UtilHelper.Device;
                if (device != _device)
                {
                    // Device events can be raised off the UI thread (SerialPort raises
                    // DataReceived on a secondary thread), so each handler posts its work through
                    // Dispatcher.BeginInvoke.
                    device.Error += e => Dispatcher.BeginInvoke(new Action(() => StatusText.Text = e.ExceptionMessage));
                    device.RequestConnectTestResponse += e => Dispatcher.BeginInvoke(new Action(() => OnConnectTest(e)));
                    device.RequestUnitResponse += e => Dispatcher.BeginInvoke(new Action(() =>
                    {
                        // The unit reported by the device goes into initUnit, not into Unit, which
                        // the unit combo box sets.
                        Config.Device.initUnit = e.DeviceUnit.UnitType;
                        UserConfigHelper<UserConfig>.Save();
                        ShowStatus("Text_DeviceUnitOK");
                    }));
                    device.RequestCurrentDataResponse += e => Dispatcher.BeginInvoke(new Action(() => OnCurrentData(e.CurrentData)));
                    device.RequestElecParmasResponse += e => Dispatcher.BeginInvoke(new Action(() => _elecParamsPage.ElecParams = e.ElecParams));
                    _device = device;
                }
                // A device whose port failed to open stays subscribed but is not tested; Reconnect
                // retries with the same instance.
                if (!device.IsConnected)
                {
                    MessageBoxHelper.Warning(this, MultiLangGloble.GetString("Exception_Message_DeviceConnectFailure"));
                    ShowStatus("Text_NoConnect");
                    return;
                }
                ShowStatus("Text_IsConnecting");
                // The reply continues in OnConnectTest, which in turn asks for the unit.
                device.RequestConnectTest();
            }
            catch (Exception ex)
            {
                ShowStatus("Text_NoConnect");
                ReportError("MainWindow.Connect", ex);
            }
        }

        /// <summary>
        /// 连接测试应答：保存型号和通道数，重建通道页，请求温度单位
        /// </summary>
        private void OnConnectTest(RequestConnectTestEventArgs e)
        {
            Config.Device.ProductModel = e.ProductModel;
            Config.Device.ChannelCount = e.ChannelCount;
            UserConfigHelper<UserConfig>.Save();
            // The channel page is reset only after the new ChannelCount has been stored and saved.
            _channelsPage.Reset();
            ShowStatus("Text_TestCommandOK");
            // This chains the next query, and its reply is handled by the RequestUnitResponse
            // subscription made in Connect.
            _device.RequestDeviceUnit();
        }

        /// <summary>
        /// 实时数据应答：编号、记录到达时间，保存并显示
        /// </summary>
        private void OnCurrentData(CurrentDataModel data)
        {
            // Empty replies do not advance the sample number.
            if (!data.DataList.Any()) return;
            // Every channel of one reply shares the same number and arrival time; for example, the
            // third non-empty reply labels all its channels 3.
            _sampleNumber++;
            var now = DateTime.Now;
            foreach (var channel in data.DataList)
            {
                channel.Number = _sampleNumber;
                channel.DateTime = now;
            }
            // Clones are stored so the accumulated list does not share objects with the data
            // handed to the pages.
            _measuredData.DataList.AddRange(data.DataList.Select(x => x.Clone()));
            _curvePage.CurrentData = data;
            _dataPage.AppendData(data.DataList, now.ToString("HH:mm:ss"));
            ShowStatistics();
        }

        private void ShowStatistics()
        {
            MaxText.Content = _dataPage.MaxData;
            MinText.Content = _dataPage.MinData;
            // The average is shown with two decimals; for example, 23.456 becomes "23.46".
            AverageText.Content = Convert.ToDouble(_dataPage.AverageData).ToString("F2");
        }

        private void MeasureTimer_Tick(object sender, EventArgs e)
        {
            // A failed request is only logged, so the timer keeps ticking.
            try
            {
                _device.RequestCurrentDataBytes();
                _device.RequestElecParams();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("MainWindow.MeasureTimer_Tick", ex);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Connect();
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // The timer is stopped first so no tick sends a request while the port is being
            // closed.
            _measureTimer.Stop();
            try
            {
                if (_device != null && _device.IsConnected)
                {
                    UtilHelper.DestroyComm();
                    _device.Close();
                }
                // The config is saved even when no device was connected.
                UserConfigHelper<UserConfig>.Save();
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("MainWindow.Window_Closing", ex);
            }
        }

        private void Reconnect_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                if (_device != null && _device.IsConnected)
                {
                    _device.Close();
                    // The flag is cleared explicitly because SPort.Close does not change it.
                    _device.IsConnected = false;
                }
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("MainWindow.Reconnect_Click", ex);
            }
            // Connect runs even if closing failed.
            Connect();
        }

        private void Scan_Click(object sender, RoutedEventArgs e)
        {
            ComsCombo.ItemsSource = UtilHelper.GetCommList();
            ComsCombo.SelectedItem = Config.Comm.Com;
        }

        private void Start_Click(object sender, RoutedEventArgs e)
        {
            // Start refuses to run without a connected device.
            if (_device == null || !_device.IsConnected)
            {
                MessageBoxHelper.Warning(this, MultiLangGloble.GetString("Text_NoConnect"));
                return;
            }
            if (_isHistory)
            {
                // 离开历史数据：清空曲线和表格，按通道选择恢复曲线
                _curvePage.Reset();
                _dataPage.Reset();
                // Visibility is restored from the saved selection of the first ChannelCount
                // channels, keyed by channel id.
                _curvePage.SetCurveVisible(Config.Channel.Channels.Take(Config.Device.ChannelCount).ToDictionary(x => (int)x.ChannelId, x => x.IsSelected));
                _isHistory = false;
            }
            // Mode 1 is set for live measurement here, and mode 2 in ViewHistory_Click.
            _curvePage.SetAppMode(1);
            _measureTimer.Start();
            StartButton.IsEnabled = false;
            StopButton.IsEnabled = true;
        }

        private void Stop_Click(object sender, RoutedEventArgs e)
        {
            // Stopping keeps _measuredData, and Start never clears it, so data from successive
            // runs accumulates until the window closes.
            _measureTimer.Stop();
            StartButton.IsEnabled = true;
            StopButton.IsEnabled = false;
        }

        #endregion

        #region 设置

        /// <summary>
        /// 应用下拉框的选择并保存配置
        /// </summary>
        private void Apply(object sender, Action<int> apply)
        {
            var combo = (ComboBox)sender;
            // Changes made during rebinding and empty selections are ignored. The config is saved
            // only if apply does not throw.
            if (_isSettingTexts || combo.SelectedValue == null) return;
            try
            {
                apply((int)combo.SelectedValue);
                UserConfigHelper<UserConfig>.Save();
            }
            catch (Exception ex)
            {
                ReportError("MainWindow.Apply", ex);
            }
        }

        private void CommType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v => Config.Comm.CommType = v);
        }

        private void Coms_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Port entries are plain strings from UtilHelper.GetCommList.
            if (_isSettingTexts || ComsCombo.SelectedItem == null) return;
            Config.Comm.Com = (string)ComsCombo.SelectedItem;
            UserConfigHelper<UserConfig>.Save();
        }

        private void BaudRate_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v => Config.Comm.BaudRate = v);
        }

        private void Interval_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Measure.Interval = v;
                // A new interval takes effect on a running timer without restarting it.
                _measureTimer.Interval = TimeSpan.FromMilliseconds(v);
            });
        }

        private void Unit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only the saved setting changes; no command is sent to the device here.
            Apply(sender, v => Config.Device.Unit = v);
        }

        private void CurveType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.CurveType = v;
                _curvePage.SetCurveType(v);
            });
        }

        private void CurveThickness_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.CurveThickness = v;
                _curvePage.SetCurveThickness(v);
            });
        }

        private void TimeLine_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.TimeLine = v;
                _curvePage.SetTimeLine();
            });
        }

        private void XlineGrid_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.XlineGrid = v;
                _curvePage.SetAxisXGrid();
            });
        }

        private void YlineGridMin_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.YlineGridMin = v;
                _curvePage.SetAxisYGrid();
            });
        }

        private void YlineGridMax_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.YlineGridMax = v;
                _curvePage.SetAxisYGrid();
            });
        }

        private void CurveTrack_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Curve.CurveTrack = v;
                _curvePage.SetCurveTrack();
            });
        }

        private void CurveReset_Click(object sender, RoutedEventArgs e)
        {
            // The axis is set to the fixed range 0 to 1200.
            _curvePage.SetAxis(0, 1200);
        }

        private void Lang_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            Apply(sender, v =>
            {
                Config.Lang.Lang = v;
                // ChangeLanguage sets _isSettingTexts, so rebinding LangCombo inside it does not
                // call Apply again.
                ChangeLanguage(v);
            });
        }

        #endregion

        #region 文件

        private void Folder_Click(object sender, RoutedEventArgs e)
        {
            // The WinForms folder dialog opens at the saved folder.
            var dialog = new System.Windows.Forms.FolderBrowserDialog() { SelectedPath = Config.File.Folder };
            if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
            Config.File.Folder = dialog.SelectedPath;
            UserConfigHelper<UserConfig>.Save();
            StatusText.Text = dialog.SelectedPath;
        }

        /// <summary>
        /// 保存测量数据：Folder\Prefix+Suffix.xls，后缀加 1
        /// </summary>
        private void Save_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Nothing is written when no data has been measured, and Suffix stays unchanged.
                if (!_measuredData.DataList.Any()) return;
                var fileConfig = Config.File;
                // If no folder has been chosen, the default from UtilHelper.SetDefaultFolder is
                // used. The folder is created if it does not exist.
                var folder = string.IsNullOrEmpty(fileConfig.Folder) ? UtilHelper.SetDefaultFolder() : fileConfig.Folder;
                if (!Directory.Exists(folder)) Directory.CreateDirectory(folder);
                // For example, Prefix "Data" with Suffix 3 gives Folder\Data3.xls, and Suffix then
                // becomes 4 so the next save writes a new file.
                var fileName = Path.Combine(folder, fileConfig.Prefix + fileConfig.Suffix + ".xls");
                // 首行两项的最后两个字符由 LoadData 读回：-分度号、-温度单位
                var fendu = MultiLangGloble.GetString("MainWindow_Device_Fendu") + "-" + Config.Device.Fendu;
                var unit = MultiLangGloble.GetString("MainWindow_Device_TempUnit") + "-" + Config.Device.Unit;
                var lines = UtilHelper.GetDataString(UtilHelper.GetDicChannelData(_measuredData.Clone()), fendu, unit);
                // Encoding.Default is the system ANSI code page, so localized header text is
                // written in that encoding.
                File.WriteAllLines(fileName, lines, Encoding.Default);
                // Suffix advances only after the write has succeeded.
                fileConfig.Suffix++;
                UserConfigHelper<UserConfig>.Save();
                StatusText.Text = fileName;
            }
            catch (Exception ex)
            {
                ReportError("MainWindow.Save_Click", ex);
            }
        }

        private void ViewHistory_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                var dialog = new System.Windows.Forms.OpenFileDialog()
                {
                    InitialDirectory = Config.File.Folder,
                    Filter = string.Format("{0}|*.xls", MultiLangGloble.GetString("Text_ExcelFile")),
                };
                if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;
                var data = UtilHelper.LoadData(dialog.FileName);
                // A null result means the file was not in the format LoadData expects.
                if (data == null)
                {
                    MessageBoxHelper.Warning(this, MultiLangGloble.GetString("Text_InvalidDocumentFormat"));
                    return;
                }
                var list = UtilHelper.GetDataList(data.DataList);
                // This marks history mode so the next Start clears the history display before live
                // data arrives.
                _isHistory = true;
                _curvePage.SetAppMode(2);
                _curvePage.DispHistory(list);
                // The largest channel id found in the file is passed to the table along with the
                // rows.
                _dataPage.DispHistory(list, data.DataList.Max(x => x.ChannelId));
                // The statistics are read from the data page, so they describe the loaded history.
                ShowStatistics();
            }
            catch (Exception ex)
            {
                ReportError("MainWindow.ViewHistory_Click", ex);
            }
        }

        /// <summary>
        /// 报告窗口：有测量数据时带入，否则由用户在窗口中加载文件
        /// </summary>
        private void Report_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A clone is passed so the report window does not share objects with the
                // accumulated measurement list.
                var data = _measuredData.Clone();
                // When data has been measured, it is passed to the window both grouped and as a
                // flat list. Otherwise the window opens empty.
                var window = data.DataList.Any()
                    ? new ExportWindow(UtilHelper.GetDicChannelDataSm(data)) { AllDataList = UtilHelper.GetDataList(data.DataList) }
                    : new ExportWindow();
                window.Owner = this;
                window.ShowDialog();
            }
            catch (Exception ex)
            {
                ReportError("MainWindow.Report_Click", ex);
            }
        }

        #endregion
    }
}
