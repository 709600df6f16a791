/*
 * Reads the current local time from the named database, not from this machine's clock;
 * GetTimesDealers returns exactly what GetTimes does.
 */
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    public class GetDBtime
    {
        /// <summary>
        /// The database's current time, 'yyyy-MM-dd HH:mm:ss'.
        /// </summary>
        public string GetTimes(string DbName)
        {
            return SQLDBManger.getDbHelper(DbName).GetSingle("select datetime('now','localtime')").ToString();
        }

        public string GetTimesDealers(string DbName)
        {
            return GetTimes(DbName);
        }
    }
}
