/*
 * Shows a modal message box with one OK button over an owner window, taking its caption and icon
 * from the given type.
 */
using System.Windows.Forms;

namespace quaravel.PubilcValue
{
    /// <summary>
    /// 模式消息框
    /// </summary>
    public static class MsgBox
    {
        public enum MsgBoxType
        {
            msgInformation,
            msgCritical
        }

        /// <summary>
        /// 显示消息框
        /// </summary>
        /// <param name="Type">提示或错误</param>
        /// <param name="Owner">所属窗口</param>
        /// <param name="Text">内容</param>
        /// <returns>按下的按钮</returns>
        public static DialogResult Show(MsgBoxType Type, IWin32Window Owner, string Text)
        {
            // Only msgCritical gets the error caption and icon; msgInformation and any other value
            // get the information box.
            if (Type == MsgBoxType.msgCritical)
                return MessageBox.Show(Owner, Text, "错误", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return MessageBox.Show(Owner, Text, "提示", MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
    }
}
