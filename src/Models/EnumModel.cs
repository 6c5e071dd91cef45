namespace IXVEVAN.Models
{
    /// <summary>
    /// 枚举模型
    /// </summary>
    public class  EnumModel
    {
        /// <summary>
        /// 索引值
        /// </summary>
        public int Value { get; set; }

        /// <summary>
        /// 显示文本
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// 资源键
        /// </summary>
        public string ResourceKey { get; set; }

        /// <summary>
        /// 资源值
        /// </summary>
        public string ResourceValue { get; set; }
    }
}
