/*
 * Serves attendance check-in and check-out data by forwarding each request to one data-access
 * instance held in a readonly field and shaping the results. Reads come back as DataTables and are
 * copied row by row into nested classes whose properties are all strings. Submissions return the
 * data layer's list of ReturnList objects unchanged. The calls share only that field and need no
 * particular order.
 */
using System.Collections.Generic;
using System.Data;
using Model;

namespace BLL.Interface
{
    /// <summary>
    /// Unlike Belrator_Signing, this class calls one fixed data-access class directly instead of
    /// going through the edition lookup. Where EditionName is taken, it is only passed on to that
    /// class.
    /// </summary>
    public class Belrator_UserKaoQin
    {
        //考勤表
        private readonly DBUtility.PhoneInterface.Belrator_UserKaoQin dal = new DBUtility.PhoneInterface.Belrator_UserKaoQin();

        /// <summary>
        /// 获取考勤列表
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="LoginID"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="OneSelf"></param>
        /// <param name="UseID"></param>
        /// <param name="State"></param>
        /// <returns></returns>
        public List<GetUserKaoQinStateAllData> GetUserKaoQinList(string DbName, string LoginID, string BeginDate, string EndDate, string OneSelf, string UseID, string State)
        {
            // The empty table created here is replaced straight away by the data layer's result,
            // so the list below reflects only what that call returns.
            DataTable dt = new DataTable();
            dt = dal.GetUserKaoQinList(DbName, LoginID, BeginDate, EndDate, OneSelf, UseID, State);
            List<GetUserKaoQinStateAllData> Listgetlist = new List<GetUserKaoQinStateAllData>();
            // One list item per row, in table order; a table with no rows gives an empty list
            // rather than null.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each column is read by name and converted with ToString, so a database null
                // becomes an empty string, while a column absent from the result throws and
                // abandons the whole list. The SingInID column must appear with exactly that
                // spelling.
                Listgetlist.Add(new GetUserKaoQinStateAllData
                {
                    LoginID = dt.Rows[i]["LoginID"].ToString(),
                    LoginName = dt.Rows[i]["LoginName"].ToString(),
                    Date = dt.Rows[i]["Date"].ToString(),
                    SingInID = dt.Rows[i]["SingInID"].ToString(),
                    Week = dt.Rows[i]["Week"].ToString(),
                    SignInTimer = dt.Rows[i]["SignInTimer"].ToString(),
                    SignInState = dt.Rows[i]["SignInState"].ToString(),
                    SignInLongitude = dt.Rows[i]["SignInLongitude"].ToString(),
                    SignInLatitude = dt.Rows[i]["SignInLatitude"].ToString(),
                    SignInAddress = dt.Rows[i]["SignInAddress"].ToString(),
                    SignInSay = dt.Rows[i]["SignInSay"].ToString(),
                    SignInImage1 = dt.Rows[i]["SignInImage1"].ToString(),
                    SignInImage2 = dt.Rows[i]["SignInImage2"].ToString(),
                    SignInImage3 = dt.Rows[i]["SignInImage3"].ToString(),
                    SignOutID = dt.Rows[i]["SignOutID"].ToString(),
                    SignOutTimer = dt.Rows[i]["SignOutTimer"].ToString(),
                    SignOutState = dt.Rows[i]["SignOutState"].ToString(),
                    SignOutLongitude = dt.Rows[i]["SignOutLongitude"].ToString(),
                    SignOutLatitude = dt.Rows[i]["SignOutLatitude"].ToString(),
                    SignOutAddress = dt.Rows[i]["SignOutAddress"].ToString(),
                    SignOutSay = dt.Rows[i]["SignOutSay"].ToString(),
                    SignOutImage1 = dt.Rows[i]["SignOutImage1"].ToString(),
                    SignOutImage2 = dt.Rows[i]["SignOutImage2"].ToString(),
                    SignOutImage3 = dt.Rows[i]["SignOutImage3"].ToString(),
                });
            }
            return Listgetlist;
        }

        /// <summary>
        /// 提交考勤
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="LoginID"></param>
        /// <param name="SignType"></param>
        /// <param name="Longitude"></param>
        /// <param name="Latitude"></param>
        /// <param name="Address"></param>
        /// <param name="Distance"></param>
        /// <param name="Image1"></param>
        /// <param name="Image2"></param>
        /// <param name="Image3"></param>
        /// <param name="SAY"></param>
        /// <param name="PhoneNum"></param>
        /// <returns></returns>
        public List<Model.JsonClass.ReturnList> SubmitUserKaoQin(string DbName, string EditionName, string LoginID, string SignType, string Longitude, string Latitude, string Address, string Distance, string Image1, string Image2, string Image3, string SAY, string PhoneNum)
        {
            // The new list is discarded as soon as the data layer's list is assigned; the caller
            // receives that list itself, null included if that is what comes back.
            List<Model.JsonClass.ReturnList> JsonList = new List<Model.JsonClass.ReturnList>();
            // All thirteen arguments go through without validation, including coordinates,
            // distance and the three image values.
            JsonList = dal.SubmitUserKaoQin(DbName, EditionName, LoginID, SignType, Longitude, Latitude, Address, Distance, Image1, Image2, Image3, SAY, PhoneNum);
            return JsonList;
        }

        /// <summary>
        /// 提交考勤备注
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="LoginID"></param>
        /// <param name="SignType"></param>
        /// <param name="SignID"></param>
        /// <param name="Say"></param>
        /// <param name="Date"></param>
        /// <returns></returns>
        public List<Model.JsonClass.ReturnList> SubmitKaoQinSay(string DbName, string LoginID, string SignType, string SignID, string Say, string Date)
        {
            List<Model.JsonClass.ReturnList> JsonList = new List<Model.JsonClass.ReturnList>();
            // SignID and Date pass through as strings; whether they must match an existing
            // attendance record is decided by the data layer.
            JsonList = dal.SubmitKaoQinSay(DbName, LoginID, SignType, SignID, Say, Date);
            return JsonList;
        }

        /// <summary>
        /// 获取考勤状态
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="LoginID"></param>
        /// <returns></returns>
        public List<GetUserKaoQinStateData> GetUserKaoQinState(string DbName, string LoginID)
        {
            DataTable dt = new DataTable();
            // Same pattern as GetUserKaoQinList: the fresh table is replaced by the data layer's
            // result before any row is read.
            dt = dal.GetUserKaoQinState(DbName, LoginID);
            List<GetUserKaoQinStateData> Listgetlist = new List<GetUserKaoQinStateData>();
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Eight columns are mapped. There is no explicit empty-string substitution as in
                // the signing class, but a DBNull cell still becomes an empty string through
                // ToString.
                Listgetlist.Add(new GetUserKaoQinStateData
                {
                    SignIn = dt.Rows[i]["SignIn"].ToString(),
                    SignInState = dt.Rows[i]["SignInState"].ToString(),
                    SignInTimer = dt.Rows[i]["SignInTimer"].ToString(),
                    SignInSay = dt.Rows[i]["SignInSay"].ToString(),
                    SignOut = dt.Rows[i]["SignOut"].ToString(),
                    SignOutState = dt.Rows[i]["SignOutState"].ToString(),
                    SignOutTimer = dt.Rows[i]["SignOutTimer"].ToString(),
                    SignOutSay = dt.Rows[i]["SignOutSay"].ToString(),

                });
            }
            return Listgetlist;
        }

        /// <summary>
        /// Row shape for the state query: a sign-in half and a sign-out half, each with its value,
        /// state, time and remark, all kept as text. Being nested and public, outside code refers
        /// to it through Belrator_UserKaoQin.
        /// </summary>
        public class GetUserKaoQinStateData
        {
            public string SignIn { get; set; }
            public string SignInState { get; set; }

            public string SignInTimer { get; set; }

            public string SignInSay { get; set; }

            public string SignOut { get; set; }
            public string SignOutState { get; set; }

            public string SignOutTimer { get; set; }

            public string SignOutSay { get; set; }

        }
        /// <summary>
        /// Row shape for the list query, all strings: login and date fields, then sign-in and
        /// sign-out groups of id, time, state, coordinates, address, remark and three image values.
        /// Property names match the column names they are filled from, including SingInID.
        /// </summary>
        public class GetUserKaoQinStateAllData
        {
            public string LoginID { get; set; }
            public string LoginName { get; set; }
            public string Date { get; set; }
            public string Week { get; set; }
            public string SingInID { get; set; }
            public string SignInTimer { get; set; }
            public string SignInState { get; set; }
            public string SignInLongitude { get; set; }
            public string SignInLatitude { get; set; }
            public string SignInAddress { get; set; }
            public string SignInSay { get; set; }
            public string SignInImage1 { get; set; }
            public string SignInImage2 { get; set; }
            public string SignInImage3 { get; set; }
            public string SignOutID { get; set; }
            public string SignOutTimer { get; set; }
            public string SignOutState { get; set; }
            public string SignOutLongitude { get; set; }
            public string SignOutLatitude { get; set; }
            public string SignOutAddress { get; set; }
            public string SignOutSay { get; set; }
            public string SignOutImage1 { get; set; }
            public string SignOutImage2 { get; set; }
            public string SignOutImage3 { get; set; }
        }
    }
}
