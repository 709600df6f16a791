/*
 * Handles dealer password changes and logins. Each call resolves the phone interface from
 * EditionName and forwards the remaining arguments. Results come back unchanged: a string from the
 * password update and a boolean from login.
 */
using System.Data.SqlClient;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class DealersLoginIFBLL
    { 

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public DealersLoginIFBLL()
        {
        }
        #endregion

 
        #region 修改登录密码
        public string UpdatePassword(string DbName, string EditionName, string userid, string oldpwd, string newpwd)
        {
            // The interface's string reply is returned as it is, so callers must interpret what it
            // means.
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UpdateDelarsPassword(DbName, userid, oldpwd, newpwd);
        }
        #endregion


        #region 登录
        public bool GetLogin(string DbName,string EditionName,string UserID,string PassWord)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetDelarsLogin(DbName,UserID,PassWord);
        }
        #endregion
    }
 
}
