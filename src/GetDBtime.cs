/*
 * Business-layer wrapper that forwards each database-time request for a named database to a
 * DBUtility GetDBtime instance and returns its string unchanged.
 */
using System.Data.SqlClient;
using DBUtility.PhoneInterface;
using DBUtility;

namespace BLL.Interface
{
    public class GetDBtime
    {
        private readonly DBUtility.PhoneInterface.GetDBtime dal = new DBUtility.PhoneInterface.GetDBtime();
        public GetDBtime()
        {
        }
        public string GetTimes(string DbName)
        {
            return dal.GetTimes(DbName);
        }
        public string GetTimesDealers(string DbName)
        {
            return dal.GetTimesDealers(DbName);
        }

    }
}
