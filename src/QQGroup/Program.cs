/*
 * Shows the login dialog first, and opens the main window for the signed-in user only when the
 * login ends with OK.
 */
using System;
using System.Windows.Forms;
using quaravel;
using QQGroup.AppLogin;
using QQGroup.AppMain.MainControl;

namespace QQGroup
{
    static class Program
    {
        /// <summary>
        /// 登录后打开主窗口
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            UserCenter.TUserInfo LoginUser;
            using (TLogin Login = new TLogin())
                if (Login.ShowDialog(out LoginUser) != DialogResult.OK) return;
            Application.Run(new TMainForm(LoginUser));
        }
    }
}
