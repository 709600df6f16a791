/*
 * Business-layer wrapper over the phone-interface data-access class for bill index records, held
 * in the single dal field. Most methods take a database name and pass their arguments straight to
 * the matching dal method, returning its result unchanged. Only GetBtypecard and the
 * GetModelList/DataTableToList pair do work of their own, turning DataTable rows into objects. The
 * class keeps no state besides dal, and its methods need no particular call order.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using DBUtility;
using Model;

namespace BLL.Interface    
{
	/// <summary>
	/// 所有单据统一管理；
	/// </summary>
	public class Belrator_BillIndex
	{
		/// <summary>
		/// Each Belrator_BillIndex instance creates its own data-access object, and all database
		/// work below goes through it; the database is chosen per call by DbName, so one instance
		/// can serve several databases.
		/// </summary>
		private readonly DBUtility.PhoneInterface.Belrator_BillIndex dal=new DBUtility.PhoneInterface.Belrator_BillIndex();
        public Belrator_BillIndex() { }
        /// <summary>
        /// 判断验货销售单据是否检查过，false没有
        /// </summary>
        /// <param name="vchcode"></param>
        /// <returns></returns>
        public bool ExistsByVoucherCode(string DbName, string vchcode)
        {
            // The boolean comes straight from dal.Ifyanhuobyvchcode, so what true means is set
            // there; per the summary, false means the voucher has not been checked.
            return dal.Ifyanhuobyvchcode(DbName, vchcode);
        }
        /// <summary>
        /// 插入单据图片
        /// </summary>
        /// <param name="Billnumberid"></param>
        /// <param name="imageBytes"></param>
        /// <returns></returns>
        public int UpdateBill(string DbName, string Billnumberid, byte[] imageBytes)
        {
            // The image bytes are handed over as given, and the int result is whatever
            // dal.UpdateBill reports.
            return dal.UpdateBill(DbName, Billnumberid, imageBytes);
        }
        /// <summary>
        /// 验货销售
        /// </summary>
        /// <returns></returns>
        public bool yanshousql(string DbName, string editionname, string vchcode, string date, string Number, string btypeid, string etypeid, string ktypeid, string ktypeid2, string inputno, string DTypeId, string InputNo1, string InputNo2, string InputNo3, string InputNo4, string InputNo5, string BranchId, string BranchId2, string Qty, string Total)
        {
            // All twenty arguments, quantities and totals included, stay as strings and keep their
            // positional order; reordering them here would silently bind values to the wrong dal
            // parameters.
            return dal.yanshousql(DbName, editionname, vchcode, date, Number, btypeid, etypeid, ktypeid, ktypeid2, inputno, DTypeId, InputNo1, InputNo2, InputNo3, InputNo4, InputNo5, BranchId, BranchId2, Qty, Total);
        }
        #region 客户条码对照表
        /// <summary>
        /// 获取客户的编码规则
        /// </summary>
        /// <param name="btypeid"></param>
        /// <returns></returns>
        public System.Collections.Generic.List<Data> GetBtypecard(string DbName, string btypeid)
        {
            System.Collections.Generic.List<Data> li = new System.Collections.Generic.List<Data>();
            DataTable dt = new DataTable();
            // The data-access table is copied before it is read, so the loop below works on its
            // own DataTable instance.
            dt = dal.GetBtypecard(DbName, btypeid).Copy();
            // An empty table gives an empty list, never null.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // Each column is read by name, so a result table missing any of these seven
                // columns makes the DataRow indexer throw. A DBNull value turns into "" through
                // ToString, and every value is trimmed; for example " 5.00 " in Qty becomes "5.00"
                // and stays text, not a number.
                li.Add(new Data
                {
                    Billnumberid = dt.Rows[i]["Billnumberid"].ToString().Trim(),
                    Ptypeid = dt.Rows[i]["Ptypeid"].ToString().Trim(),
                    Ptypename = dt.Rows[i]["Ptypename"].ToString().Trim(),
                    Qty = dt.Rows[i]["Qty"].ToString().Trim(),
                    UnitId_ = dt.Rows[i]["UnitId_"].ToString().Trim(),
                    UnitName = dt.Rows[i]["UnitName"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim()
                });
            }
            return li;
        }
        /// <summary>
        /// Flat row object filled by GetBtypecard, one instance per result row, with every column
        /// kept as a trimmed string.
        /// </summary>
        public class Data
        {
            public Data() { }
            public string Billnumberid
            {
                get;
                set;
            }
            public string Ptypeid
            {
                get;
                set;
            }
            public string Ptypename
            {
                get;
                set;
            }
            public string Qty
            {
                get;
                set;
            }
            public string UnitId_
            {
                get;
                set;
            }
            public string UnitName
            {
                get;
                set;
            }
            public string Comment
            {
                get;
                set;
            }
        }
        #endregion
        #region 根据BillNumberID获取验货状态

        /// <summary>
        /// 根据BillNumberID获取验货状态
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="BillNumberID"></param>
        /// <returns></returns>
        public string gETsTATE(string DbName, string BillNumberID)
        {
            // The state comes back as the raw string dal.gETsTATE returns; this method neither
            // parses it nor maps it.
            return dal.gETsTATE(DbName, BillNumberID);
        }
        #endregion
        #region 客户条码对照表
        /// <summary>
        /// 根据Btypeid判断是否有该客户条码
        /// </summary>
        /// <param name="Btypeid"></param>
        /// <returns></returns>
        public bool Btypecardexists(string DbName, string Btypeid)
        {
            // Result and meaning come entirely from dal.Btypecardexists for the given Btypeid.
            return dal.Btypecardexists(DbName, Btypeid);
        }
        /// <summary>
        /// 根据Btypeid删除客户条码对照表的数据
        /// </summary>
        /// <param name="Btypeid"></param>
        /// <returns></returns>
        public bool BtypecardDelete(string DbName, string Btypeid)
        {
            // Deletion by Btypeid is left wholly to dal.BtypecardDelete; the bool is passed back
            // unchanged.
            return dal.BtypecardDelete(DbName, Btypeid);
        }
        #endregion

        #region  BasicMethod



        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string DbName, string BillNumberID)
        {
            // Looks a record up by BillNumberID, whereas GetModel and Delete(string, int) key on
            // Num.
            return dal.Exists(DbName, BillNumberID);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model, string EditionName)
        {
            // EditionName is passed along with the model, so callers must supply it even for a
            // single-record add.
            return dal.Add(DbName, model, EditionName);
        }

        public int Insert_BillIndex(string DbName, Model.Belrator_BillIndex model, List<Model.Belrator_BillIndex_List> modelList, string EditionName)
        {
            // The header model and its line-item list go to dal in one call, together with the
            // edition name, instead of through separate Add calls.
            return dal.Insert_BillIndex(DbName, model, modelList, EditionName);
        }


        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName, Model.Belrator_BillIndex model)
        {
            // The whole model is handed to dal.Update; which record is matched is decided there.
            return dal.Update(DbName, model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, int Num)
        {

            // Overload chosen when the caller passes an int Num; the string overload below deletes
            // by BillNumberID instead.
            return dal.Delete(DbName, Num);
        }
        public bool Delete(string DbName, string BillNumberID)
        {

            // A string argument picks this overload, so a Num held as a string would be routed to
            // BillNumberID deletion.
            return dal.Delete(DbName, BillNumberID);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName, string Numlist)
        {
            // Numlist is a single string passed through unparsed; its format is whatever
            // dal.DeleteList expects.
            return dal.DeleteList(DbName, Numlist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Belrator_BillIndex GetModel(string DbName, int Num)
        {

            // Returns dal's model for the given Num as is; this layer does no mapping of its own.
            return dal.GetModel(DbName, Num);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            // strWhere is forwarded as raw text into dal.GetList.
            return dal.GetList(DbName, strWhere);
        }
        /// <summary>
        /// 获得前几行数据
        /// </summary>
        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            // Top, strWhere and filedOrder all go unchanged to the four-argument dal.GetList.
            return dal.GetList(DbName, Top, strWhere, filedOrder);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Belrator_BillIndex> GetModelList(string DbName, string strWhere)
        {
            // Reuses the same dal.GetList call as GetList, then maps only the first table of the
            // returned DataSet.
            DataSet ds = dal.GetList(DbName, strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// Public and independent of dal, so any DataTable with the expected columns can be mapped.
        /// </summary>
        public List<Model.Belrator_BillIndex> DataTableToList(DataTable dt)
        {

            List<Model.Belrator_BillIndex> modelList = new List<Model.Belrator_BillIndex>();
            // With zero rows the loop is skipped and an empty list is returned.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_BillIndex model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Belrator_BillIndex();
                    // The DataRow indexer gives DBNull.Value rather than null for a database null,
                    // and DBNull.ToString() is "", so the empty-string test is what skips null
                    // columns. A skipped column leaves the model property at its default; for
                    // example a row with Num null and BillNumberID "A1" yields a model whose Num
                    // is unset and whose BillNumberID is "A1".
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        model.Num = dt.Rows[n]["Num"].ToString();
                    }
                    if (dt.Rows[n]["BillNumberID"] != null && dt.Rows[n]["BillNumberID"].ToString() != "")
                    {
                        // Unlike GetBtypecard, values here are not trimmed, so padded text keeps
                        // its spaces.
                        model.BillNumberID = dt.Rows[n]["BillNumberID"].ToString();
                    }
                    // The column is read as "LoginID" but written to model.LoginId. Every column
                    // in this chain must exist in dt, or the indexer throws for that row.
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
                        model.LoginDate = dt.Rows[n]["LoginDate"].ToString();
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
                    // A model is added for every row, even one whose columns were all empty, so
                    // the list count always equals the row count.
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
            // Calls this class's own two-argument GetList with an empty strWhere, so it goes
            // through the same path as the filtered overload.
            return GetList(DbName, "");
        }

        /// <summary>
        /// 获取记录总数
        /// </summary>
        public int GetRecordCount(string DbName, string strWhere)
        {
            // The count is computed by dal.GetRecordCount from the same kind of raw strWhere text
            // that GetList uses.
            return dal.GetRecordCount(DbName, strWhere);
        }
        /// <summary>
        /// 分页获取数据列表
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex are passed through without checks; their meaning and the
            // paging are handled by dal.GetListByPage.
            return dal.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
        }
        /// <summary>
        /// 根据typeid获取DTypeId的值
        /// </summary>
        /// <param name="typeid"></param>
        /// <returns></returns>
        public string GetDtypeId(string DbName, string typeid)
        {
            // Returns the DTypeId string that dal.GetDtypeId finds for the given typeid.
            return dal.GetDtypeId(DbName, typeid);
        }
        #endregion  BasicMethod
    }
}
