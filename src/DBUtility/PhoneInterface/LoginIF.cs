using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Log-in of the staff users (table Belrator_User).
    /// </summary>
    public class LoginIF
    {
        public bool GetLogin(string DbName, string UserID, string PassWord)
        {
            return CheckLogin(DbName, "Belrator_User", UserID, PassWord);
        }

        public string UpdatePassword(string DbName, string userid, string oldpwd, string newpwd)
        {
            return ChangePassword(DbName, "Belrator_User", userid, oldpwd, newpwd);
        }

        /// <summary>
        /// Whether the user table holds the user with this password.
        /// </summary>
        internal static bool CheckLogin(string DbName, string table, string UserID, string PassWord)
        {
            object count = SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from " + table + " where LoginID=@id and PassWord=@pwd", "@id", UserID, "@pwd", PassWord);
            return (long)count > 0;
        }

        /// <summary>
        /// Sets the new password when the old one matches; says which happened.
        /// </summary>
        internal static string ChangePassword(string DbName, string table, string userid, string oldpwd, string newpwd)
        {
            int rows = SQLDBManger.getDbHelper(DbName).ExecuteSql("update " + table + " set PassWord=@new where LoginID=@id and PassWord=@old", "@new", newpwd, "@id", userid, "@old", oldpwd);
            return rows > 0 ? "密码修改成功" : "原密码错误";
        }
    }
}
