using IXVEVAN.Models.CommModels;

using System.Windows;

namespace IXVEVAN.Events
{
    /// <summary>
    /// 1 秒临时数据
    /// </summary>
    public class RequestCurrentHDataEventArgs : RoutedEventArgs
    {
        /// <summary>
        /// 统计数据 
        /// </summary>
        public CurrentDataModel CurrentHData { get; set; }
    }
}
