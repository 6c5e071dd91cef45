namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 获取设备类型编号
    /// </summary>
    public class DeviceTypeModel : ResponseModel
    {
        /// <summary>
        /// Nothing here ties Description to the number; whoever fills the model sets both.
        /// </summary>
        public DeviceTypeModel()
        {
        }
        /// <summary>
        /// 设备型号编号
        /// </summary>
        public int DeviceType { get; set; }

        /// <summary>
        /// 设备型号名称
        /// </summary>
        public string Description { get; set; }
    }
}
