using System;
using System.Data;
using System.Globalization;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Membership cards (tables VipCardType, VipCard, VipCardRecharge, VipCardBill) and bill
    /// numbers. A card's balance is its opening money plus its top-ups less its posted bills.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// The card c's top-ups, of the rows r that the condition selects.
        /// </summary>
        private static string CardRecharged(string condition)
        {
            return "(select ifnull(sum(r.PayMoney + r.Preferential), 0) from VipCardRecharge r where r.CardID = c.CardID" + condition + ")";
        }

        /// <summary>
        /// The card c's spending on posted bills bi (a sale return gives back), of the bills
        /// that the condition selects.
        /// </summary>
        private static string CardSpent(string condition)
        {
            return "(select ifnull(sum(case when bi.VchType = 179 then -bi.Total else bi.Total end), 0) from VipCardBill bl join BillIndex bi on bi.Vchcode = bl.Vchcode"
                + " where bl.CardID = c.CardID and bi.Draft = 0 and bi.RedWord = 0" + condition + ")";
        }

        private static readonly string CardBalance = "(c.BeginMoney + " + CardRecharged("") + " - " + CardSpent("") + ")";

        /// <summary>
        /// The column's date between @begin and @end; an empty bound is open.
        /// </summary>
        private static string DateRange(string column)
        {
            return " and (@begin = '' or date(" + column + ") >= date(@begin)) and (@end = '' or date(" + column + ") <= date(@end))";
        }

        /// <summary>
        /// Bills i of the employee of user @login (all for an empty one).
        /// </summary>
        private const string BillOfLogin = " and (@login = '' or i.EtypeId in (select ETypeID from Belrator_User where LoginID = @login))";

        /// <summary>
        /// Cards c whose code is @code (or contains it, when like), whose holder's name and phone
        /// contain @name and @phone; empty values select all.
        /// </summary>
        private static string CardFilter(bool like)
        {
            return (like ? " and (@code = '' or c.VipCardCode like '%' || @code || '%')" : " and (@code = '' or c.VipCardCode = @code)")
                + " and (@name = '' or c.VipCardName like '%' || @name || '%') and (@phone = '' or c.VipCardPhone like '%' || @phone || '%')";
        }

        /// <summary>
        /// An amount as text: empty reads as 0; false when it is no number.
        /// </summary>
        private static bool TryAmount(string text, out double value)
        {
            value = 0;
            return string.IsNullOrWhiteSpace(text) || double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value);
        }

        /// <summary>
        /// Issues a new card; a card number already in use is refused.
        /// </summary>
        public string InsertVipCard(string DbName, Model.InsertVip back)
        {
            if (back == null || string.IsNullOrWhiteSpace(back.VipCardCode))
            {
                return "会员卡号不能为空";
            }
            double money, cent, discount;
            if (!TryAmount(back.BeginMoney, out money) || !TryAmount(back.BeginCent, out cent) || !TryAmount(back.Discount, out discount))
            {
                return "金额格式错误";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            if (db.GetSingle("select 1 from VipCard where VipCardCode = @code", "@code", back.VipCardCode.Trim()) != null)
            {
                return "会员卡号已存在";
            }
            db.ExecuteSql("insert into VipCard (VipCardCode, CardTypeID, VipCardName, VipCardPhone, Birthday, CardholderAddress, CardholderID, CardholderOrganization, LevelName, STypeID, CardActivateDate, BeginMoney, BeginCent, Jf, LjJf, Discount, IFZhuzhi, Comment)"
                + " values (@code, @type, @name, @phone, @birthday, @address, @holderid, @org, @level, @stype, @date, @money, @cent, @cent, @cent, @discount, @zhu, @comment)",
                "@code", back.VipCardCode.Trim(), "@type", back.CardTypeID ?? "", "@name", back.VipCardName ?? "", "@phone", back.VipCardPhone ?? "", "@birthday", back.Birthday ?? "",
                "@address", back.CardholderAddress ?? "", "@holderid", back.CardholderID ?? "", "@org", back.CardholderOrganization ?? "", "@level", back.LevelName ?? "",
                "@stype", back.STypeID_ ?? "", "@date", string.IsNullOrWhiteSpace(back.CardActivateDate) ? DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss") : back.CardActivateDate,
                "@money", money, "@cent", cent, "@discount", string.IsNullOrWhiteSpace(back.Discount) ? 1 : discount,
                "@zhu", string.IsNullOrWhiteSpace(back.IFZhuzhi) ? "Y" : back.IFZhuzhi, "@comment", back.Comment ?? "");
            return "新增成功";
        }

        /// <summary>
        /// The cards that the filters select (dates on the issue date, CardType by id or name,
        /// CardZT the card state), with their spending and balance.
        /// </summary>
        public DataTable GetVipCard(string DbName, string VipCardCode, string VipCardName, string VipCardPhone, string BeginDate, string EndDate, string STypeID_, string CardType, string CardZT)
        {
            string sql = "select c.CardID, c.VipCardCode as 卡号, ifnull(t.TypeName, '') as 卡类型, c.VipCardName as 持卡人, c.Deleted as 删除, c.LevelName as 会员级别, "
                + CardSpent("") + " as 累计消费额, c.LjJf as 积分, c.Comment as 备注, c.BeginMoney as 初始余额, c.CardState, c.BeginCent as 初始积分, c.Jf as 现积分, "
                + CardBalance + " as 现金额, c.Graph, c.IFZhuzhi, c.CardActivateDate, c.VipCardPhone, c.Birthday, c.Discount, c.STypeID as STypeID_, ifnull(s.FullName, '') as STypeName"
                + " from VipCard c left join VipCardType t on t.TypeID = c.CardTypeID left join Stype s on s.typeId = c.STypeID where 1 = 1" + CardFilter(true) + DateRange("c.CardActivateDate")
                + " and (@stype = '' or c.STypeID = @stype) and (@type = '' or c.CardTypeID = @type or t.TypeName = @type) and (@state = '' or c.CardState = @state) order by c.VipCardCode";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@code", VipCardCode ?? "", "@name", VipCardName ?? "", "@phone", VipCardPhone ?? "", "@begin", BeginDate ?? "", "@end", EndDate ?? "",
                "@stype", STypeID_ ?? "", "@type", CardType ?? "", "@state", CardZT ?? "").Tables[0];
        }

        /// <summary>
        /// Tops up a card in normal state by PayMoney plus Preferential and writes the top-up
        /// row with the balance after it; a bill number already used is refused.
        /// </summary>
        public string VipCardRecharge(string DbName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            double pay, bonus;
            if (!TryAmount(PayMoney, out pay) || !TryAmount(Preferential, out bonus))
            {
                return "金额格式错误";
            }
            if (pay + bonus <= 0)
            {
                return "充值金额必须大于0";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            DataTable card = db.Query("select CardID, CardState from VipCard where VipCardCode = @no and Deleted = 0", "@no", CardNO ?? "").Tables[0];
            if (card.Rows.Count == 0)
            {
                return "会员卡不存在";
            }
            if (card.Rows[0]["CardState"].ToString() != "0")
            {
                return "会员卡状态不正常，不能充值";
            }
            if (!string.IsNullOrWhiteSpace(BillCode) && db.GetSingle("select 1 from VipCardRecharge where BillCode = @bill", "@bill", BillCode) != null)
            {
                return "单据号已存在";
            }
            db.ExecuteSql("insert into VipCardRecharge (CardID, BillCode, BillDate, ETypeID, STypeID, PayATypeID, PayMoney, Preferential, TotalAfter, Comment, LoginID)"
                + " select c.CardID, @bill, @date, @etype, @stype, @atype, @pay, @bonus, " + CardBalance + " + @pay + @bonus, @comment, @login from VipCard c where c.CardID = @id",
                "@id", card.Rows[0]["CardID"], "@bill", BillCode ?? "", "@date", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), "@etype", ETypeID_ ?? "", "@stype", STypeID_ ?? "",
                "@atype", PayAtypeID_ ?? "", "@pay", pay, "@bonus", bonus, "@comment", Comment ?? "", "@login", LoginID ?? "");
            return "充值成功";
        }

        /// <summary>
        /// The top-ups of a card and of a user (empty: all) between the dates.
        /// </summary>
        public DataTable GetVipCardRecharge(string DbName, string VipCardCode, string LoginId, string StratDate, string EndDate)
        {
            string sql = "select c.VipCardCode as 卡号, ifnull(t.TypeName, '') as 卡类型, r.BillDate as 充值日期, r.PayMoney + r.Preferential as 充值金额, r.TotalAfter as 充值后余额, r.Comment as 备注, r.BillCode, r.LoginID"
                + " from VipCardRecharge r join VipCard c on c.CardID = r.CardID left join VipCardType t on t.TypeID = c.CardTypeID"
                + " where (@code = '' or c.VipCardCode = @code) and (@login = '' or r.LoginID = @login)" + DateRange("r.BillDate") + " order by r.BillDate, r.RechargeID";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@code", VipCardCode ?? "", "@login", LoginId ?? "", "@begin", StratDate ?? "", "@end", EndDate ?? "").Tables[0];
        }

        /// <summary>
        /// The posted bills paid with the cards that the filters select, between the dates; each
        /// with its quantity and the card's top-ups, spending and balance up to that bill.
        /// BillType is the bill type code.
        /// </summary>
        public DataTable GetVipCardConsumption(string DbName, string VipCardCode, string LoginId, string StratDate, string EndDate, string CardType, string VipCardName, string VipCardPhone)
        {
            string sql = "select *, 初始余额 + CZTotal - SumTotal as 充值后总额 from (select i.Vchcode as BillID, i.VchType as BillType, c.VipCardCode as 卡号, c.CardTypeID as CardType,"
                + " ifnull(t.TypeName, '') as CardTypeName, i.BillDate as 结算日期, l.Kind as 单据种类, i.BillCode as 单据号码, c.VipCardName, c.BeginMoney as 初始余额, i.Comment as 备注,"
                + " (select ifnull(sum(abs(d.Qty)), 0) from BillDetail d where d.Vchcode = i.Vchcode and d.PtypeId <> '') as 消费数量, "
                + CardRecharged(" and datetime(r.BillDate) <= datetime(i.BillDate)") + " as CZTotal, "
                + CardSpent(" and (datetime(bi.BillDate) < datetime(i.BillDate) or (datetime(bi.BillDate) = datetime(i.BillDate) and bi.Vchcode <= i.Vchcode))") + " as SumTotal"
                + " from VipCardBill l join BillIndex i on i.Vchcode = l.Vchcode join VipCard c on c.CardID = l.CardID left join VipCardType t on t.TypeID = c.CardTypeID"
                + " where i.Draft = 0 and i.RedWord = 0" + CardFilter(false) + BillOfLogin + DateRange("i.BillDate") + " and (@type = '' or c.CardTypeID = @type or t.TypeName = @type)"
                + ") order by datetime(结算日期), BillID";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@code", VipCardCode ?? "", "@login", LoginId ?? "", "@begin", StratDate ?? "", "@end", EndDate ?? "",
                "@type", CardType ?? "", "@name", VipCardName ?? "", "@phone", VipCardPhone ?? "").Tables[0];
        }

        /// <summary>
        /// The cards of a branch (empty: all) whose holder's birthday, by month and day, falls
        /// between the dates (across the year's end too); empty dates select every birthday.
        /// </summary>
        public DataTable GetVipCardBirthday(string DbName, string STypeID_, string BeginDate, string EndDate)
        {
            const string md = "strftime('%m-%d', c.Birthday)", mb = "strftime('%m-%d', @begin)", me = "strftime('%m-%d', @end)";
            string sql = "select c.VipCardCode as 卡号, c.CardActivateDate, c.VipCardName, c.VipCardPhone, ifnull(t.TypeName, '') as 卡类型, c.CardState, c.CardholderAddress as 持卡人地址,"
                + " c.CardholderID as 持卡人ID, c.Birthday, c.CardholderOrganization as 持卡人单位 from VipCard c left join VipCardType t on t.TypeID = c.CardTypeID"
                + " where c.Deleted = 0 and c.Birthday <> '' and (@stype = '' or c.STypeID = @stype) and (@begin = '' or @end = '' or julianday(@end) - julianday(@begin) >= 365"
                + " or (" + mb + " <= " + me + " and " + md + " between " + mb + " and " + me + ")"
                + " or (" + mb + " > " + me + " and (" + md + " >= " + mb + " or " + md + " <= " + me + "))) order by " + md + ", c.VipCardCode";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@stype", STypeID_ ?? "", "@begin", BeginDate ?? "", "@end", EndDate ?? "").Tables[0];
        }

        /// <summary>
        /// The product lines of one in-house card purchase bill of the type (empty: any) and of
        /// the user's employee (empty: any).
        /// </summary>
        public DataTable GetFZVipCardConsumptionDetail(string DbName, string LoginID, string billtypeid, string BillID)
        {
            string sql = "select i.Vchcode as BillID, i.VchType as BillType, i.BillDate, c.VipCardCode, c.VipCardName as CardHolder, d.PtypeId as PTypeID_, ifnull(p.UserCode, '') as PTypeCode,"
                + " ifnull(p.FullName, '') as PTypeName, ifnull(u.UnitName, ifnull(p.Unit1, '')) as Unit, d.ColorId as ColorID, ifnull(k.ColorName, '') as ColorName,"
                + " d.SizeId as SizeID, ifnull(z.SizeName, '') as SizeName, abs(d.Qty) as Qty, d.Price, abs(d.Total) as Total"
                + " from BillIndex i join VipCardBill l on l.Vchcode = i.Vchcode join VipCard c on c.CardID = l.CardID join BillDetail d on d.Vchcode = i.Vchcode"
                + " left join ptype p on p.typeId = d.PtypeId left join PtypeUnit u on u.PtypeId = d.PtypeId and u.UnitId = d.UnitId left join ColorType k on k.ColorId = d.ColorId left join SizeType z on z.SizeId = d.SizeId"
                + " where l.Kind = '内购' and i.Vchcode = @bill and d.PtypeId <> '' and (@type = '' or i.VchType = @type)" + BillOfLogin + " order by d.DetailId";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@bill", BillID ?? "", "@type", billtypeid ?? "", "@login", LoginID ?? "").Tables[0];
        }

        /// <summary>
        /// The bill number for a bill type (name or code) and date: oldBillCode when no bill of
        /// that type uses it, else "type-yyyyMMdd-" and the next 4-digit number after those in
        /// BillIndex. Rows of type and value: BillType, BillCode. LoginID and nWork do not
        /// change the number.
        /// </summary>
        public DataTable GetGetBillCodeFromGrasp(string DbName, string LoginID, string nWork, string BillType, string oldBillCode, string BillDate)
        {
            string typeId = SubmitBill.Code(BillType);
            if (Billtype.GetBillType("", typeId) == "")
            {
                throw new ArgumentException("单据类型不存在: " + BillType);
            }
            DateTime date;
            if (!DateTime.TryParse(BillDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out date))
            {
                throw new ArgumentException("单据日期格式错误: " + BillDate);
            }
            string code = oldBillCode;
            if (string.IsNullOrWhiteSpace(oldBillCode) || SQLDBManger.getDbHelper(DbName).GetSingle("select 1 from BillIndex where VchType = @type and BillCode = @old", "@type", typeId, "@old", oldBillCode) != null)
            {
                code = SubmitBill.NextBillCode(DbName, typeId, date.ToString("yyyy-MM-dd"));
            }
            DataTable result = new DataTable();
            result.Columns.Add("ReturnType", typeof(string));
            result.Columns.Add("ReturnValue", typeof(string));
            result.Rows.Add("BillType", typeId);
            result.Rows.Add("BillCode", code);
            return result;
        }
    }
}
