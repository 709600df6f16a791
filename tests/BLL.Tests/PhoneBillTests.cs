/*
 * Checks the bill business layer against a database that TestDb.New creates for each fact, so no
 * state is shared between facts. It covers phone bill headers and lines, customer cards and their
 * lines, and customer stock bills and their lines: adding, reading, updating, counting, paging and
 * deleting. It also covers the insert that writes a header with its lines or nothing, the
 * once-only inspection of a sale, and the order flags that stock bills read and clear. Models are
 * built by the private helpers, and result sets are flattened by Column so that row order can be
 * asserted.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    /// <summary>
    /// Every BLL call takes the database handle that the fact created, which is why ids, counts and
    /// GetMaxId start from an empty table in each fact.
    /// </summary>
    public class PhoneBillTests
    {
        /// <summary>
        /// A model with every text set to "" but the bill number.
        /// </summary>
        private static T Filled<T>(string billNumberID) where T : new()
        {
            T model = new T();
            // Only string properties are blanked, so numeric and DateTime properties keep their
            // defaults. Because every text starts as "", the null product set later in the insert
            // fact is the only null in its line.
            foreach (var p in typeof(T).GetProperties().Where(p => p.PropertyType == typeof(string)))
            {
                p.SetValue(model, "");
            }
            // The bill number is set after the blanking loop, so the loop cannot erase it.
            // GetProperty returns null for a type with no BillNumberID property, and that would
            // make this call throw.
            typeof(T).GetProperty("BillNumberID").SetValue(model, billNumberID);
            return model;
        }

        /// <summary>
        /// BillDate drives the "BillDate desc" orderings and State drives the State filters. The
        /// fixed LoginDate text is read back as a DateTime by the customer card fact, so it must
        /// stay parseable.
        /// </summary>
        private static Model.Belrator_BillIndex Header(string billNumberID, string billDate, string state)
        {
            Model.Belrator_BillIndex model = Filled<Model.Belrator_BillIndex>(billNumberID);
            model.BillDate = billDate;
            model.State = state;
            model.LoginDate = "2026-03-01 08:00:00";
            return model;
        }

        private static Model.Belrator_BillIndex_List Line(string billNumberID, string ptypeId, string ktypeId)
        {
            Model.Belrator_BillIndex_List line = Filled<Model.Belrator_BillIndex_List>(billNumberID);
            line.PTypeID_ = ptypeId;
            line.KTypeID_ = ktypeId;
            line.PDAQty = "2";
            return line;
        }

        /// <summary>
        /// Reads the first table row by row and applies ToString to each cell, so a DBNull cell
        /// becomes "". The assertions therefore check both the values and the order the BLL returns
        /// them in.
        /// </summary>
        private static string[] Column(DataSet ds, string column)
        {
            return ds.Tables[0].Rows.Cast<DataRow>().Select(r => r[column].ToString()).ToArray();
        }

        [Fact]
        public void PhoneBillHeadersAreWrittenReadAndDeleted()
        {
            string db = TestDb.New();
            Belrator_BillIndex bills = new Belrator_BillIndex();
            // The ids that Add returns are what GetModel, Delete and DeleteList take later.
            int a = bills.Add(db, Header("B1", "2026-03-01", "0"), "any");
            int b = bills.Add(db, Header("B2", "2026-03-02", "1"), "any");
            int c = bills.Add(db, Header("B3", "2026-03-03", "1"), "any");
            Assert.True(bills.Exists(db, "B1"));
            Assert.False(bills.Exists(db, "B9"));
            Assert.Equal("1", bills.gETsTATE(db, "B2"));
            // An unknown bill number yields an empty state, not null.
            Assert.Equal("", bills.gETsTATE(db, "B9"));

            Model.Belrator_BillIndex model = bills.GetModel(db, a);
            Assert.Equal("B1", model.BillNumberID);
            model.Comment = "checked";
            Assert.True(bills.Update(db, model));
            Assert.Equal("checked", bills.GetModelList(db, "BillNumberID='B1'").Single().Comment);
            Assert.Null(bills.GetModel(db, 999));

            // An empty where clause counts every row.
            Assert.Equal(2, bills.GetRecordCount(db, "State='1'"));
            Assert.Equal(3, bills.GetRecordCount(db, ""));
            Assert.Equal(new[] { "B2", "B3" }, Column(bills.GetList(db, "State='1'"), "BillNumberID"));
            // The count overload keeps the top rows of the given order: "BillDate desc" gives B3,
            // B2, B1, and the first two are kept.
            Assert.Equal(new[] { "B3", "B2" }, Column(bills.GetList(db, 2, "", "BillDate desc"), "BillNumberID"));
            Assert.Equal(3, bills.GetAllList(db).Tables[0].Rows.Count);
            // GetListByPage takes an order, then a first and a last row, both counted from 1 and
            // inclusive. Rows 2 to 3 of B3, B2, B1 are B2 and B1.
            Assert.Equal(new[] { "B2", "B1" }, Column(bills.GetListByPage(db, "", "BillDate desc", 2, 3), "BillNumberID"));
            // With an empty order the rows come newest-added first. State='1' then gives B3, B2,
            // and row 2 is B2; the card and stock facts show the same default.
            Assert.Equal(new[] { "B2" }, Column(bills.GetListByPage(db, "State='1'", "", 2, 2), "BillNumberID"));

            // A second delete of the same id reports false. The string overload deletes by bill
            // number instead.
            Assert.True(bills.Delete(db, a));
            Assert.False(bills.Delete(db, a));
            Assert.True(bills.Delete(db, "B2"));
            Assert.False(bills.Exists(db, "B2"));
            bills.Add(db, Header("B4", "2026-03-04", "0"), "any");
            // B4 receives c + 1 even though a and B2 were freed, so ids keep counting up instead
            // of filling gaps. The comma-separated list then removes B3 and B4.
            Assert.True(bills.DeleteList(db, c + "," + (c + 1)));
            Assert.Equal(0, bills.GetRecordCount(db, ""));
        }

        [Fact]
        public void InsertBillIndexWritesHeaderAndLinesOrNothing()
        {
            string db = TestDb.New();
            Belrator_BillIndex bills = new Belrator_BillIndex();
            Belrator_BillIndex_List lines = new Belrator_BillIndex_List();
            List<Model.Belrator_BillIndex_List> list = new List<Model.Belrator_BillIndex_List> { Line("", "P1", "K1"), Line("other", "P2", "K1") };
            // The result 3 is one header plus two lines. Both lines end up under B1 whatever
            // number they carried, here "" and "other".
            Assert.Equal(3, bills.Insert_BillIndex(db, Header("B1", "2026-03-01", "0"), list, "any"));
            // Lines come back in the order they were inserted.
            Assert.Equal(new[] { "P1", "P2" }, lines.GetModelList(db, "BillNumberID='B1'").Select(l => l.PTypeID_).ToArray());

            // A line without its product fails, and neither the header nor any line is kept.
            List<Model.Belrator_BillIndex_List> bad = new List<Model.Belrator_BillIndex_List> { Line("", "P1", "K1"), Line("", null, "K1") };
            // A failed insert returns 0, not a partial count.
            Assert.Equal(0, bills.Insert_BillIndex(db, Header("B2", "2026-03-01", "0"), bad, "any"));
            Assert.False(bills.Exists(db, "B2"));
            Assert.False(lines.Exists(db, "B2"));
        }

        [Fact]
        public void SalesAreInspectedOnce()
        {
            string db = TestDb.New();
            // Voucher 10 has type 177 and voucher 11 has type 176.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, VchType, BillDate) values (10, 177, '2026-03-01'), (11, 176, '2026-03-01')");
            Belrator_BillIndex bills = new Belrator_BillIndex();
            Assert.False(bills.ExistsByVoucherCode(db, "10"));
            // Success is keyed on the voucher code. The next call differs in its fourth argument,
            // yet it fails because voucher 10 already has its record.
            Assert.True(bills.yanshousql(db, "any", "10", "2026-03-02", "YH-1", "B1", "E1", "K1", "", "", "D1", "", "", "", "", "", "S1", "", "5", "50"));
            Assert.True(bills.ExistsByVoucherCode(db, "10"));
            Assert.False(bills.yanshousql(db, "any", "10", "2026-03-02", "YH-2", "B1", "E1", "K1", "", "", "D1", "", "", "", "", "", "S1", "", "5", "50"));
            // An order is no sale: nothing to inspect.
            Assert.False(bills.yanshousql(db, "any", "11", "2026-03-02", "YH-3", "B1", "E1", "K1", "", "", "D1", "", "", "", "", "", "S1", "", "5", "50"));
            // A refused inspection leaves no record behind.
            Assert.False(bills.ExistsByVoucherCode(db, "11"));
        }

        [Fact]
        public void BillImageAndDepartmentAreStoredAndRead()
        {
            string db = TestDb.New();
            Belrator_BillIndex bills = new Belrator_BillIndex();
            bills.Add(db, Header("B1", "2026-03-01", "0"), "any");
            // UpdateBill returns the number of rows changed, so an unknown bill number gives 0.
            Assert.Equal(1, bills.UpdateBill(db, "B1", new byte[] { 1, 2, 3 }));
            Assert.Equal(0, bills.UpdateBill(db, "B9", new byte[] { 1 }));
            // The image comes back as the same bytes in the BillImage column.
            Assert.Equal(new byte[] { 1, 2, 3 }, (byte[])bills.GetList(db, "BillNumberID='B1'").Tables[0].Rows[0]["BillImage"]);

            TestDb.Exec(db, "insert into employee (typeId, FullName, DtypeId) values ('E1', 'Ann', 'D7')");
            // The employee is found by typeId and its DtypeId is returned, with "" when there is
            // no such employee.
            Assert.Equal("D7", bills.GetDtypeId(db, "E1"));
            Assert.Equal("", bills.GetDtypeId(db, "E9"));
        }

        [Fact]
        public void CustomerBarcodesAreReadAndDeletedByCustomer()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_BtypeCard (BtypeId, Billnumberid, Ptypeid, Ptypename, Qty, UnitId_, UnitName) values "
                + "('C1', '690001', 'P1', 'Tea', '1', '1', 'box'), ('C1', '690002', 'P2', 'Milk', '6', '2', 'case'), ('C2', '700001', 'P1', 'Tea', '1', '1', 'box')");
            Belrator_BillIndex bills = new Belrator_BillIndex();
            // Cards come back in insertion order and only for the given customer. C2's card for
            // the same product is left out.
            Assert.Equal(new[] { "690001", "690002" }, bills.GetBtypecard(db, "C1").Select(d => d.Billnumberid).ToArray());
            Assert.Equal("case", bills.GetBtypecard(db, "C1")[1].UnitName);
            Assert.True(bills.Btypecardexists(db, "C1"));
            // One call removes every card of C1, and a later call reports false because nothing
            // matched.
            Assert.True(bills.BtypecardDelete(db, "C1"));
            Assert.False(bills.Btypecardexists(db, "C1"));
            Assert.Empty(bills.GetBtypecard(db, "C1"));
            Assert.True(bills.Btypecardexists(db, "C2"));
            Assert.False(bills.BtypecardDelete(db, "C1"));
        }

        [Fact]
        public void PhoneBillLinesAreWrittenReadAndDeleted()
        {
            string db = TestDb.New();
            Belrator_BillIndex_List lines = new Belrator_BillIndex_List();
            // GetMaxId is 0 on an empty table. After each Add it equals the last id returned.
            Assert.Equal(0, lines.GetMaxId(db));
            // Unlike the header layer, this Add takes the database as its second argument.
            int a = lines.Add("any", db, Line("B1", "P1", "K1"));
            int b = lines.Add("any", db, Line("B1", "P2", "K2"));
            int c = lines.Add("any", db, Line("B2", "P3", "K1"));
            Assert.Equal(c, lines.GetMaxId(db));
            Assert.True(lines.Exists(db, "B1"));

            Model.Belrator_BillIndex_List line = lines.GetModel(db, b);
            Assert.Equal("P2", line.PTypeID_);
            line.PDAQty = "5";
            Assert.True(lines.Update(db, line));
            // Num is the id column that Add returns, so a where clause on Num picks a single line
            // back out.
            Model.Belrator_BillIndex_List read = lines.GetModelList(db, "Num=" + b).Single();
            Assert.Equal(new[] { "5", "P2", "K2" }, new[] { read.PDAQty, read.PTypeID_, read.KTypeID_ });
            // A line's KTypeID column is its warehouse, not its product.
            TestDb.Exec(db, "update Belrator_BillIndex_List set KTypeID = 'K9', KTypeID_ = '' where Num = @n", "@n", b);
            // The model's KTypeID_ reads K9 although its own column was emptied, so the warehouse
            // is taken from KTypeID at least when KTypeID_ is blank. PTypeID_ is unaffected.
            read = lines.GetModelList(db, "Num=" + b).Single();
            Assert.Equal(new[] { "P2", "K9" }, new[] { read.PTypeID_, read.KTypeID_ });

            // Counts and filters use the raw KTypeID_ column, where only the P1 and P3 lines still
            // hold K1.
            Assert.Equal(2, lines.GetRecordCount(db, "KTypeID_='K1'"));
            Assert.Equal(new[] { "P1", "P3" }, Column(lines.GetList(db, "KTypeID_='K1'"), "PTypeID_"));
            Assert.Equal(new[] { "P3" }, Column(lines.GetList(db, 1, "", "Num desc"), "PTypeID_"));
            // Ordered P1, P2, P3, rows 2 to 2 give P2.
            Assert.Equal(new[] { "P2" }, Column(lines.GetListByPage(db, "", "PTypeID_", 2, 2), "PTypeID_"));
            Assert.Equal(3, lines.GetAllList(db).Tables[0].Rows.Count);

            // Deleting by bill number removes both B1 lines, leaving only line c.
            Assert.True(lines.Delete(db, "B1"));
            Assert.Equal(1, lines.GetRecordCount(db, ""));
            Assert.True(lines.DeleteList(db, c.ToString()));
            Assert.False(lines.Exists(db, "B2"));
        }

        [Fact]
        public void CustomerCardsAreWrittenReadAndDeleted()
        {
            string db = TestDb.New();
            Belrator_CusCard cards = new Belrator_CusCard();
            // Cards are added from a phone bill header but read back as Belrator_CusCard, with
            // LoginDate parsed into a DateTime.
            int a = cards.Add(db, Header("C1", "2026-03-01", "0"));
            int b = cards.Add(db, Header("C2", "2026-03-02", "2"));
            Assert.True(cards.Exists(db, "C2"));
            Assert.Equal("2", cards.gETsTATE(db, "C2"));

            Model.Belrator_CusCard card = cards.GetModel(db, a);
            Assert.Equal(new DateTime(2026, 3, 1, 8, 0, 0), card.LoginDate);
            card.State = "1";
            // The updated login time survives down to the minute.
            card.LoginDate = new DateTime(2026, 3, 5, 9, 30, 0);
            Assert.True(cards.Update(db, card));
            Model.Belrator_CusCard read = cards.GetModelList(db, "State='1'").Single();
            Assert.Equal(new DateTime(2026, 3, 5, 9, 30, 0), read.LoginDate);

            Assert.Equal(1, cards.GetRecordCount(db, "State='2'"));
            Assert.Equal(new[] { "C2" }, Column(cards.GetList(db, "State='2'"), "BillNumberID"));
            Assert.Equal(new[] { "C2" }, Column(cards.GetList(db, 1, "", "BillDate desc"), "BillNumberID"));
            // With the default order C2, C1, rows 2 to 5 simply stop at the last row and give only
            // C1.
            Assert.Equal(new[] { "C1" }, Column(cards.GetListByPage(db, "", "", 2, 5), "BillNumberID"));
            Assert.Equal(2, cards.GetAllList(db).Tables[0].Rows.Count);

            Assert.True(cards.Delete(db, "C1"));
            // Id a belonged to C1, which was already deleted by number, so nothing is found.
            Assert.False(cards.Delete(db, a));
            Assert.True(cards.Delete(db, b));
            cards.Add(db, Header("C3", "2026-03-03", "0"));
            // C3 was given b + 1, because ids are not reused after deletes.
            Assert.True(cards.DeleteList(db, (b + 1).ToString()));
            Assert.Equal(0, cards.GetRecordCount(db, ""));
        }

        [Fact]
        public void CustomerCardLinesFallBackOnTheSecondProduct()
        {
            string db = TestDb.New();
            Belrator_CusCard_list lines = new Belrator_CusCard_list();
            int a = lines.Add(db, Line("C1", "P1", "K1"));
            int b = lines.Add(db, Line("C1", "", "K1"));
            // Gives both lines the second product P9.
            TestDb.Exec(db, "update Belrator_CusCard_list set PTypeID_2='P9'");
            // Only the blank product falls back to PTypeID_2. The first line keeps P1 although its
            // PTypeID_2 is also P9.
            Assert.Equal(new[] { "P1", "P9" }, lines.GetModelList(db, "BillNumberID='C1'").Select(l => l.PTypeID_).ToArray());
            Assert.Equal(b, lines.GetMaxId(db));
            Assert.True(lines.Exists(db, "C1"));

            Model.Belrator_CusCard_list line = lines.GetModel(db, a);
            line.PDAPrice = "3.5";
            Assert.True(lines.Update(db, line));
            Assert.Equal(new[] { "3.5" }, Column(lines.GetList(db, "PDAPrice='3.5'"), "PDAPrice"));
            // Counts and data sets see the raw column, not the fallback: one row holds P1, and the
            // top row by Num desc still shows the blank product.
            Assert.Equal(1, lines.GetRecordCount(db, "PTypeID_='P1'"));
            Assert.Equal(new[] { "" }, Column(lines.GetList(db, 1, "", "Num desc"), "PTypeID_"));
            Assert.Equal(new[] { "P1" }, Column(lines.GetListByPage(db, "", "Num", 1, 1), "PTypeID_"));
            Assert.Equal(2, lines.GetAllList(db).Tables[0].Rows.Count);
            // The list delete removes line a, and deleting by number then removes line b, the last
            // C1 line.
            Assert.True(lines.DeleteList(db, a.ToString()));
            Assert.True(lines.Delete(db, "C1"));
            Assert.False(lines.Exists(db, "C1"));
        }

        [Fact]
        public void CustomerStockBillsAreWrittenReadAndCleared()
        {
            string db = TestDb.New();
            belrator_cusstock stock = new belrator_cusstock();
            belrator_cusstock_list lines = new belrator_cusstock_list();
            Model.Belrator_BillIndex header = Header("S1", "2026-03-01", "0");
            // This BillTypeID is what the BillTypeID filters and the later ClearBill with 177
            // match on.
            header.BillTypeID = "177";
            int a = stock.Add(db, header);
            // S2 keeps the BillTypeID "" that Filled gave it.
            int b = stock.Add(db, Header("S2", "2026-03-02", "1"));
            lines.Add(db, Line("S1", "P1", "K1"));
            Assert.True(stock.Exists(db, "S1"));
            Assert.Equal("1", stock.gETsTATE(db, "S2"));

            Model.belrator_cusstock model = stock.GetModel(db, b);
            model.Comment = "counted";
            Assert.True(stock.Update(db, model));
            Assert.Equal("counted", stock.GetModelList(db, "Num=" + b).Single().Comment);
            Assert.Equal(1, stock.GetRecordCount(db, "BillTypeID='177'"));
            Assert.Equal(new[] { "S1" }, Column(stock.GetList(db, "BillTypeID='177'"), "BillNumberID"));
            Assert.Equal(new[] { "S1" }, Column(stock.GetList(db, 1, "", "BillDate"), "BillNumberID"));
            // With an empty order the newest row comes first, so rows 1 to 2 are S2, S1.
            Assert.Equal(new[] { "S2", "S1" }, Column(stock.GetListByPage(db, "", "", 1, 2), "BillNumberID"));
            Assert.Equal(2, stock.GetAllList(db).Tables[0].Rows.Count);

            // The order the bill drew on is freed; a bill of another type is not cleared.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, VchType, OrderUsed) values (20, 176, 1)");
            // The OrderUsed flag of voucher 20, stored with type 176, is read here.
            Assert.True(stock.ifusedExists(db, "any", "176", "20"));
            // With type 179 S1 stays in place. With 177 and voucher 20 the header and its lines
            // are removed and the flag on voucher 20 reads false again.
            stock.ClearBill(db, "179", "", "S1");
            Assert.True(stock.Exists(db, "S1"));
            stock.ClearBill(db, "177", "20", "S1");
            Assert.False(stock.Exists(db, "S1"));
            Assert.False(lines.Exists(db, "S1"));
            Assert.False(stock.ifusedExists(db, "any", "176", "20"));

            Assert.True(stock.Delete(db, "S2"));
            // The same header can be added twice. Both rows share S1, each gets its own id, and
            // each is deleted separately below.
            a = stock.Add(db, header);
            b = stock.Add(db, header);
            Assert.True(stock.Delete(db, a));
            Assert.True(stock.DeleteList(db, b.ToString()));
            Assert.Equal(0, stock.GetRecordCount(db, ""));
        }

        [Fact]
        public void OrderFlagsAreReadForTheOrderType()
        {
            string db = TestDb.New();
            // Voucher 30 is stopped and voucher 31 is over. OrderUsed is left unset for both.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, VchType, OrderStop, OrderOver) values (30, 176, 1, 0), (31, 176, 0, 1)");
            belrator_cusstock stock = new belrator_cusstock();
            Assert.True(stock.ifztExists(db, "any", "176", "30"));
            Assert.False(stock.ifztExists(db, "any", "176", "31"));
            // The stopped voucher 30, asked about under type 328, reports false.
            Assert.False(stock.ifztExists(db, "any", "328", "30"));
            Assert.True(stock.ifoverExists(db, "any", "176", "31"));
            Assert.False(stock.ifoverExists(db, "any", "176", "30"));
            // An OrderUsed left unset reads as not used.
            Assert.False(stock.ifusedExists(db, "any", "176", "30"));
        }

        [Fact]
        public void CustomerStockLinesMapRenamedColumns()
        {
            string db = TestDb.New();
            belrator_cusstock_list lines = new belrator_cusstock_list();
            Model.Belrator_BillIndex_List line = Line("S1", "P1", "K1");
            // The second warehouse and the unit are checked after the round trip below.
            line.KTypeID2_ = "K2";
            line.UnitID_ = "2";
            int a = lines.Add(db, line);
            int b = lines.Add(db, Line("S1", "P2", "K3"));
            Assert.Equal(b, lines.GetMaxId(db));
            // Products are stored in the PTypeID column, so filters and data sets use PTypeID
            // while the model keeps PTypeID_.
            Model.belrator_cusstock_list read = lines.GetModelList(db, "PTypeID='P1'").Single();
            Assert.Equal(new[] { "P1", "K1", "K2", "2" }, new[] { read.PTypeID_, read.KTypeID_, read.KTypeID2_, read.UnitID_ });
            // With KTypeID1 blank, the model's KTypeID_ comes from KTypeID, as with phone bill
            // lines.
            TestDb.Exec(db, "update belrator_cusstock_list set KTypeID = 'K9', KTypeID1 = '' where Num = @n", "@n", b);
            read = lines.GetModelList(db, "Num=" + b).Single();
            Assert.Equal(new[] { "P2", "K9" }, new[] { read.PTypeID_, read.KTypeID_ });

            Model.belrator_cusstock_list model = lines.GetModel(db, b);
            model.KTypeID_ = "K4";
            // Update writes KTypeID_ to the KTypeID1 column, which the count below filters on.
            Assert.True(lines.Update(db, model));
            Assert.Equal(1, lines.GetRecordCount(db, "KTypeID1='K4'"));
            Assert.Equal(new[] { "P2" }, Column(lines.GetList(db, "KTypeID1='K4'"), "PTypeID"));
            Assert.Equal(new[] { "P2" }, Column(lines.GetList(db, 1, "", "Num desc"), "PTypeID"));
            // "Num desc" gives P2, P1, so row 2 is P1.
            Assert.Equal(new[] { "P1" }, Column(lines.GetListByPage(db, "", "Num desc", 2, 2), "PTypeID"));
            Assert.Equal(2, lines.GetAllList(db).Tables[0].Rows.Count);
            Assert.True(lines.Exists(db, "S1"));
            Assert.True(lines.DeleteList(db, a + "," + b));
            // Both lines were already deleted by id, so deleting by bill number finds nothing.
            Assert.False(lines.Delete(db, "S1"));
        }
    }
}
