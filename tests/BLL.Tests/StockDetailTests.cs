/*
 * Checks the stock, colour-size, job-number, serial and price-track report classes against a fresh
 * database seeded by Goods, which lays down a two-level product tree, three warehouses in two
 * branches and two partners. Bill writes bill headers and lines so the tracking queries have
 * history to read. Drafts, other partners, other products and out-of-range dates are seeded beside
 * the rows that should count, so each assertion shows which rows a query skips. Expected sums are
 * traced from the seeded numbers.
 */
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL.Interface;
using Model.JsonClass;
using Xunit;

namespace BLL.Tests
{
    public class StockDetailTests
    {
        /// <summary>
        /// Class C1 holds products P1 and P2; P3 stands at the root. Warehouses K1 and K2 are of
        /// branch S1, K3 of S2.
        /// </summary>
        private static string Goods()
        {
            string db = TestDb.New();
            // C1's sonnum of 2 matches its two children, and the leaves carry 0.
            TestDb.Exec(db, "insert into ptype (typeId, ParId, sonnum, UserCode, FullName, Unit1) values "
                + "('C1', '00000', 2, '01', 'Drinks', ''), ('P1', 'C1', 0, '0101', 'Tea', 'box'), ('P2', 'C1', 0, '0102', 'Milk', 'case'), ('P3', '00000', 0, '02', 'Cup', 'pc')");
            TestDb.Exec(db, "insert into stock (typeId, UserCode, FullName, STypeId) values ('K1', '1', 'Main', 'S1'), ('K2', '2', 'Shop', 'S1'), ('K3', '3', 'Far', 'S2')");
            // Only S1 gets a branch name; S2 has none.
            TestDb.Exec(db, "insert into Stype (typeId, FullName) values ('S1', 'North')");
            TestDb.Exec(db, "insert into btype (typeId, FullName) values ('B1', 'Acme'), ('B2', 'Beta')");
            return db;
        }

        /// <summary>
        /// A bill with lines (product, warehouse, qty, price, job number).
        /// </summary>
        private static void Bill(string db, int vchcode, int vchType, string date, string btypeId, int draft, params object[] lines)
        {
            // The header takes its warehouse from the first line's warehouse, or "" without lines,
            // and always uses branch S1 with the given draft flag.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, VchType, BillDate, BillCode, BtypeId, KtypeId, STypeId, Draft) values (@v, @t, @d, @c, @b, @k, 'S1', @draft)",
                "@v", vchcode, "@t", vchType, "@d", date, "@c", "NO-" + vchcode, "@b", btypeId, "@k", lines.Length > 1 ? lines[1] : "", "@draft", draft);
            // Reads lines in groups of five; an incomplete trailing group is skipped.
            for (int i = 0; i + 4 < lines.Length; i += 5)
            {
                // Every line gets Discount 0.9, which the price track later returns as
                // BuyDiscount.
                TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, BillDate, PtypeId, KtypeId, Qty, Price, Discount, JobNumber) values (@v, @t, @d, @p, @k, @q, @price, 0.9, @job)",
                    "@v", vchcode, "@t", vchType, "@d", date, "@p", lines[i], "@k", lines[i + 1], "@q", lines[i + 2], "@price", lines[i + 3], "@job", lines[i + 4]);
            }
        }

        [Fact]
        public void StockDetailListsAWarehouseByProductOrClass()
        {
            string db = Goods();
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty, Total) values ('K1', 'P1', 5, 50), ('K1', 'P2', 0, 0), ('K2', 'P1', 3, 36), ('K1', 'P3', 2, 20)");
            TestDb.Exec(db, "insert into PtypePrice (PtypeId, UnitId, PriceType, PriceName, Price) values ('P1', 1, 'p1', '零售价', 12.5)");
            GetStockMXReport report = new GetStockMXReport();

            // Warehouse K1, listed by product (the seventh argument is 0), page "1"; with 0 in the
            // twelfth argument the zero-stock P2 is kept.
            var leaves = report.GetList("any", db, "K1", "", "", "", 0, "1", "u1", "", "", 0, "");
            Assert.Equal(new[] { "P1", "P2", "P3" }, leaves.Select(r => r.PTypeID_).ToArray());
            var tea = leaves[0];
            // AveTotal 10 = 50 / 5; RetailPrice comes from the PtypePrice row named '零售价'.
            Assert.Equal(new[] { "Tea", "box", "5", "50", "10", "12.5" }, new[] { tea.PTypeName, tea.Unit, tea.Qty, tea.Total, tea.AveTotal, tea.RetailPrice });
            // With 1 in the twelfth argument, products without stock drop out.
            Assert.Equal(new[] { "P1", "P3" }, report.GetList("any", db, "K1", "", "", "", 0, "1", "u1", "", "", 1, "").Select(r => r.PTypeID_).ToArray());

            // By class: C1 sums its products; the branch and the warehouse search pick K1 and K2.
            var classes = report.GetList("any", db, "", "", "", "", 1, "1", "u1", "", "", 0, "S1");
            // C1 qty 8 = K1 P1 5 + K1 P2 0 + K2 P1 3 over branch S1; P3 has 2 in K1, and Sonnum
            // reports C1's two children.
            Assert.Equal(new[] { "C1", "P3" }, classes.Select(r => r.PTypeID_).ToArray());
            Assert.Equal(new[] { "8", "2" }, new[] { classes[0].Qty, classes[0].Sonnum.ToString() });
            // Within C1, the warehouse name "Main" keeps only K1: 5 + 0.
            Assert.Equal("5", report.GetList("any", db, "", "C1", "", "", 1, "1", "u1", "", "Main", 0, "")[0].Qty);
            Assert.Equal(new[] { "P2" }, report.GetList("any", db, "", "", "", "", 0, "1", "u1", "Milk", "", 0, "").Select(r => r.PTypeID_).ToArray());
            // A page past the data returns null, not an empty list.
            Assert.Null(report.GetList("any", db, "K1", "", "", "", 0, "2", "u1", "", "", 0, ""));

            // A colour or size reads the stock by colour and size.
            TestDb.Exec(db, "insert into ColorType values ('red', 'Red')");
            TestDb.Exec(db, "insert into FZGoodsStocks (KtypeId, PtypeId, ColorId, SizeId, Qty, Total) values ('K1', 'P1', 'red', 'M', 4, 40), ('K1', 'P1', 'blue', 'M', 1, 10)");
            // With colour "red", the quantity comes from the colour-size table, 4 rather than
            // GoodsStocks' 5, and the blue row is not added; the name comes from ColorType.
            var red = report.GetList("any", db, "K1", "P1", "red", "", 0, "1", "u1", "", "", 0, "").Single();
            Assert.Equal(new[] { "4", "red", "Red" }, new[] { red.Qty, red.ColorID, red.ColorName });
        }

        [Fact]
        public void AreaStockSumsColoursAndSizesByWarehouse()
        {
            string db = Goods();
            TestDb.Exec(db, "insert into SizeType values ('M', 'Medium')");
            TestDb.Exec(db, "insert into FZGoodsStocks (KtypeId, PtypeId, ColorId, SizeId, Qty, Total) values "
                + "('K1', 'P1', 'red', 'M', 2, 20), ('K2', 'P1', 'red', 'L', 3, 30), ('K1', 'P1', 'blue', 'M', 1, 10), ('K3', 'P1', 'red', 'M', 7, 70), ('K1', 'P2', 'red', 'M', 4, 40)");
            GetFZStockReport report = new GetFZStockReport();

            // Branch S1, listed by product, page 1.
            var area = report.GetFZStockAreaReportList("any", db, "u1", "S1", "", "", 1, 0);
            Assert.Equal(new[] { "P1", "P2", "P3" }, area.Select(r => r.PTypeID_).ToArray());
            // P1: 2 + 3 + 1 = 6; K3's 7 is left out because K3 belongs to S2.
            Assert.Equal(6, area[0].Qty);
            // P3 has no colour-size rows but still lists, with 0.
            Assert.Equal(0, area[2].Qty);
            // Per warehouse: K1 is red 2 + blue 1 = 3, and K2 is 3.
            Assert.Equal(new[] { "K1:3", "K2:3" }, area[0].Detail.Select(d => d.KTypeID_ + ":" + d.Qty).ToArray());
            Assert.Equal(new[] { "K1,K2", "Main,Shop" }, new[] { area[0].KTypeIDs, area[0].KTypeNames });

            // By class, and over a list of warehouses of every branch.
            var classes = report.GetFZStockAreaReportList("any", db, "u1", "", "K1,K3", "", 1, 1);
            // C1 14 = K1 P1 (2 + 1) + K3 P1 7 + K1 P2 4.
            Assert.Equal(new[] { "C1:14", "P3:0" }, classes.Select(r => r.PTypeID_ + ":" + r.Qty).ToArray());
            Assert.Equal("K1,K3", classes[0].KTypeIDs);

            var detail = report.GetFZStockAreaDetailReportList("any", db, "u1", "S1", "", "P1", "red", "", 1, 0);
            // Red P1 in S1 only: size L from K2 (3) and M from K1 (2), with L first.
            Assert.Equal(new[] { "red/L:3", "red/M:2" }, detail.Select(r => r.ColorID + "/" + r.SizeID + ":" + r.Qty).ToArray());
            // M has a SizeType name; L has none.
            Assert.Equal("Medium", detail[1].SizeName);
            Assert.Equal(new[] { "K1" }, detail[1].Detail.Select(d => d.KTypeID_).ToArray());
            // Page 2 holds nothing.
            Assert.Empty(report.GetFZStockAreaDetailReportList("any", db, "u1", "S1", "", "P1", "red", "", 2, 0));
        }

        [Fact]
        public void JobNumbersAreListedAndTracked()
        {
            string db = Goods();
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, JobNumber, Qty, Price) values ('K1', 'P1', 'A', 4, 2), ('K1', 'P1', 'B', 6, 3), ('K1', 'P1', 'C', 0, 3), ('K2', 'P1', 'A', 1, 2), ('K1', 'P2', 'D', 2, 1)");
            TestDb.Exec(db, "insert into JobNumberInfo values ('P1', 'A', '2026-02-01', '2027-02-01'), ('P1', 'B', '2026-01-01', '2027-01-01')");
            GetGoodsNumber goods = new GetGoodsNumber();
            var numbers = goods.GetList(db, "any", "K1", "P1");
            // Job C, with zero qty, is absent; only K1 rows count, with B at order 1 and A at
            // order 2.
            Assert.Equal(new[] { "B:6:1", "A:4:2" }, numbers.Select(n => n.GoodsNumber + ":" + n.Qty + ":" + n.GoodsOrder).ToArray());
            // ProduceDate comes from JobNumberInfo and CostPrice from the stock Price.
            Assert.Equal(new[] { "Main", "Tea", "2026-02-01", "2" }, new[] { numbers[1].SFullName, numbers[1].PFullName, numbers[1].ProduceDate, numbers[1].CostPrice });
            // Empty warehouse and product list all four nonzero rows.
            Assert.Equal(4, goods.GetList(db, "any", "", "").Count);

            Bill(db, 1, 329, "2026-02-02", "B1", 0, "P1", "K1", 10, 2.0, "A");
            Bill(db, 2, 177, "2026-02-10", "B2", 0, "P1", "K1", -6, 5.0, "A", "P1", "K1", -1, 5.0, "B");
            // A draft bill, which the track leaves out.
            Bill(db, 3, 177, "2026-02-11", "B2", 1, "P1", "K1", -1, 5.0, "A");
            // Dated in March, outside the February range.
            Bill(db, 4, 177, "2026-03-05", "B2", 0, "P1", "K1", -3, 5.0, "A");
            var track = goods.GetListTrack(db, "any", "K1", "P1", "A", "2026-02-01", "2026-02-28", "u1");
            // February, job A: bill 1 adds 10 and bill 2's A line takes 6; the B line, the draft
            // and the March bill stay out.
            Assert.Equal(new[] { "1:10", "2:-6" }, track.Select(t => t.BillNumberID + ":" + t.Qty).ToArray());
            // ValiditEDate is JobNumberInfo's second date, and BillCode is "NO-" plus the vchcode
            // from Bill.
            Assert.Equal(new[] { "采购发货单", "Acme", "2027-02-01", "NO-1" }, new[] { track[0].BillTypeName, track[0].BTypeName, track[0].ValiditEDate, track[0].BillCode });
            // Empty dates remove the range and bring in the March bill: 3 rows.
            Assert.Equal(3, goods.GetListTrack(db, "any", "K1", "P1", "A", "", "", "u1").Count);
            Assert.Empty(goods.GetListTrack(db, "any", "K2", "P1", "A", "", "", "u1"));
        }

        [Fact]
        public void SerialNumbersAreReadByBillStockAndHistory()
        {
            string db = Goods();
            TestDb.Exec(db, "insert into PtypeSerialStock (Serial, PtypeId, KtypeId, BtypeId, State, InKtypeTime) values "
                + "('SN1', 'P1', 'K1', 'B1', 0, '2026-02-02 10:00:00'), ('SN2', 'P1', 'K1', 'B1', 1, ''), ('SN3', 'P1', 'K2', 'B1', 0, ''), ('SN4', 'P2', 'K1', '', 0, ''), ('SN5', 'P1', 'K3', '', 0, '')");
            Bill(db, 1, 329, "2026-02-02", "B1", 0, "P1", "K1", 3, 2.0, "");
            Bill(db, 2, 177, "2026-02-09", "B2", 0, "P1", "K1", -1, 5.0, "");
            Bill(db, 3, 177, "2026-02-10", "B2", 1, "P1", "K1", -1, 5.0, "");
            // Bill 1 carries SN1, SN2 and SN4 of P2; SN2 reappears on bill 2 and on draft bill 3.
            TestDb.Exec(db, "insert into BillSerial (Vchcode, PtypeId, Serial) values (1, 'P1', 'SN1'), (1, 'P1', 'SN2'), (1, 'P2', 'SN4'), (2, 'P1', 'SN2'), (3, 'P1', 'SN2')");
            GetSerialTrack serials = new GetSerialTrack();

            // Bill 1's P1 serials, SN1 and SN2, are joined into "SerialAry=[...]"; SN4 belongs to
            // P2.
            Assert.Equal("SerialAry=[SN1,SN2]", serials.GetSerialBill(db, "any", "", "1", "采购发货单", "1", "P1"));
            // "177" as the type argument, or "0" as the sixth argument, gives an empty string.
            Assert.Equal("", serials.GetSerialBill(db, "any", "", "1", "177", "1", "P1"));
            Assert.Equal("", serials.GetSerialBill(db, "any", "", "1", "329", "0", "P1"));

            var history = serials.GetSerialTrackOnLine(db, "any", "", "SN2");
            // SN2's history is bills 1 and 2 in order; draft bill 3 is left out.
            Assert.Equal(new[] { "采购发货单:Acme", "销售发货单:Beta" }, history.Select(h => h.BillName + ":" + h.BFullName).ToArray());
            Assert.Equal(new[] { "K1", "Main", "Tea" }, new[] { history[0].KTypeId, history[0].SFullName, history[0].PFullName });
            // Every bill sits in branch S1, so S2 finds nothing.
            Assert.Empty(serials.GetSerialTrackOnLine(db, "any", "S2", "SN2"));

            var stock = serials.GetSerialStock(db, "any", "", "K1", "P1");
            // SN2 has state 1 and SN3 lies in K2, so only SN1 remains.
            Assert.Equal(new[] { "SN1" }, stock.Select(s => s.Serial).ToArray());
            Assert.Equal(new[] { "Acme", "North", "2026-02-02 10:00:00" }, new[] { stock[0].BFullName, stock[0].SSFullName, stock[0].InKtypeTime });
            // Branch S1 spans K1 and K2; SN5 in K3 and SN4 of P2 stay out.
            Assert.Equal(new[] { "SN1", "SN3" }, serials.GetSerialStock(db, "any", "S1", "", "P1").Select(s => s.Serial).ToArray());

            Assert.Equal("K2/P1", serials.GetSerial(db, "any", "", "", "SN3").Select(s => s.KTypeID_ + "/" + s.PTypeID_).Single());
            // The K1 filter excludes SN3, and SN2, with state 1, is not found.
            Assert.Empty(serials.GetSerial(db, "any", "", "K1", "SN3"));
            Assert.Empty(serials.GetSerial(db, "any", "", "", "SN2"));
        }

        [Fact]
        public void BillSerialsAreCheckedAgainstStock()
        {
            string db = Goods();
            TestDb.Exec(db, "insert into PtypeSerialStock (Serial, PtypeId, KtypeId, State) values ('SN1', 'P1', 'K1', 0), ('SN2', 'P1', 'K1', 1), ('SN3', 'P1', 'K2', 0), ('SN4', 'P2', 'K1', 0)");
            GetSerialTrack serials = new GetSerialTrack();
            BillBodyPTypeCheckSerialObject sale = new BillBodyPTypeCheckSerialObject
            {
                DbName = db, EditionName = "any", CheckType = "1", KTypeID_ = "K1", PTypeID_ = "P1",
                Serials = new List<string> { "SN1", "SN2", "SN3", "SN4", "SN1" }
            };
            // One row per submitted serial, in order, with IsOk and Message.
            DataTable result = serials.BillBodyPTypeCheckSerial(sale);
            Assert.Equal(new[] { "1", "0", "0", "0", "0" }, result.Rows.Cast<DataRow>().Select(r => r["IsOk"].ToString()).ToArray());
            // SN2 has state 1, SN3 lies in K2, SN4 exists only for P2 and so counts as missing for
            // P1, and the repeated SN1 is flagged.
            Assert.Equal(new[] { "", "序列号已出库", "序列号不在本仓库", "序列号不存在", "序列号重复" }, result.Rows.Cast<DataRow>().Select(r => r["Message"].ToString()).ToArray());

            sale.CheckType = "2";
            sale.Serials = new List<string> { "SN1", "SN3" };
            // CheckType "2" inverts the outcome: SN1, in stock in K1, fails, and SN3 passes.
            Assert.Equal(new[] { "0", "1" }, serials.BillBodyPTypeCheckSerial(sale).Rows.Cast<DataRow>().Select(r => r["IsOk"].ToString()).ToArray());

            // A check that fails gives an empty table.
            sale.Serials = null;
            // A null serial list yields a DataTable without columns instead of throwing.
            Assert.Empty(serials.BillBodyPTypeCheckSerial(sale).Columns);
        }

        [Fact]
        public void PriceTrackListsAPartnersPricesNewestFirstByPage()
        {
            string db = Goods();
            for (int i = 1; i <= 20; i++)
            {
                // Twenty sales to B1 of P1 priced 11 to 30 on Jan 1 to 20.
                Bill(db, i, 177, "2026-01-" + i.ToString("00"), "B1", 0, "P1", "K1", -1, 10.0 + i, "");
            }
            // One purchase, then a draft, another partner and another product, which the track
            // leaves out.
            Bill(db, 21, 329, "2026-01-25", "B1", 0, "P1", "K1", 5, 7.5, "");
            Bill(db, 22, 177, "2026-01-26", "B1", 1, "P1", "K1", -1, 99.0, "");
            Bill(db, 23, 177, "2026-01-27", "B2", 0, "P1", "K1", -1, 98.0, "");
            Bill(db, 24, 177, "2026-01-28", "B1", 0, "P2", "K1", -1, 97.0, "");
            GetPriceTrack track = new GetPriceTrack();

            var first = track.GetPriceTrackOnLine(db, "any", "P1", "B1", "", "1");
            // 20 sales + 1 purchase = 21 rows; page 1 holds 18.
            Assert.Equal(18, first.Count);
            // Newest first: the 01-25 purchase at 7.5 leads, with empty sale fields and discount
            // 0.9.
            Assert.Equal(new[] { "7.5", "", "2026-01-25", "0.9" }, new[] { first[0].BuyPrice, first[0].SalePrice, first[0].BuyDate, first[0].BuyDiscount });
            // Next comes the newest sale, 30 on 01-20.
            Assert.Equal(new[] { "30", "2026-01-20" }, new[] { first[1].SalePrice, first[1].SaleDate });
            var second = track.GetPriceTrackOnLine(db, "any", "P1", "B1", "", "2");
            // Page 2 holds the 21 − 18 = 3 oldest sales.
            Assert.Equal(new[] { "13", "12", "11" }, second.Select(p => p.SalePrice).ToArray());
            // Branch S2 has no bills.
            Assert.Empty(track.GetPriceTrackOnLine(db, "any", "P1", "B1", "S2", "1"));
        }
    }
}
