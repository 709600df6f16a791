using System;
using System.Data;
using System.IO;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Tests account sets: a set is reachable when it stands in the master table matrix and
    /// its database (named by its code) opens and holds the schema's tables.
    /// </summary>
    public class TestZT
    {
        /// <summary>
        /// The master database that holds matrix.
        /// </summary>
        protected virtual string MasterDbName
        {
            get { return "主体信息"; }
        }

        private const string Columns = "select ID, ZTCode, ZTName, ZTIPAdress, VirtualName, Flag, Comment from matrix";

        public bool GetList(string ZTCode)
        {
            return Reachable(SQLDBManger.getDbHelper(MasterDbName).Query(Columns + " where ZTCode=@code", "@code", ZTCode).Tables[0]);
        }

        public bool GetListvirytual(string ZTCode, string name)
        {
            return Reachable(SQLDBManger.getDbHelper(MasterDbName).Query(Columns + " where ZTCode=@code and VirtualName=@name", "@code", ZTCode, "@name", name).Tables[0]);
        }

        public DataTable GetListvirtualData(string virtualname)
        {
            return SQLDBManger.getDbHelper(MasterDbName).Query(Columns + " where VirtualName=@name", "@name", virtualname).Tables[0];
        }

        public DataTable GetListData()
        {
            return SQLDBManger.getDbHelper(MasterDbName).Query(Columns).Tables[0];
        }

        private static bool Reachable(DataTable rows)
        {
            if (rows.Rows.Count == 0)
            {
                return false;
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(rows.Rows[0]["ZTCode"].ToString());
            if (!File.Exists(db.DbPath))
            {
                return false;
            }
            try
            {
                // An empty or stray file, such as one that a call on the name left behind, has no tables.
                return Convert.ToInt64(db.GetSingle("select count(*) from sqlite_master where type='table' and name=@name", "@name", "BillIndex")) > 0;
            }
            catch (Microsoft.Data.Sqlite.SqliteException)
            {
                return false;
            }
        }
    }
}
