using System.Windows;
using IXVEVAN.Helpers;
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

        public MainWindow()
        {
            InitializeComponent();
            var colors = UtilHelper.GetColorList(128);
            _curvePage = new NewCurvePage(colors);
            _channelsPage = new NewChannelsPage() { ChannelsColor = colors };
            _dataPage = new NewDataPage();
            _elecParamsPage = new NewElecParamsPage();
            ChannelsFrame.Content = _channelsPage;
            CurveFrame.Content = _curvePage;
            DataFrame.Content = _dataPage;
            ElecParamsFrame.Content = _elecParamsPage;
        }
    }
}
