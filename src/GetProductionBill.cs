/*
 * Reads production bills through the edition-specific phone interface and maps them to string-only
 * objects. GetWeiBTypeVisitListBll returns one page of bill lines for a set of filters, and
 * GetProductionBillDetailBll returns every detail row of one bill. Both resolve a
 * BasePhoneInterface by EditionName, receive a DataTable, and copy named columns into the nested
 * GetProductionBillData or GetProductionBillDataDetail classes. Unlike the sales and product
 * lists, the values here are copied with ToString only and are not trimmed, and every mapped
 * column must exist in the returned table.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetProductionBill
    {
        public GetProductionBill()
        {

        }
        /// <summary>
        /// Fetches all bill rows matching the date range and the BillCode, WTypeID_, PTypeID_,
        /// ScanBar and Comment filters. It then returns only the page selected by CountNub.
        /// </summary>
        public List<GetProductionBillData> GetWeiBTypeVisitListBll( string DbName,
                                                                    string EditionName,
                                                                    string CountNub,
                                                                    string LoginID,
                                                                    string BeginDate,
                                                                    string EndDate,
                                                                    string BillCode,
                                                                    string WTypeID_,
                                                                    string PTypeID_,
                                                                    string ScanBar,
                                                                    string Comment)
        {
            List<GetProductionBillData> materialdatalist = new List<GetProductionBillData>();
            // The interface is resolved and queried in one expression. No column is added
            // afterwards, so every column read in the copy must be present, or the indexer throws.
            DataTable dtresult = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName)
                                                     .GetProductionBillList(DbName,
                                                                            LoginID,
                                                                            BeginDate,
                                                                            EndDate,
                                                                            BillCode,
                                                                            WTypeID_,
                                                                            PTypeID_,
                                                                            ScanBar,
                                                                            Comment
                                                                            );

            int datacount = dtresult.Rows.Count;
            // CountNub is the 1-based page number and must parse as an integer of 1 or more.
            int countid = int.Parse(CountNub);
            int firstid;
            int lastid;
            // Uses the same bounds as the other list methods: page 1 covers indices 0 to 17, and
            // page n covers 20(n-1)-2 up to but not including 20n-2. For example, page 2 is rows
            // 18 to 37.
            if (countid == 1)//第一页
            {
                firstid = 0;
                lastid = 20 - 1 - 1;

            }
            else
            {
                firstid = 20 * (countid - 1) - 1 - 1;
                lastid = 20 * countid - 1 - 1;
            }
            // A start past the row count returns an empty list. A start equal to the row count
            // also ends empty, because the loop has nothing to copy.
            if (firstid > datacount)
            {
                return materialdatalist;
            }
            else
            {
                // Clamping lets a short last page work; with 30 rows, page 2 copies rows 18
                // through 29.
                if (lastid > datacount)
                {
                    lastid = datacount;
                }
                for (int i = firstid; i < lastid; i++)
                {
                    // Each cell is copied with ToString and no trimming, so padded text keeps its
                    // spaces, and a DBNull cell becomes an empty string.
                    materialdatalist.Add(new GetProductionBillData
                    {
                        BillID = dtresult.Rows[i]["BillID"].ToString(),
                        BillDate = dtresult.Rows[i]["BillDate"].ToString(),
                        BillCode = dtresult.Rows[i]["BillCode"].ToString(),
                        WTypeID = dtresult.Rows[i]["WTypeID"].ToString(),
                        WShopCode = dtresult.Rows[i]["WShopCode"].ToString(),
                        WShopName = dtresult.Rows[i]["WShopName"].ToString(),
                        PTypeID = dtresult.Rows[i]["PTypeID"].ToString(),
                        PTypeCode = dtresult.Rows[i]["PTypeCode"].ToString(),
                        PTypeName = dtresult.Rows[i]["PTypeName"].ToString(),
                        UnitNum = dtresult.Rows[i]["UnitNum"].ToString(),
                        UnitName = dtresult.Rows[i]["UnitName"].ToString(),
                        UnitRate = dtresult.Rows[i]["UnitRate"].ToString(),
                        Standard = dtresult.Rows[i]["Standard"].ToString(),
                        Type = dtresult.Rows[i]["Type"].ToString(),
                        Area = dtresult.Rows[i]["Area"].ToString(),
                        Qty = dtresult.Rows[i]["Qty"].ToString(),
                        ToQty = dtresult.Rows[i]["ToQty"].ToString(),
                        BTypeID = dtresult.Rows[i]["BTypeID"].ToString(),
                        BTypeName = dtresult.Rows[i]["BTypeName"].ToString(),
                        InputNo = dtresult.Rows[i]["InputNo"].ToString(),
                        InputName = dtresult.Rows[i]["InputName"].ToString(),
                        DateBegin = dtresult.Rows[i]["DateBegin"].ToString(),
                        DateEnd = dtresult.Rows[i]["DateEnd"].ToString(),
                        PTypeComment = dtresult.Rows[i]["PTypeComment"].ToString(),
                        Comment = dtresult.Rows[i]["Comment"].ToString(),

                    });
                }
                return materialdatalist;
            }
        }
        /// <summary>
        /// Returns every detail row of the bill identified by BillID, without paging, so the list
        /// has exactly as many entries as the returned table has rows.
        /// </summary>
        public List<GetProductionBillDataDetail> GetProductionBillDetailBll(string DbName,
                                                                            string EditionName,
                                                                            string LoginID,
                                                                            string BillID)
        {
            List<GetProductionBillDataDetail> materialdatalist = new List<GetProductionBillDataDetail>();
            DataTable dtresult = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName)
                                                     .GetProductionBillDetail(DbName,
                                                                             LoginID,
                                                                             BillID
                                                                             );
            for (int i = 0; i < dtresult.Rows.Count; i++)
            {
                // Columns are copied one to one, including UnitID_ with its underscore, and are
                // again left untrimmed.
                materialdatalist.Add(new GetProductionBillDataDetail
                {
                    BillID = dtresult.Rows[i]["BillID"].ToString(),
                    UsedType = dtresult.Rows[i]["UsedType"].ToString(),
                    DlyOrder = dtresult.Rows[i]["DlyOrder"].ToString(),
                    PTypeID = dtresult.Rows[i]["PTypeID"].ToString(),
                    PTypeCode = dtresult.Rows[i]["PTypeCode"].ToString(),
                    PTypeName = dtresult.Rows[i]["PTypeName"].ToString(),
                    Standard = dtresult.Rows[i]["Standard"].ToString(),
                    Type = dtresult.Rows[i]["Type"].ToString(),
                    Area = dtresult.Rows[i]["Area"].ToString(),
                    UnitID_ = dtresult.Rows[i]["UnitID_"].ToString(),
                    UnitNum = dtresult.Rows[i]["UnitNum"].ToString(),
                    UnitName = dtresult.Rows[i]["UnitName"].ToString(),
                    UnitRate = dtresult.Rows[i]["UnitRate"].ToString(),
                    Qty = dtresult.Rows[i]["Qty"].ToString(),
                    ToQty = dtresult.Rows[i]["ToQty"].ToString(),
                    Comment = dtresult.Rows[i]["Comment"].ToString(), 
                });
            }
            return materialdatalist;
        }
    //********************实例化所需字段的类********************//
        /// <summary>
        /// 产品入库
        /// </summary>
        public class GetProductionBillData
        {
            public GetProductionBillData()
            { }
            #region Model
            /// <summary>
            /// One bill line from the list query. All values, including dates and quantities, are
            /// the untrimmed text of the matching column.
            /// </summary>
            public string BillID { get; set; }
           public string BillDate { get; set; }
        public string BillCode { get; set; }
        public string WTypeID { get; set; }
        public string WShopCode { get; set; }
        public string WShopName { get; set; }
        public string PTypeID { get; set; }
        public string PTypeCode { get; set; }
        public string PTypeName { get; set; }
        public string UnitNum { get; set; }
        public string UnitName { get; set; }
        public string UnitRate { get; set; }
        public string Standard { get; set; }
        public string Type { get; set; }
        public string Area { get; set; }
        public string Qty { get; set; }
        public string ToQty { get; set; }
        public string BTypeID { get; set; }
        public string BTypeName { get; set; }
        public string InputNo { get; set; }
        public string InputName { get; set; }
        public string DateBegin { get; set; }
        public string DateEnd { get; set; }
        public string PTypeComment { get; set; }
        public string Comment { get; set; }
        #endregion

        }
        /// <summary>
        /// 产品入库
        /// </summary>
        public class GetProductionBillDataDetail
        {
            public GetProductionBillDataDetail()
            { }
            #region Model
            /// <summary>
            /// One detail row of a bill, filled by GetProductionBillDetailBll from columns with the
            /// same names.
            /// </summary>
            public string BillID { get; set; }
            public string UsedType { get; set; }
            public string DlyOrder { get; set; }
            public string PTypeID { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Standard { get; set; }
            public string Type { get; set; }
            public string Area { get; set; }
            public string UnitID_ { get; set; }
            public string UnitNum { get; set; }
            public string UnitName { get; set; }
            public string UnitRate { get; set; }
            public string Qty { get; set; }
            public string ToQty { get; set; }
            public string Comment { get; set; }
            #endregion

        }
    }
}
