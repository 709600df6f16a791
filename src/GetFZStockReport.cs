/*
 * Builds paged stock reports from three tables supplied by the interface object returned for the
 * edition name: one by product, and one by product, color and size. The first table holds one
 * summary row per product, or per product, color and size. Each method slices one page from it and
 * attaches the per-warehouse rows from the second table that match each summary row. It also
 * stamps every entry with the same comma-joined warehouse IDs and names taken from the third
 * table. Both methods share the same paging arithmetic and differ only in the match key and the
 * color and size fields they fill.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using DBUtility;
using Newtonsoft.Json;
namespace BLL.Interface
{
    public class GetFZStockReport
    {
        public GetFZStockReport()
        { }

        #region 辅助属性核算明细表
        /// <summary>
        /// One summary entry per row of a page. Identifiers and names are trimmed strings, Qty and
        /// Total are parsed numbers, and Detail holds the per-warehouse breakdown for the same
        /// product.
        /// </summary>
        public class GetFZStockAreaReport
        {
            public GetFZStockAreaReport()
            { }
            public string PTypeID_ { get; set; }
            public string Sonnum { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            /// <summary>
            /// Comma-joined warehouse IDs from the third table, identical on every entry of one
            /// call; KTypeNames holds the names in the same order.
            /// </summary>
            public string KTypeIDs { get; set; }
            public string KTypeNames { get; set; }
            public string Unit { get; set; }

            public double Qty { get; set; }

            public double Total { get; set; }
            public List<Detail> Detail { get; set; }
        }

        #endregion
        #region 辅助属性核算单颜色单尺码明细表
        /// <summary>
        /// Same shape as the product entry plus color and size. Sonnum is always "0" here, and
        /// Detail is matched on product, color and size together.
        /// </summary>
        public class GetFZStockAreaDetailReport
        {
            public GetFZStockAreaDetailReport()
            { }
            public string PTypeID_ { get; set; }
            public string Sonnum { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string KTypeIDs { get; set; }
            public string KTypeNames { get; set; }
            public string Unit { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }

            public string SizeID { get; set; }
            public string SizeName { get; set; }

            public double Qty { get; set; }

            public double Total { get; set; }
            public List<Detail> Detail { get; set; }
        }

        #endregion

        /// <summary>
        /// Per-warehouse line copied from the second table. Unlike the summary, Qty and Total stay
        /// as the raw, untrimmed text of the cell.
        /// </summary>
        public class Detail
        {
            public Detail()
            { }
            public string KTypeID_ { get; set; }
            public string KTypeName { get; set; }
            public string Qty { get; set; }
            public string Total { get; set; }
        }

        #region 辅助属性核算明细表
        /// <summary>
        ///  辅助核算表
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="LoginID">人员ID</param>
        /// <param name="STypeID_">部门权限</param>
        /// <param name="KTypeID_">仓位权限</param>
        /// <param name="PTypeID_">当前条件下的商品ID</param>
        /// <param name="CountNub">数据页码，表明了当前获取的是第几页数据</param>
        /// <returns>辅助核算明细表</returns>
        public List<GetFZStockAreaReport> GetFZStockAreaReportList(string EditionName, string DbName, string LoginID, string STypeID_, string KTypeID_, string PTypeID_, int CountNub, int j)
        {
            // The object chosen for this edition runs the query. dt2 and dt3 arrive through out
            // parameters, and j is passed through unchanged.
            var editionGetter =
                PhoneInterfaceManger.getPhoneInterfaceVersion( EditionName );

            List<GetFZStockAreaReport> listModel = new List<GetFZStockAreaReport>();
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            // Copy detaches the summary rows from the returned table, so the slicing below reads
            // its own instance; dt2 and dt3 are used as returned.
            dt1 = editionGetter.GetFZStockAreaReportList(DbName, LoginID, STypeID_, KTypeID_, PTypeID_, j, out dt2, out dt3).Copy();
            int totalDbRow1 = dt1.Rows.Count;

            int pageIndex = CountNub;

            //第几页开始截
            int startRow = 0;
            int endRow = 0;
            // Page 1 covers rows 0 to 17 (18 rows), and later pages take 20 rows each with no gap.
            // Page 2 gives startRow 18 and endRow 38; page 3 gives 38 and 58.
            if (pageIndex == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (pageIndex - 1) - 1 - 1;
                endRow = 20 * pageIndex - 1 - 1;
            }

            // A start beyond the row count yields an empty list. A start equal to the count also
            // yields none, because the loop below never runs.
            if (startRow > totalDbRow1)
            {
                return listModel;
            }
            // Clamping the end lets the last page be short: with 45 rows, page 3 runs from 38 to
            // 45 and returns 7 entries.
            if (endRow > totalDbRow1)
            {
                endRow = totalDbRow1;
            }

            string areaKTypeIDs = "";
            string areaKTypeNames = "";
            // Each warehouse adds its ID and name followed by a comma, and the final comma is
            // removed once. With no warehouse rows both strings stay empty, and Remove is not
            // reached.
            if (dt3.Rows.Count > 0)
            {
                for (int a = 0; a < dt3.Rows.Count; a++)
                {
                    areaKTypeIDs = areaKTypeIDs + dt3.Rows[a]["KTypeID_"].ToString() + ",";
                    areaKTypeNames = areaKTypeNames + dt3.Rows[a]["KTypename"].ToString() + ",";
                }
                areaKTypeIDs = areaKTypeIDs.Remove(areaKTypeIDs.Length - 1, 1);
                areaKTypeNames = areaKTypeNames.Remove(areaKTypeNames.Length - 1, 1);
            }

            string PTypeID = "";
            // endRow is exclusive, so row endRow itself belongs to the next page; entries keep the
            // order of the dt1 rows.
            for (int i = startRow; i < endRow; i++)
            {
                List<Detail> oneDetail = new List<Detail>();
                PTypeID = dt1.Rows[i]["PTypeID_"].ToString().Trim();
                // Every summary row scans all of dt2, so the work grows with page size times dt2
                // rows. A product with no matching rows gets an empty Detail list rather than
                // null.
                for (int b = 0; b < dt2.Rows.Count; b++)
                {
                    if (PTypeID == dt2.Rows[b]["PTypeID_"].ToString())
                    {
                        oneDetail.Add(new Detail()
                        {
                            KTypeID_ = dt2.Rows[b]["KTypeID_"].ToString(),
                            KTypeName = dt2.Rows[b]["KTypename"].ToString(),
                            Qty = dt2.Rows[b]["Qty"].ToString(),
                            Total = dt2.Rows[b]["Total"].ToString()
                        });
                    }
                }

                // Unit is always empty. An empty or whitespace Qty or Total cell becomes 0, and a
                // null cell counts as empty because its text is empty. Any other text goes through
                // double.Parse and must read as a number in the current culture.
                listModel.Add(new GetFZStockAreaReport()
                {
                    PTypeID_ = dt1.Rows[i]["PTypeID_"].ToString().Trim(),
                    Sonnum = dt1.Rows[i]["FSonTypeID"].ToString().Trim(),
                    PTypeCode = dt1.Rows[i]["UserCode_"].ToString().Trim(),
                    PTypeName = dt1.Rows[i]["FullName_"].ToString().Trim(),
                    KTypeIDs = areaKTypeIDs,
                    KTypeNames = areaKTypeNames,
                    Unit = "",
                    Qty = double.Parse(dt1.Rows[i]["Qty"].ToString().Trim() == "" ? "0" : dt1.Rows[i]["Qty"].ToString().Trim()),

                    Total = double.Parse(dt1.Rows[i]["Total"].ToString().Trim() == "" ? "0" : dt1.Rows[i]["Total"].ToString().Trim()),
                    Detail = oneDetail
                });
            }
            return listModel;
        }

        #endregion

        #region 辅助属性核算明细表
        /// <summary>
        ///  辅助核算表
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="LoginID">人员ID</param>
        /// <param name="STypeID_">部门权限</param>
        /// <param name="KTypeID_">仓位权限</param>
        /// <param name="PTypeID_">当前条件下的商品ID</param>
        /// <param name="CountNub">数据页码，表明了当前获取的是第几页数据</param>
        /// <returns>辅助核算表颜色尺码明细表</returns>
        public List<GetFZStockAreaDetailReport> GetFZStockAreaDetailReportList(string EditionName, string DbName, string LoginID, string STypeID_, string KTypeID_, string PTypeID_, string ColorID, string SizeID, int CountNub, int j)
        {
            var editionGetter =
                PhoneInterfaceManger.getPhoneInterfaceVersion( EditionName );

            List<GetFZStockAreaDetailReport> listModel = new List<GetFZStockAreaDetailReport>();
            DataTable dt1 = new DataTable();
            DataTable dt2 = new DataTable();
            DataTable dt3 = new DataTable();
            // Color and size filters go to the query alongside the others. The summary rows must
            // carry ColorID_, ColorName_, SizeID_ and SizeName_, and the warehouse rows must carry
            // ColorID_ and SizeID_ for the matching below.
            dt1 = editionGetter.GetFZStockAreaDetailReportList(DbName, LoginID, STypeID_, KTypeID_, PTypeID_, ColorID, SizeID, j, out dt2, out dt3).Copy();
            int totalDbRow1 = dt1.Rows.Count;

            int pageIndex = CountNub;

            //第几页开始截
            int startRow = 0;
            int endRow = 0;
            // Same page bounds as the product report: 18 rows on page 1, then 20 per page.
            if (pageIndex == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (pageIndex - 1) - 1 - 1;
                endRow = 20 * pageIndex - 1 - 1;
            }

            if (startRow > totalDbRow1)
            {
                return listModel;
            }
            if (endRow > totalDbRow1)
            {
                endRow = totalDbRow1;
            }

            string areaKTypeIDs = "";
            string areaKTypeNames = "";
            if (dt3.Rows.Count > 0)
            {
                for (int a = 0; a < dt3.Rows.Count; a++)
                {
                    areaKTypeIDs = areaKTypeIDs + dt3.Rows[a]["KTypeID_"].ToString() + ",";
                    areaKTypeNames = areaKTypeNames + dt3.Rows[a]["KTypename"].ToString() + ",";
                }
                areaKTypeIDs = areaKTypeIDs.Remove(areaKTypeIDs.Length - 1, 1);
                areaKTypeNames = areaKTypeNames.Remove(areaKTypeNames.Length - 1, 1);
            }

            string PTypeID = "";
            for (int i = startRow; i < endRow; i++)
            {
                List<Detail> oneDetail = new List<Detail>();
                PTypeID = dt1.Rows[i]["PTypeID_"].ToString().Trim();
                for (int b = 0; b < dt2.Rows.Count; b++)
                {
                    // A warehouse line belongs to this entry only when product, size and color all
                    // match. One product's stock therefore splits across its color and size
                    // entries instead of repeating on each.
                    if (PTypeID == dt2.Rows[b]["PTypeID_"].ToString() && dt1.Rows[i]["SizeID_"].ToString() == dt2.Rows[b]["SizeID_"].ToString() && dt1.Rows[i]["ColorID_"].ToString() == dt2.Rows[b]["ColorID_"].ToString())
                    {
                        oneDetail.Add(new Detail()
                        {
                            KTypeID_ = dt2.Rows[b]["KTypeID_"].ToString(),
                            KTypeName = dt2.Rows[b]["KTypename"].ToString(),
                            Qty = dt2.Rows[b]["Qty"].ToString(),
                            Total = dt2.Rows[b]["Total"].ToString()
                        });
                    }
                }

                // Sonnum is fixed at "0" rather than read from the table; color and size IDs and
                // names are trimmed copies of the summary row.
                listModel.Add(new GetFZStockAreaDetailReport()
                {
                    PTypeID_ = dt1.Rows[i]["PTypeID_"].ToString().Trim(),
                    Sonnum = "0",
                    PTypeCode = dt1.Rows[i]["UserCode_"].ToString().Trim(),
                    PTypeName = dt1.Rows[i]["FullName_"].ToString().Trim(),
                    KTypeIDs = areaKTypeIDs,
                    KTypeNames = areaKTypeNames,
                    Unit = "",
                    ColorID = dt1.Rows[i]["ColorID_"].ToString().Trim(),
                    ColorName = dt1.Rows[i]["ColorName_"].ToString().Trim(),
                    SizeID = dt1.Rows[i]["SizeID_"].ToString().Trim(),
                    SizeName = dt1.Rows[i]["SizeName_"].ToString().Trim(),
                    Qty = double.Parse(dt1.Rows[i]["Qty"].ToString().Trim() == "" ? "0" : dt1.Rows[i]["Qty"].ToString().Trim()),
                    Total = double.Parse(dt1.Rows[i]["Total"].ToString().Trim() == "" ? "0" : dt1.Rows[i]["Total"].ToString().Trim()),
                    Detail = oneDetail
                });
            }
            return listModel;
        }

        #endregion
    }
}
