namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 获取设备单位类型
    /// </summary>
    public class DeviceUnitModel : ResponseModel
    {
        /// <summary>
        /// Nothing here ties Description to the number; whoever fills the model sets both.
        /// </summary>
        public DeviceUnitModel()
        {

        }
        /// <summary>
        /// 单位类型编号
        /// </summary>
        public int UnitType { get; set; }

        /// <summary>
        /// 单位名称
        /// </summary>
        public string Description { get; set; }
    }
}
