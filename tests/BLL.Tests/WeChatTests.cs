/*
 * Tests for WeChatBaseBll lookups and related calls, each run against a fresh database from
 * TestDb.New with rows inserted just for that test. Tree lookups (products, customers, warehouses,
 * employees, departments, branches) take a parent TypeID and a page number. With no search text
 * they list direct children. Search arguments instead match at any depth, and several together
 * must all match. Other tests cover bill types, WeChat-bound users and their rights found by code,
 * and the daily salesperson report built from posted bills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BLL.Interface;
using Model.WeChatModel;
using Xunit;

namespace BLL.Tests
{
    public class WeChatTests
    {
        /// <summary>
        /// Reduces a result list to its FullName values, so whole results and their order can be
        /// compared in one assertion.
        /// </summary>
        private static IEnumerable<string> Names(List<ReturnWhere> list)
        {
            return list.Select(r => r.FullName);
        }

        [Fact]
        public void ProductListSearchesAndPages()
        {
            string db = TestDb.New();
            // Builds a three-level product tree: Fruit holds Apple and Juices, Juices holds Apple
            // juice, and Water is a second top-level item.
            TestDb.Exec(db, "insert into ptype (typeId, ParId, leveal, sonnum, UserCode, FullName, NamePy, Standard) values ('00001', '00000', 1, 2, 'F', 'Fruit', 'sg', ''),"
                + " ('0000100001', '00001', 2, 0, 'A1', 'Apple', 'pg', '1kg'), ('0000100002', '00001', 2, 1, 'J', 'Juices', 'gz', ''),"
                + " ('000010000200001', '0000100002', 3, 0, 'A2', 'Apple juice', 'pgz', '1L'), ('00002', '00000', 1, 0, 'W', 'Water', 'ss', '1L')");
            WeChatBaseBll bll = new WeChatBaseBll();
            // An empty parent lists top-level items only. Parent 00001 lists its direct children,
            // and each child reports its own TypeID, ParID and child count.
            Assert.Equal(new[] { "Fruit", "Water" }, Names(bll.GetPtypeList(db, "u", "e", "", "", "", "", "", "", "1")));
            List<ReturnWhere> fruit = bll.GetPtypeList(db, "u", "e", "00001", "", "", "", "", "", "1");
            Assert.Equal(new[] { "Apple", "Juices" }, Names(fruit));
            Assert.Equal(new[] { "0000100002", "00001", "1" }, new[] { fruit[1].TypeID, fruit[1].ParID, fruit[1].Sonnum });
            // A name search under 00001 also finds the grandchild Apple juice and ignores letter
            // case. Searching by NamePy or Standard with no parent searches the whole tree.
            Assert.Equal(new[] { "Apple", "Apple juice" }, Names(bll.GetPtypeList(db, "u", "e", "00001", "", "apple", "", "", "", "1")));
            Assert.Equal(new[] { "Apple juice" }, Names(bll.GetPtypeList(db, "u", "e", "", "", "", "pgz", "", "", "1")));
            Assert.Equal(new[] { "Apple juice", "Water" }, Names(bll.GetPtypeList(db, "u", "e", "", "", "", "", "1L", "", "1")));
            // Under parent 00002 nothing matches "1L", because Water itself is the parent and not
            // one of its children.
            Assert.Empty(bll.GetPtypeList(db, "u", "e", "00002", "", "", "", "1L", "", "1"));

            // Twenty children of 00002 fill a first page of 18 and leave 2 for page 2.
            for (int i = 0; i < 20; i++)
            {
                TestDb.Exec(db, "insert into ptype (typeId, ParId, UserCode, FullName) values (@id, '00002', @id, 'Bottle')", "@id", "0000200" + (100 + i));
            }
            Assert.Equal(18, bll.GetPtypeList(db, "u", "e", "00002", "", "", "", "", "", "1").Count);
            Assert.Equal(2, bll.GetPtypeList(db, "u", "e", "00002", "", "", "", "", "", "2").Count);
        }

        [Fact]
        public void CustomersAreSearchedAndNewOnesListed()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into btype (typeId, ParId, sonnum, UserCode, FullName, Tel, NamePy) values ('00001', '00000', 1, 'N', 'North', '', ''),"
                + " ('0000100001', '00001', 0, 'C1', 'Shop A', '0101', 'sa'), ('00002', '00000', 0, 'C2', 'Shop B', '0202', 'sb')");
            WeChatBaseBll bll = new WeChatBaseBll();
            // With no filters, top-level customers come back with Shop B before North. A phone
            // search reaches Shop A, which is nested under North.
            Assert.Equal(new[] { "Shop B", "North" }, Names(bll.GetCustomerWx(db, "u", "e", "", "", "", "", "", "1")));
            ReturnWhere a = bll.GetCustomerWx(db, "u", "e", "", "", "", "0101", "", "1").Single();
            Assert.Equal(new[] { "0000100001", "C1" }, new[] { a.TypeID, a.UserCode });
            // Code and NamePy filters must both match: "c2" with "sb" finds Shop B, and "c2" with
            // "sa" finds nothing. The code match ignores case.
            Assert.Equal(new[] { "Shop B" }, Names(bll.GetCustomerWx(db, "u", "e", "", "c2", "", "", "sb", "1")));
            Assert.Empty(bll.GetCustomerWx(db, "u", "e", "", "c2", "", "", "sa", "1"));

            // AddBtype creates Shop C under 00001 and returns its new TypeID. It then appears
            // among 00001's children and can be found by a case-insensitive name search.
            string id = new AddBtypeBLL().AddBtype(db, "e", "00001", "C3", "Shop C", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "", "");
            Assert.Equal(new[] { "Shop A", "Shop C" }, Names(bll.GetCustomerWx(db, "u", "e", "00001", "", "", "", "", "1")));
            Assert.Equal(id, bll.GetCustomerWx(db, "u", "e", "", "", "shop c", "", "", "1").Single().TypeID);
        }

        [Fact]
        public void WarehousesEmployeesDepartmentsAndBranchesListChildren()
        {
            string db = TestDb.New();
            // Every table gets a top row, one child and a deleted top-level row. Deleted rows must
            // never be listed.
            foreach (string table in new[] { "stock", "employee", "department", "Stype" })
            {
                TestDb.Exec(db, "insert into " + table + " (typeId, ParId, leveal, sonnum, UserCode, FullName) values ('00001', '00000', 1, 1, '1', 'Top " + table + "'),"
                    + " ('0000100001', '00001', 2, 0, '2', 'Sub " + table + "')");
                TestDb.Exec(db, "insert into " + table + " (typeId, ParId, FullName, deleted) values ('00002', '00000', 'Gone', 1)");
            }
            WeChatBaseBll bll = new WeChatBaseBll();
            ReturnWhere sub = bll.GetStockList(db, "u", "e", "00001", "1").Single();
            Assert.Equal(new[] { "Sub stock", "2", "0000100001" }, new[] { sub.FullName, sub.Leveal, sub.TypeID });
            Assert.Equal(new[] { "Top employee" }, Names(bll.GetEmployeeList(db, "u", "e", "", "1")));
            Assert.Equal(new[] { "Sub department" }, Names(bll.GetDepartmentList(db, "u", "e", "00001", "1")));
            // For branches, parent "00000" gives the top row at level 1, and a leaf parent gives
            // an empty list.
            Assert.Equal("1", bll.GetSTypeList(db, "u", "e", "00000", "1").Single().Leveal);
            Assert.Empty(bll.GetSTypeList(db, "u", "e", "0000100001", "1"));
        }

        [Fact]
        public void BillTypesByCodeGroupAndName()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_WxBillType (BillType, BillHead, Type, TypeName) values ('177', 'XS', '1', 'sales'), ('179', 'XT', '1', 'sales'), ('442', 'SK', '2', 'money')");
            WeChatBaseBll bll = new WeChatBaseBll();
            // With no filters all three rows come back. A code gives one row with its display
            // name, a group gives every bill type in it, and text matches part of TypeName.
            Assert.Equal(3, bll.GetBillTypeList(db, "u", "e", "", "", "").Count);
            ReturnBillNameWhere sale = bll.GetBillTypeList(db, "u", "e", "177", "", "").Single();
            Assert.Equal(new[] { "177", "销售发货单", "XS", "sales" }, new[] { sale.billtype, sale.billname, sale.billhead, sale.typename });
            Assert.Equal(new[] { "177", "179" }, bll.GetBillTypeList(db, "u", "e", "", "1", "").Select(b => b.billtype));
            Assert.Equal("442", bll.GetBillTypeList(db, "u", "e", "", "", "mon").Single().billtype);
        }

        [Fact]
        public void BoundUserAndRightsByVerificationCode()
        {
            string db = TestDb.New();
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, Mobile, State, Comment) values ('u1', 'Li', '139', '1', 'north'), ('u2', 'Wang', '', '', '')");
            TestDb.Exec(db, "insert into Belrator_WeChatUser (WeChatID, LoginID, YZM) values ('wx1', 'u1', '1234'), ('wx2', 'u2', '5678')");
            TestDb.Exec(db, "insert into Belrator_UserLimit (TypeID_, Sort, SortName, LimitName, LimitValue) values ('u1', '2', 'bills', 'sale', '1'), ('u1', '1', 'reports', 'stock', '0'), ('u2', '1', 'reports', 'stock', '1')");
            WeChatBaseBll bll = new WeChatBaseBll();
            // A user is found by WeChatID. The first argument may be empty or null with the same
            // result.
            GetUserData user = bll.GetUserList("", db, "wx1");
            Assert.Equal(new[] { "u1", "Li", "139", "1", "north", "wx1" }, new[] { user.LoginID, user.Person, user.Mobile, user.State, user.Comment, user.WeChatID });
            Assert.Equal("u2", bll.GetUserList(null, db, "wx2").LoginID);
            // An account bound to no user gives an empty user.
            Assert.Null(bll.GetUserList("", db, "wx9").LoginID);

            // Rights are found through the verification code stored on the WeChat binding. They
            // are ordered by Sort, so "stock" (Sort 1) comes before "sale" (Sort 2). An unknown or
            // empty code gives no rights.
            List<Belrator_UserLimit> rights = bll.GetALLListWeChat("", db, "1234");
            Assert.Equal(new[] { "stock", "sale" }, rights.Select(r => r.LimitName));
            Assert.Equal(new[] { "u1", "reports", "0" }, new[] { rights[0].TypeID_, rights[0].SortName, rights[0].LimitValue });
            Assert.Single(bll.GetALLListWeChat("e", db, "5678"));
            Assert.Empty(bll.GetALLListWeChat("", db, "0000"));
            Assert.Empty(bll.GetALLListWeChat("", db, ""));
        }

        [Fact]
        public void DayReportSumsEachSalespersonsPostedBills()
        {
            string db = TestDb.New();
            // Only u1 and u2 share the same RoleName, so E3's bill on 2026-05-01 must not reach
            // u1's figures.
            TestDb.Exec(db, "insert into Belrator_User (LoginID, UserName, ETypeID, RoleName) values ('u1', 'Li', 'E1', '销售员'), ('u2', 'Wang', 'E2', '销售员'), ('u3', 'Zhao', 'E3', 'boss')");
            string bills = "insert into BillIndex (Vchcode, BillDate, VchType, EtypeId, Total, Draft, RedWord) values"
                + " (1, '2026-05-01 09:00:00', 177, 'E1', 30, 0, 0), (2, '2026-05-01 10:00:00', 177, 'E1', 20, 0, 0), (3, '2026-05-01 11:00:00', 179, 'E1', 10, 0, 0),"
                + " (4, '2026-05-01 12:00:00', 442, 'E1', 50, 0, 0), (5, '2026-05-01 13:00:00', 177, 'E1', 99, 1, 0), (6, '2026-05-01 13:00:00', 177, 'E1', 99, 0, 1),"
                + " (7, '2026-05-03 09:00:00', 177, 'E2', 40, 0, 0), (8, '2026-05-01 09:00:00', 177, 'E3', 70, 0, 0), (9, '2026-05-01 09:00:00', 329, 'E1', 80, 0, 0)";
            TestDb.Exec(db, bills);
            TestDb.Exec(db, "insert into BillDetail (Vchcode, VchType, PtypeId, Qty, Total) values (1, 177, 'P1', -3, 30), (2, 177, 'P1', -1, 10), (2, 177, 'P2', -1, 10),"
                + " (3, 179, 'P1', 1, 10), (7, 177, 'P1', -4, 40)");
            WeChatBaseBll bll = new WeChatBaseBll();
            // For u1 on 2026-05-01, bills 1 and 2 give sale quantity 3 + 1 + 1 = 5 and total 30 +
            // 20 = 50. Bill 3 gives return quantity 1 and total 10, and bill 4 gives collection
            // 50. The draft bill, the red-word bill and bill 9 add nothing.
            List<ReportDaySumMaryModel> day = bll.GetToDayReport("e", db, "2026-05-01", "2026-05-01");
            Assert.Equal(2, day.Count);
            ReportDaySumMaryModel li = day[0];
            Assert.Equal(new[] { "u1", "Li", "5", "50", "1", "10", "50" }, new[] { li.loginid, li.loginname, li.saleqty, li.saletotal, li.backsaleqty, li.backsaletotal, li.CollectionBillTotal });
            // The report holds a second row with no loginid. u2 has no bills in the queried range.
            Assert.Null(day[1].loginid);
            ReportDaySumMaryModel wang = bll.GetToDayReport("e", db, "2026-05-03", "2026-05-03").Single(m => m.loginid == "u2");
            Assert.Equal(new[] { "Wang", "4", "40" }, new[] { wang.loginname, wang.saleqty, wang.saletotal });
            // A range with no bills yields no rows at all, not even the row without a loginid.
            Assert.Empty(bll.GetToDayReport("e", db, "2026-06-01", "2026-06-30"));
        }
    }
}
