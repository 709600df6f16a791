/*
 * Inserts customer network records and customer communication records by handing each call, with
 * its connection name and model, to one MyCustomerNetworkDB instance; the int each returns is
 * passed back unchanged.
 */
using DBUtility;
using Model;
namespace BLL.Interface
{
    /// <summary>
    /// 客户库存信息
    /// </summary>
    public class MyCustomerNetworkBLL
    {
        /// <summary>
        /// Created once per object and shared by both methods.
        /// </summary>
        private readonly DBUtility.PhoneInterface.MyCustomerNetworkDB dal = new DBUtility.PhoneInterface.MyCustomerNetworkDB();
        public MyCustomerNetworkBLL()
        { }
        #region  BasicMethod

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(string DbName, Model.MyCustomerNetwork model)
        {
            return dal.Add(DbName, model);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int MyCustomerCommunicateAdd(string DbName, Model.MyCustomerCommunicate model)
        {
            return dal.MyCustomerCommunicateAdd(DbName, model);
        }

        #endregion  BasicMethod
    }
}
