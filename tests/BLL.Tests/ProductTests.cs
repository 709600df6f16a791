/*
 * Covers product and customer master data: the product tree list with search and warehouse filter,
 * units and prices, adding products and moving their stock through JSON requests, per-user
 * favourites, product images, the offline export files, and the change rows read through
 * GetRalmevelCYDatabase. In the seeded trees a child id is its parent id plus five digits. New ids
 * continue that sequence under the parent. Each test builds its own database.
 */
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using BLL.Interface;
using DBUtility.DBManager;
using Model;
using Xunit;

namespace BLL.Tests
{
    public class ProductTests
    {
        /// <summary>
        /// Class 00001 holds Apple, Pear and the class 0000100003 with Apple juice; warehouse K1.
        /// </summary>
        private static string Products()
        {
            string db = TestDb.New();
            // leveal is the depth and sonnum the number of direct children: Fruit has 3, Juices
            // has 1.
            TestDb.Exec(db, "insert into ptype (typeId, ParId, leveal, sonnum, UserCode, FullName) values ('00001', '00000', 1, 3, 'F', 'Fruit'),"
                + " ('0000100001', '00001', 2, 0, 'A1', 'Apple'), ('0000100002', '00001', 2, 0, 'P1', 'Pear'),"
                + " ('0000100003', '00001', 2, 1, 'J', 'Juices'), ('000010000300001', '0000100003', 3, 0, 'A2', 'Apple juice')");
            TestDb.Exec(db, "insert into stock (typeId, FullName) values ('K1', 'Main'), ('K2', 'Other')");
            return db;
        }

        private static DataTable Changed(string db, string table, string time, string number)
        {
            // Wraps the change query, passing edition, time, number, table name and database, and
            // casts the result.
            return (DataTable)new UpdateRalmevelDatabase().GetRalmevelCYDatabase("e", time, number, table, db);
        }

        [Fact]
        public void ProductListSearchesUnderParentAndWarehouse()
        {
            string db = Products();
            // Pear has 3 in K1, and Apple has a row of 0 in K2.
            TestDb.Exec(db, "insert into GoodsStocks (KtypeId, PtypeId, Qty) values ('K1', '0000100002', 3), ('K2', '0000100001', 0)");
            GetPtypeInfoBLL bll = new GetPtypeInfoBLL();
            // Lists only the direct children of 00001, classes first. Sonnum "1" shows that Juices
            // has children of its own.
            List<GetPTypeInfoListReport> children = bll.GetPTypeInfoList("e", db, "u", "", "00001", "", "1");
            Assert.Equal(new[] { "Juices", "Apple", "Pear" }, children.Select(p => p.PTypeName));
            Assert.Equal("1", children[0].Sonnum);
            // The search matches regardless of case and reaches into sub-classes, so Apple juice
            // under Juices is found as well.
            Assert.Equal(new[] { "A1", "A2" }, bll.GetPTypeInfoList("e", db, "u", "apple", "00001", "", "1").Select(p => p.PTypeCode).OrderBy(c => c));
            Assert.Single(bll.GetPTypeInfoList("e", db, "u", "apple", "0000100003", "", "1"));
            // With a warehouse, products are kept only when they have positive stock there;
            // classes stay. Apple's 0 in K2 counts as no stock.
            Assert.Equal(new[] { "Juices", "Pear" }, bll.GetPTypeInfoList("e", db, "u", "", "00001", "K1", "1").Select(p => p.PTypeName));
            Assert.Equal(new[] { "Juices" }, bll.GetPTypeInfoList("e", db, "u", "", "00001", "K2", "1").Select(p => p.PTypeName));
            // An empty parent returns the single top-level class.
            Assert.Single(bll.GetPTypeInfoList("e", db, "u", "", "", "", "1"));
        }

        [Fact]
        public void UnitsAndPricesOfAProduct()
        {
            string db = Products();
            // Apple has kg (rate 1, the default) and box (rate 12); Pear only kg.
            TestDb.Exec(db, "insert into PtypeUnit (PtypeId, UnitId, UnitName, URate, IsDefault) values ('0000100001', 1, 'kg', 1, 1), ('0000100001', 2, 'box', 12, 0), ('0000100002', 1, 'kg', 1, 1)");
            TestDb.Exec(db, "insert into PtypePrice (PtypeId, UnitId, PriceType, PriceName, Price) values ('0000100001', 1, 'p1', 'retail', 2),"
                + " ('0000100001', 2, 'p1', 'retail', 20), ('0000100001', 2, 'p2', 'wholesale', 18), ('0000100002', 2, 'p1', 'retail', 9)");
            GetPtypeInfoBLL bll = new GetPtypeInfoBLL();
            List<GetPTypeUnitListReport> units = bll.GetPTypeUnitList("e", db, "u", "0000100001");
            Assert.Equal(new[] { "kg", "box" }, units.Select(u => u.UnitName));
            Assert.Equal("12", units[1].UnitRate);
            Assert.Equal("1", units[0].IsDefault);
            // Unit "2" gives Apple's two box prices. An empty unit gives all three of Apple's
            // prices, and the Juices class has none.
            Assert.Equal(new[] { "retail 20", "wholesale 18" }, bll.GetPTypePriceList("e", db, "u", "0000100001", "2").Select(p => p.FullName + " " + p.Price));
            Assert.Equal(3, bll.GetPTypePriceList("e", db, "u", "0000100001", "").Count);
            Assert.Empty(bll.GetPTypePriceList("e", db, "u", "0000100003", ""));
        }

        [Fact]
        public void NewProductTakesStockInAndOut()
        {
            string db = Products();
            InsertPtype bll = new InsertPtype();
            // The request is JSON. The new product becomes the next child under Juices after
            // 000010000300001, Unit1 becomes its only unit, and the id is returned.
            string id = bll.GetList(db, "{\"EditionName\":\"e\",\"ParID\":\"0000100003\",\"UserCode\":\"O1\",\"FullName\":\"Orange juice\",\"Unit1\":\"bottle\"}");
            Assert.Equal("000010000300002", id);
            Assert.Equal(new[] { "A2", "O1" }, new GetPtypeInfoBLL().GetPTypeInfoList("e", db, "u", "", "0000100003", "", "1").Select(p => p.PTypeCode));
            Assert.Equal("bottle", new GetPtypeInfoBLL().GetPTypeUnitList("e", db, "u", id).Single().UnitName);
            // A repeated UserCode and an unknown ParID each return a message string rather than an
            // id.
            Assert.Equal("商品编号已存在", bll.GetList(db, "{\"EditionName\":\"e\",\"UserCode\":\"O1\",\"FullName\":\"Again\"}"));
            Assert.Equal("上级分类不存在", bll.GetList(db, "{\"EditionName\":\"e\",\"ParID\":\"99\",\"FullName\":\"Lost\"}"));

            // Shared JSON prefix; each call appends Qty and closes the object.
            string stock = "{\"EditionName\":\"e\",\"PTypeID\":\"" + id + "\",\"KTypeID\":\"K1\",\"Qty\":";
            // UpdatePtype adds stock and returns the new quantity: 10, then 10 + 5 = 15.
            Assert.Equal("10", bll.UpdatePtype(db, stock + "10,\"Price\":2}"));
            Assert.Equal("15", bll.UpdatePtype(db, stock + "5,\"Price\":2}"));
            Assert.Single(new GetPtypeInfoBLL().GetPTypeInfoList("e", db, "u", "orange", "00001", "K1", "1"));
            // UpdatePtypeFZ takes stock out: 16 exceeds 15 and is refused, and 15 - 12 = 3 is
            // left.
            Assert.Equal("库存不足", bll.UpdatePtypeFZ(db, stock + "16}"));
            Assert.Equal("3", bll.UpdatePtypeFZ(db, stock + "12}"));
            Assert.Equal("商品或仓库不存在", bll.UpdatePtype(db, "{\"EditionName\":\"e\",\"PTypeID\":\"" + id + "\",\"KTypeID\":\"K9\",\"Qty\":1}"));
            // An unknown warehouse and a class id both return the same message.
            Assert.Equal("商品或仓库不存在", bll.UpdatePtype(db, "{\"EditionName\":\"e\",\"PTypeID\":\"0000100003\",\"KTypeID\":\"K1\",\"Qty\":1}"));
            // A zero quantity is refused. Taking the last 3 leaves 0, so the product drops out of
            // the K1 search.
            Assert.Equal("数量必须大于0", bll.UpdatePtypeFZ(db, stock + "0}"));
            Assert.Equal("0", bll.UpdatePtypeFZ(db, stock + "3}"));
            Assert.Empty(new GetPtypeInfoBLL().GetPTypeInfoList("e", db, "u", "orange", "00001", "K1", "1"));
        }

        [Fact]
        public void FavouritesAreKeptPerUser()
        {
            string db = Products();
            PtypeCollectionBLL bll = new PtypeCollectionBLL();
            // Favourites are unique per login and product; a repeated pair or an unknown product
            // is refused.
            Assert.True(bll.AddBelrator_PtypeCollection(db, "e", new Belrator_PtypeCollectionEntity { LoginID = "u1", PTypeID = "0000100001" }));
            Assert.True(bll.AddBelrator_PtypeCollection(db, "e", new Belrator_PtypeCollectionEntity { LoginID = "u1", PTypeID = "0000100002" }));
            Assert.True(bll.AddBelrator_PtypeCollection(db, "e", new Belrator_PtypeCollectionEntity { LoginID = "u2", PTypeID = "0000100001" }));
            Assert.False(bll.AddBelrator_PtypeCollection(db, "e", new Belrator_PtypeCollectionEntity { LoginID = "u1", PTypeID = "0000100001" }));
            Assert.False(bll.AddBelrator_PtypeCollection(db, "e", new Belrator_PtypeCollectionEntity { LoginID = "u1", PTypeID = "none" }));
            // The where text is raw SQL, and the rows carry the product's FullName.
            DataTable mine = bll.GetPtypeCollection(db, "e", "LoginID = 'u1'");
            Assert.Equal(new object[] { "Apple", "Pear" }, mine.Rows.Cast<DataRow>().Select(r => r["FullName"]));
            Assert.Equal(3, bll.GetPtypeCollection(db, "e", "").Rows.Count);
            // Removes every favourite of the login. The second call finds nothing and returns
            // false.
            Assert.True(bll.DeleteBelrator_PtypeCollection(db, "e", "u1"));
            Assert.False(bll.DeleteBelrator_PtypeCollection(db, "e", "u1"));
            Assert.Equal("u2", bll.GetPtypeCollection(db, "e", "").Rows.Cast<DataRow>().Single()["LoginID"]);
        }

        [Fact]
        public void ProductImagesArePagedAndMarked()
        {
            string db = Products();
            for (int i = 1; i <= 20; i++)
            {
                // Twenty images a1 to a20, with UpdateTime day i + 10, so a20 is the latest.
                TestDb.Exec(db, "insert into Belrator_PtypeImage (PTypeID_, Image, UpdateTime) values ('0000100001', @img, @t)", "@img", "a" + i + ".jpg", "@t", "2026-01-" + (i + 10) + " 08:00:00");
            }
            TestDb.Exec(db, "insert into Belrator_PtypeImage (PTypeID_, Image, UpdateTime) values ('0000100002', 'p.jpg', '2026-03-01 08:00:00')");
            Belrator_PtypeImageBLL bll = new Belrator_PtypeImageBLL();
            List<Belrator_PtypeImageBLL.Belrator_PtypeImages> first = bll.GetPtypeImages(db, "e", "1", "0000100001");
            // Pages hold 18 images, oldest first, with a 1-based Index. Page 2 has the last two,
            // and page 3 is empty.
            Assert.Equal(18, first.Count);
            Assert.Equal(new[] { "1", "a1.jpg" }, new[] { first[0].Index, first[0].Image });
            Assert.Equal(new[] { "a19.jpg", "a20.jpg" }, bll.GetPtypeImages(db, "e", "2", "0000100001").Select(m => m.Image));
            Assert.Empty(bll.GetPtypeImages(db, "e", "3", "0000100001"));

            UpdateRalmevelDatabase sync = new UpdateRalmevelDatabase();
            // Returns the latest UpdateTime, that of a20 (day 20 + 10 = 30), and "" for a product
            // with no images.
            Assert.Equal("2026-01-30 08:00:00", sync.images("e", db, "0000100001"));
            Assert.Equal("", sync.images("e", db, "0000100003"));
            // With "3" only three of Apple's twenty images come back; with "" Pear's one image is
            // returned.
            Assert.Equal(3, sync.GetPTypeImage(db, "e", "0000100001", "3").Rows.Count);
            Assert.Equal("p.jpg", sync.GetPTypeImage(db, "e", "0000100002", "").Rows[0]["Image"]);
        }

        [Fact]
        public void ExportsWriteTheOfflineTablesToFiles()
        {
            string db = Products();
            TestDb.Exec(db, "insert into btype (typeId, FullName) values ('B1', 'Shop')");
            TestDb.Exec(db, "insert into Belrator_PtypeImage (PTypeID_, Image) values ('0000100001', 'a.jpg')");
            UpdateRalmevelDatabase sync = new UpdateRalmevelDatabase();
            // Writes an SQLite file holding the five ptype rows and the btype rows. A second call
            // returns the same path.
            string path = sync.UpdateRalmevelDatabases(db, "e");
            Assert.True(File.Exists(path));
            SQLiteHelper file = new SQLiteHelper(path);
            Assert.Equal(5L, file.GetSingle("select count(*) from ptype"));
            Assert.Equal("Shop", file.GetSingle("select FullName from btype"));
            Assert.Equal(path, sync.UpdateRalmevelDatabases(db, "e"));

            SQLiteHelper dealers = new SQLiteHelper(sync.UpdateRalmevelDatabaseDealers(db, "e"));
            Assert.Equal(2L, dealers.GetSingle("select count(*) from stock"));
            // The dealers file holds both warehouses but has no btype table.
            Assert.Equal(0L, dealers.GetSingle("select count(*) from sqlite_master where name = 'btype'"));
            SQLiteHelper pics = new SQLiteHelper(sync.UpdateRalmevelPicDatabases(db, "e"));
            Assert.Equal("a.jpg", pics.GetSingle("select Image from Belrator_PtypeImage"));
        }

        [Fact]
        public void ChangedRowsSinceNumberOrTime()
        {
            string db = Products();
            // With no time or number every ptype row is returned, each carrying a RalmevelNumber.
            DataTable all = Changed(db, "ptype", "", "");
            Assert.Equal(5, all.Rows.Count);
            // Passing the number of the third row returns the two rows after it. The table name
            // matches regardless of case.
            Assert.Equal(2, Changed(db, "PTYPE", "", all.Rows[2]["RalmevelNumber"].ToString()).Rows.Count);
            Assert.Equal(5, Changed(db, "ptype", "2000-01-01 00:00:00", "").Rows.Count);
            Assert.Empty(Changed(db, "ptype", "2999-01-01 00:00:00", "").Rows);
            // Moving the log entries back shows that the later update of one product is logged on
            // its own, so only that row passes the cutoff.
            TestDb.Exec(db, "update Belrator_RalmevelLog set ChangeTime = '2001-01-01 00:00:00' where TableName = 'ptype'");
            TestDb.Exec(db, "update ptype set FullName = 'Green apple' where typeId = '0000100001'");
            Assert.Equal("Green apple", Changed(db, "ptype", "2020-01-01 00:00:00", "").Rows.Cast<DataRow>().Single()["FullName"]);
            // A table with no logged changes returns no rows.
            Assert.Empty(Changed(db, "Belrator_User", "", "").Rows);
        }

        [Fact]
        public void NewCustomerIsListedWithItsImages()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into btype (typeId, ParId, leveal, sonnum, UserCode, FullName) values ('00001', '00000', 1, 1, 'R', 'Retail'), ('0000100001', '00001', 2, 0, 'C1', 'Old shop')");
            AddBtypeBLL bll = new AddBtypeBLL();
            // The new customer becomes the next child under 00001. Its level is the parent's 1 + 1
            // = 2, longitude is stored as a number, and the parent's sonnum goes from 1 to 2.
            string id = bll.AddBtype(db, "e", "00001", "C2", "New shop", "1 Road", "Li", "139", "010", "", "p2", "E1", "opened", "i1", "i2", "i3", "116.4", "39.9", "5", "L1", "u1", "");
            Assert.Equal("0000100002", id);
            DataRow row = Changed(db, "btype", "", "").Rows.Cast<DataRow>().Single(r => r["typeId"].Equals(id));
            Assert.Equal(new object[] { "New shop", "1 Road", 116.4, 2L }, new[] { row["FullName"], row["Address"], row["Longitude"], row["leveal"] });
            Assert.Equal(2L, Changed(db, "btype", "", "").Rows.Cast<DataRow>().Single(r => r["typeId"].Equals("00001"))["sonnum"]);
            AddBtypeBLL.LookBtypee images = bll.GetData(db, id).Single();
            // The three images given to AddBtype are returned by GetData; a directly inserted
            // customer has none.
            Assert.Equal(new[] { "i1", "i2", "i3" }, new[] { images.Image1, images.Image2, images.Image3 });
            // A repeated UserCode and an unknown parent each return a message instead of an id.
            Assert.Equal("编号已存在", bll.AddBtype(db, "e", "00001", "C1", "Twin", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""));
            Assert.Equal("上级不存在", bll.AddBtype(db, "e", "77", "", "Lost", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""));
            Assert.Empty(bll.GetData(db, "0000100001"));
            // Trim removes the brackets, semicolon and line break, leaving "Green road 5".
            Assert.Equal("Green road 5", bll.Trim("Green (road); 5\r\n"));
        }

        [Fact]
        public void CustomerAddressAndContactChanges()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into btype (typeId, UserCode, FullName, Address) values ('B1', 'C1', 'Shop', 'Old road'), ('B2', 'C2', 'Other', '')");
            AddBtypeBLL bll = new AddBtypeBLL();
            // UploadData stores an address change with its images for an existing customer and
            // returns false for an unknown one.
            Assert.True(bll.UploadData(db, "e", "B1", "E1", "Old road", "New road", "moved", "Li", "139", "n1", "n2", "n3", "116", "39", "3", "L1", "Shop", "010", "p1", "p2"));
            Assert.Equal("n2", bll.GetData(db, "B1").Single().Image2);
            Assert.False(bll.UploadData(db, "e", "B9", "E1", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", ""));

            // fzUploadData edits the btype row directly. The empty code argument keeps C1, and
            // FullName stays unchanged.
            Assert.Equal("修改成功", bll.fzUploadData(db, "e", "B1", "u1", "New road", "Wang", "138", "", "020", "vip", "p3", ""));
            DataRow row = Changed(db, "btype", "", "").Rows[0];
            Assert.Equal(new object[] { "Shop", "C1", "New road", "Wang", "020", "vip" }, new[] { row["FullName"], row["UserCode"], row["Address"], row["Person"], row["Tel"], row["Comment"] });
            // Code C2 already belongs to B2, so it is refused; an unknown customer returns another
            // message.
            Assert.Equal("编号已存在", bll.fzUploadData(db, "e", "B1", "u1", "", "", "", "", "", "", "", "C2"));
            Assert.Equal("往来单位不存在", bll.fzUploadData(db, "e", "B9", "u1", "", "", "", "", "", "", "", ""));
        }
    }
}
