using System;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// A table of the phone bills: keyed by Num (the row id), its rows found by BillNumberID (the
    /// bill number).
    /// </summary>
    public class PhoneBillTable<T> : ModelTable<T> where T : class, new()
    {
        /// <param name="renames">Property and column name pairs where the two differ.</param>
        protected PhoneBillTable(string table, params string[] renames) : base(table, "Num", renames)
        {
        }

        public bool Exists(string DbName, string BillNumberID)
        {
            return Convert.ToInt64(SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + Table + " where BillNumberID=@id", "@id", BillNumberID)) > 0;
        }

        /// <summary>
        /// Deletes every row of the bill number.
        /// </summary>
        public bool Delete(string DbName, string BillNumberID)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from " + Table + " where BillNumberID=@id", "@id", BillNumberID) > 0;
        }
    }
}
