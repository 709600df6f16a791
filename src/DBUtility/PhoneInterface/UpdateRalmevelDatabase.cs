using System;
using System.Data;
using System.IO;
using System.Linq;
using System.Text;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The tables a phone keeps offline: exported whole into a database file of their own, or
    /// the rows changed since the phone's last update (Belrator_RalmevelLog keeps the times).
    /// </summary>
    public class UpdateRalmevelDatabase
    {
        private static readonly string[] BaseTables = { "ptype", "PtypeUnit", "PtypePrice", "btype", "employee", "stock", "department", "Stype", "atype", "GoodsStocks" };

        private static readonly string[] DealersTables = { "ptype", "PtypeUnit", "PtypePrice", "stock", "GoodsStocks" };

        private static readonly string[] PicTables = { "Belrator_PtypeImage" };

        /// <summary>
        /// Exports the staff's tables; answers the file's path.
        /// </summary>
        public string UpdateRalmevelDatabases(string dbname, string EditionName)
        {
            return Export(dbname, "base", BaseTables);
        }

        /// <summary>
        /// Exports the dealers' tables (products, units, prices, warehouses, stock).
        /// </summary>
        public string UpdateRalmevelDatabaseDealers(string DbName, string EditionName)
        {
            return Export(DbName, "dealers", DealersTables);
        }

        /// <summary>
        /// Exports the product images.
        /// </summary>
        public string UpdateRalmevelPicDatabases(string dbname, string EditionName)
        {
            return Export(dbname, "pic", PicTables);
        }

        /// <summary>
        /// The rows of one offline table (with their number, RalmevelNumber) numbered above
        /// xiwamaxnumber and changed after xiwamaxtime; an empty bound is not applied. A table
        /// the phones do not keep gives the shared empty table.
        /// </summary>
        public object GetRalmevelCYDatabase(string EditionName, string xiwamaxtime, string xiwamaxnumber, string Table, string DbName)
        {
            string table = BaseTables.Concat(PicTables).FirstOrDefault(t => string.Equals(t, Table, StringComparison.OrdinalIgnoreCase));
            if (table == null)
            {
                return Common.dt_null;
            }
            return SQLDBManger.getDbHelper(DbName).Query("select t.rowid as RalmevelNumber, t.* from " + table + " t"
                + " where (@n = '' or t.rowid > cast(@n as integer))"
                + " and (@time = '' or t.rowid in (select RowNumber from Belrator_RalmevelLog where TableName = @t and ChangeTime > @time)) order by t.rowid",
                "@n", xiwamaxnumber ?? "", "@time", xiwamaxtime ?? "", "@t", table).Tables[0];
        }

        /// <summary>
        /// A product's first nubcount images (all when nubcount is not a number).
        /// </summary>
        public DataTable GetPTypeImage(string dbname, string EditionName, string ptypeid, string nubcount)
        {
            int limit;
            return new BasePhoneInterface().PtypeImageRows(dbname, ptypeid, int.TryParse(nubcount, out limit) ? limit : -1);
        }

        /// <summary>
        /// Copies the tables into the file DataDirectory/Ralmevel/DbName_set.db, made anew.
        /// </summary>
        private static string Export(string DbName, string set, string[] tables)
        {
            string folder = Path.Combine(SQLDBManger.DataDirectory, "Ralmevel");
            Directory.CreateDirectory(folder);
            string path = Path.Combine(folder, DbName + "_" + set + ".db");
            File.Delete(path);
            StringBuilder sql = new StringBuilder("attach database @file as ralmevel;");
            foreach (string table in tables)
            {
                sql.Append(" create table ralmevel.").Append(table).Append(" as select * from main.").Append(table).Append(';');
            }
            sql.Append(" detach database ralmevel;");
            SQLDBManger.getDbHelper(DbName).ExecuteSql(sql.ToString(), "@file", path);
            return path;
        }
    }
}
