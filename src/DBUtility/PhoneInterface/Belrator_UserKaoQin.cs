using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Attendance signs (table Belrator_UserKaoQin): SignType "1" signs in, "2" signs out, one of
    /// each a user and day. The state is judged against the user's shift (Belrator_Shift):
    /// "迟到" after OnTime, "早退" before OffTime, else "正常".
    /// </summary>
    public class Belrator_UserKaoQin
    {
        private const string SignIn = "1";
        private const string SignOut = "2";

        /// <summary>
        /// A user's (OneSelf "1") or every user's (UseID when set) sign days over the dates, sign-in
        /// and sign-out side by side; State, when set, keeps the days either sign has.
        /// </summary>
        public DataTable GetUserKaoQinList(string DbName, string LoginID, string BeginDate, string EndDate, string OneSelf, string UseID, string State)
        {
            return SQLDBManger.getDbHelper(DbName).Query(
                "with d as (select distinct LoginID, date(SignTime) Day from Belrator_UserKaoQin where date(SignTime) between date(@b) and date(@e) and (@one<>'1' or LoginID=@login) and (@use='' or LoginID=@use)) " +
                "select d.LoginID, ifnull(u.UserName, '') LoginName, d.Day Date, '星期' || substr('日一二三四五六', cast(strftime('%w', d.Day) as integer) + 1, 1) Week, " +
                Side("i", "SignIn") + ", " + Side("o", "SignOut") + " " +
                "from d left join Belrator_User u on u.LoginID=d.LoginID " +
                "left join Belrator_UserKaoQin i on i.LoginID=d.LoginID and date(i.SignTime)=d.Day and i.SignType='1' " +
                "left join Belrator_UserKaoQin o on o.LoginID=d.LoginID and date(o.SignTime)=d.Day and o.SignType='2' " +
                "where (@state='' or i.State=@state or o.State=@state) order by d.Day desc, d.LoginID",
                "@b", BeginDate, "@e", EndDate, "@one", OneSelf ?? "", "@login", LoginID ?? "", "@use", UseID ?? "", "@state", State ?? "").Tables[0];
        }

        /// <summary>
        /// The columns of one side (sign-in or sign-out) of a day; the sign-in id is "SingInID".
        /// </summary>
        private static string Side(string alias, string prefix)
        {
            string id = prefix == "SignIn" ? "SingInID" : "SignOutID";
            return string.Format("{0}.SignID {2}, {0}.SignTime {1}Timer, {0}.State {1}State, {0}.Longitude {1}Longitude, {0}.Latitude {1}Latitude, {0}.Address {1}Address, {0}.Say {1}Say, {0}.Image1 {1}Image1, {0}.Image2 {1}Image2, {0}.Image3 {1}Image3", alias, prefix, id);
        }

        /// <summary>
        /// Signs the user in or out now. Refused for an unknown user or sign type, or a second sign
        /// of the same type that day.
        /// </summary>
        public List<ReturnList> SubmitUserKaoQin(string DbName, string EditionName, string LoginID, string SignType, string Longitude, string Latitude, string Address, string Distance, string Image1, string Image2, string Image3, string SAY, string PhoneNum)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            DataTable user = db.Query("select ifnull(s.OnTime, '') OnTime, ifnull(s.OffTime, '') OffTime from Belrator_User u left join Belrator_Shift s on s.ShiftID=u.ShiftID where u.LoginID=@l", "@l", LoginID).Tables[0];
            if (user.Rows.Count == 0)
            {
                return Answer("0", "用户不存在", "");
            }
            if (SignType != SignIn && SignType != SignOut)
            {
                return Answer("0", "签到类型错误", "");
            }
            string now = BasePhoneInterface.Now();
            if (db.GetSingle("select 1 from Belrator_UserKaoQin where LoginID=@l and SignType=@t and date(SignTime)=date(@d)", "@l", LoginID, "@t", SignType, "@d", now) != null)
            {
                return Answer("0", "今天已经提交过", "");
            }
            string time = now.Substring(11);
            string state = "正常";
            string onTime = user.Rows[0]["OnTime"].ToString(), offTime = user.Rows[0]["OffTime"].ToString();
            if (SignType == SignIn && onTime != "" && string.CompareOrdinal(time, onTime) > 0)
            {
                state = "迟到";
            }
            else if (SignType == SignOut && offTime != "" && string.CompareOrdinal(time, offTime) < 0)
            {
                state = "早退";
            }
            object id = db.GetSingle("insert into Belrator_UserKaoQin (LoginID, SignType, SignTime, State, Longitude, Latitude, Address, Distance, Image1, Image2, Image3, Say, PhoneNum) values (@l, @t, @d, @s, @lng, @lat, @a, @dist, @i1, @i2, @i3, @say, @p) returning SignID",
                "@l", LoginID, "@t", SignType, "@d", now, "@s", state, "@lng", Longitude ?? "", "@lat", Latitude ?? "", "@a", Address ?? "", "@dist", Distance ?? "",
                "@i1", Image1 ?? "", "@i2", Image2 ?? "", "@i3", Image3 ?? "", "@say", SAY ?? "", "@p", PhoneNum ?? "");
            return Answer("1", state, id.ToString());
        }

        /// <summary>
        /// Sets the remark of the user's sign SignID of SignType on Date.
        /// </summary>
        public List<ReturnList> SubmitKaoQinSay(string DbName, string LoginID, string SignType, string SignID, string Say, string Date)
        {
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_UserKaoQin set Say=@say where SignID=@id and LoginID=@l and SignType=@t and date(SignTime)=date(@d)",
                "@say", Say ?? "", "@id", SignID, "@l", LoginID, "@t", SignType, "@d", Date);
            return rows > 0 ? Answer("1", "提交成功", SignID) : Answer("0", "没有这条考勤", SignID);
        }

        /// <summary>
        /// Today's state of the user: one row, SignIn and SignOut "1" when signed, else "0".
        /// </summary>
        public DataTable GetUserKaoQinState(string DbName, string LoginID)
        {
            return SQLDBManger.getDbHelper(DbName).Query(
                "select case when i.SignID is null then '0' else '1' end SignIn, ifnull(i.State, '') SignInState, ifnull(i.SignTime, '') SignInTimer, ifnull(i.Say, '') SignInSay, " +
                "case when o.SignID is null then '0' else '1' end SignOut, ifnull(o.State, '') SignOutState, ifnull(o.SignTime, '') SignOutTimer, ifnull(o.Say, '') SignOutSay " +
                "from (select 1) left join Belrator_UserKaoQin i on i.LoginID=@l and i.SignType='1' and date(i.SignTime)=date(@d) " +
                "left join Belrator_UserKaoQin o on o.LoginID=@l and o.SignType='2' and date(o.SignTime)=date(@d)",
                "@l", LoginID, "@d", BasePhoneInterface.Now()).Tables[0];
        }

        private static List<ReturnList> Answer(string state, string message, string id)
        {
            return new List<ReturnList> { new ReturnList { State = state, Message = message, ID = id } };
        }
    }
}
