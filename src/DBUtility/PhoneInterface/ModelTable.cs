using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Linq;
using System.Reflection;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The usual table class over one table keyed by an integer column (Num or Nub): one column
    /// for each property of the model, of the same name unless renamed. A null property is
    /// left out of a write: an added row takes the column's default (a column without one is
    /// refused), an updated row keeps its value.
    /// </summary>
    public class ModelTable<T> where T : class, new()
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        protected readonly string Table;
        private readonly string key;
        private readonly Dictionary<string, string> columnOf = new Dictionary<string, string>();

        /// <param name="renames">Property and column name pairs where the two differ.</param>
        protected ModelTable(string table, string key, params string[] renames)
        {
            Table = table;
            this.key = key;
            for (int i = 0; i + 1 < renames.Length; i += 2)
            {
                columnOf[renames[i]] = renames[i + 1];
            }
        }

        private string Column(PropertyInfo p)
        {
            string column;
            return columnOf.TryGetValue(p.Name, out column) ? column : p.Name;
        }

        /// <summary>
        /// The columns and values of a model (key and null properties left out), with the bill
        /// number replaced when one is given.
        /// </summary>
        private List<KeyValuePair<string, object>> Values(object model, string billNumberID)
        {
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            foreach (PropertyInfo p in model.GetType().GetProperties().Where(p => p.Name != key))
            {
                object value = p.GetValue(model);
                if (value is DateTime)
                {
                    value = ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
                }
                if (p.Name == "BillNumberID" && billNumberID != null)
                {
                    value = billNumberID;
                }
                if (value == null)
                {
                    continue;
                }
                values.Add(new KeyValuePair<string, object>(Column(p), value));
            }
            return values;
        }

        private static object[] Parms(List<KeyValuePair<string, object>> values)
        {
            return values.SelectMany(v => new object[] { "@" + v.Key, v.Value }).ToArray();
        }

        /// <summary>
        /// The insert of one model (of T or any model with the same properties), returning its
        /// key; billNumberID, when given, is the bill number written.
        /// </summary>
        internal (string Sql, object[] Parms) Insert(object model, string billNumberID = null)
        {
            List<KeyValuePair<string, object>> values = Values(model, billNumberID);
            string sql = "insert into " + Table + " (" + string.Join(", ", values.Select(v => v.Key)) + ") values ("
                + string.Join(", ", values.Select(v => "@" + v.Key)) + ") returning " + key;
            return (sql, Parms(values));
        }

        /// <summary>
        /// Adds a row from a model of T or any model with the same properties; its new key.
        /// </summary>
        protected int AddRow(string DbName, object model)
        {
            (string sql, object[] parms) = Insert(model);
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle(sql, parms));
        }

        /// <summary>
        /// The highest key; 0 when the table is empty.
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select ifnull(max(" + key + "), 0) from " + Table));
        }

        public bool Exists(string DbName, int id)
        {
            return SQLDBManger.getDbHelper(DbName).GetSingle("select 1 from " + Table + " where " + key + "=@id", "@id", id) != null;
        }

        /// <summary>
        /// Adds a row; its new key.
        /// </summary>
        public int Add(string DbName, T model)
        {
            return AddRow(DbName, model);
        }

        /// <summary>
        /// Rewrites the row of the model's key.
        /// </summary>
        public bool Update(string DbName, T model)
        {
            List<KeyValuePair<string, object>> values = Values(model, null);
            string sql = "update " + Table + " set " + string.Join(", ", values.Select(v => v.Key + "=@" + v.Key)) + " where " + key + "=@key";
            object[] parms = Parms(values).Concat(new object[] { "@key", Convert.ToInt64(typeof(T).GetProperty(key).GetValue(model)) }).ToArray();
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, parms) > 0;
        }

        public bool Delete(string DbName, int id)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from " + Table + " where " + key + "=@id", "@id", id) > 0;
        }

        /// <summary>
        /// Deletes the rows of a comma-separated list of keys.
        /// </summary>
        public bool DeleteList(string DbName, string idlist)
        {
            long[] ids = (idlist ?? "").Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => long.Parse(n.Trim().Trim('\''))).ToArray();
            if (ids.Length == 0)
            {
                return false;
            }
            string sql = "delete from " + Table + " where " + key + " in (" + string.Join(", ", ids.Select((id, i) => "@n" + i)) + ")";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, ids.SelectMany((id, i) => new object[] { "@n" + i, id }).ToArray()) > 0;
        }

        /// <summary>
        /// The row of a key as a model (empty text as ""), or null.
        /// </summary>
        public T GetModel(string DbName, int id)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select * from " + Table + " where " + key + "=@id", "@id", id).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            T model = new T();
            foreach (PropertyInfo p in typeof(T).GetProperties())
            {
                string text = dt.Rows[0][Column(p)].ToString();
                if (p.PropertyType == typeof(string))
                {
                    p.SetValue(model, text);
                }
                else if (text != "")
                {
                    p.SetValue(model, p.PropertyType == typeof(DateTime) ? DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return model;
        }

        /// <summary>
        /// The rows selected, in key order.
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select * from " + Table + BasePhoneInterface.Where(strWhere) + " order by " + key);
        }

        /// <summary>
        /// The first Top rows (all when Top is 0) in the order given.
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            string sql = "select * from " + Table + BasePhoneInterface.Where(strWhere) + BasePhoneInterface.Where(filedOrder, " order by ");
            if (Top > 0)
            {
                sql += " limit @top";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@top", Top);
        }

        public int GetRecordCount(string DbName, string strWhere)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + Table + BasePhoneInterface.Where(strWhere)));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1, both included) in the order given (key
        /// descending when none), with their position in column Row.
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            string order = string.IsNullOrWhiteSpace(orderby) ? key + " desc" : orderby;
            string sql = "select * from (select row_number() over (order by " + order + ") as Row, * from " + Table + BasePhoneInterface.Where(strWhere)
                + ") where Row between @start and @end order by Row";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@start", startIndex, "@end", endIndex);
        }
    }
}
