/*
 * Gives the business layer access to customer stock bill rows by passing each call, database name
 * first, to one DBUtility.PhoneInterface.belrator_cusstock_list instance. GetModelList is the only
 * path that does more: it reads rows through the data layer's GetList and maps the first table
 * into Model.belrator_cusstock_list objects with DataTableToList. Fields whose column is empty are
 * left unset. GetAllList reuses GetList with an empty filter, and paging, counting and deleting
 * pass their filter text straight down.
 */
using System.Data;
using System.Collections.Generic;
using DBUtility; 
namespace BLL.Interface
{
	/// <summary>
	///	belrator_cusstock_list 的摘要说明。
	/// </summary>
	public class belrator_cusstock_list
	{
		/// <summary>
		/// Single data-access object shared by every method and created with this instance.
		/// </summary>
		private readonly DBUtility.PhoneInterface.belrator_cusstock_list dal=new DBUtility.PhoneInterface.belrator_cusstock_list();
		public belrator_cusstock_list()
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
		public bool Exists(string DbName,string BillNumberID)
		{
			return dal.Exists(DbName,BillNumberID);
		}

		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int  Add(string DbName,Model.Belrator_BillIndex_List model)
		{
			return dal.Add(DbName,model);
		}
		/// <summary>
		/// 更新一条数据
		/// </summary>
		public bool Update(string DbName, Model.belrator_cusstock_list model)
		{
			return dal.Update(DbName,model);
		}

		/// <summary>
		/// 删除一条数据
		/// </summary>
		public bool Delete(string DbName, string BillNumberID)
		{
			
			return dal.Delete(DbName,BillNumberID);
		}
		/// <summary>
		/// 批量删除数据
		/// </summary>
		public bool DeleteList(string DbName,string Numlist )
		{
			return dal.DeleteList(DbName,Numlist );
		}


		/// <summary>
		/// 得到一个对象实体
		/// </summary>
		public Model.belrator_cusstock_list GetModel(string DbName, int Num)
		{
			
			return dal.GetModel(DbName,Num);
		}

		/// <summary>
		/// 获得数据列表
		/// </summary>
		public DataSet GetList(string DbName,string strWhere)
		{
			return dal.GetList(DbName,strWhere);
		}
		/// <summary>
		/// 获得前几行数据
		/// </summary>
		public DataSet GetList(string DbName,int Top, string strWhere, string filedOrder)
		{
			return dal.GetList(DbName,Top,strWhere,filedOrder);
		}
        /// <summary>
        ///  获取List集合
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="strWhere"></param>
        /// <returns></returns>
        public List<Model.belrator_cusstock_list> GetModelList(string DbName, string strWhere)
        {
            DataSet ds = dal.GetList(DbName, strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 转换实体
        /// </summary>
        /// <param name="dt"></param>
        /// <returns></returns>
        public List<Model.belrator_cusstock_list> DataTableToList(DataTable dt)
        {
            List<Model.belrator_cusstock_list> modelList = new List<Model.belrator_cusstock_list>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.belrator_cusstock_list model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.belrator_cusstock_list();
                    // A field is set only when its column value is neither null nor empty text.
                    // DBNull converts to an empty string, so database nulls leave the model's
                    // default in place. Any column missing from the table throws
                    // ArgumentException.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        // Num is the only field parsed to a number; text such as "3.5" makes
                        // int.Parse throw FormatException.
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
                    if (dt.Rows[n]["PTypeID"] != null && dt.Rows[n]["PTypeID"].ToString() != "")
                    {
                        // Column names and model fields differ here: PTypeID, KTypeID and UnitID
                        // go into fields ending in an underscore.
                        model.PTypeID_ = dt.Rows[n]["PTypeID"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID"] != null && dt.Rows[n]["KTypeID"].ToString() != "")
                    {
                        model.KTypeID_ = dt.Rows[n]["KTypeID"].ToString();
                    }
                    if (dt.Rows[n]["PTypeName"] != null && dt.Rows[n]["PTypeName"].ToString() != "")
                    {
                        model.PTypeName = dt.Rows[n]["PTypeName"].ToString();
                    }
                    // KTypeID1 writes the same field as KTypeID, so when both are filled the
                    // KTypeID1 value is the one kept.
                    if (dt.Rows[n]["KTypeID1"] != null && dt.Rows[n]["KTypeID1"].ToString() != "")
                    {
                        model.KTypeID_ = dt.Rows[n]["KTypeID1"].ToString();
                    }
                    if (dt.Rows[n]["KTypeID2"] != null && dt.Rows[n]["KTypeID2"].ToString() != "")
                    {
                        model.KTypeID2_ =dt.Rows[n]["KTypeID2"].ToString();
                    }
                    if (dt.Rows[n]["UnitID"] != null && dt.Rows[n]["UnitID"].ToString() != "")
                    {
                        model.UnitID_ = dt.Rows[n]["UnitID"].ToString();
                    }
                     if (dt.Rows[n]["UintNum"] != null && dt.Rows[n]["UintNum"].ToString() != "")
                    {
                        model.UintNum =dt.Rows[n]["UintNum"].ToString();
                    }
                     if (dt.Rows[n]["UintName"] != null && dt.Rows[n]["UintName"].ToString() != "")
                    {
                        model.UintName =dt.Rows[n]["UintName"].ToString();
                    }
                     if (dt.Rows[n]["UintRate"] != null && dt.Rows[n]["UintRate"].ToString() != "")
                    {
                        model.UintRate =dt.Rows[n]["UintRate"].ToString();
                    }
                     // Quantity, price and discount values stay as text, in whatever form the
                     // database value converts to.
                     if (dt.Rows[n]["PDAQty"] != null && dt.Rows[n]["PDAQty"].ToString() != "")
                    {
                        model.PDAQty = dt.Rows[n]["PDAQty"].ToString(); 
                    }
                      if (dt.Rows[n]["PDAPrice"] != null && dt.Rows[n]["PDAPrice"].ToString() != "")
                    {
                        model.PDAPrice =dt.Rows[n]["PDAPrice"].ToString();
                    }
                      if (dt.Rows[n]["PDADiscount"] != null && dt.Rows[n]["PDADiscount"].ToString() != "")
                    {
                        model.PDADiscount =dt.Rows[n]["PDADiscount"].ToString();
                    }
                      if (dt.Rows[n]["PDADistPrice"] != null && dt.Rows[n]["PDADistPrice"].ToString() != "")
                    {
                        model.PDADistPrice =dt.Rows[n]["PDADistPrice"].ToString();
                    }
                      if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment =dt.Rows[n]["Comment"].ToString();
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
			return GetList(DbName,"");
		}

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string DbName,string strWhere)
		{
			return dal.GetRecordCount(DbName,strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
		{
			return dal.GetListByPage(DbName,strWhere, orderby, startIndex, endIndex);
		}

		#endregion  BasicMethod
	}
}
