// 替身：MessageBoxManager（改写 Windows 消息框按钮文字的外部库）。只保存按钮文字，不改写系统消息框。
namespace System.Windows
{
    /// <summary>
    /// 消息框按钮文字
    /// </summary>
    public static class MessageBoxManager
    {
        public static string OK = "OK";

        /// <summary>
        /// Does nothing here; the real Register hooks message boxes to change their button text.
        /// </summary>
        public static void Register()
        {
        }

        public static void Unregister()
        {
        }
    }
}
