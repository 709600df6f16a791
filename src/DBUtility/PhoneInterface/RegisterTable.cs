using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Net.NetworkInformation;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The phone registrations (table Belrator_Register) of one virtual directory ('' when the
    /// database serves a single account set). Belrator_Data, NEWBelrator_Data,
    /// NEWBelrator_VirtualData and BasePhoneInterface.Register work through it.
    /// </summary>
    internal class RegisterTable
    {
        private const string Columns = "select GUID, PhoneNum, PhoneType, PhoneTel, LoginID, LoginName, UsePeople, RegDate, State, UpID, AuthCode, Deleted, VirtualName from Belrator_Register";

        /// <summary>
        /// A row that is not deleted.
        /// </summary>
        private const string Live = "Deleted in ('', '0')";

        /// <summary>
        /// Stopped, frozen or refused, live rows filtered by serial number, user, phone type
        /// and phone number (an empty filter selects all).
        /// </summary>
        private const string StoppedWhere = " where VirtualName=@v and State<>0 and " + Live
            + " and (@imie='' or PhoneNum like '%'||@imie||'%') and (@name='' or UsePeople like '%'||@name||'%')"
            + " and (@type='' or PhoneType like '%'||@type||'%') and (@tel='' or PhoneTel like '%'||@tel||'%')";

        private readonly string virtualName;

        public RegisterTable(string virtualName)
        {
            this.virtualName = virtualName ?? "";
        }

        /// <summary>
        /// Adds a phone, or with ifupdate ("1" or "true") updates the registration of that phone;
        /// a stopped, frozen or refused phone is refused. Says which happened.
        /// </summary>
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        {
            if (string.IsNullOrWhiteSpace(Phonenum))
            {
                return "手机串号不能为空";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            DataTable found = db.Query("select GUID, State from Belrator_Register where PhoneNum=@num and VirtualName=@v and " + Live, "@num", Phonenum, "@v", virtualName).Tables[0];
            bool update = ifupdate == "1" || string.Equals(ifupdate, "true", StringComparison.OrdinalIgnoreCase);
            if (found.Rows.Count > 0 && found.Rows[0]["State"].ToString() != "0")
            {
                return "该手机已被停用、冻结或判否，不能注册";
            }
            if (found.Rows.Count > 0 && !update)
            {
                return "该手机已注册";
            }
            if (found.Rows.Count == 0 && update)
            {
                return "该手机未注册，不能更新";
            }
            object[] values = { "@num", Phonenum, "@type", PhoneType ?? "", "@tel", PhoneTel ?? "", "@id", loginid ?? "", "@lname", loginname ?? "", "@use", UsePeople ?? "", "@v", virtualName,
                "@guid", update ? found.Rows[0]["GUID"].ToString() : Guid.NewGuid().ToString(), "@date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") };
            if (update)
            {
                db.ExecuteSql("update Belrator_Register set PhoneType=@type, PhoneTel=@tel, LoginID=@id, LoginName=@lname, UsePeople=@use where GUID=@guid", values);
                return "更新成功";
            }
            db.ExecuteSql("insert into Belrator_Register (GUID, PhoneNum, PhoneType, PhoneTel, LoginID, LoginName, UsePeople, RegDate, VirtualName) values (@guid, @num, @type, @tel, @id, @lname, @use, @date, @v)", values);
            return "注册成功";
        }

        /// <summary>
        /// The stopped, frozen or refused registrations that the filters select.
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel)
        {
            return SQLDBManger.getDbHelper(DbName).Query(Columns + StoppedWhere + " order by RegDate desc, GUID", StoppedParms(imie, name, type, tel)).Tables[0];
        }

        /// <summary>
        /// One page (pIndex from 1) of the stopped, frozen or refused registrations, in the
        /// given order text (e.g. "RegDate desc"); recordCount is the count of all of them.
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, out int recordCount, string order)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            object[] parms = StoppedParms(imie, name, type, tel).Concat(new object[] { "@size", pageSize, "@skip", (Math.Max(pIndex, 1) - 1) * pageSize }).ToArray();
            recordCount = Convert.ToInt32(db.GetSingle("select count(*) from Belrator_Register" + StoppedWhere, parms));
            string orderBy = string.IsNullOrWhiteSpace(order) ? "RegDate desc, GUID" : order;
            return db.Query(Columns + StoppedWhere + " order by " + orderBy + " limit @size offset @skip", parms).Tables[0];
        }

        /// <summary>
        /// The registrations that the where clause selects (all when it is empty).
        /// </summary>
        public DataTable GetRegister(string DbName, string where)
        {
            string clause = string.IsNullOrWhiteSpace(where) ? "" : " and (" + where + ")";
            return SQLDBManger.getDbHelper(DbName).Query(Columns + " where VirtualName=@v" + clause + " order by RegDate, GUID", "@v", virtualName).Tables[0];
        }

        /// <summary>
        /// Every registration of the virtual directory.
        /// </summary>
        public DataTable GetDataa(string DbName)
        {
            return GetRegister(DbName, "");
        }

        /// <summary>
        /// Whether the database exists and its registration table can be read.
        /// </summary>
        public static bool GetRegisterr(string DbName)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            if (!File.Exists(db.DbPath))
            {
                return false;
            }
            try
            {
                db.GetSingle("select count(*) from Belrator_Register");
                return true;
            }
            catch (Microsoft.Data.Sqlite.SqliteException)
            {
                return false;
            }
        }

        /// <summary>
        /// Sets the user, phone type and phone number of a registration.
        /// </summary>
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            return SetByGuid(DbName, GUID, "UsePeople=@a, PhoneType=@b, PhoneTel=@c", USEPEOPLE, PHONETYPE, PHONETEL);
        }

        /// <summary>
        /// Sets the upgrade id of a registration.
        /// </summary>
        public bool UpdateUserUpID(string DbName, string Guid, string upid)
        {
            return SetByGuid(DbName, Guid, "UpID=@a", upid, null, null);
        }

        /// <summary>
        /// Sets the deleted mark of a registration ('0' keeps it live).
        /// </summary>
        public bool deleted(string DbName, string Guid, string deleted)
        {
            return SetByGuid(DbName, Guid, "Deleted=@a", deleted, null, null);
        }

        /// <summary>
        /// Whether the serial number has a live registration in use that holds an authorisation
        /// code.
        /// </summary>
        public bool UpdateOne(string DbName, string imie)
        {
            object count = SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from Belrator_Register where PhoneNum=@num and VirtualName=@v and State=0 and AuthCode<>'' and " + Live, "@num", imie ?? "", "@v", virtualName);
            return (long)count > 0;
        }

        /// <summary>
        /// The physical address (XX-XX-XX-XX-XX-XX) of the server's first working network card
        /// that is not a loopback; empty when it has none.
        /// </summary>
        public static string GetPCMACaddress()
        {
            foreach (NetworkInterface nic in NetworkInterface.GetAllNetworkInterfaces())
            {
                byte[] address = nic.GetPhysicalAddress().GetAddressBytes();
                if (nic.NetworkInterfaceType != NetworkInterfaceType.Loopback && nic.OperationalStatus == OperationalStatus.Up && address.Any(b => b != 0))
                {
                    return string.Join("-", address.Select(b => b.ToString("X2")));
                }
            }
            return "";
        }

        private bool SetByGuid(string DbName, string guid, string set, string a, string b, string c)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_Register set " + set + " where GUID=@guid and VirtualName=@v", "@a", a ?? "", "@b", b ?? "", "@c", c ?? "", "@guid", guid ?? "", "@v", virtualName) > 0;
        }

        private object[] StoppedParms(string imie, string name, string type, string tel)
        {
            return new object[] { "@v", virtualName, "@imie", imie ?? "", "@name", name ?? "", "@type", type ?? "", "@tel", tel ?? "" };
        }
    }
}
