/*
 * Connects a group search manager and a member extraction manager to the window. The buttons start
 * or stop them, and their events fill the two lists, the progress bar and the status label. Every
 * handler does its work through Invoke, because the managers raise events while they run and the
 * controls must be changed on the UI thread. Groups found by a search collect in Groups, and
 * member extraction takes a copy of that list. Closing the window stops both managers, detaches
 * every handler and ends the server session.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Windows.Forms;
using quaravel;
using quaravel.MsgBox;
using quaravel.PubilcValue;
using QQGroup.AppMain.Core;

namespace QQGroup.AppMain.MainControl
{
    /// <summary>
    /// 主窗口：搜索群、提取群成员
    /// </summary>
    public partial class TMainForm : Form
    {
        private readonly TGroupSearchMag GroupSearch = new TGroupSearchMag();
        private readonly TQQSearchMag QQSearch = new TQQSearchMag();
        /// <summary>
        /// 搜索到的群
        /// </summary>
        private readonly List<UserCenter.TGroup> Groups = new List<UserCenter.TGroup>();

        public TMainForm(UserCenter.TUserInfo LoginUser)
        {
            InitializeComponent();
            // The Tables setting must be present, since a null value makes Split throw. A setting
            // of "10,20" gives the two tables "10" and "20".
            GroupSearch.Tables = new List<string>(ConfigurationManager.AppSettings["Tables"].Split(','));
            GroupSearch.LoginUser = LoginUser;
            QQSearch.LoginUser = LoginUser;
            GroupSearch.ChangeRun += OnChangeRun;
            QQSearch.ChangeRun += OnChangeRun;
            GroupSearch.SetProgress += OnSetProgress;
            QQSearch.SetProgress += OnSetProgress;
            GroupSearch.ShowDialog += OnShowDialog;
            QQSearch.ShowDialog += OnShowDialog;
            GroupSearch.OutGroup += OnOutGroup;
            QQSearch.OutQQ += OnOutQQ;
            // ShowSelectStart is static on both manager types, so these subscriptions outlive the
            // form unless FormClosed removes them.
            TGroupSearchMag.ShowSelectStart += OnShowSelectStart;
            TQQSearchMag.ShowSelectStart += OnShowSelectStart;
        }

        #region 管理器事件

        private void OnChangeRun(bool Run)
        {
            // Invoke blocks the raising thread until the UI thread has applied the change. While a
            // run is on, only Stop is enabled; after it, only the two start buttons are.
            Invoke((MethodInvoker)delegate
            {
                btn_Search.Enabled = !Run;
                btn_GetQQ.Enabled = !Run;
                btn_Stop.Enabled = Run;
            });
        }

        private void OnSetProgress(int Max, int Value)
        {
            Invoke((MethodInvoker)delegate
            {
                // Maximum is set first so that a Value above the old maximum is already in range.
                // Going from Max 50 to Max 100 with Value 80 would throw
                // ArgumentOutOfRangeException in the other order.
                prg_Progress.Maximum = Max;
                prg_Progress.Value = Value;
            });
        }

        private DialogResult OnShowDialog(MsgBoxType Type, string Text)
        {
            // The dialog is shown on the UI thread, and its button result is handed back to the
            // raising thread, which waits for it.
            return (DialogResult)Invoke(new Func<DialogResult>(delegate { return MsgBox.Show(MsgBox.MsgBoxType.msgInformation, this, Text); }));
        }

        private void OnOutGroup(List<UserCenter.TGroup> OutList)
        {
            Invoke((MethodInvoker)delegate
            {
                foreach (UserCenter.TGroup Group in OutList)
                {
                    // Groups and lst_Group grow together row for row, and btn_Search_Click clears
                    // them together.
                    Groups.Add(Group);
                    lst_Group.Items.Add(new ListViewItem(new string[] { Group.Num.ToString(), Group.Name }));
                }
            });
        }

        private void OnOutQQ(List<UserCenter.TQQ> OutList)
        {
            Invoke((MethodInvoker)delegate
            {
                foreach (UserCenter.TQQ QQ in OutList)
                    lst_QQ.Items.Add(new ListViewItem(new string[] { QQ.Num.ToString(), QQ.Name }));
            });
        }

        private void OnShowSelectStart(string Text)
        {
            Invoke((MethodInvoker)delegate { lbl_Status.Text = Text; });
        }

        #endregion

        #region 页面事件

        private void btn_Search_Click(object sender, EventArgs e)
        {
            Groups.Clear();
            lst_Group.Items.Clear();
            GroupSearch.Search(new TGroupSearchMag.TGroupSearchSetting { KeyWord = txt_KeyWord.Text });
        }

        private void btn_GetQQ_Click(object sender, EventArgs e)
        {
            lst_QQ.Items.Clear();
            // Groups is copied, so groups added or cleared on the UI thread afterwards do not
            // change the list the extraction works through.
            QQSearch.Search(new TQQSearchMag.TQQSearchSetting { GroupList = new List<UserCenter.TGroup>(Groups), SearchParam = new TQQSearchMag.TQQSearchParameter() });
        }

        private void btn_Stop_Click(object sender, EventArgs e)
        {
            // Both managers are stopped because the button does not record which one started the
            // current run.
            GroupSearch.Stop();
            QQSearch.Stop();
        }

        private void TMainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            GroupSearch.Stop();
            QQSearch.Stop();
            // 停止中的线程不再回到已关闭的窗口
            GroupSearch.ChangeRun -= OnChangeRun;
            QQSearch.ChangeRun -= OnChangeRun;
            GroupSearch.SetProgress -= OnSetProgress;
            QQSearch.SetProgress -= OnSetProgress;
            GroupSearch.ShowDialog -= OnShowDialog;
            QQSearch.ShowDialog -= OnShowDialog;
            GroupSearch.OutGroup -= OnOutGroup;
            QQSearch.OutQQ -= OnOutQQ;
            TGroupSearchMag.ShowSelectStart -= OnShowSelectStart;
            TQQSearchMag.ShowSelectStart -= OnShowSelectStart;
            // Ends the server session held in UserCenter.m_Guid, after both runs have been told to
            // stop.
            UserCenter.Out();
        }

        #endregion
    }
}
