namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// Limits are whole numbers, unlike the decimal channel values. Channel uses short, like
    /// ChannelModel.ChannelId.
    /// </summary>
    public class DeviceLimitsModel: ResponseModel
    {
        public DeviceLimitsModel()
        {

        }

        /// <summary>
        /// 通道ID（1-24）
        /// </summary>
        public short Channel { get; set; }

        /// <summary>
        ///   最小值
        /// </summary>
        public int Min { get; set; }

        /// <summary>
        /// 最大值
        /// </summary>
        public int Max { get; set; }
    }
}
