/*
 * Every request goes through Call. It builds a GET URL from the configured base, the action name
 * and escaped name-value pairs, then splits the reply into a first result line and tab-separated
 * rows. Login, GetGroup and GetQQ read data from those rows only for the result lines they accept;
 * otherwise their outputs keep defaults or stay as they were. Out and Search return only the
 * result line. Network and read failures come back as "Timeout" instead of as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net;
using System.Text;

namespace quaravel
{
    /// <summary>
    /// 用户中心客户端：登录、搜索群、提取群成员。
    /// 请求为 HTTP GET，地址取自配置 UserCenterUrl；回复为文本行，第一行是结果，其后每行一条数据，字段以制表符分隔。
    /// </summary>
    public static class UserCenter
    {
        /// <summary>
        /// 当前会话
        /// </summary>
        public static string m_Guid = "";
        public static string m_UserName = "";
        public static string m_PassWord = "";

        /// <summary>
        /// 等待服务回复的毫秒数，超过则为 Timeout
        /// </summary>
        private const int TimeOut = 10000;

        public enum UserTypeEnum
        {
            /// <summary>免费试用用户</summary>
            UserType_Test,
            /// <summary>普通注册用户</summary>
            UserType_Vip,
            /// <summary>付费用户</summary>
            UserType_Paid
        }

        public enum GenderEnum
        {
            /// <summary>不限</summary>
            A
        }

        public class TUserInfo
        {
            public string uid = "";
            public UserTypeEnum UserType;
            public string UserName;
            public string Password;
        }

        public class TGroup
        {
            public long Num;
            public string Name;
        }

        public class TQQ
        {
            public long Num;
            public string Name;
        }

        public static string Login(string UserName, string PassWord, out TUserInfo UserInfo)
        {
            return Login("Login", UserName, PassWord, out UserInfo);
        }

        public static string Login_RWX(string UserName, string PassWord, out TUserInfo UserInfo)
        {
            return Login("Login_RWX", UserName, PassWord, out UserInfo);
        }

        /// <summary>
        /// Both public login methods share this body and differ only in the action name they
        /// request.
        /// </summary>
        private static string Login(string Action, string UserName, string PassWord, out TUserInfo UserInfo)
        {
            // UserInfo is always set. Unless the reply is Success with at least one row, its
            // fields keep their defaults.
            UserInfo = new TUserInfo();
            List<string[]> Rows;
            string Reply = Call(Action, out Rows, "user", UserName, "pwd", PassWord);
            if (Reply == "Success" && Rows.Count > 0)
            {
                // The first row must hold at least two fields, uid then user type. The type is
                // parsed by name or by number, so "UserType_Vip" and "1" both give UserType_Vip,
                // and any other text throws.
                UserInfo.uid = Rows[0][0];
                UserInfo.UserType = (UserTypeEnum)Enum.Parse(typeof(UserTypeEnum), Rows[0][1]);
            }
            return Reply;
        }

        /// <summary>
        /// 退出当前会话
        /// </summary>
        public static string Out()
        {
            List<string[]> Rows;
            // The session comes from m_Guid, not from a parameter.
            return Call("Out", out Rows, "guid", m_Guid);
        }

        public static string Search(string Guid, string KeyWord)
        {
            List<string[]> Rows;
            return Call("Search", out Rows, "guid", Guid, "keyword", KeyWord);
        }

        /// <summary>
        /// 取一页群（每页2000个，页码从1开始），成功时以该页替换 Groups
        /// </summary>
        public static string GetGroup(string Guid, string Table, string KeyWord, int Page, int BigKind, int SmallKind, int Mast, int Range, ref List<TGroup> Groups)
        {
            List<string[]> Rows;
            string Reply = Call("GetGroup", out Rows, "guid", Guid, "table", Table, "keyword", KeyWord, "page", Page.ToString(),
                "bigkind", BigKind.ToString(), "smallkind", SmallKind.ToString(), "mast", Mast.ToString(), "range", Range.ToString());
            if (Reply == "Success")
                Groups = Rows.ConvertAll(delegate(string[] Row) { return new TGroup { Num = long.Parse(Row[0]), Name = Row[1] }; });
            return Reply;
        }

        /// <summary>
        /// 提取群成员，成功或 SoMore（超出账号限制，只含限制内的成员）时以结果替换 QQs
        /// </summary>
        public static string GetQQ(string Guid, long[] GroupNums, bool SearchAll, GenderEnum Gender, int StartAge, int EndAge, bool Founder, bool Administrator, bool Member, ref List<TQQ> QQs)
        {
            List<string[]> Rows;
            // Group numbers are joined with commas, so {101, 202} is sent as "101,202". Bools go
            // as "True" or "False", and the gender goes as its enum name.
            string Reply = Call("GetQQ", out Rows, "guid", Guid, "groups", string.Join(",", Array.ConvertAll(GroupNums, delegate(long Num) { return Num.ToString(); })),
                "all", SearchAll.ToString(), "gender", Gender.ToString(), "startage", StartAge.ToString(), "endage", EndAge.ToString(),
                "founder", Founder.ToString(), "admin", Administrator.ToString(), "member", Member.ToString());
            if (Reply == "Success" || Reply == "SoMore")
                QQs = Rows.ConvertAll(delegate(string[] Row) { return new TQQ { Num = long.Parse(Row[0]), Name = Row[1] }; });
            return Reply;
        }

        /// <summary>
        /// 调用服务，返回第一行；服务无回复时返回 Timeout
        /// </summary>
        private static string Call(string Action, out List<string[]> Rows, params string[] NameValues)
        {
            Rows = new List<string[]>();
            // The action name is appended straight after the configured base, with no separator
            // added.
            StringBuilder Url = new StringBuilder(ConfigurationManager.AppSettings["UserCenterUrl"]).Append(Action).Append('?');
            // NameValues is read as name, value pairs, and every caller passes an even count.
            for (int i = 0; i < NameValues.Length; i += 2)
                Url.Append(NameValues[i]).Append('=').Append(Uri.EscapeDataString(NameValues[i + 1] ?? "")).Append('&');
            try
            {
                HttpWebRequest Request = (HttpWebRequest)WebRequest.Create(Url.ToString());
                // Timeout limits the wait for the response, and ReadWriteTimeout limits each read
                // from its stream; both are 10 seconds.
                Request.Timeout = TimeOut;
                Request.ReadWriteTimeout = TimeOut;
                using (WebResponse Response = Request.GetResponse())
                using (StreamReader Reader = new StreamReader(Response.GetResponseStream(), Encoding.UTF8))
                {
                    // An empty body gives an empty result line and no rows.
                    string Reply = Reader.ReadLine() ?? "";
                    string Line;
                    while ((Line = Reader.ReadLine()) != null)
                        Rows.Add(Line.Split('\t'));
                    return Reply;
                }
            }
            catch (WebException)
            {
                // WebException covers timeouts, failed connections and error status codes alike,
                // so callers see all of them as "Timeout".
                return "Timeout";
            }
            catch (IOException)
            {
                return "Timeout";
            }
        }
    }
}
