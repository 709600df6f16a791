/*
 * Routes three stock requests to a phone interface chosen by version: adding a product, increasing
 * stock and decreasing stock. Each method deserializes the JSON payload only to read its
 * EditionName. It then asks PhoneInterfaceManger for the matching BasePhoneInterface and passes
 * that interface the connection name together with the original, unparsed JSON string. The
 * interface's string result is returned unchanged, and no state is kept between calls.
 */
namespace BLL.Interface
{
    /// <summary>
    /// 新增商品库存
    /// </summary>
    public class InsertPtype
    {
        public InsertPtype()
        {
        }
        /// <summary>
        /// 商品添加
        /// </summary>
        /// <param name="DbName">数据连接</param>
        /// <param name="BelratorValue">Json数据</param>
        public string GetList(string DbName, string BelratorValue)
        {
            // The typed object is used only to read EditionName. A JSON literal null deserializes
            // to a null object here, and reading EditionName then throws.
            Model.JsonClass.InsertP jsonC = (Model.JsonClass.InsertP)Newtonsoft.Json.JsonConvert.DeserializeObject(BelratorValue, typeof(Model.JsonClass.InsertP));
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(jsonC.EditionName);
            string result = "";
            result = phonei.InsertPtype(DbName, BelratorValue);
            return result;
        }

        /// <summary>
        /// 插入库存
        /// </summary>
        public string UpdatePtype(string DbName, string BelratorValue)
        {
            // Same pattern as GetList, except the payload is parsed as UpdateP; only its
            // EditionName is read, and the raw string is what reaches the interface.
            Model.JsonClass.UpdateP jsonC = (Model.JsonClass.UpdateP)Newtonsoft.Json.JsonConvert.DeserializeObject(BelratorValue, typeof(Model.JsonClass.UpdateP));
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(jsonC.EditionName);
            string result = phonei.UpdatePtype(DbName, BelratorValue);
            return result;
        }

        /// <summary>
        /// 减少库存
        /// </summary>
        public string UpdatePtypeFZ(string DbName, string BelratorValue)
        {
            Model.JsonClass.UpdatePFZ jsonC = (Model.JsonClass.UpdatePFZ)Newtonsoft.Json.JsonConvert.DeserializeObject(BelratorValue, typeof(Model.JsonClass.UpdatePFZ));
            DBUtility.PhoneInterface.BasePhoneInterface phonei = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(jsonC.EditionName);
            string result = phonei.UpdatePtypeFZ(DbName, BelratorValue);
            return result;
        }
    }
}
