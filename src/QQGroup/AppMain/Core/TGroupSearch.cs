using System;
using System.Collections.Generic;
using System.Text;
using QQGroup.AppMain.MainControl;
using quaravel;
using System.Threading;
using quaravel.MsgBox;
using System.Windows.Forms;

namespace QQGroup.AppMain.Core
{
    internal delegate void DChangeRun(bool Run);
    internal delegate void DOutGroup(List<UserCenter.TGroup> OutList);
    internal delegate void DSetProgressBar(int Max, int Value);
    internal delegate DialogResult DShowDialog(MsgBoxType MsgBoxType, string Text);

    internal class TGroupSearchMag
    {
        public event DChangeRun ChangeRun;
        public event DSetProgressBar SetProgress;
        public event DShowDialog ShowDialog;
        public event DOutGroup OutGroup;
        public UserCenter.TUserInfo LoginUser;
        public List<string> Tables;

        public static event UserDataBase.DShowSelectStart ShowSelectStart;

        /// <summary>
        /// 是否正在运行
        /// </summary>
        public bool IsRun = false;

        #region Func

        private int RetryCount = 0;

        /// <summary>
        /// 获取群号码
        /// </summary>
        /// <param name="SearchSetting">搜索设置</param>
        public void Search(TGroupSearchSetting SearchSetting)
        {
            try
            {
                if (!IsRun)
                {
                    if (SearchSetting != null)
                    {
                        IsRun = true;
                        Thread thrSearch = new Thread(new ParameterizedThreadStart(SearchFunc));
                        thrSearch.Start(SearchSetting);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// 停止
        /// </summary>
        public void Stop()
        {
            IsRun = false;
        }

        #endregion

        #region OutEvent

        private void e_ChangeRun(bool Run)
        {
            if (ChangeRun != null) ChangeRun(Run);
        }

        private void e_SetProgress(int Max, int Value)
        {
            if (SetProgress != null) SetProgress(Max, Value);
        }

        private DialogResult e_ShowDialog(MsgBoxType Type, string Text)
        {
            if (ShowDialog != null) return ShowDialog(Type, Text);
            else return DialogResult.None;
        }

        private void e_OutGroup(List<UserCenter.TGroup> Groups)
        {
            if (OutGroup != null) OutGroup(Groups);
        }

        #endregion

        /// <summary>
        /// 生成md5
        /// </summary>
        /// <param name="str">字符串</param>
        /// <returns>md5</returns>
        static string UserMd5(string str)
        {
            string pwd = "";
            System.Security.Cryptography.MD5 md5 = System.Security.Cryptography.MD5.Create();//实例化一个md5对像
            // 加密后是一个字节类型的数组，这里要注意编码UTF8/Unicode等的选择　
            byte[] s = md5.ComputeHash(System.Text.Encoding.UTF8.GetBytes(str)); for (int i = 0; i < s.Length; i++)
            {
                pwd += s[i].ToString("X");//可以转为大小写
            }
            return pwd;
        }

        #region Search

        /// <summary>
        /// 搜索
        /// </summary>
        /// <param name="SearchSettingObj">搜索设置</param>
        private void SearchFunc(object SearchSettingObj)
        {
            TGroupSearchSetting SearchSetting = (TGroupSearchSetting)SearchSettingObj;
            if (Tables == null) return;
            if (SearchSetting == null) return;
            IsRun = true;
            e_ChangeRun(true);
            e_SetProgress(Tables.Count, 0);
            try
            {
                string[] keyWords = SearchSetting.KeyWord.Split(new string[] { " " }, StringSplitOptions.RemoveEmptyEntries);
                foreach (string keyWord in keyWords)
                {
                    UserCenter.Search(UserCenter.m_Guid, keyWord);
                }
                List<UserCenter.TGroup> Groups = new List<UserCenter.TGroup>();
                for (int i = 0; i < Tables.Count && IsRun; i++)
                {
                    string Table = Tables[i];
                    int Page = 1;
                    string IsOK;
                    do
                    {
                        Thread.Sleep(1000);
                        IsOK = UserCenter.GetGroup(UserCenter.m_Guid, Table, SearchSetting.KeyWord, Page, SearchSetting.BigKind, SearchSetting.SmallKind, SearchSetting.Mast, SearchSetting.Range, ref Groups);
                        if (IsOK == "Success")
                        {
                            ShowSelectStart("群号码访问成功");
                            if (Groups != null && Groups.Count > 0) e_OutGroup(Groups);
                            RetryCount = 0;
                            Page++;
                            Thread.Sleep(4000);
                        }
                        else
                        {
                            UserCenter.Out();

                            while (true)
                            {
                                string IsLogin = UserCenter.Login(UserCenter.m_UserName, UserCenter.m_PassWord, out LoginUser);
                                if (IsLogin.Contains("Success"))
                                {
                                    UserCenter.m_Guid = LoginUser.uid;
                                    ShowSelectStart("群号码访问成功"); break;
                                }
                                else
                                    if (IsLogin.Contains("Repeat"))
                                    {
                                        Thread.Sleep(30000);
                                        ShowSelectStart("群号码访问失败重试" + RetryCount++ + "次");
                                    }
                                    else
                                    {
                                        ShowSelectStart("群号码访问失败重试" + (RetryCount++) + "次");
                                        break;
                                    }
                            }                           
                        }
                    } while ((IsOK != "Success" || Groups != null && Groups.Count >= 2000) && IsRun);
                    e_SetProgress(Tables.Count, i);
                }
            }
            catch
            {
            }
            e_SetProgress(100, 100);
            e_ChangeRun(false);
            IsRun = false;
        }

        #endregion

        #region Class

        internal class TGroupSearchSetting
        {
            public string KeyWord = "";
            public int BigKind = -1;
            public int SmallKind = -1;
            public int Range = 0;
            public int Mast = 0;
        }

        #endregion
    }
}
