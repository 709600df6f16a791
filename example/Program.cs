/*
 * Builds a throwaway data folder under the temp path, loads the same schema script into two
 * database files, seeds one account-set row and one user, then prints what the account-set, login
 * and time calls return.
 */
using System;
using System.Data;
using System.IO;
using DBUtility.DBManager;

// Makes a data folder with the master database and one account set, then calls a few jobs.
string folder = Path.Combine(Path.GetTempPath(), "bll-example-" + Guid.NewGuid().ToString("N"));
// Set this before any getDbHelper call, because each helper fixes its file path when it is
// created.
SQLDBManger.DataDirectory = folder;
string schema = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "DBUtility", "Schema.sql"));
SQLDBManger.getDbHelper("主体信息").ExecuteSql(schema);
SQLDBManger.getDbHelper("demo").ExecuteSql(schema);
// The virtual name mobile is the value that getZTInfo is called with below, so this row is the
// account set it lists.
SQLDBManger.getDbHelper("主体信息").ExecuteSql(
    "insert into matrix (ZTCode, ZTName, VirtualName) values (@code, @name, @virtual)",
    "@code", "demo", "@name", "示例账套", "@virtual", "mobile");
SQLDBManger.getDbHelper("demo").ExecuteSql(
    "insert into Belrator_User (LoginID, PassWord, UserName) values (@id, @pwd, @name)",
    "@id", "admin", "@pwd", "123", "@name", "管理员");

Console.WriteLine("data folder: " + folder);
foreach (DataRow row in new BLL.LoginBLL().getZTInfo("mobile").Rows)
{
    Console.WriteLine("account set: " + row["ZTCode"] + " " + row["ZTName"]);
}
Console.WriteLine("TestZT.GetList(demo): " + new BLL.Interface.TestZT().GetList("demo"));
Console.WriteLine("login admin/123: " + new BLL.Interface.LoginIF().GetLogin("demo", "admin", "123"));
Console.WriteLine("login admin/bad: " + new BLL.Interface.LoginIF().GetLogin("demo", "admin", "bad"));
Console.WriteLine("database time: " + new BLL.Interface.GetDBtime().GetTimes("demo"));
