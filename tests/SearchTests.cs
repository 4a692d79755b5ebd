/*
 * Runs the main window and the two search managers against the user center service. The tests
 * check the lists, status texts, paging, logging in again after a lost session, stopping, and the
 * member limit. Status collects every ShowSelectStart text. Because that event is static on both
 * manager types, SetUp subscribes and TearDown unsubscribes for each test, so texts from one test
 * never reach another. Each test ends its session with UserCenter.Out or by closing the main
 * window.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using NUnit.Framework;
using quaravel;
using QQGroup.AppLogin;
using QQGroup.AppMain.Core;
using QQGroup.AppMain.MainControl;

namespace QQGroup.Tests
{
    public class SearchTests
    {
        readonly List<string> Status = new List<string>();

        [SetUp]
        public void SetUp()
        {
            Ui.Reset();
            Status.Clear();
            TGroupSearchMag.ShowSelectStart += Status.Add;
            TQQSearchMag.ShowSelectStart += Status.Add;
        }

        [TearDown]
        public void TearDown()
        {
            TGroupSearchMag.ShowSelectStart -= Status.Add;
            TQQSearchMag.ShowSelectStart -= Status.Add;
        }

        /// <summary>Logs in as the login dialog does, leaving only what the search says.</summary>
        static UserCenter.TUserInfo LogIn(string UserName)
        {
            UserCenter.TUserInfo Info;
            Assert.That(new TLogin().Login(UserName, "pw", out Info), Is.True);
            Ui.Said.Clear();
            return Info;
        }

        /// <summary>Opens the main window for the user and starts a search for groups of both tables.</summary>
        static TMainForm SearchInMainWindow(string UserName)
        {
            var Main = new TMainForm(LogIn(UserName));
            Main.Show();
            Ui.Find<TextBox>(Main, "txt_KeyWord").Text = "游戏 音乐";
            Ui.Click(Main, "btn_Search");
            return Main;
        }

        [Test]
        public void MainWindowListsTheGroupsOfEveryTableThenMembersUpToTheLimit()
        {
            using (var Main = SearchInMainWindow("main"))
            {
                var Progress = Ui.Find<ProgressBar>(Main, "prg_Progress");
                var Search = Ui.Find<Button>(Main, "btn_Search");
                var GetQQ = Ui.Find<Button>(Main, "btn_GetQQ");
                // The condition holds once progress is full and the search button is enabled
                // again, which OnChangeRun does only when a run ends.
                Ui.WaitFor(() => Progress.Value == 100 && Search.Enabled);
                // The test takes the first two digits of a group number as the table it came from,
                // 10 or 20, and expects six groups from each.
                var Groups = Ui.Find<ListView>(Main, "lst_Group").Items.Cast<ListViewItem>().Select(i => i.Text.Substring(0, 2));
                Assert.That(Groups.Count(g => g == "10"), Is.EqualTo(6));
                Assert.That(Groups.Count(g => g == "20"), Is.EqualTo(6));
                Assert.That(Ui.Find<Label>(Main, "lbl_Status").Text, Is.EqualTo("群号码访问成功"));

                Ui.Click(Main, "btn_GetQQ");
                Ui.WaitFor(() => Ui.Said.Count == 1 && GetQQ.Enabled);
                // Ten groups of two members each give the 20 expected rows, alongside the
                // trial-user limit message.
                Assert.That(Ui.Said[0], Is.EqualTo("免费试用用户只可以提取10个群的群成员！\n若想无限制使用请联系客服购买。"));
                Assert.That(Ui.Find<ListView>(Main, "lst_QQ").Items.Count, Is.EqualTo(10 * 2));
                Main.Close();
            }
        }

        [Test]
        public void StopEndsARunningSearch()
        {
            using (var Main = SearchInMainWindow("stop"))
            {
                var Search = Ui.Find<Button>(Main, "btn_Search");
                var Stop = Ui.Find<Button>(Main, "btn_Stop");
                Ui.WaitFor(() => Stop.Enabled);
                Ui.Click(Main, "btn_Stop");
                Ui.WaitFor(() => Search.Enabled);
                // Stopping once the run has begun leaves only the six groups of the first table.
                Assert.That(Ui.Find<ListView>(Main, "lst_Group").Items.Count, Is.EqualTo(6), "the first table only");
                Main.Close();
            }
        }

        static List<UserCenter.TGroup> SearchGroups(TGroupSearchMag Mag, string KeyWord, List<int> Calls)
        {
            var Found = new List<UserCenter.TGroup>();
            // Calls records the size of each OutGroup batch, so paging shows up as one entry per
            // page.
            Mag.OutGroup += delegate(List<UserCenter.TGroup> Groups) { Found.AddRange(Groups); Calls.Add(Groups.Count); };
            Mag.Search(new TGroupSearchMag.TGroupSearchSetting { KeyWord = KeyWord });
            Ui.WaitFor(() => !Mag.IsRun);
            return Found;
        }

        [Test]
        public void GroupSearchPagesPast2000Groups()
        {
            var Calls = new List<int>();
            var Mag = new TGroupSearchMag { Tables = new List<string> { "30" }, LoginUser = LogIn("page") };
            var Found = SearchGroups(Mag, "大群", Calls);
            // The 2001 groups arrive as one full page of 2000 and a second page of 1. Having 2001
            // distinct numbers shows that no page was delivered twice.
            Assert.That(Calls, Is.EqualTo(new[] { 2000, 1 }));
            Assert.That(Found.Select(g => g.Num).Distinct().Count(), Is.EqualTo(2001));
            UserCenter.Out();
        }

        [Test]
        public void FailedGroupCallLogsInAgainAndGoesOn()
        {
            var Info = LogIn("relogin");
            var Mag = new TGroupSearchMag { Tables = new List<string> { "10", "20" }, LoginUser = Info };
            string Ended = UserCenter.m_Guid;
            // Ending the session before the search makes the first GetGroup fail, and the manager
            // has to get past that by logging in again.
            UserCenter.Out();
            var Found = SearchGroups(Mag, "游戏 音乐", new List<int>());
            // The new session differs from the ended one and equals the uid now held in LoginUser.
            Assert.That(UserCenter.m_Guid, Is.Not.EqualTo(Ended).And.EqualTo(Mag.LoginUser.uid));
            // Dividing by one million gives the table prefix, for example 10000123 / 1000000 = 10.
            Assert.That(Found.Count(g => g.Num / 1000000 == 10), Is.EqualTo(6), "the failed page, fetched again");
            Assert.That(Found.Count(g => g.Num / 1000000 == 20), Is.EqualTo(6));
            Assert.That(Status.Last(), Is.EqualTo("群号码访问成功"));

            var Members = new List<UserCenter.TQQ>();
            var QQMag = new TQQSearchMag { LoginUser = Info };
            QQMag.OutQQ += Members.AddRange;
            // With no window open, this handler answers OK at once, so the extraction goes on
            // without waiting.
            QQMag.ShowDialog += delegate { return DialogResult.OK; };
            QQMag.Search(new TQQSearchMag.TQQSearchSetting { GroupList = Found, SearchParam = new TQQSearchMag.TQQSearchParameter() });
            Ui.WaitFor(() => !QQMag.IsRun);
            Assert.That(Members.Count, Is.EqualTo(10 * 2), "asked for in the new session");
            UserCenter.Out();
        }

        [Test]
        public void StopEndsAGroupSearchThatCannotLogInAgain()
        {
            var Mag = new TGroupSearchMag { Tables = new List<string> { "10" }, LoginUser = LogIn("down") };
            bool Ended = false;
            Mag.ChangeRun += delegate(bool Run) { Ended = !Run; };
            // ServerStart runs in finally even when an assertion fails, so later tests do not meet
            // a stopped service.
            Service.ServerStop();
            try
            {
                Mag.Search(new TGroupSearchMag.TGroupSearchSetting { KeyWord = "游戏" });
                Ui.WaitFor(() => Status.Count > 0);
                // The first status reports the failed access with a retry count of 0.
                Assert.That(Status[0], Is.EqualTo("群号码访问失败重试0次"));
                Mag.Stop();
                Ui.WaitFor(() => Ended, 10);
            }
            finally { Service.ServerStart(); }
        }

        [Test]
        public void MemberExtractionStopsAtTheLimitInAFullBatch()
        {
            var Mag = new TQQSearchMag { LoginUser = LogIn("full") };
            var Found = new List<UserCenter.TQQ>();
            var Calls = 0;
            string Shown = null;
            Mag.OutQQ += delegate(List<UserCenter.TQQ> QQs) { Found.AddRange(QQs); Calls++; };
            Mag.ShowDialog += delegate(quaravel.MsgBox.MsgBoxType Type, string Text) { Shown = Text; return DialogResult.OK; };
            // 25 groups, numbered 40000000 to 40000024, which is more than the 10-group limit, are
            // all passed in one GroupList.
            var Groups = Enumerable.Range(0, 25).Select(i => new UserCenter.TGroup { Num = 40000000 + i, Name = "满批群" + i }).ToList();
            Mag.Search(new TQQSearchMag.TQQSearchSetting { GroupList = Groups, SearchParam = new TQQSearchMag.TQQSearchParameter() });
            Ui.WaitFor(() => !Mag.IsRun);
            // A single OutQQ event holding 20 members means extraction stopped at 10 groups of 2
            // members instead of asking again for the rest.
            Assert.That(Calls, Is.EqualTo(1));
            Assert.That(Found.Count, Is.EqualTo(10 * 2));
            Assert.That(Shown, Is.EqualTo("普通用户只可以提取10个群的群成员！\n若想无限制使用请联系客服购买。"));
            UserCenter.Out();
        }
    }
}
