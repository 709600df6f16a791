/*
 * Wraps a data-access object of the same name from the phone-interface data layer and turns query
 * results into lists of Model.Belrator_CusCard. Most methods pass DbName and their other arguments
 * to that object unchanged, so the database is chosen per call, not stored. The dal field is the
 * only state the methods share. GetModelList is the one method that combines steps: it fetches a
 * DataSet through dal.GetList and hands its first table to DataTableToList, which builds a new
 * model from each row and copies only the columns that hold a non-empty value.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;
using DBUtility.PhoneInterface;
using Newtonsoft;

namespace BLL.Interface
{
	/// <summary>
	/// 业务逻辑类Belrator_CusCard 的摘要说明。
	/// </summary>
	public class Belrator_CusCard
	{
        /// <summary>
        /// Created with the instance and, being readonly, never replaced, so every call on one
        /// Belrator_CusCard instance goes through the same data-layer object.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_CusCard dal = new DBUtility.PhoneInterface.Belrator_CusCard();
        public Belrator_CusCard()
		{}
        #region  BasicMethod
        #region 标记作废的发票
        /// <summary>
        /// 取得发票状态
        /// </summary>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public string gETsTATE(string DbName, string BillNumberID)
        {
            // The state string comes back exactly as the data layer produces it; nothing here
            // interprets or maps it.
            return dal.gETsTATE(DbName, BillNumberID);
        }
        #endregion

        #region 标记作废的发票
        /// <summary>
        /// 根据单号删除发票
        /// </summary>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public bool Delete(string DbName, string BillNumberID)
        {
            // A string argument selects this overload, which deletes by bill number; the int
            // overload further down deletes by Num instead.
            return dal.Delete(DbName, BillNumberID);
        }
        #endregion
		/// <summary>
		/// 是否存在该记录
		/// </summary>
		public bool Exists(string DbName, string BillNumberID)
		{
            // The answer comes entirely from the data layer for the given DbName and BillNumberID.
            return dal.Exists(DbName, BillNumberID);
        }

        #region 自动添加一张发票
        /// <summary>
        /// 添加一张发票
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model)
        {
            // This takes a Belrator_BillIndex model, not a Belrator_CusCard, even though Update
            // and GetModel use Belrator_CusCard. The int result is whatever the data layer returns
            // for the insert.
            return dal.Add(DbName, model);
        }
        #endregion


		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(string DbName, Model.Belrator_CusCard model)
		{
            // Returns the data layer's success flag unchanged; no fields of the model are checked
            // here first.
            return dal.Update(DbName, model);
		}

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, int Num)
        {

            // The key is an int here, while DataTableToList stores Num on the model as text.
            return dal.Delete(DbName, Num);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName, string Numlist )
        {
            // Numlist is passed on as one string; nothing here splits or checks it, so its format
            // is whatever the data layer expects.
            return dal.DeleteList(DbName, Numlist);
        }

		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.Belrator_CusCard GetModel(string DbName, int Num)
		{
            // Looks up by the int Num; what comes back when no row matches is decided by the data
            // layer.
            return dal.GetModel(DbName, Num);
		}

        

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string DbName,string strWhere)
		{
            // strWhere is forwarded as given; this class adds no filtering or escaping of its own.
            return dal.GetList(DbName,strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
		{
            // Top, strWhere and filedOrder all go to the data layer unchanged, so limiting and
            // ordering happen there.
            return dal.GetList(DbName, Top, strWhere, filedOrder);
		}
        
        /// <summary>
        /// 根据发票查找显示
        /// </summary>
        public List<Model.Belrator_CusCard> GetModelList(string DbName, string strWhere)
        {
            // Uses the same two-argument data-layer query as GetList, so the same strWhere yields
            // the same rows here, only typed.
            DataSet ds = dal.GetList(DbName, strWhere);
            // Only the first table of the returned DataSet is read; any further tables are
            // ignored.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 绑定数据
        /// </summary>
        public List<Model.Belrator_CusCard> DataTableToList(DataTable dt)
        {
            // The list exists before any row is read, so a table with no rows gives an empty list
            // rather than null.
            List<Model.Belrator_CusCard> modelList = new List<Model.Belrator_CusCard>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_CusCard model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A fresh model for each row means no value carries over from the previous
                    // row; a column that is skipped leaves that property at the model's default.
                    model = new Model.Belrator_CusCard();
                    // A database NULL comes back from the DataRow indexer as DBNull.Value, not
                    // null, and its ToString gives an empty string, so the second test is what
                    // skips NULL columns. A column name missing from the table makes the indexer
                    // throw.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        model.Num = dt.Rows[n]["Num"].ToString();
                    }
                    if (dt.Rows[n]["BillNumberID"] != null && dt.Rows[n]["BillNumberID"].ToString() != "")
                    {
                        model.BillNumberID = dt.Rows[n]["BillNumberID"].ToString();
                    }
                    if (dt.Rows[n]["LoginID"] != null && dt.Rows[n]["LoginID"].ToString() != "")
                    {
                        model.LoginId = dt.Rows[n]["LoginID"].ToString();
                    }
                    if (dt.Rows[n]["LoginName"] != null && dt.Rows[n]["LoginName"].ToString() != "")
                    {
                        model.LoginName = dt.Rows[n]["LoginName"].ToString();
                    }
                    if (dt.Rows[n]["UserTypeID"] != null && dt.Rows[n]["UserTypeID"].ToString() != "")
                    {
                        model.UserTypeID = dt.Rows[n]["UserTypeID"].ToString();
                    }
                    if (dt.Rows[n]["UserFullName"] != null && dt.Rows[n]["UserFullName"].ToString() != "")
                    {
                        model.UserFullName = dt.Rows[n]["UserFullName"].ToString();
                    }
                    if (dt.Rows[n]["LoginDate"] != null && dt.Rows[n]["LoginDate"].ToString() != "")
                    {
                        // LoginDate is the only column parsed into another type here;
                        // DateTime.Parse uses the current culture, and text it cannot read throws
                        // FormatException, so the whole conversion fails and no partial list is
                        // returned.
                        model.LoginDate = DateTime.Parse(dt.Rows[n]["LoginDate"].ToString());
                    }
                    if (dt.Rows[n]["BillDate"] != null && dt.Rows[n]["BillDate"].ToString() != "")
                    {
                        // Unlike LoginDate, BillDate is kept as text, so its format is whatever
                        // the column's ToString produces.
                        model.BillDate = dt.Rows[n]["BillDate"].ToString();
                    }
                    if (dt.Rows[n]["BillType"] != null && dt.Rows[n]["BillType"].ToString() != "")
                    {
                        model.BillType = dt.Rows[n]["BillType"].ToString();
                    }
                    if (dt.Rows[n]["BillTypeID"] != null && dt.Rows[n]["BillTypeID"].ToString() != "")
                    {
                        model.BillTypeID = dt.Rows[n]["BillTypeID"].ToString();
                    }
                    if (dt.Rows[n]["BTypeID_"] != null && dt.Rows[n]["BTypeID_"].ToString() != "")
                    {
                        model.BTypeID_ = dt.Rows[n]["BTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID_"] != null && dt.Rows[n]["KTypeID_"].ToString() != "")
                    {
                        model.KTypeID_ = dt.Rows[n]["KTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID2_"] != null && dt.Rows[n]["KTypeID2_"].ToString() != "")
                    {
                        model.KTypeID2_ = dt.Rows[n]["KTypeID2_"].ToString();
                    }
                    if (dt.Rows[n]["ETypeID_"] != null && dt.Rows[n]["ETypeID_"].ToString() != "")
                    {
                        model.ETypeID_ = dt.Rows[n]["ETypeID_"].ToString();
                    }
                    if (dt.Rows[n]["DTypeID_"] != null && dt.Rows[n]["DTypeID_"].ToString() != "")
                    {
                        model.DTypeID_ = dt.Rows[n]["DTypeID_"].ToString();
                    }
                    if (dt.Rows[n]["PreferenceMoney"] != null && dt.Rows[n]["PreferenceMoney"].ToString() != "")
                    {
                        // PreferenceMoney and PayMoney are copied as text; no numeric parsing or
                        // rounding happens in this method.
                        model.PreferenceMoney = dt.Rows[n]["PreferenceMoney"].ToString();
                    }
                    if (dt.Rows[n]["PayATypeID_"] != null && dt.Rows[n]["PayATypeID_"].ToString() != "")
                    {
                        model.PayATypeID_ = dt.Rows[n]["PayATypeID_"].ToString();
                    }
                    if (dt.Rows[n]["PayATypeName"] != null && dt.Rows[n]["PayATypeName"].ToString() != "")
                    {
                        model.PayATypeName = dt.Rows[n]["PayATypeName"].ToString();
                    }
                    if (dt.Rows[n]["PayMoney"] != null && dt.Rows[n]["PayMoney"].ToString() != "")
                    {
                        model.PayMoney = dt.Rows[n]["PayMoney"].ToString();
                    }
                    if (dt.Rows[n]["PriceTrack"] != null && dt.Rows[n]["PriceTrack"].ToString() != "")
                    {
                        model.PriceTrack = dt.Rows[n]["PriceTrack"].ToString();
                    }
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    if (dt.Rows[n]["State"] != null && dt.Rows[n]["State"].ToString() != "")
                    {
                        model.State = dt.Rows[n]["State"].ToString();
                    }                   
                    // The model is added only after every column has been checked, so each list
                    // entry lines up with one table row in the same order.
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
			// Calls the two-argument GetList with an empty strWhere, so the result is whatever the
			// data layer returns for an empty filter.
			return GetList(DbName,"");
		}

		/// <summary>
		/// 获得查询分页数据
		/// </summary>
        /// <param name="DbName">账套</param>
		public int GetRecordCount(string DbName, string strWhere)
		{
            // Counts with the same strWhere form as GetList, so a caller can size pages with this
            // count before calling GetListByPage.
            return dal.GetRecordCount(DbName, strWhere);
		}


		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
		{
            // startIndex and endIndex go to the data layer as given; whether the range is
            // inclusive, and how orderby is applied, is decided there.
            return dal.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
		}
		#endregion

	}
}
