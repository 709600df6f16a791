/*
 * Both dealer calls hand their work to LoginIF and name the same user table, so log-in and
 * password change act on the same accounts.
 */
namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Dealers' log-in (table Belrator_DealersUser).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public bool GetDelarsLogin(string DbName, string UserID, string PassWord)
        {
            return LoginIF.CheckLogin(DbName, "Belrator_DealersUser", UserID, PassWord);
        }

        /// <summary>
        /// Passes LoginIF's answer string back to the caller unchanged.
        /// </summary>
        public string UpdateDelarsPassword(string DbName, string userid, string oldpwd, string newpwd)
        {
            return LoginIF.ChangePassword(DbName, "Belrator_DealersUser", userid, oldpwd, newpwd);
        }
    }
}
