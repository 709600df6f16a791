/*
 * Checks account-set lookup, paging, database time, module versions and the two login tables
 * against small databases that TestDb creates per test. AddAccountSet writes a matrix row into a
 * named master database and uses a fresh database name as the set's code, so a set counts as
 * usable only when both the row and that database exist. The old and new masters are kept apart,
 * and each BLL pair sees only its own master's rows.
 */
using System;
using System.Data;
using System.Globalization;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class AccountTests
    {
        /// <summary>
        /// Builds a one-column table whose row i holds i, so any page's first value equals its
        /// start offset.
        /// </summary>
        private static DataTable Numbers(int count)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("N", typeof(int));
            for (int i = 0; i < count; i++) dt.Rows.Add(i);
            return dt;
        }

        [Fact]
        public void PagesCutTablesByZeroBasedPage()
        {
            BaseInterfaceBLL bll = new BaseInterfaceBLL();
            // Page index 2 of size 10 starts at row 20; of 25 rows only 20 to 24 remain, hence 5.
            DataTable page = bll.GetPageTable(Numbers(25), 2, 10);
            Assert.Equal(5, page.Rows.Count);
            Assert.Equal(20, page.Rows[0]["N"]);
            // Page 3 starts at row 30, past the end: the result is empty but keeps the column.
            DataTable past = bll.GetPageTable(Numbers(25), 3, 10);
            Assert.Empty(past.Rows);
            Assert.True(past.Columns.Contains("N"));
            Assert.Equal(BaseInterfaceBLL.NewPageSize, bll.GetPageTable(Numbers(120), 1).Rows.Count);
            // From index 3 with 6 as its bound, the first three rows hold 3, 4 and 5.
            DataTable part = bll.getTable(Numbers(10), 3, 6);
            Assert.Equal(new object[] { 3, 4, 5 }, new object[] { part.Rows[0]["N"], part.Rows[1]["N"], part.Rows[2]["N"] });
        }

        private static string AddAccountSet(string master, string virtualName)
        {
            // The fresh database name doubles as the set code, which TestZT needs in order to find
            // a database.
            string code = TestDb.New();
            TestDb.Exec(master, "insert into matrix (ZTCode, ZTName, VirtualName) values (@c, @n, @v)", "@c", code, "@n", "set " + code, "@v", virtualName);
            return code;
        }

        [Fact]
        public void LoginFindsAccountSetsByVirtualNameAndCode()
        {
            string virtualName = Guid.NewGuid().ToString("N");
            string code = AddAccountSet("主体信息", virtualName);
            AddAccountSet("主体信息", "other");
            LoginBLL login = new LoginBLL();
            // The virtual name filters to its own set; the other row has a different name.
            DataTable byName = login.getZTInfo(virtualName);
            Assert.Single(byName.Rows);
            Assert.Equal(code, byName.Rows[0]["ZTCode"]);
            // An empty name applies no filter, so at least the two rows just added come back.
            Assert.True(login.getZTInfo("").Rows.Count >= 2);
            Assert.Equal("set " + code, login.getZTInfoWithZTCode(code).Rows[0]["ZTName"]);
            // NewLoginBLL reads only the new master, where this code was never written.
            Assert.Empty(new NewLoginBLL().getZTInfoWithZTCode(code).Rows);

            // The same virtual name written into the new master is what NewLoginBLL finds.
            string newCode = AddAccountSet("new主体信息", virtualName);
            Assert.Equal(newCode, new NewLoginBLL().getZTInfo(virtualName).Rows[0]["ZTCode"]);
        }

        [Fact]
        public void TestZTNeedsMatrixRowAndDatabase()
        {
            string virtualName = Guid.NewGuid().ToString("N");
            string code = AddAccountSet("主体信息", virtualName);
            // A set whose code names no database, sharing the virtual name.
            TestDb.Exec("主体信息", "insert into matrix (ZTCode, VirtualName) values ('nodb', @v)", "@v", virtualName);
            TestZT zt = new TestZT();
            Assert.True(zt.GetList(code));
            Assert.False(zt.GetList("nodb"));
            // A call on the name leaves an empty file behind: still no account set.
            Assert.ThrowsAny<Exception>(() => new LoginIF().GetLogin("nodb", "admin", "123"));
            Assert.False(zt.GetList("nodb"));
            Assert.False(zt.GetListvirytual("nodb", virtualName));
            Assert.False(zt.GetList("unknown"));
            Assert.True(zt.GetListvirytual(code, virtualName));
            Assert.False(zt.GetListvirytual(code, "other"));
            // Both rows share the virtual name, so two come back though only one has a database.
            Assert.Equal(2, zt.GetListvirtualData(virtualName).Rows.Count);
            Assert.True(zt.GetListData().Rows.Count >= 2);
            Assert.False(new NewTestZT().GetList(code));
        }

        [Fact]
        public void NewTestZTReadsTheNewMaster()
        {
            string virtualName = Guid.NewGuid().ToString("N");
            string code = AddAccountSet("new主体信息", virtualName);
            NewTestZT zt = new NewTestZT();
            Assert.True(zt.GetList(code));
            Assert.True(zt.GetListvirytual(code, virtualName));
            Assert.Single(zt.GetListvirtualData(virtualName).Rows);
        }

        [Fact]
        public void DatabaseTimeIsNow()
        {
            string db = TestDb.New();
            // GetTimes returns text in exactly this format; the parsed time must be within a
            // minute of local now.
            DateTime time = DateTime.ParseExact(new GetDBtime().GetTimes(db), "yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture);
            Assert.True(Math.Abs((DateTime.Now - time).TotalMinutes) < 1);
            Assert.NotEmpty(new GetDBtime().GetTimesDealers(db));
        }

        [Fact]
        public void VersionsJoinModules()
        {
            string db = TestDb.New();
            // With no module rows the joined string is empty; with two it is their second values
            // joined by '|'.
            Assert.Equal("", new TestVersion().GetList(db));
            TestDb.Exec(db, "insert into Belrator_Module values ('a', '1.0'), ('b', '2.1')");
            Assert.Equal("1.0|2.1", new TestVersion().GetList(db));
        }

        [Fact]
        public void StaffLogInAndChangePassword()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_User (LoginID, PassWord) values ('u1', 'p1')");
            LoginIF login = new LoginIF();
            Assert.True(login.GetLogin(db, "u1", "p1"));
            Assert.False(login.GetLogin(db, "u1", "bad"));
            Assert.False(login.GetLogin(db, "nobody", "p1"));
            // A wrong old password returns a message and leaves the stored password unchanged, as
            // the next login shows.
            Assert.Equal("原密码错误", login.UpdatePassword(db, "u1", "bad", "p2"));
            Assert.True(login.GetLogin(db, "u1", "p1"));
            Assert.Equal("密码修改成功", login.UpdatePassword(db, "u1", "p1", "p2"));
            Assert.True(login.GetLogin(db, "u1", "p2"));
        }

        [Fact]
        public void DealersLogInOnTheirOwnTable()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_DealersUser (LoginID, PassWord) values ('d1', 'p1')");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, PassWord) values ('u1', 'p1')");
            DealersLoginIFBLL dealers = new DealersLoginIFBLL();
            // The second argument is 'any' throughout and does not decide the outcome; only
            // Belrator_DealersUser is searched, so u1 of Belrator_User fails.
            Assert.True(dealers.GetLogin(db, "any", "d1", "p1"));
            Assert.False(dealers.GetLogin(db, "any", "u1", "p1"));
            Assert.Equal("原密码错误", dealers.UpdatePassword(db, "any", "d1", "x", "p2"));
            Assert.Equal("密码修改成功", dealers.UpdatePassword(db, "any", "d1", "p1", "p2"));
            Assert.True(dealers.GetLogin(db, "any", "d1", "p2"));
        }
    }
}
