/*
 * Tests the Plan, Daily, Pigeon and MyCustomerNetworkBLL data classes on a new test database each
 * time. They cover add, exists, model reads, where-clause lists, counts, paging, update and
 * delete. Ids returned by Add serve as the Nub keys for later calls, and where and order arguments
 * are raw SQL fragments. Some assertions read tables directly through SQLDBManger.getDbHelper to
 * check what was stored.
 */
using System.Data;
using System.Linq;
using BLL.Interface;
using DBUtility.DBManager;
using Xunit;

namespace BLL.Tests
{
    public class PlanTests
    {
        private static Model.Plan NewPlan(string employee, string theme)
        {
            // obligate5 is set and obligate is not. The read-back expects "" for obligate, so an
            // unset column returns as an empty string, not null.
            return new Model.Plan { EmployeeID = employee, EmployeeName = "n" + employee, Theme = theme, Time = "2026-03-01 09:00:00", Content = "c " + theme, CustomerID = "b1", obligate5 = "x" };
        }

        [Fact]
        public void PlansAreAddedReadAndCounted()
        {
            string db = TestDb.New();
            Plan bll = new Plan();
            // GetMaxId is 0 on an empty table; after adds it equals the last returned id.
            Assert.Equal(0, bll.GetMaxId(db));
            int a = bll.Add(db, NewPlan("e1", "visit"));
            int b = bll.Add(db, NewPlan("e1", "call"));
            int c = bll.Add(db, NewPlan("e2", "ship"));
            Assert.Equal(c, bll.GetMaxId(db));
            Assert.True(bll.Exists(db, b));
            // c + 1 was never added, so Exists is false and GetModel returns null.
            Assert.False(bll.Exists(db, c + 1));

            Model.Plan got = bll.GetModel(db, b);
            Assert.Equal((b, "e1", "ne1", "call", "c call", "x", ""), (got.Nub, got.EmployeeID, got.EmployeeName, got.Theme, got.Content, got.obligate5, got.obligate));
            Assert.Null(bll.GetModel(db, c + 1));

            // GetModelList keeps insertion order: visit, then call.
            Assert.Equal(new[] { "visit", "call" }, bll.GetModelList(db, "EmployeeID='e1'").Select(p => p.Theme));
            Assert.Equal(3, bll.GetAllList(db).Tables[0].Rows.Count);
            Assert.Equal(3, bll.GetList(db, "").Tables[0].Rows.Count);
            Assert.Equal(2, bll.GetRecordCount(db, "EmployeeID='e1'"));

            // With an empty order the rows are sorted by Nub descending, so positions 1 to 2 are c
            // then b. Nub comes back as long from the SQLite integer column.
            DataTable page = bll.GetListByPage(db, "", "", 1, 2).Tables[0];
            Assert.Equal(new object[] { (long)c, (long)b }, page.Rows.Cast<DataRow>().Select(r => r["Nub"]).ToArray());
            // The last two arguments are 1-based start and end positions, inclusive. The e1 rows
            // sorted by Theme are call then visit, so positions 2 to 5 give only visit.
            DataTable byTheme = bll.GetListByPage(db, "EmployeeID='e1'", "Theme", 2, 5).Tables[0];
            Assert.Equal("visit", byTheme.Rows.Cast<DataRow>().Single()["Theme"]);
        }

        [Fact]
        public void PlansAreUpdatedAndDeleted()
        {
            string db = TestDb.New();
            Plan bll = new Plan();
            int a = bll.Add(db, NewPlan("e1", "a"));
            int b = bll.Add(db, NewPlan("e1", "b"));
            int c = bll.Add(db, NewPlan("e1", "c"));
            Model.Plan edit = bll.GetModel(db, a);
            edit.Theme = "changed";
            Assert.True(bll.Update(db, edit));
            Assert.Equal("changed", bll.GetModel(db, a).Theme);
            // Updating a Nub that does not exist returns false.
            Assert.False(bll.Update(db, new Model.Plan { Nub = c + 1, Theme = "none" }));

            Assert.True(bll.Delete(db, a));
            Assert.False(bll.Delete(db, a));
            // DeleteList takes Nub ids as one comma-separated string; afterwards no rows remain.
            Assert.True(bll.DeleteList(db, b + "," + c));
            Assert.Equal(0, bll.GetRecordCount(db, ""));
        }

        [Fact]
        public void DailyReportsKeepTheirPlanDay()
        {
            string db = TestDb.New();
            Daily bll = new Daily();
            int a = bll.Add(db, new Model.Daily { EmployeeID = "e1", Theme = "mon", PlanTime = "2026-03-02", Content = "done" });
            int b = bll.Add(db, new Model.Daily { EmployeeID = "e2", Theme = "tue", PlanTime = "2026-03-03" });
            Assert.Equal(b, bll.GetMaxId(db));
            Assert.Equal(("mon", "2026-03-02", "done"), (bll.GetModel(db, a).Theme, bll.GetModel(db, a).PlanTime, bll.GetModel(db, a).Content));
            Assert.Equal("tue", bll.GetModelList(db, "PlanTime='2026-03-03'").Single().Theme);
            Assert.Equal(1, bll.GetRecordCount(db, "EmployeeID='e1'"));
            // Ordered by Nub ascending, positions 1 to 1 give the first daily added, "mon".
            Assert.Equal("mon", bll.GetListByPage(db, "", "Nub", 1, 1).Tables[0].Rows[0]["Theme"]);
            Model.Daily edit = bll.GetModel(db, b);
            edit.Content = "late";
            Assert.True(bll.Update(db, edit));
            Assert.True(bll.Exists(db, b));
            // DeleteList also works with a single id and no comma.
            Assert.True(bll.DeleteList(db, a.ToString()));
            Assert.True(bll.Delete(db, b));
            Assert.Empty(bll.GetAllList(db).Tables[0].Rows);
        }

        [Fact]
        public void PigeonIsAddedOnceThenUpdated()
        {
            string db = TestDb.New();
            Pigeon bll = new Pigeon();
            Model.Pigeon p = new Model.Pigeon { LoginID = "ann", ClientID = "c1" };
            // Before any add, Exists and Update both return false for this login.
            Assert.False(bll.Exists(db, p));
            Assert.False(bll.Update(db, p));
            Assert.True(bll.AddPigeon(db, p));
            Assert.True(bll.Exists(db, p));
            // A second add for the same LoginID is refused.
            Assert.False(bll.AddPigeon(db, p));
            // Update matches on LoginID and replaces ClientID, which the direct query confirms as
            // "c2".
            Assert.True(bll.Update(db, new Model.Pigeon { LoginID = "ann", ClientID = "c2" }));
            Assert.Equal("c2", SQLDBManger.getDbHelper(db).GetSingle("select ClientID from Belrator_Pigeon where LoginID='ann'"));
        }

        [Fact]
        public void NetworkAndTalksGetNewIds()
        {
            string db = TestDb.New();
            MyCustomerNetworkBLL bll = new MyCustomerNetworkBLL();
            int first = bll.Add(db, new Model.MyCustomerNetwork { BTypeID = "b1", Name = "outlet" });
            int second = bll.Add(db, new Model.MyCustomerNetwork { BTypeID = "b1", Name = "outlet 2" });
            // Network ids increase with each add.
            Assert.True(second > first);
            int talk = bll.MyCustomerCommunicateAdd(db, new Model.MyCustomerCommunicate { NetworkID = second, EmployeeID = "e1", Content = "hello" });
            Assert.True(talk > 0);
            // A communication for a NetworkID with no network row returns 0 and is not stored.
            Assert.Equal(0, bll.MyCustomerCommunicateAdd(db, new Model.MyCustomerCommunicate { NetworkID = second + 5, Content = "lost" }));
            // The stored row is found by the returned id together with its network id.
            Assert.Equal("hello", SQLDBManger.getDbHelper(db).GetSingle("select Content from Belrator_MyCustomerCommunicate where ID=@i and NetworkID=@n", "@i", talk, "@n", second));
        }
    }
}
