/*
 * Runs SQL against one SQLite file through short-lived connections. Each public call opens a fresh
 * connection with Open, builds its command from name and value pairs in Command, runs it and
 * disposes everything before returning. Only the file path is kept between calls, so separate
 * calls never share a transaction; ExecuteSqlTran is the one way to group statements.
 */
using System;
using System.Data;
using System.IO;
using Microsoft.Data.Sqlite;

namespace DBUtility.DBManager
{
    /// <summary>
    /// The database helper of one SQLite file. Tables are filled with untyped columns, so a
    /// column that mixes numbers, text and NULLs reads without error.
    /// </summary>
    public class SQLiteHelper
    {
        public string DbPath { get; private set; }

        public SQLiteHelper(string dbPath)
        {
            DbPath = dbPath;
        }

        public SqliteConnection Open()
        {
            // Creating the folder first lets the first call on a new name create its database
            // file; DbPath needs a folder part, as the paths from SQLDBManger have.
            Directory.CreateDirectory(Path.GetDirectoryName(DbPath));
            SqliteConnection conn = new SqliteConnection("Data Source=" + DbPath);
            conn.Open();
            return conn;
        }

        private static SqliteCommand Command(SqliteConnection conn, string sql, object[] parms)
        {
            SqliteCommand cmd = conn.CreateCommand();
            cmd.CommandText = sql;
            // Parameters come as name and value pairs: "@a", 1, "@b", "x".
            for (int i = 0; i + 1 < parms.Length; i += 2)
            {
                // A null value is bound as DBNull, so it reaches the database as SQL NULL.
                cmd.Parameters.AddWithValue((string)parms[i], parms[i + 1] ?? DBNull.Value);
            }
            return cmd;
        }

        public DataSet Query(string sql, params object[] parms)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, parms))
            using (SqliteDataReader reader = cmd.ExecuteReader())
            {
                DataSet ds = new DataSet();
                // The do-while adds a table even for a result set with no rows, then one more
                // table for each further result set of a multi-statement text.
                do
                {
                    DataTable dt = new DataTable();
                    for (int i = 0; i < reader.FieldCount; i++)
                    {
                        string name = reader.GetName(i);
                        while (dt.Columns.Contains(name)) name += "1";
                        dt.Columns.Add(name, typeof(object));
                    }
                    object[] values = new object[reader.FieldCount];
                    while (reader.Read())
                    {
                        reader.GetValues(values);
                        dt.Rows.Add(values);
                    }
                    ds.Tables.Add(dt);
                } while (reader.NextResult());
                return ds;
            }
        }

        public int ExecuteSql(string sql, params object[] parms)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, parms))
            {
                return cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Runs the statements in one transaction: all of them are written, or none.
        /// </summary>
        public int ExecuteSqlTran(params (string Sql, object[] Parms)[] statements)
        {
            // If any statement throws, Commit is never reached and disposing the transaction rolls
            // back every earlier statement.
            using (SqliteConnection conn = Open())
            using (SqliteTransaction tran = conn.BeginTransaction())
            {
                int rows = 0;
                foreach ((string Sql, object[] Parms) statement in statements)
                {
                    using (SqliteCommand cmd = Command(conn, statement.Sql, statement.Parms))
                    {
                        cmd.Transaction = tran;
                        rows += cmd.ExecuteNonQuery();
                    }
                }
                tran.Commit();
                return rows;
            }
        }

        public object GetSingle(string sql, params object[] parms)
        {
            using (SqliteConnection conn = Open())
            using (SqliteCommand cmd = Command(conn, sql, parms))
            {
                object obj = cmd.ExecuteScalar();
                // A NULL value and an empty result both come back as null.
                return obj is DBNull ? null : obj;
            }
        }
    }
}
