/*
 * Exercises the phone-photo classes against a new test database in each test. UploadImageData
 * stores photo records keyed by bill number, plus their image URLs. UploadImage reads them back as
 * a filtered, paged list joined with customer, image-type and user names. Other tests cover
 * notice, promotion and recommendation queries driven by a raw where clause, the audit flag of
 * customers added from phones, the account-set mark, image-type lookup and list-to-DataTable
 * conversion. Every call passes "e" as its first argument unchanged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class PhotoTests
    {
        /// <summary>
        /// Address is derived from the bill number, so an assertion can tell which record's address
        /// came back.
        /// </summary>
        private static Model.UploadImage Photo(string bill, string date, string type, string user, string btype)
        {
            return new Model.UploadImage { BillNumberID = bill, BillDate = date, ImageTypeID = type, UserID = user, BTypeID = btype, Address = "addr " + bill };
        }

        [Fact]
        public void PhotoRecordsAndImagesAreAddedFoundAndDeleted()
        {
            string db = TestDb.New();
            UploadImageData bll = new UploadImageData();
            // A positive result means added. Re-adding the same bill number returns 0, so the bill
            // number acts as a duplicate key.
            Assert.True(bll.UploadImageAdd("e", db, Photo("P1", "", "1", "u1", "B1")) > 0);
            Assert.Equal(0, bll.UploadImageAdd("e", db, Photo("P1", "", "1", "u1", "B1")));
            // An image URL for a bill with no photo record is refused with 0; list rows attach
            // only to an existing record.
            Assert.Equal(0, bll.UploadImagelistAdd("e", db, new Model.UploadImage_list { BillNumberID = "P9", ImageUrl = "x.jpg" }));
            int first = bll.UploadImagelistAdd("e", db, new Model.UploadImage_list { BillNumberID = "P1", ImageUrl = "a.jpg" });
            // Results of successive image adds for one bill are consecutive, so the second add
            // returns first + 1.
            Assert.Equal(first + 1, bll.UploadImagelistAdd("e", db, new Model.UploadImage_list { BillNumberID = "P1", ImageUrl = "b.jpg" }));
            Assert.True(bll.UploadImageExists("e", db, "P1"));
            Assert.True(bll.UpLoadImagelistExists("e", db, "P1"));
            Assert.False(bll.UpLoadImagelistExists("e", db, "P9"));
            // The bill's image URLs come back merged into one comma-joined string in insertion
            // order, "a.jpg,b.jpg". The record added with an empty date still falls inside this
            // wide range.
            Assert.Equal("a.jpg,b.jpg", new UploadImage().GetPhotoList("e", db, "2000-01-01", "2999-01-01", "", "", "", "", "1").Single().ImageUrl);

            // Deleting the image list leaves the photo record in place. The record needs its own
            // delete, and deleting it a second time returns false.
            Assert.True(bll.UpLoadImagelistDelete("e", db, "P1"));
            Assert.False(bll.UpLoadImagelistExists("e", db, "P1"));
            Assert.True(bll.UploadImageExists("e", db, "P1"));
            Assert.True(bll.UploadImageDelete("e", db, "P1"));
            Assert.False(bll.UploadImageExists("e", db, "P1"));
            Assert.False(bll.UploadImageDelete("e", db, "P1"));
        }

        [Fact]
        public void PhotoListFiltersByDateTypeUserCustomerAndClass()
        {
            string db = TestDb.New();
            // Class 00001 has the child customer 0000100001, while 00002 is a top-level leaf. The
            // class filter below depends on this parent link.
            TestDb.Exec(db, "insert into btype (typeId, ParId, sonnum, FullName) values ('00001', '00000', 1, 'North'), ('0000100001', '00001', 0, 'Shop A'), ('00002', '00000', 0, 'Shop B')");
            TestDb.Exec(db, "insert into Belrator_ImageType (ImageTypeID, ImageTypeName) values ('1', 'display'), ('2', 'count')");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName) values ('u1', 'Li'), ('u2', 'Wang')");
            UploadImageData data = new UploadImageData();
            data.UploadImageAdd("e", db, Photo("P1", "2026-05-01 09:00:00", "1", "u1", "0000100001"));
            data.UploadImageAdd("e", db, Photo("P2", "2026-05-02 09:00:00", "2", "u2", "00002"));
            data.UploadImageAdd("e", db, Photo("P3", "2026-05-09 09:00:00", "1", "u1", "00002"));
            UploadImage bll = new UploadImage();
            // The arguments are begin date, end date, image type, user, customer and class. Page
            // "1" is fixed, and only BillID is kept.
            Func<string, string, string, string, string, string, IEnumerable<string>> ids = (b, e, t, u, c, s) => bll.GetPhotoList("e", db, b, e, t, u, c, s, "1").Select(p => p.BillID);

            // The end date covers its whole day, since P2 at 09:00 on that day is included.
            // Results are ordered newest first.
            Assert.Equal(new[] { "P2", "P1" }, ids("2026-05-01", "2026-05-02", "", "", "", ""));
            Assert.Equal(new[] { "P3", "P1" }, ids("2026-05-01", "2026-05-31", "1", "", "", ""));
            Assert.Equal(new[] { "P2" }, ids("2026-05-01", "2026-05-31", "", "u2", "", ""));
            // Filtering on customer 00002 gives P3 and P2, newest first.
            Assert.Equal(new[] { "P3", "P2" }, ids("2026-05-01", "2026-05-31", "", "", "00002", ""));
            // Class 00001 returns P1, whose customer 0000100001 sits under that class, so the
            // class filter matches by parent.
            Assert.Equal(new[] { "P1" }, ids("2026-05-01", "2026-05-31", "", "", "", "00001"));
            UploadImage.GetPhotoListData p1 = bll.GetPhotoList("e", db, "2026-05-01", "2026-05-01", "", "", "", "", "1").Single();
            Assert.Equal(new[] { "Shop A", "display", "Li", "addr P1" }, new[] { p1.BTypeName, p1.ImageTypeName, p1.UserName, p1.Address });

            // With 17 more photos the year holds 20 rows. Page 1 has 18: the 17 newer Q rows plus
            // P3. Page 2 holds the two oldest, P2 and P1.
            for (int i = 0; i < 17; i++)
            {
                data.UploadImageAdd("e", db, Photo("Q" + i, "2026-06-01 09:00:00", "1", "u1", "00002"));
            }
            Assert.Equal(18, bll.GetPhotoList("e", db, "2026-01-01", "2026-12-31", "", "", "", "", "1").Count);
            Assert.Equal(new[] { "P2", "P1" }, bll.GetPhotoList("e", db, "2026-01-01", "2026-12-31", "", "", "", "", "2").Select(p => p.BillID));
        }

        [Fact]
        public void NoticesPromotionsAndRecommendationsByWhereClause()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_ManageNotice (NoticeType, Title, CreateDate) values ('notice', 'Holiday', '2026-05-01'), ('notice', 'Prices', '2026-05-02'),"
                + " ('promotion', 'Two for one', '2026-05-01'), ('recommended', 'Li', '2026-05-01')");
            UploadImageData bll = new UploadImageData();
            // An empty where returns only rows of type notice, ordered newest CreateDate first.
            Assert.Equal(new object[] { "Prices", "Holiday" }, bll.ManageNoticeGetList("e", db, "").Rows.Cast<DataRow>().Select(r => r["Title"]));
            // The where text is placed into the query as an SQL condition.
            Assert.Equal("Holiday", bll.ManageNoticeGetList("e", db, "Title like 'Hol%'").Rows.Cast<DataRow>().Single()["Title"]);
            // A blank " " where behaves like an empty one.
            Assert.Equal("Two for one", bll.ManagePromotionGetList("e", db, " ").Rows.Cast<DataRow>().Single()["Title"]);
            // The condition is combined with the promotion type, and the strict > drops the
            // same-day row.
            Assert.Empty(bll.ManagePromotionGetList("e", db, "CreateDate > '2026-05-01'").Rows);
            Assert.Equal("Li", bll.ManageRecommendedGetList("e", db, "").Rows.Cast<DataRow>().Single()["Title"]);
        }

        [Fact]
        public void CustomersFromPhonesWaitForAudit()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into btype (typeId, FullName) values ('B1', 'Old shop')");
            // A customer added through AddBtype starts unaudited, unlike B1, which was inserted
            // directly. An unknown id also returns false.
            string id = new AddBtypeBLL().AddBtype(db, "e", "", "", "New shop", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            UploadImageData bll = new UploadImageData();
            Assert.True(bll.GetIfAudit("e", db, "B1"));
            Assert.False(bll.GetIfAudit("e", db, id));
            Assert.False(bll.GetIfAudit("e", db, "B9"));
            // Setting Audit = 1 on the customer's Belrator_BtypeContact row makes GetIfAudit true.
            TestDb.Exec(db, "update Belrator_BtypeContact set Audit = 1 where BTypeID = @b", "@b", id);
            Assert.True(bll.GetIfAudit("e", db, id));
        }

        [Fact]
        public void AccountSetMarkPhotoTypesAndTables()
        {
            string db = TestDb.New();
            UploadImageData bll = new UploadImageData();
            // ZtUnique gives a 32-character mark. It is the same on repeated calls for one
            // database and differs for another database.
            string mark = bll.ZtUnique("e", db);
            Assert.Equal(32, mark.Length);
            Assert.Equal(mark, bll.ZtUnique("e", db));
            Assert.NotEqual(mark, bll.ZtUnique("e", TestDb.New()));

            TestDb.Exec(db, "insert into Belrator_ImageType (ImageTypeID, ImageTypeName) values ('1', 'display'), ('2', 'count')");
            Assert.Equal("count", bll.GetImageTypeById("e", db, "2").Rows[0]["ImageTypeName"]);
            // An image type id with no row gives an empty table.
            Assert.Empty(bll.GetImageTypeById("e", db, "3").Rows);

            // Each item becomes one row, with properties read into the columns named after them.
            DataTable table = bll.ToDataTable(new List<Model.UploadImage_list> { new Model.UploadImage_list { BillNumberID = "P1", ImageUrl = "a.jpg" }, new Model.UploadImage_list { BillNumberID = "P2" } });
            Assert.Equal(2, table.Rows.Count);
            Assert.Equal("a.jpg", table.Rows[0]["ImageUrl"]);
            Assert.Equal("P2", table.Rows[1]["BillNumberID"]);
            // An empty list of strings yields a table with no columns.
            Assert.Empty(bll.ToDataTable(new List<string>()).Columns);
        }
    }
}
