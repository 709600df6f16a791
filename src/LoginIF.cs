/*
 * Passes login checks and password changes straight through to the data-layer LoginIF held in one
 * field, with no validation or transformation of its own, so results come back exactly as that
 * class returns them.
 */
using DBUtility;//Please add references
namespace BLL.Interface
{
    /// <summary>
    /// 登录
    /// </summary>
    public class LoginIF
    {
        private readonly DBUtility.PhoneInterface.LoginIF dal = new DBUtility.PhoneInterface.LoginIF();
        public LoginIF()
        { }
        /// <summary>
        /// 登录
        /// </summary>
        public bool GetLogin(string DbName, string UserID, string PassWord)
        {
            return dal.GetLogin(DbName, UserID, PassWord);
        }
        /// <summary>
        /// 修改密码
        /// </summary>
        public string UpdatePassword(string DbName, string userid, string oldpwd, string newpwd)
        {
            return dal.UpdatePassword(DbName, userid, oldpwd, newpwd);
        }
    }
}
