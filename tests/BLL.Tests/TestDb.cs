using System;
using System.IO;
using DBUtility.DBManager;

namespace BLL.Tests
{
    /// <summary>
    /// Makes databases from Schema.sql in one data folder for the whole test run.
    /// </summary>
    public static class TestDb
    {
        static TestDb()
        {
            SQLDBManger.DataDirectory = Path.Combine(Path.GetTempPath(), "bll-tests-" + Guid.NewGuid().ToString("N"));
            Create("主体信息");
            Create("new主体信息");
        }

        /// <summary>
        /// A new account-set database with the schema; its name is returned.
        /// </summary>
        public static string New()
        {
            return Create("zt" + Guid.NewGuid().ToString("N").Substring(0, 12));
        }

        public static string Create(string name)
        {
            SQLDBManger.getDbHelper(name).ExecuteSql(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DBUtility", "Schema.sql")));
            return name;
        }

        /// <summary>
        /// Runs a statement on a database, values as "@name", value pairs.
        /// </summary>
        public static void Exec(string db, string sql, params object[] parms)
        {
            SQLDBManger.getDbHelper(db).ExecuteSql(sql, parms);
        }
    }
}
