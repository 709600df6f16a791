/*
 * Business-layer wrapper that passes record queries and changes for one database, named by DbName,
 * on to a data-access object, and bill existence checks on to a phone interface chosen by edition.
 * Most methods hand their arguments unchanged to the one dal instance created with this object and
 * return its result. The three bill checks skip dal and pick a BasePhoneInterface from
 * PhoneInterfaceManger by EditionName. DataTableToList turns rows into Model.belrator_cusstock
 * objects, and GetModelList feeds it the first table that dal returns. No state is held beyond
 * dal, so calls need no set order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using Model;
namespace BLL.Interface
{
    /// <summary>
    /// belrator_cusstock
    /// </summary>
    public class belrator_cusstock
    {
        /// <summary>
        /// Created once per instance and shared by every data method below. Calls on one instance
        /// therefore reuse the same data-access object.
        /// </summary>
        private readonly DBUtility.PhoneInterface.belrator_cusstock dal = new DBUtility.PhoneInterface.belrator_cusstock();
        public belrator_cusstock()
        { }
        /// <summary>
        /// Returns whatever dal reports for this bill, with no checks or conversion here.
        /// </summary>
        public string gETsTATE(string DbName,string BillNumberID)
        {
            return dal.gETsTATE( DbName, BillNumberID);
        }

        /// <summary>
        /// The interface version is looked up again on every call and is not cached. Callers that
        /// pass different EditionName values to the same instance can reach different
        /// implementations.
        /// </summary>
        public bool ifztExists(string DbName, string EditionName, string billtypeid, string vchcode)
        {
            BasePhoneInterface baseP = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName); 
            return baseP.ifztExists(DbName,billtypeid,vchcode);
        }

        /// <summary>
        /// Same lookup-and-forward pattern as ifztExists. Only the method called on the chosen
        /// interface differs.
        /// </summary>
        public bool ifusedExists(string DbName, string EditionName, string billtypeid, string vchcode)
        {
            BasePhoneInterface baseP = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return baseP.ifusedExists(DbName, billtypeid, vchcode);
        }

        /// <summary>
        /// Same lookup-and-forward pattern as the two checks above, here calling ifoverExists.
        /// </summary>
        public bool ifoverExists(string DbName, string EditionName, string billtypeid, string vchcode)
        {
            BasePhoneInterface baseP = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return baseP.ifoverExists(DbName, billtypeid, vchcode);
        }


        /// <summary>
        /// Checks by BillNumberID through dal, while the three checks above go through the phone
        /// interface.
        /// </summary>
        public bool Exists(string DbName, string BillNumberID)
		{
			return dal.Exists( DbName, BillNumberID); 
		}
		/// <summary>
		/// 增加一条数据
		/// </summary>
		public int Add(string DbName, Model.Belrator_BillIndex model)
		{
			return dal.Add(DbName, model);
		}
        /// <summary>
        /// The model is passed to dal as is. This class fills or checks none of its fields first.
        /// </summary>
        public bool Update(string DbName, Model.belrator_cusstock model)
		{
			return dal.Update( DbName, model);
		}
		/// <summary>
		/// Deletes by numeric key. The overload below deletes by bill number instead.
		/// </summary>
		public bool Delete(string DbName, int Num)
		{
			return dal.Delete( DbName, Num);
		}
        public bool Delete(string DbName, string BillNumberID)
        {
            return dal.Delete(DbName, BillNumberID);
        }
        /// <summary>
        /// Numlist goes to dal as a single string. Any splitting or checking of the list happens
        /// there.
        /// </summary>
        public bool DeleteList(string DbName, string Numlist )
		{
			return dal.DeleteList( DbName, Numlist );
		}

		/// <summary>
		/// Looks up one record by its numeric key.
		/// </summary>
		public Model.belrator_cusstock GetModel(string DbName, int Num)
		{
			return  dal.GetModel( DbName, Num);
		}

        public DataSet GetList(string DbName, string strWhere)
        {
            return dal.GetList(DbName, strWhere);
        }
        /// <summary>
        /// Top, strWhere and filedOrder reach dal unchanged, so their meaning and checks are left
        /// to dal.
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            return dal.GetList(DbName, Top, strWhere, filedOrder);
        }
        public List<Model.belrator_cusstock> GetModelList(string DbName, string strWhere)
        {
            DataSet ds = dal.GetList(DbName, strWhere);
            // Only the first table of the DataSet is read, and any further tables are ignored.
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// Builds one model per row, in row order. A table with no rows gives an empty list, never
        /// null.
        /// </summary>
        public List<Model.belrator_cusstock> DataTableToList(DataTable dt)
        {
            List<Model.belrator_cusstock> modelList = new List<Model.belrator_cusstock>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.belrator_cusstock model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.belrator_cusstock();
                    // A DBNull cell turns into "" through ToString, so both null and empty cells
                    // are skipped. Those model properties then keep whatever value the new object
                    // starts with. A missing column makes the indexer throw instead.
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
                        // LoginDate is the only column converted to another type; every other
                        // column is copied as text. DateTime.Parse uses the current culture and
                        // throws FormatException on text it cannot read, which stops the whole
                        // conversion.
                        model.LoginDate = DateTime.Parse(dt.Rows[n]["LoginDate"].ToString());
                    }
                    if (dt.Rows[n]["BillDate"] != null && dt.Rows[n]["BillDate"].ToString() != "")
                    {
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

                    // The row is added even if every column was empty, so the list always has as
                    // many items as the table has rows.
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
            // Goes through this class's own GetList with an empty filter, which dal then receives
            // as strWhere.
            return GetList(DbName,"");
        }

		/// <summary>
		/// 获取记录总数
		/// </summary>
		public int GetRecordCount(string DbName,string strWhere)
		{
			// The count comes from dal for the same kind of strWhere filter that GetList takes, so
			// the two can be used together for paging.
			return dal.GetRecordCount(DbName,strWhere);
		}
		/// <summary>
		/// 分页获取数据列表
		/// </summary>
		public DataSet GetListByPage(string DbName,string strWhere, string orderby, int startIndex, int endIndex)
		{
			// startIndex, endIndex and orderby pass unchanged to dal, which decides how the range
			// bounds are read.
			return dal.GetListByPage( DbName, strWhere,  orderby,  startIndex,  endIndex);
		}

        /// <summary>
        /// 删除(未保存)单据。
        /// </summary>
        /// <param name="BillTypeID">单据类型</param>
        public void ClearBill(string DbName, string BillTypeID, string OrderCode, string BillNumberID)
        {
            // Returns nothing, so callers cannot tell from here whether any rows were removed.
            dal.ClearBill(DbName, BillTypeID, OrderCode, BillNumberID);
        }

    }
}
