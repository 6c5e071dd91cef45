/*
 * Shows channel readings as rows in six tables of 24 channels each, covering 1 to 24 up to 121 to
 * 128, with the newest row on top. On load the page labels and shows the tabs for the configured
 * channel count and binds each DataGrid to its collection. AppendData routes a batch to one table
 * by its lowest channel id and writes one row holding number, date, time and Ch1 to Ch24 cells
 * with two decimals. Reset clears the rows but keeps the bindings.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using IXVEVAN.Comm;
using IXVEVAN.Configs;
using IXVEVAN.Helpers;
using IXVEVAN.Models.CommModels;
using IXVEVAN.Models.ViewModels;

namespace IXVEVAN.Pages
{
    /// <summary>
    /// DataPage.xaml 的交互逻辑
    /// </summary>
    public partial class DataPage : Page
    {
        public ObservableCollection<ChannelDataViewModel> ChannelData1 { get; set; }
        public ObservableCollection<ChannelDataViewModel> ChannelData2 { get; set; }
        public ObservableCollection<ChannelDataViewModel> ChannelData3 { get; set; }
        public ObservableCollection<ChannelDataViewModel> ChannelData4 { get; set; }
        public ObservableCollection<ChannelDataViewModel> ChannelData5 { get; set; }
        public ObservableCollection<ChannelDataViewModel> ChannelData6 { get; set; }
        private Dictionary<int, TabItem> TabItems { get; set; }
        /// <summary>
        /// Configured channel count, with 16 used when it is zero or less; cells for higher
        /// channels stay empty.
        /// </summary>
        private int ChannelCnt
        {
            get
            {
                DeviceConfig config = UserConfigHelper<UserConfig>.Instance.Device;
                int cnt = config.ChannelCount;
                if (cnt <= 0)
                    cnt = 16;
                return cnt;
            }
        }

        public DataPage()
        {
            InitializeComponent();
        }

        private void DataPage_OnLoaded(object sender, RoutedEventArgs e)
        {
            try
            {
                Init();
            }
            catch (Exception exp)
            {
                Log4NetHelper.Error(this.GetType().Name, exp);
            }
        }

        /// <summary>
        /// 初始化界面
        /// </summary>
        private void Init()
        {
            InitTabItem();
            InitData();
        }

        /// <summary>
        /// 初始化DataTab的标题
        /// </summary>
        public void InitTabItem()
        {
            // Built on the first call and rebuilt whenever it already has entries, so it always
            // maps keys 1 to 6 to the six tabs.
            if (TabItems == null || TabItems.Any())
            {
                TabItems = new Dictionary<int, TabItem>();
                TabItems.Add(1, TabItem1);
                TabItems.Add(2, TabItem2);
                TabItems.Add(3, TabItem3);
                TabItems.Add(4, TabItem4);
                TabItems.Add(5, TabItem5);
                TabItems.Add(6, TabItem6);
            }

            DeviceConfig config = UserConfigHelper<UserConfig>.Instance.Device;
            int cnt = config.ChannelCount;
            // With 30 channels this gives 7, but the loop stops at tab 3 because its start of 49
            // is past the count; tabs are only made visible here, never collapsed.
            int tabCnt = (cnt / 24) + (cnt % 24);
            for (int i = 1; i <= tabCnt; i++)
            {
                int start = (i - 1) * 24 + 1;
                if (start > cnt) return;
                int end = i * 24;
                if (end > cnt) end = cnt;
                string str = MultiLang.MultiLangGloble.GetString("DataPage_ChannelHeader");
                // The header text is filled with the tab's first and last channel, for example 25
                // and 30 for the second tab of 30 channels.
                str = string.Format(str, start, end);
                TabItems[i].Visibility = Visibility.Visible;
                TabItems[i].Header = str;
            }
        }

        /// <summary>
        /// 初始化采集数据面板
        /// </summary>
        private void InitData()
        {
            // A collection is replaced only when null or empty, so rows already shown survive a
            // reload of the page.
            if (ChannelData1 == null || !ChannelData1.Any())
                ChannelData1 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid1.ItemsSource = ChannelData1;
            if (ChannelData2 == null || !ChannelData2.Any())
                ChannelData2 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid2.ItemsSource = ChannelData2;
            if (ChannelData3 == null || !ChannelData3.Any())
                ChannelData3 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid3.ItemsSource = ChannelData3;
            if (ChannelData4 == null || !ChannelData4.Any())
                ChannelData4 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid4.ItemsSource = ChannelData4;
            if (ChannelData5 == null || !ChannelData5.Any())
                ChannelData5 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid5.ItemsSource = ChannelData5;
            if (ChannelData6 == null || !ChannelData6.Any())
                ChannelData6 = new ObservableCollection<ChannelDataViewModel>();
            DataGrid6.ItemsSource = ChannelData6;
        }


        /// <summary>
        /// 追加数据
        /// </summary>
        /// <param name="data"></param>
        public void AppendData(List<ChannelModel> data)
        {
            //由于回复的数据可以根据 ChannelId进行分类 所以只需要判断第一个数据的 ChannelId即可

            if (data.All(x => x.Value >= InstructionSet.Invalid_Decimal)) return;
            // The first table whose limit covers any id wins, so the batch goes by its lowest id:
            // ids 25 to 48 go to ChannelData2, and batches with ids only above 128 are dropped.
            if (data.Any(x => x.ChannelId <= 24))
            {
                AppendData(ChannelData1, data);
            }
            else if (data.Any(x => x.ChannelId <= 48))
            {
                AppendData(ChannelData2, data);

            }
            else if (data.Any(x => x.ChannelId <= 72))
            {
                AppendData(ChannelData3, data);
            }
            else if (data.Any(x => x.ChannelId <= 96))
            {
                AppendData(ChannelData4, data);
            }
            else if (data.Any(x => x.ChannelId <= 120))
            {
                AppendData(ChannelData5, data);
            }
            else if (data.Any(x => x.ChannelId <= 128))
            {
                AppendData(ChannelData6, data);
            }
        }


        private void AppendData(ObservableCollection<ChannelDataViewModel> channels, List<ChannelModel> list)
        {
            // Sorting puts the lowest channel first, and it supplies the row's number, date and
            // time.
            list = list.OrderBy(x => x.ChannelId).ToList();
            int number = list.First().Number;
            string date = list.First().DateTime.ToString("yyyy-MM-dd");
            string time = list.First().DateTime.ToString("HH:mm:ss");
            var model = new ChannelDataViewModel()
            {
                Number = number,
                Date = date,
                Time = time
            };

            // Inserted at index 0 so the newest row is on top.
            channels.Insert(0, model);

            // The i-th reading in sorted order fills column Ch{i}, so in a batch for channels 25
            // to 48, channel 25 lands in Ch1.
            for (int i = 1; i <= 24; i++)
            {
                // A batch shorter than 24 ends the row early, leaving the remaining cells unset.
                if (i > list.Count) return;

                var data = list[i - 1];
                // Channels past ChannelCnt keep their cells unset.
                if (data.ChannelId > ChannelCnt) continue;
                string col = "Ch" + i;
                string val = "";
                // Invalid readings become empty cells, and other values use two decimals, for
                // example 12.3 shows as 12.30.
                if (data.Value != InstructionSet.Invalid_Decimal)
                    val = data.Value.ToString("F2");
                // Sets the model property named by col, from Ch1 to Ch24, to the formatted text.
                UtilHelper.SetInstancePropertyValue(model, col, val);
            }
        }

        /// <summary>
        /// 重置界面
        /// </summary>
        public void Reset()
        {
            // The collections are created on load, so this needs the page to have loaded first.
            ChannelData1.Clear();
            ChannelData2.Clear();
            ChannelData3.Clear();
            ChannelData4.Clear();
            ChannelData5.Clear();
            ChannelData6.Clear();
        }
    }
}
