using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Business bill reports, purchase statistics, accounting item totals, dealers' receivables
    /// and production bills. Reports read posted (Draft 0), uncancelled (RedWord 0) bills; a
    /// purchase return (331) counts against purchases (329).
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// The bill type codes of each business class (IsBusiness) of the business bill report:
        /// 0 purchase, 1 sale, 3 material issue, 4 transfer, 5 loss, 6 overflow, 7 stock count,
        /// 8 expense. Another class selects no bill.
        /// </summary>
        private static readonly Dictionary<string, string> BizClasses = new Dictionary<string, string>
        {
            { "0", "328;329;331;333;335;443" },
            { "1", "174;175;176;177;179;181;183;442" },
            { "3", "131" },
            { "4", "140" },
            { "5", "131" },
            { "6", "130" },
            { "7", "141" },
            { "8", "360" },
        };

        /// <summary>
        /// The account (a) and sum (pa.Total) of bill b's money lines.
        /// </summary>
        private const string BizMoneyAccount =
            "left join (select Vchcode, min(AtypeId) as AtypeId, sum(Total) as Total from BillDetail where AtypeId <> '' group by Vchcode) pa on pa.Vchcode = b.Vchcode " +
            "left join atype a on a.typeId = pa.AtypeId ";

        /// <summary>
        /// Purchase and purchase-return lines, signed, filtered by date, branches, warehouse,
        /// product, supplier, employee, department and user.
        /// </summary>
        private static readonly string BizPurchaseLines =
            "(select d.DetailId, d.Vchcode, b.VchType, b.BillDate, b.BillCode, d.PtypeId, d.ColorId, d.SizeId, b.BtypeId, b.EtypeId, b.DtypeId, " +
            "case b.VchType when 331 then -abs(d.Qty) else abs(d.Qty) end as Qty, case b.VchType when 331 then -abs(d.Total) else abs(d.Total) end as Total " +
            "from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode where b.Draft = 0 and b.RedWord = 0 and b.VchType in (329, 331) and d.PtypeId <> '' " +
            "and date(b.BillDate) between date(@begin) and date(@end) and (@stype = '' or b.STypeId = @stype) and (@stype2 = '' or b.STypeId = @stype2) " +
            "and (@ktype = '' or d.KtypeId = @ktype) and (@ptype = '' or d.PtypeId = @ptype) and (@btype = '' or b.BtypeId = @btype) " +
            "and (@etype = '' or b.EtypeId = @etype) and (@dtype = '' or b.DtypeId = @dtype) and " + BizUserSees("b.EtypeId") + ") x ";

        /// <summary>
        /// Joins u, the PtypeUnit row of the given product and unit columns (callers fall back to
        /// the base unit where it is missing).
        /// </summary>
        private static string BizUnitJoin(string ptype, string unit)
        {
            return " left join PtypeUnit u on u.PtypeId = " + ptype + " and u.UnitId = " + unit + " ";
        }

        /// <summary>
        /// Runs a query with "@name", value pairs (a null value reads as '') and returns its table.
        /// </summary>
        private static DataTable BizTable(string DbName, string sql, params object[] parms)
        {
            for (int i = 1; i < parms.Length; i += 2)
            {
                parms[i] = parms[i] ?? "";
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql, parms).Tables[0];
        }

        /// <summary>
        /// The recursive view tr(root, id) over a tree table. Tree: each child of @par ('00000'
        /// when empty) with itself and all its descendants. Flat: each leaf at or under @par
        /// (every leaf when empty) with itself.
        /// </summary>
        private static string BizTree(string table, bool flat)
        {
            if (!flat)
            {
                return "with recursive tr(root, id) as (select typeId, typeId from " + table + " where ParId = (case @par when '' then '00000' else @par end) " +
                    "union all select tr.root, c.typeId from " + table + " c join tr on c.ParId = tr.id) ";
            }
            return "with recursive under(id) as (select typeId from " + table + " where @par = '' or typeId = @par " +
                "union select c.typeId from " + table + " c join under on c.ParId = under.id), " +
                "tr(root, id) as (select t.typeId, t.typeId from " + table + " t join under on under.id = t.typeId where t.sonnum = 0) ";
        }

        /// <summary>
        /// Whether staff user @user may see a row of the employee in column: all rows when @user
        /// is empty or has no employee, that employee's rows otherwise, none for an unknown user.
        /// </summary>
        private static string BizUserSees(string column)
        {
            return "(@user = '' or exists (select 1 from Belrator_User su where su.LoginID = @user and su.ETypeID in ('', " + column + ")))";
        }

        /// <summary>
        /// Whether dealer @user may see a row of the customer in column: all when empty, else the
        /// dealer's own customer only.
        /// </summary>
        private static string BizDealerSees(string column)
        {
            return "(@user = '' or " + column + " in (select BTypeID from Belrator_DealersUser where LoginID = @user))";
        }

        /// <summary>
        /// Whether column is in the list parameter (';' or '|' separated); true when it is empty.
        /// </summary>
        private static string BizInList(string parm, string column)
        {
            return "(" + parm + " = '' or instr(';' || replace(" + parm + ", '|', ';') || ';', ';' || " + column + " || ';') > 0)";
        }

        /// <summary>
        /// The order of bill rows of alias a: 1 bill type, 4 customer, otherwise bill date.
        /// </summary>
        private static string BizBillOrder(string SortID, string a)
        {
            string first = SortID == "1" ? a + ".VchType, " : SortID == "4" ? a + ".BtypeId, " : "";
            return " order by " + first + a + ".BillDate, " + a + ".Vchcode";
        }

        /// <summary>
        /// The lines of one bill (BillNumberID is its Vchcode), of type BillTypeID when given.
        /// The bill is named by its number: SortID, UsedType and IsBusiness select nothing more.
        /// </summary>
        public DataTable GetBusinessBillListReport(string DbName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            return BizTable(DbName,
                "select d.Vchcode as BillNumberID, d.DetailId as BillID, d.VchType as DetailType, d.PtypeId as PTypeID, p.UserCode as PTypeCode, p.FullName as PTypeName, " +
                "p.Standard as PStandard, p.Type as PType, p.BarCode, d.KtypeId as KTypeID, k.UserCode as KTypeCode, k.FullName as KTypeName, " +
                "b.KtypeId2 as KTypeID2, k2.FullName as KTypeName2, d.UnitId as unitID_, d.UnitId as UnitNum, ifnull(u.UnitName, p.Unit1) as Unit, ifnull(u.URate, 1) as UnitRate, " +
                "abs(d.Qty) / ifnull(u.URate, 1) as UnitQty, d.Price * ifnull(u.URate, 1) as Price, d.Discount, d.Price * ifnull(u.URate, 1) * d.Discount as DiscountPrice, abs(d.Qty) * d.Price - abs(d.Total) as discountmoney, " +
                "abs(d.Total) as DiscountTotal, abs(d.Total) as Total, d.AtypeId as PayMoneyAccount, d.Comment as Remark, d.Comment, d.ColorId as ColorID, d.SizeId as SizeID, c.ColorName as Color, z.SizeName as Size " +
                "from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode left join ptype p on p.typeId = d.PtypeId left join stock k on k.typeId = d.KtypeId " +
                "left join ColorType c on c.ColorId = d.ColorId left join SizeType z on z.SizeId = d.SizeId " +
                "left join stock k2 on k2.typeId = b.KtypeId2" + BizUnitJoin("d.PtypeId", "d.UnitId") +
                "where d.Vchcode = @id and (@type = '' or b.VchType = @type) order by d.DetailId",
                "@id", BillNumberID, "@type", BillTypeID);
        }

        /// <summary>
        /// The attachments of a bill, with the uploading user's name.
        /// </summary>
        public DataTable GetBillLookFujin(string DbName, string BillNumberID)
        {
            return BizTable(DbName,
                "select f.FileName, f.Size, f.Uploadid, ifnull(u.UserName, '') as Uploadfullname, f.Uploaddate, f.Comment, f.Data " +
                "from Belrator_BillFujin f left join Belrator_User u on u.LoginID = f.Uploadid where f.BillNumberID = @id order by f.ID",
                "@id", BillNumberID);
        }

        /// <summary>
        /// The purchase statistics over table (ptype or btype) joined on column key of the
        /// purchase lines: j 0 the tree level under @par, otherwise each leaf.
        /// </summary>
        private static DataTable BizPurchaseStat(string DbName, string table, string key, string columns, int j, params object[] parms)
        {
            return BizTable(DbName, BizTree(table, j != 0) +
                "select t.typeId as ID, t.ParId as ParID, t.sonnum as Sonnum, t.UserCode, " + columns + ", sum(x.Qty) as Qty, sum(x.Total) as Total, " +
                "case when sum(x.Qty) <> 0 then round(sum(x.Total) / sum(x.Qty), 4) else 0 end as Price " +
                "from tr join " + table + " t on t.typeId = tr.root join " + BizPurchaseLines + "on x." + key + " = tr.id group by t.typeId order by t.UserCode", parms);
        }

        /// <summary>
        /// Purchases by product over a date range; PTypeId is the class whose level is listed
        /// (j 0) or whose products are listed one by one (j otherwise).
        /// </summary>
        public DataTable GetProcurementGoodsStat(string DbName, string StartDate, string EndDate, string PTypeId, string BTypeId, string ETypeId, string KTypeId, string stypeId, string STypeID_, int j, string UserId)
        {
            DataTable dt = BizPurchaseStat(DbName, "ptype", "PtypeId", "t.FullName as PTypeName, t.Unit1 as Unit, t.Standard as PStandard, t.Type as PType", j,
                "@par", PTypeId, "@begin", StartDate, "@end", EndDate, "@stype", stypeId, "@stype2", STypeID_, "@ktype", KTypeId, "@ptype", "",
                "@btype", BTypeId, "@etype", ETypeId, "@dtype", "", "@user", UserId);
            dt.Columns["ID"].ColumnName = "PTypeID";
            return dt;
        }

        /// <summary>
        /// Purchases by supplier over a date range; BTypeId is the class whose level is listed
        /// (j 0) or whose suppliers are listed one by one (j otherwise).
        /// </summary>
        public DataTable GetProcurementSupplierStat(string DbName, string stypeId, string StartDate, string EndDate, string KTypeId, string PTypeId, string ETypeId, string BTypeId, string DTypeId, int j, string UserId)
        {
            DataTable dt = BizPurchaseStat(DbName, "btype", "BtypeId", "t.FullName as BTypeName, '' as Unit", j,
                "@par", BTypeId, "@begin", StartDate, "@end", EndDate, "@stype", stypeId, "@stype2", "", "@ktype", KTypeId, "@ptype", PTypeId,
                "@btype", "", "@etype", ETypeId, "@dtype", DTypeId, "@user", UserId);
            dt.Columns["ID"].ColumnName = "BTypeID";
            return dt;
        }

        /// <summary>
        /// The purchase lines over a date range, with their bill, supplier, employee, department
        /// and product, ordered by sortid (see BizBillOrder).
        /// </summary>
        public DataTable GetProcurementDetailStat(string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string UserId)
        {
            DataTable dt = BizTable(DbName,
                "select x.BillDate, x.BillCode, x.VchType as BillType, x.BtypeId as BTypeID, bt.UserCode, bt.FullName as BTypeName, x.EtypeId as EtypeID, " +
                "e.UserCode as EUserCode, e.FullName as EFullname, x.DtypeId as STi_meid, dp.UserCode as STUserCode, dp.FullName as STFullName, " +
                "x.PtypeId as PTypeID, p.UserCode as PTypeCode, p.FullName as PTypeName, p.Standard as PStandard, p.Type as PType, p.Type, p.Area, p.Unit1 as Unit, " +
                "x.Qty, case when x.Qty <> 0 then round(x.Total / x.Qty, 4) else 0 end as Price, x.Total, x.ColorId as ColorID, x.SizeId as SizeID, c.ColorName as Color, z.SizeName as Size from " + BizPurchaseLines +
                "left join ColorType c on c.ColorId = x.ColorId left join SizeType z on z.SizeId = x.SizeId " +
                "left join btype bt on bt.typeId = x.BtypeId left join employee e on e.typeId = x.EtypeId left join department dp on dp.typeId = x.DtypeId " +
                "left join ptype p on p.typeId = x.PtypeId" + BizBillOrder(sortid, "x") + ", x.DetailId",
                "@begin", BeginDate, "@end", EndDate, "@stype", stypeid_, "@stype2", "", "@ktype", KTypeID_, "@ptype", PTypeID_,
                "@btype", BTypeID_, "@etype", ETypeID, "@dtype", "", "@user", UserId);
            return Billtype.GetBillTypeName("", dt);
        }

        /// <summary>
        /// The header of one bill with its totals, payment account and image. Column names are
        /// those the caller reads: UserCode the customer's name, BillCode the employee's name,
        /// Number the bill code, BillTypeID the cancelled flag, Explain the payment account.
        /// The bill is named by its number: sortid and IsBusiness select nothing more.
        /// </summary>
        public DataTable GetBusinessBillReport(string DbName, string sortid, string IsBusiness, string BillTypeID, string BillNumberID)
        {
            return BizTable(DbName,
                "select b.Vchcode as BillID, b.RedWord as BillTypeID, b.VchType as BillType, bt.FullName as UserCode, e.FullName as BillCode, b.BillCode as Number, " +
                "b.BillDate, b.BtypeId as BTypeID, b.EtypeId as ETypeID, b.KtypeId as KTypeID, b.DtypeId as DTypeID, b.KtypeId2 as KTypeID2, k2.FullName as KTypeName2, " +
                "b.STypeId as STypeID, s.FullName as STypeName, b.DeliveryDate as ToDate, b.Comment as Memo, b.Summary as Memo2, " +
                "ifnull(l.SumQty, 0) as SumQty, ifnull(l.SumTotal, 0) as SumTotal, ifnull(l.FreeTotal, 0) as EnterPrise, abs(b.Total) as BillTotal, " +
                "ifnull(l.SumTotal, 0) - abs(b.Total) as ReTotal, ifnull(l.SumTotal, 0) - abs(b.Total) as PreferenceMoney, " +
                "pa.AtypeId as PayMoneyAccount, a.FullName as Explain, a.UserCode as RelationID, a.FullName as PTypeName, pa.Total as TypeActive, i.BillImage, ck.EtypeId as CheckID, ce.FullName as CheckName " +
                "from BillIndex b left join btype bt on bt.typeId = b.BtypeId left join employee e on e.typeId = b.EtypeId left join stock k2 on k2.typeId = b.KtypeId2 " +
                "left join Stype s on s.typeId = b.STypeId " +
                "left join (select Vchcode, sum(abs(Qty)) as SumQty, sum(abs(Total)) as SumTotal, sum(case when Total = 0 then abs(Qty) * CostPrice else 0 end) as FreeTotal " +
                "from BillDetail where PtypeId <> '' group by Vchcode) l on l.Vchcode = b.Vchcode " +
                BizMoneyAccount + "left join Belrator_BillImage i on i.Vchcode = b.Vchcode " +
                "left join BillAudit ck on ck.ID = (select max(ID) from BillAudit where Vchcode = b.Vchcode) left join employee ce on ce.typeId = ck.EtypeId " +
                "where b.Vchcode = @id and (@type = '' or b.VchType = @type)",
                "@id", BillNumberID, "@type", BillTypeID);
        }

        /// <summary>
        /// Bills over a date range (see GetBusinessInReport), their rows limited by user.
        /// </summary>
        private static DataTable BizBusinessIn(string DbName, string user, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string UserID, string PTypeID_)
        {
            string classTypes = "";
            if (!string.IsNullOrEmpty(IsBusiness) && !BizClasses.TryGetValue(IsBusiness, out classTypes))
            {
                classTypes = "-";
            }
            return BizTable(DbName,
                "select b.Vchcode as BillNumberID, b.BillCode, b.VchType as BillTypeID, b.VchType as BillType, b.BillDate, b.BtypeId as BTypeID_, " +
                "bt.UserCode as BTypeCode, bt.FullName as BTypeName, e.UserCode as ETypeCode, e.FullName as ETypeName, k.UserCode as KTypeCode, k.FullName as KTypeName, " +
                "s.UserCode as STypeCode, s.FullName as STypeName, dp.UserCode as DTypeCode, dp.FullName as DTypeName, ifnull(m.FullName, b.InputNo) as UserName, " +
                "b.Comment, b.Summary, b.Total, b.DeliveryDate as ToDate, case b.Draft when 0 then '1' else '0' end as Ifaudit, " +
                "pa.AtypeId as AtypeID, a.FullName as AtypeName, a.UserCode as AtypeUserCode, pa.Total as AtypeTotal " +
                "from BillIndex b left join btype bt on bt.typeId = b.BtypeId left join employee e on e.typeId = b.EtypeId left join stock k on k.typeId = b.KtypeId " +
                "left join Stype s on s.typeId = b.STypeId left join department dp on dp.typeId = b.DtypeId left join employee m on m.typeId = b.InputNo " +
                BizMoneyAccount +
                "where b.RedWord = 0 and date(b.BillDate) between date(@begin) and date(@end) and (@stype = '' or b.STypeId = @stype) " +
                "and (@btype = '' or b.BtypeId = @btype) and " + BizInList("@etype", "b.EtypeId") + " and " + BizInList("@maker", "b.InputNo") +
                " and (@ktype = '' or b.KtypeId = @ktype) and (@dtype = '' or b.DtypeId = @dtype) and (@code = '' or b.BillCode like '%' || @code || '%') " +
                "and " + BizInList("@types", "b.VchType") + " and " + BizInList("@class", "b.VchType") +
                " and (@comment = '' or b.Comment like '%' || @comment || '%' or b.Summary like '%' || @comment || '%') " +
                "and (@jhbegin = '' or date(b.DeliveryDate) >= date(@jhbegin)) and (@jhend = '' or date(b.DeliveryDate) <= date(@jhend)) " +
                "and (@zt not in ('0', '1', '2') or (@zt = '0' and b.Draft = 1) or (@zt = '1' and b.Draft = 0) " +
                "or (@zt = '2' and b.Draft = 0 and exists (select 1 from BillDetail o where o.Vchcode = b.Vchcode and o.Qty < 0))) " +
                "and (@ptype = '' or exists (select 1 from BillDetail o where o.Vchcode = b.Vchcode and o.PtypeId = @ptype)) and " + user + BizBillOrder(SortID, "b"),
                "@begin", BeginDate, "@end", EndDate, "@stype", STypeID_, "@btype", BTypeID_, "@etype", ETypeID_, "@maker", ETypeID2_, "@ktype", KTypeID_,
                "@dtype", DTypeID_, "@code", BillCode, "@types", BillType, "@class", classTypes, "@comment", Comment, "@jhbegin", JHBeginDate, "@jhend", JHEndDate,
                "@zt", ZT, "@ptype", PTypeID_, "@user", UserID);
        }

        /// <summary>
        /// Bills over a date range filtered by branch, business class (IsBusiness), customer,
        /// employees and makers (';'-lists), warehouse, department, bill code, bill types,
        /// comment, delivery dates, state ZT (0 draft, 1 posted, 2 posted with goods out),
        /// product and staff user, with their bill type names in BillTypeName. DJTQ has no
        /// column here and selects nothing more.
        /// </summary>
        public DataTable GetBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_)
        {
            DataTable dt = BizBusinessIn(DbName, BizUserSees("b.EtypeId"), SortID, STypeID_, IsBusiness, BTypeID_, ETypeID_, ETypeID2_, KTypeID_, DTypeID_, BillCode, BillType, Comment, BeginDate, EndDate, JHBeginDate, JHEndDate, ZT, UserID, PTypeID_);
            dt.Columns.Add("BillTypeName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["BillTypeName"] = Billtype.GetBillType("", row["BillTypeID"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// The dealers' business bill report: as GetBusinessInReport, limited to the bills of
        /// dealer UserID's customer, without bill type names (the caller adds them).
        /// </summary>
        public DataTable GetDealersBusinessInReport(string DbName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string UserID, string PTypeID_)
        {
            return BizBusinessIn(DbName, BizDealerSees("b.BtypeId"), SortID, STypeID_, IsBusiness, BTypeID_, ETypeID_, ETypeID2_, KTypeID_, DTypeID_, BillCode, BillType, Comment, BeginDate, EndDate, JHBeginDate, JHEndDate, ZT, UserID, PTypeID_);
        }

        /// <summary>
        /// Receivable and payable totals of the customers that dealer UserId sees, in branch
        /// STypeID_: the tree level under BTypeID_ or (flat) each customer under it; j other
        /// than 0 leaves out rows whose totals are both 0.
        /// </summary>
        private static DataTable BizDealersAPTotal(string DbName, bool flat, string STypeID_, string BTypeID_, int j, string UserId)
        {
            return BizTable(DbName, BizTree("btype", flat) +
                "select t.typeId as BTypeID_, t.ParId as ParID_, t.sonnum as Sonnum, t.FullName as BTypeName, sum(c.ArTotal) as ARTotal, sum(c.ApTotal) as APTotal " +
                "from tr join btype t on t.typeId = tr.root join btype c on c.typeId = tr.id " +
                "where c.deleted = 0 and (@stype = '' or c.STypeId = @stype) and " + BizDealerSees("c.typeId") +
                " group by t.typeId having @j = 0 or sum(c.ArTotal) <> 0 or sum(c.ApTotal) <> 0 order by t.UserCode",
                "@par", BTypeID_, "@stype", STypeID_, "@user", UserId, "@j", j);
        }

        public DataTable GetDealersBTypeAPTotalReport(string DbName, string STypeID_, string BTypeID_, int j, string UserId)
        {
            return BizDealersAPTotal(DbName, false, STypeID_, BTypeID_, j, UserId);
        }

        public DataTable GetDealersBTypeAPTotalLinearReport(string DbName, string stypeid_, string BTypeID_, int j, string UserId)
        {
            return BizDealersAPTotal(DbName, true, stypeid_, BTypeID_, j, UserId);
        }

        /// <summary>
        /// Accounting item lines d of posted bills b whose item is in tr, by branch and user,
        /// with the given joins.
        /// </summary>
        private static string BizAccountLines(string joins)
        {
            return " from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode join tr on tr.id = d.AtypeId " + joins +
                "where b.Draft = 0 and b.RedWord = 0 and (@stype = '' or b.STypeId = @stype) and " + BizUserSees("b.EtypeId");
        }

        /// <summary>
        /// The amount of account line d of bill b in the direction that posting applies it.
        /// </summary>
        private static readonly string BizAccountTotal = "d.Total * " + SubmitBill.AccountDirection("b.VchType");

        /// <summary>
        /// The balance of item tr.id before its first bill: the balance that posting keeps
        /// (atype.Total) less its posted lines.
        /// </summary>
        private static readonly string BizOpening = "(select a.Total - ifnull((select sum(" + BizAccountTotal + ") from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode " +
            "where d.AtypeId = a.typeId and b.Draft = 0 and b.RedWord = 0), 0) from atype a where a.typeId = tr.id)";

        /// <summary>
        /// Balances of the accounting items (their balances before their first bills plus their
        /// posted bill lines) in branch STypeID_ for UserID: the tree level under ATypeID_ (ANum
        /// '' or '0') or each item under it.
        /// SortID names an item class that the atype table does not keep; it selects nothing.
        /// </summary>
        public DataTable GetATypeTotalReport(string DbName, string SortID, string STypeID_, string ATypeID_, string ANum, string UserID)
        {
            return BizTable(DbName, BizTree("atype", !string.IsNullOrEmpty(ANum) && ANum != "0") +
                "select t.typeId as ATypeID_, t.ParId as ParID_, t.sonnum as Sonnum, t.FullName as ATypeName, ifnull(m.Total, 0) + (select sum(" + BizOpening + ") from tr where tr.root = t.typeId) as Total " +
                "from atype t join (select distinct root from tr) r on r.root = t.typeId " +
                "left join (select tr.root, sum(" + BizAccountTotal + ") as Total" + BizAccountLines("") + " group by tr.root) m on m.root = t.typeId " +
                "where t.deleted = 0 order by t.UserCode",
                "@par", ATypeID_, "@stype", STypeID_, "@user", UserID);
        }

        /// <summary>
        /// The posted bill lines of the items at or under ATypeID_ over a date range (Increase an
        /// amount that posting adds, Reduce one it takes), and in Dt_Start the balance (Total) before it.
        /// </summary>
        public DataTable GetATypeTotalDetailList(string DbName, string BeginDate, string EndDate, string STypeID_, string ATypeID_, string UserID, ref DataTable Dt_Start)
        {
            Dt_Start = BizTable(DbName, BizTree("atype", true) + "select ifnull(sum(" + BizAccountTotal + "), 0) + ifnull((select sum(" + BizOpening + ") from tr), 0) as Total" + BizAccountLines("") + " and date(b.BillDate) < date(@begin)",
                "@par", ATypeID_, "@stype", STypeID_, "@user", UserID, "@begin", BeginDate);
            DataTable dt = BizTable(DbName, BizTree("atype", true) +
                "select b.Vchcode as BillNumberID, b.VchType as BillTypeID, b.VchType as BillType, b.BillDate, d.AtypeId as AtypeID, a.FullName as AfullName, " +
                "b.EtypeId as EtypeID, e.FullName as ETypeName, case when " + BizAccountTotal + " > 0 then " + BizAccountTotal + " else 0 end as Increase, " +
                "case when " + BizAccountTotal + " < 0 then -" + BizAccountTotal + " else 0 end as Reduce, " +
                "b.BillCode, b.Comment, b.BtypeId as BTypeid, bt.FullName as BTypeName" + BizAccountLines(
                "left join atype a on a.typeId = d.AtypeId left join employee e on e.typeId = b.EtypeId left join btype bt on bt.typeId = b.BtypeId ") +
                " and date(b.BillDate) between date(@begin) and date(@end) order by b.BillDate, b.Vchcode, d.DetailId",
                "@par", ATypeID_, "@stype", STypeID_, "@user", UserID, "@begin", BeginDate, "@end", EndDate);
            dt.Columns.Add("BillTypeName", typeof(string));
            foreach (DataRow row in dt.Rows)
            {
                row["BillTypeName"] = Billtype.GetBillType("", row["BillTypeID"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// Production bills over a date range made by the employee of LoginID (all when empty),
        /// by bill code, workshop, product, scanned barcode (product or unit) and comment.
        /// </summary>
        public DataTable GetProductionBillList(string DbName, string LoginID, string BeginDate, string EndDate, string BillCode, string WTypeID_, string PTypeID_, string ScanBar, string Comment)
        {
            return BizTable(DbName,
                "select pb.BillID, pb.BillDate, pb.BillCode, pb.WTypeID, w.UserCode as WShopCode, w.FullName as WShopName, pb.PTypeID, p.UserCode as PTypeCode, " +
                "p.FullName as PTypeName, pb.UnitID as UnitNum, ifnull(u.UnitName, p.Unit1) as UnitName, ifnull(u.URate, 1) as UnitRate, p.Standard, p.Type, p.Area, " +
                "pb.Qty, pb.ToQty, pb.BTypeID, bt.FullName as BTypeName, pb.InputNo, e.FullName as InputName, pb.DateBegin, pb.DateEnd, p.Comment as PTypeComment, pb.Comment " +
                "from ProductionBill pb left join wtype w on w.typeId = pb.WTypeID left join ptype p on p.typeId = pb.PTypeID" + BizUnitJoin("pb.PTypeID", "pb.UnitID") +
                "left join btype bt on bt.typeId = pb.BTypeID left join employee e on e.typeId = pb.InputNo " +
                "where date(pb.BillDate) between date(@begin) and date(@end) and (@code = '' or pb.BillCode like '%' || @code || '%') " +
                "and (@wtype = '' or pb.WTypeID = @wtype) and (@ptype = '' or pb.PTypeID = @ptype) and (@bar = '' or p.BarCode = @bar or u.BarCode = @bar) " +
                "and (@comment = '' or pb.Comment like '%' || @comment || '%') and " + BizUserSees("pb.InputNo") + " order by pb.BillDate, pb.BillID",
                "@begin", BeginDate, "@end", EndDate, "@code", BillCode, "@wtype", WTypeID_, "@ptype", PTypeID_, "@bar", ScanBar, "@comment", Comment, "@user", LoginID);
        }

        /// <summary>
        /// The lines of one production bill that LoginID may see.
        /// </summary>
        public DataTable GetProductionBillDetail(string DbName, string LoginID, string BillID)
        {
            return BizTable(DbName,
                "select d.BillID, d.UsedType, d.DlyOrder, d.PTypeID, p.UserCode as PTypeCode, p.FullName as PTypeName, p.Standard, p.Type, p.Area, " +
                "d.UnitID as UnitID_, d.UnitID as UnitNum, ifnull(u.UnitName, p.Unit1) as UnitName, ifnull(u.URate, 1) as UnitRate, d.Qty, d.ToQty, d.Comment " +
                "from ProductionBillDetail d join ProductionBill pb on pb.BillID = d.BillID left join ptype p on p.typeId = d.PTypeID" + BizUnitJoin("d.PTypeID", "d.UnitID") +
                "where d.BillID = @id and " + BizUserSees("pb.InputNo") + " order by d.DetailID",
                "@id", BillID, "@user", LoginID);
        }
    }
}
