/*
 * Adds a membership card by choosing the phone interface that matches the given EditionName and
 * handing it the connection name and the card model, returning that interface's string result as
 * is.
 */
using DBUtility;//Please add references
using Model;
namespace BLL.Interface
{
    /// <summary>
    /// 会员卡
    /// </summary>
    public class InsertVipCardBLL
    {
        public InsertVipCardBLL()
        { }
        #region  BasicMethod
        /// <summary>
        /// 新增一条数据
        /// </summary>
        public string InsertVipCard(string DbName, string EditionName, Model.InsertVip back)
        {
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phonei.InsertVipCard(DbName, back);
        }

        #endregion  BasicMethod
    }
}
