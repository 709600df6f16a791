/*
 * Business-layer front for bills: pushing bills to the desktop side, posting stock transfers and
 * ordinary bills, validation checks, auditing, and looking up a new bill number from a GUID. Apart
 * from exswl, every method forwards its arguments to one data-layer SubmitBill instance and
 * returns its bool, string or DataTable unchanged. exswl instead goes straight to the database
 * helper for DbName and runs the given SQL.
 */
using System.Data;
using DBUtility;
namespace BLL.Interface
{
    /// <summary>
    /// 单据信息
    /// </summary>
    public class SubmitBill
    {
        /// <summary>
        /// Shared by all methods except exswl, which goes around it.
        /// </summary>
        private readonly DBUtility.PhoneInterface.SubmitBill dal = new DBUtility.PhoneInterface.SubmitBill();
        public SubmitBill()
        { }
        #region  自动生成的BasicMethod
        /// <summary>
        /// 执行查询语句
        /// </summary>
        public DataTable exswl(string DbName, string sql)
        {
            // Gets the helper for this connection name from SQLDBManger and keeps only the first
            // table of the resulting DataSet; any further result sets are dropped.
            return DBUtility.DBManager.SQLDBManger.getDbHelper(DbName).Query(sql).Tables[0];
        }
        /// <summary>
        /// 推送单据到电脑端
        /// </summary>
        public bool YANHUOIsSubmitBill(string DbName, string BillNumberID, string Billtype)
        {
            return dal.YANHUOIsSubmitBill(DbName, BillNumberID, Billtype);
        }

        /// <summary>
        /// 推送单据到电脑端
        /// </summary>
        public bool IsSubmitBill(string DbName, string BillNumberID, string Billtype, string editionname, string imageimage)
        {
            // Unlike YANHUOIsSubmitBill, this also hands on the edition name and an image string.
            return dal.IsSubmitBill(DbName, BillNumberID, Billtype, editionname, imageimage);
        }
        /// <summary>
        /// 转库过账
        /// </summary>
        /// <param name="DbName">数据连接</param>
        public bool FZPosting(string DbName, string stypeid, string oldvchcode, string yanshouid, string etypeid, string editionname, string billnumberid)
        {
            return dal.FZPosting(DbName, stypeid, oldvchcode, yanshouid, etypeid, editionname, billnumberid);
        }

        /// <summary>
        /// 转库收货过账
        /// </summary>
        /// <param name="DbName">数据连接</param>
        public DataTable HHPosting(string DbName, string vchcode, string editionname)
        {
            // Returns the data layer's DataTable as is rather than a bool.
            return dal.HHPosting(DbName, vchcode, editionname);
        }

        /// <summary>
        /// 过账
        /// </summary>
        public DataTable Posting(string DbName, string vchcode)
        {
            // Takes only the voucher code, while the transfer postings around it also need ids and
            // the edition name.
            return dal.Posting(DbName, vchcode);
        }

        /// <summary>
        /// 转库NET过账
        /// </summary>
        public DataTable FZNETPosting(string DbName, string BILLNUMBERID)
        {
            return dal.FZNETPosting(DbName, BILLNUMBERID);
        }



        /// <summary>
        /// 过账
        /// </summary>
        public bool GetCargoCheckDaata(string DbName, string stockid, string klocationid)
        {
            return dal.GetCargoCheckDaata(DbName, stockid, klocationid);
        }

        /// <summary>
        /// 验证校验
        /// </summary>
        public bool GetDaata(string DbName, string DbNameid)
        {
            return dal.GetDaata(DbName, DbNameid);
        }
        /// <summary>
        /// 转库验证校验
        /// </summary>
        public bool fzGetDaata(string DbName, string DbNameid)
        {
            return dal.fzGetDaata(DbName, DbNameid);
        }
        /// <summary>
        /// 单据审核:审核成功返回true，审核失败返回false
        /// </summary>
        /// <param name="DbName">数据源连接</param>
        /// <param name="OperatorETypeID">人员编码</param>
        /// <param name="BillIndexType">单据类型</param>
        public bool IsAuditingBill(string DbName, string OperatorETypeID, string BillIndexType, string showReasonMx)
        {
            return dal.IsAuditingBill(DbName, OperatorETypeID, BillIndexType, showReasonMx);
        }
        /// <summary>
        ///  根据GUID获得新单号
        /// </summary>
        /// <param name="billnumberid">单号guid</param>
        /// <returns>新单号</returns>
        public string GerVchcodeById(string DbName, string billnumberid)
        {
            return dal.GerVchcodeById(DbName, billnumberid);
        }
        #endregion
    }
}
