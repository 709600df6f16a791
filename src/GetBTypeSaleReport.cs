/*
 * Builds one page of a customer sales summary report for a mobile client. The edition name picks a
 * phone-interface implementation, which returns the full result set as a DataTable. GetList fills
 * in any expected columns the table lacks, works out a row window from the page number and copies
 * that window into BTypeSaleReport objects as trimmed strings. No state is kept between calls, so
 * each call queries the data again and pages it in memory.
 */
using DBUtility.PhoneInterface;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace BLL.Interface
{
    public class GetBTypeSaleReport
    {
        public GetBTypeSaleReport()
        { }
        /// <summary>
        /// 销售客户统计表
        /// </summary>
        /// <param name="EditionName">版本号</param>
        /// <param name="sortid">排序类型。1=按金额，不等于1，按数量</param>
        /// <param name="STypeID_">供应商类别Id</param>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="KTypeID_">客户Id</param>
        /// <param name="PTypeID_">商品Id</param>
        /// <param name="ETypeID">职员Id</param>
        /// <param name="BTypeID_">客户类别Id</param>
        /// <param name="CountNub">页码</param>
        /// <returns></returns>
        public List<BTypeSaleReport> GetList(string EditionName, string sortid, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, int j, string CountNub,string UserId,string PNum,string BNum,string DTypeID_,string ENum, string DbName, int NotZreo)
        {
            // The edition name decides which implementation answers the query, and the one call
            // below goes through it.
            BasePhoneInterface BasePhone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<BTypeSaleReport> list = new List<BTypeSaleReport>();
            DataTable DTable = new DataTable();
            // The provider returns every matching row at once, so Count is the total row count and
            // paging is done in memory below.
            DTable = BasePhone.GetBTypeSaleReport(DbName, sortid, STypeID_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, j, UserId, "0", "0", DTypeID_, "0", NotZreo);
            int Count = DTable.Rows.Count;
            // The mapping loop reads these column names by string, and a name missing from the
            // table would throw there. An added column holds DBNull in every row, and
            // DBNull.ToString() gives "", so the matching report field comes out empty instead.
            if (!DTable.Columns.Contains("HK"))
            {
                DTable.Columns.Add("HK", Type.GetType("System.String"));
            }
            if (!DTable.Columns.Contains("Counts"))
            {
                DTable.Columns.Add("Counts", Type.GetType("System.String"));
            }
            if (!DTable.Columns.Contains("ParStockMin"))
            {
                DTable.Columns.Add("ParStockMin", Type.GetType("System.String"));
            }
            if (!DTable.Columns.Contains("ParPrice"))
            {
                DTable.Columns.Add("ParPrice", Type.GetType("System.String"));
            }
            if (!DTable.Columns.Contains("MTotal"))
            {
                DTable.Columns.Add("MTotal", Type.GetType("System.String"));
            }
            if (!DTable.Columns.Contains("MlRate"))
            {
                DTable.Columns.Add("MlRate", Type.GetType("System.String"));
            }

            // CountNub is a 1-based page number; int.Parse throws FormatException if it is not an
            // integer.
            int pageNo = int.Parse(CountNub);
            int startRow, endRow;
            // Page 1 covers rows 0 to 17 (18 rows) and later pages take 20 rows each, with no gap.
            // Page 2 gives start 20*1-2=18 and end 20*2-2=38, so rows 18 to 37. Page 3 gives rows
            // 38 to 57.
            if (pageNo == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (pageNo - 1) - 1 - 1;
                endRow = 20 * pageNo - 1 - 1;
            }

            // A start exactly equal to Count also returns an empty list, because the loop below
            // then never runs.
            if (startRow > Count)
            {
                return list;
            }
            // Trims the last page. With 25 rows, page 2 becomes rows 18 to 24.
            if (endRow > Count)
            {
                endRow = Count;
            }

            // Each cell is turned to text and trimmed, and endRow is exclusive. ParentId is read
            // from the "ParID_" column and HostKey from "HK".
            for (int p = startRow; p < endRow; p++)
            {
                list.Add(new BTypeSaleReport
                {
                    BTypeID_ = DTable.Rows[p]["BTypeID_"].ToString().Trim(),
                    ParentId = DTable.Rows[p]["ParID_"].ToString().Trim(),
                    Sonnum = DTable.Rows[p]["Sonnum"].ToString().Trim(),
                    BTypeCode = DTable.Rows[p]["BTypeCode"].ToString().Trim(),
                    BTypeName = DTable.Rows[p]["BTypeName"].ToString().Trim(),
                    Unit = DTable.Rows[p]["Unit"].ToString().Trim(),
                    Qty = DTable.Rows[p]["Qty"].ToString().Trim(),
                    Price = DTable.Rows[p]["Price"].ToString().Trim(),
                    Total = DTable.Rows[p]["Total"].ToString().Trim(),
                    MTotal = DTable.Rows[p]["MTotal"].ToString().Trim(),
                    HostKey = DTable.Rows[p]["HK"].ToString().Trim(),
                    Counts = DTable.Rows[p]["Counts"].ToString().Trim(),
                    MlRate = DTable.Rows[p]["MlRate"].ToString().Trim(),
                });
            }

            return list;
        }
        /// <summary>
        /// One report row, with every value kept as the display text taken from the DataTable cell.
        /// </summary>
        public class BTypeSaleReport
        {
            public BTypeSaleReport()
            { }
            public string BTypeID_ { get; set; }
            public string ParentId { get; set; }
            public string Sonnum { get; set; }
            public string BTypeCode { get; set; }
            public string BTypeName { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty { get; set; }
            /// <summary>
            /// 单价
            /// </summary>
            public string Price { get; set; }
            /// <summary>
            /// 金额
            /// </summary>
            public string Total { get; set; }
            /// <summary>
            /// 进销毛差
            /// </summary>
            public string MTotal { get; set; }
            /// <summary>
            /// 规格
            /// </summary>
            public string PStandard { get; set; }
            /// <summary>
            /// 物料
            /// </summary>
            public string PType { get; set; }
            public string HostKey { get; set; }
            /// <summary>
            /// 客户数
            /// </summary>
            public string Counts { get; set; }
            /// <summary>
            /// 毛利率
            /// </summary>
            public string MlRate { get; set; }
        }
    }

}
