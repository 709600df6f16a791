using System.Data;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Stock and account reports. Stock is read from GoodsStocks (by warehouse) and CargoStocks
    /// (by cargo location); movements and accounts from the posted, not cancelled bills
    /// (BillIndex, BillDetail). An empty filter selects all. The callers page the tables, so
    /// every query returns all its rows. UserId and j carry no filter here: the service keeps
    /// no per-user rights on stock, and the row order is fixed.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>Posted bills that are not cancelled (alias b).</summary>
        private const string StockPosted = "b.Draft = 0 and b.RedWord = 0";

        /// <summary>Sale and purchase orders: they hold goods for later and move no stock.</summary>
        private const string StockOrderTypes = "176, 328";

        /// <summary>Warehouse (@k) and branch (@s) filters on stock rows of the alias.</summary>
        private static string StockWhereK(string alias)
        {
            return "(@k = '' or " + alias + ".KtypeId = @k) and (@s = '' or " + alias + ".KtypeId in (select typeId from stock where STypeId = @s))";
        }

        private static DataTable StockTable(string DbName, string sql, params object[] parms)
        {
            for (int i = 1; i < parms.Length; i += 2)
            {
                if (parms[i] == null) parms[i] = "";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql, parms).Tables[0];
        }

        /// <summary>The parent of a tree's top rows when none is given.</summary>
        private static string StockRoot(string id)
        {
            return string.IsNullOrEmpty(id) ? "00000" : id;
        }

        /// <summary>
        /// The tree of a table under @sort: down(id) holds @sort and all below it; sub(root, id)
        /// pairs each listed row (the children of @sort, or in a flat list the leaves below it)
        /// with itself and every row below it.
        /// </summary>
        private static string StockTreeCte(string table, bool linear)
        {
            return "with recursive down(id) as (select @sort union all select x.typeId from " + table + " x join down on x.ParId = down.id), "
                + "sub(root, id) as (select typeId, typeId from " + table + " where deleted = 0 and "
                + (linear ? "sonnum = 0 and typeId in (select id from down)" : "ParId = @sort")
                + " union all select sub.root, x.typeId from sub join " + table + " x on x.ParId = sub.id where x.deleted = 0) ";
        }

        /// <summary>
        /// Stock rows (KtypeId, PtypeId, Qty, StockQty, Total). Available stock adds what is left
        /// to deliver (Qty - ToQty) of the posted, unfinished orders: purchase orders raise Qty,
        /// sale orders lower it.
        /// </summary>
        private static string StockSource(bool available)
        {
            string sql = "select KtypeId, PtypeId, Qty, Qty as StockQty, Total from GoodsStocks";
            if (available)
            {
                sql += " union all select d.KtypeId, d.PtypeId, case d.VchType when 328 then 1 else -1 end * (abs(d.Qty) - d.ToQty), 0, 0"
                    + " from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode where d.VchType in (" + StockOrderTypes + ") and " + StockPosted + " and b.OrderOver = 0";
            }
            return sql;
        }

        /// <summary>A product's base (u1), inner (u2) and package (u3) units.</summary>
        private static string StockUnitJoins(string id)
        {
            return " left join PtypeUnit u1 on u1.PtypeId = " + id + " and u1.UnitId = 1"
                + " left join PtypeUnit u2 on u2.PtypeId = " + id + " and u2.UnitId = 2"
                + " left join PtypeUnit u3 on u3.PtypeId = " + id + " and u3.UnitId = 3";
        }

        /// <summary>
        /// Adds to the rows of inner (PTypeID, BaseUnit, Qty, StockQty, StockTotal) the units,
        /// Qty1 in the largest unit (Unit1), the average price and the value: of the stock held,
        /// or for available stock of Qty at that price.
        /// </summary>
        private static string StockPriced(string inner, bool available, string orderBy)
        {
            return "select t.*, ifnull(u1.UnitName, t.BaseUnit) as Unit, u1.UnitName as UUnitName, u2.UnitName as UInnername, u2.URate as Innerquantity,"
                + " u3.UnitName as UPackagename, u3.URate as Packagequantity, ifnull(u3.UnitName, u2.UnitName) as Unit1, round(t.Qty / ifnull(u3.URate, u2.URate), 2) as Qty1,"
                + " case when t.StockQty <> 0 then round(t.StockTotal / t.StockQty, 4) else 0 end as Price, "
                + (available ? "case when t.StockQty <> 0 then round(t.Qty * t.StockTotal / t.StockQty, 2) else 0 end" : "t.StockTotal") + " as Total"
                + " from (" + inner + ") t" + StockUnitJoins("t.PTypeID") + " order by " + orderBy;
        }

        /// <summary>
        /// Stock by product under SortID: the children with the sums of their subtrees, or flat,
        /// the products below it. A product filter keeps the rows that hold the product.
        /// </summary>
        private static DataTable StockTree(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, bool notZero, bool available, bool linear)
        {
            string inner = "select p.UserCode, p.typeId as PTypeID, p.ParId as ParID, p.sonnum as Sonnum, p.FullName as PTypeName, p.Standard as PStandard, p.Type as PType,"
                + " p.BarCode, p.Unit1 as BaseUnit, ifnull(sum(s.Qty), 0) as Qty, ifnull(sum(s.StockQty), 0) as StockQty, ifnull(sum(s.Total), 0) as StockTotal"
                + " from ptype p join sub on sub.root = p.typeId left join (" + StockSource(available) + ") s on s.PtypeId = sub.id and (@p = '' or s.PtypeId = @p) and " + StockWhereK("s")
                + " group by p.typeId having (@p = '' or max(sub.id = @p) = 1)" + (notZero ? " and ifnull(sum(s.Qty), 0) <> 0" : "");
            return StockTable(DbName, StockTreeCte("ptype", linear) + StockPriced(inner, available, "t.UserCode"),
                "@sort", StockRoot(SortID), "@p", PTypeID_, "@k", KTypeID_, "@s", STypeID_);
        }

        /// <summary>
        /// Stock by product and warehouse, for the products under SortID; with a cargo location,
        /// the products held there; with a dealer's log-in (not null), the dealer's warehouses.
        /// </summary>
        private static DataTable StockArea(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, bool notZero, bool available, string CargoID, string dealerLogin)
        {
            string inner = "select p.typeId as PTypeID, p.FullName as PTypeName, p.UserCode, p.ParId as ParID, p.sonnum as Sonnum, p.BarCode, p.Standard as PStandard, p.Type as PType,"
                + " p.Unit1 as BaseUnit, k.typeId as KTypeID, k.FullName as KTypeName, sum(s.Qty) as Qty, sum(s.StockQty) as StockQty, sum(s.Total) as StockTotal"
                + " from (" + StockSource(available) + ") s join ptype p on p.typeId = s.PtypeId join stock k on k.typeId = s.KtypeId"
                + " where p.deleted = 0 and p.typeId in (select id from down) and (@p = '' or p.typeId = @p) and " + StockWhereK("s")
                + " and (@cargo = '' or exists (select 1 from CargoStocks c join Cargo g on g.CargoID = c.CargoID where c.CargoID = @cargo and c.PtypeId = s.PtypeId and g.KtypeId = s.KtypeId))"
                + (dealerLogin != null ? " and k.DealerBtypeId <> '' and k.DealerBtypeId = (select BTypeID from Belrator_DealersUser where LoginID = @login)" : "")
                + " group by p.typeId, k.typeId" + (notZero ? " having sum(s.Qty) <> 0" : "");
            return StockTable(DbName, StockTreeCte("ptype", false) + StockPriced(inner, available, "t.UserCode, t.KTypeID"),
                "@sort", StockRoot(SortID), "@p", PTypeID_, "@k", KTypeID_, "@s", STypeID_, "@cargo", CargoID, "@login", dealerLogin);
        }

        /// <summary>
        /// Stock by cargo location; UQty is the quantity in the product's largest unit.
        /// </summary>
        private static DataTable StockCargo(string DbName, string KTypeID_, string CargoID, string PTypeID_)
        {
            return StockTable(DbName, "select c.CargoID, c.CargoName, c.KtypeId as KTypeID, ifnull(k.FullName, '') as KTypeName, p.typeId as PTypeID, p.UserCode, p.FullName as PTypeName,"
                + " p.Standard, p.Type, p.Area, p.PerMitNo, p.Vendor, cs.Qty, ifnull(u1.UnitName, p.Unit1) as Unit, round(cs.Qty / ifnull(u3.URate, ifnull(u2.URate, 1)), 2) as UQty"
                + " from CargoStocks cs join Cargo c on c.CargoID = cs.CargoID join ptype p on p.typeId = cs.PtypeId left join stock k on k.typeId = c.KtypeId" + StockUnitJoins("p.typeId")
                + " where (@k = '' or c.KtypeId = @k) and (@cargo = '' or c.CargoID = @cargo) and (@p = '' or p.typeId = @p) order by c.CargoID, p.UserCode",
                "@k", KTypeID_, "@cargo", CargoID, "@p", PTypeID_);
        }

        /// <summary>
        /// m: the posted bills on customers' accounts of customer @b and branch @s, with Inc, what
        /// the bill adds to the account (incType; decType takes it back), and Paid: a paidType
        /// bill, or the money paid on the bill itself (its account lines; decType pays back).
        /// </summary>
        private static string StockAccountCte(int incType, int decType, int paidType)
        {
            return "with m as (select b.Vchcode as BillNumberId, b.BillDate, t.UserCode, t.FullName, b.BillCode, b.VchType as BillType, b.Comment, b.BtypeId as BTypeId,"
                + " b.RedWord, b.EtypeId as ETypeID, ifnull(e.FullName, '') as Cfullname,"
                + " case b.VchType when " + incType + " then b.Total when " + decType + " then -b.Total else 0 end as Inc,"
                + " case b.VchType when " + paidType + " then b.Total when " + decType + " then -1 else 1 end"
                + " * (case b.VchType when " + paidType + " then 1 else (select ifnull(sum(d.Total), 0) from BillDetail d where d.Vchcode = b.Vchcode and d.AtypeId <> '') end) as Paid"
                + " from BillIndex b join btype t on t.typeId = b.BtypeId left join employee e on e.typeId = b.EtypeId"
                + " where " + StockPosted + " and b.VchType in (" + incType + ", " + decType + ", " + paidType + ") and (@b = '' or b.BtypeId = @b) and (@s = '' or b.STypeId = @s)) ";
        }

        /// <summary>
        /// An account's bills in the dates: Addtotal (added), Rectotal (paid), Naddtotal (the
        /// change), BeforeData (the balance before BeginDate) and Nystotal (the balance after the
        /// bill), by customer; BillName names the bill type.
        /// </summary>
        private static DataTable StockAccountList(string DbName, int incType, int decType, int paidType, string STypeID_, string BeginDate, string EndDate, string BTypeID_)
        {
            string sql = StockAccountCte(incType, decType, paidType)
                + "select x.*, x.BeforeData + sum(x.Naddtotal) over (partition by x.BTypeId order by x.BillDate, x.BillNumberId) as Nystotal from ("
                + "select m.*, m.Inc as Addtotal, m.Paid as Rectotal, m.Inc - m.Paid as Naddtotal,"
                + " (select ifnull(sum(o.Inc - o.Paid), 0) from m o where o.BTypeId = m.BTypeId and date(o.BillDate) < date(@begin)) as BeforeData"
                + " from m where date(m.BillDate) between date(@begin) and date(@end)) x order by x.BTypeId, x.BillDate, x.BillNumberId";
            DataTable dt = StockTable(DbName, sql, "@b", BTypeID_, "@s", STypeID_, "@begin", BeginDate, "@end", EndDate);
            return Billtype.GetBillTypeName("", dt);
        }

        /// <summary>
        /// An account's bills in the dates, the added amount as incAs and the paid one as paidAs
        /// (no BillName: the caller names the types); dt1 gets the balance before BeginDate with
        /// its sign turned (paid less added), as the callers read it, and no row when it is 0.
        /// </summary>
        private static DataTable StockAccountListfz(string DbName, int incType, int decType, int paidType, string STypeID_, string BeginDate, string EndDate, string BTypeID_, string incAs, string paidAs, ref DataTable dt1)
        {
            string cte = StockAccountCte(incType, decType, paidType);
            dt1 = StockTable(DbName, cte + "select sum(Paid - Inc) as BeforeData from m where date(BillDate) < date(@begin) having ifnull(sum(Paid - Inc), 0) <> 0",
                "@b", BTypeID_, "@s", STypeID_, "@begin", BeginDate);
            return StockTable(DbName, cte + "select BillNumberId, BillDate, BillCode, Comment, BillType, BTypeId, Inc as " + incAs + ", Paid as " + paidAs
                + " from m where date(BillDate) between date(@begin) and date(@end) order by BillDate, BillNumberId",
                "@b", BTypeID_, "@s", STypeID_, "@begin", BeginDate, "@end", EndDate);
        }

        /// <summary>
        /// Receivable and payable balances (btype.ArTotal, ApTotal) by customer under BTypeID_:
        /// the children with the sums of their subtrees, or flat, the customers below it; only
        /// customers of branch @s whose code or name holds @bn count.
        /// </summary>
        private static DataTable StockBTypeTotals(string DbName, string STypeID_, string BTypeID_, string BNum, bool linear, bool notZero)
        {
            const string leaf = "(l.sonnum = 0 and (@s = '' or l.STypeId = @s) and (@bn = '' or l.UserCode like '%' || @bn || '%' or l.FullName like '%' || @bn || '%'))";
            string sql = StockTreeCte("btype", linear)
                + "select p.typeId as BTypeID, p.ParId as ParID, p.sonnum as Sonnum, p.FullName as BTypeName, p.UserCode,"
                + " sum(case when " + leaf + " then l.ArTotal else 0 end) as ARTotal, sum(case when " + leaf + " then l.ApTotal else 0 end) as APTotal"
                + " from btype p join sub on sub.root = p.typeId join btype l on l.typeId = sub.id group by p.typeId having max(" + leaf + ") = 1"
                + (notZero ? " and (ARTotal <> 0 or APTotal <> 0)" : "") + " order by p.UserCode";
            return StockTable(DbName, sql, "@sort", StockRoot(BTypeID_), "@s", STypeID_, "@bn", BNum);
        }

        /// <summary>
        /// An employee's (id or name; empty: all) sales (177 less returns 179) and collections
        /// (442) by customer up to edate, with NoCollectTotal, the part not collected; onlyOpen
        /// keeps the customers who still owe, otherwise those who paid.
        /// </summary>
        private static DataTable StockEmployeeCollect(string ename, string edate, string DbName, bool onlyOpen)
        {
            string sql = StockAccountCte(177, 179, 442)
                + "select BTypeId as BTypeID, UserCode, FullName as BTypeName, ETypeID, Cfullname as ETypeName, sum(Inc) as SaleTotal, sum(Paid) as CollectTotal,"
                + " sum(Inc) - sum(Paid) as NoCollectTotal from m where (@e = '' or ETypeID = @e or Cfullname = @e) and date(BillDate) <= date(@d)"
                + " group by BTypeId, ETypeID having " + (onlyOpen ? "sum(Inc) - sum(Paid) > 0" : "sum(Paid) <> 0") + " order by ETypeID, UserCode";
            return StockTable(DbName, sql, "@b", "", "@s", "", "@e", ename, "@d", edate);
        }

        /// <summary>
        /// The in-and-out lines of products under SortID in the dates (Rqty in, Cqty out), with
        /// BeforeData, the product's stock from the bills before BeginDate.
        /// </summary>
        public DataTable GetStockDetailReport(string DbName, string SortID, string BeginDate, string EndDate, string PTypeID_, string BTypeID_, string ETypeID_, string KTypeID_, string STypeID_, string UserId)
        {
            string moves = "d.PtypeId <> '' and d.Qty <> 0 and d.VchType not in (" + StockOrderTypes + ") and " + StockPosted + " and (@k = '' or d.KtypeId = @k) and (@s = '' or b.STypeId = @s)";
            string sql = StockTreeCte("ptype", false)
                + "select b.Vchcode as BillNumberId, b.BillDate, b.VchType as BillType, case when d.Qty > 0 then d.Qty else 0 end as Rqty, case when d.Qty < 0 then -d.Qty else 0 end as Cqty,"
                + " case when d.CostPrice <> 0 then d.CostPrice else d.Price end as Price, b.BillCode, b.Comment, p.typeId as PTypeID, p.UserCode as PuserCode, p.FullName as Pfullname,"
                + " p.Standard as PStandard, p.Type as PType, b.STypeId as STypeID, ifnull(s.UserCode, '') as Susercode, ifnull(s.FullName, '') as Sfullname,"
                + " (select ifnull(sum(d.Qty), 0) from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode where d.PtypeId = p.typeId and " + moves + " and date(b.BillDate) < date(@begin)) as BeforeData"
                + " from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode join ptype p on p.typeId = d.PtypeId left join Stype s on s.typeId = b.STypeId"
                + " where " + moves + " and p.typeId in (select id from down) and (@p = '' or d.PtypeId = @p) and (@b = '' or b.BtypeId = @b) and (@e = '' or b.EtypeId = @e)"
                + " and date(b.BillDate) between date(@begin) and date(@end) order by b.BillDate, b.Vchcode, d.DetailId";
            DataTable dt = StockTable(DbName, sql, "@sort", StockRoot(SortID), "@p", PTypeID_, "@b", BTypeID_, "@e", ETypeID_, "@k", KTypeID_, "@s", STypeID_, "@begin", BeginDate, "@end", EndDate);
            return Billtype.GetBillTypeName("", dt);
        }

        /// <summary>Stock by product, as a tree under SortID; NotZreo 1 leaves out zero stock.</summary>
        public DataTable GetStockReport(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, int j, string UserId, int NotZreo)
        {
            return StockTree(DbName, SortID, KTypeID_, PTypeID_, STypeID_, NotZreo == 1, false, false);
        }

        /// <summary>Stock by product, flat: the products under SortID; NotZreo 1 leaves out zero stock.</summary>
        public DataTable GetLinearList(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, int j, string UserId, string DbName, int NotZreo)
        {
            return StockTree(DbName, SortID, KTypeID_, PTypeID_, STypeID_, NotZreo == 1, false, true);
        }

        /// <summary>
        /// One row: stock quantity and value (warehouse, branch), the balance of the accounting
        /// items (AccountTotal) and the receivable and payable totals of the branch's customers.
        /// </summary>
        public DataTable GetStockARTotalReport(string DbName, string stypeid, string KTypeID_, string Loginid)
        {
            string sql = "select ifnull(sum(g.Qty), 0) as Qty, ifnull(sum(g.Total), 0) as Total,"
                + " (select ifnull(sum(Total), 0) from atype where sonnum = 0 and deleted = 0) as AccountTotal,"
                + " (select ifnull(sum(ArTotal), 0) from btype where sonnum = 0 and deleted = 0 and (@s = '' or STypeId = @s)) as ARTotal,"
                + " (select ifnull(sum(ApTotal), 0) from btype where sonnum = 0 and deleted = 0 and (@s = '' or STypeId = @s)) as APTotal"
                + " from GoodsStocks g where " + StockWhereK("g");
            return StockTable(DbName, sql, "@s", stypeid, "@k", KTypeID_);
        }

        /// <summary>
        /// One row for the branch's bills in the dates: sale bills, quantity and amount (returns
        /// taken off; line totals are positive), collections, payments and the profit over cost.
        /// </summary>
        public DataTable GetSaleTotalReport(string DbName, string stypeid, string BeginDate, string EndDate)
        {
            string bills = " from BillIndex b where " + StockPosted + " and (@s = '' or b.STypeId = @s) and date(b.BillDate) between date(@begin) and date(@end) and b.VchType";
            string lines = " from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode where d.PtypeId <> '' and " + StockPosted
                + " and (@s = '' or b.STypeId = @s) and date(b.BillDate) between date(@begin) and date(@end) and d.VchType in (177, 179)";
            string sql = "select (select count(*)" + bills + " = 177) as SaleCount,"
                + " (select ifnull(sum(-d.Qty), 0)" + lines + ") as SaleQty,"
                + " (select ifnull(sum(case b.VchType when 179 then -b.Total else b.Total end), 0)" + bills + " in (177, 179)) as SaleTotal,"
                + " (select ifnull(sum(b.Total), 0)" + bills + " = 442) as CollectionTotal,"
                + " (select ifnull(sum(b.Total), 0)" + bills + " = 443) as PayTotal,"
                + " (select ifnull(sum(case d.VchType when 179 then -d.Total else d.Total end + d.Qty * d.CostPrice), 0)" + lines + ") as SaleProfit";
            return StockTable(DbName, sql, "@s", stypeid, "@begin", BeginDate, "@end", EndDate);
        }

        /// <summary>Stock by cargo location of a warehouse.</summary>
        public DataTable GetStockCargoReport(string DbName, string KTypeID_, string LoginID, string CargoID)
        {
            return StockCargo(DbName, KTypeID_, CargoID, "");
        }

        /// <summary>A product's stock by cargo location (all rows; the caller pages them).</summary>
        public DataTable GetPTypeCargoReport(GetPTypeCargoReportObject back)
        {
            return StockCargo(back.DbName, back.KTypeID_, "", back.PTypeID_);
        }

        /// <summary>Stock by product and warehouse; NotZreo "1" leaves out zero stock.</summary>
        public DataTable GetStockAreaReport(string DbName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string NotZreo, string UserId, string CargoID)
        {
            return StockArea(DbName, SortID, KTypeID_, PTypeID_, STypeID_, NotZreo == "1", false, CargoID, null);
        }

        /// <summary>The stock in the warehouses of the dealer logged in as LoginID.</summary>
        public DataTable GetDelarsList(string EditionName, string SortID, string KTypeID_, string PTypeID_, string STypeID_, string LoginID, string DbName)
        {
            return StockArea(DbName, SortID, KTypeID_, PTypeID_, STypeID_, false, false, "", LoginID ?? "");
        }

        /// <summary>
        /// Available stock (with open orders) by product, as a tree under SortID; NotZreo
        /// "1" leaves out zero rows. Reserved ("0" from the caller) is not read.
        /// </summary>
        public DataTable GetXNStockReport(string DbName, string SortID, string STypeID_, string KTypeID_, string PTypeID_, int j, string UserId, string NotZreo, string Reserved)
        {
            return StockTree(DbName, SortID, KTypeID_, PTypeID_, STypeID_, NotZreo == "1", true, false);
        }

        /// <summary>
        /// Available stock by product and warehouse; NotZreo "1" leaves out zero rows. Reserved
        /// ("0" from the caller) is not read.
        /// </summary>
        public DataTable GetXNStockAreaReport(string DbName, string SortID, string STypeID_, string KTypeID_, string PTypeID_, string NotZreo, string Reserved, string LoginID)
        {
            return StockArea(DbName, SortID, KTypeID_, PTypeID_, STypeID_, NotZreo == "1", true, "", null);
        }

        /// <summary>An employee's sales and collections by customer up to edate, where collected.</summary>
        public DataTable GetRalvetix(string ename, string edate, string DbName)
        {
            return StockEmployeeCollect(ename, edate, DbName, false);
        }

        /// <summary>An employee's customers who still owe for sales up to edate.</summary>
        public DataTable GetWeifang(string ename, string edate, string DbName)
        {
            return StockEmployeeCollect(ename, edate, DbName, true);
        }

        /// <summary>
        /// Receivable and payable totals by customer, as a tree under BTypeID_; BNum searches
        /// the customers' codes and names. CountNub is not read: the caller pages.
        /// </summary>
        public DataTable GetBTypeAPTotalReport(string DbName, string STypeID_, string BTypeID_, int j, string CountNub, string UserId, string BNum)
        {
            return StockBTypeTotals(DbName, STypeID_, BTypeID_, BNum, false, false);
        }

        /// <summary>Receivable and payable totals of the customers under BTypeID_, flat; NotZreo "1" leaves out zero balances.</summary>
        public DataTable GetBTypeAPTotalLinerReport(string DbName, string stypeid_, string BTypeID_, int j, string UserId, string NotZreo)
        {
            return StockBTypeTotals(DbName, stypeid_, BTypeID_, "", true, NotZreo == "1");
        }

        /// <summary>Receivable detail: sales (177) add, returns (179) take off, collections (442) pay.</summary>
        public DataTable GetReceivableList(string DbName, string STypeID_, string BeginDate, string EndDate, string BTypeID_)
        {
            return StockAccountList(DbName, 177, 179, 442, STypeID_, BeginDate, EndDate, BTypeID_);
        }

        /// <summary>Payable detail: purchases (329) add, returns (331) take off, payments (443) pay.</summary>
        public DataTable GetPayableList(string DbName, string STypeID_, string BeginDate, string EndDate, string BTypeID_)
        {
            return StockAccountList(DbName, 329, 331, 443, STypeID_, BeginDate, EndDate, BTypeID_);
        }

        /// <summary>
        /// Receivable detail for the caller that reads Rectotal as the amount receivable and
        /// Addtotal as the amount collected.
        /// </summary>
        public DataTable GetReceivableListfz(string DbName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, ref DataTable dt1)
        {
            return StockAccountListfz(DbName, 177, 179, 442, STypeID_, BeginDate, EndDate, BTypeID_, "Rectotal", "Addtotal", ref dt1);
        }

        /// <summary>Payable detail: Addtotal the amount payable, Rectotal the amount paid.</summary>
        public DataTable GetPayableListfz(string DbName, string STypeID_, string BeginDate, string EndDate, string BTypeID_, ref DataTable dt1)
        {
            return StockAccountListfz(DbName, 329, 331, 443, STypeID_, BeginDate, EndDate, BTypeID_, "Addtotal", "Rectotal", ref dt1);
        }

        /// <summary>
        /// Whether the warehouse has a stock count (141) begun by Time and not yet posted.
        /// </summary>
        public bool StockPDState(string DbName, string KTypeID_, string Time)
        {
            object count = SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from BillIndex where VchType = 141 and Draft = 1 and RedWord = 0"
                + " and (@k = '' or KtypeId = @k) and date(BillDate) <= date(@t)", "@k", KTypeID_ ?? "", "@t", Time ?? "");
            return (long)count > 0;
        }
    }
}
