/*
 * Holds one sampled channel reading with its sequence number and timestamp, and offers date and
 * time strings for display and export. Clone copies all stored properties into a new instance.
 */
using System;

namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 记录的数据(每秒1次)，打印与导出的数据也使用此类型的数据；
    /// </summary>
    [Serializable]
    public class ChannelModel
    {
        public ChannelModel()
        {
            // New readings start selected.
            IsSelected = true;
        }

        /// <summary>
        /// 编号
        /// </summary>
        public int Number { get; set; }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; }

        public string StrDate
        {
            get
            {
                // Uses a fixed year-month-day pattern rather than the culture's date format.
                return DateTime.ToString("yyyy-MM-dd");
            }
        }

        public string StrTime
        {
            get
            {
                // Uses a 24-hour clock, so a reading taken at 3 pm shows as 15:00:00.
                return DateTime.ToString("HH:mm:ss");
            }
        }

        /// <summary>
        /// 通道ID（1-24）
        /// </summary>
        public short ChannelId { get; set; }
        /// <summary>
        /// 通道名称（Ch1-Ch24）
        /// </summary>
        public string ChannelName { get; set; }

        /// <summary>
        /// 是否选择
        /// </summary>
        public bool IsSelected { get; set; }
        /// <summary>
        /// 通道数据
        /// </summary>
        public decimal Value { get; set; }

        /// <summary>
        /// Every property is a value type or a string, so the copy shares nothing that can be
        /// changed through the original.
        /// </summary>
        public ChannelModel Clone()
        {
            return new ChannelModel()
            {
                Number = this.Number,
                DateTime = this.DateTime,
                ChannelId = this.ChannelId,
                ChannelName = this.ChannelName,
                IsSelected = this.IsSelected,
                Value = this.Value
            };
        }
    }
}
