using System;
using System.Data;
using System.Globalization;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Field check-in: check-ins (Belrator_Signing, obligate the route id), the day's finished
    /// visit counts (Belrator_SignCount) and the employees' shift signs (Belrator_BtypeSign).
    /// </summary>
    public partial class BasePhoneInterface
    {
        private const string SigningColumns = "select SignID, EmployeeID, EmployeeName, DepartmentID, DepartmentName, BtypeId, BTypeName, Time, Endtime, longitude, latitude, Accuracy, QianType, OnLinetype, Address, Comment, obligate, obligate1, obligate2, obligate3 from Belrator_Signing";

        /// <summary>
        /// The current time as stored: 'yyyy-MM-dd HH:mm:ss'.
        /// </summary>
        internal static string Now()
        {
            return DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// " where " and the caller's condition, or nothing when it is empty.
        /// </summary>
        internal static string Where(string strWhere, string prefix = " where ")
        {
            return string.IsNullOrWhiteSpace(strWhere) ? "" : prefix + strWhere;
        }

        public DataSet BelratorSigningGetList(string DbName, string strWhere)
        {
            return SQLDBManger.getDbHelper(DbName).Query(SigningColumns + Where(strWhere) + " order by Time, SignID");
        }

        /// <summary>
        /// Check-ins of one sign type (QianType), with the caller's condition.
        /// </summary>
        public DataSet GetListBySignType(string DbName, string strWhere, string SignType)
        {
            return SQLDBManger.getDbHelper(DbName).Query(SigningColumns + " where QianType=@t" + Where(strWhere, " and ") + " order by Time, SignID", "@t", SignType);
        }

        /// <summary>
        /// The latest check-in id of the employee on the route SomeID that day; 0 when none.
        /// </summary>
        public int GetMaxId(string DbName, string EmployeeID, string Time, string SomeID)
        {
            object id = SQLDBManger.getDbHelper(DbName).GetSingle("select max(SignID) from Belrator_Signing where EmployeeID=@e and date(Time)=date(@d) and obligate=@r", "@e", EmployeeID, "@d", Time, "@r", SomeID);
            return id == null ? 0 : Convert.ToInt32(id);
        }

        public bool BelratorSignCountExists(string DbName, Model.Belrator_SignCount model)
        {
            return SQLDBManger.getDbHelper(DbName).GetSingle("select 1 from Belrator_SignCount where EmployeeID=@e and date(Time)=date(@d) and obligate=@r", "@e", model.EmployeeID, "@d", model.Time, "@r", model.obligate ?? "") != null;
        }

        /// <summary>
        /// Adds a day's count row; returns its id.
        /// </summary>
        public int Belrator_SignCountAdd(string DbName, Model.Belrator_SignCount model)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("insert into Belrator_SignCount (EmployeeID, Time, obligate, FinishCount) values (@e, @d, @r, @c) returning Num", "@e", model.EmployeeID, "@d", model.Time, "@r", model.obligate ?? "", "@c", model.FinishCount));
        }

        /// <summary>
        /// Counts one more finished visit on the employee's route that day.
        /// </summary>
        public bool BelratorSignCountUpdate(string DbName, string EmployeeID, string Time, string obligate)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_SignCount set FinishCount=FinishCount+1 where EmployeeID=@e and date(Time)=date(@d) and obligate=@r", "@e", EmployeeID, "@d", Time, "@r", obligate) > 0;
        }

        /// <summary>
        /// The employee's check-ins on the model's day (today when Time is empty), at its customer
        /// when BtypeId is set, newest first.
        /// </summary>
        private static DataTable DaySigns(string DbName, Model.Belrator_Signing model, string extra)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select SignID, Time, Endtime from Belrator_Signing where EmployeeID=@e and date(Time)=date(@d) and (@b='' or BtypeId=@b)" + extra + " order by Time desc, SignID desc",
                "@e", model.EmployeeID, "@d", string.IsNullOrEmpty(model.Time) ? Now() : model.Time, "@b", model.BtypeId ?? "", "@r", model.obligate ?? "").Tables[0];
        }

        public bool TodayExists(string DbName, Model.Belrator_Signing Signing)
        {
            return DaySigns(DbName, Signing, "").Rows.Count > 0;
        }

        public bool TodayendtimeExists(string DbName, Model.Belrator_Signing model)
        {
            return DaySigns(DbName, model, " and Endtime<>''").Rows.Count > 0;
        }

        /// <summary>
        /// The window of the latest check-in at a route stop (route obligate, customer BtypeId):
        /// "Time~Endtime"; "" when there is none.
        /// </summary>
        public string GetBetweenTime(string DbName, Model.Belrator_Signing model)
        {
            DataTable dt = DaySigns(DbName, model, " and (@r='' or obligate=@r)");
            return dt.Rows.Count == 0 ? "" : dt.Rows[0]["Time"] + "~" + dt.Rows[0]["Endtime"];
        }

        /// <summary>
        /// The on-duty sign-in and the shift of that day: "Time|Shift", Time the employee's first
        /// check-in that day (as DaySigns selects), Shift the BtypeId of the day's latest shift sign
        /// (AddBtypeSign); either part "" when there is none.
        /// </summary>
        public string GetLoadTime(string DbName, Model.Belrator_Signing model)
        {
            DataTable dt = DaySigns(DbName, model, "");
            object shift = SQLDBManger.getDbHelper(DbName).GetSingle("select BtypeId from Belrator_BtypeSign where EtypeId=@e and date(Date)=date(@d) order by Num desc limit 1",
                "@e", model.EmployeeID, "@d", string.IsNullOrEmpty(model.Time) ? Now() : model.Time);
            return (dt.Rows.Count == 0 ? "" : dt.Rows[dt.Rows.Count - 1]["Time"]) + "|" + shift;
        }

        /// <summary>
        /// Adds a check-in (Time now when empty); returns its id.
        /// </summary>
        public int BelratorSigningAdd(string DbName, Model.Belrator_Signing model)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle(
                "insert into Belrator_Signing (EmployeeID, EmployeeName, DepartmentID, DepartmentName, BtypeId, BTypeName, Time, Endtime, longitude, latitude, Accuracy, QianType, OnLinetype, Address, Comment, obligate, obligate1, obligate2, obligate3) " +
                "values (@EmployeeID, @EmployeeName, @DepartmentID, @DepartmentName, @BtypeId, @BTypeName, @Time, @Endtime, @longitude, @latitude, @Accuracy, @QianType, @OnLinetype, @Address, @Comment, @obligate, @obligate1, @obligate2, @obligate3) returning SignID",
                "@EmployeeID", model.EmployeeID ?? "", "@EmployeeName", model.EmployeeName ?? "", "@DepartmentID", model.DepartmentID ?? "", "@DepartmentName", model.DepartmentName ?? "",
                "@BtypeId", model.BtypeId ?? "", "@BTypeName", model.BTypeName ?? "", "@Time", string.IsNullOrEmpty(model.Time) ? Now() : model.Time, "@Endtime", model.Endtime ?? "",
                "@longitude", model.longitude ?? "", "@latitude", model.latitude ?? "", "@Accuracy", model.Accuracy ?? "", "@QianType", model.QianType ?? "", "@OnLinetype", model.OnLinetype ?? "",
                "@Address", model.Address ?? "", "@Comment", model.Comment ?? "", "@obligate", model.obligate ?? "", "@obligate1", model.obligate1 ?? "", "@obligate2", model.obligate2 ?? "", "@obligate3", model.obligate3 ?? ""));
        }

        /// <summary>
        /// The customer's stored position against the check-in's: { longitude, latitude, metres
        /// apart }; empty when the customer has no position; metres "" when the check-in has none.
        /// </summary>
        public string[] GetDstance(string DbName, Model.Belrator_Signing model)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select Longitude, Latitude from btype where typeId=@b and Longitude is not null and Latitude is not null", "@b", model.BtypeId ?? "").Tables[0];
            if (dt.Rows.Count == 0)
            {
                return new string[0];
            }
            double lng = Convert.ToDouble(dt.Rows[0]["Longitude"], CultureInfo.InvariantCulture);
            double lat = Convert.ToDouble(dt.Rows[0]["Latitude"], CultureInfo.InvariantCulture);
            string metres = "";
            if (double.TryParse(model.longitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lng2)
                && double.TryParse(model.latitude, NumberStyles.Float, CultureInfo.InvariantCulture, out double lat2))
            {
                metres = Math.Round(Metres(lng, lat, lng2, lat2)).ToString(CultureInfo.InvariantCulture);
            }
            return new[] { lng.ToString(CultureInfo.InvariantCulture), lat.ToString(CultureInfo.InvariantCulture), metres };
        }

        /// <summary>
        /// Great-circle distance in metres.
        /// </summary>
        internal static double Metres(double lng1, double lat1, double lng2, double lat2)
        {
            double rad = Math.PI / 180;
            double a = Math.Pow(Math.Sin((lat2 - lat1) * rad / 2), 2) + Math.Cos(lat1 * rad) * Math.Cos(lat2 * rad) * Math.Pow(Math.Sin((lng2 - lng1) * rad / 2), 2);
            return 6371000 * 2 * Math.Asin(Math.Sqrt(a));
        }

        /// <summary>
        /// Check-in totals by employee over the dates: SignCount, CustomerCount, DayCount.
        /// </summary>
        public DataTable GetSignTotalDatadal(string DbName, string BeginDate, string EndDate, string LoginID, string UserID)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select EmployeeID, max(EmployeeName) EmployeeName, count(*) SignCount, count(distinct nullif(BtypeId, '')) CustomerCount, count(distinct date(Time)) DayCount " +
                "from Belrator_Signing where date(Time) between date(@b) and date(@e) and (@u='' or EmployeeID=@u) group by EmployeeID order by EmployeeID",
                "@b", BeginDate, "@e", EndDate, "@u", UserID ?? "").Tables[0];
        }

        /// <summary>
        /// Adds the employee's shift sign (BtypeId the shift), dated now.
        /// </summary>
        public bool AddBtypeSign(string DbName, string EtypeId, string BtypeId, string BetweenTime, string LeaveAddress)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("insert into Belrator_BtypeSign (EtypeId, BtypeId, Date, BetweenTime, LeaveAddress) values (@e, @b, @d, @t, @a)",
                "@e", EtypeId, "@b", BtypeId, "@d", Now(), "@t", BetweenTime ?? "", "@a", LeaveAddress ?? "") > 0;
        }

        /// <summary>
        /// Customer check-ins (Belrator_Signing) over the dates, newest first, with the shift time
        /// and place of the employee's latest shift sign that day and the metres from the customer
        /// (GetDstance); Mileage and DayMileage are "". loginid "1" (main account): an empty
        /// EtypeId selects every employee; otherwise only EtypeId's own rows.
        /// </summary>
        public DataTable GetBtypeSignData(string DbName, string starttime, string endtime, string EtypeId, string BtypeId, string loginid)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select s.Time Date, ifnull(e.FullName, '') EtypeName, ifnull(b.FullName, '') BtypeName, ifnull((select UserName from Belrator_User where ETypeID=s.EmployeeID limit 1), '') LoginName, " +
                "s.Endtime EndTime, ifnull(t.LeaveAddress, '') LeaveAddress, '' Mileage, '' DayMileage, ifnull(t.BetweenTime, '') BetweenTime, s.Time LoadTime, s.Address, s.BtypeId BtypeID_, s.longitude y1, s.latitude x1, '' Distance " +
                "from Belrator_Signing s left join employee e on e.typeId=s.EmployeeID left join btype b on b.typeId=s.BtypeId " +
                "left join Belrator_BtypeSign t on t.Num=(select max(Num) from Belrator_BtypeSign where EtypeId=s.EmployeeID and date(Date)=date(s.Time)) " +
                "where date(s.Time) between date(@b) and date(@e) and ((@l='1' and @et='') or s.EmployeeID=@et) and (@bt='' or s.BtypeId=@bt) order by s.Time desc, s.SignID desc",
                "@b", starttime, "@e", endtime, "@l", loginid ?? "", "@et", EtypeId ?? "", "@bt", BtypeId ?? "").Tables[0];
            foreach (DataRow r in dt.Rows)
            {
                string[] d = GetDstance(DbName, new Model.Belrator_Signing { BtypeId = r["BtypeID_"].ToString(), longitude = r["y1"].ToString(), latitude = r["x1"].ToString() });
                r["Distance"] = d.Length == 0 ? "" : d[2];
            }
            return dt;
        }
    }
}
