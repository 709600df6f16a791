/*
 * Business-layer wrapper over the data-access class of the same name for bill index detail rows,
 * where every method takes the target database name and forwards to one shared dal instance. Most
 * methods return the data layer's result unchanged. GetModelList is the exception: it fetches a
 * DataSet and maps its first table into typed models through DataTableToList. GetAllList routes
 * through the local GetList overload, and GetRecordCount with GetListByPage together support
 * paging. Only Add also receives an edition name.
 */
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    /// <summary>
    /// Belrator_BillInDex_List
    /// </summary>
    public class Belrator_BillIndex_List
    {
        /// <summary>
        /// Single data-access instance created with the wrapper and reused by every call; the
        /// wrapper holds no other state.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_BillIndex_List dal = new DBUtility.PhoneInterface.Belrator_BillIndex_List();
        public Belrator_BillIndex_List()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return dal.GetMaxId(DbName);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string DbName, string BillNumberID)
        {
            return dal.Exists(DbName, BillNumberID);
        }


        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(string EDITIONNAME, string DbName, Model.Belrator_BillIndex_List model)
        {
            // Unlike the other methods, the edition name is forwarded here as well, ahead of the
            // database name.
            return dal.Add(EDITIONNAME, DbName, model);

        }

        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName, Model.Belrator_BillIndex_List model)
        {
            return dal.Update(DbName, model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, string BillNumberID)
        {

            return dal.Delete(DbName, BillNumberID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName, string Numlist)
        {
            // Numlist is forwarded untouched; this method does not split or validate it.
            return dal.DeleteList(DbName, Numlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Belrator_BillIndex_List GetModel(string DbName, int Num)
        {
            return dal.GetModel(DbName, Num);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            return dal.GetList(DbName, strWhere);
        }

        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            // Top, the filter and the field order string all pass through unchanged to the data
            // layer.
            return dal.GetList(DbName, Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Belrator_BillIndex_List> GetModelList(string DbName, string strWhere)
        {
            DataSet ds = dal.GetList(DbName, strWhere);
            // Only the first table of the DataSet is mapped, so the data layer must return at
            // least one table or indexing Tables[0] throws.
            return DataTableToList(ds.Tables[0]);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Belrator_BillIndex_List> DataTableToList(DataTable dt)
        {
            List<Model.Belrator_BillIndex_List> modelList = new List<Model.Belrator_BillIndex_List>();
            int rowsCount = dt.Rows.Count;
            // An empty table skips the loop and returns an empty list, never null.
            if (rowsCount > 0)
            {
                Model.Belrator_BillIndex_List model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Belrator_BillIndex_List();
                    // Each column is copied only when the cell is not null and its text is
                    // non-empty. DBNull converts to an empty string, so database nulls leave the
                    // model property at its default value. Every named column must exist in the
                    // table, since indexing an absent column throws.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        // int.Parse throws FormatException if the Num text is not an integer, for
                        // example "12" gives 12 but "12.0" fails, which aborts the whole list.
                        model.Num = int.Parse(dt.Rows[n]["Num"].ToString());
                    }
                    if (dt.Rows[n]["BillNumberID"] != null && dt.Rows[n]["BillNumberID"].ToString() != "")
                    {
                        model.BillNumberID = dt.Rows[n]["BillNumberID"].ToString();
                    }
                    if (dt.Rows[n]["DetailRowID"] != null && dt.Rows[n]["DetailRowID"].ToString() != "")
                    {
                        model.DetailRowID = dt.Rows[n]["DetailRowID"].ToString();
                    }
                    if (dt.Rows[n]["PTypeID_"] != null && dt.Rows[n]["PTypeID_"].ToString() != "")
                    {
                        model.PTypeID_ = dt.Rows[n]["PTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID"] != null && dt.Rows[n]["KTypeID"].ToString() != "")
                    {
                        // The KTypeID column fills the KTypeID_ property. The KTypeID_ column is
                        // checked later and overwrites it when non-empty, so a row with KTypeID
                        // "A" and KTypeID_ "B" ends up with "B", and with KTypeID_ null it keeps
                        // "A".
                        model.KTypeID_ = dt.Rows[n]["KTypeID"].ToString();
                    }
                    if (dt.Rows[n]["PTypeName"] != null && dt.Rows[n]["PTypeName"].ToString() != "")
                    {
                        model.PTypeName = dt.Rows[n]["PTypeName"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID_"] != null && dt.Rows[n]["KTypeID_"].ToString() != "")
                    {
                        model.KTypeID_ = dt.Rows[n]["KTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID2_"] != null && dt.Rows[n]["KTypeID2_"].ToString() != "")
                    {
                        model.KTypeID2_ = dt.Rows[n]["KTypeID2_"].ToString();
                    }
                    if (dt.Rows[n]["UnitID_"] != null && dt.Rows[n]["UnitID_"].ToString() != "")
                    {
                        model.UnitID_ = dt.Rows[n]["UnitID_"].ToString();
                    }
                    // Unit, quantity, price and discount values are kept as raw strings with no
                    // numeric conversion, so their format is whatever ToString gives for the
                    // stored type.
                    if (dt.Rows[n]["UintNum"] != null && dt.Rows[n]["UintNum"].ToString() != "")
                    {
                        model.UintNum = dt.Rows[n]["UintNum"].ToString();
                    }
                    if (dt.Rows[n]["UintName"] != null && dt.Rows[n]["UintName"].ToString() != "")
                    {
                        model.UintName = dt.Rows[n]["UintName"].ToString();
                    }
                    if (dt.Rows[n]["UintRate"] != null && dt.Rows[n]["UintRate"].ToString() != "")
                    {
                        model.UintRate = dt.Rows[n]["UintRate"].ToString();
                    }
                    if (dt.Rows[n]["PDAQty"] != null && dt.Rows[n]["PDAQty"].ToString() != "")
                    {
                        model.PDAQty = dt.Rows[n]["PDAQty"].ToString();
                    }
                    if (dt.Rows[n]["PDAPrice"] != null && dt.Rows[n]["PDAPrice"].ToString() != "")
                    {
                        model.PDAPrice = dt.Rows[n]["PDAPrice"].ToString();
                    }
                    if (dt.Rows[n]["PDADiscount"] != null && dt.Rows[n]["PDADiscount"].ToString() != "")
                    {
                        model.PDADiscount = dt.Rows[n]["PDADiscount"].ToString();
                    }
                    if (dt.Rows[n]["PDADistPrice"] != null && dt.Rows[n]["PDADistPrice"].ToString() != "")
                    {
                        model.PDADistPrice = dt.Rows[n]["PDADistPrice"].ToString();
                    }
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    modelList.Add(model);
                }
            }
            return modelList;
        }
 
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList(string DbName)
        {
            // Delegates to this class's own GetList overload with a blank filter, so it returns a
            // DataSet rather than model objects.
            return GetList(DbName, "");
        }

        /// <summary>
		/// 获得记录总数
		/// </summary>
       public int GetRecordCount(string DbName, string strWhere)
        {
            // Count and page fetch are separate calls; pass both the same strWhere so the total
            // matches the pages.
            return dal.GetRecordCount(DbName, strWhere);
        }
        /// <summary>
		/// 分页获取数据列表
		/// </summary>

         public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex go straight to the data layer without range checks here.
            return dal.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
        }

        #endregion  BasicMethod
    }
}
