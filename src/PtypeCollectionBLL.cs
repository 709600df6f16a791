/*
 * Reads, adds and deletes product-collection records through a phone interface chosen on each call
 * by EditionName. Each method asks PhoneInterfaceManger for the version-specific
 * BasePhoneInterface and hands it the connection name with the filter, model or login id. No state
 * is kept between calls.
 */
using System.Data;
using DBUtility;//Please add references
namespace BLL.Interface
{
    public class PtypeCollectionBLL
    {
        public PtypeCollectionBLL()
        { }
        #region  ExtensionMethod
        public DataTable GetPtypeCollection(string DbName, string EditionName, string strWhere)
        {
            // strWhere is passed through untouched, so its form is whatever the selected interface
            // expects.
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phonei.GetPtypeCollection(DbName, strWhere);
        }



        public bool AddBelrator_PtypeCollection(string DbName, string EditionName, Model.Belrator_PtypeCollectionEntity model)
        {
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phonei.AddBelrator_PtypeCollection(DbName, model);
        }


        public bool DeleteBelrator_PtypeCollection(string DbName, string EditionName, string loginid)
        {
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phonei.DeleteBelrator_PtypeCollection(DbName, loginid);
        }
        #endregion  ExtensionMethod
    }
}
