using System;
using System.Collections.Generic;
using System.Text;
using quaravel;
using System.Threading;
using QQGroup.AppMain.MainControl;
using quaravel.MsgBox;
using System.Windows.Forms;

namespace QQGroup.AppMain.Core
{
    internal delegate void DOutQQ(List<UserCenter.TQQ> OutList);

    internal class TQQSearchMag
    {
        public event DChangeRun ChangeRun;
        public event DSetProgressBar SetProgress;
        public event DShowDialog ShowDialog;
        public event DOutQQ OutQQ;
        public UserCenter.TUserInfo LoginUser;

        public static event UserDataBase.DShowSelectStart ShowSelectStart;

        #region Var

        public bool IsRun;

        #endregion

        #region Func

        private int RetryCount = 0;

        /// <summary>
        /// 提取群成员
        /// </summary>
        /// <param name="SearchSetting">提取设置</param>
        public void Search(TQQSearchSetting SearchSetting)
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
            if (IsRun) IsRun = false;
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

        private void e_OutQQ(List<UserCenter.TQQ> QQs)
        {
            if (OutQQ != null) OutQQ(QQs);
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

        private void SearchFunc(object SearchSettingObj)
        {            
            TQQSearchSetting SearchSetting = (TQQSearchSetting)SearchSettingObj;
            if (SearchSetting == null) return;
            IsRun = true;
            e_ChangeRun(true);
            e_SetProgress(100, 0);
            try
            {
                List<TGroupTable> GroupTables = new List<TGroupTable>();
                foreach (UserCenter.TGroup TempGroup in SearchSetting.GroupList)
                {
                    int TableName = (int)(TempGroup.Num / 1000000);
                    TGroupTable TempGroupTable = GroupTables.Find(delegate(TGroupTable Item) { return Item.TableName == TableName; });
                    if (TempGroupTable != null)
                    {
                        if (!TempGroupTable.GroupList.Exists(delegate(long Item) { return Item == TempGroup.Num; }))
                            TempGroupTable.GroupList.Add(TempGroup.Num);
                    }
                    else
                    {
                        TempGroupTable = new TGroupTable();
                        TempGroupTable.TableName = TableName;
                        TempGroupTable.GroupList.Add(TempGroup.Num);
                        GroupTables.Add(TempGroupTable);
                    }
                }
                List<long> SearchGroups = new List<long>();

                int ProgressBarMax = GroupTables.Count;
                e_SetProgress(ProgressBarMax, 0);
                List<UserCenter.TQQ> TempQQs = null;
                bool LimitReached = false;
                for (int i = 0; i < GroupTables.Count && IsRun; i++)
                {
                    for (int j = 0; j < GroupTables[i].GroupList.Count && IsRun; j++)
                    {
                        SearchGroups.Add(GroupTables[i].GroupList[j]);
                        if (SearchGroups.Count >= 20)
                        {
                            Thread.Sleep(1000);
                            string IsOK = UserCenter.GetQQ(UserCenter.m_Guid, SearchGroups.ToArray(), SearchSetting.SearchParam.SearchAll, SearchSetting.SearchParam.Gender, SearchSetting.SearchParam.StartAge, SearchSetting.SearchParam.EndAge, SearchSetting.SearchParam.Founder, SearchSetting.SearchParam.Administrator, SearchSetting.SearchParam.Member, ref TempQQs);
                            if (IsOK.Contains("Success"))
                            {
                                RetryCount = 0;
                                ShowSelectStart("群成员访问成功");
                                e_OutQQ(TempQQs);
                                SearchGroups.Clear();
                                Thread.Sleep(4000);
                            }
                            else
                            {
                                if (IsOK.Contains("SoMore"))
                                {
                                    e_OutQQ(TempQQs);
                                    if (LoginUser.UserType == UserCenter.UserTypeEnum.UserType_Vip)
                                        e_ShowDialog(MsgBoxType.OK, "普通用户只可以提取10个群的群成员！" + "\n" + "若想无限制使用请联系客服购买。");
                                    else
                                        e_ShowDialog(MsgBoxType.OK, "免费试用用户只可以提取10个群的群成员！" + "\n" + "若想无限制使用请联系客服购买。");
                                    LimitReached = true;
                                    break;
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
                                            ShowSelectStart("群成员访问成功");
                                            break;
                                        }
                                        else
                                            if (IsLogin.Contains("Repeat"))
                                            {
                                                Thread.Sleep(30000);
                                                ShowSelectStart("群成员访问失败重试" + RetryCount++ + "次");
                                            }
                                            else
                                            {
                                                ShowSelectStart("群成员访问失败重试" + RetryCount++ + "次");
                                                break;
                                            }
                                    }              
                                }


                            }
                        }
                    }
                    if (LimitReached) break;
                    e_SetProgress(ProgressBarMax, i);
                }
                if (!LimitReached && SearchGroups.Count > 0)
                {
                    string IsOK = UserCenter.GetQQ(UserCenter.m_Guid, SearchGroups.ToArray(), SearchSetting.SearchParam.SearchAll, SearchSetting.SearchParam.Gender, SearchSetting.SearchParam.StartAge, SearchSetting.SearchParam.EndAge, SearchSetting.SearchParam.Founder, SearchSetting.SearchParam.Administrator, SearchSetting.SearchParam.Member, ref TempQQs);
                    if (IsOK == "SoMore")
                    {
                        e_OutQQ(TempQQs);
                        if (LoginUser.UserType == UserCenter.UserTypeEnum.UserType_Vip)
                            e_ShowDialog(MsgBoxType.OK, "普通用户只可以提取10个群的群成员！" + "\n" + "若想无限制使用请联系客服购买。");
                        else
                            e_ShowDialog(MsgBoxType.OK, "免费试用用户只可以提取10个群的群成员！" + "\n" + "若想无限制使用请联系客服购买。");
                    }
                    else if (IsOK == "Success")
                    {
                        e_OutQQ(TempQQs);
                    }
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

        internal class TQQSearchSetting
        {
            public List<UserCenter.TGroup> GroupList;
            public TQQSearchParameter SearchParam;
        }

        internal class TQQSearchParameter
        {
            public bool SearchAll = true;
            public UserCenter.GenderEnum Gender = UserCenter.GenderEnum.A;
            public int StartAge = 0;
            public int EndAge = 0;
            public bool Founder = true;
            public bool Administrator = true;
            public bool Member = true;
        }

        private class TGroupTable
        {
            /// <summary>
            /// 表名
            /// </summary>
            public int TableName = 0;

            /// <summary>
            /// 群号
            /// </summary>
            public List<long> GroupList = new List<long>();
        }
        #endregion
        
    }
}
