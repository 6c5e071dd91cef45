namespace IXVEVAN.Models.CommModels
{
    /// <summary>
    /// 电能参数
    /// </summary>
    public class ElecParamsModel : ResponseModel
    {
        /// <summary>
        /// 电压
        /// </summary>
        public decimal Volt { get; set; }
        /// <summary>
        /// 电流
        /// </summary>
        public decimal Current { get; set; }
        /// <summary>
        /// 功率
        /// </summary>
        public decimal Power { get; set; }
        /// <summary>
        /// 频率
        /// </summary>
        public decimal Frequency { get; set; }
        /// <summary>
        /// 功率因数
        /// </summary>
        public decimal PowerFactor{ get; set; }
    }
}
