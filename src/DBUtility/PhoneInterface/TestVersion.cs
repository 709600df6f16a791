using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    public class TestVersion
    {
        /// <summary>
        /// The service's modules with their versions (column ProductExpandByBelrator1).
        /// </summary>
        public DataTable GetList(string DbName)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select ModuleName, ProductExpandByBelrator1 from Belrator_Module order by ModuleName").Tables[0];
        }
    }
}
