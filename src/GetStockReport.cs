/*
 * Turns report tables from an edition-specific phone interface into lists of flat row objects or
 * paged DataTables. Most methods follow one path: resolve a BasePhoneInterface from EditionName,
 * run the matching query, add any optional column the table lacks so its cells read as empty
 * strings, turn the one-based page number in CountNub into a row window, and copy each row in that
 * window into a nested row class. A few methods also derive values: readable bill-type names,
 * packaging-unit breakdowns of a quantity, and running balances per page. The class declares no
 * fields, so calls share no state.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.SqlTypes;
using DBUtility;
using Model;
using RALMEVEL.HashObject;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    //负责接口数据模糊查询，以及数据输出格式
    public  class GetStockReport:BaseInterfaceBLL
    {
        

        #region 用友查看进销存--进销存明细表
        /// <summary>
        /// 用友查看进销存--进销存明细表
        /// </summary>
        /// <returns></returns>
        public List<StockDetailReport> GetStockDetailReport(string EditionName, string DbName, string SortID, string BeginDate, string EndDate, string PTypeID_, string BTypeID_, string ETypeID_, string KTypeID_, string STypeID_, string CountNub, string UserId)
        {
            // Returns only the rows of the page chosen by CountNub. The list comes back empty when
            // that page starts at or past the last row, so an empty list marks the end of the
            // data.
            List<StockDetailReport> list = new List<StockDetailReport>();
            DataTable dt = new DataTable();
            // This value is replaced on the line after next by the interface's result, and every
            // later read in the method uses that result.
            dt = DBUtility.Common.dt_null;
            // Resolves the implementation for EditionName, so the shape of the table below depends
            // on which implementation this returns.
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            dt = bpi.GetStockDetailReport(DbName,SortID, BeginDate, EndDate, PTypeID_, BTypeID_, ETypeID_, KTypeID_, STypeID_, UserId);            
            // Pads columns the returned table may lack. A column added here holds DBNull in every
            // row, and DBNull.ToString() gives an empty string, so the mapping below reads "" for
            // it instead of throwing ArgumentException for an unknown column name.
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", typeof(string));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", typeof(string));
            }
            if (!dt.Columns.Contains("BeforeData"))
            {
                dt.Columns.Add("BeforeData", typeof(string));
            }
            int num = dt.Rows.Count;
            // CountNub is a one-based page number, and a non-integer value makes int.Parse throw
            // FormatException. Page 1 covers rows 0 to 17 (18 rows). Page n above 1 covers rows
            // 20(n-1)-2 up to 20n-3. For example, page 2 gives DownLimit 18 and UpLimit 38, which
            // is rows 18 to 37, and page 3 gives 38 to 57. Pages after the first hold 20 rows and
            // follow on without gaps.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            // A page that starts past the row count yields an empty list. When DownLimit equals
            // num, UpLimit is clamped to num and the loop runs zero times, which gives the same
            // empty result.
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                // Clamps the last page to the data. With 45 rows, page 3 asks for rows 38 to 57,
                // is cut to rows 38 to 44, and returns 7 items.
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                string billtype = "";
                // Translates the raw bill-type code through the edition's lookup. When that lookup
                // returns blank, the trimmed code itself is shown, so a code the lookup does not
                // know still appears as itself.
                billtype = DBUtility.Billtype.GetBillType(EditionName, dt.Rows[i]["BillType"].ToString().Trim());
                if (billtype.Trim() == "")
                { 
                    billtype = dt.Rows[i]["BillType"].ToString().Trim();
                }
                
                // BillTypeID keeps the raw code and BillType the display text, and CostPrice is
                // filled from the Price column. The columns not padded above, such as
                // BillNumberId, Rqty, Cqty and PTypeID, must be in the returned table, or the row
                // indexer throws ArgumentException.
                list.Add(new StockDetailReport()
                {
                    BillType = billtype,
                    BillNumberId = dt.Rows[i]["BillNumberId"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    BillTypeID = dt.Rows[i]["BillType"].ToString().Trim(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    Rqty = dt.Rows[i]["Rqty"].ToString().Trim(),
                    Cqty = dt.Rows[i]["Cqty"].ToString().Trim(),
                    CostPrice = dt.Rows[i]["Price"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                    Ptypeid = dt.Rows[i]["PTypeID"].ToString().Trim(),
                    PuserCode = dt.Rows[i]["PuserCode"].ToString().Trim(),
                    Pfullname = dt.Rows[i]["Pfullname"].ToString().Trim(),
                    Stypeid = dt.Rows[i]["STypeID"].ToString().Trim(),
                    Susercode = dt.Rows[i]["Susercode"].ToString().Trim(),
                    Sfullname = dt.Rows[i]["Sfullname"].ToString().Trim(),
                    BeforeData = dt.Rows[i]["BeforeData"].ToString().Trim(),
                    PStandard = dt.Rows[i]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[i]["PType"].ToString().Trim()
                });


            }
                return list;

        }

        #endregion

        #region 手机查看进销存--库存查询(商品)
        /// <summary>
        /// 手机查看进销存--库存查询(商品)
        /// </summary>
        /// <returns></returns>
        public List<StockReport> GetList(string EditionName, string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, int j, string UserId,string CountNub,int NotZreo)
        {
            // Uses the same fetch, pad, page and map sequence as GetStockDetailReport, applied to
            // the stock query for each product. SortID, j, UserId and NotZreo go to the interface
            // unchanged.
            List<StockReport> list = new List<StockReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            Stocktb = bpi.GetStockReport(DbName,SortID, KTypeID_, PTypeID_, STypeID_, j, UserId, NotZreo);
            // Seven optional columns are padded, so each maps to "" when the edition's table omits
            // it.
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("BarCode"))
            {
                Stocktb.Columns.Add("BarCode", typeof(string));
            }
            if (!Stocktb.Columns.Contains("AveTotal"))
            {
                Stocktb.Columns.Add("AveTotal", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            if (!Stocktb.Columns.Contains("RetailPrice"))
            {
                Stocktb.Columns.Add("RetailPrice", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Unit1"))
            {
                Stocktb.Columns.Add("Unit1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Qty1"))
            {
                Stocktb.Columns.Add("Qty1", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Uses the same window as the other list methods: page 1 is rows 0 to 17, and page n
            // is rows 20(n-1)-2 through 20n-3, clamped to the row count.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // Sonnum is parsed to int and is not padded, so every row in the page must have a
                // Sonnum cell holding an integer. An empty or non-numeric value throws
                // FormatException. The other fields are trimmed strings.
                list.Add(new StockReport()
                {
                    UserCode = Stocktb.Rows[i]["UserCode"].ToString().Trim(),
                    PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                    ParID_ = Stocktb.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = int.Parse(Stocktb.Rows[i]["Sonnum"].ToString().Trim()),
                    PStandard = Stocktb.Rows[i]["PStandard"].ToString().Trim(),
                    PType = Stocktb.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                    Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                    Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                    Unit1 = Stocktb.Rows[i]["Unit1"].ToString().Trim(),
                    Qty1 = Stocktb.Rows[i]["Qty1"].ToString().Trim(),
                    Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                    Total = Stocktb.Rows[i]["Total"].ToString().Trim(),
                    AveTotal = Stocktb.Rows[i]["AveTotal"].ToString().Trim(),
                    RetailPrice = Stocktb.Rows[i]["RetailPrice"].ToString().Trim()
                });


            }
            return list;
        }
        #endregion

        #region 查看进销存--往来明细表

        /// <summary>
        /// 业务往来明细表--合计
        /// </summary>
        /// <returns></returns>
        public List<GetStockARTotalReports> GetStockARTotalReport(string EditionName, string DbName, string stypeid, string KTypeID_, string Loginid)
        {
            // Returns one item for each row the query yields, with no paging, so the whole result
            // is mapped at once. None of the five columns is padded, so all must exist in the
            // table.
            List<GetStockARTotalReports> list = new List<GetStockARTotalReports>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Iotb = new DataTable();
            Iotb = bpi.GetStockARTotalReport(DbName, stypeid, KTypeID_, Loginid);
            for (int i = 0; i < Iotb.Rows.Count; i++)
            {
                list.Add(new GetStockARTotalReports()
                {
                    Qty = Iotb.Rows[i]["Qty"].ToString().Trim(),
                    Total = Iotb.Rows[i]["Total"].ToString().Trim(),
                    AccountTotal = Iotb.Rows[i]["AccountTotal"].ToString().Trim(),
                    ARTotal = Iotb.Rows[i]["ARTotal"].ToString().Trim(),
                    APTotal = Iotb.Rows[i]["APTotal"].ToString().Trim()
                });
            }
            return list;
        }

        /// <summary>
        /// 业务往来明细表--详细
        /// </summary>
        /// <returns></returns>
        public List<GetSaleTotalReports> GetSaleTotalReport(string EditionName, string DbName, string stypeid, string BeginDate, string EndDate)
        {
            // Like the totals method above, this maps every row with no paging and no padding, so
            // all six named columns must be present.
            List<GetSaleTotalReports> list = new List<GetSaleTotalReports>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Iotb = new DataTable();
            Iotb = bpi.GetSaleTotalReport(DbName, stypeid, BeginDate, EndDate);
            for (int i = 0; i < Iotb.Rows.Count; i++)
            {
                list.Add(new GetSaleTotalReports()
                {
                    SaleProfit = Iotb.Rows[i]["SaleProfit"].ToString().Trim(),
                    PayTotal = Iotb.Rows[i]["PayTotal"].ToString().Trim(),
                    CollectionTotal = Iotb.Rows[i]["CollectionTotal"].ToString().Trim(),
                    SaleTotal = Iotb.Rows[i]["SaleTotal"].ToString().Trim(),
                    SaleQty = Iotb.Rows[i]["SaleQty"].ToString().Trim(),
                    SaleCount = Iotb.Rows[i]["SaleCount"].ToString().Trim()
                });
            }
            return list;
        }
        #endregion

        #region 库存查询--零库存
        /// <summary>
        /// 手机查看进销存--零库存(商品)
        /// </summary>
        /// <returns></returns>
        public List<StockReport> GetLinearList(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, int j, string CountNub, string UserId,string DbName,int NotZreo)
        {
            // Follows GetList step for step except for the query it calls and the Copy below.
            // EditionName goes to the query as well as selecting the interface.
            List<StockReport> list = new List<StockReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // Copy() gives this method its own DataTable, so the columns added next change the
            // copy and not the table the interface returned.
            Stocktb = bpi.GetLinearList(EditionName, SortID, KTypeID_, PTypeID_, STypeID_, j, UserId, DbName, NotZreo).Copy();
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            // PStandard was already added above if it was missing, so Contains is true here and
            // this check adds nothing. The same holds for the second PType check.
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("BarCode"))
            {
                Stocktb.Columns.Add("BarCode", typeof(string));
            }
            if (!Stocktb.Columns.Contains("AveTotal"))
            {
                Stocktb.Columns.Add("AveTotal", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            if (!Stocktb.Columns.Contains("RetailPrice"))
            {
                Stocktb.Columns.Add("RetailPrice", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Unit1"))
            {
                Stocktb.Columns.Add("Unit1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Qty1"))
            {
                Stocktb.Columns.Add("Qty1", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Uses the same page window as GetList: 18 rows on page 1, then 20 rows per page
            // starting at row 18.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // Maps the row the same way as GetList, including the int.Parse of Sonnum, which
                // throws on an empty or non-integer cell.
                list.Add(new StockReport()
                {
                    UserCode = Stocktb.Rows[i]["UserCode"].ToString().Trim(),
                    PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                    ParID_ = Stocktb.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = int.Parse(Stocktb.Rows[i]["Sonnum"].ToString().Trim()),
                    PStandard = Stocktb.Rows[i]["PStandard"].ToString().Trim(),
                    PType = Stocktb.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                    Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                    Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                    Unit1 = Stocktb.Rows[i]["Unit1"].ToString().Trim(),
                    Qty1 = Stocktb.Rows[i]["Qty1"].ToString().Trim(),
                    Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                    Total = Stocktb.Rows[i]["Total"].ToString().Trim(),
                    AveTotal = Stocktb.Rows[i]["AveTotal"].ToString().Trim(),
                    RetailPrice = Stocktb.Rows[i]["RetailPrice"].ToString().Trim()
                });


            }
            return list;
        }
        #endregion

        #region 手机查看进销存--库存查询(库存货位)
        /// <summary>
        /// 手机查看进销存--库存查询(库存货位)
        /// </summary>
        /// <returns></returns>
        public List<GetStockCargo> GetStockCargoReport(string EditionName, string DbName, string KTypeID_, string CountNub, string LoginID, string CargoID)
        {
            // Maps stock rows for each cargo location on one page. No column is padded, so every
            // column read below must come from the interface's table.
            List<GetStockCargo> list = new List<GetStockCargo>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // This value is replaced on the next line, and from there on the Copy() of the query
            // result is the table in use.
            Stocktb = DBUtility.Common.dt_null;
            Stocktb = bpi.GetStockCargoReport(DbName, KTypeID_, LoginID, CargoID).Copy();
            int num = Stocktb.Rows.Count;
            // A non-integer CountNub throws here before any row is read. The window is rows 0 to
            // 17 for page 1 and rows 20(n-1)-2 to 20n-3 for page n.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // PTypeCode is filled from the UserCode column and PTypeID_ from PTypeID. The
                // remaining fields copy the columns of the same name, trimmed.
                list.Add(new GetStockCargo()
                {
                    CargoID = Stocktb.Rows[i]["CargoID"].ToString().Trim(),
                    CargoName = Stocktb.Rows[i]["CargoName"].ToString().Trim(),
                    PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                    PTypeCode = Stocktb.Rows[i]["UserCode"].ToString().Trim(),
                    PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                    Standard = Stocktb.Rows[i]["Standard"].ToString().Trim(),
                    Type = Stocktb.Rows[i]["Type"].ToString().Trim(),
                    Area = Stocktb.Rows[i]["Area"].ToString().Trim(),
                    PerMitNo = Stocktb.Rows[i]["PerMitNo"].ToString().Trim(),
                    Vendor = Stocktb.Rows[i]["Vendor"].ToString().Trim(),
                    Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                    Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                    UQty = Stocktb.Rows[i]["UQty"].ToString().Trim()
                });
            }
            return list;
        }


        #endregion

        #region 用友查询进销存--库存查询(按单个商品子条码)
        /// <summary>
        /// 用友查询进销存--库存查询(按单个商品子条码)
        /// </summary>
        /// <returns></returns>
        public List<StockAreaReport> GetStockAreaReport(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string CountNub, string UserId, string DbName, string CargoID)
        {
            // Maps stock rows for each warehouse on one page, including the colour, size and
            // barcode fields, which are padded to "" when absent.
            List<StockAreaReport> list = new List<StockAreaReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // The sixth argument is the fixed string "0". The result is copied, so the padding
            // below does not alter the interface's table.
            Stocktb = bpi.GetStockAreaReport(DbName, SortID, KTypeID_, PTypeID_, STypeID_, "0", UserId, CargoID).Copy();            
            if (!Stocktb.Columns.Contains("AveTotal"))
            {
                Stocktb.Columns.Add("AveTotal", typeof(string));
            }
            if (!Stocktb.Columns.Contains("RetailPrice"))
            {
                Stocktb.Columns.Add("RetailPrice", typeof(string));
            }
            if (!Stocktb.Columns.Contains("SizeId"))
            {
                Stocktb.Columns.Add("SizeId", typeof(string));
            }
            if (!Stocktb.Columns.Contains("SizeName"))
            {
                Stocktb.Columns.Add("SizeName", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ColorID"))
            {
                Stocktb.Columns.Add("ColorID", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ColorName"))
            {
                Stocktb.Columns.Add("ColorName", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ParID"))
            {
                Stocktb.Columns.Add("ParID", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Sonnum"))
            {
                Stocktb.Columns.Add("Sonnum", typeof(string));
            }
            if (!Stocktb.Columns.Contains("BarCode"))
            {
                Stocktb.Columns.Add("BarCode", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Uses the shared window: for example, page 2 covers rows 18 to 37, and an empty list
            // is returned once the page starts past the data.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
           
                for (int i = DownLimit; i < UpLimit; i++)
                {
                    // Sonnum stays a string here, so, unlike GetList, an empty Sonnum does not
                    // throw. PTypeID, PTypeName, KTypeID, KTypeName, Unit, Qty, Price and Total
                    // are not padded and must be returned by the query.
                    list.Add(new StockAreaReport()
                    {
                        PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                        ColorID = Stocktb.Rows[i]["ColorID"].ToString().Trim(),
                        ColorName = Stocktb.Rows[i]["ColorName"].ToString().Trim(),
                        SizeId = Stocktb.Rows[i]["SizeId"].ToString().Trim(),
                        SizeName = Stocktb.Rows[i]["SizeName"].ToString().Trim(),
                        ParID_ = Stocktb.Rows[i]["ParID"].ToString().Trim(),
                        Sonnum = Stocktb.Rows[i]["Sonnum"].ToString().Trim(),
                        BarCode = Stocktb.Rows[i]["BarCode"].ToString().Trim(),
                        PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                        KTypeID_ = Stocktb.Rows[i]["KTypeID"].ToString().Trim(),
                        KTypeName = Stocktb.Rows[i]["KTypeName"].ToString().Trim(),
                        Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                        Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                        Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                        Total = Stocktb.Rows[i]["Total"].ToString().Trim(),
                        AveTotal = Stocktb.Rows[i]["AveTotal"].ToString().Trim(),
                        RetailPrice = Stocktb.Rows[i]["RetailPrice"].ToString().Trim(),
                        PStandard = Stocktb.Rows[i]["PStandard"].ToString().Trim(),
                        PType = Stocktb.Rows[i]["PType"].ToString().Trim()
                    });
                }
                return list;
        }
        #endregion

        #region 用友查询进销存--库存查询(客户) 
        /// <summary>
        /// 用友查询进销存--库存查询(客户) 
        /// </summary>
        /// <returns></returns>
        public List<StockAreaReport> GetDelarsList(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string CountNub, string LoginID, string DbName)
        {
            // Uses the same padding, paging and row shape as GetStockAreaReport. Only the query
            // differs: it takes EditionName and LoginID in place of the fixed "0" and CargoID.
            List<StockAreaReport> list = new List<StockAreaReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // Copied before padding, so the added columns belong to this method's table only.
            Stocktb = bpi.GetDelarsList(EditionName, SortID, KTypeID_, PTypeID_, STypeID_, LoginID, DbName).Copy();
            if (!Stocktb.Columns.Contains("AveTotal"))
            {
                Stocktb.Columns.Add("AveTotal", typeof(string));
            }
            if (!Stocktb.Columns.Contains("RetailPrice"))
            {
                Stocktb.Columns.Add("RetailPrice", typeof(string));
            }
            if (!Stocktb.Columns.Contains("SizeId"))
            {
                Stocktb.Columns.Add("SizeId", typeof(string));
            }
            if (!Stocktb.Columns.Contains("SizeName"))
            {
                Stocktb.Columns.Add("SizeName", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ColorID"))
            {
                Stocktb.Columns.Add("ColorID", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ColorName"))
            {
                Stocktb.Columns.Add("ColorName", typeof(string));
            }
            if (!Stocktb.Columns.Contains("ParID"))
            {
                Stocktb.Columns.Add("ParID", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Sonnum"))
            {
                Stocktb.Columns.Add("Sonnum", typeof(string));
            }
            if (!Stocktb.Columns.Contains("BarCode"))
            {
                Stocktb.Columns.Add("BarCode", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Page 1 returns up to 18 items, and each later page returns up to 20, starting at row
            // 20(n-1)-2.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                    // Maps the row the same way as GetStockAreaReport, field for field, with every
                    // value trimmed.
                    list.Add(new StockAreaReport()
                    {
                        PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                        ColorID = Stocktb.Rows[i]["ColorID"].ToString().Trim(),
                        ColorName = Stocktb.Rows[i]["ColorName"].ToString().Trim(),
                        SizeId = Stocktb.Rows[i]["SizeId"].ToString().Trim(),
                        SizeName = Stocktb.Rows[i]["SizeName"].ToString().Trim(),
                        ParID_ = Stocktb.Rows[i]["ParID"].ToString().Trim(),
                        Sonnum = Stocktb.Rows[i]["Sonnum"].ToString().Trim(),
                        BarCode = Stocktb.Rows[i]["BarCode"].ToString().Trim(),
                        PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                        KTypeID_ = Stocktb.Rows[i]["KTypeID"].ToString().Trim(),
                        KTypeName = Stocktb.Rows[i]["KTypeName"].ToString().Trim(),
                        Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                        Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                        Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                        Total = Stocktb.Rows[i]["Total"].ToString().Trim(),
                        AveTotal = Stocktb.Rows[i]["AveTotal"].ToString().Trim(),
                        RetailPrice = Stocktb.Rows[i]["RetailPrice"].ToString().Trim(),
                        PStandard = Stocktb.Rows[i]["PStandard"].ToString().Trim(),
                        PType = Stocktb.Rows[i]["PType"].ToString().Trim()
                    });
                
            }
            return list;
        }
        #endregion

        #region 用友查看进销存--进销存明细查询
        /// <summary>
        /// 用友查看进销存--进销存明细查询
        /// </summary>
        /// <returns></returns>
        public List<GetXNStockReportt> GetXNStockReport(string EditionName, string DbName, string SortID, string STypeID_, string KTypeID_, string PTypeID_, int j, string CountNub, string UserId)
        {
            // Besides the usual fetch, pad and page steps, this builds Qty1 for each row. For
            // editions whose name contains "XN", it composes a text breakdown of Qty into package,
            // inner and base units. For all other editions, it passes the Qty1 column through.
            List<GetXNStockReportt> list = new List<GetXNStockReportt>();            
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // j and UserId are forwarded, and the last two arguments are the fixed string "0". No
            // Copy is taken, so the columns added below change the object the interface returned.
            Stocktb = bpi.GetXNStockReport(DbName,SortID, STypeID_, KTypeID_, PTypeID_, j, UserId, "0", "0");
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Unit1"))
            {
                Stocktb.Columns.Add("Unit1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Qty1"))
            {
                Stocktb.Columns.Add("Qty1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Stockpriceprotect"))
            {
                Stocktb.Columns.Add("Stockpriceprotect", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Price"))
            {
                Stocktb.Columns.Add("Price", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Uses the shared window: page 1 is rows 0 to 17, and page 3 of a 45-row table is rows
            // 38 to 44.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // s holds this row's Qty1 text and stays empty when no branch below sets it.
                string s = string.Empty;
                // This is a substring match, so any edition name containing "XN" takes this
                // branch. It reads Packagequantity, Innerquantity, Sonnum and the three unit-name
                // columns, none of which is padded above, so those columns must exist for such
                // editions.
                if (EditionName.Contains("XN"))
                {
                    double Qty = Convert.ToDouble(Stocktb.Rows[i]["Qty"].ToString());
                    // When both package sizes are known, Qty is split into whole packages, whole
                    // inner units and leftover base units. For example, Qty 125 with
                    // Packagequantity 50 and Innerquantity 10 gives A = 2, a remainder of 25, B =
                    // 2 and C = 5. The pieces are joined with no separator.
                    if (Stocktb.Rows[i]["Packagequantity"].ToString() != "" && Stocktb.Rows[i]["Innerquantity"].ToString() != "")
                    {
                        double Innerquantity = Convert.ToDouble(Stocktb.Rows[i]["Innerquantity"]);
                        double Packagequantity = Convert.ToDouble(Stocktb.Rows[i]["Packagequantity"]);
                        int A = (int)Math.Floor(Qty / Packagequantity);
                        // The remainders use the sizes cast to int, while the whole-package count
                        // divides by the double size.
                        int B = (int)Math.Floor((Qty % (int)Packagequantity) / Innerquantity);
                        int C = (int)((Qty % (int)Packagequantity) % (int)Innerquantity);
                        // A zero part is left out. Qty 100 with packages of 50 and inner units of
                        // 10 yields only 2 followed by UPackagename, and a Qty of 0 yields an
                        // empty string.
                        string AD = A != 0 ? A.ToString() + Stocktb.Rows[i]["UPackagename"].ToString() : "";
                        string BD = B != 0 ? B.ToString() + Stocktb.Rows[i]["UInnername"].ToString() : "";
                        string CD = C != 0 ? C.ToString() + Stocktb.Rows[i]["UUnitName"].ToString() : "";
                        s = AD + BD + CD;
                    }
                    else if (Stocktb.Rows[i]["Innerquantity"].ToString() != "" && Stocktb.Rows[i]["Packagequantity"].ToString() == "")
                    {
                        // When only the inner size is known, Qty is split into inner units and
                        // base units. For example, Qty 25 with Innerquantity 10 gives A = 2 and B
                        // = 5, so the text is 2 with UInnername followed by 5 with UUnitName.
                        double Innerquantity = Convert.ToDouble(Stocktb.Rows[i]["Innerquantity"]);
                        int A = (int)Math.Floor(Qty / Innerquantity);
                        int B = (int)(Qty % (int)Innerquantity);
                        string AD = A != 0 ? A.ToString() + Stocktb.Rows[i]["UInnername"].ToString() : "";
                        string BD = B != 0 ? B.ToString() + Stocktb.Rows[i]["UUnitName"].ToString() : "";
                        s = AD + BD;

                    }
                    else if(int.Parse(Stocktb.Rows[i]["Sonnum"].ToString().Trim())==0)
                    {
                        
                        // This branch is reached when Innerquantity is empty and Sonnum parses to
                        // 0. The whole Qty, in its default double text such as 12.5, is followed
                        // by UUnitName, or by UPackagename when UUnitName is empty. With an empty
                        // Innerquantity and a nonzero Sonnum, s stays empty.
                        if (string.IsNullOrEmpty(Stocktb.Rows[i]["UUnitName"].ToString()))
                        {
                            s = Qty + Stocktb.Rows[i]["UPackagename"].ToString();
                        }
                        else
                           s = Qty + Stocktb.Rows[i]["UUnitName"].ToString();
                    }

                }
                else
                {
                    // Editions without "XN" in the name copy Qty1 as returned, or "" when the
                    // column was padded above.
                    s = Stocktb.Rows[i]["Qty1"].ToString().Trim();
                }

                // Qty keeps the raw quantity text while Qty1 carries s. Sonnum is parsed to int
                // here for every edition, so it must hold an integer in each row of the page.
                list.Add(new GetXNStockReportt()
                {
                    UserCode = Stocktb.Rows[i]["UserCode"].ToString().Trim(),
                    PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                    ParID_ = Stocktb.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = int.Parse(Stocktb.Rows[i]["Sonnum"].ToString().Trim()),
                    PStandard = Stocktb.Rows[i]["PStandard"].ToString().Trim(),
                    PType = Stocktb.Rows[i]["PType"].ToString().Trim(),
                    PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                    Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                    Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                    Unit1 = Stocktb.Rows[i]["Unit1"].ToString().Trim(),
                    Qty1 = s,
                    Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                    Total = Stocktb.Rows[i]["Total"].ToString().Trim()
                });            
        }
            return list;
        }




        #endregion

        #region 用友查询进销存--库存查询(按单个商品子条码)
        /// <summary>
        /// 用友查询进销存--库存查询(按单个商品子条码)
        /// </summary>
        /// <returns></returns>
        public List<GetXNStockAreaReportt> GetXNStockAreaReport(string EditionName, string SortID, string STypeID_, string KTypeID_, string PTypeID_, string CountNub, string LoginID, string DbName)
        {
            // Pages warehouse rows for products. Padded columns are added to the table, but
            // PStandard and PType are set to "" on every item regardless of what the table holds.
            List<GetXNStockAreaReportt> list = new List<GetXNStockAreaReportt>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable Stocktb = new DataTable();
            // Two fixed "0" strings are passed before LoginID. No Copy is taken, so the padding
            // applies to the returned object itself.
            Stocktb = bpi.GetXNStockAreaReport(DbName, SortID, STypeID_, KTypeID_, PTypeID_, "0", "0", LoginID);
            if (!Stocktb.Columns.Contains("PStandard"))
            {
                Stocktb.Columns.Add("PStandard", typeof(string));
            }
            if (!Stocktb.Columns.Contains("PType"))
            {
                Stocktb.Columns.Add("PType", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Unit1"))
            {
                Stocktb.Columns.Add("Unit1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Qty1"))
            {
                Stocktb.Columns.Add("Qty1", typeof(string));
            }
            if (!Stocktb.Columns.Contains("Stockpriceprotect"))
            {
                Stocktb.Columns.Add("Stockpriceprotect", typeof(string));
            }
            int num = Stocktb.Rows.Count;
            // Uses the shared window: 18 rows on page 1, 20 rows on each later page.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }

            for (int i = DownLimit; i < UpLimit; i++)
            {
                // Only eight columns are read, and none is padded: PTypeID, PTypeName, KTypeID,
                // KTypeName, Unit, Qty, Price and Total.
                list.Add(new GetXNStockAreaReportt()
                {
                    PTypeID_ = Stocktb.Rows[i]["PTypeID"].ToString().Trim(),
                    PTypeName = Stocktb.Rows[i]["PTypeName"].ToString().Trim(),
                    KTypeID_ = Stocktb.Rows[i]["KTypeID"].ToString().Trim(),
                    KTypeName = Stocktb.Rows[i]["KTypeName"].ToString().Trim(),
                    Unit = Stocktb.Rows[i]["Unit"].ToString().Trim(),
                    Qty = Stocktb.Rows[i]["Qty"].ToString().Trim(),
                    Price = Stocktb.Rows[i]["Price"].ToString().Trim(),
                    Total = Stocktb.Rows[i]["Total"].ToString().Trim(),
                    PStandard = "",
                    PType = ""
                });
            }
            return list;
        }
        #endregion

        #region 内部接口---销售款数据

        /// <summary>
        /// Returns a DataTable instead of a list. The page window is computed as in the list
        /// methods, and the clamped bounds are handed to getTable together with the full table.
        /// When the page starts past the last row, Common.dt_null is returned instead.
        /// </summary>
        public DataTable GetRalvetix(string EditionName, string ename, string edate, string CountNub, string DbName)
        {
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            // ename, edate and DbName go straight to the interface. EditionName only selects the
            // interface and is not forwarded.
            dt = bpi.GetRalvetix(ename, edate, DbName);
            int num = dt.Rows.Count;
            // Page 1 sends bounds 0 and 18, and page n sends 20(n-1)-2 and 20n-2 before clamping.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return Common.dt_null;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            // The bounds reach getTable already clamped. With 30 rows, page 2 sends 18 and 30.
            return getTable(dt, DownLimit, UpLimit);
        }
        #endregion

        #region 内部接口---未收款数据

        /// <summary>
        /// Same paging as GetRalvetix: the shared dt_null table is returned when the page starts
        /// beyond the data.
        /// </summary>
        public DataTable GetWeifang(string EditionName, string ename, string edate, string CountNub, string DbName)
        {
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            // Uses the same argument pattern as GetRalvetix, against this method's own query.
            dt = bpi.GetWeifang(ename, edate, DbName);
            int num = dt.Rows.Count;
            // A non-integer CountNub throws FormatException here.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return Common.dt_null;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            // With 10 rows, page 1 sends bounds 0 and 10, because UpLimit 18 is clamped to the row
            // count.
            return getTable(dt, DownLimit, UpLimit);
        }
        #endregion

        #region 内部接口---往来账
        /// <summary>
        /// Row shape shared by both account-total methods below. Every property is a string copied
        /// from the column of the same name, except BTypeID_ and ParID_, which come from BTypeID
        /// and ParID.
        /// </summary>
        public class BTypeAPTotalReport
        {
            public BTypeAPTotalReport() { }
            public string BTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string BTypeName { get; set; }
            public string ARTotal { get; set; }
            public string APTotal { get; set; }
            public string YPTotal { get; set; }//预收总额
            public string YRTotal { get; set; }//预付总额            
        }
        /// <summary>
        /// 往来账--业务
        /// </summary>
        /// <returns></returns>
        public List<BTypeAPTotalReport> GetBTypeAPTotalReport(string EditionName, string STypeID_, string BTypeID_, int j, string CountNub, string UserId, string BNum, string DbName)
        {
            // CountNub is forwarded to the interface query and also drives the local page window
            // below, while BNum is only forwarded.
            List<BTypeAPTotalReport> list = new List<BTypeAPTotalReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable BTypeAPTotaltb = new DataTable();
            BTypeAPTotaltb = bpi.GetBTypeAPTotalReport(DbName,STypeID_, BTypeID_, j, CountNub, UserId, BNum);
            // The four total columns are padded, so a table that lacks one gives "" for that
            // total. BTypeID, ParID, Sonnum and BTypeName are not padded and must be present.
            if (!BTypeAPTotaltb.Columns.Contains("ARTotal"))
            {
                BTypeAPTotaltb.Columns.Add("ARTotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("APTotal"))
            {
                BTypeAPTotaltb.Columns.Add("APTotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("YPTotal"))
            {
                BTypeAPTotaltb.Columns.Add("YPTotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("YRTotal"))
            {
                BTypeAPTotaltb.Columns.Add("YRTotal", typeof(string));
            }
            int num = BTypeAPTotaltb.Rows.Count;
            // Uses the shared window on whatever rows the query returned: page 2 covers rows 18 to
            // 37 of that table.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // Sonnum is kept as text here, so it is not parsed and an empty cell does not
                // throw.
                list.Add(new BTypeAPTotalReport()
                {
                    BTypeID_ = BTypeAPTotaltb.Rows[i]["BTypeID"].ToString().Trim(),
                    ParID_ = BTypeAPTotaltb.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = BTypeAPTotaltb.Rows[i]["Sonnum"].ToString().Trim(),
                    BTypeName = BTypeAPTotaltb.Rows[i]["BTypeName"].ToString().Trim(),
                    ARTotal = BTypeAPTotaltb.Rows[i]["ARTotal"].ToString().Trim(),
                    APTotal = BTypeAPTotaltb.Rows[i]["APTotal"].ToString().Trim(),
                    YPTotal = BTypeAPTotaltb.Rows[i]["YPTotal"].ToString().Trim(),
                    YRTotal = BTypeAPTotaltb.Rows[i]["YRTotal"].ToString().Trim()
                });


            }
            return list;
        }

        /// <summary>
        /// 往来账--线性
        /// </summary>
        /// <returns></returns>
        public List<BTypeAPTotalReport> GetBTypeAPTotalLinerReport(string EditionName, string stypeid_, string BTypeID_, int j, string CountNub, string UserId, string DbName)
        {
            // Uses the same row shape and window as GetBTypeAPTotalReport, but CountNub is not
            // forwarded: the fixed string "0" is passed last, and the result is copied before
            // padding.
            List<BTypeAPTotalReport> list = new List<BTypeAPTotalReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable BTypeAPTotaltb = new DataTable();
            BTypeAPTotaltb = bpi.GetBTypeAPTotalLinerReport(DbName, stypeid_, BTypeID_, j, UserId, "0").Copy();
            // The row count is read before padding, and adding columns does not change it.
            int num = BTypeAPTotaltb.Rows.Count;
            // Only the two advance totals are padded, so ARTotal and APTotal must be returned by
            // the query.
            if (!BTypeAPTotaltb.Columns.Contains("YPTotal"))
            {
                BTypeAPTotaltb.Columns.Add("YPTotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("YRTotal"))
            {
                BTypeAPTotaltb.Columns.Add("YRTotal", typeof(string));
            }
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                list.Add(new BTypeAPTotalReport()
                {
                    BTypeID_ = BTypeAPTotaltb.Rows[i]["BTypeID"].ToString().Trim(),
                    ParID_ = BTypeAPTotaltb.Rows[i]["ParID"].ToString().Trim(),
                    Sonnum = BTypeAPTotaltb.Rows[i]["Sonnum"].ToString().Trim(),
                    BTypeName = BTypeAPTotaltb.Rows[i]["BTypeName"].ToString().Trim(),
                    ARTotal = BTypeAPTotaltb.Rows[i]["ARTotal"].ToString().Trim(),
                    APTotal = BTypeAPTotaltb.Rows[i]["APTotal"].ToString().Trim(),
                    YPTotal = BTypeAPTotaltb.Rows[i]["YPTotal"].ToString().Trim(),
                    YRTotal = BTypeAPTotaltb.Rows[i]["YRTotal"].ToString().Trim()
                });


            }
            return list;
        }
        #endregion

        #region 内部接口---客户应收款详细明细表

        /// <summary>
        /// Row shape used by the receivable and payable detail methods. Each method fills only some
        /// properties, and those it skips stay null. The fz variants store derived numbers here:
        /// Naddtotal and Rectotal hold parsed amounts, Nystotal a running balance, and BeforeData a
        /// sign-flipped opening value.
        /// </summary>
        public class BTypeDetailReport
        {
            public BTypeDetailReport() { }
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
            public string RedWord { get; set; }//是否红字
            public string Cfullname { get; set; }//业务员
            public string YPTotal { get; set; }//预收总额
            public string YRTotal { get; set; }//预付总额           
        }
        /// <summary>
        /// 用户应收款详细明细表
        /// </summary>
        /// <returns></returns>
        public List<BTypeDetailReport> GetReceivableList(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Pages the detail rows from the receivable query and maps them one-to-one, replacing
            // each bill-type code with the edition's display text.
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable BTypeARTotaltb = new DataTable();
            List<BTypeDetailReport> list = new List<BTypeDetailReport>();

            BTypeARTotaltb = bpi.GetReceivableList(DbName, STypeID_, BeginDate, EndDate, BTypeID_);
            // Nine optional columns are padded. BillNumberId, BillDate, UserCode, FullName,
            // BillCode, BillName, Comment, BTypeId and Naddtotal are read without padding and must
            // come from the query.
            if (!BTypeARTotaltb.Columns.Contains("Nystotal"))
            {
                BTypeARTotaltb.Columns.Add("Nystotal", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("Addtotal"))
            {
                BTypeARTotaltb.Columns.Add("Addtotal", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("Rate"))
            {
                BTypeARTotaltb.Columns.Add("Rate", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("Rectotal"))
            {
                BTypeARTotaltb.Columns.Add("Rectotal", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("RedWord"))
            {
                BTypeARTotaltb.Columns.Add("RedWord", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("Cfullname"))
            {
                BTypeARTotaltb.Columns.Add("Cfullname", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("YPTotal"))
            {
                BTypeARTotaltb.Columns.Add("YPTotal", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("BillType"))
            {
                BTypeARTotaltb.Columns.Add("BillType", typeof(string));
            }
            if (!BTypeARTotaltb.Columns.Contains("BeforeData"))
            {
                BTypeARTotaltb.Columns.Add("BeforeData", typeof(string));
            }

            int num = BTypeARTotaltb.Rows.Count;
            // Uses the shared window: an empty list once the page starts past the data, otherwise
            // up to 18 rows on page 1 and up to 20 rows after that.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }

            for (int i = DownLimit; i < UpLimit; i++)
            {
                // BillType takes GetBillType's result directly, with no fallback to the raw code
                // as in GetStockDetailReport. Properties not assigned here, such as STypeID, stay
                // null.
                list.Add(new BTypeDetailReport()
                {
                    BillNumberId = BTypeARTotaltb.Rows[i]["BillNumberId"].ToString().Trim(),
                    BillDate = BTypeARTotaltb.Rows[i]["BillDate"].ToString().Trim(),
                    UserCode = BTypeARTotaltb.Rows[i]["UserCode"].ToString().Trim(),
                    FullName = BTypeARTotaltb.Rows[i]["FullName"].ToString().Trim(),
                    BillCode = BTypeARTotaltb.Rows[i]["BillCode"].ToString().Trim(),
                    BillType = DBUtility.Billtype.GetBillType(EditionName, BTypeARTotaltb.Rows[i]["BillType"].ToString().Trim()),
                    BillName = BTypeARTotaltb.Rows[i]["BillName"].ToString().Trim(),
                    Comment = BTypeARTotaltb.Rows[i]["Comment"].ToString().Trim(),
                    BtypeId = BTypeARTotaltb.Rows[i]["BTypeId"].ToString().Trim(),
                    Addtotal = BTypeARTotaltb.Rows[i]["Addtotal"].ToString().Trim(),
                    Naddtotal = BTypeARTotaltb.Rows[i]["Naddtotal"].ToString().Trim(),
                    Rectotal = BTypeARTotaltb.Rows[i]["Rectotal"].ToString().Trim(),
                    Nystotal = BTypeARTotaltb.Rows[i]["Nystotal"].ToString().Trim(),
                    Rate = BTypeARTotaltb.Rows[i]["Rate"].ToString().Trim(),
                    RedWord = BTypeARTotaltb.Rows[i]["RedWord"].ToString().Trim(),
                    Cfullname = BTypeARTotaltb.Rows[i]["Cfullname"].ToString().Trim(),
                    BeforeData = BTypeARTotaltb.Rows[i]["BeforeData"].ToString().Trim()
                });
            }
            return list;
        }
        #endregion

        #region 内部接口---供应商应付款详细明细表

        /// <summary>
        /// 供应商应付款详细明细表
        /// </summary>
        /// <returns></returns>
        public List<BTypeDetailReport> GetPayableListReport(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Payable counterpart of GetReceivableList, with the same paging and mapping, except
            // that Rate, RedWord and Cfullname are not set on the result.
            List<BTypeDetailReport> list = new List<BTypeDetailReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable BTypeAPTotaltb = new DataTable();
            BTypeAPTotaltb = bpi.GetPayableList(DbName, STypeID_, BeginDate, EndDate, BTypeID_);
            // Seven columns are padded. Naddtotal, Rectotal and BeforeData are read below without
            // padding, so the payable query must supply them.
            if (!BTypeAPTotaltb.Columns.Contains("Nystotal"))
            {
                BTypeAPTotaltb.Columns.Add("Nystotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("Addtotal"))
            {
                BTypeAPTotaltb.Columns.Add("Addtotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("Rate"))
            {
                BTypeAPTotaltb.Columns.Add("Rate", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("RedWord"))
            {
                BTypeAPTotaltb.Columns.Add("RedWord", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("Cfullname"))
            {
                BTypeAPTotaltb.Columns.Add("Cfullname", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("YPTotal"))
            {
                BTypeAPTotaltb.Columns.Add("YPTotal", typeof(string));
            }
            if (!BTypeAPTotaltb.Columns.Contains("BillType"))
            {
                BTypeAPTotaltb.Columns.Add("BillType", typeof(string));
            }
            int num = BTypeAPTotaltb.Rows.Count;
            // Page 1 maps rows 0 to 17, and page n maps rows 20(n-1)-2 to 20n-3, clamped to the
            // row count.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // The bill-type code is translated through the edition lookup, and every other
                // field is the trimmed cell text.
                list.Add(new BTypeDetailReport()
                {
                    BillNumberId = BTypeAPTotaltb.Rows[i]["BillNumberId"].ToString().Trim(),
                    BillDate = BTypeAPTotaltb.Rows[i]["BillDate"].ToString().Trim(),
                    UserCode = BTypeAPTotaltb.Rows[i]["UserCode"].ToString().Trim(),
                    FullName = BTypeAPTotaltb.Rows[i]["FullName"].ToString().Trim(),
                    BillCode = BTypeAPTotaltb.Rows[i]["BillCode"].ToString().Trim(),
                    BillType = DBUtility.Billtype.GetBillType(EditionName, BTypeAPTotaltb.Rows[i]["BillType"].ToString().Trim()),
                    BillName = BTypeAPTotaltb.Rows[i]["BillName"].ToString().Trim(),
                    Comment = BTypeAPTotaltb.Rows[i]["Comment"].ToString().Trim(),
                    BtypeId = BTypeAPTotaltb.Rows[i]["BTypeId"].ToString().Trim(),
                    Addtotal = BTypeAPTotaltb.Rows[i]["Addtotal"].ToString().Trim(),
                    Naddtotal = BTypeAPTotaltb.Rows[i]["Naddtotal"].ToString().Trim(),
                    Rectotal = BTypeAPTotaltb.Rows[i]["Rectotal"].ToString().Trim(),
                    Nystotal = BTypeAPTotaltb.Rows[i]["Nystotal"].ToString().Trim(),
                    BeforeData = BTypeAPTotaltb.Rows[i]["BeforeData"].ToString().Trim()
                });
            }
            return list;
        }
        #endregion

        #region 内部接口---客户应收/退货款详细明细表
        /// <summary>
        /// 用户应收款详细明细表
        /// </summary>
        /// <returns></returns>
        public List<BTypeDetailReport> GetReceivableListfz(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Builds a page of the receivable ledger with a running balance. The interface fills
            // dt1 through ref with an opening value, GetBillTypeName adds BillName to the detail
            // table, and each row in the page adds Rectotal minus Addtotal to the balance.
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            List<BTypeDetailReport> list = new List<BTypeDetailReport>();
            DataTable dt1 = new DataTable();
            // GetBillTypeName runs before the padding below. For the editions it lists, BillType
            // must therefore already be in the interface's table, because its lookups read that
            // column on every row.
            dt = GetBillTypeName(EditionName,bpi.GetReceivableListfz(DbName,STypeID_, BeginDate, EndDate, BTypeID_,ref dt1));
            if (!dt.Columns.Contains("BillType"))
            {
                dt.Columns.Add("BillType", typeof(string));
            }
            if (!dt.Columns.Contains("Addtotal"))
            {
                dt.Columns.Add("Addtotal", typeof(string));
            }
            if (!dt.Columns.Contains("Naddtotal"))
            {
                dt.Columns.Add("Naddtotal", typeof(string));
            }
            if (!dt.Columns.Contains("Rectotal"))
            {
                dt.Columns.Add("Rectotal", typeof(string));
            }
            if (!dt.Columns.Contains("Nystotal"))
            {
                dt.Columns.Add("Nystotal", typeof(string));
            }
            if (!dt.Columns.Contains("RedWord"))
            {
                dt.Columns.Add("RedWord", typeof(string));
            }
            if (!dt.Columns.Contains("Cfullname"))
            {
                dt.Columns.Add("Cfullname", typeof(string));
            }
            if (!dt.Columns.Contains("YPTotal"))
            {
                dt.Columns.Add("YPTotal", typeof(string));
            }
            if (!dt.Columns.Contains("YRTotal"))
            {
                dt.Columns.Add("YRTotal", typeof(string));
            }
            if (!dt.Columns.Contains("BeforeData"))
            {
                dt.Columns.Add("BeforeData", typeof(string));
            }
            int num = dt.Rows.Count;
            // Uses the same window as the other list methods, so the balance below covers at most
            // 18 rows on page 1 and at most 20 on later pages.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            // naddtotal is the sign-flipped first cell of dt1. It stays 0 when dt1 has no rows,
            // and an empty cell counts as 0.
            double naddtotal = 0;
            double Nystotal = 0;
            if (dt1.Rows.Count > 0)
            {
                //实际为负数
                naddtotal = -double.Parse(dt1.Rows[0][0].ToString().Trim().Equals("") ? "0" : dt1.Rows[0][0].ToString().Trim());
            }
            // The balance starts at 0 on each call and covers only the rows in this page, so page
            // 2 does not include the 18 rows of page 1. For example, Rectotal 100 with Addtotal 30
            // gives 70, and a next row with Addtotal 50 and an empty Rectotal gives 20.
            for (int i = DownLimit; i < UpLimit; i++)
            {
                // Empty cells parse as 0, while any other non-numeric text makes double.Parse
                // throw FormatException. Parsing follows the current culture.
                double rec = double.Parse(dt.Rows[i]["Rectotal"].ToString().Trim().Equals("")?"0":dt.Rows[i]["Rectotal"].ToString().Trim());
                double Add = double.Parse(dt.Rows[i]["Addtotal"].ToString().Trim().Equals("") ?"0":dt.Rows[i]["Addtotal"].ToString().Trim());
                Nystotal =  Nystotal + rec - Add;   
                // Looks up the display text from the untrimmed code in the BillType column.
                string aa = DBUtility.Billtype.GetBillType(EditionName, dt.Rows[i]["BillType"].ToString());
                // The output's Naddtotal carries the row's Rectotal value, and its Rectotal
                // carries the Addtotal value. Nystotal is the balance after this row, and every
                // item repeats the same BeforeData. BillName is empty for editions that
                // GetBillTypeName does not list.
                list.Add(new BTypeDetailReport()
                {
                    BillNumberId = dt.Rows[i]["BillNumberId"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                    Naddtotal = rec.ToString(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BillType = aa,
                    Rectotal = Add.ToString(),
                    Nystotal=Nystotal.ToString(),
                    BeforeData=naddtotal.ToString()
                });
            }
            return list;
        }
        /// <summary>
        /// 供应商应付款详细明细表
        /// </summary>
        /// <returns></returns>
        public List<BTypeDetailReport> GetPayableListfz(string EditionName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string CountNub, string DbName)
        {
            // Mirrors GetReceivableListfz for payables: the same opening value from dt1 and the
            // same balance per page, but each row moves the balance by Addtotal minus Rectotal.
            List<BTypeDetailReport> list = new List<BTypeDetailReport>();
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            DataTable dt1 = new DataTable();
            // BillName is filled by GetBillTypeName before the missing columns are padded.
            dt = GetBillTypeName(EditionName, bpi.GetPayableListfz(DbName ,STypeID_, BeginDate, EndDate, BTypeID_,ref dt1));
            if (!dt.Columns.Contains("BillType"))
            {
                dt.Columns.Add("BillType", typeof(string));
            }
            if (!dt.Columns.Contains("Addtotal"))
            {
                dt.Columns.Add("Addtotal", typeof(string));
            }
            if (!dt.Columns.Contains("Naddtotal"))
            {
                dt.Columns.Add("Naddtotal", typeof(string));
            }
            if (!dt.Columns.Contains("Rectotal"))
            {
                dt.Columns.Add("Rectotal", typeof(string));
            }
            if (!dt.Columns.Contains("Nystotal"))
            {
                dt.Columns.Add("Nystotal", typeof(string));
            }
            if (!dt.Columns.Contains("RedWord"))
            {
                dt.Columns.Add("RedWord", typeof(string));
            }
            if (!dt.Columns.Contains("Cfullname"))
            {
                dt.Columns.Add("Cfullname", typeof(string));
            }
            if (!dt.Columns.Contains("YPTotal"))
            {
                dt.Columns.Add("YPTotal", typeof(string));
            }
            if (!dt.Columns.Contains("YRTotal"))
            {
                dt.Columns.Add("YRTotal", typeof(string));
            }
            if (!dt.Columns.Contains("BeforeData"))
            {
                dt.Columns.Add("BeforeData", typeof(string));
            }
            int num = dt.Rows.Count;
            // Uses the shared window, and a non-integer CountNub throws FormatException before any
            // balance is computed.
            int DownLimit = int.Parse(CountNub); int UpLimit = 0;
            if (DownLimit == 1)
            {
                DownLimit = 0; UpLimit = 18;
            }
            else
            {
                UpLimit = 20 * DownLimit - 1 - 1; DownLimit = 20 * (DownLimit - 1) - 1 - 1;
            }
            if (DownLimit > num)
            {
                return list;
            }
            else
            {
                if (UpLimit > num)
                {
                    UpLimit = num;
                }
            }
            double naddtotal = 0;
            double Nystotal = 0;
            // The opening value is taken from the first row only, and any further rows in dt1 are
            // not read.
            if (dt1.Rows.Count > 0)
            {
                //实际为负数，作显示处理
                naddtotal = -double.Parse(dt1.Rows[0][0].ToString().Trim().Equals("") ? "0" : dt1.Rows[0][0].ToString().Trim());
            }
            for (int i = DownLimit; i < UpLimit; i++)
            {
                double rec = double.Parse(dt.Rows[i]["Rectotal"].ToString().Trim().Equals("") ? "0" : dt.Rows[i]["Rectotal"].ToString().Trim());
                double Add = double.Parse(dt.Rows[i]["Addtotal"].ToString().Trim().Equals("") ? "0" : dt.Rows[i]["Addtotal"].ToString().Trim());
                // For example, Addtotal 200 and Rectotal 50 leave a balance of 150, and a
                // following row with Rectotal 150 brings it to 0.
                Nystotal = Nystotal - rec + Add;   
                string aa = DBUtility.Billtype.GetBillType(EditionName, dt.Rows[i]["BillType"].ToString());
                // Unlike the receivable variant, Naddtotal carries Addtotal and Rectotal carries
                // Rectotal, each as the text of the parsed double.
                list.Add(new BTypeDetailReport()
                {
                    BillNumberId = dt.Rows[i]["BillNumberId"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                    Naddtotal = Add.ToString(),
                    BillName = dt.Rows[i]["BillName"].ToString().Trim(),
                    BillType = aa,
                    Rectotal = rec.ToString(),
                    Nystotal = Nystotal.ToString(),
                    BeforeData = naddtotal.ToString()
                });
            }
            return list;
        }
        /// <summary>
        /// Adds a BillName column to dt, fills it in place from each row's BillType code, and
        /// returns the same table. The column is added unconditionally, so a table that already has
        /// BillName makes Columns.Add throw DuplicateNameException.
        /// </summary>
        public DataTable GetBillTypeName(string EditionName, DataTable dt)
        {

                    dt.Columns.Add("BillName", typeof(string));
                    foreach (DataRow dr in dt.Rows)
                    {
                        // Only the five listed edition names get bill names. Any other edition
                        // leaves every BillName as DBNull, which later reads as an empty string.
                        switch (EditionName)
                        {

                            case "KZK":
                            case "hejj":
                            case "KZK2":
                            case "DPL":
                            case "四川强盛":
                                {
                                    // Codes are compared exactly, without trimming or case
                                    // folding, so "SELL " or "sell" matches nothing and that row's
                                    // BillName stays DBNull. Each of the twelve codes below maps
                                    // to one fixed name.
                                    if (dr["BillType"].ToString() == "SELL")
                                    {
                                        dr["BillName"] = "销售单";
                                    }
                                    else if (dr["BillType"].ToString() == "POD")
                                    {
                                        dr["BillName"] = "采购入库单";
                                    }
                                    else if (dr["BillType"].ToString() == "SOB")
                                    {
                                        dr["BillName"] = "销售退货单";
                                    }
                                    else if (dr["BillType"].ToString() == "POB")
                                    {
                                        dr["BillName"] = "采购退货单";
                                    }
                                    else if (dr["BillType"].ToString() == "COLC")
                                    {
                                        dr["BillName"] = "销售收款单";
                                    }
                                    else if (dr["BillType"].ToString() == "PAYM")
                                    {
                                        dr["BillName"] = "采购付款单";
                                    }
                                    else if (dr["BillType"].ToString() == "COLCZK")
                                    {
                                        dr["BillName"] = "促销赠送单";
                                    }
                                    else if (dr["BillType"].ToString() == "CTH")
                                    {
                                        dr["BillName"] = "促销退货单";
                                    }
                                    else if (dr["BillType"].ToString() == "RTH")
                                    {
                                        dr["BillName"] = "更换进货单";
                                    }
                                    else if (dr["BillType"].ToString() == "SORD")
                                    {
                                        dr["BillName"] = "更换退货单";
                                    }
                                    else if (dr["BillType"].ToString() == "TDIN")
                                    {
                                        dr["BillName"] = "桶点进货单";
                                    }
                                    else if (dr["BillType"].ToString() == "TDOUT")
                                    {
                                        dr["BillName"] = "桶点退货单";
                                    }
                                }
                            break;
                        }
                    }
                
            
            return dt;
        }
        #endregion
        /// <summary>
        /// 获取商品库存
        /// </summary>
        public HashObject GetPTypeCargoReport(Model.JsonClass.GetPTypeCargoReportObject back)
        {
            // Takes the whole request object. EditionName picks the interface, the object goes to
            // the query unchanged, and the one-based CountNub becomes the zero-based page index
            // for GetPageTable.
            BasePhoneInterface bpi = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
            DataTable dt = bpi.GetPTypeCargoReport(back);
            // CountNub 1 becomes page index 0. The parse and the paging run outside the try, so a
            // bad CountNub or a paging error escapes to the caller instead of becoming a "1"
            // reply.
            dt = GetPageTable(dt, int.Parse(back.CountNub) - 1);
            // Only building the reply is guarded. Success returns status "0" with the paged table,
            // and an exception while building it returns "1" with the exception's message.
            try
            {
                return BasePhoneInterface.ReturnModel("0", "", "",dt);
            }
            catch (Exception ex1)
            {
                return BasePhoneInterface.ReturnModel("1", "获取出错", ex1.Message, "");
            }
        }

        /// <summary>
        /// One item per row of GetStockARTotalReport's table. Every field is the trimmed text of
        /// the column with the same name.
        /// </summary>
        public class GetStockARTotalReports
        {
            public GetStockARTotalReports() { }
            public string Qty { get; set; }
            public string Total { get; set; }
            public string AccountTotal { get; set; }
            public string ARTotal { get; set; }
            public string APTotal { get; set; }
        }

        /// <summary>
        /// Filled by GetSaleTotalReport from the columns of the same name, one item per row, all as
        /// trimmed strings.
        /// </summary>
        public class GetSaleTotalReports
        {
            public GetSaleTotalReports() { }
            public string SaleCount { get; set; }
            public string SaleQty { get; set; }
            public string SaleTotal { get; set; }
            public string CollectionTotal { get; set; }
            public string PayTotal { get; set; }
            public string SaleProfit { get; set; }
        }

        /// <summary>
        /// Row shape for GetStockAreaReport and GetDelarsList. Sonnum is a string here, whereas
        /// StockReport holds it as an int.
        /// </summary>
        public class StockAreaReport
        {
            public StockAreaReport() { }
            public string PTypeID_ { get; set; }
            public string PTypeName { get; set; }
            public string KTypeID_ { get; set; }
            public string KTypeName { get; set; }
            public string Unit { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string ParID_ { get; set; }
            public string Sonnum { get; set; }
            public string BarCode { get; set; }
            public string ColorID { get; set; }
            public string ColorName { get; set; }
            public string SizeId { get; set; }
            public string SizeName { get; set; }
            public string AveTotal { get; set; }
            public string RetailPrice { get; set; }
        }

        /// <summary>
        /// Row shape for GetList and GetLinearList. Sonnum is an int parsed from the table, so
        /// building an item needs an integer Sonnum cell.
        /// </summary>
        public class StockReport
        {
            public StockReport() { }
            public string UserCode { get; set; }
            public string PTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public int Sonnum { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string PTypeName { get; set; }
            public string BarCode { get; set; }
            public string Unit { get; set; }
            public string Qty { get; set; }
            public string Unit1 { get; set; }
            public string Qty1 { get; set; }
            public string Price { get; set; }
            public string AveTotal { get; set; }
            public string RetailPrice { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// Filled by GetStockDetailReport: BillTypeID keeps the raw bill-type code, BillType holds
        /// its display text, and CostPrice comes from the Price column.
        /// </summary>
        public class StockDetailReport
        {
            public StockDetailReport() { }
            public string BillNumberId { get; set; }
            public string BillDate { get; set; }
            public string BillTypeID { get; set; }
            public string BillType { get; set; }
            public string BillName { get; set; }
            public string Rqty { get; set; }
            public string Cqty { get; set; }
            public string CostPrice { get; set; }
            public string BillCode { get; set; }
            public string Comment { get; set; }
            public string Ptypeid { get; set; }
            public string PuserCode { get; set; }
            public string Pfullname { get; set; }
            public string Stypeid { get; set; }
            public string Susercode { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string Sfullname { get; set; }
            public string BeforeData { get; set; }
        }

        /// <summary>
        /// Filled by GetStockCargoReport. PTypeCode is taken from the UserCode column, and the
        /// other fields from the columns of the same name.
        /// </summary>
        public class GetStockCargo
        {
            public GetStockCargo() { }
            public string CargoID { get; set; }
            public string CargoName { get; set; }
            public string PTypeID_ { get; set; }
            public string PTypeCode { get; set; }
            public string PTypeName { get; set; }
            public string Standard { get; set; }
            public string Type { get; set; }
            public string Area { get; set; }
            public string PerMitNo { get; set; }
            public string Vendor { get; set; }
            public string Qty { get; set; }
            public string Unit { get; set; }
            public string UQty { get; set; }
        }

        /// <summary>
        /// Filled by GetXNStockReport. Qty is the raw quantity text, and Qty1 is either the
        /// composed unit breakdown or the passed-through Qty1 column, depending on the edition
        /// name.
        /// </summary>
        public class GetXNStockReportt
        {
            public GetXNStockReportt() { }
            public string UserCode { get; set; }
            public string PTypeID_ { get; set; }
            public string ParID_ { get; set; }
            public int Sonnum { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string PTypeName { get; set; }
            public string Unit { get; set; }
            public string Qty { get; set; }
            public string Unit1 { get; set; }
            public string Qty1 { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
        }

        /// <summary>
        /// Filled by GetXNStockAreaReport, which sets PStandard and PType to empty strings on every
        /// item.
        /// </summary>
        public class GetXNStockAreaReportt
        {
            public GetXNStockAreaReportt() { }
            public string PTypeID_ { get; set; }
            public string PTypeName { get; set; }
            public string KTypeID_ { get; set; }
            public string KTypeName { get; set; }
            public string Unit { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string Qty { get; set; }
            public string Price { get; set; }
            public string Total { get; set; }
        }
    }
}
