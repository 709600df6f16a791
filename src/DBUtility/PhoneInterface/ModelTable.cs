using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The usual table class over one table keyed by the integer Nub: one column for each property
    /// of the model T.
    /// </summary>
    public class ModelTable<T> where T : class, new()
    {
        private const string Key = "Nub";
        private readonly string table;
        private readonly PropertyInfo[] columns = typeof(T).GetProperties().Where(p => p.Name != Key).ToArray();

        protected ModelTable(string table)
        {
            this.table = table;
        }

        /// <summary>
        /// The highest Nub; 0 when the table is empty.
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select ifnull(max(Nub), 0) from " + table));
        }

        public bool Exists(string DbName, int Nub)
        {
            return SQLDBManger.getDbHelper(DbName).GetSingle("select 1 from " + table + " where Nub=@n", "@n", Nub) != null;
        }

        /// <summary>
        /// Adds a row; returns its Nub.
        /// </summary>
        public int Add(string DbName, T model)
        {
            string sql = "insert into " + table + " (" + string.Join(", ", columns.Select(c => c.Name)) + ") values (" + string.Join(", ", columns.Select(c => "@" + c.Name)) + ") returning Nub";
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle(sql, Values(model, false)));
        }

        public bool Update(string DbName, T model)
        {
            string sql = "update " + table + " set " + string.Join(", ", columns.Select(c => c.Name + "=@" + c.Name)) + " where Nub=@Nub";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, Values(model, true)) > 0;
        }

        public bool Delete(string DbName, int Nub)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from " + table + " where Nub=@n", "@n", Nub) > 0;
        }

        /// <summary>
        /// Deletes the rows of a comma-separated list of Nub.
        /// </summary>
        public bool DeleteList(string DbName, string Nublist)
        {
            long[] ids = (Nublist ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => long.Parse(n.Trim())).ToArray();
            if (ids.Length == 0)
            {
                return false;
            }
            object[] parms = ids.SelectMany((id, i) => new object[] { "@n" + i, id }).ToArray();
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from " + table + " where Nub in (" + string.Join(", ", ids.Select((id, i) => "@n" + i)) + ")", parms) > 0;
        }

        /// <summary>
        /// The row of Nub; null when there is none.
        /// </summary>
        public T GetModel(string DbName, int Nub)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select * from " + table + " where Nub=@n", "@n", Nub).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            T model = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                object value = dt.Rows[0][p.Name];
                p.SetValue(model, p.PropertyType == typeof(int) ? Convert.ToInt32(value) : (object)value.ToString());
            }
            return model;
        }

        public DataSet GetList(string DbName, string strWhere)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select * from " + table + BasePhoneInterface.Where(strWhere) + " order by Nub");
        }

        public int GetRecordCount(string DbName, string strWhere)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + table + BasePhoneInterface.Where(strWhere)));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1) in the order given (Nub descending when empty).
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            string order = string.IsNullOrWhiteSpace(orderby) ? "Nub desc" : orderby;
            return SQLDBManger.getDbHelper(DbName).Query("select * from (select row_number() over (order by " + order + ") RowNo, t.* from " + table + " t" + BasePhoneInterface.Where(strWhere) + ") where RowNo between @s and @e order by RowNo",
                "@s", startIndex, "@e", endIndex);
        }

        private object[] Values(T model, bool withKey)
        {
            List<object> parms = new List<object>();
            foreach (PropertyInfo p in withKey ? typeof(T).GetProperties() : columns)
            {
                parms.Add("@" + p.Name);
                parms.Add(p.GetValue(model) ?? "");
            }
            return parms.ToArray();
        }
    }
}
