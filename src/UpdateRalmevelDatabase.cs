/*
 * Passes phone-interface requests about the Ralmevel database and product images straight to
 * DBUtility and returns the results unchanged. images resolves the versioned interface for the
 * edition name first. The other methods each create a new
 * DBUtility.PhoneInterface.UpdateRalmevelDatabase and hand the edition name to it as an argument.
 */
using System.Data;

namespace BLL.Interface
{
    public class UpdateRalmevelDatabase
    {
        public UpdateRalmevelDatabase()
        { }


        /// <summary>
        /// 判断数据是否更新
        /// </summary>
        /// <param name="ptypeid">图片唯一标示</param>
        /// <param name="EditionName">版本类型</param>
        public string images(string EditionName, string DbName, string ptypeid)
        {
            // A fresh interface is resolved on every call, and no instance is kept between calls.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.images(DbName, ptypeid);
        }

        /// <summary>
        /// 获取数据库总表返回文件路径
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="EditionName">版本类型</param>
        public string UpdateRalmevelDatabases(string dbname, string EditionName)
        {

            // Each method builds its own DBUtility instance, so these methods share no state and
            // need no call order.
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().UpdateRalmevelDatabases(dbname, EditionName);
        }

        /// <summary>
        /// Returns object rather than a typed value, so callers must know what DBUtility puts in
        /// it. All five arguments are forwarded in the same order.
        /// </summary>
        public object GetRalmevelCYDatabase(string EditionName, string xiwamaxtime, string xiwamaxnumber, string Table, string DbName)
        {
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().GetRalmevelCYDatabase(EditionName, xiwamaxtime, xiwamaxnumber, Table, DbName);
        }

        /// <summary>
        /// 获取数据库专营店总表返回文件路径
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="EditionName">版本类型</param>
        public string UpdateRalmevelDatabaseDealers(string DbName, string EditionName)
        {

            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().UpdateRalmevelDatabaseDealers(DbName, EditionName);
        }


        /// <summary>
        /// 获取数据库总表返回文件路径
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="EditionName">版本类型</param>
        public string UpdateRalmevelPicDatabases(string dbname, string EditionName)
        {

            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().UpdateRalmevelPicDatabases(dbname, EditionName);
        }

        /// <summary>
        /// 获取产品图片
        /// </summary>
        /// <param name="dbname">数据库名称</param>
        /// <param name="EditionName">版本类型</param>
        /// <param name="ptypeid">产品ID</param>
        /// <param name="nubcount">产品数量</param>
        public DataTable GetPTypeImage(string dbname, string EditionName, string ptypeid, string nubcount)
        {
            // nubcount is forwarded as text without being parsed here.
            return new DBUtility.PhoneInterface.UpdateRalmevelDatabase().GetPTypeImage(dbname, EditionName, ptypeid, nubcount);
        }
    }
}
