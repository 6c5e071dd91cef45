/*
 * Shows WPF message boxes and fills in a localized title when the caller passes none. The default
 * title comes from the resource key attached to the matching MessageBoxTypes member, looked up
 * through EnumHelper and then MultiLangGloble. Warning, Error and Confirm go through Show, which
 * relabels the OK button with a localized string while the dialog is open. Info calls
 * MessageBox.Show directly, so its OK button is not relabeled.
 */
using System.Windows;
using IXVEVAN.Enums;
using IXVEVAN.MultiLang;

namespace IXVEVAN.Helpers
{
    /// <summary>
    /// 窗体辅助类
    /// </summary>
    public class MessageBoxHelper
    {
        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="content">消息内容</param>
        /// <param name="title">消息框标题，默认Info</param>
        public static MessageBoxResult Info(Window owner,string content, string title = "")
        {
            // Both null and "" count as no title.
            if (string.IsNullOrEmpty(title))
                title = MultiLangGloble.GetString(EnumHelper.GetEnumResourceKey(MessageBoxTypes.Info));
            // This bypasses Show, so MessageBoxManager is not registered here and the OK text is
            // not localized.
            return MessageBox.Show(owner, content, title, MessageBoxButton.OK,
                MessageBoxImage.Asterisk);
        }


        /// <summary>
        /// 显示警告消息框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="content">消息内容</param>
        /// <param name="title">消息框标题，默认Warning</param>
        public static MessageBoxResult Warning(Window owner, string content, string title = "")
        {
            if (string.IsNullOrEmpty(title))
                title = MultiLangGloble.GetString(EnumHelper.GetEnumResourceKey(MessageBoxTypes.Warning));
            return Show(owner, content, title, MessageBoxButton.OK,
                MessageBoxImage.Exclamation);
        }


        /// <summary>
        /// 显示错误消息框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="content">消息内容</param>
        /// <param name="title">消息框标题，默认Error</param>
        public static MessageBoxResult Error(Window owner, string content, string title = "")
        {
            if (string.IsNullOrEmpty(title))
                title = MultiLangGloble.GetString(EnumHelper.GetEnumResourceKey(MessageBoxTypes.Error));
            return Show(owner, content, title, MessageBoxButton.OK,
                MessageBoxImage.Hand);
        }


        /// <summary>
        /// 显示确认消息框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="content">消息内容</param>
        /// <param name="title">消息框标题，默认Confirm</param>
        public static MessageBoxResult Confirm(Window owner, string content, string title = "")
        {
            if (string.IsNullOrEmpty(title))
                title = MultiLangGloble.GetString(EnumHelper.GetEnumResourceKey(MessageBoxTypes.Confirm));
            // YesNo buttons; callers test the result against MessageBoxResult.Yes.
            return Show(owner, content, title, MessageBoxButton.YesNo,
                MessageBoxImage.Question);
        }


        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="owner">父窗体</param>
        /// <param name="msg">消息内容</param>
        /// <param name="text">消息框标题</param>
        /// <param name="buttons">按钮</param>
        /// <param name="image">图标</param>
        public static MessageBoxResult Show(Window owner, string msg, string text, MessageBoxButton buttons, MessageBoxImage image)
        {
            // The OK text is set before Register so it is in place when the dialog opens. Only OK
            // is assigned here, so Yes and No keep whatever labels MessageBoxManager already
            // holds.
            MessageBoxManager.OK = MultiLangGloble.GetString("MessageBox_Button_OK");
            MessageBoxManager.Register();
            // MessageBox.Show is modal and blocks until the user closes the dialog. That is why
            // Unregister on the next line runs only after the box is gone.
            MessageBoxResult result = MessageBox.Show(owner, msg, text, buttons, image);
            MessageBoxManager.Unregister();
            return result;
        }
    }
}
