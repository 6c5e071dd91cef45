namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// Does not derive from ResponseModel, so it has no result, message or received bytes.
    /// </summary>
    public class DeviceConnectTestModel
    {
        /// <summary>
        /// 型号
        /// </summary>
        public string ProductModel { get; set; }

        /// <summary>
        /// 通道数
        /// </summary>
        public int ChannelCount { get; set; }
    }
}
