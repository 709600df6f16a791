using System;
using System.IO;

namespace DBUtility.DBManager
{
    /// <summary>
    /// Hands out the helper bound to one account set's database. SQLite stands in for the
    /// accounting system's SQL Server: each DbName is the file DataDirectory/DbName.db.
    /// </summary>
    public static class SQLDBManger
    {
        /// <summary>
        /// The folder that holds the databases; App_Data beside the assembly unless set.
        /// </summary>
        public static string DataDirectory { get; set; } =
            Path.Combine(AppContext.BaseDirectory, "App_Data");

        public static SQLiteHelper getDbHelper(string DbName)
        {
            return new SQLiteHelper(Path.Combine(DataDirectory, DbName + ".db"));
        }
    }
}
