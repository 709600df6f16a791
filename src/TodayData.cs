/*
 * Builds the daily summary lists for the phone interface from DataTables returned by a versioned
 * DBUtility interface chosen by edition name. TodayyData maps each row of one summary table to a
 * flat TodayDatas of trimmed strings. GetListFZ also receives two side tables through out
 * parameters. It attaches to each main row the AType entries whose ktypeid and BillDate match,
 * sums their totals, and copies the same comma-joined AType ID and name lists onto every item.
 * Both methods copy the returned table and add any absent optional columns before reading rows, so
 * those reads yield empty strings instead of throwing.
 */
using System;
using System.Data;

namespace BLL.Interface
{
    public class TodayData
    {
        public TodayData()
        { }

        /// <summary>
        /// Flat result row for TodayyData: every figure is kept as the trimmed text of its source
        /// column, so formatting and parsing are left to the caller.
        /// </summary>
        public class TodayDatas
        {
            public TodayDatas() { }

            public string SaleQty { set; get; }

            public string SaleTotal { set; get; }

            public string BuyQty { set; get; }

            public string BuyTotal { set; get; }

            public string SaleBackQty { set; get; }

            public string SaleBackTotal { set; get; }

            public string Paymoney { set; get; }

            public string CollectTotal { set; get; }

            public string BuyBackQty { set; get; }

            public string BuyBackTotal { set; get; }

            public string FeiyongTotal { set; get; }
        }


        /// <summary>
        /// Returns one TodayDatas per row of the table from TodayDataa, in row order, and an empty
        /// table gives an empty list. The columns xiaoshoutotal, shiji, rukushu, ruku, tuihuoTotal
        /// and kuibu are read without a guard and must be present, because indexing a DataRow by a
        /// missing column name throws.
        /// </summary>
        public System.Collections.Generic.List<TodayData.TodayDatas> TodayyData(string DbName, string editionname, string stypeid, string StartTime, string EndTime)
        {
            System.Collections.Generic.List<TodayData.TodayDatas> List = new System.Collections.Generic.List<TodayData.TodayDatas>();
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            DataTable dt = new DataTable();
            // Copy gives a separate table, so the columns added below change only this copy and
            // not the table the interface returned.
            dt = phoneInterface.TodayDataa(DbName, stypeid, StartTime, EndTime).Copy();
            // A column added to a table that already has rows holds DBNull in each of them, and
            // DBNull.ToString() is the empty string, so the mapped property ends up empty rather
            // than the lookup failing.
            if (!dt.Columns.Contains("ziyou"))
            {
                dt.Columns.Add("ziyou", typeof(System.String));
            }
            if (!dt.Columns.Contains("tuihuo"))
            {
                dt.Columns.Add("tuihuo", typeof(System.String));
            }
            if (!dt.Columns.Contains("BuyBackTotal"))
            {
                dt.Columns.Add("BuyBackTotal", typeof(System.String));
            }
            if (!dt.Columns.Contains("Paymoney"))
            {
                dt.Columns.Add("Paymoney", typeof(System.String));
            }
            if (!dt.Columns.Contains("FeiyongTotal"))
            {
                dt.Columns.Add("FeiyongTotal", typeof(System.String));
            }
            if (!dt.Columns.Contains("CollectTotal"))
            {
                dt.Columns.Add("CollectTotal", typeof(System.String));
            }
            int nub = dt.Rows.Count;
            for (int i = 0; i < nub; i++)
            {
                List.Add(new TodayDatas()
                {
                    SaleTotal = dt.Rows[i]["xiaoshoutotal"].ToString().Trim(),
                    SaleQty = dt.Rows[i]["shiji"].ToString().Trim(),
                    BuyQty = dt.Rows[i]["rukushu"].ToString().Trim(),
                    BuyTotal = dt.Rows[i]["ruku"].ToString().Trim(),
                    SaleBackQty = dt.Rows[i]["tuihuo"].ToString().Trim(),
                    SaleBackTotal = dt.Rows[i]["tuihuoTotal"].ToString().Trim(),
                    BuyBackQty = dt.Rows[i]["kuibu"].ToString().Trim(),
                    BuyBackTotal = dt.Rows[i]["BuyBackTotal"].ToString().Trim(),
                    Paymoney = dt.Rows[i]["Paymoney"].ToString().Trim(),
                    FeiyongTotal = dt.Rows[i]["FeiyongTotal"].ToString().Trim(),
                    CollectTotal = dt.Rows[i]["CollectTotal"].ToString().Trim()
                });
            }
            return List;
        }

        /// <summary>
        /// One row of the branch list: the figures stay as text, while SumTotal and ATypeList hold
        /// the parsed AType breakdown built in GetListFZ.
        /// </summary>
        public class TodayDatafz
        {
            public TodayDatafz() { }

            public string BillDate { set; get; }

            public string KtypeID { set; get; }

            public string KtypeName { set; get; }

            public string TrueTotal { set; get; }

            public string SaleQty { set; get; }

            public string SaleTotal { set; get; }

            public string BuyQty { set; get; }

            public string BuyTotal { set; get; }

            public string SaleBackQty { set; get; }

            public string SaleBackTotal { set; get; }

            public string BuyBackQty { set; get; }

            public string BuyBackTotal { set; get; }

            public string ATypeIds { set; get; }

            public string ATypeNames { set; get; }

            public double SumTotal { get; set; }


            public System.Collections.Generic.List<TodayData.ATypeList> ATypeList { get; set; }
        }

        /// <summary>
        /// One AType entry of a TodayDatafz row, with Total already parsed to a double and blank
        /// text counted as 0.
        /// </summary>
        public class ATypeList
        {
            public ATypeList() { }

            public string ATypeID_ { set; get; }
            public string ATypeName { set; get; }

            public double Total { set; get; }
        }

        #region MyRegion

        /// <summary>
        /// 分支机构
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="editionname">版本类型</param>
        /// <param name="StartTime">开始时间</param>
        /// <param name="EndTime">结束时间</param>
        /// <param name="Type">0:昨天，按照销售实开金额，其他按实开金额</param>
        public System.Collections.Generic.List<TodayData.TodayDatafz> GetListFZ(string DbName, string editionname, string stypeid, string StartTime, string EndTime, string Type, string LoginID)
        {
            // The interface fills atypQtyDt and atypDt through out parameters, and dt drives the
            // output with one TodayDatafz per row in row order. SaleBackQty, SaleBackTotal,
            // BuyBackQty and BuyBackTotal are not guarded below and must come back in dt.
            System.Collections.Generic.List<TodayData.TodayDatafz> List = new System.Collections.Generic.List<TodayData.TodayDatafz>();
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            DataTable dt = new DataTable();
            DataTable atypDt = new DataTable();
            DataTable atypQtyDt = new DataTable();
            dt = phoneInterface.GetListFZ(DbName, editionname, stypeid, StartTime, EndTime, Type, LoginID, out atypQtyDt, out atypDt).Copy();
            // DataTable column lookups ignore case, so an existing ktypeid column counts as
            // present here, and an added KtypeID column also serves the later reads of ktypeid.
            if (!dt.Columns.Contains("KtypeName"))
            {
                dt.Columns.Add("KtypeName", typeof(System.String));
            }
            if (!dt.Columns.Contains("RealTotal"))
            {
                dt.Columns.Add("RealTotal", typeof(System.String));
            }
            if (!dt.Columns.Contains("KtypeID"))
            {
                dt.Columns.Add("KtypeID", typeof(System.String));
            }
            if (!dt.Columns.Contains("BillDate"))
            {
                dt.Columns.Add("BillDate", typeof(System.String));
            }
            if (!dt.Columns.Contains("SaleQty"))
            {
                dt.Columns.Add("SaleQty", typeof(System.String));
            }
            if (!dt.Columns.Contains("SaleTotal"))
            {
                dt.Columns.Add("SaleTotal", typeof(System.String));
            }
            if (!dt.Columns.Contains("BuyQty"))
            {
                dt.Columns.Add("BuyQty", typeof(System.String));
            }
            if (!dt.Columns.Contains("BuyTotal"))
            {
                dt.Columns.Add("BuyTotal", typeof(System.String));
            }
            string ATypeIDs = "";
            string ATypeNames = "";
            // Joins every row of atypQtyDt into comma lists and then strips the final comma, so
            // IDs A1 and A2 give "A1,A2". With no rows both strings stay empty.
            if (atypQtyDt.Rows.Count > 0)
            {
                for (int i = 0; i < atypQtyDt.Rows.Count; i++)
                {
                    ATypeIDs = ATypeIDs + atypQtyDt.Rows[i]["ATypeID_"].ToString() + ",";
                    ATypeNames = ATypeNames + atypQtyDt.Rows[i]["ATypeName"].ToString() + ",";
                }
                ATypeIDs = ATypeIDs.Remove(ATypeIDs.Length - 1, 1);
                ATypeNames = ATypeNames.Remove(ATypeNames.Length - 1, 1);

            }
            int nub = dt.Rows.Count;
            string BillDate = "";
            string volueName = "";
            for (int i = 0; i < nub; i++)
            {
                System.Collections.Generic.List<TodayData.ATypeList> ATypeList = new System.Collections.Generic.List<TodayData.ATypeList>();
                // This row's trimmed ktypeid and BillDate form the key for matching atypDt rows.
                volueName = dt.Rows[i]["ktypeid"].ToString().Trim();
                BillDate = dt.Rows[i]["BillDate"].ToString().Trim();
                double sumtotal = 0;                
                // Scans all of atypDt for every main row, so the cost grows with the product of
                // the two row counts. The atypDt side is compared untrimmed with ordinal,
                // case-sensitive Equals, so its text must match the trimmed main-row text exactly.
                for (int j = 0; j < atypDt.Rows.Count; j++)
                {                    
                    if (volueName.Equals(atypDt.Rows[j]["ktypeid"].ToString()) && BillDate.Equals(atypDt.Rows[j]["BillDate"].ToString()))
                    {
                        // A blank or whitespace-only Total counts as 0. Any other text goes to
                        // double.Parse under the current culture, which throws FormatException if
                        // it is not a number. Totals "12.5", "" and "7" give three entries and a
                        // SumTotal of 19.5.
                        ATypeList.Add(new ATypeList() { ATypeID_ = atypDt.Rows[j]["ATypeID_"].ToString(), ATypeName = atypDt.Rows[j]["ATypeName"].ToString(), Total = double.Parse(string.IsNullOrEmpty(atypDt.Rows[j]["Total"].ToString().Trim()) ? "0" : atypDt.Rows[j]["Total"].ToString().Trim()) });
                        sumtotal += double.Parse(string.IsNullOrEmpty(atypDt.Rows[j]["Total"].ToString().Trim()) ? "0" : atypDt.Rows[j]["Total"].ToString().Trim());
                    }                    
                }
                // TrueTotal is read from the RealTotal column.
                List.Add(new TodayDatafz()
                {
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    KtypeID = dt.Rows[i]["ktypeid"].ToString().Trim(),
                    KtypeName = dt.Rows[i]["KtypeName"].ToString().Trim(),
                    TrueTotal = dt.Rows[i]["RealTotal"].ToString().Trim(),
                    SaleQty = dt.Rows[i]["SaleQty"].ToString().Trim(),
                    SaleTotal = dt.Rows[i]["SaleTotal"].ToString().Trim(),
                    BuyQty = dt.Rows[i]["BuyQty"].ToString().Trim(),
                    BuyTotal = dt.Rows[i]["BuyTotal"].ToString().Trim(),
                    SaleBackQty = dt.Rows[i]["SaleBackQty"].ToString().Trim(),
                    SaleBackTotal = dt.Rows[i]["SaleBackTotal"].ToString().Trim(),
                    BuyBackQty = dt.Rows[i]["BuyBackQty"].ToString().Trim(),
                    BuyBackTotal = dt.Rows[i]["BuyBackTotal"].ToString().Trim(),
                    ATypeIds = ATypeIDs,
                    ATypeNames = ATypeNames,
                    SumTotal = sumtotal,
                    ATypeList = ATypeList,
                });
            }
            return List;
        }

        #endregion
    }
}
