using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using NUnit.Framework;
using quaravel;
using QQGroup.AppLogin;
using QQGroup.AppMain.MainControl;
using QQGroup.AppObject;

namespace QQGroup.Tests
{
    public class TLoginTests
    {
        /// <summary>
        /// Expected message box texts: the trial notice follows a successful UserType_Test login
        /// (alice, start) and the VIP notice a UserType_Vip one (bob).
        /// </summary>
        const string TrialNotice = "免费试用用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。";
        const string VipNotice = "普通注册用户只可以“连续使用5分钟、限制提取10个群的群成员、不支持导出数据功能”，若想无限制使用请联系客服购买。";
        /// <summary>
        /// Shown when an account that already holds a live session logs in again, as in the rep
        /// case and bob's second Login below.
        /// </summary>
        const string RepeatMessage = "同一帐号同一时间只能一人登录！！！\n如果您上次异常退出程序，请2-3分钟后尝试重新登录。";
        /// <summary>
        /// Out target shared by the tests; each ShowDialog or Login call overwrites it.
        /// </summary>
        UserCenter.TUserInfo Info;

        [SetUp]
        public void SetUp()
        {
            // Clears the messages and form actions left by the previous test, so Said holds only
            // what this test causes.
            Ui.Reset();
        }

        static void Type(TLogin Login, string UserName, string Password)
        {
            // Both boxes are set directly; no key events are sent.
            Ui.Find<TextBox>(Login, "txt_Username").Text = UserName;
            Ui.Find<TextBox>(Login, "txt_Password").Text = Password;
        }

        static string[] Boxes(TLogin Login)
        {
            return new[] { Ui.Find<TextBox>(Login, "txt_Username").Text, Ui.Find<TextBox>(Login, "txt_Password").Text };
        }

        [Test]
        public void StartShowsTheLoginDialogThenTheMainWindow()
        {
            Ui.When<TLogin>(delegate(TLogin Login)
            {
                Ui.Said.Add(Ui.Find<MyPicBox>(Login, "img_Banners").Text);
                Type(Login, "start", "pw");
                Ui.Click(Login, "btn_Login");
            });
            Ui.When<TMainForm>(delegate(TMainForm Main) { Ui.Said.Add("主窗口"); Main.Close(); });
            // Runs the program's entry point on this thread; it returns after the main window
            // closes, which the TMainForm action does.
            typeof(TLogin).Assembly.EntryPoint.Invoke(null, null);
            // The banner text is recorded before login, and the trial notice appears between the
            // login click and the main window.
            Assert.That(Ui.Said, Is.EqualTo(new[] { "百分百提取QQ群成员软件", TrialNotice, "主窗口" }));
        }

        [Test]
        public void LoginAsksForTheUserNameThenThePassword()
        {
            Ui.When<TLogin>(delegate(TLogin Login)
            {
                // The empty name is caught first; the second attempt has a name but no password,
                // so each click yields exactly one prompt and no login.
                Type(Login, "", "pw");
                Ui.Click(Login, "btn_Login");
                Type(Login, "alice", "");
                Ui.Click(Login, "btn_Login");
                Login.Close();
            });
            Assert.That(new TLogin().ShowDialog(out Info), Is.EqualTo(DialogResult.Cancel));
            Assert.That(Ui.Said, Is.EqualTo(new[] { "请输入用户名", "请输入密码" }));
        }

        [Test]
        public void GoodLoginIsSavedAndTheNextDialogRestoresIt()
        {
            // Starts with no settings file; File.Delete does nothing when the file is absent.
            File.Delete(Variable.DataDir + "Setting.cfg");
            Ui.When<TLogin>(delegate(TLogin Login) { Type(Login, "alice", "pw"); Ui.Click(Login, "btn_Login"); });
            Assert.That(new TLogin().ShowDialog(out Info), Is.EqualTo(DialogResult.OK));
            Assert.That(Ui.Said, Is.EqualTo(new[] { TrialNotice }));
            Assert.That(Info.UserType, Is.EqualTo(UserCenter.UserTypeEnum.UserType_Test));
            Assert.That(UserCenter.m_Guid, Is.EqualTo(Info.uid).And.Not.Empty);
            // The user name is stored readable in Setting.cfg, while the bujiaqun entry that keeps
            // the remembered pair must not contain it in clear.
            Assert.That(File.ReadAllText(Variable.DataDir + "Setting.cfg"), Does.Contain("<LoginUsername>alice</LoginUsername>"));
            Assert.That(TLogin.GetSetting("bujiaqun"), Does.Not.Contain("alice"), "kept encrypted");
            UserCenter.Out();

            string[] Restored = null;
            Ui.When<TLogin>(delegate(TLogin Login) { Restored = Boxes(Login); Login.Close(); });
            new TLogin().ShowDialog(out Info);
            Assert.That(Restored, Is.EqualTo(new[] { "alice", "pw" }));
        }

        [Test]
        public void SavedValueWithNoApostropheFillsTheUserNameOnly()
        {
            // The saved value is split at an apostrophe into name and password (compare "alice'pw"
            // below); with none, the whole value becomes the user name and the password box stays
            // empty.
            TLogin.SaveSetting("bujiaqun", "dave");
            string[] Restored = null;
            Ui.When<TLogin>(delegate(TLogin Login) { Restored = Boxes(Login); Login.Close(); });
            new TLogin().ShowDialog(out Info);
            Assert.That(Restored, Is.EqualTo(new[] { "dave", "" }));
        }

        [Test]
        public void PrefillingOverloadKeepsTheCallersValues()
        {
            TLogin.SaveSetting("bujiaqun", "alice'pw");
            string[] Shown = null;
            Ui.When<TLogin>(delegate(TLogin Login) { Shown = Boxes(Login); Login.Close(); });
            // Values passed to this overload win over the saved pair.
            new TLogin().ShowDialog(out Info, "carol", "secret");
            Assert.That(Shown, Is.EqualTo(new[] { "carol", "secret" }));
        }

        /// <summary>
        /// Then is the line expected after the message: for an unknown user, the registration
        /// dialog is recorded with its link tag, which carries the user name; odd is stored with
        /// the type Unknown in the account data.
        /// </summary>
        [TestCase("alice", "bad", "登录密码错误。", null)]
        [TestCase("nobody", "pw", "用户不存在。", "注册 http://127.0.0.1:8731/reg?product=10&user=nobody&oem=OEM_ID_PLACEHOLDER")]
        [TestCase("rep", "pw", RepeatMessage, null)]
        [TestCase("odd", "pw", "Other Error(1)", null)]
        public void FailedLoginShowsTheMessageForItsReply(string UserName, string Password, string Message, string Then)
        {
            UserCenter.TUserInfo Live;
            // Gives rep a session so the dialog's rep case gets the repeat reply; either reply is
            // accepted because an earlier case may already have logged rep in.
            Assert.That(UserCenter.Login("rep", "pw", out Live), Is.EqualTo("Success").Or.EqualTo("Repeat"));
            Ui.When<TLogin>(delegate(TLogin Login) { Type(Login, UserName, Password); Ui.Click(Login, "btn_Login"); Login.Close(); });
            Assert.That(new TLogin().ShowDialog(out Info), Is.EqualTo(DialogResult.Cancel));
            Assert.That(Ui.Said, Is.EqualTo(Then == null ? new[] { Message } : new[] { Message, Then }));
        }

        [Test]
        public void ServiceFailuresShowTheirMessages()
        {
            string Accounts = Path.Combine(Service.Data, "accounts.txt");
            var Login = new TLogin();
            // Hiding the account file produces the database message; the finally puts it back so
            // later tests still find the accounts.
            File.Move(Accounts, Accounts + ".off");
            try { Assert.That(Login.Login("bob", "pw", out Info), Is.False); }
            finally { File.Move(Accounts + ".off", Accounts); }
            // With the server stopped, the request gets the busy message; ServerStart with no
            // argument restarts the same script.
            Service.ServerStop();
            try { Assert.That(Login.Login("bob", "pw", out Info), Is.False); }
            finally { Service.ServerStart(); }
            Assert.That(Ui.Said, Is.EqualTo(new[] { "数据库连接失败，请联系在线客服协助解决", "服务器正忙，请稍后再试。" }));
        }

        [Test]
        public void LoginWithoutTheWindow()
        {
            var Login = new TLogin();
            // This overload logs in without showing the form and returns a bool.
            Assert.That(Login.ShowDialog("bob", "pw", out Info), Is.True);
            Assert.That(Info.UserType, Is.EqualTo(UserCenter.UserTypeEnum.UserType_Vip));
            UserCenter.m_Guid = Info.uid;
            UserCenter.Out();
            // A wrong password here shows different text from the dialog's button path (compare
            // the alice/bad case).
            Assert.That(Login.ShowDialog("bob", "bad", out Info), Is.False);
            Assert.That(Login.Login("bob", "pw", out Info), Is.True);
            Assert.That(UserCenter.m_Guid, Is.EqualTo(Info.uid));
            // A second login while the session from two lines above is live fails with
            // RepeatMessage.
            Assert.That(Login.Login("bob", "pw", out Info), Is.False);
            UserCenter.Out();
            Assert.That(Ui.Said, Is.EqualTo(new[] { VipNotice, "用户名或密码错误", VipNotice, RepeatMessage }));
        }

        [Test]
        public void LinksAndTryOpenTheirPages()
        {
            Ui.When<TLogin>(delegate(TLogin Login)
            {
                Ui.Click(Login, "lbl_Reg");
                Ui.Click(Login, "lbl_ForgetPassword");
                Ui.Click(Login, "lbl_UpdatePassword");
                Ui.Click(Login, "btn_Try");
                Ui.Click(Login, "btn_Cancel");
            });
            Assert.That(new TLogin().ShowDialog(out Info), Is.EqualTo(DialogResult.Cancel));
            // Only Try shows a message; the three links open their pages without one.
            Assert.That(Ui.Said, Is.EqualTo(new[] { "需要注册账号才能免费试用!" }));
            // Four pages are expected, the registration page twice; order is ignored because each
            // xdg-open call appends on its own.
            Assert.That(Service.TakeOpened(4), Is.EquivalentTo(new[] {
                "http://127.0.0.1:8731/reg", "http://127.0.0.1:8731/forgetpw", "http://127.0.0.1:8731/changepw", "http://127.0.0.1:8731/reg" }));
        }

        [Test]
        public void BannerDrawsItsTextCentredInTextRectangle()
        {
            // The text rectangle is the right half, x 100 to 199, so its centre column is 150.
            var Box = new MyPicBox { Size = new Size(200, 40), BackColor = Color.Black, TextColor = Color.White, Text = "██",
                Font = new Font(FontFamily.GenericSansSerif, 16), TextRectangle = new Rectangle(100, 0, 100, 40) };
            var Image = new Bitmap(200, 40);
            Box.DrawToBitmap(Image, new Rectangle(0, 0, 200, 40));
            int Left = 200, Right = -1;
            for (int x = 0; x < 200; x++)
                for (int y = 0; y < 40; y++)
                    if (Image.GetPixel(x, y).R > 128) { Left = Math.Min(Left, x); Right = Math.Max(Right, x); }
            // Nothing may be drawn in the left half; if nothing is drawn at all, Left stays 200
            // and Right -1, giving a midpoint of 99.5 that fails the next check.
            Assert.That(Left, Is.GreaterThanOrEqualTo(100));
            Assert.That((Left + Right) / 2.0, Is.EqualTo(150).Within(3));
        }
    }
}
