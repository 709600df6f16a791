/*
 * Wraps a data-access object of the same name from the phone-interface data layer and turns query
 * results into lists of Model.Belrator_CusCard_list. Each data method passes DbName and its other
 * arguments straight through, and the dal field, built with the instance, is the only shared
 * state. Compared with Belrator_CusCard, this class adds GetMaxId, deletes by BillNumberID rather
 * than by Num, and parses Num into an int when converting rows. GetModelList ties the pieces
 * together by running dal.GetList and converting the first table of the result.
 */
using System.Data;
using System.Collections.Generic;
using Model;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
	/// <summary>
	/// 业务逻辑类Belrator_CusCard_list 的摘要说明。
	/// </summary>
	public class Belrator_CusCard_list
	{
        /// <summary>
        /// Readonly and built with the instance, so every method of one Belrator_CusCard_list
        /// object talks to the same data-layer object.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_CusCard_list dal = new DBUtility.PhoneInterface.Belrator_CusCard_list();
		public Belrator_CusCard_list()
		{}
		#region  BasicMethod

        /// <summary>
        /// 自动增长
        /// </summary>
        public int GetMaxId(string DbName)
        {
            // The number comes from the data layer for the given DbName; this class neither caches
            // nor adjusts it.
            return dal.GetMaxId(DbName);
        }
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string DbName, string BillNumberID)
		{
            // Existence is checked by bill number only, through the data layer.
            return dal.Exists(DbName, BillNumberID);
        }
        
        #region 自动添加一张发票明细
        /// <summary>
        /// 添加发票明细
        /// </summary>
        public int Add(string DbName,Model.Belrator_BillIndex_List model)
        {
            // This takes a Belrator_BillIndex_List model, while Update and GetModel use
            // Belrator_CusCard_list.
            return dal.Add(DbName, model);
        }
        #endregion


        /// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(string DbName, Model.Belrator_CusCard_list model)
		{
            // Returns the data layer's success flag unchanged; the model is not checked here.
            return dal.Update(DbName, model);
        }

        /// <summary>
        ///根据单号删除数据
        /// </summary>
		public bool Delete(string DbName, string BillNumberID)
		{
			
            // Deletes by the bill number string; this class has no Delete that takes Num, so
            // removal by Num is left to DeleteList.
            return dal.Delete(DbName, BillNumberID);
		}

        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName,string Numlist )
		{
            // Numlist is forwarded as a single string; nothing here splits or checks it.
            return dal.DeleteList(DbName,Numlist);
        }


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Belrator_CusCard_list GetModel(string DbName, int Num)
		{
            // Looks up by an int Num, which matches the int that DataTableToList parses into the
            // model.
            return dal.GetModel(DbName, Num);
		}

        

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string DbName, string strWhere)
		{
            // strWhere is forwarded unchanged; any filtering happens in the data layer.
            return dal.GetList(DbName,strWhere);
		}
        /// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            // Row limit, filter and ordering are all applied by the data layer.
            return dal.GetList(DbName,Top, strWhere, filedOrder);
		}
        
        /// <summary>
        /// 根据发票查找
        /// </summary>
        public List<Model.Belrator_CusCard_list> GetModelList(string DbName, string strWhere)
        {
            DataSet ds = dal.GetList(DbName,strWhere);
            // Reads only the first table of the returned DataSet.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public List<Model.Belrator_CusCard_list> DataTableToList(DataTable dt)
        {
            // Created before the row loop, so an empty table yields an empty list, never null.
            List<Model.Belrator_CusCard_list> modelList = new List<Model.Belrator_CusCard_list>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_CusCard_list model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Belrator_CusCard_list();
                    // As in Belrator_CusCard, a database NULL arrives as DBNull.Value, whose
                    // ToString is empty, so the emptiness test is what skips it.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        // Text such as "12" becomes 12, while text that is not a whole number,
                        // such as "12.0", makes int.Parse throw FormatException and ends the whole
                        // conversion.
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
                    // Both PTypeID_2 and PTypeID_ write into PTypeID_. When both are non-empty,
                    // PTypeID_ wins because it is read second; PTypeID_2 is kept only when
                    // PTypeID_ is NULL or empty.
                    if (dt.Rows[n]["PTypeID_2"] != null && dt.Rows[n]["PTypeID_2"].ToString() != "")
                    {
                        model.PTypeID_ = dt.Rows[n]["PTypeID_2"].ToString();
                    }
                    if (dt.Rows[n]["PTypeID_"] != null && dt.Rows[n]["PTypeID_"].ToString() != "")
                    {
                        model.PTypeID_ = dt.Rows[n]["PTypeID_"].ToString();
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
                    // The unit fields and rate are copied as text; nothing here converts or checks
                    // them.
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
                    // PDAQty, PDAPrice, PDADiscount and PDADistPrice stay strings, so no
                    // arithmetic or range check happens during conversion.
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
                    // Each model is added after all its columns are read, keeping list order equal
                    // to row order.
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
            // Calls the two-argument GetList with an empty strWhere; what that returns is decided
            // by the data layer.
            return GetList(DbName, "");
		}

		/// <summary>
		/// 获得查询分页数据
		/// </summary>
        public int GetRecordCount(string DbName, string strWhere)
		{
            // Takes the same strWhere form as GetList, so the count can size the pages requested
            // through GetListByPage.
            return dal.GetRecordCount(DbName, strWhere);
		}


		/// <summary>
		/// 分页获取数据列表
		/// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
		{
            // startIndex, endIndex and orderby reach the data layer unchanged; the paging rules
            // live there.
            return dal.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
		}
		#endregion

        
	}
}
