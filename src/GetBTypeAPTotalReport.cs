/*
 * Produces paged report rows and readable bill names from tables that an edition-specific phone
 * interface supplies or that the caller passes in. The two list methods fetch a table through
 * PhoneInterfaceManger for the given EditionName and copy it. They make sure the YPTotal and
 * YRTotal columns exist, then cut one page out of the rows and map each row to a
 * BTypeAPTotalReport. The two naming methods add a text column to the caller's table and fill it
 * from the numeric BillType code, using a code map chosen by EditionName. No state is shared
 * between calls, so the methods can be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using System.Data;
using System.Transactions;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    /// <summary>
    /// Has no fields. Every method works only from its arguments and from the table the interface
    /// returns.
    /// </summary>
    public class GetBTypeAPTotalReport
    {

        /// <summary>
        /// Returns one page of rows as BTypeAPTotalReport objects, with every value as trimmed
        /// text. CountNub is the page number as a string, and the other arguments are passed
        /// through unchanged to the interface query.
        /// </summary>
        public List<BTypeAPTotalReport> DealersGetList(string DbName, string EditionName, string STypeID_, string BTypeID_, int j, string CountNub,string UserId)
        {
            List<BTypeAPTotalReport> list = new List<BTypeAPTotalReport>();
            // Copy() gives a separate table, so the columns added below change only the copy and
            // not the table the interface returned.
            DataTable tableList = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetDealersBTypeAPTotalReport(DbName, STypeID_, BTypeID_, j, UserId).Copy();
            int datacount = tableList.Rows.Count;
            // The mapping below reads YPTotal and YRTotal from every row, and DataRow throws
            // ArgumentException for a missing column. Columns added here hold DBNull, which
            // ToString turns into an empty string.
            if (!tableList.Columns.Contains("YPTotal"))
            {
                tableList.Columns.Add("YPTotal", typeof(string));
            }
            if (!tableList.Columns.Contains("YRTotal"))
            {
                tableList.Columns.Add("YRTotal", typeof(string));
            }
            // int.Parse throws FormatException when CountNub is not a whole number, so a bad page
            // value fails before any row is read.
            int curpage = int.Parse(CountNub);
            int startNum = 0;
            int endNum = 0;
            // Page 1 takes row indexes 0 to 17, which is 18 rows. Later pages take 20 rows each
            // and start where page 1 ended, so the pages neither overlap nor skip rows.
            if (curpage == 1)
            {
                startNum = 0;
                endNum = 18;
            }
            else
            {
                // Example: page 2 gives startNum 18 and endNum 38, so rows 18 to 37. Page 3 gives
                // 38 to 57.
                startNum = 20 * (curpage - 1) - 1 - 1;
                endNum = 20 * curpage - 1 - 1;
            }
            // When startNum equals datacount, the method does not return here, but the loop below
            // then runs zero times. Either way a page past the end gives an empty list, not an
            // exception.
            if (startNum > datacount)
            {
                return list;
            }
            else
            {
                // Example: 25 rows on page 2 gives endNum 38, which is clamped to 25, so only rows
                // 18 to 24 are returned.
                if (endNum > datacount)
                {
                    endNum = datacount;
                }
                // endNum is exclusive, so the row at endNum belongs to the next page.
                for (int i = startNum; i < endNum; i++)
                {
                    // Each column is read with ToString().Trim(), so DBNull values become "" and
                    // padded text loses its spaces. The source table must hold the BTypeID_,
                    // ParID_, Sonnum, BTypeName, ARTotal and APTotal columns, or the indexer
                    // throws.
                    BTypeAPTotalReport ret = new BTypeAPTotalReport()
                    {
                        BTypeID_ = tableList.Rows[i]["BTypeID_"].ToString().Trim(),
                        ParID_ = tableList.Rows[i]["ParID_"].ToString().Trim(),
                        Sonnum = tableList.Rows[i]["Sonnum"].ToString().Trim(),
                        BTypeName = tableList.Rows[i]["BTypeName"].ToString().Trim(),
                        ARTotal = tableList.Rows[i]["ARTotal"].ToString().Trim(),
                        APTotal = tableList.Rows[i]["APTotal"].ToString().Trim(),
                        YPTotal = tableList.Rows[i]["YPTotal"].ToString().Trim(),
                        YRTotal = tableList.Rows[i]["YRTotal"].ToString().Trim()

                    };
                    list.Add(ret);
                }
                return list;
            }
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<BTypeAPTotalReport> DealersGetLineList(string DbName, string EditionName, string stypeid_, string BTypeID_, int j, string CountNub,string UserId)
        {
            List<BTypeAPTotalReport> list = new List<BTypeAPTotalReport>();
            // Same paging and mapping as DealersGetList. Only the interface method that supplies
            // the rows differs.
            DataTable tableList = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetDealersBTypeAPTotalLinearReport(DbName, stypeid_, BTypeID_, j, UserId).Copy();
            int datacount = tableList.Rows.Count;

            // Added for the same reason as in DealersGetList: the mapping reads these two columns
            // from every row.
            if (!tableList.Columns.Contains("YPTotal"))
            {
                tableList.Columns.Add("YPTotal", typeof(string));
            }
            if (!tableList.Columns.Contains("YRTotal"))
            {
                tableList.Columns.Add("YRTotal", typeof(string));
            }

            // Same page rule: page 1 takes rows 0 to 17, and page n takes rows 20n-22 to 20n-3,
            // clamped to the row count.
            int curpage = int.Parse(CountNub);
            int startNum = 0;
            int endNum = 0;
            if (curpage == 1)
            {
                startNum = 0;
                endNum = 18;
            }
            else
            {
                startNum = 20 * (curpage - 1) - 1 - 1;
                endNum = 20 * curpage - 1 - 1;
            }
            // A start index at or past the row count yields an empty list.
            if (startNum > datacount)
            {
                return list;
            }
            else
            {
                if (endNum > datacount)
                {
                    endNum = datacount;
                }
                for (int i = startNum; i < endNum; i++)
                {
                    BTypeAPTotalReport ret = new BTypeAPTotalReport()
                    {
                        BTypeID_ = tableList.Rows[i]["BTypeID_"].ToString().Trim(),
                        ParID_ = tableList.Rows[i]["ParID_"].ToString().Trim(),
                        Sonnum = tableList.Rows[i]["Sonnum"].ToString().Trim(),
                        BTypeName = tableList.Rows[i]["BTypeName"].ToString().Trim(),
                        ARTotal = tableList.Rows[i]["ARTotal"].ToString().Trim(),
                        APTotal = tableList.Rows[i]["APTotal"].ToString().Trim(),
                        YPTotal = tableList.Rows[i]["YPTotal"].ToString().Trim(),
                        YRTotal = tableList.Rows[i]["YRTotal"].ToString().Trim()
                    };
                    list.Add(ret);
                }
                return list;
            }
        }
       

        /// <summary>
        /// 往来单据增加列
        /// </summary>
        public DataTable GetBillTypesaleName(string EditionName, DataTable dt)
        {
            // The column is added only when missing. If the table already has it, values set
            // earlier stay in rows whose code is not matched below.
            if (!dt.Columns.Contains("XsddMenu"))
            {
                dt.Columns.Add("XsddMenu", typeof(string));
            }
            // The edition switch is evaluated for each row, but EditionName is the same for every
            // row, so all rows use one code map. Each row must have a BillType column.
            foreach (DataRow row in dt.Rows)
            {
                switch (EditionName)
                {
                    // These editions use a code map that covers quotes, sales, purchase and other
                    // receivable or payable bills.
                    case "XsddMenu9":
                    case "XsddMenu8":
                    case "XsddMenu7":
                    case "XsddMenu6":
                    case "XsddMenu5s":
                        // Codes are compared as text, so a BillType value whose string form is not
                        // exactly "175" (for example with padding) matches no branch. An unmatched
                        // code leaves XsddMenu as it was.
                        if (row["BillType"].ToString() == "175")
                        {
                            row["XsddMenu"] = "客户要货单";
                        }
                        else if (row["BillType"].ToString() == "232")
                        {
                            row["XsddMenu"] = "客户补货订单";
                        }
                        else if (row["BillType"].ToString() == "176")
                        {
                            row["XsddMenu"] = "销售订单";
                        }
                        else if (row["BillType"].ToString() == "177")
                        {
                            row["XsddMenu"] = "销售发货单";
                        }
                        else if (row["BillType"].ToString() == "179")
                        {
                            row["XsddMenu"] = "销售退货单";
                        }
                        else if (row["BillType"].ToString() == "183")
                        {
                            row["XsddMenu"] = "销售订金单";
                        }
                        else if (row["BillType"].ToString() == "181")
                        {
                            row["XsddMenu"] = "销售退款";
                        }
                        else if (row["BillType"].ToString() == "442")
                        {
                            row["XsddMenu"] = "销售收款单";
                        }
                        else if (row["BillType"].ToString() == "351")
                        {
                            row["XsddMenu"] = "其它应收";
                        }
                        else if (row["BillType"].ToString() == "352")
                        {
                            row["XsddMenu"] = "其它应付";
                        }
                        else if (row["BillType"].ToString() == "444")
                        {
                            row["XsddMenu"] = "调整往来单";
                        }
                        else if (row["BillType"].ToString() == "446")
                        {
                            // Code 446 gets a different label here than in GetBillTypeName, so the
                            // same bill can show different names depending on which method
                            // labelled it.
                            row["XsddMenu"] = "供应商对账";
                        }
                        else if (row["BillType"].ToString() == "328")
                        {
                            row["XsddMenu"] = "采购订单";
                        }
                        else if (row["BillType"].ToString() == "329")
                        {
                            row["XsddMenu"] = "采购发货单";
                        }
                        else if (row["BillType"].ToString() == "331")
                        {
                            row["XsddMenu"] = "采购退货单";
                        }
                        else if (row["BillType"].ToString() == "335")
                        {
                            row["XsddMenu"] = "采购订金单";
                        }
                        else if (row["BillType"].ToString() == "333")
                        {
                            row["XsddMenu"] = "采购退款";
                        }
                        else if (row["BillType"].ToString() == "443")
                        {
                            row["XsddMenu"] = "采购付款";
                        }
                        else if (row["BillType"].ToString() == "174")
                        {
                            row["XsddMenu"] = "报价单";
                        }
                        break;
                    // These editions map only the order-meeting, production and consignment codes
                    // 450 and 560 to 565. Sales and purchase codes such as 176 stay unlabelled for
                    // them.
                    case "scMenu9":
                    case "scMenu10":
                    case "scMenu8":
                    case "scMenu7":
                    case "scMenu6":
                    case "scMenu5s":
                    case "scMenu5":
                    case "scForeign":
                    case "scMenu4":
                    case "scMenu3":
                    case "scMenu2":
                    case "scMenu1":
                        if (row["BillType"].ToString() == "450")
                        {
                            row["XsddMenu"] = "订货会单据";
                        }
                        else if (row["BillType"].ToString() == "560")
                        {
                            row["XsddMenu"] = "生产订单";
                        }
                        else if (row["BillType"].ToString() == "561")
                        {
                            row["XsddMenu"] = "生产发货通知";
                        }
                        else if (row["BillType"].ToString() == "562")
                        {
                            row["XsddMenu"] = "生产收货单";
                        }
                        else if (row["BillType"].ToString() == "563")
                        {
                            row["XsddMenu"] = "生产退货通知";
                        }
                        else if (row["BillType"].ToString() == "564")
                        {
                            row["XsddMenu"] = "销售寄售";
                        }
                        else if (row["BillType"].ToString() == "565")
                        {
                            row["XsddMenu"] = "采购寄售";
                        }
                        break;
                    // This edition recognises only codes 2000 and 2001. The two independent ifs
                    // behave like an else-if, because one value cannot equal both.
                    case "cpsim_Menu8":
                        if (row["BillType"].ToString() == "2000")
                        {
                            row["XsddMenu"] = "课程订单";
                        }
                        if (row["BillType"].ToString() == "2001")
                        {
                            row["XsddMenu"] = "课程发货";
                        }
                        // Editions not listed in any case fall through the switch, so their rows
                        // keep XsddMenu unset.
                        break;
                }
            }
            // Returns the same table that was passed in, which has been changed in place, not a
            // copy.
            return dt;
        }
        /// <summary>
        /// 往来账详细
        /// </summary>
        public DataTable GetBillTypeName(string EditionName, DataTable dt)
        {
            // Unlike GetBillTypesaleName, the column is added without checking first. Columns.Add
            // throws DuplicateNameException if BillName already exists, so this can run only once
            // per table.
            dt.Columns.Add("BillName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                switch (EditionName)
                {
                    // This edition list differs from the one in GetBillTypesaleName. scPcyl is
                    // included here, while XsddMenu8, XsddMenu9, scMenu10 and the lower sc
                    // editions are not, so their rows get no BillName.
                    case "XsddMenu7":
                    case "XsddMenu6":
                    case "XsddMenu5s":
                    case "scPcyl":
                    case "scMenu9":
                    case "scMenu8":
                    case "scMenu5s":
                    case "scMenu5":
                    case "scMenu7":
                    case "scMenu6":
                        // Uses the same sales and purchase code map as GetBillTypesaleName's first
                        // group, but labels 446 differently and has no production codes.
                        if (row["BillType"].ToString() == "175")
                        {
                            row["BillName"] = "客户要货单";
                        }
                        else if (row["BillType"].ToString() == "176")
                        {
                            row["BillName"] = "销售订单";
                        }
                        else if (row["BillType"].ToString() == "177")
                        {
                            row["BillName"] = "销售发货单";
                        }
                        else if (row["BillType"].ToString() == "179")
                        {
                            row["BillName"] = "销售退货单";
                        }
                        else if (row["BillType"].ToString() == "183")
                        {
                            row["BillName"] = "销售订金单";
                        }
                        else if (row["BillType"].ToString() == "181")
                        {
                            row["BillName"] = "销售退款";
                        }
                        else if (row["BillType"].ToString() == "442")
                        {
                            row["BillName"] = "销售收款单";
                        }
                        else if (row["BillType"].ToString() == "232")
                        {
                            row["BillName"] = "客户补货订单";
                        }
                        else if (row["BillType"].ToString() == "444")
                        {
                            row["BillName"] = "调整往来单";
                        }
                        else if (row["BillType"].ToString() == "446")
                        {
                            row["BillName"] = "客户对账";
                        }
                        else if (row["BillType"].ToString() == "328")
                        {
                            row["BillName"] = "采购订单";
                        }
                        else if (row["BillType"].ToString() == "329")
                        {
                            row["BillName"] = "采购发货单";
                        }
                        else if (row["BillType"].ToString() == "331")
                        {
                            row["BillName"] = "采购退货单";
                        }
                        else if (row["BillType"].ToString() == "335")
                        {
                            row["BillName"] = "采购订金单";
                        }
                        else if (row["BillType"].ToString() == "333")
                        {
                            row["BillName"] = "采购退款";
                        }
                        else if (row["BillType"].ToString() == "443")
                        {
                            row["BillName"] = "采购付款";
                        }
                        else if (row["BillType"].ToString() == "351")
                        {
                            row["BillName"] = "其它应收";
                        }
                        else if (row["BillType"].ToString() == "352")
                        {
                            row["BillName"] = "其它应付";
                        }
                        else if (row["BillType"].ToString() == "174")
                        {
                            row["BillName"] = "报价单";
                        }
                        // Editions outside the listed cases, and codes outside the map, leave
                        // BillName as DBNull.
                        break;
                }
            }
            return dt;
        }

        /// <summary>
        /// One report row from DealersGetList or DealersGetLineList. Every value is kept as trimmed
        /// text, and YPTotal and YRTotal are empty when the source table lacks those columns.
        /// </summary>
        public class BTypeAPTotalReport
        {
            public string BTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string BTypeName { get; set; }
            public string ARTotal { get; set; }
            public string APTotal { get; set; }
            public string YPTotal { get; set; }
            public string YRTotal { get; set; }
        }
        /// <summary>
        /// A bill-level record whose values are all strings. This class does not convert or check
        /// any of them.
        /// </summary>
        public class BTypeDetailReport
        {
            public string BillNumberId { get; set; }
            public string BillDate { get; set; }
            public string STypeID { get; set; }
            public string UserCode { get; set; }
            public string FullName { get; set; }
            public string BillCode { get; set; }
            public string BillType { get; set; }
            public string BillName { get; set; }
            public string Comment { get; set; }
            public string BtypeId { get; set; }
            public string Addtotal { get; set; }
            public string Naddtotal { get; set; }
            public string Rectotal { get; set; }
            public string Nystotal { get; set; }
            public string BeforeData { get; set; }
            public string Rate { get; set; }
            public string RedWord { get; set; }
            public string Cfullname { get; set; }
            public string YPTotal { get; set; }
            public string YRTotal { get; set; }
        }


    }
}
