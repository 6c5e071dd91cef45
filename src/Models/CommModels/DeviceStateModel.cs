namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 获取设备档位编号
    /// </summary>
    public class DeviceStateModel : ResponseModel
    {
        /// <summary>
        /// Nothing here ties Description to the number; whoever fills the model sets both.
        /// </summary>
        public DeviceStateModel()
        {

        }
        /// <summary>
        /// 档位编号
        /// </summary>
        public int DeviceState { get; set; }

        /// <summary>
        /// 档位名称
        /// </summary>
        public string Description { get; set; }
    }
}
