/*
 * Turns member-card query results from a version-specific data layer into lists of flat string
 * models: card lists, recharge records, consumption records, birthdays and in-house purchase bill
 * details. It also provides a recharge pass-through and a bill-code lookup. Each method first
 * resolves a BasePhoneInterface from EditionName through PhoneInterfaceManger and fetches a
 * DataTable. It then adds any missing optional columns so that reads by name do not throw, and
 * copies the rows into models. Every list method except the bill-code lookup shares one paging
 * scheme driven by CountNub: page 1 yields rows 0–17, page n yields the 20 rows starting at
 * (n-1)*20-2, and a CountNub that does not parse yields every row. No state is kept between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using DBUtility.PhoneInterface;
using System.Data;
using System.Security.Cryptography;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields; each method creates its own result list and its own data-layer object on
    /// every call.
    /// </summary>
    public class GetVipCard
    {
        /// <summary>
        ///会员卡列表
        /// </summary>
        public List<VipCard> GetList(string DbName, string EditionName, string VipCardCode, string VipCardName, string VipCardPhone, string BeginDate, string EndDate, string STypeID_, string CardType, string CardZT, string CountNub)
        {
            List<VipCard> vipCards = new List<VipCard>();
            // EditionName selects which BasePhoneInterface implementation answers the query;
            // DbName is handed on to it unchanged.
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // All filters go to the data layer as raw strings, so filtering happens there and only
            // paging and mapping happen in this method.
            DataTable dt = pif.GetVipCard(DbName, VipCardCode, VipCardName, VipCardPhone, BeginDate, EndDate, STypeID_, CardType, CardZT);
            // The row count is taken once here; adding columns below does not change it, so it
            // stays valid for the paging bounds.
            int Count = dt.Rows.Count;
            // These ten columns are optional in the source. Each missing one is added empty, so
            // its cells read as DBNull, ToString gives an empty string, and the indexer in the
            // loop does not throw. Columns such as 卡号, CardID or 现金额 are not added, so the source
            // table must supply them.
            if (!dt.Columns.Contains("STypeName"))
            {
                dt.Columns.Add("STypeName", typeof(string));
            }
            if (!dt.Columns.Contains("IFZhuzhi"))
            {
                dt.Columns.Add("IFZhuzhi", typeof(string));
            }
            if (!dt.Columns.Contains("STypeID_"))
            {
                dt.Columns.Add("STypeID_", typeof(string));
            }
            if (!dt.Columns.Contains("Graph"))
            {
                dt.Columns.Add("Graph", typeof(string));
            }
            if (!dt.Columns.Contains("Discount"))
            {
                dt.Columns.Add("Discount", typeof(string));
            }
            if (!dt.Columns.Contains("Birthday"))
            {
                dt.Columns.Add("Birthday", typeof(string));
            }
            if (!dt.Columns.Contains("VipCardPhone"))
            {
                dt.Columns.Add("VipCardPhone", typeof(string));
            }
            if (!dt.Columns.Contains("CardActivateDate"))
            {
                dt.Columns.Add("CardActivateDate", typeof(string));
            }
            if (!dt.Columns.Contains("CardState"))
            {
                // If CardState is absent it is added empty, which gives every row an empty
                // CardState and an empty CardStateName below.
                dt.Columns.Add("CardState", typeof(string));
            }
            if (!dt.Columns.Contains("CardStateName"))
            {
                dt.Columns.Add("CardStateName", typeof(string));
            }
            // fromRow is inclusive and toRow exclusive in the loop below.
            int fromRow;
            int toRow;
            try
            {
                // A CountNub that is null, non-numeric or outside the int range throws here and
                // falls into the catch, which returns every row instead of one page.
                int countNub = int.Parse(CountNub);
                // Page 1 holds 18 rows (0–17). Later pages hold 20 rows each, shifted back by two
                // so they continue right after it: page 2 is rows 18–37 and page 3 is rows 38–57.
                if (countNub == 1)
                {
                    fromRow = 0;
                    toRow = 18;
                }
                else
                {
                    // Worked example for countNub 3: fromRow = 2*20-1-1 = 38 and toRow = 3*20-1-1
                    // = 58.
                    fromRow = (countNub - 1) * 20 - 1 - 1;
                    toRow = countNub * 20 - 1 - 1;
                }
                // A start beyond the end returns the empty list at once. A start exactly equal to
                // Count also yields nothing, because the loop condition fails on its first test.
                if (fromRow > Count)
                {
                    return vipCards;
                }
                // Clipping keeps the last page short instead of indexing past the table. For
                // example, with 25 rows, page 2 becomes rows 18–24, and page 1 on a 10-row table
                // becomes rows 0–9.
                if (toRow > Count)
                {
                    toRow = Count;
                }
            }
            catch
            {
                // Fallback when CountNub does not parse: no paging, every row is mapped.
                fromRow = 0;
                toRow = dt.Rows.Count;
            }
            for (int i = fromRow; i < toRow; i++)
            {
                // A row whose state is not 0, 1, 2 or 4 gets an empty name.
                string CardStateName = "";
                if (dt.Rows[i]["CardState"].ToString() == "0")
                {
                    CardStateName = "正常";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "1")
                {
                    CardStateName = "挂失";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "2")
                {
                    CardStateName = "退卡";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "4")
                {
                    CardStateName = "休眠";
                }
                // Unlike the other list methods, this one trims every value. The Chinese-named
                // columns and CardID are read directly, so a source table without any of them
                // throws ArgumentException here.
                VipCard vipCard = new VipCard()
                {
                    VipCardCode = dt.Rows[i]["卡号"].ToString().Trim(),
                    TypeName = dt.Rows[i]["卡类型"].ToString().Trim(),
                    BName = dt.Rows[i]["持卡人"].ToString().Trim(),
                    Deleted = dt.Rows[i]["删除"].ToString().Trim(),
                    FullName = dt.Rows[i]["会员级别"].ToString().Trim(),
                    LjTotal = dt.Rows[i]["累计消费额"].ToString().Trim(),
                    LjJf = dt.Rows[i]["积分"].ToString().Trim(),
                    Comment = dt.Rows[i]["备注"].ToString().Trim(),
                    BeginMoney = dt.Rows[i]["初始余额"].ToString().Trim(),
                    CardState = dt.Rows[i]["CardState"].ToString().Trim(),
                    CardStateName = CardStateName,
                    BeginCent = dt.Rows[i]["初始积分"].ToString().Trim(),
                    Jf = dt.Rows[i]["现积分"].ToString().Trim(),
                    Total = dt.Rows[i]["现金额"].ToString().Trim(),
                    CardID = dt.Rows[i]["CardID"].ToString().Trim(),
                    Graph = dt.Rows[i]["Graph"].ToString().Trim()
                };

                // A trimmed value of exactly Y maps to "1". Anything else, including the empty
                // cell of a column added above, maps to "0".
                vipCard.IFZhuzhi = (dt.Rows[i]["IFZhuzhi"].ToString().Trim() == "Y") ? "1" : "0";
                vipCard.CardActivateDate = dt.Rows[i]["CardActivateDate"].ToString().Trim();
                vipCard.VipCardPhone = dt.Rows[i]["VipCardPhone"].ToString().Trim();
                vipCard.Birthday = dt.Rows[i]["Birthday"].ToString().Trim();
                vipCard.Discount = dt.Rows[i]["Discount"].ToString().Trim();
                vipCard.STypeID_ = dt.Rows[i]["STypeID_"].ToString().Trim();
                vipCard.STypeName = dt.Rows[i]["STypeName"].ToString().Trim();
                vipCards.Add(vipCard);
            }
            return vipCards;
        }

        /// <summary>
        /// 会员卡充值
        /// </summary>
        public string VipCardRecharge(string DbName, string EditionName, string CardNO, string ETypeID_, string STypeID_, string PayAtypeID_, string PayMoney, string Preferential, string Comment, string LoginID, string BillCode)
        {
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Plain pass-through: the data layer's string result goes back to the caller
            // unchanged, with no parsing or checks in this class.
            return pif.VipCardRecharge(DbName, CardNO, ETypeID_, STypeID_, PayAtypeID_, PayMoney, Preferential, Comment, LoginID, BillCode);
        }

        /// <summary>
        /// 会员卡充值表
        /// </summary>
        public List<GetVipCardRechargeModel> GetVipCardRecharge(string DbName, string EditionName, string VipCardCode, string LoginId, string StratDate, string EndDate, string CountNub)
        {
            List<GetVipCardRechargeModel> getVipCardRechargeModel = new List<GetVipCardRechargeModel>();
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // No optional columns are added in this method, so all six columns read in the loop
            // must come from the data layer.
            DataTable dt = pif.GetVipCardRecharge(DbName, VipCardCode, LoginId, StratDate, EndDate);
            int Count = dt.Rows.Count;
            int fromRow;
            int toRow;
            try
            {
                // Same paging as GetList: page 1 is rows 0–17, page n starts at (n-1)*20-2 and
                // spans 20 rows, and an unparsable CountNub returns every row.
                int countNub = int.Parse(CountNub);
                if (countNub == 1)
                {
                    fromRow = 0;
                    toRow = 18;
                }
                else
                {
                    fromRow = (countNub - 1) * 20 - 1 - 1;
                    toRow = countNub * 20 - 1 - 1;
                }
                if (fromRow > Count)
                {
                    return getVipCardRechargeModel;
                }
                if (toRow > Count)
                {
                    toRow = Count;
                }
            }
            catch
            {
                fromRow = 0;
                toRow = dt.Rows.Count;
            }
            for (int i = fromRow; i < toRow; i++)
            {
                // Cells are copied as their ToString text without trimming, so padding or date
                // formatting from the source carries through.
                getVipCardRechargeModel.Add(new GetVipCardRechargeModel()
                {
                    cardno = dt.Rows[i]["卡号"].ToString(),
                    CardType = dt.Rows[i]["卡类型"].ToString(),
                    billdate = dt.Rows[i]["充值日期"].ToString(),
                    cztotal = dt.Rows[i]["充值金额"].ToString(),
                    total = dt.Rows[i]["充值后余额"].ToString(),
                    comment = dt.Rows[i]["备注"].ToString()
                });
            }
            return getVipCardRechargeModel;
        }

        /// <summary>
        /// 会员卡消费表
        /// </summary>
        public List<GetVipCardConsumptionModel> GetVipCardConsumption(string DbName, string EditionName, string VipCardCode, string LoginId, string StratDate, string EndDate, string CardType, string VipCardName, string VipCardPhone, string CountNub)
        {
            List<GetVipCardConsumptionModel> getVipCardConsumptionModel = new List<GetVipCardConsumptionModel>();
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // The raw consumption table first goes through Billtype.GetBillTypeName with the
            // edition. The column checks and the loop below all work on the table it returns.
            // BillName is read in the loop but not added here, so that returned table must carry
            // it.
            DataTable dt = Billtype.GetBillTypeName(EditionName, pif.GetVipCardConsumption(DbName, VipCardCode, LoginId, StratDate, EndDate, CardType, VipCardName, VipCardPhone));
            // Missing optional columns are added empty, so the matching model fields become empty
            // strings rather than the reads throwing.
            if (!dt.Columns.Contains("VipCardName"))
            {
                dt.Columns.Add("VipCardName", typeof(string));
            }
            if (!dt.Columns.Contains("CZTotal"))
            {
                dt.Columns.Add("CZTotal", typeof(string));
            }
            if (!dt.Columns.Contains("SumTotal"))
            {
                dt.Columns.Add("SumTotal", typeof(string));
            }
            if (!dt.Columns.Contains("CardTypeName"))
            {
                dt.Columns.Add("CardTypeName", typeof(string));
            }
            if (!dt.Columns.Contains("BillID"))
            {
                dt.Columns.Add("BillID", typeof(string));
            }
            if (!dt.Columns.Contains("BillType"))
            {
                dt.Columns.Add("BillType", typeof(string));
            }
            // Counted after the column checks; adding columns leaves the row count unchanged.
            int Count = dt.Rows.Count;
            int fromRow;
            int toRow;
            try
            {
                // Same paging rule as the other list methods; for example, CountNub 2 yields rows
                // 18 to 37 when the table has at least 38 rows.
                int countNub = int.Parse(CountNub);
                if (countNub == 1)
                {
                    fromRow = 0;
                    toRow = 18;
                }
                else
                {
                    fromRow = (countNub - 1) * 20 - 1 - 1;
                    toRow = countNub * 20 - 1 - 1;
                }
                if (fromRow > Count)
                {
                    return getVipCardConsumptionModel;
                }
                if (toRow > Count)
                {
                    toRow = Count;
                }
            }
            catch
            {
                fromRow = 0;
                toRow = dt.Rows.Count;
            }
            for (int i = fromRow; i < toRow; i++)
            {
                // The model's BillType is filled from the BillName column, not from the BillType
                // column checked above. The Chinese-named columns and CardType must exist in the
                // source.
                getVipCardConsumptionModel.Add(new GetVipCardConsumptionModel()
                {
                    BillID = dt.Rows[i]["BillID"].ToString(),
                    BillType = dt.Rows[i]["BillName"].ToString(),
                    cardno = dt.Rows[i]["卡号"].ToString(),
                    CardType = dt.Rows[i]["CardType"].ToString(),
                    billdate = dt.Rows[i]["结算日期"].ToString(),
                    billname = dt.Rows[i]["单据种类"].ToString(),
                    billcode = dt.Rows[i]["单据号码"].ToString(),
                    CardTypeName = dt.Rows[i]["CardTypeName"].ToString(),
                    qty = dt.Rows[i]["消费数量"].ToString(),
                    total = dt.Rows[i]["充值后总额"].ToString(),
                    VipCardName = dt.Rows[i]["VipCardName"].ToString(),
                    CZTotal = dt.Rows[i]["CZTotal"].ToString(),
                    SumTotal = dt.Rows[i]["SumTotal"].ToString(),
                    comment = dt.Rows[i]["备注"].ToString()
                });
            }
            return getVipCardConsumptionModel;
        }

        /// <summary>
        /// 会员卡生日表
        /// </summary>
        public List<GetVipCardBirthdayModel> GetVipCardBirthday(string DbName, string EditionName, string STypeID_, string BeginDate, string EndDate, string CountNub)
        {
            List<GetVipCardBirthdayModel> getVipCardBirthdayModel = new List<GetVipCardBirthdayModel>();
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // STypeID_ and the date range go to the data layer as given; no optional columns are
            // checked before paging here.
            DataTable dt = pif.GetVipCardBirthday(DbName, STypeID_, BeginDate, EndDate);
            int Count = dt.Rows.Count;
            int fromRow;
            int toRow;
            try
            {
                // Same paging as GetList; an unparsable CountNub returns every row.
                int countNub = int.Parse(CountNub);
                if (countNub == 1)
                {
                    fromRow = 0;
                    toRow = 18;
                }
                else
                {
                    fromRow = (countNub - 1) * 20 - 1 - 1;
                    toRow = countNub * 20 - 1 - 1;
                }
                if (fromRow > Count)
                {
                    return getVipCardBirthdayModel;
                }
                if (toRow > Count)
                {
                    toRow = Count;
                }
            }
            catch
            {
                fromRow = 0;
                toRow = dt.Rows.Count;
            }
            // Columns are ensured only after the paging window is fixed. That order is harmless
            // because adding columns does not change the row count. CardActivateDate,
            // VipCardPhone, Birthday and CardState are not ensured here, so the source must supply
            // them.
            if (!dt.Columns.Contains("VipCardName"))
            {
                dt.Columns.Add("VipCardName", typeof(string));
            }
            if (!dt.Columns.Contains("CZTotal"))
            {
                dt.Columns.Add("CZTotal", typeof(string));
            }
            if (!dt.Columns.Contains("SumTotal"))
            {
                dt.Columns.Add("SumTotal", typeof(string));
            }
            string CardStateName = "";
            for (int i = fromRow; i < toRow; i++)
            {
                // State codes map to the same four names as in GetList: 0, 1, 2 and 4.
                if (dt.Rows[i]["CardState"].ToString() == "0")
                {
                    CardStateName = "正常";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "1")
                {
                    CardStateName = "挂失";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "2")
                {
                    CardStateName = "退卡";
                }
                else if (dt.Rows[i]["CardState"].ToString() == "4")
                {
                    CardStateName = "休眠";
                }
                getVipCardBirthdayModel.Add(new GetVipCardBirthdayModel()
                {
                    VipCardCode = dt.Rows[i]["卡号"].ToString(),
                    CardActivateDate = dt.Rows[i]["CardActivateDate"].ToString(),
                    VipCardName = dt.Rows[i]["VipCardName"].ToString(),
                    VipCardPhone = dt.Rows[i]["VipCardPhone"].ToString(),
                    CardType = dt.Rows[i]["卡类型"].ToString(),
                    CardState = dt.Rows[i]["CardState"].ToString(),
                    CardholderAddress = dt.Rows[i]["持卡人地址"].ToString(),
                    CardholderID = dt.Rows[i]["持卡人ID"].ToString(),
                    Birthday = dt.Rows[i]["Birthday"].ToString(),
                    CardStateName = CardStateName,
                    CardholderOrganization = dt.Rows[i]["持卡人单位"].ToString()
                });
            }
            return getVipCardBirthdayModel;
        }

        /// <summary>
        /// 内购消费单据
        /// </summary>
        public List<GetFZVipCardConsumptionModel> GetFZVipCardConsumptionDetail(string DbName, string EditionName, string LoginID, string BillType, string BillID, string CountNub)
        {
            List<GetFZVipCardConsumptionModel> getFZVipCardConsumptionModelInfo = new List<GetFZVipCardConsumptionModel>();
            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // BillType arrives as caller text and is converted by Billtype.GetBillTypeid with the
            // edition name. The data layer receives the converted value, not the caller's text.
            string billtypeid = Billtype.GetBillTypeid(BillType, EditionName);
            DataTable dt = pif.GetFZVipCardConsumptionDetail(DbName, LoginID, billtypeid, BillID);
            // Four optional columns are added if missing; none of them is read into the model
            // below.
            if (!dt.Columns.Contains("VipCardName"))
            {
                dt.Columns.Add("VipCardName", typeof(string));
            }
            if (!dt.Columns.Contains("CZTotal"))
            {
                dt.Columns.Add("CZTotal", typeof(string));
            }
            if (!dt.Columns.Contains("SumTotal"))
            {
                dt.Columns.Add("SumTotal", typeof(string));
            }
            if (!dt.Columns.Contains("CardTypeName"))
            {
                dt.Columns.Add("CardTypeName", typeof(string));
            }
            // Counted after the column checks so that the paging bounds use the final table.
            int Count = dt.Rows.Count;
            int fromRow;
            int toRow;
            try
            {
                // Same paging rule: page 1 is rows 0–17, and page n covers rows (n-1)*20-2 up to
                // n*20-2 exclusive, clipped to Count.
                int countNub = int.Parse(CountNub);
                if (countNub == 1)
                {
                    fromRow = 0;
                    toRow = 18;
                }
                else
                {
                    fromRow = (countNub - 1) * 20 - 1 - 1;
                    toRow = countNub * 20 - 1 - 1;
                }
                if (fromRow > Count)
                {
                    return getFZVipCardConsumptionModelInfo;
                }
                if (toRow > Count)
                {
                    toRow = Count;
                }
            }
            catch
            {
                fromRow = 0;
                toRow = dt.Rows.Count;
            }
            for (int i = fromRow; i < toRow; i++)
            {
                // All sixteen fields are read by English column names, none of which is among the
                // columns added above, so each must exist in the source table or the indexer
                // throws.
                getFZVipCardConsumptionModelInfo.Add(new GetFZVipCardConsumptionModel()
                {
                    BillID = dt.Rows[i]["BillID"].ToString(),
                    BillType = dt.Rows[i]["BillType"].ToString(),
                    BillDate = dt.Rows[i]["BillDate"].ToString(),
                    VipCardCode = dt.Rows[i]["VipCardCode"].ToString(),
                    CardHolder = dt.Rows[i]["CardHolder"].ToString(),
                    PTypeID_ = dt.Rows[i]["PTypeID_"].ToString(),
                    PTypeCode = dt.Rows[i]["PTypeCode"].ToString(),
                    PTypeName = dt.Rows[i]["PTypeName"].ToString(),
                    Unit = dt.Rows[i]["Unit"].ToString(),
                    ColorID = dt.Rows[i]["ColorID"].ToString(),
                    ColorName = dt.Rows[i]["ColorName"].ToString(),
                    SizeID = dt.Rows[i]["SizeID"].ToString(),
                    SizeName = dt.Rows[i]["SizeName"].ToString(),
                    Qty = dt.Rows[i]["Qty"].ToString(),
                    Price = dt.Rows[i]["Price"].ToString(),
                    Total = dt.Rows[i]["Total"].ToString()
                });
            }
            return getFZVipCardConsumptionModelInfo;
        }

        /// <summary>
        /// Returns every row with no paging. A data-layer call that throws is turned into an error
        /// entry in the list instead of reaching the caller.
        /// </summary>
        public List<GetGetBillCode> GetGetBillCodeFromGrasp(string DbName, string EditionName, string LoginID, string nWork, string BillType, string oldBillCode, string BillDate)
        {
            List<GetGetBillCode> getGetBillCode = new List<GetGetBillCode>();

            BasePhoneInterface pif = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);


            // Starts as an empty table, so if the call throws, the loop adds nothing and one entry
            // carries the error instead.
            DataTable dt = new DataTable();
            string err = "";
            try
            {
                 // Copy gives this method its own detached table with the same schema and rows.
                 dt = pif.GetGetBillCodeFromGrasp(DbName, LoginID, nWork, BillType, oldBillCode, BillDate).Copy();
            }
            catch (Exception ex) { err = ex.Message; }

            // ReturnType and ReturnValue are taken from the first two columns by position,
            // whatever those columns are named; a table with fewer than two columns throws here.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                // ReturnMsg on these entries is always empty: rows exist only when the call
                // succeeded, and in that case err was never set.
                getGetBillCode.Add(new GetGetBillCode() 
                {
                    ReturnType = dt.Rows[i][0].ToString(),
                    ReturnValue = dt.Rows[i][1].ToString(),
                    ReturnMsg = err
                });
            }
            // Adds one entry with empty type and value that carries the exception message. If the
            // exception's Message is itself empty, no entry is added and the caller gets an empty
            // list.
            if (err != "")
            {
                getGetBillCode.Add(new GetGetBillCode() { ReturnType = "", ReturnValue = "", ReturnMsg = err });
            }

            return getGetBillCode;
        }

        #region VipCard
        /// <summary>
        /// Flat, all-string row built by GetList. Every value is trimmed cell text, so numbers and
        /// dates keep whatever formatting the source produced.
        /// </summary>
        public class VipCard
        {
            /// <summary>
            /// CardID
            /// </summary>
            public string CardID
            {
                get;
                set;
            }
            /// <summary>
            /// 卡号
            /// </summary>
            public string VipCardCode
            {
                get;
                set;
            }
            /// <summary>
            /// 卡类型
            /// </summary>
            public string TypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 持卡人
            /// </summary>
            public string BName
            {
                get;
                set;
            }
            /// <summary>
            /// 删除
            /// </summary>
            public string Deleted
            {
                get;
                set;
            }
            /// <summary>
            /// 会员级别
            /// </summary>
            public string FullName
            {
                get;
                set;
            }
            /// <summary>
            /// 累计消费额
            /// </summary>
            public string LjTotal
            {
                get;
                set;
            }
            /// <summary>
            /// 积分
            /// </summary>
            public string LjJf
            {
                get;
                set;
            }
            /// <summary>
            /// 备注
            /// </summary>
            public string Comment
            {
                get;
                set;
            }
            /// <summary>
            /// 初始余额
            /// </summary>
            public string BeginMoney
            {
                get;
                set;
            }
            /// <summary>
            /// 初始积分
            /// </summary>
            public string BeginCent
            {
                get;
                set;
            }
            /// <summary>
            /// 现积分
            /// </summary>
            public string Jf
            {
                get;
                set;
            }
            /// <summary>
            /// 现金额
            /// </summary>
            public string Total
            {
                get;
                set;
            }
            /// <summary>
            /// 卡状态
            /// </summary>
            public string CardState
            {
                // Raw state code text. GetList names codes 0, 1, 2 and 4 in CardStateName; any
                // other code gets an empty name.
                get;
                set;
            }            
            /// <summary>
            /// 卡状态名
            /// </summary>
            public string CardStateName
            {
                get;
                set;
            }
            /// <summary>
            /// 发卡日期
            /// </summary>
            public string CardActivateDate
            {
                get;
                set;
            }
            /// <summary>
            /// 电话
            /// </summary>
            public string VipCardPhone
            {
                get;
                set;
            }
            /// <summary>
            /// 生日
            /// </summary>
            public string Birthday
            {
                get;
                set;
            }
            /// <summary>
            /// 卡折扣
            /// </summary>
            public string Discount
            {
                get;
                set;
            }
            /// <summary>
            /// 门店类别
            /// </summary>
            public string STypeID_
            {
                get;
                set;
            }
            /// <summary>
            /// 门店类别名称
            /// </summary>
            public string STypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 照片
            /// </summary>
            public string Graph
            {
                get;
                set;
            }
            /// <summary>
            /// 主次卡
            /// </summary>
            public string IFZhuzhi
            {
                // Set by GetList to "1" when the source IFZhuzhi cell is Y after trimming,
                // otherwise to "0", including when that column was missing.
                get;
                set;
            }
        }
        #endregion

        #region 会员卡生日
        /// <summary>
        /// Row model filled by GetVipCardBirthday; values are untrimmed cell text, and
        /// CardStateName is derived from the CardState code.
        /// </summary>
        public class GetVipCardBirthdayModel
        {
            /// <summary>
            /// 卡号
            /// </summary>
            public string VipCardCode { get; set; }
            /// <summary>
            /// 办卡日期
            /// </summary>
            public string CardActivateDate { get; set; }
            /// <summary>
            /// 持卡人
            /// </summary>
            public string VipCardName { get; set; }
            /// <summary>
            /// 电话
            /// </summary>
            public string VipCardPhone { get; set; }
            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardType { get; set; }
            /// <summary>
            /// 卡状态
            /// </summary>
            public string CardState { get; set; }
            /// <summary>
            /// 卡状态名
            /// </summary>
            public string CardStateName { get; set; }
            /// <summary>
            /// 持卡人地址
            /// </summary>
            public string CardholderAddress { get; set; }
            /// <summary>
            /// 持卡人证件号码
            /// </summary>
            public string CardholderID { get; set; }
            /// <summary>
            /// 生日
            /// </summary>
            public string Birthday { get; set; }
            /// <summary>
            /// 持卡人单位
            /// </summary>
            public string CardholderOrganization { get; set; }
        }
        #endregion

        #region 会员卡充值表
        /// <summary>
        /// Row model filled by GetVipCardRecharge; each property holds the ToString text of the
        /// matching source cell.
        /// </summary>
        public class GetVipCardRechargeModel
        {
            /// <summary>
            /// 卡号
            /// </summary>
            public string cardno { get; set; }
            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardType { get; set; }
            /// <summary>
            /// 充值金额
            /// </summary>
            public string cztotal { get; set; }
            /// <summary>
            /// 充值后余额
            /// </summary>
            public string total { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string comment { get; set; }
            /// <summary>
            /// 单据名称
            /// </summary>
            public string billname { get; set; }
            /// <summary>
            /// 充值日期
            /// </summary>
            public string billdate { get; set; }
        }
        #endregion

        #region 会员卡消费表
        /// <summary>
        /// Row model filled by GetVipCardConsumption. VipCardName, CZTotal, SumTotal, CardTypeName
        /// and BillID are empty strings whenever the source table lacked those columns.
        /// </summary>
        public class GetVipCardConsumptionModel
        {
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// billtype
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 卡号
            /// </summary>
            public string cardno { get; set; }
            /// <summary>
            /// 卡类型
            /// </summary>
            public string CardType { get; set; }
            /// <summary>
            /// 结算日期
            /// </summary>
            public string billdate { get; set; }
            /// <summary>
            /// 单据种类
            /// </summary>
            public string billname { get; set; }
            /// <summary>
            /// 单据号码
            /// </summary>
            public string billcode { get; set; }
            /// <summary>
            /// 消费数量
            /// </summary>
            public string qty { get; set; }
            /// <summary>
            /// 充值后总额
            /// </summary>
            public string total { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string comment { get; set; }
            /// <summary>
            /// 持卡人
            /// </summary>
            public string VipCardName { get; set; }
            /// <summary>
            /// 累计充值额
            /// </summary>
            public string CZTotal { get; set; }
            /// <summary>
            /// 累计消费额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// CardTypeName
            /// </summary>
            public string CardTypeName { get; set; }
        }
        #endregion

        #region 获取单据编码
        /// <summary>
        /// Entry from GetGetBillCodeFromGrasp. It is either a row's first two cells with an empty
        /// ReturnMsg, or a single error entry with empty type and value and the exception message.
        /// </summary>
        public class GetGetBillCode
        {
            /// <summary>
            /// 类型
            /// </summary>
            public string ReturnType { get; set; }
            /// <summary>
            /// 值
            /// </summary>
            public string ReturnValue { get; set; }
            /// <summary>
            /// 错误
            /// </summary>
            public string ReturnMsg { get; set; }
        }
        #endregion

        #region 员工卡消费单据           
        /// <summary>
        /// Row model filled by GetFZVipCardConsumptionDetail, one per source row in the requested
        /// page, with every value as untrimmed cell text.
        /// </summary>
        public class GetFZVipCardConsumptionModel
        {
            /// <summary>
            /// 单据ID
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 会员卡号
            /// </summary>
            public string VipCardCode { get; set; }
            /// <summary>
            /// 持卡人
            /// </summary>
            public string CardHolder { get; set; }
            /// <summary>
            /// 商品ID
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 商品编码
            /// </summary>
            public string PTypeCode { get; set; }
            /// <summary>
            /// 商品名称
            /// </summary>
            public string PTypeName { get; set; }
            /// <summary>
            /// 单位
            /// </summary>
            public string Unit { get; set; }
            /// <summary>
            /// 颜色ID
            /// </summary>
            public string ColorID { get; set; }
            /// <summary>
            /// 颜色名称
            /// </summary>
            public string ColorName { get; set; }
            /// <summary>
            /// 规格ID
            /// </summary>
            public string SizeID { get; set; }
            /// <summary>
            /// 规格名称
            /// </summary>
            public string SizeName { get; set; }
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
        }
        #endregion

    }
}
