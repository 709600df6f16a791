/*
 * Tests member-card issuing, listing, recharging, consumption, birthday and bill-number features
 * of InsertVipCardBLL and GetVipCard, each against its own database. NewDb seeds two card types
 * and two branches. Issue creates a card through the business layer and returns its message. Bill
 * writes a bill header, one product line and the link from that bill to a card. Card reads a
 * single card back through the list method, so the balances checked there are the ones the list
 * computes.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Interface;
using Model;
using Xunit;

namespace BLL.Tests
{
    public class VipCardTests
    {
        /// <summary>
        /// Returns the issuing message. Fields not overridden take defaults that the assertions
        /// rely on, such as an opening balance of 100 and 5 points.
        /// </summary>
        private static string Issue(string db, string code, string name = "Li", string phone = "138", string type = "T1", string stype = "S1", string date = "2026-01-10 09:00:00", string money = "100", string birthday = "1990-05-20")
        {
            return new InsertVipCardBLL().InsertVipCard(db, "any", new InsertVip
            {
                VipCardCode = code, VipCardName = name, VipCardPhone = phone, CardTypeID = type, STypeID_ = stype,
                CardActivateDate = date, BeginMoney = money, BeginCent = "5", Birthday = birthday, CardholderAddress = "Road 1"
            });
        }

        private static string NewDb()
        {
            string db = TestDb.New();
            // Card types are chosen by ID (T1, T2) and shown by name.
            TestDb.Exec(db, "insert into VipCardType values ('T1', 'Gold'), ('T2', 'Silver')");
            TestDb.Exec(db, "insert into Stype (typeId, FullName) values ('S1', 'North'), ('S2', 'South')");
            return db;
        }

        /// <summary>
        /// A bill paid with card code: its header, one product line and the card link.
        /// </summary>
        private static void Bill(string db, int vchcode, int type, string date, double total, string card, string kind = "消费", string etype = "E1", int draft = 0)
        {
            // Vchcode is given explicitly, so tests can refer to bills by number.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, VchType, BillDate, BillCode, EtypeId, Total, Draft) values (@v, @t, @d, @c, @e, @total, @draft)",
                "@v", vchcode, "@t", type, "@d", date, "@c", "B" + vchcode, "@e", etype, "@total", total, "@draft", draft);
            // Quantity -2 at half the total as price, so every line is 2 units adding up to the
            // bill total. The consumption reports show the 2 as positive.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, Qty, Price, Total) values (@v, @t, 'P1', -2, @p, @total)", "@v", vchcode, "@t", type, "@p", total / 2, "@total", total);
            // The link is inserted from a select on the card code, so an unknown code writes no
            // link. kind separates normal spending from in-house purchases.
            TestDb.Exec(db, "insert into VipCardBill select @v, CardID, @k from VipCard where VipCardCode = @card", "@v", vchcode, "@k", kind, "@card", card);
        }

        private static GetVipCard.VipCard Card(string db, string code)
        {
            // Single fails the test unless the code matches exactly one card.
            return new GetVipCard().GetList(db, "any", code, "", "", "", "", "", "", "", "1").Single();
        }

        [Fact]
        public void IssueCardAndRefuseSameNumber()
        {
            string db = NewDb();
            Assert.Equal("新增成功", Issue(db, "C001"));
            // The same card number is refused even when the other details differ.
            Assert.Equal("会员卡号已存在", Issue(db, "C001", name: "Wang"));
            Assert.Equal("金额格式错误", Issue(db, "C002", money: "abc"));
            GetVipCard.VipCard card = Card(db, "C001");
            // A new card's balance equals its opening money, its points come from BeginCent, and
            // its state shows as normal.
            Assert.Equal(new[] { "Li", "Gold", "North", "100", "100", "5", "正常", "1" },
                new[] { card.BName, card.TypeName, card.STypeName, card.BeginMoney, card.Total, card.Jf, card.CardStateName, card.IFZhuzhi });
        }

        [Fact]
        public void ListAppliesFiltersAndPages()
        {
            string db = NewDb();
            Issue(db, "A01", name: "Li Lei", phone: "13800", date: "2026-01-05 10:00:00");
            Issue(db, "A02", name: "Wang", phone: "13900", type: "T2", stype: "S2", date: "2026-02-05 10:00:00");
            Issue(db, "B03", name: "Li Na", phone: "13901", date: "2026-03-05 10:00:00");
            TestDb.Exec(db, "update VipCard set CardState = 1 where VipCardCode = 'B03'");
            GetVipCard bll = new GetVipCard();
            string[] Codes(List<GetVipCard.VipCard> cards) => cards.Select(c => c.VipCardCode).ToArray();
            // The code filter matches part of the code: "A" finds A01 and A02 but not B03.
            Assert.Equal(new[] { "A01", "A02" }, Codes(bll.GetList(db, "any", "A", "", "", "", "", "", "", "", "1")));
            Assert.Equal(new[] { "A01", "B03" }, Codes(bll.GetList(db, "any", "", "Li", "", "", "", "", "", "", "1")));
            // The phone filter matches the leading digits: 1390 finds 13900 and 13901.
            Assert.Equal(new[] { "A02", "B03" }, Codes(bll.GetList(db, "any", "", "", "1390", "", "", "", "", "", "1")));
            // Activation date range from February 1 to March 31.
            Assert.Equal(new[] { "A02", "B03" }, Codes(bll.GetList(db, "any", "", "", "", "2026-02-01", "2026-03-31", "", "", "", "1")));
            Assert.Equal(new[] { "A02" }, Codes(bll.GetList(db, "any", "", "", "", "", "", "S2", "", "", "1")));
            // Card type is filtered by its name, not by its ID.
            Assert.Equal(new[] { "A02" }, Codes(bll.GetList(db, "any", "", "", "", "", "", "", "Silver", "", "1")));
            // State 1 is the lost state, and only B03 was set to it.
            List<GetVipCard.VipCard> lost = bll.GetList(db, "any", "", "", "", "", "", "", "", "1", "1");
            Assert.Equal("挂失", lost.Single().CardStateName);

            for (int i = 0; i < 20; i++) Issue(db, "Z" + i.ToString("00"));
            // With 20 Z cards, page 1 holds 18 and page 2 holds Z18 and Z19, ordered by code.
            Assert.Equal(18, bll.GetList(db, "any", "Z", "", "", "", "", "", "", "", "1").Count);
            Assert.Equal(new[] { "Z18", "Z19" }, Codes(bll.GetList(db, "any", "Z", "", "", "", "", "", "", "", "2")));
        }

        [Fact]
        public void RechargeRaisesBalanceAndWritesRow()
        {
            string db = NewDb();
            Issue(db, "C001");
            GetVipCard bll = new GetVipCard();
            // The 10 is added on top of the 50, so 100 + 50 + 10 = 160, and the record shows 60 as
            // the amount.
            Assert.Equal("充值成功", bll.VipCardRecharge(db, "any", "C001", "E1", "S1", "A1", "50", "10", "top up", "u1", "R1"));
            Assert.Equal("160", Card(db, "C001").Total);
            GetVipCard.GetVipCardRechargeModel row = bll.GetVipCardRecharge(db, "any", "C001", "", "", "", "1").Single();
            Assert.Equal(new[] { "C001", "Gold", "60", "160", "top up" }, new[] { row.cardno, row.CardType, row.cztotal, row.total, row.comment });

            // Reusing bill number R1 is refused.
            Assert.Equal("单据号已存在", bll.VipCardRecharge(db, "any", "C001", "E1", "S1", "A1", "50", "0", "", "u1", "R1"));
            Assert.Equal("会员卡不存在", bll.VipCardRecharge(db, "any", "NONE", "E1", "S1", "A1", "50", "0", "", "u1", "R2"));
            // A zero amount is refused.
            Assert.Equal("充值金额必须大于0", bll.VipCardRecharge(db, "any", "C001", "E1", "S1", "A1", "0", "", "", "u1", "R2"));
            // Setting the card's state to lost blocks recharging, and the refused calls leave the
            // balance at 160.
            TestDb.Exec(db, "update VipCard set CardState = 1");
            Assert.Equal("会员卡状态不正常，不能充值", bll.VipCardRecharge(db, "any", "C001", "E1", "S1", "A1", "50", "0", "", "u1", "R2"));
            Assert.Equal("160", Card(db, "C001").Total);
        }

        [Fact]
        public void RechargeListFiltersCardUserAndDates()
        {
            string db = NewDb();
            Issue(db, "C001");
            Issue(db, "C002");
            // Recharge rows are written directly so their dates and users are fixed: C001 gets 10
            // by u1 and 20 by u2, and C002 gets 30 by u1.
            TestDb.Exec(db, "insert into VipCardRecharge (CardID, BillDate, PayMoney, TotalAfter, LoginID) select CardID, '2026-01-01 10:00:00', 10, 110, 'u1' from VipCard where VipCardCode = 'C001'");
            TestDb.Exec(db, "insert into VipCardRecharge (CardID, BillDate, PayMoney, TotalAfter, LoginID) select CardID, '2026-02-01 10:00:00', 20, 130, 'u2' from VipCard where VipCardCode = 'C001'");
            TestDb.Exec(db, "insert into VipCardRecharge (CardID, BillDate, PayMoney, TotalAfter, LoginID) select CardID, '2026-02-02 10:00:00', 30, 130, 'u1' from VipCard where VipCardCode = 'C002'");
            GetVipCard bll = new GetVipCard();
            string[] Sums(List<GetVipCard.GetVipCardRechargeModel> rows) => rows.Select(r => r.cztotal).ToArray();
            Assert.Equal(new[] { "10", "20" }, Sums(bll.GetVipCardRecharge(db, "any", "C001", "", "", "", "1")));
            // The login filter finds u1's rows across both cards.
            Assert.Equal(new[] { "10", "30" }, Sums(bll.GetVipCardRecharge(db, "any", "", "u1", "", "", "1")));
            Assert.Equal(new[] { "20", "30" }, Sums(bll.GetVipCardRecharge(db, "any", "", "", "2026-02-01", "2026-02-28", "1")));
        }

        [Fact]
        public void ConsumptionListsPostedCardBillsWithNamesAndRunningTotals()
        {
            string db = NewDb();
            Issue(db, "C001", name: "Li", phone: "138");
            Issue(db, "C002", name: "Wang", phone: "139", type: "T2");
            // Login IDs map to employees, and the consumption list filters by login through this
            // map.
            TestDb.Exec(db, "insert into Belrator_User (LoginID, ETypeID) values ('u1', 'E1'), ('u2', 'E2')");
            GetVipCard bll = new GetVipCard();
            // A recharge of 50 with no gift raises C001 from 100 to 150. The empty bill number is
            // accepted.
            bll.VipCardRecharge(db, "any", "C001", "E1", "S1", "A1", "50", "0", "", "u1", "");
            TestDb.Exec(db, "update VipCardRecharge set BillDate = '2026-01-01 08:00:00'");
            Bill(db, 1, 177, "2026-01-02 10:00:00", 30, "C001");
            Bill(db, 2, 179, "2026-01-03 10:00:00", 10, "C001", etype: "E2");
            // The draft bill of 99 is expected to count nowhere.
            Bill(db, 3, 177, "2026-01-04 10:00:00", 99, "C001", draft: 1);
            Bill(db, 4, 177, "2026-02-01 10:00:00", 20, "C002");

            List<GetVipCard.GetVipCardConsumptionModel> rows = bll.GetVipCardConsumption(db, "any", "C001", "", "", "", "", "", "", "1");
            Assert.Equal(new[] { "1", "2" }, rows.Select(r => r.BillID).ToArray());
            // CZTotal is the 50 recharged and SumTotal accumulates spending (30), so total is 150
            // - 30 = 120.
            Assert.Equal(new[] { "销售发货单", "Gold", "消费", "B1", "2", "50", "30", "120" },
                new[] { rows[0].BillType, rows[0].CardTypeName, rows[0].billname, rows[0].billcode, rows[0].qty, rows[0].CZTotal, rows[0].SumTotal, rows[0].total });
            // The return takes 10 back: spending becomes 30 - 10 = 20, and the balance 150 - 20 =
            // 130.
            Assert.Equal(new[] { "销售退货单", "20", "130" }, new[] { rows[1].BillType, rows[1].SumTotal, rows[1].total });
            Assert.Equal("130", Card(db, "C001").Total);
            // The card list agrees, with a balance of 130 and accumulated spending of 20.
            Assert.Equal("20", Card(db, "C001").LjTotal);

            string[] Ids(List<GetVipCard.GetVipCardConsumptionModel> list) => list.Select(r => r.BillID).ToArray();
            // u2 maps to E2, the employee on the return.
            Assert.Equal(new[] { "2" }, Ids(bll.GetVipCardConsumption(db, "any", "", "u2", "", "", "", "", "", "1")));
            // A range starting January 3 takes in the return and C002's February sale.
            Assert.Equal(new[] { "2", "4" }, Ids(bll.GetVipCardConsumption(db, "any", "", "", "2026-01-03", "2026-02-28", "", "", "", "1")));
            Assert.Equal(new[] { "4" }, Ids(bll.GetVipCardConsumption(db, "any", "", "", "", "", "T2", "", "", "1")));
            Assert.Equal(new[] { "4" }, Ids(bll.GetVipCardConsumption(db, "any", "", "", "", "", "", "Wang", "", "1")));
            // The phone filter matches C001's 138.
            Assert.Equal(new[] { "1", "2" }, Ids(bll.GetVipCardConsumption(db, "any", "", "", "", "", "", "", "138", "1")));
        }

        [Fact]
        public void InHouseBillDetailListsItsLines()
        {
            string db = NewDb();
            Issue(db, "C001", name: "Li");
            TestDb.Exec(db, "insert into ptype (typeId, UserCode, FullName, Unit1) values ('P1', 'p-01', 'Shirt', 'pc')");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, ETypeID) values ('u1', 'E1'), ('u2', 'E2')");
            // Both bills are type 177, but bill 1 is an in-house purchase and bill 2 a normal one.
            Bill(db, 1, 177, "2026-01-02 10:00:00", 30, "C001", kind: "内购");
            Bill(db, 2, 177, "2026-01-02 11:00:00", 30, "C001");
            TestDb.Exec(db, "insert into ColorType values ('R', 'Red'); insert into SizeType values ('M', 'Medium')");
            TestDb.Exec(db, "update BillDetail set ColorId = 'R', SizeId = 'M' where Vchcode = 1");
            GetVipCard bll = new GetVipCard();
            // Arguments are login, bill type name, bill ID and page. The type name resolves to
            // 177, and the price of 15 is half of 30 for the 2 units.
            GetVipCard.GetFZVipCardConsumptionModel line = bll.GetFZVipCardConsumptionDetail(db, "any", "u1", "销售发货单", "1", "1").Single();
            Assert.Equal(new[] { "1", "177", "C001", "Li", "p-01", "Shirt", "pc", "Red", "Medium", "2", "15", "30" },
                new[] { line.BillID, line.BillType, line.VipCardCode, line.CardHolder, line.PTypeCode, line.PTypeName, line.Unit, line.ColorName, line.SizeName, line.Qty, line.Price, line.Total });
            // Bill 2 is not an in-house purchase.
            Assert.Empty(bll.GetFZVipCardConsumptionDetail(db, "any", "u1", "销售发货单", "2", "1"));
            // A type name that doesn't match the bill finds nothing.
            Assert.Empty(bll.GetFZVipCardConsumptionDetail(db, "any", "u1", "销售退货单", "1", "1"));
            // u2 maps to E2, but bill 1 was made by E1.
            Assert.Empty(bll.GetFZVipCardConsumptionDetail(db, "any", "u2", "销售发货单", "1", "1"));
        }

        [Fact]
        public void BirthdaysFallInTheRangeAcrossYearEnd()
        {
            string db = NewDb();
            Issue(db, "C001", birthday: "1990-12-30");
            Issue(db, "C002", birthday: "1985-01-03", stype: "S2");
            Issue(db, "C003", birthday: "1970-06-15");
            GetVipCard bll = new GetVipCard();
            string[] Codes(List<GetVipCard.GetVipCardBirthdayModel> list) => list.Select(r => r.VipCardCode).ToArray();
            Assert.Equal(new[] { "C003" }, Codes(bll.GetVipCardBirthday(db, "any", "", "2026-06-01", "2026-06-30", "1")));
            // Only month and day count. A range from December 25 to January 5 spans the year end
            // and finds both the January 3 and December 30 birthdays, whatever the birth years.
            Assert.Equal(new[] { "C002", "C001" }, Codes(bll.GetVipCardBirthday(db, "any", "", "2026-12-25", "2027-01-05", "1")));
            Assert.Equal(new[] { "C002" }, Codes(bll.GetVipCardBirthday(db, "any", "S2", "2026-12-25", "2027-01-05", "1")));
            // A one-day range includes that day.
            GetVipCard.GetVipCardBirthdayModel row = bll.GetVipCardBirthday(db, "any", "", "2026-06-15", "2026-06-15", "1").Single();
            Assert.Equal(new[] { "Gold", "Road 1", "正常" }, new[] { row.CardType, row.CardholderAddress, row.CardStateName });
        }

        [Fact]
        public void BillNumberFollowsTheBillTables()
        {
            string db = NewDb();
            // One existing type 177 number on January 5 with sequence 0007, plus a free-form X-1.
            TestDb.Exec(db, "insert into BillIndex (VchType, BillCode) values (177, '177-20260105-0007'), (177, 'X-1')");
            GetVipCard bll = new GetVipCard();
            List<GetVipCard.GetGetBillCode> pairs = bll.GetGetBillCodeFromGrasp(db, "any", "u1", "0", "销售发货单", "", "2026-01-05");
            // The type can be given by name and comes back as 177. The new number takes the next
            // sequence, 0008.
            Assert.Equal(new[] { "BillType=177", "BillCode=177-20260105-0008" }, pairs.Select(p => p.ReturnType + "=" + p.ReturnValue).ToArray());
            // On a date with no bills, the sequence starts at 0001.
            Assert.Equal("177-20260106-0001", bll.GetGetBillCodeFromGrasp(db, "any", "u1", "0", "177", "", "2026-01-06")[1].ReturnValue);
            // A supplied number that isn't in use yet is kept as given.
            Assert.Equal("MY-1", bll.GetGetBillCodeFromGrasp(db, "any", "u1", "0", "177", "MY-1", "2026-01-06")[1].ReturnValue);
            // A supplied number already in BillIndex is replaced by a generated one.
            Assert.Equal("177-20260105-0008", bll.GetGetBillCodeFromGrasp(db, "any", "u1", "0", "177", "X-1", "2026-01-05")[1].ReturnValue);
            // An unknown type returns a single entry carrying the error in ReturnMsg.
            Assert.Equal("单据类型不存在: no such", Assert.Single(bll.GetGetBillCodeFromGrasp(db, "any", "u1", "0", "no such", "", "2026-01-05")).ReturnMsg);
        }
    }
}
