using System.ComponentModel;
using IXVEVAN.Attributes;

namespace IXVEVAN.Enums
{
    /// <summary>
    /// 语言
    /// </summary>
    public enum LangTypes
    {
        /// <summary>
        /// 简体中文
        /// </summary>
        [Description("zh-CN")]
        [ResourceKey("Enum_LangTypes_ChineseSimplified")]
        ChineseSimplified = 1,

        /// <summary>
        /// 英语
        /// </summary>
        [Description("en-US")]
        [ResourceKey("Enum_LangTypes_English")]
        English = 2
    }
}
