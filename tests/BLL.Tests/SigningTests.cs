/*
 * Exercises the check-in, shift and attendance business classes against a fresh database per test,
 * which TestDb.New supplies. Check-ins are written with BelratorSigningAdd and read back through
 * list, maximum-id, day-count, today, time-window, distance, total and paging queries. Attendance
 * sign-ins and notes go through Belrator_UserKaoQin. Each test seeds its own rows, and the only
 * shared value is the Today string, used wherever a method compares against the current day. The
 * assertions pin exact orders, counts and formatted strings, so they record the contract these
 * classes must keep.
 */
using System;
using System.Data;
using System.Linq;
using BLL.Interface;
using DBUtility.DBManager;
using Xunit;

namespace BLL.Tests
{
    public class SigningTests
    {
        /// <summary>
        /// Edition name passed to every business call here; GetSignTotalDatadal takes it second,
        /// after the database name.
        /// </summary>
        private const string Ed = "Interface";
        /// <summary>
        /// Current local date in the yyyy-MM-dd form that the stored times use, so tests about
        /// "today" build times that match the day they run.
        /// </summary>
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// Builds a check-in with fixed coordinates 116.40/39.90, a name of "n" plus the employee
        /// id, the route in obligate and QianType "1" unless given; later asserts rely on these
        /// defaults, such as the name "ne1" and the sign-type filter.
        /// </summary>
        private static Model.Belrator_Signing Sign(string employee, string btype, string time, string route = "", string type = "1", string end = "")
        {
            return new Model.Belrator_Signing { EmployeeID = employee, EmployeeName = "n" + employee, BtypeId = btype, Time = time, obligate = route, QianType = type, Endtime = end, longitude = "116.40", latitude = "39.90" };
        }

        [Fact]
        public void CheckInsAreAddedAndListedByWhereAndType()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            int first = bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "2026-03-01 09:00:00"));
            int second = bll.BelratorSigningAdd(Ed, db, Sign("e1", "b2", "2026-03-01 10:00:00", type: "2"));
            bll.BelratorSigningAdd(Ed, db, Sign("e2", "b1", "2026-03-01 11:00:00"));
            // Each add returns the new row id, and ids grow in insert order.
            Assert.True(second > first);

            var own = bll.BelratorSigningGetList(Ed, db, "EmployeeID='e1'");
            // The where clause is passed as raw SQL text; rows come back in insert order, b1
            // before b2.
            Assert.Equal(new[] { "b1", "b2" }, own.Select(s => s.BtypeId));
            Assert.Equal("ne1", own[0].EmployeeName);
            // An empty where clause lists every row.
            Assert.Equal(3, bll.BelratorSigningGetList(Ed, db, "").Count);
            // Only QianType "1" rows match, so e1's type "2" check-in drops out and e1 and e2
            // remain.
            Assert.Equal(new[] { "e1", "e2" }, bll.GetListBySignType(Ed, db, "", "1").Select(s => s.EmployeeID));
            Assert.Equal("e2", bll.GetListBySignType(Ed, db, "EmployeeID='e2'", "1").Single().EmployeeID);
            // The combined filter matches nothing and yields an empty list rather than null.
            Assert.Empty(bll.GetListBySignType(Ed, db, "EmployeeID='e2'", "2"));
        }

        [Fact]
        public void MaxIdIsTheRoutesLatestOfTheDay()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "2026-03-01 09:00:00", "r1"));
            int latest = bll.BelratorSigningAdd(Ed, db, Sign("e1", "b2", "2026-03-01 10:00:00", "r1"));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b3", "2026-03-01 11:00:00", "r2"));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b3", "2026-03-02 11:00:00", "r1"));
            // GetMaxId matches employee, day and route: the 09:00 and 10:00 r1 rows qualify, while
            // the r2 row and the next day's r1 row do not, so the 10:00 id wins.
            Assert.Equal(latest, bll.GetMaxId(Ed, db, "e1", "2026-03-01", "r1"));
            // No matching row gives 0.
            Assert.Equal(0, bll.GetMaxId(Ed, db, "e2", "2026-03-01", "r1"));
        }

        [Fact]
        public void DayCountIsAddedThenCounted()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            Model.Belrator_SignCount count = new Model.Belrator_SignCount { EmployeeID = "e1", Time = "2026-03-01 08:00:00", obligate = "r1" };
            Assert.False(bll.BelratorSignCountExists(Ed, db, count));
            // Update reports false while no count row exists for that employee, day and route.
            Assert.False(bll.BelratorSignCountUpdate(Ed, db, "e1", "2026-03-01", "r1"));
            Assert.True(bll.Belrator_SignCountAdd(Ed, db, count) > 0);
            Assert.True(bll.BelratorSignCountExists(Ed, db, count));
            // Exists compares by day, so 2026-03-02 misses the row stored at 2026-03-01 08:00.
            Assert.False(bll.BelratorSignCountExists(Ed, db, new Model.Belrator_SignCount { EmployeeID = "e1", Time = "2026-03-02", obligate = "r1" }));
            // The update matches on the date part, so a full time of 17:00 on the same day still
            // finds the row.
            Assert.True(bll.BelratorSignCountUpdate(Ed, db, "e1", "2026-03-01 17:00:00", "r1"));
            Assert.True(bll.BelratorSignCountUpdate(Ed, db, "e1", "2026-03-01", "r1"));
            // After the add and two updates FinishCount reads 2, so the add stores 0 and each
            // update adds one; the scalar comes back as a long.
            Assert.Equal(2L, SQLDBManger.getDbHelper(db).GetSingle("select FinishCount from Belrator_SignCount"));
        }

        [Fact]
        public void TodayChecksSeeCheckInsAndCheckOuts()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            // An empty BtypeId in the probe matches a check-in at any customer.
            Model.Belrator_Signing probe = new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "" };
            Assert.False(bll.TodayExists(Ed, db, probe));
            // Added with an empty Time, yet found as today's below, so the stored check-in falls
            // on the current date.
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", ""));
            Assert.True(bll.TodayExists(Ed, db, probe));
            // A named customer narrows the match, and there is no check-in at b2.
            Assert.False(bll.TodayExists(Ed, db, new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "b2" }));
            // A check-in alone is not enough; TodayendtimeExists needs an Endtime that falls
            // today.
            Assert.False(bll.TodayendtimeExists(Ed, db, probe));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "", end: Today + " 18:00:00"));
            Assert.True(bll.TodayendtimeExists(Ed, db, probe));
            Assert.False(bll.TodayendtimeExists(Ed, db, new Model.Belrator_Signing { EmployeeID = "e2", BtypeId = "" }));
        }

        [Fact]
        public void WindowComesFromTheLatestCheckIn()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "2026-03-01 09:00:00", "r1", end: "2026-03-01 09:30:00"));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b2", "2026-03-01 10:00:00", "r1", end: "2026-03-01 10:20:00"));
            // Returns "start~end" of the b1 check-in on route r1 that day, even though the b2
            // check-in at 10:00 is later.
            Assert.Equal("2026-03-01 09:00:00~2026-03-01 09:30:00", bll.GetBetweenTime(Ed, db, new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "b1", obligate = "r1", Time = "2026-03-01" }));
            // A route with no check-in yields an empty string, not null.
            Assert.Equal("", bll.GetBetweenTime(Ed, db, new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "b1", obligate = "r2", Time = "2026-03-01" }));
        }

        [Fact]
        public void DistanceIsFromTheCustomersPosition()
        {
            string db = TestDb.New();
            // b2 has no coordinates, which produces the empty result further down.
            TestDb.Exec(db, "insert into btype (typeId, FullName, Longitude, Latitude) values ('b1', 'shop', 116.40, 39.90), ('b2', 'no gps', null, null)");
            Belrator_Signing bll = new Belrator_Signing();
            // The result holds the customer's longitude, latitude and distance in metres to the
            // given point.
            string[] d = bll.GetDstance(Ed, db, new Model.Belrator_Signing { BtypeId = "b1", longitude = "116.40", latitude = "39.91" });
            Assert.Equal(new[] { "116.4", "39.9" }, d.Take(2));
            // 0.01 degree of latitude is about 0.01 × 111.2 km ≈ 1112 m, hence the range
            // 1100–1125.
            Assert.InRange(double.Parse(d[2]), 1100, 1125);
            // A customer without coordinates gives an empty array.
            Assert.Empty(bll.GetDstance(Ed, db, new Model.Belrator_Signing { BtypeId = "b2", longitude = "116.40", latitude = "39.91" }));
        }

        [Fact]
        public void TotalsCountByEmployeeOverDates()
        {
            string db = TestDb.New();
            Belrator_Signing bll = new Belrator_Signing();
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "2026-03-01 09:00:00"));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b1", "2026-03-02 09:00:00"));
            bll.BelratorSigningAdd(Ed, db, Sign("e1", "b2", "2026-03-02 10:00:00"));
            bll.BelratorSigningAdd(Ed, db, Sign("e2", "b1", "2026-03-02 10:00:00"));
            bll.BelratorSigningAdd(Ed, db, Sign("e2", "b1", "2026-04-01 10:00:00"));
            // "admin" is passed as the caller's role, and the trailing "" means every employee.
            DataTable all = bll.GetSignTotalDatadal(db, Ed, "2026-03-01", "2026-03-31", "admin", "");
            Assert.Equal(2, all.Rows.Count);
            // e1 in March: three check-ins, two customers (b1, b2) and two days (03-01, 03-02);
            // counts come back as longs.
            Assert.Equal(new object[] { "e1", 3L, 2L, 2L }, new[] { all.Rows[0]["EmployeeID"], all.Rows[0]["SignCount"], all.Rows[0]["CustomerCount"], all.Rows[0]["DayCount"] });
            // e2's April check-in falls outside the range, leaving one.
            Assert.Equal(1L, all.Rows[1]["SignCount"]);
            // Filtering to e2 with a range that reaches April counts both of its rows.
            DataTable one = bll.GetSignTotalDatadal(db, Ed, "2026-03-02", "2026-04-30", "admin", "e2");
            Assert.Equal(2L, one.Rows.Cast<DataRow>().Single()["SignCount"]);
        }

        [Fact]
        public void CustomerCheckInsArePagedWithTheDaysShift()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into employee (typeId, FullName) values ('e1', 'Ann'), ('e2', 'Bob')");
            TestDb.Exec(db, "insert into btype (typeId, FullName, Longitude, Latitude) values ('b1', 'Shop', 116.40, 39.90)");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, ETypeID) values ('ann', 'Ann L', 'e1')");
            Belrator_Signing sign = new Belrator_Signing();
            // Nineteen check-ins by e1 at b1, from 08:10 to 08:28, each ending 30 seconds later
            // with its own address.
            for (int i = 10; i < 29; i++) sign.BelratorSigningAdd(Ed, db, new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "b1", Time = Today + $" 08:{i}:00", Endtime = Today + $" 08:{i}:30", Address = "gate " + i, longitude = "116.40", latitude = "39.91" });
            // These two rows make twenty e1 rows, and twenty-one in all, for the paging counts
            // below.
            sign.BelratorSigningAdd(Ed, db, Sign("e1", "b2", Today + " 09:00:00"));
            sign.BelratorSigningAdd(Ed, db, Sign("e2", "b1", Today + " 09:00:00"));
            // Records shift s1 for e1 with a window and a leave address; these reappear as
            // BetweenTime and LeaveAddress on every row.
            Assert.True(sign.AddBtypeSign(Ed, db, "e1", "s1", "08:00-12:00", "Depot"));
            // Gives e1's earliest check-in today joined to the shift id with "|".
            Assert.Equal(Today + " 08:10:00|s1", sign.GetLoadTime(Ed, db, new Model.Belrator_Signing { EmployeeID = "e1", BtypeId = "" }));
            GetBtypeSignDataBLL bll = new GetBtypeSignDataBLL();

            // The seventh argument is the page; the eighth, when "0", limits rows to the named
            // employee, since with "0" and no employee the result is empty below.
            var page1 = bll.GetTableByData(db, Ed, Today, Today, "e1", "b1", "1", "0");
            // Pages hold 18 rows: the 19 b1 check-ins fill page 1 and leave one over.
            Assert.Equal(18, page1.Count);
            // Newest first, so the first row is the 08:28 check-in.
            var r = page1[0];
            Assert.Equal(("Ann", "Shop", "Ann L", "b1", "08:00-12:00", "Depot"), (r.LodeName, r.BtypeName, r.LoginName, r.BtypeId, r.BetweenTime, r.LeaveAddress));
            // The distance is the same 0.01-degree latitude gap, shown in whole metres; Mileage
            // stays empty.
            Assert.Equal((Today + " 08:28:00", Today + " 08:28:30", "gate 28", "116.40", "39.91", "1112", ""), (r.StartTime, r.EndTime, r.Address, r.Longitude, r.Latitude, r.Distance, r.Mileage));
            // e1 over every customer has 20 rows, so page 2 holds 20 − 18 = 2.
            Assert.Equal(2, bll.GetTableByData(db, Ed, Today, Today, "e1", "", "2", "0").Count);
            // With "1" in the eighth argument every employee counts: 18 + 3 = 21.
            Assert.Equal(21, bll.GetTableByData(db, Ed, Today, Today, "", "", "1", "1").Count + bll.GetTableByData(db, Ed, Today, Today, "", "", "2", "1").Count);
            Assert.Empty(bll.GetTableByData(db, Ed, Today, Today, "", "", "1", "0"));
            // A date range without rows gives an empty list.
            Assert.Empty(bll.GetTableByData(db, Ed, "2020-01-01", "2020-01-31", "e1", "", "1", "1"));
        }

        [Fact]
        public void AttendanceSignShowsInStateAndList()
        {
            string db = TestDb.New();
            // On at 00:00:00 and off at 23:59:59, so any check-in comes after the on time and any
            // check-out before the off time, whatever hour the test runs.
            TestDb.Exec(db, "insert into Belrator_Shift (ShiftID, OnTime, OffTime) values ('s1', '00:00:00', '23:59:59')");
            // u1 has no shift; u2 works shift s1.
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, ShiftID) values ('u1', 'One', ''), ('u2', 'Two', 's1')");
            Belrator_UserKaoQin bll = new Belrator_UserKaoQin();
            // Before any sign-in, SignIn shows "0".
            Assert.Equal("0", bll.GetUserKaoQinState(db, "u1").Single().SignIn);

            // A type "1" sign-in with position, address and the note "hi"; a user without a shift
            // gets State "1" and "正常".
            var done = bll.SubmitUserKaoQin(db, Ed, "u1", "1", "116.4", "39.9", "Road 1", "10", "", "", "", "hi", "139").Single();
            Assert.Equal(("1", "正常"), (done.State, done.Message));
            // A second type "1" sign-in on the same day is refused with State "0", as are an
            // unknown login and type "9".
            Assert.Equal("0", bll.SubmitUserKaoQin(db, Ed, "u1", "1", "", "", "", "", "", "", "", "", "").Single().State);
            Assert.Equal("0", bll.SubmitUserKaoQin(db, Ed, "nobody", "1", "", "", "", "", "", "", "", "", "").Single().State);
            Assert.Equal("0", bll.SubmitUserKaoQin(db, Ed, "u1", "9", "", "", "", "", "", "", "", "", "").Single().State);
            // Under s1, u2's check-in lands after 00:00:00 and gives "迟到", and the check-out
            // before 23:59:59 gives "早退".
            Assert.Equal("迟到", bll.SubmitUserKaoQin(db, Ed, "u2", "1", "", "", "", "", "", "", "", "", "").Single().Message);
            Assert.Equal("早退", bll.SubmitUserKaoQin(db, Ed, "u2", "2", "", "", "", "", "", "", "", "", "").Single().Message);

            var state = bll.GetUserKaoQinState(db, "u1").Single();
            // The state shows the sign-in, its message and note, while SignOut is still "0".
            Assert.Equal(("1", "正常", "hi", "0"), (state.SignIn, state.SignInState, state.SignInSay, state.SignOut));
            // Only the record's owner can replace the note; u2 passing the same ID gets "0".
            Assert.Equal("1", bll.SubmitKaoQinSay(db, "u1", "1", done.ID, "late bus", Today).Single().State);
            Assert.Equal("0", bll.SubmitKaoQinSay(db, "u2", "1", done.ID, "x", Today).Single().State);
            Assert.Equal("late bus", bll.GetUserKaoQinState(db, "u1").Single().SignInSay);

            // "1" lists only the caller's own rows, one per user and day, with the sign-in id and
            // address and an empty sign-out id.
            var own = bll.GetUserKaoQinList(db, "u1", Today, Today, "1", "", "").Single();
            Assert.Equal(("u1", "One", Today, done.ID, "Road 1", ""), (own.LoginID, own.LoginName, own.Date, own.SingInID, own.SignInAddress, own.SignOutID));
            Assert.StartsWith("星期", own.Week);
            // "0" lists every user; the next two calls filter by login and then by message, both
            // leaving u2.
            Assert.Equal(2, bll.GetUserKaoQinList(db, "u1", Today, Today, "0", "", "").Count);
            Assert.Equal("u2", bll.GetUserKaoQinList(db, "u1", Today, Today, "0", "u2", "").Single().LoginID);
            Assert.Equal("u2", bll.GetUserKaoQinList(db, "u1", Today, Today, "0", "", "早退").Single().LoginID);
            // Dates without records give an empty list.
            Assert.Empty(bll.GetUserKaoQinList(db, "u1", "2020-01-01", "2020-01-02", "0", "", ""));
        }
    }
}
