/*
 * Holds a resource key on an attribute and checks it when the attribute is built by looking it up
 * through MultiLangGloble.GetString, so ResourceKey is only set once that lookup has run without
 * throwing.
 */
using IXVEVAN.MultiLang;
using System;
using System.Text;

namespace IXVEVAN.Attributes
{
    /// <summary>
    /// 资源键名特性
    /// </summary>
    public class ResourceKeyAttribute : Attribute
    {
        /// <summary>
        /// 资源键名
        /// </summary>
        public string ResourceKey { get; set; }

        public ResourceKeyAttribute(string key)
            : base()
        {
            try
            {
                if (string.IsNullOrEmpty(key)) throw new ArgumentNullException();
                // 测试是否为有效的资源文件key
                MultiLangGloble.GetString(key);
            }
            catch (Exception error)
            {
                // The ArgumentNullException for a null or empty key is caught here as well, so
                // callers see ArgumentException for both cases.
                throw new ArgumentException();
            }

            this.ResourceKey = key;
        }

    }
}
