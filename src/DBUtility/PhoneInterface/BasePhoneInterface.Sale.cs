using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Sales reports: sale lines, sums by product, warehouse, customer and employee, sale orders,
    /// the day's totals and expenses. Only posted bills count (Draft 0, RedWord 0); a return
    /// (179, 331) counts negative, so a sale return lowers a sale total. Filters passed empty
    /// select all. "j" is 0 for one row an item, otherwise one row a class (the item's ParId);
    /// NotZreo 1 drops rows whose sums are zero; sortid "1" sorts by amount, else by quantity.
    /// The Num arguments (PNum, BNum, ENum, KNum) are the accounting system's level markers and
    /// select nothing here.
    /// </summary>
    public partial class BasePhoneInterface
    {
        private const string SaleSign = "(case when b.VchType in (179, 331) then -1 else 1 end)";

        /// <summary>
        /// The posted bill lines of the given bill types that the filter parameters select
        /// (@begin, @end, @s branch, @k warehouse, @p product, @e employee, @b customer,
        /// @d department, @u operator): the product lines, and the account lines of money
        /// bills (442, 443, 360). Qty, Total and Cost carry the bill's sign.
        /// </summary>
        private static string SaleLines(string types)
        {
            return "select d.DetailId, d.Vchcode, d.PtypeId, d.AtypeId, d.ColorId, d.SizeId, d.Price, d.Discount, d.Comment, d.ToQty, "
                + "coalesce(nullif(d.KtypeId, ''), b.KtypeId) as KtypeId, b.BillCode, b.BillDate, b.VchType, b.BtypeId, b.EtypeId, b.DeliveryDate, "
                + SaleSign + " * abs(d.Qty) as Qty, " + SaleSign + " * abs(d.Total) as Total, " + SaleSign + " * abs(d.Qty) * d.CostPrice as Cost "
                + "from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode "
                + "where b.Draft = 0 and b.RedWord = 0 and b.VchType in (" + types + ") and (d.PtypeId <> '' or b.VchType in (442, 443, 360)) "
                + "and date(b.BillDate) between date(@begin) and date(@end) and (@s = '' or b.STypeId = @s) "
                + "and (@k = '' or coalesce(nullif(d.KtypeId, ''), b.KtypeId) = @k) and (@p = '' or d.PtypeId = @p) "
                + "and (@e = '' or b.EtypeId = @e) and (@b = '' or b.BtypeId = @b) and (@d = '' or b.DtypeId = @d) "
                + "and (@u = '' or b.InputNo = @u)";
        }

        /// <summary>
        /// The parameters of SaleLines, trimmed, null as empty, followed by the extra pairs.
        /// </summary>
        private static object[] SaleFilter(string begin, string end, string stype, string ktype, string ptype, string etype, string btype, string dtype, string user, params object[] extra)
        {
            List<object> pairs = new List<object>();
            string[] names = { "@begin", "@end", "@s", "@k", "@p", "@e", "@b", "@d", "@u" };
            string[] values = { begin, end, stype, ktype, ptype, etype, btype, dtype, user };
            for (int i = 0; i < names.Length; i++)
            {
                pairs.Add(names[i]);
                pairs.Add((values[i] ?? "").Trim());
            }
            pairs.AddRange(extra);
            return pairs.ToArray();
        }

        private static DataTable SaleQuery(string DbName, string sql, object[] pairs)
        {
            return SQLDBManger.getDbHelper(DbName).Query(sql, pairs).Tables[0];
        }

        /// <summary>
        /// Sales summed by one dimension (table, and the line column that names its row), as item
        /// or class rows; select renames the columns Id, ParId, Sonnum, Code, Name, Unit, Qty,
        /// Price, Total, MTotal, MlRate, Counts (and PStandard, PType for products).
        /// </summary>
        private static DataTable SaleSum(string DbName, string table, string key, string select, string sortid, int j, int NotZreo, object[] filter)
        {
            string extra = table == "ptype" ? "g.Unit1 as Unit, g.Standard as PStandard, g.Type as PType" : "'' as Unit";
            string sql = "select " + select + " from (select s.gid as Id, g.ParId as ParId, g.sonnum as Sonnum, g.UserCode as Code, g.FullName as Name, " + extra + ", "
                + "total(s.Qty) as Qty, total(s.Total) as Total, total(s.Total) - total(s.Cost) as MTotal, count(distinct s.BtypeId) as Counts, "
                + "case when total(s.Qty) <> 0 then round(total(s.Total) / total(s.Qty), 4) else 0 end as Price, "
                + "case when total(s.Total) <> 0 then round((total(s.Total) - total(s.Cost)) * 100 / total(s.Total), 2) else 0 end as MlRate "
                + "from (select l.*, case when @j = 0 then x.typeId else x.ParId end as gid from (" + SaleLines("177, 179") + ") l join " + table + " x on x.typeId = l." + key + ") s "
                + "left join " + table + " g on g.typeId = s.gid group by s.gid "
                + "having @nz = 0 or total(s.Qty) <> 0 or total(s.Total) <> 0) r "
                + "order by case when @sort = '1' then r.Total else r.Qty end desc, r.Code";
            List<object> pairs = new List<object>(filter) { "@j", j, "@nz", NotZreo, "@sort", (sortid ?? "").Trim() };
            return SaleQuery(DbName, sql, pairs.ToArray());
        }

        /// <summary>
        /// Sale and sale return lines: one row a bill line (perLine) or a bill and product, with
        /// colour and size, in area order (byArea) or by amount (sortid "1") or date.
        /// </summary>
        private static DataTable SaleDetail(string DbName, string sortid, bool perLine, bool byArea, int NotZreo, object[] filter)
        {
            string colour = perLine ? "l.ColorId as ColorID, l.SizeId as SizeID, c.ColorName, z.SizeName" : "'' as ColorID, '' as SizeID, '' as ColorName, '' as SizeName";
            string sql = "select " + colour + ", l.BillCode, l.BillDate, l.VchType as BillType, l.VchType as Type, "
                + "l.BtypeId as BTypeID_, bt.UserCode, bt.UserCode as BuserCode, bt.FullName as BTypeName, l.EtypeId as EtypeID, e.UserCode as EUserCode, e.FullName as EFullname, "
                + "l.PtypeId as PTypeID_, p.UserCode as PTypeCode, p.Area, p.Standard as PStandard, p.Type as PType, p.FullName as PTypeName, p.Unit1 as Unit, "
                + "total(l.Qty) as Qty, case when total(l.Qty) <> 0 then round(total(l.Total) / total(l.Qty), 4) else 0 end as Price, total(l.Total) as Total, "
                + "total(l.Total) - total(l.Cost) as MTotal, case when total(l.Total) <> 0 then round((total(l.Total) - total(l.Cost)) * 100 / total(l.Total), 2) else 0 end as MlRate "
                + "from (" + SaleLines("177, 179") + ") l left join ptype p on p.typeId = l.PtypeId left join btype bt on bt.typeId = l.BtypeId "
                + "left join employee e on e.typeId = l.EtypeId left join ColorType c on c.ColorId = l.ColorId left join SizeType z on z.SizeId = l.SizeId "
                + "group by " + (perLine ? "l.DetailId" : "l.Vchcode, l.PtypeId") + " having @nz = 0 or total(l.Qty) <> 0 "
                + "order by " + (byArea ? "p.Area, " : "") + "case when @sort = '1' then total(l.Total) end desc, l.BillDate, l.BillCode, min(l.DetailId)";
            List<object> pairs = new List<object>(filter) { "@nz", NotZreo, "@sort", (sortid ?? "").Trim() };
            return Billtype.GetBillTypeName(null, SaleQuery(DbName, sql, pairs.ToArray()));
        }

        /// <summary>
        /// Sale lines, one row a bill line.
        /// </summary>
        public DataTable GetSaleDetailReport(string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum, int NotZreo)
        {
            return SaleDetail(DbName, sortid, true, false, NotZreo, SaleFilter(BeginDate, EndDate, stypeid_, KTypeID_, PTypeID_, ETypeID, BTypeID_, "", UserId));
        }

        /// <summary>
        /// Sale lines flat: one row a bill and product, colours and sizes summed.
        /// </summary>
        public DataTable GetSaleDetaillxReport(string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            return SaleDetail(DbName, sortid, false, false, 0, SaleFilter(BeginDate, EndDate, stypeid_, KTypeID_, PTypeID_, ETypeID, BTypeID_, "", UserId));
        }

        /// <summary>
        /// Sale lines with colour and size, in order of the product's area.
        /// </summary>
        public DataTable GetFZSaleDetailReport(string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            return SaleDetail(DbName, sortid, true, true, 0, SaleFilter(BeginDate, EndDate, stypeid_, KTypeID_, PTypeID_, ETypeID, BTypeID_, "", UserId));
        }

        /// <summary>
        /// Sale lines flat (a bill and product a row), in order of the product's area.
        /// </summary>
        public DataTable GetFZSaleDetaillxReport(string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string ENum)
        {
            return SaleDetail(DbName, sortid, false, true, 0, SaleFilter(BeginDate, EndDate, stypeid_, KTypeID_, PTypeID_, ETypeID, BTypeID_, "", UserId));
        }

        /// <summary>
        /// Sale bills (177) of a period, newest first. State "1" selects posted bills, "0" drafts;
        /// BillCode matches a part of the code; PtypeID_ selects bills with a line of it;
        /// SaveBeginDate and SaveEnddate bound the save date when given.
        /// </summary>
        public DataTable GetFZFZGetBillCourse(string DbName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string LoginID, string StypeID_)
        {
            string sql = "select b.Vchcode as BillNumberId, b.VchType as BillTypeID, b.BillDate, b.BillCode, case when b.Draft = 0 then '1' else '0' end as BillType, "
                + "bt.UserCode as InputNO1, bt.FullName as InputName1, bt.UserCode as InputNO2, bt.FullName as InputName2, e.UserCode as InputNO3, e.FullName as InputName3, "
                + "b.KtypeId as KtypeID, k.FullName as KFullname, k2.UserCode as InputNO, k2.FullName as InputName, b.KtypeId2 as KtypeID2, k2.FullName as KFullname2, "
                + "(select total(abs(x.Qty)) from BillDetail x where x.Vchcode = b.Vchcode) as Qty, (select total(abs(x.Total)) from BillDetail x where x.Vchcode = b.Vchcode and x.PtypeId <> '') as Total, b.Comment as COMMENT, b.Summary, b.STypeId as STypeID_, st.FullName as STypeName "
                + "from BillIndex b left join btype bt on bt.typeId = b.BtypeId left join employee e on e.typeId = b.EtypeId left join stock k on k.typeId = b.KtypeId "
                + "left join stock k2 on k2.typeId = b.KtypeId2 left join Stype st on st.typeId = b.STypeId "
                + "where b.VchType = 177 and b.RedWord = 0 and date(b.BillDate) between date(@begin) and date(@end) "
                + "and (@state = '' or (case when b.Draft = 0 then '1' else '0' end) = @state) and (@e = '' or b.EtypeId = @e) "
                + "and (@code = '' or b.BillCode like '%' || @code || '%') and (@k = '' or b.KtypeId = @k) and (@k2 = '' or b.KtypeId2 = @k2) "
                + "and (@p = '' or exists (select 1 from BillDetail x where x.Vchcode = b.Vchcode and x.PtypeId = @p)) "
                + "and (@sb = '' or date(b.SaveDate) between date(@sb) and date(@se)) and (@u = '' or b.InputNo = @u) and (@s = '' or b.STypeId = @s) "
                + "order by b.BillDate desc, b.Vchcode desc";
            DataTable dt = SaleQuery(DbName, sql, SaleFilter(BeginDate, EndDate, StypeID_, KtypeID_, PtypeID_, EtypeID_, "", "", LoginID,
                "@state", (State ?? "").Trim(), "@code", (BillCode ?? "").Trim(), "@k2", (KtypeID2_ ?? "").Trim(), "@sb", (SaveBeginDate ?? "").Trim(), "@se", (SaveEnddate ?? "").Trim()));
            dt.Columns.Add("BillTypeName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["BillTypeName"] = Billtype.GetBillType(null, row["BillTypeID"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// The product lines of one bill: Price is after discount, RetailPrice before it.
        /// </summary>
        public DataTable GetFZFZGetBillCourseDetail(string DbName, string Vchcode)
        {
            string sql = "select d.DetailId as DlyOrder, d.Vchcode, d.PtypeId as PtypeID_, p.UserCode as PUserCode, p.FullName as Pfullname, "
                + "d.ColorId as ColorID, c.ColorName as colorname, d.SizeId as SizeID, z.SizeName as sizename, abs(d.Qty) as Qty, round(d.Price * d.Discount, 4) as Price, "
                + "d.Price as RetailPrice, round(abs(d.Qty) * d.Price, 2) as RetailTotal, abs(d.Total) as Total, d.Comment "
                + "from BillDetail d left join ptype p on p.typeId = d.PtypeId left join ColorType c on c.ColorId = d.ColorId left join SizeType z on z.SizeId = d.SizeId "
                + "where d.Vchcode = @v and d.PtypeId <> '' order by d.DetailId";
            return SaleQuery(DbName, sql, new object[] { "@v", (Vchcode ?? "").Trim() });
        }

        /// <summary>
        /// Sales by product.
        /// </summary>
        public DataTable GetPTypeSaleReport(string DbName, string sortid, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, int j, string UserId, string PNum, string BNum, string DTypeID_, string ENum, string KNum, int NotZreo)
        {
            return SaleSum(DbName, "ptype", "PtypeId", "Id as PTypeID, ParId as ParID, Sonnum, Code as PTypeCode, Name as PTypeName, Unit, Qty, Price as OPrice, Total as Amount, MTotal, PStandard, PType, MlRate",
                sortid, j, NotZreo, SaleFilter(BeginDate, EndDate, STypeID_, KTypeID_, PTypeID_, ETypeID, BTypeID_, DTypeID_, UserId));
        }

        /// <summary>
        /// Sales by warehouse.
        /// </summary>
        public DataTable GetKTypeSaleReport(string DbName, string sortid, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, int j, string UserId, string PNum, string BNum, string DTypeID_, string ENum, string KNum, int NotZreo)
        {
            return SaleSum(DbName, "stock", "KtypeId", "Id as KTypeID, ParId as ParID, Sonnum, Code as KTypeCode, Name as KTypeName, Qty, Price as OPrice, Total, MTotal, MlRate",
                sortid, j, NotZreo, SaleFilter(BeginDate, EndDate, STypeID_, KTypeID_, PTypeID_, ETypeID, BTypeID_, DTypeID_, UserId));
        }

        /// <summary>
        /// Sales by customer; Counts is the number of customers in the row.
        /// </summary>
        public DataTable GetBTypeSaleReport(string DbName, string sortid, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, int j, string UserId, string PNum, string BNum, string DTypeID_, string ENum, int NotZreo)
        {
            return SaleSum(DbName, "btype", "BtypeId", "Id as BTypeID_, ParId as ParID_, Sonnum, Code as BTypeCode, Name as BTypeName, Unit, Qty, Price, Total, MTotal, Counts, MlRate",
                sortid, j, NotZreo, SaleFilter(BeginDate, EndDate, STypeID_, KTypeID_, PTypeID_, ETypeID, BTypeID_, DTypeID_, UserId));
        }

        /// <summary>
        /// Sales by employee.
        /// </summary>
        public DataTable GetEmployeeSale(string DbName, string SortID, string STypeID_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId, string PNum, string BNum, string KNum, int j, string ENum)
        {
            return SaleSum(DbName, "employee", "EtypeId", "Id as ETypeID_, ParId as ParID_, Sonnum, Code as ETypeCode, Name as ETypeName, Qty as busqty, Price as busprice, Total, MTotal as busmTotal",
                SortID, j, 0, SaleFilter(BeginDate, EndDate, STypeID_, KTypeID_, PTypeID_, ETypeID, BTypeID_, "", UserId));
        }

        /// <summary>
        /// Sales by product between two dates, largest amount first; mAX is the largest amount.
        /// Cmode "1" withholds the amounts (Total and mAX empty).
        /// </summary>
        private static DataTable SaleByProduct(string DbName, string begin, string end, string stypeid, string Cmode, string Operatorid)
        {
            string sql = "select l.PtypeId as PTypeID_, p.FullName, total(l.Qty) as Qty, case when @c = '1' then '' else total(l.Total) end as Total, "
                + "case when @c = '1' then '' else max(total(l.Total)) over () end as mAX "
                + "from (" + SaleLines("177, 179") + ") l left join ptype p on p.typeId = l.PtypeId group by l.PtypeId order by total(l.Total) desc, p.UserCode";
            return SaleQuery(DbName, sql, SaleFilter(begin, end, stypeid, "", "", "", "", "", Operatorid, "@c", (Cmode ?? "").Trim()));
        }

        /// <summary>
        /// Today's sales by product for a branch and operator.
        /// </summary>
        public DataTable GetTodaySaleInfo(string DbName, string stypeid, string Cmode, string Operatorid)
        {
            string today = System.DateTime.Now.ToString("yyyy-MM-dd");
            return SaleByProduct(DbName, today, today, stypeid, Cmode, Operatorid);
        }

        /// <summary>
        /// This month's sales (from its first day to today) by product for a branch and operator.
        /// </summary>
        public DataTable GetMonthSaleInfo(string DbName, string StypeId, string Cmode, string Operatorid)
        {
            System.DateTime now = System.DateTime.Now;
            return SaleByProduct(DbName, now.ToString("yyyy-MM-01"), now.ToString("yyyy-MM-dd"), StypeId, Cmode, Operatorid);
        }

        /// <summary>
        /// Sale order lines (176) by product, or by product, colour and size, with the ordered,
        /// delivered and in-stock quantities. The delivery dates bound the order's DeliveryDate
        /// when given; NotZreo 1 drops rows with nothing left to deliver; t_o_t_a_l is the
        /// row count. Stock is the product's in the warehouse filter.
        /// </summary>
        private static DataTable SaleOrders(string DbName, bool byColour, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int NotZreo)
        {
            string colour = byColour ? "l.ColorId as ColorID, c.ColorName, l.SizeId as SizeID_, z.SizeName, " : "";
            string sql = "select o.*, count(*) over () as t_o_t_a_l from (select l.PtypeId as PTypeID_, p.UserCode as PUserCode, p.FullName as PFullName, p.Unit1 as Unit, " + colour
                + "(select total(g.Qty) from GoodsStocks g where g.PtypeId = l.PtypeId and (@k = '' or g.KtypeId = @k)) as StockQty, "
                + "(select total(g.Total) from GoodsStocks g where g.PtypeId = l.PtypeId and (@k = '' or g.KtypeId = @k)) as StockTotal, "
                + "total(l.Qty) as OrderQty, total(l.ToQty) as OrderToQty, total(l.Total) as OrderTotal, "
                + "case when total(l.Qty) <> 0 then round(total(l.ToQty) * 100 / total(l.Qty), 2) else 0 end as CompleteRate "
                + "from (" + SaleLines("176") + ") l left join ptype p on p.typeId = l.PtypeId "
                + (byColour ? "left join ColorType c on c.ColorId = l.ColorId left join SizeType z on z.SizeId = l.SizeId " : "")
                + "where (@jb = '' or date(l.DeliveryDate) between date(@jb) and date(@je)) "
                + "group by l.PtypeId" + (byColour ? ", l.ColorId, l.SizeId" : "") + " having @nz = 0 or total(l.Qty) > total(l.ToQty)) o "
                + "order by o.PUserCode" + (byColour ? ", o.ColorID, o.SizeID_" : "");
            return SaleQuery(DbName, sql, SaleFilter(BeginDate, EndDate, STypeID_, KTypeID_, PTypeID_, ETypeID_, BTypeID_, "", LoginID,
                "@jb", (JHBeginDate ?? "").Trim(), "@je", (JHEndDate ?? "").Trim(), "@nz", NotZreo));
        }

        /// <summary>
        /// Sale orders summed by product. CountNub and j are not used: the caller pages.
        /// </summary>
        public DataTable GetSaleOrderPTypeSumReport(string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo, int j)
        {
            return SaleOrders(DbName, false, LoginID, BeginDate, EndDate, JHBeginDate, JHEndDate, STypeID_, KTypeID_, BTypeID_, ETypeID_, PTypeID_, NotZreo);
        }

        /// <summary>
        /// Sale orders by product, colour and size. CountNub and j are not used: the caller pages.
        /// </summary>
        public DataTable GetSaleOrderPTypeDetailReport(string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo, int j)
        {
            return SaleOrders(DbName, true, LoginID, BeginDate, EndDate, JHBeginDate, JHEndDate, STypeID_, KTypeID_, BTypeID_, ETypeID_, PTypeID_, NotZreo);
        }

        /// <summary>
        /// The sums of the trading and money bills named in TodayDataa, over the lines l.
        /// </summary>
        private const string SaleDayTotals = "total(case when l.VchType in (177, 179) then l.Total end) as xiaoshoutotal, total(case when l.VchType in (177, 179) then l.Qty end) as shiji, "
            + "total(case when l.VchType in (329, 331) then l.Qty end) as rukushu, total(case when l.VchType in (329, 331) then l.Total end) as ruku, "
            + "total(case when l.VchType = 179 then -l.Qty end) as tuihuo, total(case when l.VchType = 179 then -l.Total end) as tuihuoTotal, "
            + "total(case when l.VchType = 331 then -l.Qty end) as kuibu, total(case when l.VchType = 331 then -l.Total end) as BuyBackTotal, "
            + "total(case when l.VchType = 443 then l.Total end) as Paymoney, total(case when l.VchType = 442 then l.Total end) as CollectTotal, "
            + "total(case when l.VchType = 360 then l.Total end) as FeiyongTotal";

        /// <summary>
        /// One row of a branch's totals between two dates: sales and purchases net of their
        /// returns (xiaoshoutotal, shiji, ruku, rukushu), the returns alone (tuihuo, tuihuoTotal,
        /// kuibu, BuyBackTotal), payments (443), collections (442) and expenses (360).
        /// </summary>
        public DataTable TodayDataa(string DbName, string stypeid, string StartTime, string EndTime)
        {
            string sql = "select " + SaleDayTotals + " from (" + SaleLines("177, 179, 329, 331, 442, 443, 360") + ") l";
            return SaleQuery(DbName, sql, SaleFilter(StartTime, EndTime, stypeid, "", "", "", "", "", ""));
        }

        /// <summary>
        /// The totals by warehouse and day. RealTotal is the net sale total when Type is "0",
        /// else the money collected. atypDt holds the collections (442) by warehouse, day and
        /// account; atypQtyDt the accounts in it.
        /// </summary>
        public DataTable GetListFZ(string DbName, string editionname, string stypeid, string StartTime, string EndTime, string Type, string LoginID, out DataTable atypQtyDt, out DataTable atypDt)
        {
            object[] filter = SaleFilter(StartTime, EndTime, stypeid, "", "", "", "", "", LoginID, "@type", (Type ?? "").Trim());
            string sql = "select r.*, case when @type = '0' then r.xiaoshoutotal else r.CollectTotal end as RealTotal, r.xiaoshoutotal as SaleTotal, r.shiji as SaleQty, "
                + "r.rukushu as BuyQty, r.ruku as BuyTotal, r.tuihuo as SaleBackQty, r.tuihuoTotal as SaleBackTotal, r.kuibu as BuyBackQty "
                + "from (select l.KtypeId as ktypeid, k.FullName as KtypeName, date(l.BillDate) as BillDate, " + SaleDayTotals
                + " from (" + SaleLines("177, 179, 329, 331, 442") + ") l left join stock k on k.typeId = l.KtypeId group by l.KtypeId, date(l.BillDate)) r order by r.BillDate, r.ktypeid";
            DataTable dt = SaleQuery(DbName, sql, filter);
            atypDt = SaleQuery(DbName, "select l.KtypeId as ktypeid, date(l.BillDate) as BillDate, l.AtypeId as ATypeID_, a.FullName as ATypeName, total(l.Total) as Total "
                + "from (" + SaleLines("442") + ") l left join atype a on a.typeId = l.AtypeId where l.AtypeId <> '' "
                + "group by l.KtypeId, date(l.BillDate), l.AtypeId order by l.AtypeId", filter);
            atypDt.DefaultView.Sort = "ATypeID_";
            atypQtyDt = atypDt.DefaultView.ToTable(true, "ATypeID_", "ATypeName");
            return dt;
        }

        /// <summary>
        /// Expenses (360) by account between two dates, for a branch, employee, account and
        /// operator.
        /// </summary>
        public DataTable GetCostReport(string DbName, string STypeid, string StartTime, string EndTime, string Etypeid_, string ATypeID_, string loginid)
        {
            string sql = "select l.AtypeId as ATypeID_, a.UserCode as Usercode, a.FullName as Atypename, a.ParId as Parid_, a.sonnum as Sonnum, total(l.Total) as Total "
                + "from (" + SaleLines("360") + ") l left join atype a on a.typeId = l.AtypeId where l.AtypeId <> '' and (@a = '' or l.AtypeId = @a) "
                + "group by l.AtypeId order by a.UserCode, l.AtypeId";
            return SaleQuery(DbName, sql, SaleFilter(StartTime, EndTime, STypeid, "", "", Etypeid_, "", "", loginid, "@a", (ATypeID_ ?? "").Trim()));
        }
    }
}
