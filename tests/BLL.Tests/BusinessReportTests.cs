/*
 * Checks the business reports against one seeded month of purchases, a return, a sale, a
 * collection and a payment, plus an April bill and a draft that the reports must leave out. Each
 * test seeds its own database, calls one report class and compares joined field strings, so every
 * expected value can be traced to the seed rows. Two tests build other data: one pushes phone
 * bills through posting, one fills the production tables.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.IO.Compression;
using System.Linq;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class BusinessReportTests
    {
        /// <summary>
        /// The range covers the March bills; bill 4 on 2026-04-01 falls outside.
        /// </summary>
        private const string Begin = "2026-03-01";
        private const string End = "2026-03-31";

        /// <summary>
        /// Products P1 (P11, P12) and P2, suppliers S1 and S2, customers C (C1, C2), items A
        /// (A11, A12) and A2; posted bills in March: 1 purchase from S1, 2 its return, 3 purchase
        /// from S2, 6 sale to C1 paid into A11, 7 collection from C2 into A12, 8 payment from
        /// A11 to S1; bill 4 is in April and bill 5 is a draft. Apples are red and large.
        /// </summary>
        private static string Seed()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into ptype (typeId, ParId, sonnum, UserCode, FullName, Unit1, BarCode) values " +
                "('P1', '00000', 2, 'A', 'Fruit', '', ''), ('P11', 'P1', 0, 'A01', 'Apple', 'kg', '111'), ('P12', 'P1', 0, 'A02', 'Pear', 'kg', ''), ('P2', '00000', 0, 'B01', 'Milk', 'l', '')");
            // P11's unit 2 is a box of 12 with barcode 999; bill 6 sells P11 in unit 2.
            TestDb.Exec(db, "insert into PtypeUnit (PtypeId, UnitId, UnitName, URate, BarCode) values ('P11', 1, 'kg', 1, ''), ('P11', 2, 'box', 12, '999')");
            TestDb.Exec(db, "insert into btype (typeId, ParId, sonnum, UserCode, FullName, ArTotal, ApTotal) values " +
                "('S1', '00000', 0, '1', 'Sup One', 0, 50), ('S2', '00000', 0, '2', 'Sup Two', 0, 0), ('C', '00000', 2, '3', 'Customers', 0, 0), " +
                "('C1', 'C', 0, '31', 'Cust One', 100, 0), ('C2', 'C', 0, '32', 'Cust Two', 30, 0)");
            TestDb.Exec(db, "insert into employee (typeId, FullName) values ('E1', 'Emp One'), ('E2', 'Emp Two')");
            TestDb.Exec(db, "insert into stock (typeId, FullName) values ('K1', 'Main'), ('K2', 'Second')");
            TestDb.Exec(db, "insert into atype (typeId, ParId, sonnum, UserCode, FullName, Total) values " +
                "('A', '00000', 2, '1', 'Cash', 0), ('A11', 'A', 0, '11', 'Cash box', 20), ('A12', 'A', 0, '12', 'Bank', 30), ('A2', '00000', 0, '2', 'Expense', 0)");
            // Bill 6 has delivery date 2026-03-08 and InputNo E2, though its EtypeId is E1.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, BillDate, BillCode, VchType, BtypeId, EtypeId, KtypeId, Total, Draft, DeliveryDate, InputNo) values " +
                "(1, '2026-03-01 09:00:00', 'JH-1', 329, 'S1', 'E1', 'K1', 150, 0, '', 'E1'), (2, '2026-03-05 09:00:00', 'JT-2', 331, 'S1', 'E1', 'K1', 20, 0, '', 'E1'), " +
                "(3, '2026-03-10 09:00:00', 'JH-3', 329, 'S2', 'E2', 'K2', 40, 0, '', 'E2'), (4, '2026-04-01 09:00:00', 'JH-4', 329, 'S1', 'E1', 'K1', 10, 0, '', 'E1'), " +
                "(5, '2026-03-02 09:00:00', 'JH-5', 329, 'S1', 'E1', 'K1', 1000, 1, '', 'E1'), (6, '2026-03-03 09:00:00', 'XS-6', 177, 'C1', 'E1', 'K1', 55, 0, '2026-03-08', 'E2'), " +
                "(7, '2026-03-04 09:00:00', 'SK-7', 442, 'C2', 'E2', '', 30, 0, '', 'E2'), (8, '2026-03-06 09:00:00', 'FK-8', 443, 'S1', 'E1', '', 40, 0, '', 'E1')");
            // Sales are stored with negative quantities; account lines carry an AtypeId with an
            // empty product.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, AtypeId, KtypeId, UnitId, Qty, Price, Discount, Total, CostPrice, Comment) values " +
                "(1, 329, 'P11', '', 'K1', 1, 10, 10, 1, 100, 0, 'first'), (1, 329, 'P12', '', 'K1', 1, 5, 10, 1, 50, 0, ''), (2, 331, 'P11', '', 'K1', 1, -2, 10, 1, -20, 0, ''), " +
                "(3, 329, 'P2', '', 'K2', 1, 4, 10, 1, 40, 0, ''), (4, 329, 'P11', '', 'K1', 1, 1, 10, 1, 10, 0, ''), (5, 329, 'P11', '', 'K1', 1, 100, 10, 1, 1000, 0, ''), " +
                "(6, 177, 'P11', '', 'K1', 2, -24, 5, 0.5, 60, 0, 'ok'), (6, 177, 'P12', '', 'K1', 1, -1, 0, 1, 0, 4, 'gift'), (6, 177, '', 'A11', '', 1, 0, 0, 1, 60, 0, ''), " +
                "(7, 442, '', 'A12', '', 1, 0, 0, 1, 30, 0, ''), (8, 443, '', 'A11', '', 1, 0, 0, 1, 40, 0, '')");
            // Every detail line becomes posted, and only P11 gets colour R and size L.
            TestDb.Exec(db, "update BillDetail set Draft = 0, ColorId = case PtypeId when 'P11' then 'R' else '' end, SizeId = case PtypeId when 'P11' then 'L' else '' end");
            TestDb.Exec(db, "insert into ColorType values ('R', 'Red'); insert into SizeType values ('L', 'Large')");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, ETypeID) values ('u1', 'User One', 'E1'), ('admin', 'Admin', '')");
            // Dealer d1 is tied to customer C1 only.
            TestDb.Exec(db, "insert into Belrator_DealersUser (LoginID, BTypeID) values ('d1', 'C1')");
            return db;
        }

        private static byte[] Gzip(byte[] data)
        {
            using (MemoryStream output = new MemoryStream())
            {
                // The GZipStream must be disposed before ToArray so that its final block and
                // trailer are written; reading inside this block would give a cut-off stream.
                using (GZipStream gzip = new GZipStream(output, CompressionMode.Compress))
                {
                    gzip.Write(data, 0, data.Length);
                }
                return output.ToArray();
            }
        }

        [Fact]
        public void BillLinesAndAttachments()
        {
            string db = Seed();
            // Attachments for bills 6 and 1; only bill 6's file should come back.
            TestDb.Exec(db, "insert into Belrator_BillFujin (BillNumberID, FileName, Uploadid, Data) values ('6', 'a.jpg', 'u1', 'QUJD'), ('1', 'b.jpg', 'u1', '')");
            GetBusinessBillListReport report = new GetBusinessBillListReport();
            List<GetBusinessBillListReport.BusinessBillListReport> lines = report.GetList("Menu9", "", "", "true", "销售发货单", "6", "1", db);
            Assert.Equal(3, lines.Count);
            Assert.Equal("Apple", lines[0].PTypeName);
            Assert.Equal("box", lines[0].Unit);
            // 24 kg at unit rate 12 show as 2 boxes, and the price of 5 per kg as 60 per box.
            Assert.Equal("2", lines[0].UnitQty);
            Assert.Equal("60:Red:Large", lines[0].Price + ":" + lines[0].Color + ":" + lines[0].Size);
            Assert.Equal("Main", lines[0].KTypeName);
            // With the flag true PassQty carries the line comment; with false it carries another
            // value.
            Assert.Equal("ok", lines[0].PassQty);
            Assert.Equal("1953", report.GetList("Menu9", "", "", "false", "", "6", "1", db)[0].PassQty);
            // A type name that does not match bill 6 returns nothing.
            Assert.Empty(report.GetList("Menu9", "", "", "", "采购发货单", "6", "1", db));
            // With 20 lines the bill comes in two pages: 18 lines, then the last 2.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, KtypeId, Qty, Price, Total, Draft) " +
                "with recursive n(i) as (select 1 union all select i + 1 from n where i < 17) select 6, 177, 'P2', 'K1', -i, 1, i, 0 from n");
            Assert.Equal(18, report.GetList("Menu9", "", "", "true", "销售发货单", "6", "1", db).Count);
            // Sale quantities are stored negative and shown positive: -16 and -17 appear as 16 and
            // 17.
            Assert.Equal(new[] { "16", "17" }, report.GetList("Menu9", "", "", "true", "销售发货单", "6", "2", db).Select(l => l.UnitQty));

            GetBusinessBillListReport.GetBillLookFujinList file = Assert.Single(report.GetBillLookFujin("Menu9", db, "6"));
            Assert.Equal("a.jpg", file.FileName);
            // The uploader's name comes from Belrator_User by login u1.
            Assert.Equal("User One", file.Uploadfullname);
            Assert.Equal("QUJD", file.Data);
        }

        [Fact]
        public void PurchasesByProductNetReturnsAndDrillDown()
        {
            string db = Seed();
            GetBusinessBillListReport report = new GetBusinessBillListReport();
            var tree = report.GetProcurementGoodsStat("Menu9", db, Begin, End, "", "", "", "", "", "", 0, "1", "");
            // P1 sums its children: P11 10 - 2 = 8 and P12 5 give 13, and totals 80 + 50 = 130.
            // April bill 4 and draft 5 are left out.
            Assert.Equal(new[] { "P1:13:130", "P2:4:40" }, tree.Select(r => r.PTypeID_ + ":" + r.Qty + ":" + r.Total));
            Assert.Equal("2", tree[0].Sonnum);
            var under = report.GetProcurementGoodsStat("Menu9", db, Begin, End, "P1", "", "", "", "", "", 0, "1", "");
            Assert.Equal(new[] { "P11:8:80", "P12:5:50" }, under.Select(r => r.PTypeID_ + ":" + r.Qty + ":" + r.Total));
            var flat = report.GetProcurementGoodsStat("Menu9", db, Begin, End, "", "S2", "", "", "", "", 1, "1", "");
            // Mode 1 lists leaf products flat; S2 bought 4 of P2 for 40, so the price is 40 / 4 =
            // 10.
            Assert.Equal("P2:4:40:10", string.Join(",", flat.Select(r => r.PTypeID_ + ":" + r.Qty + ":" + r.Total + ":" + r.Price)));

            // Posting the draft bill brings it into the statistics.
            TestDb.Exec(db, "update BillIndex set Draft = 0 where Vchcode = 5");
            // The draft's 100 of P11 now adds to 8, giving 108.
            Assert.Equal("108", report.GetProcurementGoodsStat("Menu9", db, Begin, End, "P1", "", "", "", "", "", 0, "1", "")[0].Qty);
        }

        [Fact]
        public void PurchasesBySupplierAndInDetail()
        {
            string db = Seed();
            GetBusinessBillListReport report = new GetBusinessBillListReport();
            var suppliers = report.GetProcurementSupplierStat("Menu9", db, "", Begin, End, "", "", "", "", "", 0, "1", "");
            // The supplier's name comes back in PTypeName; S1 nets bills 1 and 2 to 13 and 130.
            Assert.Equal(new[] { "S1:Sup One:13:130", "S2:Sup Two:4:40" }, suppliers.Select(r => r.BTypeID_ + ":" + r.PTypeName + ":" + r.Qty + ":" + r.Total));
            // Only bill 3 is on K2.
            Assert.Equal("S2", Assert.Single(report.GetProcurementSupplierStat("Menu9", db, "", Begin, End, "K2", "", "", "", "", 0, "1", "")).BTypeID_);

            var detail = report.GetProcurementDetailStat("Menu9", db, "", "", Begin, End, "", "P11", "", "", "1", "");
            // Bill 4 is in April and bill 5 a draft, so only two P11 lines remain; the return
            // keeps its negative sign.
            Assert.Equal(new[] { "JH-1:采购发货单:10:100", "JT-2:采购退货单:-2:-20" }, detail.Select(r => r.BillCode + ":" + r.BillName + ":" + r.Qty + ":" + r.Total));
            Assert.Equal("Emp One", detail[0].EFullname);
            Assert.Equal("R:Red:L:Large", detail[0].ColorID + ":" + detail[0].ColorName + ":" + detail[0].SizeID + ":" + detail[0].SizeName);
            // Four posted March purchase lines: two of bill 1 and one each of bills 2 and 3.
            Assert.Equal(4, report.GetProcurementDetailStat("Menu9", db, "", "", Begin, End, "", "", "", "", "1", "").Count);
            // A user sees only the bills of their own employee; an unknown user sees none.
            Assert.Equal(3, report.GetProcurementDetailStat("Menu9", db, "", "", Begin, End, "", "", "", "", "1", "u1").Count);
            Assert.Empty(report.GetProcurementDetailStat("Menu9", db, "", "", Begin, End, "", "", "", "", "1", "nobody"));
        }

        [Fact]
        public void BillHeaderImageIsUnpackedOnStandardEditions()
        {
            string db = Seed();
            byte[] image = { 1, 2, 3, 4, 5 };
            // Bill 6's image is stored gzipped and bill 1's raw; both must come back as the base64
            // of the raw bytes.
            TestDb.Exec(db, "insert into Belrator_BillImage (Vchcode, BillImage) values (6, @i), (1, @r)", "@i", Gzip(image), "@r", image);
            TestDb.Exec(db, "insert into BillAudit (Vchcode, Step, EtypeId, AudState) values (6, 1, 'E2', 1)");
            GetBusinessBillReport report = new GetBusinessBillReport();
            GetBusinessBillReport.BusinessBillReport bill = Assert.Single(report.GetList("Standard9", "", "", "销售发货单", "6", db));
            Assert.Equal(Convert.ToBase64String(image), bill.BillImage);
            Assert.Equal("XS-6", bill.BillCode);
            Assert.Equal("Cust One", bill.BTypeName);
            // SumQty is 24 + 1 = 25 over the product lines and SumTotal 60 + 0 = 60; BillTotal is
            // the header's 55 and ReTotal 60 - 55 = 5.
            Assert.Equal("25", bill.SumQty);
            Assert.Equal("60", bill.SumTotal);
            Assert.Equal("55", bill.BillTotal);
            Assert.Equal("5", bill.ReTotal);
            // FreeTotal is the gift line's cost: 1 at cost price 4.
            Assert.Equal("4", bill.FreeTotal);
            Assert.Equal("A11", bill.PayATypeID_);
            Assert.Equal("Cash box", bill.PayMoneyAccount);
            Assert.Equal("177", bill.BillType);
            // The checker comes from the BillAudit row of step 1.
            Assert.Equal("E2:Emp Two", bill.CheckID + ":" + bill.CheckName);
            Assert.Equal(Convert.ToBase64String(image), Assert.Single(report.GetList("Menu9", "", "", "", "1", db)).BillImage);
            Assert.Empty(report.GetList("Menu9", "", "", "采购发货单", "6", db));
        }

        [Fact]
        public void BusinessBillsAreFilteredByEveryGivenField()
        {
            string db = Seed();
            GetBusinessInReport report = new GetBusinessInReport();
            Func<string, string, string, string, string, string, IEnumerable<string>> codes = (btype, etypes, billType, zt, business, ptype) =>
                report.GetList("Menu9", "2", "", business, btype, etypes, "", "", "", "", billType, "", Begin, End, "", "", zt, "0", "1", "", ptype, db).Select(r => r.BillCode);
            // All March bills in date order, the draft JH-5 included and April's JH-4 not.
            Assert.Equal(new[] { "JH-1", "JH-5", "XS-6", "SK-7", "JT-2", "FK-8", "JH-3" }, codes("", "", "", "", "", ""));
            GetBusinessInReport.BusinessInReport sale = Assert.Single(report.GetList("Menu9", "2", "", "", "", "", "", "", "", "", "销售发货单", "", Begin, End, "2026-03-08", "2026-03-08", "", "0", "1", "", "", db));
            Assert.Equal("销售发货单", sale.BillType);
            Assert.Equal("Cust One", sale.BTypeName);
            // UserName follows InputNo E2, while the employee filter below goes by EtypeId: E2
            // there matches SK-7 and JH-3, not XS-6.
            Assert.Equal("Emp Two", sale.UserName);
            Assert.Equal("A11:11:Cash box:60", sale.AtypeID + ":" + sale.AtypeUserCode + ":" + sale.AtypeName + ":" + sale.AtypeTotal);
            Assert.Equal(new[] { "SK-7", "JH-3" }, codes("", "E2", "", "", "", ""));
            // Bill types are given as a '|' list.
            Assert.Equal(new[] { "SK-7", "FK-8" }, codes("", "", "442|443", "", "", ""));
            // zt 0 keeps the draft only; zt 1 with S1 keeps S1's posted bills.
            Assert.Equal(new[] { "JH-5" }, codes("", "", "", "0", "", ""));
            // Business 0 keeps the five bills of suppliers S1 and S2.
            Assert.Equal(new[] { "JH-1", "JH-5", "JT-2", "FK-8", "JH-3" }, codes("", "", "", "", "0", ""));
            // Employees go as a ';' list; with P2 only JH-3 matches.
            Assert.Equal(new[] { "JH-3" }, codes("", "E1;E2", "", "", "", "P2"));
            Assert.Equal(new[] { "JH-1", "JT-2", "FK-8" }, codes("S1", "", "", "1", "", ""));
            // JH-1 is dated in March, so an April range finds nothing.
            Assert.Empty(report.GetList("Menu9", "2", "", "", "", "", "", "", "", "JH-1", "", "", "2026-04-01", "2026-04-30", "", "", "", "0", "1", "", "", db));
        }

        [Fact]
        public void DealersSeeOnlyTheirCustomersBills()
        {
            string db = Seed();
            GetBusinessInReport report = new GetBusinessInReport();
            // d1 is tied to C1, so only its sale XS-6 is listed.
            GetBusinessInReport.BusinessInReport bill = Assert.Single(report.DealersGetList(db, "Menu9", "2", "", "", "", "", "", "", "", "", "", "", Begin, End, "", "", "", "0", "1", "d1", ""));
            Assert.Equal("XS-6", bill.BillCode);
            Assert.Equal("177", bill.BillTypeID);
            // Bill type names come from the hidden string table, which the stand-in leaves empty.
            Assert.Equal("", bill.BillType);
            // An empty dealer applies no filter: all seven March bills, the draft included.
            Assert.Equal(7, report.DealersGetList(db, "Menu9", "2", "", "", "", "", "", "", "", "", "", "", Begin, End, "", "", "", "0", "1", "", "").Count);
            Assert.Empty(report.DealersGetList(db, "Menu9", "2", "", "", "", "", "", "", "", "", "", "", Begin, End, "", "", "", "0", "1", "nobody", ""));
        }

        [Fact]
        public void DealersReceivablesByTreeAndFlat()
        {
            string db = Seed();
            GetBTypeAPTotalReport report = new GetBTypeAPTotalReport();
            // C's receivable 130 is the sum of C1's 100 and C2's 30.
            Assert.Equal(new[] { "S1:0:50", "S2:0:0", "C:130:0" }, report.DealersGetList(db, "Menu9", "", "", 0, "1", "").Select(r => r.BTypeID_ + ":" + r.ARTotal + ":" + r.APTotal));
            // d1 sees its parent C with only C1's 100.
            Assert.Equal(new[] { "C:100" }, report.DealersGetList(db, "Menu9", "", "", 0, "1", "d1").Select(r => r.BTypeID_ + ":" + r.ARTotal));
            Assert.Equal(new[] { "C1", "C2" }, report.DealersGetList(db, "Menu9", "", "C", 0, "1", "").Select(r => r.BTypeID_));
            // Flat mode lists leaves and drops S2, whose totals are both 0.
            Assert.Equal(new[] { "S1", "C1", "C2" }, report.DealersGetLineList(db, "Menu9", "", "", 1, "1", "").Select(r => r.BTypeID_));
            Assert.Equal(new[] { "C1:Cust One:100" }, report.DealersGetLineList(db, "Menu9", "", "", 0, "1", "d1").Select(r => r.BTypeID_ + ":" + r.BTypeName + ":" + r.ARTotal));
            Assert.Empty(report.DealersGetLineList(db, "Menu9", "", "", 0, "1", "nobody"));
        }

        [Fact]
        public void DetailTablesGetBillTypeNamesByEdition()
        {
            GetBTypeAPTotalReport report = new GetBTypeAPTotalReport();
            Func<DataTable> table = () =>
            {
                DataTable dt = new DataTable();
                dt.Columns.Add("BillType", typeof(int));
                dt.Rows.Add(446);
                dt.Rows.Add(560);
                return dt;
            };
            // Each call adds a name column to the table for the edition; a type it does not name
            // gets DBNull.
            DataTable sale = report.GetBillTypesaleName("XsddMenu9", table());
            Assert.Equal("供应商对账", sale.Rows[0]["XsddMenu"]);
            Assert.Equal(DBNull.Value, sale.Rows[1]["XsddMenu"]);
            Assert.Equal("生产订单", report.GetBillTypesaleName("scMenu9", table()).Rows[1]["XsddMenu"]);
            DataTable names = report.GetBillTypeName("XsddMenu7", table());
            Assert.Equal("客户对账", names.Rows[0]["BillName"]);
            // The same type may be named under one edition and not under another.
            Assert.Equal(DBNull.Value, report.GetBillTypeName("XsddMenu9", table()).Rows[0]["BillName"]);
        }

        [Fact]
        public void AccountItemTotalsAndRunningBalance()
        {
            string db = Seed();
            GetATypeTotalReport report = new GetATypeTotalReport();
            // A sums A11's 20 and A12's 30; A2 has no children and stays 0.
            Assert.Equal(new[] { "A:50", "A2:0" }, report.GetList("Menu9", "", "", "", "1", "", "", db).Select(r => r.ATypeID_ + ":" + r.Total));
            Assert.Equal(new[] { "A11:20", "A12:30" }, report.GetList("Menu9", "", "", "A", "1", "", "", db).Select(r => r.ATypeID_ + ":" + r.Total));
            Assert.Equal(new[] { "A11:20", "A12:0", "A2:0" }, report.GetList("Menu9", "", "", "", "1", "1", "u1", db).Select(r => r.ATypeID_ + ":" + r.Total));

            // The balance before 2026-03-04 is 50 - 30 + 40 = 60; SK-7 adds 30 to reach 90, and
            // FK-8 takes 40 off to reach 50, the current total.
            var detail = report.GetDetailList("Menu9", "2026-03-04", "1", End, "", "A", "", "", db);
            Assert.Equal(new[] { "SK-7:30:0:90", "FK-8:0:40:50" }, detail.Select(r => r.BillCode + ":" + r.Increase + ":" + r.Reduce + ":" + r.Balance));
            Assert.Equal("2026-03-04", detail[0].BillDate);
            Assert.Equal("销售收款单", detail[0].BillTypeName);
            Assert.Equal("Bank", detail[0].AfullName);
            // FK-8 alone touches A11 in the range; SK-7 is on A12.
            Assert.Equal("FK-8", Assert.Single(report.GetDetailList("Menu9", "2026-03-04", "1", End, "", "A11", "", "", db)).BillCode);

            // Page 2 goes on from the balance at the end of page 1 (30 and 17 lines of 1).
            TestDb.Exec(db, "with recursive n(i) as (select 1 union all select i + 1 from n where i < 20) " +
                "insert into BillDetail (Vchcode, VchType, AtypeId, Total, Draft) select 7, 442, 'A12', 1, 0 from n; update atype set Total = 50 where typeId = 'A12'");
            // A12 is 50 now and its range lines add 50, so it opens at 0; page 1 reaches 30 + 17 =
            // 47, and page 2's first line adds 1 to reach 48.
            Assert.Equal("48", report.GetDetailList("Menu9", Begin, "2", End, "", "A12", "", "", db)[0].Balance);
        }

        /// <summary>
        /// Phone bills posted on a1 (200 before): a purchase of 50 paying 30, a payment of 20 and
        /// a sale of 48 collecting 40; the reports count each as posting does.
        /// </summary>
        [Fact]
        public void AccountReportsCountLinesAsPostingDoes()
        {
            string db = PostingTests.Seed();
            // Every account starts at 200.
            TestDb.Exec(db, "update atype set Total = 200");
            PostingTests.PhoneBill(db, "g1", "329", "k1", "", "30", "2026-03-02", "p1", 5, 10);
            PostingTests.PhoneBill(db, "g2", "443", "", "", "20", "2026-03-03");
            PostingTests.PhoneBill(db, "g3", "177", "k1", "", "40", "2026-03-04", "p1", 4, 12);
            SubmitBill bill = new SubmitBill();
            // YANHUOIsSubmitBill posts each phone bill at once.
            Assert.True(bill.YANHUOIsSubmitBill(db, "g1", "") && bill.YANHUOIsSubmitBill(db, "g2", "") && bill.YANHUOIsSubmitBill(db, "g3", ""));
            GetATypeTotalReport report = new GetATypeTotalReport();
            // Only the paid amounts touch a1, not the bill totals of 50 and 48: 200 - 30 - 20 + 40
            // = 190.
            Assert.Equal("a1:190", string.Join(",", report.GetList("Menu9", "", "", "", "1", "", "", db).Select(r => r.ATypeID_ + ":" + r.Total)));
            // The running balance in date order: 170, 150, 190.
            Assert.Equal(new[] { "0:30:170", "0:20:150", "40:0:190" },
                report.GetDetailList("Menu9", Begin, "1", End, "", "a1", "", "", db).Select(r => r.Increase + ":" + r.Reduce + ":" + r.Balance));
        }

        [Fact]
        public void ProductionBillsAndTheirLines()
        {
            string db = Seed();
            TestDb.Exec(db, "insert into wtype (typeId, UserCode, FullName) values ('W1', 'W', 'Shop One')");
            // Bills 1 and 2 are in March, bill 3 in April.
            TestDb.Exec(db, "insert into ProductionBill (BillID, BillDate, BillCode, WTypeID, PTypeID, UnitID, Qty, ToQty, InputNo, Comment) values " +
                "(1, '2026-03-02 08:00:00', 'SC-001', 'W1', 'P11', 2, 24, 12, 'E1', ''), (2, '2026-03-09 08:00:00', 'SC-002', 'W1', 'P2', 1, 5, 0, 'E2', 'rush'), " +
                "(3, '2026-04-09 08:00:00', 'SC-003', 'W1', 'P2', 1, 5, 0, 'E1', '')");
            TestDb.Exec(db, "insert into ProductionBillDetail (BillID, UsedType, PTypeID, Qty) values (1, '2', 'P12', 10), (1, '1', 'P11', 24), (2, '2', 'P12', 3)");
            GetProductionBill report = new GetProductionBill();
            Func<string, string, string, string, IEnumerable<string>> codes = (user, code, bar, comment) =>
                report.GetWeiBTypeVisitListBll(db, "Menu9", "1", user, Begin, End, code, "", "", bar, comment).Select(r => r.BillCode);
            Assert.Equal(new[] { "SC-001", "SC-002" }, codes("admin", "", "", ""));
            Assert.Equal(new[] { "SC-001" }, codes("u1", "", "", ""));
            // 999 is the barcode of P11's box unit, so it finds SC-001.
            Assert.Equal(new[] { "SC-001" }, codes("", "", "999", ""));
            // A fragment of the code and the comment 'rush' select SC-002.
            Assert.Equal(new[] { "SC-002" }, codes("", "002", "", "rush"));
            GetProductionBill.GetProductionBillData bill = report.GetWeiBTypeVisitListBll(db, "Menu9", "1", "", Begin, End, "SC-001", "W1", "P11", "", "")[0];
            Assert.Equal("Shop One", bill.WShopName);
            // UnitID 2 of P11 resolves to box.
            Assert.Equal("box", bill.UnitName);
            Assert.Equal("Emp One", bill.InputName);

            var lines = report.GetProductionBillDetailBll(db, "Menu9", "u1", "1");
            // Bill 1's lines, each with its UsedType and quantity.
            Assert.Equal(new[] { "Pear:2:10", "Apple:1:24" }, lines.Select(r => r.PTypeName + ":" + r.UsedType + ":" + r.Qty));
            // Bill 2 was entered by E2, so u1 gets no lines.
            Assert.Empty(report.GetProductionBillDetailBll(db, "Menu9", "u1", "2"));
        }
    }
}
