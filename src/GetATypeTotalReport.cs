/*
 * Builds the paged summary and detail lists of an accounting-item report for a phone client. Each
 * public method picks a data interface by EditionName and asks it for a DataTable. It then slices
 * one page out of that table, using the one-based page number in CountNub. Each row's columns are
 * copied as trimmed strings into the nested result classes. The detail list also takes the opening
 * balance, returned through a ref table, and folds it into a running balance carried across every
 * row up to the end of the page. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using DBUtility;
using DBUtility.PhoneInterface;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// 报表管理 多核算项统计
    /// </summary>
    public class GetATypeTotalReport
    {
        /// <summary>
        /// One summary row; every value is the trimmed text of the same-named column, so empty
        /// database values arrive as empty strings rather than null.
        /// </summary>
        public class ATypeTotalReport
        {
            public string ATypeID_ { set; get; }
            public string ParID_ { set; get; }
            public string Sonnum { set; get; }
            public string ATypeName { set; get; }
            public string Total { set; get; }

        }
        /// <summary>
        /// One detail row; Increase, Reduce and Balance hold double values as text, Total is always
        /// "0.00", and BillDate is reformatted to yyyy-MM-dd.
        /// </summary>
        public class ATypeDetailTotalReport
        {
            public string BillNumberID { set; get; }
            public string BillTypeID { set; get; }
            public string BillType { set; get; }
            public string BillTypeName { set; get; }
            public string BillDate { set; get; }
            public string AtypeID { set; get; }
            public string AfullName { set; get; }
            public string EtypeID { set; get; }
            public string ETypeName { set; get; }
            public string Total { set; get; }
            public string Increase { set; get; }
            public string Reduce { set; get; }
            public string BillCode { set; get; }
            public string Comment { set; get; }
            public string BTypeid { set; get; }
            public string BTypeName { set; get; }
            public string Balance { set; get; }
        }

        /// <summary>
        /// 返回多核算项统计数据
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="SortID">核算项目类别ID</param>
        /// <param name="STypeID_">核算项类别ID</param>
        /// <param name="ATypeID_">核算项ID</param>
        /// <param name="ANum">下级核算项</param>
        /// <returns></returns>
        public List<ATypeTotalReport> GetList(string EditionName, string SortID, string STypeID_, string ATypeID_, string CountNub, string ANum, string UserID, string DbName)
        {
            // Both methods fetch through this edition-specific interface, so the column names read
            // below must match what its query returns.
            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<ATypeTotalReport> list = new List<ATypeTotalReport>();

            DataTable dt = new DataTable();
            dt = phone.GetATypeTotalReport(DbName, SortID, STypeID_, ATypeID_, ANum, UserID);

            int rowCount = dt.Rows.Count;
            // Page 1 takes rows 0 to 17; page n above 1 takes rows from 20(n-1)-2 up to but not
            // including 20n-2, e.g. page 2 reads rows 18 to 37 and page 3 rows 38 to 57. A
            // non-numeric CountNub makes int.Parse throw.
            int RowedBegin = int.Parse(CountNub);
            int RowBegin;
            int RowEnd;
            if (RowedBegin == 1)
            {
                RowBegin = 0;
                RowEnd = 18;
            }
            else
            {
                RowBegin = 20 * (RowedBegin - 1) - 1 - 1;
                RowEnd = 20 * RowedBegin - 1 - 1;
            }

            // A start past the last row gives an empty page; when RowBegin equals rowCount the
            // loop below also adds nothing.
            if (RowBegin > rowCount)
            {
                return list;
            }

            // Clamping RowEnd keeps the last, shorter page from indexing beyond the table, e.g. 25
            // rows on page 2 gives rows 18 to 24.
            if (RowEnd > rowCount)
            {
                RowEnd = rowCount;
            }

            for (int i = RowBegin; i < RowEnd; i++)
            {
                ATypeTotalReport det = new ATypeTotalReport();
                det.ATypeID_ = dt.Rows[i]["ATypeID_"].ToString().Trim();
                det.ParID_ = dt.Rows[i]["ParID_"].ToString().Trim();
                det.Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim();
                det.ATypeName = dt.Rows[i]["ATypeName"].ToString().Trim();
                det.Total = dt.Rows[i]["Total"].ToString().Trim();
                list.Add(det);
            }
            return list;
        }

        /// <summary>
        /// 返回多核算项统计数据明细
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="BeginDate"></param>
        /// <param name="EndDate"></param>
        /// <param name="STypeID_">核算项类别ID</param>
        /// <param name="ATypeID_">核算项ID</param>
        /// <param name="CountNub">页码</param>
        /// <returns></returns>
        public List<ATypeDetailTotalReport> GetDetailList(string EditionName, string BeginDate, string CountNub, string EndDate, string STypeID_, string ATypeID_, string ANum, string UserID, string DbName)
        {

            BasePhoneInterface phone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<ATypeDetailTotalReport> list = new List<ATypeDetailTotalReport>();

            DataTable dt = new DataTable();
            DataTable Dt_Start = new DataTable();
            // GetATypeTotalDetailList fills Dt_Start through ref with the opening balance, and its
            // result passes through Billtype.GetBillTypeName before use; the BillTypeName column
            // is read from the table this returns.
            dt = Billtype.GetBillTypeName(EditionName,phone.GetATypeTotalDetailList(DbName,BeginDate, EndDate, STypeID_, ATypeID_, UserID,ref Dt_Start));

            // Adding the columns when missing keeps the lookups in the loop from throwing; a newly
            // added column holds DBNull, whose text is empty and so parses as 0.00.
            if (!dt.Columns.Contains("Increase"))
            {
                dt.Columns.Add("Increase", System.Type.GetType("System.Decimal"));
            }
            if (!dt.Columns.Contains("Reduce"))
            {
                dt.Columns.Add("Reduce", System.Type.GetType("System.Decimal"));
            }
            //第一行是要加上期初余额的
            //保存返回的数据

            int rowCount = dt.Rows.Count;

            int RowedBegin = int.Parse(CountNub);

            int RowBegin;

            int RowEnd;

            //每页显示18行数据（从0开始计数所以要减1）
            if (RowedBegin == 1)
            {
                RowBegin = 0;
                RowEnd = 18;
            }
            else
            {
                RowBegin = 20 * (RowedBegin - 1) - 1 - 1;
                RowEnd = 20 * RowedBegin - 1 - 1;
            }
            if (RowBegin > rowCount)
            {
                return list;
            }

            if (RowEnd > rowCount)
            {
                RowEnd = rowCount;
            }

            //期初余额
            double kyue = 0;

            // Only the first row's Total is used as the opening balance; an empty value counts as
            // zero, and with no rows the balance starts at 0.
            if (Dt_Start.Rows.Count > 0)
            {
                kyue = double.Parse(Dt_Start.Rows[0]["Total"].ToString().Trim().Equals("") ? "0.00" : Dt_Start.Rows[0]["Total"].ToString().Trim());
            }

            double Increase = 0;//借方金额
            double Reduce = 0;//贷方金额

            // Worked example: opening balance 100, row 0 with Increase 50, then row 1 with Reduce
            // 30, gives Balance values 150 and 120.
            for (int i = 0; i < RowEnd; i++)
            {
                Increase = double.Parse(dt.Rows[i]["Increase"].ToString().Trim().Equals("") ? "0.00" : dt.Rows[i]["Increase"].ToString().Trim());
                Reduce = double.Parse(dt.Rows[i]["Reduce"].ToString().Trim().Equals("") ? "0.00" : dt.Rows[i]["Reduce"].ToString().Trim());

                // This keeps a running balance, starting from the opening balance, over every row
                // up to this one, earlier pages too; rows before the page are not listed.
                kyue = kyue + Increase - Reduce;
                if (i < RowBegin)
                {
                    continue;
                }

                ATypeDetailTotalReport det = new ATypeDetailTotalReport();
                det.BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim();
                det.BillTypeID = dt.Rows[i]["BillTypeID"].ToString().Trim();
                det.BillTypeName = dt.Rows[i]["BillTypeName"].ToString().Trim();
                det.BillType = dt.Rows[i]["BillType"].ToString().Trim();
                // DateTime.Parse throws if BillDate is empty or unparseable, which fails the whole
                // call rather than skipping the row.
                det.BillDate = DateTime.Parse(dt.Rows[i]["BillDate"].ToString().Trim()).ToString("yyyy-MM-dd");
                det.AtypeID = dt.Rows[i]["AtypeID"].ToString().Trim();
                det.AfullName = dt.Rows[i]["AfullName"].ToString().Trim();
                det.EtypeID = dt.Rows[i]["EtypeID"].ToString().Trim();
                det.ETypeName = dt.Rows[i]["ETypeName"].ToString().Trim();
                det.Total = "0.00";
                det.Increase = Increase.ToString();
                det.Reduce = Reduce.ToString();
                det.BillCode = dt.Rows[i]["BillCode"].ToString().Trim();
                det.Comment = dt.Rows[i]["Comment"].ToString().Trim();
                det.BTypeid = dt.Rows[i]["BTypeid"].ToString().Trim();
                det.BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim();
                // Balance is the running total after this row's own increase and decrease have
                // been applied.
                det.Balance = kyue.ToString();
                list.Add(det);
            }

            return list;
        }

    }
}
