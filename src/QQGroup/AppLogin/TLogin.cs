/*
 * Shows a modal login dialog that checks a user name and password with the user-center service and
 * records the signed-in account in shared UserCenter fields. It turns each failure reply into a
 * specific message. The last successful credentials are kept per Windows user in the Visual Basic
 * registry settings store, encrypted with DPAPI, and restored on Load unless a caller supplied a
 * user name. Callers either show the form through a ShowDialog overload and receive the captured
 * TUserInfo through an out parameter, or call the public Login or the three-argument ShowDialog
 * without showing the window. A PictureBox subclass draws centered banner text over its image.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using quaravel;
using quaravel.PubilcValue;
using BizQQSend.AppMain.SubForm;
using Microsoft.VisualBasic;
using System.Runtime.InteropServices;
using System.Text;
using System.Security.Cryptography;
using RWXComLibrary.APISdk.ServiceAPI;
using QQGroup.AppObject;

#endregion

namespace QQGroup.AppLogin
{
    /// <summary>
    ///     百分百提取QQ群成员软件登录窗口
    /// </summary>
    public partial class TLogin : Form
    {
        [DllImport("kernel32")]
        private static extern long WritePrivateProfileString(string section, string key,
                                                 string val, string filePath);
        [DllImport("kernel32")]
        private static extern long GetPrivateProfileString(string section, string key,
                                                 string def, StringBuilder retVal,
                                                    int size, string filePath);

        /// <summary>
        /// Writes under application "bujiaqun", section "userinfo". The login methods pass
        /// "bujiaqun" as the key too, so the one string names both the application and the key.
        /// </summary>
        public static void SaveSetting(string key, string value)
        {
            Interaction.SaveSetting("bujiaqun", "userinfo", key, value);
        }

        public static string GetSetting(string key)
        {
            // Returns the empty default when the key is missing, which TLogin_Load treats as
            // nothing saved.
            return Interaction.GetSetting("bujiaqun", "userinfo", key, "");
        }

        /// <summary>
        /// CurrentUser scope with no extra entropy ties the ciphertext to the current Windows
        /// account. Base64 lets the bytes be stored as a string setting.
        /// </summary>
        private static string ProtectCredentials(string text)
        {
            byte[] data = ProtectedData.Protect(Encoding.UTF8.GetBytes(text), null, DataProtectionScope.CurrentUser);
            return Convert.ToBase64String(data);
        }

        /// <summary>
        /// Returns the stored text unchanged when it is not Base64 or cannot be decrypted, so a
        /// value saved as plain text still loads. Any other exception reaches the caller, where
        /// TLogin_Load swallows it.
        /// </summary>
        private static string UnprotectCredentials(string stored)
        {
            try
            {
                byte[] data = ProtectedData.Unprotect(Convert.FromBase64String(stored), null, DataProtectionScope.CurrentUser);
                return Encoding.UTF8.GetString(data);
            }
            catch (FormatException)
            {
                return stored;
            }
            catch (CryptographicException)
            {
                return stored;
            }
        }

        #region 私有字段

        /// <summary>
        /// Filled through the out parameter of the UserCenter calls and handed back by every
        /// ShowDialog overload. It keeps its default if no login was attempted, for example after
        /// Cancel.
        /// </summary>
        private UserCenter.TUserInfo OutUserInfo;
        /// <summary>
        /// Set only by the prefilling ShowDialog overload. When it is non-empty, TLogin_Load skips
        /// restoring saved credentials so the caller's values stay in the boxes.
        /// </summary>
        private string PresetUserName = null;
        #endregion

        #region 构造方法

        /// <summary>
        ///     初始化TLogin类的新实例
        /// </summary>
        public TLogin()
        {
            InitializeComponent();
            // Banner text and link targets come from OEM settings. lbl_Reg_LinkClicked opens
            // whatever URL is stored in lbl_Reg.Tag here.
            this.img_Banners.Text = RWXCom.GetOEM("title");
            lbl_Reg.Tag = RWXCom.GetOEM("reglink");
            lbl_ForgetPassword.Tag = RWXCom.GetOEM("changepwlink");            
        }

        #endregion

        // 显示登录窗口

        public DialogResult ShowDialog(out UserCenter.TUserInfo UserInfo)
        {
            // Blocks until the form closes. DialogResult.OK is set only by ButtonLogin_Click after
            // a successful login; the Cancel button or closing the window yields Cancel.
            var iResult = base.ShowDialog();
            UserInfo = OutUserInfo;
            return iResult;
        }

        public DialogResult ShowDialog(out UserCenter.TUserInfo UserInfo, string UserName, string PassWord)
        {
            // Must be assigned before base.ShowDialog, because Load runs while the form is being
            // shown.
            PresetUserName = UserName;
            this.txt_Username.Text = UserName;
            this.txt_Password.Text = PassWord;
            var iResult = base.ShowDialog();
            UserInfo = OutUserInfo;
            return iResult;
        }

        // 登录
        public bool? ShowDialog(string UserName, string Password, out UserCenter.TUserInfo UserInfo)
        {
            // Uses Login_RWX and exact string equality, unlike Login, which uses Contains. This
            // path neither updates the UserCenter static fields nor saves credentials. Message
            // boxes are owned by this form even though it is not displayed.
            var returnValue = UserCenter.Login_RWX(UserName, Password, out OutUserInfo);
            if (returnValue == "Success")
            {
                OutUserInfo.UserName = UserName;
                OutUserInfo.Password = Password;
                // Trial and basic accounts both get the same usage-limit notice; other user types
                // get no message.
                if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Test)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "免费试用用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                else if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Vip)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "普通注册用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                UserInfo = OutUserInfo;
                return true;
            }
            else
            {
                if (returnValue == "UserName or Password Error")
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "用户名或密码错误");
                else if (returnValue == "Repeat")
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "同一帐号同一时间只能一人登录！！！\n如果您上次异常退出程序，请2-3分钟后尝试重新登录。");
                else if (returnValue == "Timeout")
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "服务器正忙，请稍后再试。");
                else if (returnValue == "Database connect error")
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "数据库连接失败，请联系在线客服协助解决");
                else 
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "出现未知错误，请联系在线客服协助解决");
                
                // On failure the out value is whatever Login_RWX left in OutUserInfo.
                UserInfo = OutUserInfo;
                return false;
            }

        }
        #region 页面事件

        private void TLogin_Shown(object sender, EventArgs e)
        {
            // Shown fires after Load, so a restored or prefilled user name sends focus straight to
            // the password box.
            if (string.IsNullOrEmpty(this.txt_Username.Text))
                this.txt_Username.Focus();
            else this.txt_Password.Focus();
        }

        private void LinkLabelForgetPassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var url = RWXCom.GetOEM("forgetpwlink");
            // An empty or missing OEM value means nothing is opened.
            if (!string.IsNullOrEmpty(url)) NetWork.OpenLink(url);
        }

        private void ButtonTry_Click(object sender, EventArgs e)
        {
            // The registration page opens only if the message box returns OK.
            if (MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "需要注册账号才能免费试用!") == DialogResult.OK)
            {
                NetWork.OpenLink(RWXCom.GetOEM("reglink"));
            }
        }

        private void ButtonLogin_Click(object sender, EventArgs e)
        {
            // Only empty text is rejected; a name made of spaces is passed on to the service.
            if (string.IsNullOrEmpty(txt_Username.Text))
            {
                MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "请输入用户名");
                txt_Username.Focus();
                return;
            }
            if (string.IsNullOrEmpty(txt_Password.Text))
            {
                MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "请输入密码");
                txt_Password.Focus();
                return;
            }
            // On success the user name is also written to Setting.cfg in DataDir, and setting
            // DialogResult closes the modal form. On failure the form stays open for another try.
            if (Login(txt_Username.Text, txt_Password.Text))
            {
                AppObject.Variable.GlobalSettings.LoginUsername = txt_Username.Text;
                AppObject.Variable.GlobalSettings.SaveSetting(AppObject.Variable.DataDir + @"Setting.cfg");
                DialogResult = DialogResult.OK;
            }
        }
        /// <summary>
        /// 用户登录
        /// </summary>
        /// <param name="UserName"></param>
        /// <param name="Password"></param>
        /// <param name="UserInfo">输出用户信息</param>
        /// <returns></returns>
        public bool Login(string UserName, string Password, out UserCenter.TUserInfo UserInfo)
        {
            // Replies are matched with Contains, and the checks run in the order written. For
            // example, a reply "UserName or Password Error" fails the "UserName Error" test but
            // passes "Password Error", so it shows the wrong-password message.
            var returnValue = UserCenter.Login(UserName, Password, out OutUserInfo);
            if (returnValue.Contains("Success"))
            {
                OutUserInfo.UserName = UserName;
                OutUserInfo.Password = Password;
                // Static session fields are updated only on success here; the private overload
                // also sets them before the call.
                UserCenter.m_UserName = UserName;
                UserCenter.m_PassWord = Password;
                UserCenter.m_Guid = OutUserInfo.uid;
                if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Test)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "免费试用用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                else if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Vip)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "普通注册用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                // Saves the arguments joined by an apostrophe. For example, "alice" and "pw"
                // become alice'pw before encryption.
                SaveSetting("bujiaqun", ProtectCredentials(UserName + "'" + Password));
                UserInfo = OutUserInfo;
                return true;
            }
            else
            {
                if (returnValue.Contains("UserName Error"))
                {
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "用户不存在。");
                    // An unknown user sees a registration dialog. Its link comes from
                    // GetAgentIdUtil.GetAgentId(10, user name, OEM2) when Constant.OEM2 equals the
                    // literal compared below, and from the OEM "reglink" setting otherwise.
                    frmYihaotong tong = new frmYihaotong();
                    if (Constant.OEM2 == "OEM_ID_PLACEHOLDER")
                    {
                        tong.linkReg.Tag = GetAgentIdUtil.GetAgentId(10, UserName, Constant.OEM2).RegLink;
                    }
                    else tong.linkReg.Tag = RWXCom.GetOEM("reglink");
                    tong.ShowDialog();
                    tong.Dispose();
                }
                else if (returnValue.Contains("Password Error"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "登录密码错误。");
                else if (returnValue.Contains("Repeat"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "同一帐号同一时间只能一人登录！！！\n如果您上次异常退出程序，请2-3分钟后尝试重新登录。");
                else if (returnValue.Contains("Timeout"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "服务器正忙，请稍后再试。");
                else if (returnValue.Contains("Database connect error"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "数据库连接失败，请联系在线客服协助解决");
                else 
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "出现未知错误，请联系在线客服协助解决");
                
                UserInfo = OutUserInfo;
                return false;
            }

        }


        // 登录

        private bool Login(string UserName, string Password)
        {
            // Assigned before the service call, so these shared fields hold the attempted
            // credentials even when login fails.
            UserCenter.m_UserName = UserName;
            UserCenter.m_PassWord = Password;
            var returnValue = UserCenter.Login(UserName, Password, out OutUserInfo);
            if (returnValue.Contains("Success"))
            {
                OutUserInfo.UserName = UserName;
                OutUserInfo.Password = Password;
                UserCenter.m_UserName = UserName;
                UserCenter.m_PassWord = Password;
                UserCenter.m_Guid = OutUserInfo.uid;
                if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Test)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "免费试用用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                else if (OutUserInfo.UserType == UserCenter.UserTypeEnum.UserType_Vip)
                    MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, "普通注册用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。");
                SaveSetting("bujiaqun", ProtectCredentials(txt_Username.Text + "'" + txt_Password.Text));
                return true;
            }
            else
            {
                // Adds an "Other Error_" case that shows the reply itself. Every underscore
                // becomes "(" and a ")" is appended, so "Other Error_42" displays as "Other
                // Error(42)".
                if (returnValue.Contains("UserName Error"))
                {
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "用户不存在。");
                    frmYihaotong tong = new frmYihaotong();
                    if (Constant.OEM2 == "OEM_ID_PLACEHOLDER")
                    {
                        tong.linkReg.Tag = GetAgentIdUtil.GetAgentId(10, UserName, Constant.OEM2).RegLink;
                    }
                    else tong.linkReg.Tag = RWXCom.GetOEM("reglink");
                    tong.ShowDialog();
                    tong.Dispose();
                }
                else if (returnValue.Contains("Password Error"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "登录密码错误。");
                else if (returnValue.Contains("Repeat"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "同一帐号同一时间只能一人登录！！！\n如果您上次异常退出程序，请2-3分钟后尝试重新登录。");
                else if (returnValue.Contains("Timeout"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "服务器正忙，请稍后再试。");
                else if (returnValue.Contains("Database connect error"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "数据库连接失败，请联系在线客服协助解决");
                else if (returnValue.Contains("Other Error_"))
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, returnValue.Replace("_","(")+")");
                else
                    MsgBox.Show(MsgBox.MsgBoxType.msgCritical, this, "出现未知错误，请联系在线客服协助解决");
                
                return false;
            }
        }


        private void TLogin_Load(object sender, EventArgs e)
        {
            try
            {
                // A caller-supplied user name takes precedence over saved credentials.
                if (string.IsNullOrEmpty(PresetUserName))
                {
                    string read = GetSetting("bujiaqun");
                    if (!string.IsNullOrEmpty(read))
                    {
                        read = UnprotectCredentials(read);
                        // Splits on the apostrophe used when saving. A saved password containing
                        // an apostrophe comes back cut at that point. A value with no apostrophe
                        // makes namepwd[1] throw after the user name is already filled; the empty
                        // catch leaves it that way.
                        string[] namepwd = read.Split('\'');
                        this.txt_Username.Text = namepwd[0];
                        this.txt_Password.Text = namepwd[1];
                    }
                }
            }
            catch
            {
            }
        }
        #endregion

        private void lbl_Reg_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reads the URL from the clicked label's Tag, which the constructor fills for lbl_Reg.
            var url =((LinkLabel) sender).Tag.ToString();
            if (!string.IsNullOrEmpty(url)) NetWork.OpenLink(url);
        }

       

        private void lbl_UpdatePassword_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Reads the OEM "changepwlink" value on each click rather than from the label's Tag.
            var url = RWXCom.GetOEM("changepwlink");
            if (!string.IsNullOrEmpty(url)) NetWork.OpenLink(url);
        }

    }

    /// <summary>
    /// 水印控件
    /// </summary>
    public class MyPicBox : PictureBox
    {
        /// <summary>
        /// The area in which OnPaint centers the text. It defaults to 100 by 30 at the origin; the
        /// designer sets 300 by 70.
        /// </summary>
        public Rectangle TextRectangle
        {
            get { return _Rectangle; }
            set { _Rectangle = value; Invalidate(); }
        }

        Rectangle _Rectangle = new Rectangle(0, 0, 100, 30);
        public Color TextColor
        {
            get { return _Color; }
            set { _Color = value; Invalidate();}
        }

        Color _Color = Color.White;

        /// <summary>
        /// PictureBox normally hides Text and Font from the designer. These re-declarations expose
        /// them while keeping the values in the base properties, which OnPaint reads.
        /// </summary>
        [Browsable(true)]
        public new string Text
        {
            get { return base.Text; }
            set { base.Text = value; Invalidate();}
        }

        [Browsable(true)]
        public new Font Font
        {
            get { return base.Font; }
            set { base.Font = value; Invalidate();}
        }

        /// <summary>
        /// Draws after the base control paints its image, so the text lies on top. It is centered
        /// both ways within _Rectangle in _Color.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (StringFormat format = new StringFormat())
            using (SolidBrush brush = new SolidBrush(_Color))
            {
                format.Alignment = StringAlignment.Center;
                format.LineAlignment = StringAlignment.Center;
                e.Graphics.DrawString(Text, Font, brush, _Rectangle, format);
            }
        }
    }
}
