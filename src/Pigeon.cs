/*
 * Checks for, updates and adds Pigeon model records by forwarding each call, with its connection
 * name, to one data-layer Pigeon instance; the bool each returns is passed back without further
 * checks.
 */
using DBUtility;//Please add references
namespace BLL.Interface
{
    /// <summary>
    /// PigeonDB
    /// </summary>
    public class Pigeon
    {
        private readonly DBUtility.PhoneInterface.Pigeon dal = new DBUtility.PhoneInterface.Pigeon();
        public Pigeon()
        { }
        #region  BasicMethod

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string DbName, Model.Pigeon model)
        {
            // Exists and AddPigeon are separate calls here, so any check-then-add sequence is left
            // to the caller.
            return dal.Exists(DbName, model);
        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName, Model.Pigeon model)
        {
            return dal.Update(DbName, model);
        }

        /// <summary>
        /// 添加
        /// </summary>
        public bool AddPigeon(string DbName, Model.Pigeon model)
        {
            return dal.AddPigeon(DbName, model);
        }

        #endregion  BasicMethod
    }
}
