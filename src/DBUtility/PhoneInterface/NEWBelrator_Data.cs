using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Serial number activation of the mid-platform: the registrations of Belrator_Data, with
    /// the page's record count as an out parameter.
    /// </summary>
    public class NEWBelrator_Data : Belrator_Data
    {
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, out int recordCount, string order)
        {
            recordCount = 0;
            return base.GetisstopUserRegister(DbName, imie, name, type, tel, pageSize, pIndex, ref recordCount, order);
        }
    }
}
