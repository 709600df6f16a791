/*
 * Tests for visit plans, check-ins, visit rates, customer sales and balances, route customer lists
 * and customer notes, each run against a fresh database from TestDb.New. NewDb seeds two employees
 * with logins and one customer class holding b1 to b3. Only b1 has a nonzero receivable. Visit
 * plans go in through Belrator_EmBaiCusPlann.VisitPlan or Belrator_CustomerDal.AddBTypeVisit, and
 * check-ins through CheckIn. The tests then check which plan rows JsonGetXuBaifang puts under each
 * status code. Because Today is taken when the class loads, plans dated Today count as current.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Interface;
using Model.JsonClass;
using Xunit;

namespace BLL.Tests
{
    public class VisitTests
    {
        private const string Ed = "Interface";
        private static readonly string Today = DateTime.Now.ToString("yyyy-MM-dd");

        /// <summary>
        /// Employee e1 (login ann) and customers b1 to b3.
        /// </summary>
        private static string NewDb()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into employee (typeId, FullName) values ('e1', 'Ann'), ('e2', 'Bob')");
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, ETypeID) values ('ann', 'Ann L', 'e1'), ('bob', 'Bob L', 'e2')");
            TestDb.Exec(db, "insert into btype (typeId, ParId, UserCode, FullName, Address, Person, Tel, ArTotal) values ('c', '00000', 'C', 'Retail', '', '', '', 0), " +
                "('b1', 'c', 'B01', 'First Shop', 'Road 1', 'Lee', '111', 500), ('b2', 'c', 'B02', 'Second Shop', 'Road 2', 'Wu', '222', 0), ('b3', 'c', 'B03', 'Third Shop', 'Road 3', 'Ma', '333', 0)");
            return db;
        }

        /// <summary>
        /// Builds plan lines in argument order with a 1-based Sort, so Customers("b1", "b2") gives
        /// b1 with Sort 1 and b2 with Sort 2; with no ids it gives an empty list.
        /// </summary>
        private static List<VisitPlan> Customers(params string[] ids)
        {
            return ids.Select((id, i) => new VisitPlan { BTypeID = id, Sort = i + 1 }).ToList();
        }

        /// <summary>
        /// Records a check-in for an employee at a customer, with Address "at " plus the customer
        /// id so a later assertion can tell which check-in was matched.
        /// </summary>
        private static void CheckIn(string db, string employee, string btype, string time)
        {
            new Belrator_Signing().BelratorSigningAdd(Ed, db, new Model.Belrator_Signing { EmployeeID = employee, BtypeId = btype, Time = time, Address = "at " + btype });
        }

        [Fact]
        public void SubmittedPlanIsListedToVisitThenVisited()
        {
            string db = NewDb();
            Belrator_EmBaiCusPlann bll = new Belrator_EmBaiCusPlann();
            // A second plan with bill number P1 must be refused even though its customers differ,
            // and a plan with no customers must be refused before anything is saved.
            Assert.Equal("提交成功", bll.VisitPlan(db, Ed, "ann", "Ann L", Today, "P1", "today", "", Customers("b1", "b2")));
            Assert.Equal("单号已存在", bll.VisitPlan(db, Ed, "ann", "Ann L", Today, "P1", "again", "", Customers("b3")));
            Assert.Equal("没有客户", bll.VisitPlan(db, Ed, "ann", "Ann L", Today, "P2", "empty", "", Customers()));

            // Status "1" lists planned customers not yet checked in. Only the plan of e1 (login
            // ann) exists, so asking for e2 must return nothing.
            var toVisit = bll.JsonGetXuBaifang(db, Ed, "1", "e1", Today, Today);
            Assert.Equal(new[] { "b1", "b2" }, toVisit.Select(c => c.BTypeID));
            Assert.Equal(("First Shop", "Road 1", "e1", "Ann", "ann", "Ann L", "1"), (toVisit[0].BTypeName, toVisit[0].Address, toVisit[0].LodeId, toVisit[0].LodeName, toVisit[0].LodelLoginId, toVisit[0].LodeLoginName, toVisit[0].Status));
            Assert.Empty(bll.JsonGetXuBaifang(db, Ed, "1", "e2", Today, Today));

            // The check-in by e2 at b1 must not count toward e1's plan; only e1's check-in at
            // 10:00 marks b1 as visited.
            CheckIn(db, "e2", "b1", Today + " 09:00:00");
            CheckIn(db, "e1", "b1", Today + " 10:00:00");
            // The employee argument is given here as a login instead of an employee id and must
            // still find e1's plan. After the check-in only b2 remains to visit.
            Assert.Equal("b2", bll.JsonGetXuBaifang(db, Ed, "1", "ann", Today, Today).Single().BTypeID);
            // Status "2" with an empty employee lists visited plan lines across all employees. The
            // row carries the matching check-in's address and time, which is 10:00, not e2's
            // 09:00.
            var visited = bll.JsonGetXuBaifang(db, Ed, "2", "", Today, Today).Single();
            Assert.Equal(("b1", "at b1", Today + " 10:00:00"), (visited.BTypeID, visited.QiandaoAddress, visited.QiandaoDate));
            // Status "4" returns both of e1's plan lines whatever their visit state, while an
            // unknown status such as "9" returns none.
            Assert.Equal(2, bll.JsonGetXuBaifang(db, Ed, "4", "e1", Today, Today).Count);
            Assert.Empty(bll.JsonGetXuBaifang(db, Ed, "9", "e1", Today, Today));
        }

        [Fact]
        public void PastPlansAreMissedAndRated()
        {
            string db = NewDb();
            Belrator_EmBaiCusPlann bll = new Belrator_EmBaiCusPlann();
            // e1 plans three customers for 2026-01-05. b2 is checked in on that day and b3 only on
            // the 6th, so b1 and b3 stay missed.
            bll.VisitPlan(db, Ed, "ann", "Ann L", "2026-01-05", "P1", "", "", Customers("b1", "b2", "b3"));
            bll.VisitPlan(db, Ed, "bob", "Bob L", "2026-01-06", "P2", "", "", Customers("b1"));
            CheckIn(db, "e1", "b2", "2026-01-05 11:00:00");
            CheckIn(db, "e1", "b3", "2026-01-06 11:00:00");

            // Status "3" lists missed lines in a past range. A check-in on a later day does not
            // rescue b3, and past plans never appear under status "1".
            Assert.Equal(new[] { "b1", "b3" }, bll.JsonGetXuBaifang(db, Ed, "3", "e1", "2026-01-01", "2026-01-31").Select(c => c.BTypeID));
            Assert.Empty(bll.JsonGetXuBaifang(db, Ed, "1", "e1", "2026-01-01", "2026-01-31"));
            Assert.Empty(bll.JsonGetXuBaifang(db, Ed, "3", "e1", "2026-02-01", "2026-02-28"));

            // One rate row per employee and plan date. For e1 on 2026-01-05, 1 of 3 planned
            // customers (b2) was visited, so Finish is 1/3 = 33.33 percent.
            var rate = bll.GetBaiFangLv(db, Ed, "e1", "2026-01-01", "2026-01-31").Single();
            Assert.Equal(("e1", "Ann", "2026-01-05"), (rate.ETypeID, rate.ETypeName, rate.BillDate));
            Assert.Equal(33.33, double.Parse(rate.Finish));
            Assert.Equal(2, bll.GetBaiFangLv(db, Ed, "", "2026-01-01", "2026-01-31").Count);

            // Plan history for one customer is expected newest first: e2's plan dated 2026-01-06
            // comes before e1's plan dated 2026-01-05.
            var plans = bll.GetBaiFangData(db, Ed, "b1");
            Assert.Equal(new[] { ("2026-01-06", "e2", "Bob"), ("2026-01-05", "e1", "Ann") }, plans.Select(p => (p.Billdate, p.ETypeID, p.Efullname)));
            Assert.Single(bll.GetBaiFangData(db, Ed, "b2"));
        }

        [Fact]
        public void CustomerSalesAndDetailsComeFromBills()
        {
            string db = NewDb();
            TestDb.Exec(db, "insert into ptype (typeId, FullName) values ('p1', 'Tea')");
            // Bills for b1 cover several VchType codes, one April bill, one draft (Draft 1) and
            // one bill for b2. This lets each report show which bills it keeps.
            TestDb.Exec(db, "insert into BillIndex (Vchcode, BillDate, BillCode, VchType, BtypeId, Total, Draft) values " +
                "(1, '2026-03-02', 'XS-1', 177, 'b1', 300, 0), (2, '2026-03-03', 'DD-1', 176, 'b1', 50, 0), (3, '2026-03-03', 'CG-1', 329, 'b1', 70, 0), " +
                "(4, '2026-03-03', 'XS-2', 177, 'b2', 10, 0), (5, '2026-04-03', 'XS-3', 177, 'b1', 40, 0), (6, '2026-03-04', 'SK-1', 442, 'b1', 100, 0), (7, '2026-03-05', 'XS-4', 177, 'b1', 99, 1)");
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, Qty, Price, Total) values (1, 177, 'p1', -3, 100, 300), (2, 176, 'p1', 1, 50, 50), " +
                "(3, 329, 'p1', 1, 70, 70), (4, 177, 'p1', -1, 10, 10), (5, 177, 'p1', -1, 40, 40), (7, 177, 'p1', -1, 99, 99)");
            // An extra detail row on bill 1 with an AtypeId and no product. It changes the
            // customer balance below, but must not add a product line to the sales report.
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, AtypeId, Total) values (1, 177, 'a1', 100)");
            Belrator_EmBaiCusPlann bll = new Belrator_EmBaiCusPlann();

            // For b1 in March, only the posted 177 and 176 bills are listed, labelled XSCK and
            // XSDD. Stored quantity -3 is reported as 3. The 329, 442, draft and April bills are
            // left out.
            var sales = bll.GetBaiFangSaleReport(db, Ed, "b1", "2026-03-01", "2026-03-31");
            Assert.Equal(new[] { ("XS-1", "XSCK", "3", "300"), ("DD-1", "XSDD", "1", "50") }, sales.Select(s => (s.Number, s.BillType, s.Qty, s.Total)));
            Assert.Equal(("Tea", "First Shop", "销售发货单"), (sales[0].PfullName, sales[0].Bfullname, sales[0].BillTypename));
            // An empty customer id lists all customers' qualifying bills: XS-1, DD-1 and XS-2.
            Assert.Equal(3, bll.GetBaiFangSaleReport(db, Ed, "", "2026-03-01", "2026-03-31").Count);

            var info = bll.GetBaiFangCusinfo(db, Ed, "b1").Single();
            Assert.Equal((1, "First Shop", "Road 1", "Retail", "Lee", "500"), (info.Sort, info.Bfullname, info.CompanyAddress, info.Typefullname, info.Person, info.ARTotal));
            // Total takes no date range. It is ArTotal 500 less bill 1 net of its account row (300
            // - 100), less April's 40, plus the 442 bill's 100, giving 360; the draft bill adds
            // nothing.
            Assert.Equal(500 - (300 - 100) - 40 + 100, double.Parse(info.Total));
            // An empty id lists every btype row, including the class row c, numbered 1 to 4.
            Assert.Equal(new[] { 1, 2, 3, 4 }, bll.GetBaiFangCusinfo(db, Ed, "").Select(c => c.Sort));
        }

        [Fact]
        public void RouteCustomersArePagedAndSearched()
        {
            string db = NewDb();
            // Adds route customers r10 to r29 with codes R10 to R29 and phone numbers "9" followed
            // by the index, so r13 has phone 913.
            for (int i = 10; i < 30; i++)
            {
                TestDb.Exec(db, "insert into btype (typeId, UserCode, FullName, Person, Tel) values (@id, @code, @name, 'P', @tel)", "@id", "r" + i, "@code", "R" + i, "@name", "Route Shop " + i, "@tel", "9" + i);
            }
            // The route plan spans yesterday to tomorrow so it is current. The second plan, R0, is
            // dated in the past and its customer must not show in the lists below.
            string begin = DateTime.Now.AddDays(-1).ToString("yyyy-MM-dd"), end = DateTime.Now.AddDays(1).ToString("yyyy-MM-dd");
            Belrator_CustomerDal bll = new Belrator_CustomerDal();
            List<AddBTypeVisitLisit> route = Enumerable.Range(10, 20).Select(i => new AddBTypeVisitLisit { BTypeID = "r" + i, Sort = i }).ToList();
            Assert.Equal("提交成功", bll.AddBTypeVisit(db, Ed, begin, end, Today, "R1", "ann", "Ann L", route));
            Assert.Equal("提交成功", bll.AddBTypeVisit(db, Ed, "2026-01-01", "2026-01-02", "2026-01-01", "R0", "ann", "Ann L", Customers("b1").Select(c => new AddBTypeVisitLisit { BTypeID = c.BTypeID }).ToList()));
            Assert.Equal("单号已存在", bll.AddBTypeVisit(db, Ed, begin, end, Today, "R1", "ann", "Ann L", route));

            // Pages hold 18 customers: page 1 gives r10 to r27 and page 2 gives the remaining two.
            // Sort and LodeId come from the route line and the login's employee.
            var page1 = bll.GetWeiBTypeVisitList(db, Ed, "ann", "", "", "1");
            Assert.Equal(18, page1.Count);
            Assert.Equal(("r10", "10", "R10", "Route Shop 10", "e1"), (page1[0].BTypeID, page1[0].Sort, page1[0].BTypeCode, page1[0].BTypeName, page1[0].LodeId));
            Assert.Equal(new[] { "r28", "r29" }, bll.GetWeiBTypeVisitList(db, Ed, "ann", "", "", "2").Select(c => c.BTypeID));
            Assert.Empty(bll.GetWeiBTypeVisitList(db, Ed, "bob", "", "", "1"));
            // Search mode "1" matches the name, "3" the phone and "2" something other than phone,
            // since "913" finds nothing there. An empty mode with "R1" matches codes R10 to R19,
            // which is 10 rows.
            Assert.Equal("r12", bll.GetWeiBTypeVisitList(db, Ed, "ann", "1", "Shop 12", "1").Single().BTypeID);
            Assert.Equal("r13", bll.GetWeiBTypeVisitList(db, Ed, "ann", "3", "913", "1").Single().BTypeID);
            Assert.Empty(bll.GetWeiBTypeVisitList(db, Ed, "ann", "2", "913", "1"));
            Assert.Equal(10, bll.GetWeiBTypeVisitList(db, Ed, "ann", "", "R1", "1").Count);
        }

        [Fact]
        public void NotesAreAddedListedAndClosed()
        {
            string db = NewDb();
            Belrator_BTypeNoteBLL bll = new Belrator_BTypeNoteBLL();
            // A login not in Belrator_User cannot add a note, so InsertData returns false.
            Assert.False(bll.InsertData(db, Ed, "nobody", "b1", "call back", ""));
            Assert.True(bll.InsertData(db, Ed, "ann", "b1", "call back", "soon"));
            Assert.True(bll.InsertData(db, Ed, "bob", "b2", "send sample", ""));

            // With an empty customer and empty last argument, open notes (state "0") from both
            // users are listed. Passing "ann" as the last argument together with b1 narrows the
            // result to one note.
            var open = bll.GetBelrator_BTypeNote(db, Ed, "ann", "", Today, Today, "0", "");
            Assert.Equal(2, open.Count);
            var note = bll.GetBelrator_BTypeNote(db, Ed, "ann", "b1", Today, Today, "", "ann").Single();
            Assert.Equal(("ann", "Ann L", "First Shop", "call back", "0"), (note.UserID, note.UserName, note.BTypeName, note.Content, note.State));
            Assert.Empty(bll.GetBelrator_BTypeNote(db, Ed, "ann", "", "2020-01-01", "2020-01-02", "", ""));

            // The first completion by another user succeeds and records that user as UserID2.
            // Completing the same note again is refused.
            Assert.True(bll.FinishData(db, Ed, "bob", note.NoteID, "done"));
            Assert.False(bll.FinishData(db, Ed, "bob", note.NoteID, "again"));
            var closed = bll.GetBelrator_BTypeNote(db, Ed, "ann", "", Today, Today, "1", "").Single();
            Assert.Equal((note.NoteID, "bob", "Bob L"), (closed.NoteID, closed.UserID2, closed.UserName2));
            Assert.StartsWith(Today, closed.CompleteDate);
            // After b1's note is closed, only b2's note remains open.
            Assert.Equal("send sample", bll.GetBelrator_BTypeNote(db, Ed, "ann", "", Today, Today, "0", "").Single().Content);
        }
    }
}
