using System;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The flags of an order (a BillIndex row of type billtypeid) that a customer stock bill
    /// would draw on: paused, in use by another bill, finished.
    /// </summary>
    public partial class BasePhoneInterface
    {
        public bool ifztExists(string DbName, string billtypeid, string vchcode)
        {
            return OrderFlag(DbName, "OrderStop", billtypeid, vchcode);
        }

        public bool ifusedExists(string DbName, string billtypeid, string vchcode)
        {
            return OrderFlag(DbName, "OrderUsed", billtypeid, vchcode);
        }

        public bool ifoverExists(string DbName, string billtypeid, string vchcode)
        {
            return OrderFlag(DbName, "OrderOver", billtypeid, vchcode);
        }

        private static bool OrderFlag(string DbName, string flag, string billtypeid, string vchcode)
        {
            object count = SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from BillIndex where Vchcode=@v and VchType=@t and " + flag + "=1", "@v", vchcode, "@t", billtypeid);
            return Convert.ToInt64(count) > 0;
        }
    }
}
