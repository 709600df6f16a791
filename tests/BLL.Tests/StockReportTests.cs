/*
 * Exercises the stock, sales, account and stock-count reports of GetStockReport and
 * GetStockPDState against real databases. Each test builds a fresh database through Stocked or
 * Accounts and adds bills with the Bill helper. It then calls a report and flattens the returned
 * rows into one comma-joined string with Ids, so a single assertion checks both the values and the
 * row order. The seed figures are small enough to trace by hand: product A holds 24 in K1 and 6 in
 * K2, so its class shows 30. All tests share the bll instance but never a database.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL.Interface;
using Model.JsonClass;
using Xunit;

namespace BLL.Tests
{
    public class StockReportTests
    {
        /// <summary>
        /// Edition name passed first to the reports. Unlike "KZK", it gives no names for
        /// letter-coded bill types. Unlike "XN", it prints available stock in the large unit as a
        /// decimal.
        /// </summary>
        private const string Ed = "std";
        /// <summary>
        /// One instance serves every test; the tests stay apart because each passes its own
        /// database name.
        /// </summary>
        private readonly GetStockReport bll = new GetStockReport();

        /// <summary>
        /// Class 00001 holds products A and B; C sits at the root. Warehouse K1 is in branch S1,
        /// K2 in S2 and belongs to dealer customer B1. A counts in 瓶, 盒 (6) and 箱 (12).
        /// </summary>
        private static string Stocked()
        {
            // A new database for each call, so rows written by one test never reach another.
            string db = TestDb.New();
            // sonnum counts direct children: 2 for class 00001 and 0 for each product. The tree
            // reports echo it as Sonnum.
            TestDb.Exec(db, "insert into ptype (typeId, ParId, sonnum, UserCode, FullName, Unit1) values ('00001', '00000', 2, '01', '饮料', ''),"
                + " ('A', '00001', 0, '0101', '可乐', '瓶'), ('B', '00001', 0, '0102', '雪碧', '瓶'), ('C', '00000', 0, '02', '毛巾', '条')");
            // URate is how many base units each unit holds, and the reports divide by the largest.
            // So A's 30 shows as 30 / 12 = 2.5. B and C have no unit rows and so get no large
            // unit.
            TestDb.Exec(db, "insert into PtypeUnit (PtypeId, UnitId, UnitName, URate) values ('A', 1, '瓶', 1), ('A', 2, '盒', 6), ('A', 3, '箱', 12)");
            TestDb.Exec(db, "insert into Stype (typeId, FullName) values ('S1', '总部'), ('S2', '分部')");
            // K2's DealerBtypeId ties it to customer B1, which is how a dealer login linked to B1
            // sees only K2's stock.
            TestDb.Exec(db, "insert into stock (typeId, FullName, STypeId, DealerBtypeId) values ('K1', '主仓', 'S1', ''), ('K2', '经销仓', 'S2', 'B1')");
            // Totals are Qty times Price: 310 over all stock and 70 in branch S2's warehouse K2.
            // B's zero row is what lets the zero-stock filters be tested.
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Price, Total) values ('K1', 'A', 24, 10, 240), ('K2', 'A', 6, 10, 60), ('K1', 'B', 0, 0, 0), ('K2', 'C', 5, 2, 10)");
            // B0 is the parent of B1 and B2, so the customer tree rolls B1's receivable of 100 and
            // B2's payable of 50 into it. B3 stands alone at the root.
            TestDb.Exec(db, "insert into btype (typeId, ParId, sonnum, UserCode, FullName, ArTotal, ApTotal, STypeId) values ('B0', '00000', 2, 'k0', '华东', 0, 0, ''),"
                + " ('B1', 'B0', 0, 'k01', '甲商店', 100, 0, 'S1'), ('B2', 'B0', 0, 'k02', '乙工厂', 0, 50, 'S2'), ('B3', '00000', 0, 'k03', '丙超市', 0, 0, 'S1')");
            TestDb.Exec(db, "insert into employee (typeId, FullName) values ('E1', '张三'), ('E2', '李四')");
            return db;
        }

        /// <summary>A bill with one line (product lines take the sign of the stock change).</summary>
        private static void Bill(string db, int type, string date, string btype, string etype, double total, string ptype = "", double qty = 0, string ktype = "K1", int draft = 0, string stype = "S1")
        {
            // BillCode is "NO-" plus the date, so paging assertions can name the bills they expect
            // by date. A draft value of 1 marks a bill the reports are expected to leave out.
            TestDb.Exec(db, "insert into BillIndex (BillDate, BillCode, VchType, BtypeId, EtypeId, KtypeId, STypeId, Total, Draft) values (@d, @c, @t, @b, @e, @k, @s, @total, @draft)",
                "@d", date, "@c", "NO-" + date, "@t", type, "@b", btype, "@e", etype, "@k", ktype, "@s", stype, "@total", total, "@draft", draft);
            // Without a product only the header is written, which is how collections, payments and
            // money-only sales are made.
            if (ptype != "")
            {
                // The line is tied to the header just inserted by taking the largest Vchcode, so
                // bills have to be added one at a time. Price 10 and CostPrice 8 are fixed, and
                // the cost and profit assertions rely on them.
                TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, BillDate, PtypeId, KtypeId, Qty, Price, Total, CostPrice) values ((select max(Vchcode) from BillIndex), @t, @d, @p, @k, @q, 10, @total, 8)",
                    "@t", type, "@d", date, "@p", ptype, "@k", ktype, "@q", qty, "@total", total);
            }
        }

        /// <summary>
        /// Projects each row to a string and joins them with commas in the report's order, so a
        /// wrong order fails just like a wrong value.
        /// </summary>
        private static string Ids<T>(IEnumerable<T> rows, System.Func<T, string> f)
        {
            return string.Join(",", rows.Select(f));
        }

        [Fact]
        public void StockByProductAsTreeAndFlatWithFilters()
        {
            string db = Stocked();
            // Root-level tree: class 00001 sums A's 24 + 6 = 30 and keeps Sonnum 2, and C shows 5.
            // With 0 as the last argument, zero-stock rows are kept.
            List<GetStockReport.StockReport> tree = bll.GetList(Ed, db, "", "", "", "", 0, "u", "1", 0);
            Assert.Equal("00001:30:2,C:5:0", Ids(tree, r => r.PTypeID_ + ":" + r.Qty + ":" + r.Sonnum));
            // Price is the average: a total of 300 over 30 units gives 10.
            Assert.Equal("10", tree[0].Price);
            // With warehouse K1 alone, 00001 drops to A's 24. C, stocked only in K2, still appears
            // with 0.
            Assert.Equal("00001:24,C:0", Ids(bll.GetList(Ed, db, "", "K1", "", "", 0, "u", "1", 0), r => r.PTypeID_ + ":" + r.Qty));
            // Branch S1 with 1 as the last argument hides C, whose quantity in S1 is 0.
            Assert.Equal("00001", Ids(bll.GetList(Ed, db, "", "", "", "S1", 0, "u", "1", 1), r => r.PTypeID_));
            Assert.Equal("C", Ids(bll.GetList(Ed, db, "", "", "C", "", 0, "u", "1", 0), r => r.PTypeID_));

            // The flat list inside class 00001 returns products, not classes. A's 30 in the
            // 12-unit is 2.5. B has no unit rows, so its large unit and quantity are empty.
            List<GetStockReport.StockReport> flat = bll.GetLinearList(Ed, "00001", "", "", "", 0, "1", "u", db, 0);
            Assert.Equal("A:30:箱:2.5,B:0::", Ids(flat, r => r.PTypeID_ + ":" + r.Qty + ":" + r.Unit1 + ":" + r.Qty1));
            Assert.Equal("瓶", flat[0].Unit);
            // Over the whole tree with zero-stock rows hidden, B drops out and class 00001 is not
            // a row of its own.
            Assert.Equal("A,C", Ids(bll.GetLinearList(Ed, "", "", "", "", 0, "1", "u", db, 1), r => r.PTypeID_));
        }

        [Fact]
        public void StockListsArePagedAndSeeNewRows()
        {
            string db = Stocked();
            // Twenty products without stock; with A, B and C that makes 23 products.
            for (int i = 0; i < 20; i++)
            {
                TestDb.Exec(db, "insert into ptype (typeId, UserCode, FullName) values (@id, @id, @id)", "@id", "P" + i.ToString("00"));
            }
            // Pages hold 18 rows: 23 products give 18 on page 1, 5 on page 2 and none on page 3.
            Assert.Equal(18, bll.GetLinearList(Ed, "", "", "", "", 0, "1", "u", db, 0).Count);
            Assert.Equal(5, bll.GetLinearList(Ed, "", "", "", "", 0, "2", "u", db, 0).Count);
            Assert.Empty(bll.GetLinearList(Ed, "", "", "", "", 0, "3", "u", db, 0));
            Assert.DoesNotContain(bll.GetLinearList(Ed, "", "", "", "", 0, "1", "u", db, 1), r => r.PTypeID_ == "P00");
            // Stock added after the earlier calls has to show up on the next call.
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Total) values ('K1', 'P00', 3, 3)");
            Assert.Equal("3", bll.GetLinearList(Ed, "", "", "", "", 0, "1", "u", db, 1).Single(r => r.PTypeID_ == "P00").Qty);
        }

        [Fact]
        public void StockDetailListsPostedMovesInTheDates()
        {
            string db = Stocked();
            // This December sale of 2 lies before the date range and becomes A's opening quantity
            // of -2.
            Bill(db, 177, "2025-12-01 09:00:00", "B1", "E1", 20, "A", -2);
            Bill(db, 329, "2026-01-05 09:00:00", "B2", "E2", 100, "A", 10);
            Bill(db, 177, "2026-02-01 09:00:00", "B1", "E1", 40, "A", -4);
            // Neither this draft nor the type 176 bill below is expected in any row.
            Bill(db, 177, "2026-02-02 09:00:00", "B1", "E1", 40, "A", -4, draft: 1);
            Bill(db, 176, "2026-02-03 09:00:00", "B1", "E1", 40, "A", 4);
            Bill(db, 177, "2026-02-04 09:00:00", "B3", "E1", 10, "C", -1, "K2", stype: "S2");
            List<GetStockReport.StockDetailReport> rows = bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-02-28", "", "", "", "", "", "1", "u");
            // Rows run by date. The purchase brings 10 in, the February sale takes 4 out and C's
            // sale takes 1 out. BeforeData is each product's quantity before the start date, so
            // both A rows show -2 rather than a running figure.
            Assert.Equal("329:10:0:-2,177:0:4:-2,177:0:1:0", Ids(rows, r => r.BillTypeID + ":" + r.Rqty + ":" + r.Cqty + ":" + r.BeforeData));
            Assert.Equal("采购发货单", rows[0].BillType);
            Assert.Equal("采购发货单", rows[0].BillName);
            // CostPrice comes from the detail line, which Bill fixes at 8.
            Assert.Equal("8", rows[0].CostPrice);
            // Sfullname is the name of the bill's branch, S1 by default.
            Assert.Equal("总部", rows[0].Sfullname);
            // All filters together narrow the rows to the one February sale of A, from K1 to B1 by
            // E1.
            Assert.Equal("177", Ids(bll.GetStockDetailReport(Ed, db, "00001", "2026-01-01", "2026-02-28", "", "B1", "E1", "K1", "S1", "1", "u"), r => r.BillTypeID));
            Assert.Equal("C", Ids(bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-02-28", "", "", "", "K2", "", "1", "u"), r => r.Ptypeid));
            // B1 has no posted bill in January.
            Assert.Empty(bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-01-31", "", "B1", "", "", "", "1", "u"));
            // A purchase of branch S2 is not in branch S1's opening quantity.
            Bill(db, 329, "2025-12-02 09:00:00", "B2", "E2", 90, "A", 9, "K2", stype: "S2");
            // Only A's two S1 rows remain. Their opening stays -2 because the 9 bought in S2
            // before the range is kept out of S1's opening.
            Assert.Equal("-2,-2", Ids(bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-02-28", "", "", "", "", "S1", "1", "u"), r => r.BeforeData));
        }

        [Fact]
        public void StockDetailReturnsOnePage()
        {
            string db = Stocked();
            // Twenty purchases on consecutive days, one per day.
            for (int i = 1; i <= 20; i++)
            {
                Bill(db, 329, "2026-01-" + i.ToString("00") + " 09:00:00", "B2", "E2", 10, "A", 1);
            }
            // Detail pages also hold 18 rows.
            Assert.Equal(18, bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-01-31", "", "", "", "", "", "1", "u").Count);
            // Page 2 holds the last two bills by date, those of the 19th and the 20th.
            Assert.Equal("NO-2026-01-19 09:00:00,NO-2026-01-20 09:00:00", Ids(bll.GetStockDetailReport(Ed, db, "", "2026-01-01", "2026-01-31", "", "", "", "", "", "2", "u"), r => r.BillCode));
        }

        [Fact]
        public void TotalsOfStockAccountsAndSales()
        {
            string db = Stocked();
            TestDb.Exec(db, "insert into atype (typeId, FullName, Total) values ('A1', '现金', 500)");
            // With no branch or warehouse: quantity 24 + 6 + 0 + 5 = 35, value 240 + 60 + 0 + 10 =
            // 310, the one account's 500, B1's receivable of 100 and B2's payable of 50.
            GetStockReport.GetStockARTotalReports all = bll.GetStockARTotalReport(Ed, db, "", "", "u").Single();
            Assert.Equal(new[] { "35", "310", "500", "100", "50" }, new[] { all.Qty, all.Total, all.AccountTotal, all.ARTotal, all.APTotal });
            GetStockReport.GetStockARTotalReports s2 = bll.GetStockARTotalReport(Ed, db, "S2", "", "u").Single();
            // Branch S2 counts only K2 (6 + 5 = 11, value 70) and only S2 customers. B1's
            // receivable therefore drops to 0, while B2's payable of 50 stays.
            Assert.Equal(new[] { "11", "70", "0", "50" }, new[] { s2.Qty, s2.Total, s2.ARTotal, s2.APTotal });
            Assert.Equal("24", bll.GetStockARTotalReport(Ed, db, "", "K1", "u").Single().Qty);

            Bill(db, 177, "2026-01-05 09:00:00", "B1", "E1", 100, "A", -5);
            Bill(db, 179, "2026-01-06 09:00:00", "B1", "E1", 20, "A", 1);
            Bill(db, 442, "2026-01-07 09:00:00", "B1", "E1", 60);
            Bill(db, 443, "2026-01-08 09:00:00", "B2", "E1", 30);
            Bill(db, 177, "2026-02-05 09:00:00", "B1", "E1", 100, "A", -5);
            // This sale is in branch S2 and the one above it is in February, so neither enters the
            // S1 January totals.
            Bill(db, 177, "2026-01-09 09:00:00", "B3", "E1", 100, "A", -5, stype: "S2");
            // In S1 during January, one sale is counted and the type 179 return is not. Quantity
            // is 5 - 1 = 4, sales are 100 - 20 = 80, collections are 60 and payments are 30.
            GetStockReport.GetSaleTotalReports sale = bll.GetSaleTotalReport(Ed, db, "S1", "2026-01-01", "2026-01-31").Single();
            // Profit: (100 - 5 * 8) - (20 - 1 * 8) = 48.
            Assert.Equal(new[] { "1", "4", "80", "60", "30", "48" }, new[] { sale.SaleCount, sale.SaleQty, sale.SaleTotal, sale.CollectionTotal, sale.PayTotal, sale.SaleProfit });
            // With no branch and the range running through February, all three type 177 sales are
            // counted.
            Assert.Equal("3", bll.GetSaleTotalReport(Ed, db, "", "2026-01-01", "2026-02-28").Single().SaleCount);
        }

        [Fact]
        public void StockByCargoLocation()
        {
            string db = Stocked();
            TestDb.Exec(db, "update ptype set PerMitNo = 'X-1', Vendor = '某厂' where typeId = 'A'");
            TestDb.Exec(db, "insert into Cargo values ('G1', '一号架', 'K1'), ('G2', '二号架', 'K2')");
            // B's zero row on shelf G1 exercises the zero case of the unit quantity.
            TestDb.Exec(db, "insert into CargoStocks values ('G1', 'A', 24), ('G1', 'B', 0), ('G2', 'A', 6)");
            List<GetStockReport.GetStockCargo> rows = bll.GetStockCargoReport(Ed, db, "", "1", "u", "");
            // UQty divides by A's 12-unit: 24 / 12 = 2 and 6 / 12 = 0.5. B has no unit rows and
            // shows 0.
            Assert.Equal("G1:A:24:2,G1:B:0:0,G2:A:6:0.5", Ids(rows, r => r.CargoID + ":" + r.PTypeID_ + ":" + r.Qty + ":" + r.UQty));
            Assert.Equal(new[] { "一号架", "0101", "X-1", "某厂", "瓶" }, new[] { rows[0].CargoName, rows[0].PTypeCode, rows[0].PerMitNo, rows[0].Vendor, rows[0].Unit });
            Assert.Equal("G2", Ids(bll.GetStockCargoReport(Ed, db, "K2", "1", "u", ""), r => r.CargoID));
            // Limiting the report to G1 leaves A and then B, so skipping one row leaves B.
            Assert.Equal("B", Ids(bll.GetStockCargoReport(Ed, db, "", "1", "u", "G1").Skip(1), r => r.PTypeID_));

            // This report answers with a hash object: status "0", with the rows as a DataTable
            // under "data".
            RALMEVEL.HashObject.HashObject result = bll.GetPTypeCargoReport(new GetPTypeCargoReportObject { DbName = db, EditionName = Ed, PTypeID_ = "A", KTypeID_ = "", CountNub = "1" });
            Assert.Equal("0", result["status"]);
            DataTable dt = (DataTable)result["data"];
            Assert.Equal("G1:24,G2:6", string.Join(",", dt.Rows.Cast<DataRow>().Select(r => r["CargoID"] + ":" + r["Qty"])));
            // A has only two cargo rows, so page 2 is empty.
            Assert.Empty(((DataTable)bll.GetPTypeCargoReport(new GetPTypeCargoReportObject { DbName = db, EditionName = Ed, PTypeID_ = "A", KTypeID_ = "", CountNub = "2" })["data"]).Rows);
        }

        [Fact]
        public void StockByWarehouseAndDealersStock()
        {
            string db = Stocked();
            // Product D is marked deleted, and its 7 in K1 is expected not to show.
            TestDb.Exec(db, "insert into ptype (typeId, UserCode, FullName, deleted) values ('D', '03', '旧品', 1)");
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Total) values ('K1', 'D', 7, 7)");
            // One row per product and warehouse, zero rows included and deleted D left out.
            Assert.Equal("A:K1:24,A:K2:6,B:K1:0,C:K2:5", Ids(bll.GetStockAreaReport(Ed, "", "", "", "", "1", "u", db, ""), r => r.PTypeID_ + ":" + r.KTypeID_ + ":" + r.Qty));
            Assert.Equal("A:K1,B:K1", Ids(bll.GetStockAreaReport(Ed, "00001", "", "", "S1", "1", "u", db, ""), r => r.PTypeID_ + ":" + r.KTypeID_));
            TestDb.Exec(db, "insert into Cargo values ('G2', '二号架', 'K2')");
            TestDb.Exec(db, "insert into CargoStocks values ('G2', 'C', 5)");
            // With cargo G2 only C's row shows. It carries its warehouse's name and is valued from
            // GoodsStocks at 10.
            Assert.Equal("C:经销仓:10", Ids(bll.GetStockAreaReport(Ed, "", "", "", "", "1", "u", db, "G2"), r => r.PTypeID_ + ":" + r.KTypeName + ":" + r.Total));

            // d1 is linked to customer B1, whose dealer warehouse is K2; d2 has no customer.
            TestDb.Exec(db, "insert into Belrator_DealersUser (LoginID, PassWord, BTypeID) values ('d1', 'p', 'B1'), ('d2', 'p', '')");
            // A dealer login sees only the stock of its own warehouse.
            Assert.Equal("A:K2,C:K2", Ids(bll.GetDelarsList(Ed, "", "", "", "", "1", "d1", db), r => r.PTypeID_ + ":" + r.KTypeID_));
            Assert.Equal("C", Ids(bll.GetDelarsList(Ed, "", "", "C", "", "1", "d1", db), r => r.PTypeID_));
            // A login without a customer, or one that doesn't exist, sees nothing.
            Assert.Empty(bll.GetDelarsList(Ed, "", "", "", "", "1", "d2", db));
            Assert.Empty(bll.GetDelarsList(Ed, "", "", "", "", "1", "nobody", db));
        }

        [Fact]
        public void AvailableStockCountsOpenOrders()
        {
            string db = Stocked();
            // Type 176 orders take their quantity off available stock, and the type 328 bill on
            // the next line adds to it.
            Bill(db, 176, "2026-01-05 09:00:00", "B1", "E1", 50, "A", 5);
            Bill(db, 328, "2026-01-06 09:00:00", "B2", "E1", 30, "B", 3);
            Bill(db, 176, "2026-01-07 09:00:00", "B1", "E1", 50, "A", 100);
            // Marking the 100-unit order with RedWord takes it out of the count.
            TestDb.Exec(db, "update BillIndex set RedWord = 1 where Vchcode = 3");
            // Delivered, draft and finished orders hold nothing.
            Bill(db, 176, "2026-01-08 09:00:00", "B1", "E1", 60, "A", 6);
            Bill(db, 176, "2026-01-09 09:00:00", "B1", "E1", 20, "A", 2, draft: 1);
            Bill(db, 176, "2026-01-10 09:00:00", "B1", "E1", 40, "A", 4);
            // A ToQty equal to the ordered 6 marks the order as fully delivered.
            TestDb.Exec(db, "update BillDetail set ToQty = 6 where Vchcode = 4");
            TestDb.Exec(db, "update BillIndex set OrderOver = 1 where Vchcode = 6");
            List<GetStockReport.GetXNStockReportt> rows = bll.GetXNStockReport(Ed, db, "00001", "", "", "", 0, "1", "u");
            // A: 30 in stock minus 5 still ordered = 25, valued at 25 × 10 = 250. B: 0 + 3
            // incoming = 3, with no stock value, so 0.
            Assert.Equal("A:25:250,B:3:0", Ids(rows, r => r.PTypeID_ + ":" + r.Qty + ":" + r.Total));
            // 25 / 12 = 2.083, shown to two decimal places.
            Assert.Equal("2.08", rows[0].Qty1);
            // Edition XN splits 25 into whole units instead: 2 × 12 = 24 plus 1 base unit. The
            // 6-unit is skipped because the remainder of 1 is smaller than 6.
            Assert.Equal("2箱1瓶", bll.GetXNStockReport("XN", db, "00001", "", "", "", 0, "1", "u")[0].Qty1);
            // The product filter keeps the tree at root level, so only A's class shows, carrying
            // A's 25.
            Assert.Equal("00001:25", Ids(bll.GetXNStockReport(Ed, db, "", "", "", "A", 0, "1", "u"), r => r.PTypeID_ + ":" + r.Qty));
            // By warehouse, the open order sits on K1 (Bill's default), so K1 drops to 24 - 5 = 19
            // while K2 keeps 6.
            Assert.Equal("A:K1:19,A:K2:6,B:K1:3", Ids(bll.GetXNStockAreaReport(Ed, "00001", "", "", "", "1", "u", db), r => r.PTypeID_ + ":" + r.KTypeID_ + ":" + r.Qty));
            Assert.Equal("A:K2:6", Ids(bll.GetXNStockAreaReport(Ed, "", "S2", "", "A", "1", "u", db), r => r.PTypeID_ + ":" + r.KTypeID_ + ":" + r.Qty));
        }

        [Fact]
        public void EmployeesCollectedAndOutstandingSales()
        {
            string db = Stocked();
            // E1 sells 100 to B1 and collects 30. E1 also sells 50 to B3, collected only in
            // February. E2 sells 40 to B2.
            Bill(db, 177, "2026-01-05 09:00:00", "B1", "E1", 100);
            Bill(db, 442, "2026-01-06 09:00:00", "B1", "E1", 30);
            Bill(db, 177, "2026-01-07 09:00:00", "B3", "E1", 50);
            Bill(db, 442, "2026-02-07 09:00:00", "B3", "E1", 50);
            Bill(db, 177, "2026-01-08 09:00:00", "B2", "E2", 40);
            DataTable paid = bll.GetRalvetix(Ed, "E1", "2026-01-31", "1", db);
            // Up to January 31, only B1 has both a sale and a collection, since B3's collection
            // comes later.
            Assert.Equal("B1:100:30", string.Join(",", paid.Rows.Cast<DataRow>().Select(r => r["BTypeID"] + ":" + r["SaleTotal"] + ":" + r["CollectTotal"])));
            // The employee can be given by name as well as by ID. By February 28, B3 is listed
            // too.
            Assert.Equal(2, bll.GetRalvetix(Ed, "张三", "2026-02-28", "1", db).Rows.Count);
            DataTable open = bll.GetWeifang(Ed, "E1", "2026-01-31", "1", db);
            // Outstanding is sales minus collections: B1 has 100 - 30 = 70, and B3 has 50 with
            // nothing collected yet.
            Assert.Equal("B1:70,B3:50", string.Join(",", open.Rows.Cast<DataRow>().Select(r => r["BTypeID"] + ":" + r["NoCollectTotal"])));
            // By February 28, B3's 50 is paid off and its zero row drops out.
            Assert.Equal("B1:70", string.Join(",", bll.GetWeifang(Ed, "E1", "2026-02-28", "1", db).Rows.Cast<DataRow>().Select(r => r["BTypeID"] + ":" + r["NoCollectTotal"])));
            // An empty employee means all employees, which adds B2's 40 sold by E2.
            Assert.Equal(3, bll.GetWeifang(Ed, "", "2026-01-31", "1", db).Rows.Count);
            Assert.Empty(bll.GetWeifang(Ed, "E1", "2026-01-31", "2", db).Rows);
        }

        [Fact]
        public void AccountTotalsByCustomer()
        {
            string db = Stocked();
            // Parent B0 sums its children (B1's receivable of 100 and B2's payable of 50) and
            // shows Sonnum 2.
            Assert.Equal("B0:100:50:2,B3:0:0:0", Ids(bll.GetBTypeAPTotalReport(Ed, "", "", 0, "1", "u", "", db), r => r.BTypeID_ + ":" + r.ARTotal + ":" + r.APTotal + ":" + r.Sonnum));
            // With branch S1, B2, which belongs to S2, no longer adds its 50 to B0.
            Assert.Equal("B0:100:0,B3:0:0", Ids(bll.GetBTypeAPTotalReport(Ed, "S1", "", 0, "1", "u", "", db), r => r.BTypeID_ + ":" + r.ARTotal + ":" + r.APTotal));
            // A name filter matching only B2 still reports at the parent level, but with B2's
            // figures alone.
            Assert.Equal("B0:0:50", Ids(bll.GetBTypeAPTotalReport(Ed, "", "", 0, "1", "u", "乙", db), r => r.BTypeID_ + ":" + r.ARTotal + ":" + r.APTotal));
            // Giving a parent customer lists its children.
            Assert.Equal("B1,B2", Ids(bll.GetBTypeAPTotalReport(Ed, "", "B0", 0, "1", "u", "", db), r => r.BTypeID_));
            // The flat version lists only leaf customers, never B0.
            Assert.Equal("B1:100,B2:0,B3:0", Ids(bll.GetBTypeAPTotalLinerReport(Ed, "", "", 0, "1", "u", db), r => r.BTypeID_ + ":" + r.ARTotal));
            Assert.Equal("B2", Ids(bll.GetBTypeAPTotalLinerReport(Ed, "S2", "B0", 0, "1", "u", db), r => r.BTypeID_));
        }

        /// <summary>B1: a sale before January, then in January a sale, a return and a collection.</summary>
        private static string Accounts()
        {
            string db = Stocked();
            // This December sale of 80 lies before January and becomes B1's opening balance.
            Bill(db, 177, "2025-12-01 09:00:00", "B1", "E1", 80);
            Bill(db, 177, "2026-01-10 09:00:00", "B1", "E1", 100);
            Bill(db, 179, "2026-01-12 09:00:00", "B1", "E1", 20);
            Bill(db, 442, "2026-01-15 09:00:00", "B1", "E1", 50);
            Bill(db, 177, "2026-01-16 09:00:00", "B3", "E1", 10);
            Bill(db, 329, "2026-01-11 09:00:00", "B2", "E2", 70);
            // B2's purchase is in S1 (the default) while its payment is in S2, which the branch
            // filter on payables tells apart.
            Bill(db, 443, "2026-01-20 09:00:00", "B2", "E2", 40, stype: "S2");
            return db;
        }

        [Fact]
        public void ReceivableAndPayableDetail()
        {
            string db = Accounts();
            List<GetStockReport.BTypeDetailReport> rows = bll.GetReceivableList(Ed, "", "2026-01-01", "2026-01-31", "B1", "1", db);
            // The balance runs from the opening 80: +100 = 180, then the return -20 = 160, then
            // the collection -50 = 110. BeforeData repeats the opening on every row.
            Assert.Equal("100:0:80:180,-20:0:80:160,0:50:80:110", Ids(rows, r => r.Addtotal + ":" + r.Rectotal + ":" + r.BeforeData + ":" + r.Nystotal));
            Assert.Equal(new[] { "销售发货单", "销售发货单", "甲商店", "张三" }, new[] { rows[0].BillType, rows[0].BillName, rows[0].FullName, rows[0].Cfullname });
            // With no customer given, B3's sale is included, making 4 rows.
            Assert.Equal(4, bll.GetReceivableList(Ed, "", "2026-01-01", "2026-01-31", "", "1", db).Count);
            Assert.Empty(bll.GetReceivableList(Ed, "S2", "2026-01-01", "2026-01-31", "B1", "1", db));

            List<GetStockReport.BTypeDetailReport> pay = bll.GetPayableListReport(Ed, "", "2026-01-01", "2026-01-31", "B2", "1", db);
            // Payable balance: 70 bought, 40 paid, 30 left.
            Assert.Equal("采购发货单:70:0:70,采购付款:0:40:30", Ids(pay, r => r.BillName + ":" + r.Addtotal + ":" + r.Rectotal + ":" + r.Nystotal));
            Assert.Equal("采购发货单", Ids(bll.GetPayableListReport(Ed, "S1", "2026-01-01", "2026-01-31", "B2", "1", db), r => r.BillName));

            // Money paid on the sale itself (its account lines) counts as received.
            Bill(db, 177, "2026-02-02 09:00:00", "B1", "E1", 40);
            // An account line on the sale itself, so part of the sale is paid at once.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, AtypeId, Total) values ((select max(Vchcode) from BillIndex), 177, 'A1', 15)");
            // Naddtotal is the part left unpaid: 40 - 15 = 25.
            Assert.Equal("40:15:25", Ids(bll.GetReceivableList(Ed, "", "2026-02-01", "2026-02-28", "B1", "1", db), r => r.Addtotal + ":" + r.Rectotal + ":" + r.Naddtotal));
        }

        [Fact]
        public void ReceivableAndPayableDetailWithOpeningBalance()
        {
            string db = Accounts();
            List<GetStockReport.BTypeDetailReport> rows = bll.GetReceivableListfz(Ed, "", "2026-01-01", "2026-01-31", "B1", "1", db);
            // This variant keeps the opening balance apart. Nystotal runs from 0 (100, 80, 30),
            // and BeforeData holds the 80 on each row.
            Assert.Equal("100:0:100:80,-20:0:80:80,0:50:30:80", Ids(rows, r => r.Naddtotal + ":" + r.Rectotal + ":" + r.Nystotal + ":" + r.BeforeData));
            Assert.Equal("销售收款单", rows[2].BillType);
            // Unlike the plain list, the collection row here has an empty BillName.
            Assert.Equal("", rows[2].BillName);
            List<GetStockReport.BTypeDetailReport> pay = bll.GetPayableListfz(Ed, "", "2026-01-01", "2026-01-31", "B2", "1", db);
            Assert.Equal("70:0:70:0,0:40:30:0", Ids(pay, r => r.Naddtotal + ":" + r.Rectotal + ":" + r.Nystotal + ":" + r.BeforeData));
            // When the range starts on January 12, the 70 purchased on the 11th moves into the
            // opening, and only the payment row remains.
            Assert.Equal("70", bll.GetPayableListfz(Ed, "", "2026-01-12", "2026-01-31", "B2", "1", db).Single().BeforeData);
        }

        [Fact]
        public void BillTypeNamesForLetterCodedEditions()
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("BillType");
            dt.Rows.Add("SELL");
            dt.Rows.Add("177");
            // Edition KZK names the letter code SELL but not the numeric 177. Each call gets its
            // own copy of the table, so nothing the first call writes is seen by the second.
            Assert.Equal(new object[] { "销售单", System.DBNull.Value }, bll.GetBillTypeName("KZK", dt.Copy()).Rows.Cast<DataRow>().Select(r => r["BillName"]).ToArray());
            // The plain edition names no letter codes.
            Assert.Equal(System.DBNull.Value, bll.GetBillTypeName(Ed, dt.Copy()).Rows[0]["BillName"]);
        }

        [Fact]
        public void StockCountOpenUntilPosted()
        {
            string db = Stocked();
            // A draft stock-count bill, type 141, in K1 on March 1.
            Bill(db, 141, "2026-03-01 09:00:00", "", "E1", 0, "A", -1, draft: 1);
            GetStockPDState state = new GetStockPDState();
            // For K1, at a time after the draft bill, the count is open.
            Assert.True(state.StockPDState(db, Ed, "K1", "2026-03-02 10:00:00"));
            Assert.False(state.StockPDState(db, Ed, "K2", "2026-03-02 10:00:00"));
            // At a time before the bill, no count is open yet.
            Assert.False(state.StockPDState(db, Ed, "K1", "2026-02-28 10:00:00"));
            TestDb.Exec(db, "update BillIndex set Draft = 0");
            // Once the bill is posted, the count is no longer reported as open.
            Assert.False(state.StockPDState(db, Ed, "K1", "2026-03-02 10:00:00"));
        }
    }
}
