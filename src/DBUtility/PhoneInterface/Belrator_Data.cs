/*
 * Passes each registration call, with the same arguments, to one RegisterTable held by the
 * instance and returns its result. The two static members, GetRegisterr and GetPCMACaddress, call
 * RegisterTable's statics instead and use no state of this object.
 */
using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Phone registration of the client (table Belrator_Register, no virtual directory).
    /// </summary>
    public class Belrator_Data
    {
        /// <summary>
        /// Created with each Belrator_Data and used by every instance method below; being readonly,
        /// it is never swapped for another table.
        /// </summary>
        private readonly RegisterTable table = new RegisterTable("");

        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        {
            return table.Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);
        }

        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel)
        {
            return table.GetisstopUserRegister(DbName, imie, name, type, tel);
        }

        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order)
        {
            // The caller's ref recordCount is passed on as out, so RegisterTable must assign it:
            // the value the caller passed in is replaced, never read.
            return table.GetisstopUserRegister(DbName, imie, name, type, tel, pageSize, pIndex, out recordCount, order);
        }

        public DataTable GetRegister(string DbName, string where)
        {
            return table.GetRegister(DbName, where);
        }

        public DataTable GetDataa(string DbName)
        {
            return table.GetDataa(DbName);
        }

        public bool GetRegisterr(string DbName)
        {
            // A static call, so the answer does not depend on this object's table field.
            return RegisterTable.GetRegisterr(DbName);
        }

        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            return table.UpdateUser(DbName, GUID, USEPEOPLE, PHONETYPE, PHONETEL);
        }

        public bool UpdateUserUpID(string DbName, string Guid, string upid)
        {
            return table.UpdateUserUpID(DbName, Guid, upid);
        }

        public bool deleted(string DbName, string Guid, string deleted)
        {
            return table.deleted(DbName, Guid, deleted);
        }

        public bool UpdateOne(string DbName, string imie)
        {
            return table.UpdateOne(DbName, imie);
        }

        public string GetPCMACaddress()
        {
            return RegisterTable.GetPCMACaddress();
        }
    }
}
