using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Serial number activation where one registration database serves several account sets:
    /// each call names its virtual directory.
    /// </summary>
    public class NEWBelrator_VirtualData
    {
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople, string virtualname)
        {
            return new RegisterTable(virtualname).Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);
        }

        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, string vname)
        {
            return new RegisterTable(vname).GetisstopUserRegister(DbName, imie, name, type, tel);
        }

        public DataTable GetDataa(string DbName, string name)
        {
            return new RegisterTable(name).GetDataa(DbName);
        }

        public bool GetRegisterr(string DbName)
        {
            return RegisterTable.GetRegisterr(DbName);
        }

        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL, string name)
        {
            return new RegisterTable(name).UpdateUser(DbName, GUID, USEPEOPLE, PHONETYPE, PHONETEL);
        }

        public bool UpdateUserUpID(string DbName, string Guid, string upid, string name)
        {
            return new RegisterTable(name).UpdateUserUpID(DbName, Guid, upid);
        }

        public bool UpdateOne(string DbName, string imie, string name)
        {
            return new RegisterTable(name).UpdateOne(DbName, imie);
        }

        /// <summary>
        /// The server's network card address; every virtual directory runs on the same server,
        /// so the name does not change it.
        /// </summary>
        public string GetPCMACaddress(string name)
        {
            return RegisterTable.GetPCMACaddress();
        }
    }
}
