/*
 * Tests the sales, order, daily and expense reports against a small hand-built ledger. Seed writes
 * catalogue rows and four bills through Bill and Line, and SeedOrders and SeedDay add order bills,
 * stock, account and expense bills on top. Each test calls one report object with mostly empty
 * filter strings plus a page "1", then compares string fields worked out by hand from the seeded
 * quantities, prices and costs. Several tests add a bill or two first to show what a filter or
 * rule leaves out. The report names, positional argument order and field formatting all come from
 * the report classes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class SaleReportTests
    {
        /// <summary>
        /// Ed is the edition passed to every report, D is the time of most seeded bills, and From
        /// and To span March 2026.
        /// </summary>
        private const string Ed = "Std";
        private const string D = "2026-03-02 09:00:00";
        private const string From = "2026-03-01";
        private const string To = "2026-03-31";

        private static void Bill(string db, int vch, int type, string date, string btype, string etype, string ktype, string stype = "S1", string input = "u1", int draft = 0, int red = 0, string delivery = "")
        {
            // BillCode is "X-" plus the voucher as two digits, e.g. 1 gives "X-01", which the
            // course filter later matches with "X-0". By default a bill is branch S1, operator u1,
            // not a draft and not red.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, BillDate, BillCode, VchType, BtypeId, EtypeId, KtypeId, STypeId, InputNo, Draft, RedWord, DeliveryDate) values (@v, @d, @c, @t, @b, @e, @k, @s, @u, @dr, @r, @dd)",
                "@v", vch, "@d", date, "@c", "X-" + vch.ToString("00"), "@t", type, "@b", btype, "@e", etype, "@k", ktype, "@s", stype, "@u", input, "@dr", draft, "@r", red, "@dd", delivery);
        }

        /// <summary>
        /// A product line: Qty as stored (negative out of stock), Total its amount.
        /// </summary>
        private static void Line(string db, int vch, int type, string ptype, double qty, double price, double cost = 0, string color = "", string size = "", double toQty = 0)
        {
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, Qty, Price, Total, CostPrice, ColorId, SizeId, ToQty) values (@v, @t, @p, @q, @pr, @tot, @c, @co, @s, @tq)",
                "@v", vch, "@t", type, "@p", ptype, "@q", qty, "@pr", price, "@tot", Math.Abs(qty) * price, "@c", cost, "@co", color, "@s", size, "@tq", toQty);
        }

        private static void Money(string db, int vch, int type, string atype, double total)
        {
            // An account line has no product, only AtypeId and Total.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, AtypeId, Total) values (@v, @t, @a, @tot)", "@v", vch, "@t", type, "@a", atype, "@tot", total);
        }

        /// <summary>
        /// Two products of one class, two customers, employees and warehouses; sales on D (bill
        /// 1, two colours of P1), the next day (bill 2), a return on D (bill 3) and a draft.
        /// </summary>
        private static string Seed()
        {
            // Bill 1 totals 30+20+8=58 for 9 units, bill 2 is 12 for 6 units, return bill 3 is 10
            // for 1 unit, and draft bill 4's 100 units must not show in the reports below.
            string db = TestDb.New();
            TestDb.Exec(db, "insert into ptype (typeId, ParId, sonnum, UserCode, FullName, Area, Unit1, Standard, Type) values "
                + "('C1', '00000', 2, '01', 'Fruit', '', '', '', ''), ('P1', 'C1', 0, '0101', 'Apple', 'West', 'box', '1kg', 'AP'), ('P2', 'C1', 0, '0102', 'Pear', 'East', 'bag', '', '')");
            TestDb.Exec(db, "insert into btype (typeId, UserCode, FullName) values ('B1', 'b01', 'Alpha'), ('B2', 'b02', 'Beta')");
            TestDb.Exec(db, "insert into employee (typeId, UserCode, FullName) values ('E1', 'e01', 'Ann'), ('E2', 'e02', 'Bob')");
            TestDb.Exec(db, "insert into stock (typeId, UserCode, FullName) values ('K1', 'k01', 'Main'), ('K2', 'k02', 'Second')");
            TestDb.Exec(db, "insert into atype (typeId, UserCode, FullName) values ('A1', '1001', 'Cash'), ('A2', '1002', 'Bank'), ('X1', '6601', 'Rent'), ('X2', '6602', 'Fuel')");
            TestDb.Exec(db, "insert into ColorType values ('R', 'Red'), ('G', 'Green')");
            TestDb.Exec(db, "insert into SizeType values ('M', 'Medium')");
            Bill(db, 1, 177, D, "B1", "E1", "K1");
            Line(db, 1, 177, "P1", -3, 10, 6, "R", "M");
            Line(db, 1, 177, "P1", -2, 10, 6, "G", "M");
            Line(db, 1, 177, "P2", -4, 2, 1);
            Bill(db, 2, 177, "2026-03-03 11:00:00", "B2", "E2", "K2", input: "u2");
            Line(db, 2, 177, "P2", -6, 2, 1);
            Bill(db, 3, 179, D, "B1", "E1", "K1");
            Line(db, 3, 179, "P1", 1, 10, 6, "R", "M");
            Bill(db, 4, 177, D, "B1", "E1", "K1", draft: 1);
            Line(db, 4, 177, "P1", -100, 10, 6);
            return db;
        }

        [Fact]
        public void SaleDetailListsEachLineWithColourSizeAndMargin()
        {
            string db = Seed();
            // Rows come in bill-date order: bill 1's three lines, then return bill 3 on the same
            // day, then bill 2 the next day. Draft bill 4 is absent.
            List<GetSaleDetailReport.SaleDetailReport> rows = new GetSaleDetailReport().GetList(Ed, "0", "", From, To, "", "", "", "", "1", "", "", "", "", db, 0);
            Assert.Equal(new[] { "X-01", "X-01", "X-01", "X-03", "X-02" }, rows.Select(r => r.BillCode));
            // The red line shows quantity 3 (stored as -3) and total 30. Its margin is (10-6)*3=12
            // and the rate is 12/30=40 percent.
            GetSaleDetailReport.SaleDetailReport red = rows[0];
            Assert.Equal(new[] { "Red", "Medium", "3", "10", "30", "12", "40", "B1", "b01", "Ann", "0101", "box", "West", "销售发货单" },
                new[] { red.ColorName, red.SizeName, red.Qty, red.Price, red.Total, red.MTotal, red.MlRate, red.BTypeID_, red.UserCode, red.EFullname, red.PTypeCode, red.Unit, red.Area, red.BillName });
            // Return lines are reported with negative quantity and total.
            Assert.Equal(new[] { "-1", "-10", "销售退货单" }, new[] { rows[3].Qty, rows[3].Total, rows[3].BillName });
            // With filter ids K1, P1, E1 and B1 and the second argument "1", bill 1's two P1 lines
            // lead, 30 then 20.
            Assert.Equal(new[] { "30", "20" }, new GetSaleDetailReport().GetList(Ed, "1", "", From, To, "K1", "P1", "E1", "B1", "1", "", "", "", "", db, 0).Take(2).Select(r => r.Total));
        }

        [Fact]
        public void SaleDetailFlatMergesColoursOfABillsProduct()
        {
            string db = Seed();
            // The red and green P1 lines of bill 1 merge into one row of 5 with a blank colour.
            // The return stays its own row of -1.
            List<GetSaleDetailReport.SaleDetailReport> rows = new GetSaleDetailReport().GetlxList(Ed, "0", "", From, To, "", "P1", "", "", "1", "", "", "", db);
            Assert.Equal(new[] { "5", "-1" }, rows.Select(r => r.Qty));
            Assert.Equal("", rows[0].ColorID);
        }

        [Fact]
        public void AreaListsGoByProductAreaAndNameTheCustomer()
        {
            string db = Seed();
            // Pear (area East) lists before Apple (West). Each line carries the customer id and
            // code, and the colour lines are kept apart.
            List<GetSaleDetailReport.SaleDetailReport> lines = new GetSaleDetailReport().GetFZList(Ed, "0", "", From, To, "", "", "", "", "1", "", "", "", "", db);
            Assert.Equal(new[] { "Pear", "Pear", "Apple", "Apple", "Apple" }, lines.Select(r => r.PTypeName));
            Assert.Equal(new[] { "B1", "b01", "Green" }, new[] { lines[0].BTypeID_, lines[0].BuserCode, lines[3].ColorName });
            // The flat variant merges per bill and product: Pear 4 and 6, Apple 5, and the return
            // -1.
            List<GetSaleDetailReport.SaleDetailReport> flat = new GetSaleDetailReport().GetFZlxList(Ed, "0", "", From, To, "", "", "", "", "1", "", "", "", "", db);
            Assert.Equal(new[] { "4", "6", "5", "-1" }, flat.Select(r => r.Qty));
            Assert.Equal("B1", flat[0].BTypeID_);
        }

        [Fact]
        public void BillCourseListsSaleBillsByStateAndShowsTheirLines()
        {
            string db = Seed();
            // SaveDate is copied from BillDate so every bill has one.
            TestDb.Exec(db, "update BillIndex set SaveDate = BillDate");
            GetSaleDetailReport report = new GetSaleDetailReport();
            List<GetSaleDetailReport.yaohuoSaleDetailReport> all = report.GetFZFZGetBillCourse(Ed, From, To, "", "", "", "", "", "", "", "", "1", "", "", db);
            // Only sale bills are listed, including draft 4 but not return bill 3. The later date
            // comes first. Bill 1 sums its lines: 3+2+4=9 units and 58 in amount.
            Assert.Equal(new[] { "2", "4", "1" }, all.Select(b => b.BillNumberId));
            Assert.Equal(new[] { "Alpha", "Ann", "Main", "9", "58", "销售发货单", "1" },
                new[] { all[2].InputName1, all[2].InputName3, all[2].KFullname, all[2].Qty, all[2].Total, all[2].BillTypeName, all[2].BillType });
            // State "0" keeps only the draft. State "1" with E1, code fragment X-0, K1, product
            // P2, a one-day range on D, operator u1 and branch S1 keeps bill 1, so that range's
            // end day counts.
            Assert.Equal(new[] { "4" }, report.GetFZFZGetBillCourse(Ed, From, To, "0", "", "", "", "", "", "", "", "1", "", "", db).Select(b => b.BillNumberId));
            Assert.Equal(new[] { "1" }, report.GetFZFZGetBillCourse(Ed, From, To, "1", "E1", "X-0", "K1", "", "P2", "2026-03-02", "2026-03-02", "1", "u1", "S1", db).Select(b => b.BillNumberId));
            // A second date range after every seeded date leaves nothing.
            Assert.Empty(report.GetFZFZGetBillCourse(Ed, From, To, "", "", "", "", "", "", "2026-03-05", "2026-03-31", "1", "", "", db));

            // An account line added to bill 1 does not show among its product lines, which stay at
            // 3.
            Money(db, 1, 177, "A1", 50);
            List<GetSaleDetailReport.yaohuodetailSaleDetailReport> lines = report.GetFZFZGetBillCourseDetail(Ed, "1", "1", db);
            Assert.Equal(3, lines.Count);
            Assert.Equal(new[] { "Apple", "Red", "Medium", "3", "10", "30" }, new[] { lines[0].Pfullname, lines[0].colorname, lines[0].sizename, lines[0].Qty, lines[0].RetailPrice, lines[0].Total });
        }

        [Fact]
        public void SaleListsPageEighteenThenTwenty()
        {
            string db = Seed();
            // Twenty more sale bills make 23 with bills 1, 2 and 4. Page "1" gives 18, page "2"
            // the other 5, and page "3" nothing.
            for (int v = 10; v < 30; v++)
            {
                Bill(db, v, 177, D, "B2", "E2", "K2");
            }
            GetSaleDetailReport report = new GetSaleDetailReport();
            Assert.Equal(18, report.GetFZFZGetBillCourse(Ed, From, To, "", "", "", "", "", "", "", "", "1", "", "", db).Count);
            Assert.Equal(5, report.GetFZFZGetBillCourse(Ed, From, To, "", "", "", "", "", "", "", "", "2", "", "", db).Count);
            Assert.Empty(report.GetFZFZGetBillCourse(Ed, From, To, "", "", "", "", "", "", "", "", "3", "", "", db));
        }

        [Fact]
        public void ProductAndWarehouseSalesSumNetOfReturns()
        {
            string db = Seed();
            GetPTypeSaleReport report = new GetPTypeSaleReport();
            // P1 nets its return: 3+2-1=4 units and 30+20-10=40. Its margin is 40-4*6=16, a 40
            // percent rate. P2 has 10 units for 20. Argument "1" lists P1 first and "0" lists P2
            // first.
            List<GetPTypeSaleReport.PTypeSaleReport> byAmount = report.GetList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "", "", "", "", "", db, 0);
            Assert.Equal(new[] { "P1", "P2" }, byAmount.Select(r => r.PTypeID_));
            Assert.Equal(new[] { "4", "10", "40", "16", "40", "box", "1kg", "AP", "C1" },
                new[] { byAmount[0].Qty, byAmount[0].Price, byAmount[0].Total, byAmount[0].MTotal, byAmount[0].MlRate, byAmount[0].Unit, byAmount[0].PStandard, byAmount[0].PType, byAmount[0].ParID_ });
            Assert.Equal(new[] { "P2", "P1" }, report.GetList(Ed, "0", "", From, To, "", "", "", "", 0, "1", "", "", "", "", "", db, 0).Select(r => r.PTypeID_));
            // Level 1 rolls both products up into class C1: 4+10=14 units, 40+20=60, with its two
            // children.
            GetPTypeSaleReport.PTypeSaleReport fruit = Assert.Single(report.GetList(Ed, "1", "", From, To, "", "", "", "", 1, "1", "", "", "", "", "", db, 0));
            Assert.Equal(new[] { "C1", "Fruit", "2", "14", "60" }, new[] { fruit.PTypeID_, fruit.PTypeName, fruit.Sonnum, fruit.Qty, fruit.Total });

            // K1 holds bills 1 and 3: 9-1=8 units and 58-10=48. K2 holds bill 2: 6 units and 12.
            List<GetPTypeSaleReport.KTypeSaleReport> stocks = report.GetStockList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "", "", "", "", "", "", db, 0);
            Assert.Equal(new[] { "Main:8:48", "Second:6:12" }, stocks.Select(k => k.KTypeName + ":" + k.Qty + ":" + k.Total));
        }

        [Fact]
        public void CustomerSalesCountCustomersAndFollowFilters()
        {
            string db = Seed();
            GetBTypeSaleReport report = new GetBTypeSaleReport();
            // Customers split the same way as warehouses. Level 1 gives a single row counting 2
            // customers and 60 in total, and employee filter E2 keeps only B2.
            Assert.Equal(new[] { "Alpha:8:48", "Beta:6:12" }, report.GetList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "", "", "", "", "", db, 0).Select(b => b.BTypeName + ":" + b.Qty + ":" + b.Total));
            GetBTypeSaleReport.BTypeSaleReport root = Assert.Single(report.GetList(Ed, "1", "", From, To, "", "", "", "", 1, "1", "", "", "", "", "", db, 0));
            Assert.Equal(new[] { "2", "60" }, new[] { root.Counts, root.Total });
            Assert.Equal(new[] { "B2" }, report.GetList(Ed, "1", "", From, To, "", "", "E2", "", 0, "1", "", "", "", "", "", db, 0).Select(b => b.BTypeID_));
        }

        [Fact]
        public void EmployeeSalesSumTheirBills()
        {
            string db = Seed();
            // Margins per employee: Ann gets 12+8+4 from bill 1 less 4 from the return, which is
            // 20; Bob gets (2-1)*6=6.
            List<GetEmployeeSale.GetEmployeeSalee> rows = new GetEmployeeSale().GetList(Ed, "1", "", From, To, "", "", "", "", "1", "", 0, "", "", "", "", db);
            Assert.Equal(new[] { "Ann:8:48:20", "Bob:6:12:6" }, rows.Select(e => e.ETypeName + ":" + e.Qty + ":" + e.Total + ":" + e.MTotal));
        }

        [Fact]
        public void DraftsCancelledBillsOtherBranchesOperatorsAndZeroRowsAreLeftOut()
        {
            string db = Seed();
            // Red-word bill 5 and April bill 7 never count. With no branch filter, bill 6 of
            // branch S2 brings P2 to 10+1=11. Filtering on S1 drops it, and operator u9 keeps only
            // its P2:1.
            Bill(db, 5, 177, D, "B1", "E1", "K1", red: 1);
            Line(db, 5, 177, "P1", -50, 10);
            Bill(db, 6, 177, D, "B1", "E1", "K1", stype: "S2", input: "u9");
            Line(db, 6, 177, "P2", -1, 2);
            Bill(db, 7, 177, "2026-04-01 08:00:00", "B1", "E1", "K1");
            Line(db, 7, 177, "P1", -9, 10);
            GetPTypeSaleReport report = new GetPTypeSaleReport();
            Assert.Equal(new[] { "4", "11" }, report.GetList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "", "", "", "", "", db, 0).Select(r => r.Qty));
            Assert.Equal(new[] { "4", "10" }, report.GetList(Ed, "1", "S1", From, To, "", "", "", "", 0, "1", "", "", "", "", "", db, 0).Select(r => r.Qty));
            Assert.Equal(new[] { "P2:1" }, report.GetList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "u9", "", "", "", "", db, 0).Select(r => r.PTypeID_ + ":" + r.Qty));

            // The u2 return of 12 cancels the u2 sale of 12 on K2. The zero row stays when the
            // last argument is 0 and is dropped when it is 1.
            Bill(db, 8, 179, D, "B2", "E2", "K2", input: "u2");
            Line(db, 8, 179, "P2", 6, 2);
            List<GetPTypeSaleReport.KTypeSaleReport> all = report.GetStockList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "u2", "", "", "", "", "", db, 0);
            Assert.Equal(new[] { "0" }, all.Select(k => k.Total));
            Assert.Empty(report.GetStockList(Ed, "1", "", From, To, "", "", "", "", 0, "1", "u2", "", "", "", "", "", db, 1));
        }

        [Fact]
        public void SaleInfoSumsTodayAndThisMonthForAnOperator()
        {
            string db = Seed();
            // Dates are relative to now: bills 20 and 21 are today for op1 and op2, bill 22 is the
            // 1st of this month, and bill 23 is the last day of the previous month.
            DateTime now = DateTime.Now;
            string today = now.ToString("yyyy-MM-dd HH:mm:ss");
            Bill(db, 20, 177, today, "B1", "E1", "K1", input: "op1");
            Line(db, 20, 177, "P1", -2, 10);
            Bill(db, 21, 177, today, "B1", "E1", "K1", input: "op2");
            Line(db, 21, 177, "P1", -7, 10);
            Bill(db, 22, 177, now.ToString("yyyy-MM-01 08:00:00"), "B1", "E1", "K1", input: "op1");
            Line(db, 22, 177, "P2", -3, 2);
            Bill(db, 23, 177, new DateTime(now.Year, now.Month, 1).AddDays(-1).ToString("yyyy-MM-dd 08:00:00"), "B1", "E1", "K1", input: "op1");
            Line(db, 23, 177, "P1", -5, 10);
            GetSaleInfo info = new GetSaleInfo();
            // op1's sales today are bill 20 only: P1, 2 units, 20. TodaymAX is 20.
            GetSaleInfo.GetSaleInfoo apple = info.GetTodaySaleInfo(db, Ed, "S1", "0", "op1")[0];
            Assert.Equal(new[] { "P1", "Apple", "2", "20", "20" }, new[] { apple.TodayPtypeId_, apple.TodayFullName, apple.TodayQty, apple.TodayTotal, apple.TodaymAX });
            // The month adds bill 22's P2 (3 units, 6) and leaves out bill 23 and op2. Both rows
            // carry MonthmAX 20, the largest total in the list.
            Assert.Equal(new[] { "P1:2:20:20", "P2:3:6:20" }, info.GetMonthSaleInfo(db, Ed, "S1", "0", "op1").Select(m => m.MonthPtypeId_ + ":" + m.MonthQty + ":" + m.MonthTotal + ":" + m.MonthmAX));
            // Argument "1" keeps the quantity but blanks total and mAX. Branch S2 has no sales at
            // all.
            GetSaleInfo.GetSaleInfoo hidden = info.GetTodaySaleInfo(db, Ed, "S1", "1", "op1")[0];
            Assert.Equal(new[] { "2", "", "" }, new[] { hidden.TodayQty, hidden.TodayTotal, hidden.TodaymAX });
            Assert.Empty(info.GetTodaySaleInfo(db, Ed, "S2", "0", "op1"));
        }

        private static string SeedOrders()
        {
            string db = Seed();
            // Order bills of type 176: bill 30 has P1 red 10 with 4 delivered, green 5 with 5
            // delivered and P2 8 with none, due Mar 10. Bill 31 has P2 2 with 2 delivered, due Apr
            // 20. Stock rows follow.
            Bill(db, 30, 176, D, "B1", "E1", "K1", delivery: "2026-03-10");
            Line(db, 30, 176, "P1", 10, 10, 0, "R", "M", 4);
            Line(db, 30, 176, "P1", 5, 10, 0, "G", "M", 5);
            Line(db, 30, 176, "P2", 8, 2);
            Bill(db, 31, 176, D, "B2", "E2", "K1", delivery: "2026-04-20");
            Line(db, 31, 176, "P2", 2, 2, 0, "", "", 2);
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Total) values ('K1', 'P1', 30, 180), ('K2', 'P1', 5, 30), ('K1', 'P2', 7, 7)");
            return db;
        }

        [Fact]
        public void SaleOrderSummaryComparesOrderedDeliveredAndStock()
        {
            string db = SeedOrders();
            GetSaleOrderPTypeReport report = new GetSaleOrderPTypeReport();
            // P1 is ordered 15, delivered 9, amount 150 and rate 9/15=60, with stock 30+5=35 worth
            // 210 from both warehouses. P2 is 8+2=10 ordered, 2 delivered, rate 20, stock 7.
            List<GetSaleOrderPTypeReport.GetSaleOrderPTypeSumReport> rows = report.GetSaleOrderPTypeSumReportList(Ed, db, "", From, To, "", "", "", "", "", "", "", 1, 0, 0);
            Assert.Equal(new[] { "P1:15:9:150:60:35:210:2", "P2:10:2:20:20:7:7:2" },
                rows.Select(r => r.PTypeID_ + ":" + r.OrderQty + ":" + r.OrderToQty + ":" + r.OrderTotal + ":" + r.CompleteRate + ":" + r.StockQty + ":" + r.StockTotal + ":" + r.Sonnum));
            // K1 with P1 narrows the stock to K1's 30.
            Assert.Equal(30, report.GetSaleOrderPTypeSumReportList(Ed, db, "", From, To, "", "", "", "K1", "", "", "P1", 1, 0, 0).Single().StockQty);
            // An April delivery range keeps only bill 31's 2 units. That row, fully delivered at 2
            // of 2, disappears when the middle trailing flag is 1.
            Assert.Equal(2, report.GetSaleOrderPTypeSumReportList(Ed, db, "", From, To, "2026-04-01", "2026-04-30", "", "", "", "", "", 1, 0, 0).Single().OrderQty);
            Assert.Empty(report.GetSaleOrderPTypeSumReportList(Ed, db, "", From, To, "2026-04-01", "2026-04-30", "", "", "", "", "", 1, 1, 0));
        }

        [Fact]
        public void SaleOrderDetailSplitsColoursAndSizes()
        {
            string db = SeedOrders();
            // Customer B1 keeps bill 30 only, with one row per colour and size. Green is 5/5=100,
            // red 4/10=40, and P2 is 0.
            List<GetSaleOrderPTypeReport.GetSaleOrderPTypeDetailReport> rows = new GetSaleOrderPTypeReport().GetSaleOrderPTypeDetailReportList(Ed, db, "", From, To, "", "", "", "", "B1", "", "", 1, 0, 0);
            Assert.Equal(new[] { "P1:Green:Medium:5:100", "P1:Red:Medium:10:40", "P2:::8:0" },
                rows.Select(r => r.PTypeID_ + ":" + r.ColorName + ":" + r.SizeName + ":" + r.OrderQty + ":" + r.CompleteRate));
        }

        private static void SeedDay(string db)
        {
            // All on D in branch S1: type 329 with P1 20 at 6=120 plus an A1 line of 60; type 331
            // with P1 -2 at 6=12; type 442 with A1 30 and A2 20 for B1; type 443 with A1 50 for
            // B2; and type 360 expenses of 100+40 for E1 and 7 for E2.
            Bill(db, 40, 329, D, "B2", "E1", "K1");
            Line(db, 40, 329, "P1", 20, 6);
            Money(db, 40, 329, "A1", 60);
            Bill(db, 41, 331, D, "B2", "E1", "K1");
            Line(db, 41, 331, "P1", -2, 6);
            Bill(db, 42, 442, D, "B1", "E1", "K1");
            Money(db, 42, 442, "A1", 30);
            Money(db, 42, 442, "A2", 20);
            Bill(db, 43, 443, D, "B2", "E1", "K1");
            Money(db, 43, 443, "A1", 50);
            Bill(db, 44, 360, D, "", "E1", "");
            Money(db, 44, 360, "X1", 100);
            Money(db, 44, 360, "X2", 40);
            Bill(db, 45, 360, D, "", "E2", "");
            Money(db, 45, 360, "X1", 7);
        }

        [Fact]
        public void TodayTotalsSumEachKindOfBill()
        {
            string db = Seed();
            SeedDay(db);
            // Sales net their return: 58-10=48 and 9-1=8. Buying nets bill 41: 120-12=108 and
            // 20-2=18; bill 40's A1 line is not counted. The two 50s are the sums of bills 42 and
            // 43, and expenses are 100+40+7=147. Bill 2 falls on the next day.
            TodayData.TodayDatas day = Assert.Single(new TodayData().TodayyData(db, Ed, "S1", "2026-03-02", "2026-03-02"));
            Assert.Equal(new[] { "48", "8", "108", "18", "1", "10", "2", "12", "50", "50", "147" },
                new[] { day.SaleTotal, day.SaleQty, day.BuyTotal, day.BuyQty, day.SaleBackQty, day.SaleBackTotal, day.BuyBackQty, day.BuyBackTotal, day.Paymoney, day.CollectTotal, day.FeiyongTotal });
            // Branch S2 still returns one row, with zero totals.
            Assert.Equal("0", new TodayData().TodayyData(db, Ed, "S2", "2026-03-02", "2026-03-02")[0].SaleTotal);
        }

        [Fact]
        public void TodayByWarehouseCarriesTheAccountsCollected()
        {
            string db = Seed();
            SeedDay(db);
            // One row per date and warehouse: Mar 2 K1 with sales 48 and buying 108, and Mar 3 K2
            // with 12. The first row's accounts come from bill 42: ids and names comma-joined,
            // 30+20=50, and one list entry per account. The A1 lines of bills 40 and 43 are not
            // among them.
            List<TodayData.TodayDatafz> rows = new TodayData().GetListFZ(db, Ed, "S1", "2026-03-02", "2026-03-03", "0", "");
            Assert.Equal(new[] { "2026-03-02:K1:Main:48:48:108", "2026-03-03:K2:Second:12:12:0" }, rows.Select(r => r.BillDate + ":" + r.KtypeID + ":" + r.KtypeName + ":" + r.TrueTotal + ":" + r.SaleTotal + ":" + r.BuyTotal));
            Assert.Equal(new[] { "A1,A2", "Cash,Bank", "50" }, new[] { rows[0].ATypeIds, rows[0].ATypeNames, rows[0].SumTotal.ToString() });
            Assert.Equal(new[] { "Cash:30", "Bank:20" }, rows[0].ATypeList.Select(a => a.ATypeName + ":" + a.Total));
            Assert.Empty(rows[1].ATypeList);
            // Flag "1" makes the first row's TrueTotal 50, the accounts' sum, instead of 48.
            Assert.Equal("50", new TodayData().GetListFZ(db, Ed, "S1", "2026-03-02", "2026-03-03", "1", "")[0].TrueTotal);
        }

        [Fact]
        public void CostReportSumsExpensesByAccount()
        {
            string db = Seed();
            SeedDay(db);
            GetCostReport report = new GetCostReport();
            // Expenses are summed per account. E1 has only bill 44. Branch S1 with no employee
            // adds bill 45's 7 to X1, giving 107, and the account filter X2 keeps 40.
            Assert.Equal(new[] { "6601:Rent:100", "6602:Fuel:40" }, report.GetList(db, Ed, "", From, To, "E1", "", "1", "").Select(c => c.UserCode + ":" + c.ATypeName + ":" + c.Total));
            Assert.Equal(new[] { "X1:107", "X2:40" }, report.GetList(db, Ed, "S1", From, To, "", "", "1", "").Select(c => c.ATypeID_ + ":" + c.Total));
            Assert.Equal(new[] { "X2:40" }, report.GetList(db, Ed, "", From, To, "", "X2", "1", "").Select(c => c.ATypeID_ + ":" + c.Total));
        }
    }
}
