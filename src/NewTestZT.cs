/*
 * Runs system and organization checks for a ZT code and returns organization or connection data
 * tables, delegating each call to one DBUtility NewTestZT instance created with this object.
 */
using System.Data;
using DBUtility;
using Model;

namespace BLL.Interface
{
    public class NewTestZT
    {
        private readonly DBUtility.PhoneInterface.NewTestZT dal = new DBUtility.PhoneInterface.NewTestZT();
        public NewTestZT()
        { }

        /// <summary>
        /// 系统测试
        /// </summary>
        public bool GetList(string ZTCode)
        {
            return dal.GetList(ZTCode);
        }
        /// <summary>
        /// 组织管理
        /// </summary>
        public bool GetListvirytual(string ZTCode, string name)
        {
            return dal.GetListvirytual(ZTCode, name);
        }
        /// <summary>
        /// 组织管理
        /// </summary>
        public DataTable GetListvirtualData(string virtualname)
        {
            return dal.GetListvirtualData(virtualname);
        }
        /// <summary>
        /// 自由中台系统连接测试
        /// 自由中台账户名
        /// 自由中台密码
        /// </summary>
        public DataTable GetListData()
        {
            DataTable dt = new DataTable();
            // Copy clones both structure and rows, so the caller gets a table independent of the
            // data layer's and can change it without affecting that source.
            dt = dal.GetListData().Copy();
            return dt;
        }
    }
}
