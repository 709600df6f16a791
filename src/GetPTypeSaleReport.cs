/*
 * Turns sales report DataTables from the edition-specific phone interface into pages of
 * string-only row objects: per product in GetList, and per KType row in GetStockList. Each method
 * resolves a BasePhoneInterface by EditionName and fetches the whole result for its filters. It
 * then adds any column it reads that the table may lack, and copies one page of rows into a list,
 * trimming every value. Paging is done in memory on the full table, using the 1-based page number
 * in CountNub and bounds built around a size of twenty.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetPTypeSaleReport
    {
        public GetPTypeSaleReport()
        { }
       
        /// <summary>
        /// One row of the product sales report. Every value is kept as the trimmed text of its
        /// source column, so numeric fields such as Qty, Price and MlRate are not parsed here.
        /// </summary>
        public class PTypeSaleReport
        {
            public PTypeSaleReport()
            { }
            #region Model
            public string PTypeID_ { set; get; }
            public string ParID_ { set; get; }
            public string Sonnum { set; get; }
            /// <summary>
            /// Filled from the PTypeCode column.
            /// </summary>
            public string UserCode { set; get; }
            public string PTypeName { set; get; }
            public string Unit { set; get; }
            public string Qty { set; get; }
            /// <summary>
            /// Filled from the OPrice column.
            /// </summary>
            public string Price { set; get; }
            /// <summary>
            /// Filled from the Amount column, not from a column named Total.
            /// </summary>
            public string Total { set; get; }
            /// <summary>
            /// Can be an empty string: GetList adds this column with no values when the report
            /// table lacks it, and the same holds for PStandard, PType and MlRate.
            /// </summary>
            public string MTotal { set; get; }

            public string PStandard { set; get; }

            public string PType { set; get; }

            public string MlRate { set; get; }
			#endregion
        }
        /// <summary>
        /// One row of the KType sales report returned by GetStockList. As in PTypeSaleReport, all
        /// values are trimmed column text.
        /// </summary>
        public class KTypeSaleReport
        {
            public KTypeSaleReport()
            { }
            #region Model
            public string KTypeID_ { set; get; }
            public string ParID_ { set; get; }
            public string Sonnum { set; get; }
            public string KTypeCode { set; get; }
            public string KTypeName { set; get; }
            /// <summary>
            /// Filled from the OPrice column.
            /// </summary>
            public string Price { set; get; }
            public string Qty { set; get; }
            /// <summary>
            /// Filled from the Total column, unlike PTypeSaleReport.Total, which reads Amount.
            /// </summary>
            public string Total { set; get; }
            public string MTotal { set; get; }

            /// <summary>
            /// Empty when the report table had no MlRate column, because GetStockList then adds
            /// that column with no values.
            /// </summary>
            public string MlRate { set; get; }
            #endregion
        }

        //********************按分类进行查询的List********************//
        /// <summary>
        /// 按分类查询
        /// </summary>
        public List<PTypeSaleReport> GetList(string EditionName,
                                             string sortid,
                                             string STypeID_,
                                             string BeginDate,
                                             string EndDate,
                                             string KTypeID_,
                                             string PTypeID_,
                                             string ETypeID,
                                             string BTypeID_,
                                             int j,
                                             string CountNub,
                                             string UserId,
                                             string Num,
                                             string BNum,
                                             string DTypeID_,
                                             string ENum,
                                             string DbName,
                                             int NotZreo)
        {
            // Resolves the interface for EditionName. Its GetPTypeSaleReport returns every
            // matching row at once, and the paging happens in memory below.
            BasePhoneInterface clsPhoneIntereface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<PTypeSaleReport> materialdatalist = new List<PTypeSaleReport>();
            DataTable dtresult = new DataTable();
            dtresult = clsPhoneIntereface.GetPTypeSaleReport(DbName,
                                                             sortid,
                                                             STypeID_,
                                                             BeginDate,
                                                             EndDate,
                                                             KTypeID_,
                                                             PTypeID_,
                                                             ETypeID,
                                                             BTypeID_,
                                                             j,
                                                             UserId,
                                                             " ",
                                                             " ",
                                                             DTypeID_,
                                                             " ",
                                                             " ",
                                                             NotZreo
                                                            );
            // The row copy below reads PStandard, PType, MTotal and MlRate by name, and indexing a
            // DataRow by a missing column name throws. Adding each missing column keeps the copy
            // working; the added cells are DBNull, whose ToString gives an empty string.
            if (!dtresult.Columns.Contains("PStandard"))
            {
                 dtresult.Columns.Add("PStandard", Type.GetType("System.String"));
            }
            if (!dtresult.Columns.Contains("PType"))
            {
                dtresult.Columns.Add("PType", Type.GetType("System.String"));
            }
            if (!dtresult.Columns.Contains("MTotal"))
            {
                dtresult.Columns.Add("MTotal", Type.GetType("System.String"));
            }
            if (!dtresult.Columns.Contains("MlRate"))
            {
                dtresult.Columns.Add("MlRate", Type.GetType("System.String"));
            }
            int datacount = dtresult.Rows.Count;
            // CountNub is the 1-based page number. int.Parse throws on null or non-numeric text,
            // and values below 1 produce negative row indices, so callers must pass 1 or more.
            int countid = int.Parse(CountNub);
            int firstid;
            int lastid;
            // Worked bounds, with i running from firstid up to but not including lastid. Page 1
            // gives 0 to 18, so rows 0 through 17 (18 rows). Page 2 gives 18 to 38, so rows 18
            // through 37 (20 rows). Page 3 gives 38 to 58. Pages join with no gap or overlap, and
            // only the first page is shorter.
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
            // A page that starts past the last row returns an empty list. When firstid equals
            // datacount, the loop below runs zero times, which also yields an empty list.
            if (firstid > datacount)
            {
                return materialdatalist;
            }
            else
            {
                // Clamping lastid to the row count keeps a final partial page in range. For
                // example, with 45 rows, page 3 copies rows 38 through 44.
                if (lastid > datacount)
                {
                    lastid = datacount;
                }
                for (int i = firstid; i < lastid; i++)
                {
          // Each row becomes one PTypeSaleReport with trimmed text. PTypeCode, OPrice and Amount
          // feed UserCode, Price and Total; the other properties read the column matching their
          // name, minus any trailing underscore.
          materialdatalist.Add(new PTypeSaleReport
             {
                 
               PTypeID_ =  dtresult.Rows[i]["PTypeID"].ToString().Trim(),
               ParID_ =  dtresult.Rows[i]["ParID"].ToString().Trim(),
               Sonnum =  dtresult.Rows[i]["Sonnum"].ToString().Trim(),
               UserCode =  dtresult.Rows[i]["PTypeCode"].ToString().Trim(),
               PTypeName =  dtresult.Rows[i]["PTypeName"].ToString().Trim(),
               Unit =  dtresult.Rows[i]["Unit"].ToString().Trim(),
               Qty =  dtresult.Rows[i]["Qty"].ToString().Trim(),
               Price =  dtresult.Rows[i]["OPrice"].ToString().Trim(),
               Total =  dtresult.Rows[i]["Amount"].ToString().Trim(),
                     MTotal =  dtresult.Rows[i]["MTotal"].ToString().Trim(),
                     PStandard =  dtresult.Rows[i]["PStandard"].ToString().Trim(),
                     PType =  dtresult.Rows[i]["PType"].ToString().Trim(),
                     MlRate =  dtresult.Rows[i]["MlRate"].ToString().Trim()
             });
                }
                return materialdatalist;
            }
        }
        /// <summary>
        /// 按分类查询
        /// </summary>
        public List<KTypeSaleReport> GetStockList(string EditionName,
                                                 string SortID,
                                                 string STypeID_,
                                                 string BeginDate,
                                                 string EndDate,
                                                 string KTypeID_,
                                                 string PTypeID_,
                                                 string ETypeID,
                                                 string BTypeID_,
                                                 int j,
                                                 string CountNub,
                                                 string UserId,
                                                 string Num,
                                                 string BNum,
                                                 string DTypeID_,
                                                 string ENum, 
                                                 string KNum,
                                                 string DbName,
                                                 int NotZreo)
        {
            // Follows the same flow as GetList, but queries GetKTypeSaleReport and builds
            // KTypeSaleReport rows.
            BasePhoneInterface clsPhoneIntereface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<KTypeSaleReport> materialdatalist = new List<KTypeSaleReport>();
            DataTable dtresult = new DataTable();
            dtresult = clsPhoneIntereface.GetKTypeSaleReport(DbName,
                                                             SortID,
                                                             STypeID_,
                                                             BeginDate,
                                                             EndDate,
                                                             KTypeID_,
                                                             PTypeID_,
                                                             ETypeID,
                                                             BTypeID_,
                                                             j,
                                                             UserId,
                                                             " ",
                                                             " ",
                                                             DTypeID_,
                                                             " ",
                                                             " ",
                                                             NotZreo
                                                            );
            // Only MlRate is added when absent. KTypeID, KTypeCode, KTypeName, OPrice, Total and
            // MTotal must already be in the returned table, or the indexer throws during the copy.
            if (!dtresult.Columns.Contains("MlRate"))
            {
                dtresult.Columns.Add("MlRate", Type.GetType("System.String"));
            }
            int datacount = dtresult.Rows.Count;
            // Uses the same page numbering and bounds as GetList: page 1 copies rows 0 to 17, and
            // page n runs from 20(n-1)-2 up to but not including 20n-2.
            int countid = int.Parse(CountNub);
            int firstid;
            int lastid;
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
            // Requesting a page past the end of the data gives an empty list.
            if (firstid > datacount)
            {
                return materialdatalist;
            }
            else
            {
                // Shortens the last page to the rows that exist; with 30 rows, page 2 copies rows
                // 18 through 29.
                if (lastid > datacount)
                {
                    lastid = datacount;
                }
                for (int i = firstid; i < lastid; i++)
                {
                    // Price comes from OPrice and Total from Total. The ID properties read KTypeID
                    // and ParID without the trailing underscore.
                    materialdatalist.Add(new KTypeSaleReport
                    {

                        KTypeID_ = dtresult.Rows[i]["KTypeID"].ToString().Trim(),
                        ParID_ = dtresult.Rows[i]["ParID"].ToString().Trim(),
                        Sonnum = dtresult.Rows[i]["Sonnum"].ToString().Trim(),
                        KTypeCode = dtresult.Rows[i]["KTypeCode"].ToString().Trim(),
                        KTypeName = dtresult.Rows[i]["KTypeName"].ToString().Trim(),
                        Qty = dtresult.Rows[i]["Qty"].ToString().Trim(),
                        Price = dtresult.Rows[i]["OPrice"].ToString().Trim(),
                        Total = dtresult.Rows[i]["Total"].ToString().Trim(),
                        MTotal = dtresult.Rows[i]["MTotal"].ToString().Trim(),
                        MlRate = dtresult.Rows[i]["MlRate"].ToString().Trim()
                    });
                }
                return materialdatalist;
            }
        }
    }
}
