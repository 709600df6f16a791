/*
 * Drives the phone-bill flow. Rows in Belrator_BillIndex and Belrator_BillIndex_List are pushed by
 * SubmitBill into draft BillIndex and BillDetail rows. Posting then moves GoodsStocks and the
 * customer and cash balances. Seed builds the master data, PhoneBill writes a source bill, and
 * Value and Stock read single results back through exswl. Calls follow the order push, then post.
 * GerVchcodeById maps a phone bill id to the pushed Vchcode that Posting and HHPosting take.
 * Posting results are a table whose Result column is "0" when done and "1" when refused.
 */
using System;
using System.Data;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class PostingTests
    {
        /// <summary>
        /// Passed as the fourth argument to the push, bill-code and data-check calls.
        /// </summary>
        private const string Ed = "JhHl";
        /// <summary>
        /// xUnit builds a new test-class instance for every test, so this instance is not shared
        /// between tests.
        /// </summary>
        private readonly SubmitBill bill = new SubmitBill();

        /// <summary>
        /// Products p1 (10 in k1 at 5) and p2, warehouses k1 and k2, customer b1, cash a1,
        /// employees e1 (maker), e2 and e3.
        /// </summary>
        internal static string Seed()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into ptype (typeId, FullName, CostPrice) values ('p1', 'P1', 5), ('p2', 'P2', 8)");
            TestDb.Exec(db, "insert into stock (typeId, FullName, STypeId) values ('k1', 'K1', 's1'), ('k2', 'K2', 's2')");
            TestDb.Exec(db, "insert into btype (typeId, FullName) values ('b1', 'B1')");
            TestDb.Exec(db, "insert into atype (typeId, FullName) values ('a1', 'Cash')");
            TestDb.Exec(db, "insert into employee (typeId, FullName) values ('e1', 'Maker'), ('e2', 'Auditor2'), ('e3', 'Auditor3')");
            // Only p1 in k1 has stock: 10 at price 5, total 50. p2 has no stock row, which the
            // stock-count test relies on.
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Price, Total) values ('k1', 'p1', 10, 5, 50)");
            return db;
        }

        /// <summary>
        /// A phone bill of customer b1 by e1, paid on a1; lines as product, quantity, price.
        /// </summary>
        internal static void PhoneBill(string db, string id, string type, string k, string k2, string pay, string date, params object[] lines)
        {
            // PayMoney is stored as given, including "" for transfers and counts. Comment is built
            // with SQLite's || concatenation.
            TestDb.Exec(db, "insert into Belrator_BillIndex (BillNumberID, BillDate, BillTypeID, BTypeID_, KTypeID_, KTypeID2_, ETypeID_, PayATypeID_, PayMoney, Comment)"
                + " values (@id, @d, @t, 'b1', @k, @k2, 'e1', 'a1', @pay, 'note ' || @id)", "@id", id, "@d", date, "@t", type, "@k", k, "@k2", k2, "@pay", pay);
            // Lines are read three values at a time. The condition i + 2 < Length skips a trailing
            // incomplete group, and "nolines" passes none. Quantity and price are stored as text,
            // and the unit rate is always '1'.
            for (int i = 0; i + 2 < lines.Length; i += 3)
            {
                TestDb.Exec(db, "insert into Belrator_BillIndex_List (BillNumberID, PTypeID_, PDAQty, PDAPrice, UintRate) values (@id, @p, @q, @pr, '1')",
                    "@id", id, "@p", lines[i], "@q", lines[i + 1].ToString(), "@pr", lines[i + 2].ToString());
            }
        }

        internal static string Value(string db, string sql)
        {
            return new SubmitBill().exswl(db, sql).Rows[0][0].ToString();
        }

        private static string Stock(string db, string k, string p)
        {
            DataTable dt = new SubmitBill().exswl(db, "select Qty from GoodsStocks where KtypeId='" + k + "' and PtypeId='" + p + "'");
            // Returns "none" when no GoodsStocks row exists, so a missing row can be told apart
            // from a quantity of 0.
            return dt.Rows.Count == 0 ? "none" : dt.Rows[0][0].ToString();
        }

        private static string Result(DataTable dt)
        {
            return dt.Rows[0]["Result"].ToString();
        }

        [Fact]
        public void PushWritesADraftBillOnce()
        {
            string db = Seed();
            // Sale type 177: 3 × 10 gives a total of 30, of which 10 is paid.
            PhoneBill(db, "g1", "177", "k1", "", "10", "2026-12-10 09:00:00", "p1", 3, 10);
            // GetDaata reports whether the phone bill has been pushed: false before and true
            // after.
            Assert.False(bill.GetDaata(db, "g1"));
            Assert.True(bill.IsSubmitBill(db, "g1", "", Ed, "img"));
            Assert.True(bill.GetDaata(db, "g1"));
            string v = bill.GerVchcodeById(db, "g1");
            // An unknown phone bill id maps to "".
            Assert.Equal("", bill.GerVchcodeById(db, "other"));
            DataRow h = bill.exswl(db, "select * from BillIndex where Vchcode=" + v).Rows[0];
            // BillCode is type, bill date as yyyyMMdd and a four-digit sequence. Total is 3 × 10 =
            // 30, the bill stays a draft (1), and STypeId comes from warehouse k1.
            Assert.Equal(new object[] { "177", "177-20261210-0001", "30", "1", "s1" },
                new object[] { h["VchType"].ToString(), h["BillCode"], h["Total"].ToString(), h["Draft"].ToString(), h["STypeId"] });
            // The sold line is stored as -3, a stock-out. The payment line on account a1 carries
            // the 10 paid.
            Assert.Equal("-3", Value(db, "select Qty from BillDetail where PtypeId='p1' and Vchcode=" + v));
            Assert.Equal("10", Value(db, "select Total from BillDetail where AtypeId='a1' and Vchcode=" + v));
            // Pushing the same phone bill again is refused, and still only one BillIndex row
            // exists.
            Assert.False(bill.IsSubmitBill(db, "g1", "", Ed, "img"));
            Assert.Equal("1", Value(db, "select count(*) from BillIndex"));

            BillPosting posting = new BillPosting();
            Assert.True(posting.IfEXistsBillcode(db, Ed, "177-20261210-0001", "177"));
            // An empty type matches any type; a wrong type or another sequence number does not
            // match.
            Assert.True(posting.IfEXistsBillcode(db, Ed, "177-20261210-0001", ""));
            Assert.False(posting.IfEXistsBillcode(db, Ed, "177-20261210-0001", "179"));
            Assert.False(posting.IfEXistsBillcode(db, Ed, "177-20261210-0002", "177"));
        }

        [Fact]
        public void PostingMovesStockAndAccountsOnce()
        {
            string db = Seed();
            // This bill carries a text type name rather than the code. The push passes "177"
            // explicitly, and IsAuditingBill below also accepts that text as type 177.
            PhoneBill(db, "g1", "销售发货单", "k1", "", "10", "2026-12-10 09:00:00", "p1", 3, 10);
            Assert.True(bill.IsSubmitBill(db, "g1", "177", Ed, ""));
            string v = bill.GerVchcodeById(db, "g1");
            // Posting: stock 10 - 3 = 7, receivable 30 - 10 paid = 20, cash a1 up by 10, and Draft
            // cleared.
            Assert.Equal("0", Result(bill.Posting(db, v)));
            Assert.Equal("7", Stock(db, "k1", "p1"));
            Assert.Equal("20", Value(db, "select ArTotal from btype where typeId='b1'"));
            Assert.Equal("10", Value(db, "select Total from atype where typeId='a1'"));
            Assert.Equal("0", Value(db, "select Draft from BillIndex where Vchcode=" + v));
            // Re-posting is refused and leaves stock at 7. An unknown Vchcode is also refused.
            Assert.Equal("1", Result(bill.Posting(db, v)));
            Assert.Equal("7", Stock(db, "k1", "p1"));
            Assert.Equal("1", Result(bill.Posting(db, "999")));
        }

        [Fact]
        public void PostingRefusesAShortStockAndChangesNothing()
        {
            string db = Seed();
            // Each line alone fits the 10 in stock, but 8 + 3 = 11 does not, so the check covers
            // the lines together.
            PhoneBill(db, "g1", "177", "k1", "", "0", "2026-12-10 09:00:00", "p1", 8, 10, "p1", 3, 10);
            Assert.True(bill.IsSubmitBill(db, "g1", "177", Ed, ""));
            DataTable result = bill.Posting(db, bill.GerVchcodeById(db, "g1"));
            Assert.Equal("1", Result(result));
            Assert.Contains("p1", result.Rows[0]["Message"].ToString());
            // The refusal changes nothing: stock stays 10, the receivable stays 0, and both detail
            // rows remain drafts.
            Assert.Equal("10", Stock(db, "k1", "p1"));
            Assert.Equal("0", Value(db, "select ArTotal from btype"));
            Assert.Equal("2", Value(db, "select count(*) from BillDetail where Draft=1"));
        }

        [Fact]
        public void DataChecksRefuseIncompleteBills()
        {
            string db = Seed();
            BillPosting posting = new BillPosting();
            // One good bill, then one fault each: unknown product, zero quantity, unknown
            // warehouse, no lines, a transfer from a warehouse to itself, a payment bill with and
            // without money.
            PhoneBill(db, "ok", "179", "k1", "", "0", "2026-12-10 09:00:00", "p1", 1, 5);
            PhoneBill(db, "noproduct", "179", "k1", "", "0", "2026-12-10 09:00:00", "p9", 1, 5);
            PhoneBill(db, "zero", "179", "k1", "", "0", "2026-12-10 09:00:00", "p1", 0, 5);
            PhoneBill(db, "nostock", "179", "k9", "", "0", "2026-12-10 09:00:00", "p1", 1, 5);
            PhoneBill(db, "nolines", "179", "k1", "", "0", "2026-12-10 09:00:00");
            PhoneBill(db, "sameplace", "140", "k1", "k1", "0", "2026-12-10 09:00:00", "p1", 1, 0);
            PhoneBill(db, "pay", "442", "", "", "15", "2026-12-10 09:00:00");
            PhoneBill(db, "nopay", "442", "", "", "0", "2026-12-10 09:00:00");
            Assert.True(posting.ifDataTrue(db, Ed, "ok", "179"));
            Assert.True(posting.ifDataTrue(db, Ed, "ok", ""));
            // A matching or empty type passes. A different type, or an unknown bill, fails.
            Assert.False(posting.ifDataTrue(db, Ed, "ok", "177"));
            Assert.False(posting.ifDataTrue(db, Ed, "missing", ""));
            foreach (string id in new[] { "noproduct", "zero", "nostock", "nolines", "sameplace", "nopay" })
            {
                Assert.False(posting.ifDataTrue(db, Ed, id, ""));
                // The same checks gate the push, so none of these bills is pushed.
                Assert.False(bill.IsSubmitBill(db, id, "", Ed, ""));
            }
            Assert.True(posting.ifDataTrue(db, Ed, "pay", "442"));
            Assert.True(bill.IsSubmitBill(db, "pay", "", Ed, ""));
            Assert.Equal("0", Result(bill.Posting(db, bill.GerVchcodeById(db, "pay"))));
            // The 442 payment of 15 lowers the customer's receivable to -15 and raises cash to 15.
            Assert.Equal("-15", Value(db, "select ArTotal from btype"));
            Assert.Equal("15", Value(db, "select Total from atype"));
        }

        [Fact]
        public void TransferIsSentThenReceived()
        {
            string db = Seed();
            PhoneBill(db, "t1", "140", "k1", "k2", "", "2026-12-10 09:00:00", "p1", 4, 0);
            Assert.True(bill.IsSubmitBill(db, "t1", "140", Ed, ""));
            string v = bill.GerVchcodeById(db, "t1");
            // Receiving with HHPosting is refused until the transfer has been sent with FZPosting.
            Assert.Equal("1", Result(bill.HHPosting(db, v, Ed)));
            Assert.False(bill.fzGetDaata(db, "t1"));
            // FZPosting stores STypeId s9, EtypeId e2 and ReceiverId e3. The bill is found by id
            // "t1" with an empty Vchcode.
            Assert.True(bill.FZPosting(db, "s9", "", "e3", "e2", Ed, "t1"));
            Assert.True(bill.fzGetDaata(db, "t1"));
            // Sending takes stock out of k1 (10 - 4 = 6) but leaves k2 untouched, and the bill
            // stays a draft.
            Assert.Equal("6", Stock(db, "k1", "p1"));
            Assert.Equal("none", Stock(db, "k2", "p1"));
            Assert.Equal("1|s9|e2|e3", Value(db, "select Draft || '|' || STypeId || '|' || EtypeId || '|' || ReceiverId from BillIndex where Vchcode=" + v));
            // Sending again, this time by Vchcode, is refused.
            Assert.False(bill.FZPosting(db, "s9", v, "e3", "e2", Ed, ""));
            // Receiving puts 4 into k2 at price 5, the price p1 had in k1, and clears Draft. A
            // second receive is refused.
            Assert.Equal("0", Result(bill.HHPosting(db, v, Ed)));
            Assert.Equal("4", Stock(db, "k2", "p1"));
            Assert.Equal("5", Value(db, "select Price from GoodsStocks where KtypeId='k2'"));
            Assert.Equal("0", Value(db, "select Draft from BillIndex where Vchcode=" + v));
            Assert.Equal("1", Result(bill.HHPosting(db, v, Ed)));
        }

        [Fact]
        public void NetTransferIsPushedAndPostedWhole()
        {
            string db = Seed();
            PhoneBill(db, "t1", "140", "k1", "k2", "", "2026-12-10 09:00:00", "p1", 2, 0);
            PhoneBill(db, "s1", "177", "k1", "", "0", "2026-12-10 09:00:00", "p1", 2, 9);
            // FZNETPosting sends and receives in one call: k1 10 - 2 = 8 and k2 gets 2.
            Assert.Equal("0", Result(bill.FZNETPosting(db, "t1")));
            Assert.Equal("8", Stock(db, "k1", "p1"));
            Assert.Equal("2", Stock(db, "k2", "p1"));
            Assert.Equal("1", Result(bill.FZNETPosting(db, "t1")));
            // A repeated call is refused, and so is a sale bill, which is not pushed either.
            Assert.Equal("1", Result(bill.FZNETPosting(db, "s1")));
            Assert.False(bill.GetDaata(db, "s1"));
        }

        [Fact]
        public void InspectedSaleAndStockCountArePostedOnPush()
        {
            string db = Seed();
            PhoneBill(db, "y1", "177", "k1", "", "0", "2026-12-10 09:00:00", "p1", 3, 10);
            // YANHUOIsSubmitBill pushes and posts at once, so stock falls 10 - 3 = 7. A repeat is
            // refused.
            Assert.True(bill.YANHUOIsSubmitBill(db, "y1", "177"));
            Assert.Equal("7", Stock(db, "k1", "p1"));
            Assert.False(bill.YANHUOIsSubmitBill(db, "y1", "177"));
            PhoneBill(db, "y2", "177", "k1", "", "0", "2026-12-10 09:00:00", "p1", 30, 10);
            // 30 exceeds the 7 left, so the bill is refused and stock is unchanged.
            Assert.False(bill.YANHUOIsSubmitBill(db, "y2", "177"));
            Assert.Equal("7", Stock(db, "k1", "p1"));

            // Type 141 sets counted quantities: p1 goes from 7 to 4, and p2 gets a new row of 2.
            PhoneBill(db, "c1", "141", "k1", "", "", "2026-12-10 09:00:00", "p1", 4, 0, "p2", 2, 0);
            Assert.True(bill.YANHUOIsSubmitBill(db, "c1", "141"));
            Assert.Equal("4", Stock(db, "k1", "p1"));
            Assert.Equal("2", Stock(db, "k1", "p2"));
            // With line price 0, p2's new row takes price 8, the CostPrice given in Seed.
            Assert.Equal("8", Value(db, "select Price from GoodsStocks where PtypeId='p2'"));
        }

        [Fact]
        public void CargoLocationsAndAuditorsAreChecked()
        {
            string db = Seed();
            TestDb.Exec(db, "insert into Cargo (CargoID, KtypeId) values ('c1', 'k1'), ('c2', 'k2')");
            Assert.True(bill.GetCargoCheckDaata(db, "k1", "c1"));
            // A cargo location is accepted only in the warehouse it belongs to.
            Assert.False(bill.GetCargoCheckDaata(db, "k2", "c1"));

            // One audit step for type 177: employee e2 with AudType 2.
            TestDb.Exec(db, "insert into BillAuditStep (VchType, Step, EtypeId, AudType) values (177, 1, 'e2', 2)");
            // The type may be the code or the text name. An empty audit type matches, "1" does
            // not, and another type or employee fails.
            Assert.True(bill.IsAuditingBill(db, "e2", "177", ""));
            Assert.True(bill.IsAuditingBill(db, "e2", "销售发货单", "2"));
            Assert.False(bill.IsAuditingBill(db, "e2", "177", "1"));
            Assert.False(bill.IsAuditingBill(db, "e2", "179", ""));
            Assert.False(bill.IsAuditingBill(db, "e3", "177", ""));
        }
    }
}
