namespace IXVEVAN.Models
{
    /// <summary>
    /// 值模型
    /// </summary>
    public class ValueModel
    {
        /// <summary>
        /// 编号
        /// </summary>
        public int Number { set; get; }
        /// <summary>
        /// 值
        /// </summary>
        public double Value { set; get; }
    }
}
