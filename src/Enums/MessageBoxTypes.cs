using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 消息框类型
    /// </summary>
    public enum MessageBoxTypes
    {
        /// <summary>
        /// 信息
        /// </summary>
        [Description("Info")]
        [ResourceKey("MessageBox_Title_Info")]
        Info = 1,

        /// <summary>
        /// 警告
        /// </summary>
        [Description("Warning")]
        [ResourceKey("MessageBox_Title_Warning")]
        Warning = 2,

        /// <summary>
        /// 错误
        /// </summary>
        [Description("Error")]
        [ResourceKey("MessageBox_Title_Error")]
        Error = 3,

        /// <summary>
        /// 确认
        /// </summary>
        [Description("Confirm")]
        [ResourceKey("MessageBox_Title_Confirm")]
        Confirm = 4
    }
}
