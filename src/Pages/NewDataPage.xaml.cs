/*
 * Shows channel readings in a DataGrid bound to ChannelData, a collection of row view models that
 * is replaced whenever the columns change or history is loaded. AppendData takes one batch of live
 * readings and picks a single timestamp for the batch, either the previous one plus the configured
 * interval or the reading's own time. It puts new rows at the top, writes each value through
 * UtilHelper, and keeps a running maximum, minimum and mean as strings in public fields.
 * DispHistory rebuilds the rows from stored records, works out the same statistics over every
 * channel column, and blanks channels that hold no reading. GetValue and SetValue map a channel
 * number from 1 to 64 onto the matching ValueN property of a row, SetColumnsVisible adds or
 * removes "Ch" columns, and ResetUI applies the configured language again.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using IXVEVAN.Configs;
using IXVEVAN.Enums;
using IXVEVAN.Helpers;
using IXVEVAN.Models;
using IXVEVAN.Models.CommModels;
using IXVEVAN.Models.ViewModels;
using IXVEVAN.MultiLang;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// New DataPage
    /// 数据页面
    /// </summary>
    public partial class NewDataPage : Page
    {
        /// <summary>
        /// Takes the channel count from the device configuration, falling back to 16 when the count
        /// is zero or negative. It is only read by InitGridColumns, and only when the caller passes
        /// no positive count.
        /// </summary>
        int ChannelCnt
        {
            get
            {
                var device = UserConfigHelper<UserConfig>.Instance.Device;
                int n = device.ChannelCount;
                if (n <= 0) n = 16;
                return n;
            }
        }

        /// <summary>
        /// 通道列绑定源
        /// </summary>
        public ObservableCollection<NewChannelsDataViewModel> ChannelData { get; set; }


        public string MaxData = "-2000";

        public string MinData = "2000";

        /// <summary>
        /// Running mean of the readings folded in so far, stored as text.
        /// </summary>
        public string AverageData = "0";

        /// <summary>
        /// Despite its name, this is the number of readings already in AverageData, not their sum,
        /// and it serves as the weight n in the running-mean formula.
        /// </summary>
        public double AverageSum = 0;

        /// <summary>
        /// Ctor.构造器
        /// </summary>
        public NewDataPage()
        {
            // ChannelData stays null until the Loaded handler runs Init or DispHistory assigns it,
            // so AppendData, Reset, GetValue and SetValue need one of those to have run first.
            InitializeComponent();
        }

        /// <summary>
        /// Invoked when page was loaded completed.
        /// </summary>
        /// <param name="sender">Event sender. 事件发送者</param>
        /// <param name="e">Event arguments. 事件参数</param>
        private void NewDataPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // Passes a fixed count of 8, so the device's configured channel count is not used
                // on load. Any exception is logged and not rethrown, so the page still appears.
                this.Init(8);
            }
            catch (Exception ex)
            {
                Log4NetHelper.Error("NewDataPage.NewDataPage_OnLoaded", ex);
            }
            
        }

        /// <summary>
        /// 初始化
        /// </summary>
        private void Init(int channelCnt = 0)
        {
            // Only delegates to InitGridColumns, passing the count on unchanged.
            InitGridColumns(channelCnt);
        }

        /// <summary>
        /// 初始化表格列
        /// </summary>
        private void InitGridColumns(int chCnt = 0)
        {

            var lstHeaders = new List<string>();
            // A count of zero or less, as sent by Init's default, falls back to the configured
            // ChannelCnt.
            if (chCnt <= 0) chCnt = this.ChannelCnt;
            foreach (var col in this.DataGrid.Columns)
            {
                lstHeaders.Add(col.Header.ToString());
            }

            // 数据绑定
            this.ChannelData = new ObservableCollection<NewChannelsDataViewModel>();
            // Binds a new empty collection, so any rows shown before are dropped from the grid.
            this.DataGrid.ItemsSource = this.ChannelData;
        }

        /// <summary>
        /// Each key is a channel number and each value says whether its column should be shown. The
        /// headers are read once, before any change, so a key listed twice in the dictionary is
        /// checked against the original header set.
        /// </summary>
        public void SetColumnsVisible(Dictionary<int, bool> dic)
        {
            List<string> lstHeaders = new List<string>();
            foreach (var col in this.DataGrid.Columns)
            {
                lstHeaders.Add(col.Header.ToString());
            }

            foreach (KeyValuePair<int, bool> kvp in dic)
            {
                int idx = kvp.Key;
                // The header is built as "Ch" plus the number; for key 5 that is "Ch5", and a new
                // column for it binds to "Value5" with "F2" formatting, so 3.14159 shows as 3.14.
                string k = "Ch" + kvp.Key.ToString();
                if (kvp.Value == true)
                {
                    if (lstHeaders.Contains(k))
                    {
                        // A column whose header already exists is left alone, so showing a visible
                        // channel again adds no duplicate.
                        continue;
                    }
                    var column = new DataGridTextColumn
                    {
                        Header = k,
                        Binding = new Binding("Value" + idx) { StringFormat = "F2" },
                    };
                    this.DataGrid.Columns.Add(column);
                }
                else
                {
                    if (lstHeaders.Contains(k))
                    {
                        // The search starts at index 3, so the first three columns of the grid are
                        // never looked at or removed; only channel columns after them can be
                        // dropped.
                        for (int i = 3; i < this.DataGrid.Columns.Count; i++)
                        {
                            if (this.DataGrid.Columns[i].Header.ToString() == k) this.DataGrid.Columns.RemoveAt(i);
                        }
                    }
                }
            }
            // 数据绑定
            this.ChannelData = new ObservableCollection<NewChannelsDataViewModel>();
            // Rows are cleared and the grid rebound after the column change, so data must be
            // loaded again to fill the new columns.
            this.DataGrid.ItemsSource = this.ChannelData;
        }

        /// <summary>
        /// 当前接收到的数据行的时间
        /// </summary>
        DateTime DateTimeOld { get; set; }

        /// <summary>
        /// 追加通道数据
        /// </summary>
        /// <param name="data"></param>
        /// <param name="TimeN"></param>
        public void AppendData(List<ChannelModel> data, string TimeN)
        {
            // The statistics are reset on every call, so they describe only the current batch and
            // not the readings shown before it.
            this.MaxData = "-2000";
            this.MinData = "2000";
            this.AverageData = "0";
            this.AverageSum = 0;
            // Makes sure the row time is worked out once per batch, from the first valid reading,
            // so every row created by the batch shares the same date and time.
            bool bSetDateTimeOld = true;
            foreach (var model in data)
            {
                // 1999.9 为无效通道值
                if ((double)model.Value == 1999.9) continue;

                // Rows are matched by the reading's Number. A match means the value is written
                // into that existing row instead of a new one.
                var currentChannelPointData = this.ChannelData.FirstOrDefault(x => x.Number == model.Number);
                if (bSetDateTimeOld)
                {
                    // 设置每行的全局DateTimeOld。同一行的DateTimeOld要求一样
                    var measureConf = UserConfigHelper<UserConfig>.Instance.Measure;
                    // DateTimeOld starts at DateTime's default value, so on the first batch the
                    // difference is far outside the window and the reading's own time is used.
                    TimeSpan ts = model.DateTime - this.DateTimeOld;
                    // The interval is read in milliseconds and integer-divided, so 2000 gives 2
                    // and 1500 gives 1.
                    int midSec = measureConf.Interval / 1000;
                    // With a 2-second interval the window is an open range from -8 to 8 seconds.
                    // If the last row time was 10:00:00 and the reading is stamped 10:00:05, the
                    // difference of 5 falls inside, so the row time moves on to 10:00:02. A
                    // reading at 10:00:30 falls outside, so 10:00:30 is taken as is.
                    if (ts.TotalSeconds < (6 + midSec) && ts.TotalSeconds > (-6 - midSec))
                    {
                        this.DateTimeOld = DateTimeOld.AddSeconds(midSec);
                    }
                    else
                    {
                        this.DateTimeOld = model.DateTime;            
                    }
                    bSetDateTimeOld = false;
                }
                // A new row takes its date and time from DateTimeOld, formatted as "yyyy-MM-dd"
                // and "HH:mm:ss". Inserting at index 0 keeps the newest row at the top of the
                // grid.
                if (currentChannelPointData == null)
                {
                    // 该点不存在，需要新增
                    currentChannelPointData = new NewChannelsDataViewModel
                    {
                        Number = model.Number,
                        SNumber = model.Number.ToString(),
                        Date = DateTimeOld.ToString("yyyy-MM-dd"),
                        Time = DateTimeOld.ToString("HH:mm:ss"),
                    };
                    this.ChannelData.Insert(0, currentChannelPointData);
                }
                // The value is turned into a string with the current culture and parsed back with
                // the same culture, so the statistics compare the same number that the cell shows.
                var value = model.Value.ToString();
                if (Convert.ToDouble(value) != 1999.9 && Convert.ToDouble(value) > Convert.ToDouble(this.MaxData))
                    this.MaxData = value;
                if (Convert.ToDouble(value) < Convert.ToDouble(this.MinData))
                    this.MinData = value;
                if (Convert.ToDouble(value) != 1999.9)
                {
                    // Running mean: new = old × n/(n+1) + value/(n+1). With a mean of "4", n = 1
                    // and a reading of 10, that is 4 × 0.5 + 10 / 2 = 7, and n becomes 2.
                    this.AverageData = (Convert.ToDouble(this.AverageData) * (this.AverageSum / (this.AverageSum + 1)) + 
                                        Convert.ToDouble(value) / (this.AverageSum + 1)).ToString();
                    this.AverageSum++;
                }
                                
                    // Rows are found by Number, while the column that receives the value is chosen
                    // by ChannelId inside UtilHelper.
                    UtilHelper.SetNewChannelsDataViewModel(currentChannelPointData, model.ChannelId, model.Value);
                               
                                
            }
        }

        /// <summary>
        /// 清空数据
        /// </summary>
        public void Reset()
        {
            // Only the rows are removed. DateTimeOld and the statistics stay, so a batch arriving
            // within the window still carries on the previous row time.
            this.ChannelData.Clear();
        }

        public void ResetUI()
        {
            var langConfig = UserConfigHelper<UserConfig>.Instance.Lang;
            var lang = langConfig.Lang;
            // Turns the stored language value into the Description of the matching LangTypes
            // member and uses that text as the key for switching the language.
            var key = EnumHelper.GetEnumDescriptionByValue(lang, typeof(LangTypes));
            MultiLangGloble.ChangeLanguage(key);
        }

        /// <summary>
        /// Returns the ValueN string of row j for channelId 1 to 64, or an empty string for any
        /// other id. The index j must lie within ChannelData.
        /// </summary>
        public string GetValue(int channelId, int j)
        {
            string v = "";
            switch (channelId)
            {
                case 1:
                    v = this.ChannelData[j].Value1;
                    break;
                case 2:
                    v = this.ChannelData[j].Value2;
                    break;
                case 3:
                    v = this.ChannelData[j].Value3;
                    break;
                case 4:
                    v = this.ChannelData[j].Value4;
                    break;
                case 5:
                    v = this.ChannelData[j].Value5;
                    break;
                case 6:
                    v = this.ChannelData[j].Value6;
                    break;
                case 7:
                    v = this.ChannelData[j].Value7;
                    break;
                case 8:
                    v = this.ChannelData[j].Value8;
                    break;
                case 9:
                    v = this.ChannelData[j].Value9;
                    break;
                case 10:
                    v = this.ChannelData[j].Value10;
                    break;
                case 11:
                    v = this.ChannelData[j].Value11;
                    break;
                case 12:
                    v = this.ChannelData[j].Value12;
                    break;
                case 13:
                    v = this.ChannelData[j].Value13;
                    break;
                case 14:
                    v = this.ChannelData[j].Value14;
                    break;
                case 15:
                    v = this.ChannelData[j].Value15;
                    break;
                case 16:
                    v = this.ChannelData[j].Value16;
                    break;
                case 17:
                    v = this.ChannelData[j].Value17;
                    break;
                case 18:
                    v = this.ChannelData[j].Value18;
                    break;
                case 19:
                    v = this.ChannelData[j].Value19;
                    break;
                case 20:
                    v = this.ChannelData[j].Value20;
                    break;
                case 21:
                    v = this.ChannelData[j].Value21;
                    break;
                case 22:
                    v = this.ChannelData[j].Value22;
                    break;
                case 23:
                    v = this.ChannelData[j].Value23;
                    break;
                case 24:
                    v = this.ChannelData[j].Value24;
                    break;
                case 25:
                    v = this.ChannelData[j].Value25;
                    break;
                case 26:
                    v = this.ChannelData[j].Value26;
                    break;
                case 27:
                    v = this.ChannelData[j].Value27;
                    break;
                case 28:
                    v = this.ChannelData[j].Value28;
                    break;
                case 29:
                    v = this.ChannelData[j].Value29;
                    break;
                case 30:
                    v = this.ChannelData[j].Value30;
                    break;
                case 31:
                    v = this.ChannelData[j].Value31;
                    break;
                case 32:
                    v = this.ChannelData[j].Value32;
                    break;
                case 33:
                    v = this.ChannelData[j].Value33;
                    break;
                case 34:
                    v = this.ChannelData[j].Value34;
                    break;
                case 35:
                    v = this.ChannelData[j].Value35;
                    break;
                case 36:
                    v = this.ChannelData[j].Value36;
                    break;
                case 37:
                    v = this.ChannelData[j].Value37;
                    break;
                case 38:
                    v = this.ChannelData[j].Value38;
                    break;
                case 39:
                    v = this.ChannelData[j].Value39;
                    break;
                case 40:
                    v = this.ChannelData[j].Value40;
                    break;
                case 41:
                    v = this.ChannelData[j].Value41;
                    break;
                case 42:
                    v = this.ChannelData[j].Value42;
                    break;
                case 43:
                    v = this.ChannelData[j].Value43;
                    break;
                case 44:
                    v = this.ChannelData[j].Value44;
                    break;
                case 45:
                    v = this.ChannelData[j].Value45;
                    break;
                case 46:
                    v = this.ChannelData[j].Value46;
                    break;
                case 47:
                    v = this.ChannelData[j].Value47;
                    break;
                case 48:
                    v = this.ChannelData[j].Value48;
                    break;
                case 49:
                    v = this.ChannelData[j].Value49;
                    break;
                case 50:
                    v = this.ChannelData[j].Value50;
                    break;
                case 51:
                    v = this.ChannelData[j].Value51;
                    break;
                case 52:
                    v = this.ChannelData[j].Value52;
                    break;
                case 53:
                    v = this.ChannelData[j].Value53;
                    break;
                case 54:
                    v = this.ChannelData[j].Value54;
                    break;
                case 55:
                    v = this.ChannelData[j].Value55;
                    break;
                case 56:
                    v = this.ChannelData[j].Value56;
                    break;
                case 57:
                    v = this.ChannelData[j].Value57;
                    break;
                case 58:
                    v = this.ChannelData[j].Value58;
                    break;
                case 59:
                    v = this.ChannelData[j].Value59;
                    break;
                case 60:
                    v = this.ChannelData[j].Value60;
                    break;
                case 61:
                    v = this.ChannelData[j].Value61;
                    break;
                case 62:
                    v = this.ChannelData[j].Value62;
                    break;
                case 63:
                    v = this.ChannelData[j].Value63;
                    break;
                case 64:
                    v = this.ChannelData[j].Value64;
                    break;
                default:
                    break;
            }

            return v;
        }

        /// <summary>
        /// Writes dec into the ValueN property of row j for channelId 1 to 64. Ids outside that
        /// range change nothing, and leaving out dec writes an empty string, which DispHistory uses
        /// to blank a channel.
        /// </summary>
        public void SetValue(int channelId, int j, string dec = "")
        {
            switch (channelId)
            {
                case 1:
                    this.ChannelData[j].Value1 = dec;
                    break;
                case 2:
                    this.ChannelData[j].Value2 = dec;
                    break;
                case 3:
                    this.ChannelData[j].Value3 = dec;
                    break;
                case 4:
                    this.ChannelData[j].Value4 = dec;
                    break;
                case 5:
                    this.ChannelData[j].Value5 = dec;
                    break;
                case 6:
                    this.ChannelData[j].Value6 = dec;
                    break;
                case 7:
                    this.ChannelData[j].Value7 = dec;
                    break;
                case 8:
                    this.ChannelData[j].Value8 = dec;
                    break;
                case 9:
                    this.ChannelData[j].Value9 = dec;
                    break;
                case 10:
                    this.ChannelData[j].Value10 = dec;
                    break;
                case 11:
                    this.ChannelData[j].Value11 = dec;
                    break;
                case 12:
                    this.ChannelData[j].Value12 = dec;
                    break;
                case 13:
                    this.ChannelData[j].Value13 = dec;
                    break;
                case 14:
                    this.ChannelData[j].Value14 = dec;
                    break;
                case 15:
                    this.ChannelData[j].Value15 = dec;
                    break;
                case 16:
                    this.ChannelData[j].Value16 = dec;
                    break;
                case 17:
                    this.ChannelData[j].Value17 = dec;
                    break;
                case 18:
                    this.ChannelData[j].Value18 = dec;
                    break;
                case 19:
                    this.ChannelData[j].Value19 = dec;
                    break;
                case 20:
                    this.ChannelData[j].Value20 = dec;
                    break;
                case 21:
                    this.ChannelData[j].Value21 = dec;
                    break;
                case 22:
                    this.ChannelData[j].Value22 = dec;
                    break;
                case 23:
                    this.ChannelData[j].Value23 = dec;
                    break;
                case 24:
                    this.ChannelData[j].Value24 = dec;
                    break;
                case 25:
                    this.ChannelData[j].Value25 = dec;
                    break;
                case 26:
                    this.ChannelData[j].Value26 = dec;
                    break;
                case 27:
                    this.ChannelData[j].Value27 = dec;
                    break;
                case 28:
                    this.ChannelData[j].Value28 = dec;
                    break;
                case 29:
                    this.ChannelData[j].Value29 = dec;
                    break;
                case 30:
                    this.ChannelData[j].Value30 = dec;
                    break;
                case 31:
                    this.ChannelData[j].Value31 = dec;
                    break;
                case 32:
                    this.ChannelData[j].Value32 = dec;
                    break;
                case 33:
                    this.ChannelData[j].Value33 = dec;
                    break;
                case 34:
                    this.ChannelData[j].Value34 = dec;
                    break;
                case 35:
                    this.ChannelData[j].Value35 = dec;
                    break;
                case 36:
                    this.ChannelData[j].Value36 = dec;
                    break;
                case 37:
                    this.ChannelData[j].Value37 = dec;
                    break;
                case 38:
                    this.ChannelData[j].Value38 = dec;
                    break;
                case 39:
                    this.ChannelData[j].Value39 = dec;
                    break;
                case 40:
                    this.ChannelData[j].Value40 = dec;
                    break;
                case 41:
                    this.ChannelData[j].Value41 = dec;
                    break;
                case 42:
                    this.ChannelData[j].Value42 = dec;
                    break;
                case 43:
                    this.ChannelData[j].Value43 = dec;
                    break;
                case 44:
                    this.ChannelData[j].Value44 = dec;
                    break;
                case 45:
                    this.ChannelData[j].Value45 = dec;
                    break;
                case 46:
                    this.ChannelData[j].Value46 = dec;
                    break;
                case 47:
                    this.ChannelData[j].Value47 = dec;
                    break;
                case 48:
                    this.ChannelData[j].Value48 = dec;
                    break;
                case 49:
                    this.ChannelData[j].Value49 = dec;
                    break;
                case 50:
                    this.ChannelData[j].Value50 = dec;
                    break;
                case 51:
                    this.ChannelData[j].Value51 = dec;
                    break;
                case 52:
                    this.ChannelData[j].Value52 = dec;
                    break;
                case 53:
                    this.ChannelData[j].Value53 = dec;
                    break;
                case 54:
                    this.ChannelData[j].Value54 = dec;
                    break;
                case 55:
                    this.ChannelData[j].Value55 = dec;
                    break;
                case 56:
                    this.ChannelData[j].Value56 = dec;
                    break;
                case 57:
                    this.ChannelData[j].Value57 = dec;
                    break;
                case 58:
                    this.ChannelData[j].Value58 = dec;
                    break;
                case 59:
                    this.ChannelData[j].Value59 = dec;
                    break;
                case 60:
                    this.ChannelData[j].Value60 = dec;
                    break;
                case 61:
                    this.ChannelData[j].Value61 = dec;
                    break;
                case 62:
                    this.ChannelData[j].Value62 = dec;
                    break;
                case 63:
                    this.ChannelData[j].Value63 = dec;
                    break;
                case 64:
                    this.ChannelData[j].Value64 = dec;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 显示历史数据
        /// </summary>
        /// <param name="list"></param>
        public void DispHistory(List<DeviceDataViewModel> list, int channelCnt = 0)
        {
            // The statistics are reset so they cover only the history loaded here.
            this.MaxData = "-2000";
            this.MinData = "2000";
            this.AverageData = "0";
            this.AverageSum = 0;
            // Init rebinds the grid to an empty collection, and the next line then replaces it.
            // When channelCnt is 0, the column setup falls back to the configured count, but the
            // scan below runs no times and the statistics keep their starting values.
            this.Init(channelCnt);
            // Each record is turned into a row by ToStringData with the same channel count. The
            // rows keep the list's order, with no top-insertion as in AppendData.
            this.ChannelData = new ObservableCollection<NewChannelsDataViewModel>(list.Select(x => x.ToStringData(channelCnt)).ToList());
            // The loop index is zero-based while the channel ids given to GetValue and SetValue
            // start at 1, so channels 1 to channelCnt are scanned.
            for (int cId = 0; cId < channelCnt; cId++)
            {
                bool hasData = false;
                for (int num = 0; num < this.ChannelData.Count(); num++)
                {
                    var v = GetValue(cId + 1, num);
                    // "0.00" is treated as no data, and a blank cell holds no reading. Every other
                    // row of each channel enters the statistics.
                    if (v != "0.00" && !string.IsNullOrEmpty(v))
                    {
                        // One real reading in any row is enough to keep the channel from being
                        // blanked.
                        hasData = true;
                        if (Convert.ToDouble(v) != 1999.9 && Convert.ToDouble(v) > Convert.ToDouble(this.MaxData))
                            this.MaxData = v;
                        if (Convert.ToDouble(v) < Convert.ToDouble(this.MinData))
                            this.MinData = v;
                        if (Convert.ToDouble(v) != 1999.9)
                        {
                            // Same running-mean formula as AppendData, but AverageSum counts
                            // across every channel and row, so the mean covers all channels of the
                            // history together.
                            this.AverageData = (Convert.ToDouble(this.AverageData) * (this.AverageSum / (this.AverageSum + 1)) +
                                                Convert.ToDouble(v) / (this.AverageSum + 1)).ToString();
                            this.AverageSum++;
                        }
                    }

                }
                // A channel whose cells in every row are "0.00" or empty has every cell set to an
                // empty string by SetValue's default, so its column shows blanks instead of zeros.
                if (!hasData)
                {
                    for (int num = 0; num < this.ChannelData.Count(); num++)
                    {
                        SetValue(cId + 1, num);
                    }
                }
            }
            
            // The grid is bound only after the scan and the blanking, so the rows appear with
            // their final cell values.
            this.DataGrid.ItemsSource = this.ChannelData;
        }
    
    }
}
