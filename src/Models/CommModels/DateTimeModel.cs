using System;

namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 获取当前设备时间
    /// </summary>
    public class DateTimeModel : ResponseModel
    {
        /// <summary>
        /// Carries the device time together with the base result and message.
        /// </summary>
        public DateTimeModel()
        {

        }

        /// <summary>
        /// 时间
        /// </summary>
        public DateTime DateTime { get; set; }
    }
}
