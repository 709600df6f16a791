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
    /// The SQL shared by the phone bill tables, each keyed by Num (the row id) and BillNumberID
    /// (the bill number). A model's properties map to the columns of the same name, unless
    /// renamed; a null property is written as NULL, which the NOT NULL columns refuse.
    /// </summary>
    internal class BillTable
    {
        private const string DateFormat = "yyyy-MM-dd HH:mm:ss";

        private readonly string table;
        private readonly Dictionary<string, string> columnOf = new Dictionary<string, string>();

        /// <param name="renames">Property and column name pairs where the two differ.</param>
        internal BillTable(string table, params string[] renames)
        {
            this.table = table;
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

        private static string Where(string strWhere)
        {
            return strWhere != null && strWhere.Trim() != "" ? " where " + strWhere : "";
        }

        /// <summary>
        /// The model's columns and values (Num left out), with the bill number replaced when
        /// one is given.
        /// </summary>
        private List<KeyValuePair<string, object>> Values(object model, string billNumberID)
        {
            List<KeyValuePair<string, object>> values = new List<KeyValuePair<string, object>>();
            foreach (PropertyInfo p in model.GetType().GetProperties())
            {
                if (p.Name == "Num")
                {
                    continue;
                }
                object value = p.GetValue(model);
                if (value is DateTime)
                {
                    value = ((DateTime)value).ToString(DateFormat, CultureInfo.InvariantCulture);
                }
                if (p.Name == "BillNumberID" && billNumberID != null)
                {
                    value = billNumberID;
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
        /// The insert of one model, returning its Num; billNumberID, when given, is the bill
        /// number written.
        /// </summary>
        internal (string Sql, object[] Parms) Insert(object model, string billNumberID = null)
        {
            List<KeyValuePair<string, object>> values = Values(model, billNumberID);
            string sql = "insert into " + table + " (" + string.Join(", ", values.Select(v => v.Key)) + ") values ("
                + string.Join(", ", values.Select(v => "@" + v.Key)) + ") returning Num";
            return (sql, Parms(values));
        }

        /// <summary>
        /// Adds one row; the new Num.
        /// </summary>
        internal int Add(string DbName, object model)
        {
            (string sql, object[] parms) = Insert(model);
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle(sql, parms));
        }

        /// <summary>
        /// Rewrites the row of the model's Num.
        /// </summary>
        internal bool Update(string DbName, object model)
        {
            List<KeyValuePair<string, object>> values = Values(model, null);
            string sql = "update " + table + " set " + string.Join(", ", values.Select(v => v.Key + "=@" + v.Key)) + " where Num=@Num";
            object[] parms = Parms(values).Concat(new object[] { "@Num", Convert.ToInt64(model.GetType().GetProperty("Num").GetValue(model)) }).ToArray();
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, parms) > 0;
        }

        internal bool Exists(string DbName, string BillNumberID)
        {
            return Convert.ToInt64(SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + table + " where BillNumberID=@id", "@id", BillNumberID)) > 0;
        }

        /// <summary>
        /// Deletes the rows whose column (Num or BillNumberID) holds the value.
        /// </summary>
        internal bool Delete(string DbName, string column, object value)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from " + table + " where " + column + "=@v", "@v", value) > 0;
        }

        /// <summary>
        /// Deletes the rows of a comma-separated list of Num.
        /// </summary>
        internal bool DeleteList(string DbName, string Numlist)
        {
            long[] nums = Numlist.Split(new[] { ',' }, StringSplitOptions.RemoveEmptyEntries).Select(n => long.Parse(n.Trim(' ', '\''))).ToArray();
            if (nums.Length == 0)
            {
                return false;
            }
            string sql = "delete from " + table + " where Num in (" + string.Join(", ", nums.Select((n, i) => "@n" + i)) + ")";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, nums.SelectMany((n, i) => new object[] { "@n" + i, n }).ToArray()) > 0;
        }

        /// <summary>
        /// The row of a Num as a model (empty text as ""), or null.
        /// </summary>
        internal T GetModel<T>(string DbName, int Num) where T : new()
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select * from " + table + " where Num=@num", "@num", Num).Tables[0];
            if (dt.Rows.Count == 0)
            {
                return default(T);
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
                    p.SetValue(model, p.PropertyType == typeof(DateTime) ? (object)DateTime.Parse(text, CultureInfo.InvariantCulture) : Convert.ChangeType(text, p.PropertyType, CultureInfo.InvariantCulture));
                }
            }
            return model;
        }

        internal DataSet GetList(string DbName, string strWhere)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select * from " + table + Where(strWhere));
        }

        /// <summary>
        /// The first Top rows (all when Top is 0) in the order given.
        /// </summary>
        internal DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            string sql = "select * from " + table + Where(strWhere);
            if (filedOrder != null && filedOrder.Trim() != "")
            {
                sql += " order by " + filedOrder;
            }
            if (Top > 0)
            {
                sql += " limit @top";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@top", Top);
        }

        internal int GetRecordCount(string DbName, string strWhere)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + table + Where(strWhere)));
        }

        /// <summary>
        /// Rows startIndex to endIndex (from 1, both included) in the order given (Num
        /// descending when none), with their position in column Row.
        /// </summary>
        internal DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            string order = orderby != null && orderby.Trim() != "" ? orderby : "Num desc";
            string sql = "select * from (select row_number() over (order by " + order + ") as Row, * from " + table + Where(strWhere)
                + ") where Row between @start and @end order by Row";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@start", startIndex, "@end", endIndex);
        }

        /// <summary>
        /// The next Num: the highest plus one (1 for an empty table).
        /// </summary>
        internal int GetMaxId(string DbName)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("select ifnull(max(Num), 0) + 1 from " + table));
        }

        /// <summary>
        /// The State of a bill number, or "" when there is none.
        /// </summary>
        internal string GetState(string DbName, string BillNumberID)
        {
            object state = SQLDBManger.getDbHelper(DbName).GetSingle("select State from " + table + " where BillNumberID=@id", "@id", BillNumberID);
            return state == null ? "" : state.ToString();
        }
    }
}
