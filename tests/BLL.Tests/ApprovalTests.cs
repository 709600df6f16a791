/*
 * Drives a phone sale through a two-step approval chain and checks the waiting and finished lists,
 * the audit trail and posting. SaleWaiting seeds the chain, e2 then e3, and pushes one sale of 2
 * at 10; Waiting and Done wrap the list calls over December. Steps act only in order: until step 2
 * approves, posting answers Result 1, and once it does, Result 0 and the stock of k1 reads 8.
 */
using System.Collections.Generic;
using System.Linq;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class ApprovalTests
    {
        private const string Ed = "JhHl";
        private readonly GetApproved approved = new GetApproved();
        private readonly SubmitBill bill = new SubmitBill();

        /// <summary>
        /// Sales (177) pass step 1 (e2, audit) and step 2 (e3, price check); one sale is pushed.
        /// </summary>
        private string SaleWaiting(out string db)
        {
            db = PostingTests.Seed();
            TestDb.Exec(db, "insert into BillAuditStep (VchType, Step, EtypeId, AudType) values (177, 1, 'e2', 1), (177, 2, 'e3', 2)");
            // Sale g1 on k1 dated 2026-12-10, product p1, 2 at 10: hence the waiting row's total
            // of 20.
            PostingTests.PhoneBill(db, "g1", "177", "k1", "", "0", "2026-12-10 09:00:00", "p1", 2, 10);
            Assert.True(bill.IsSubmitBill(db, "g1", "177", Ed, ""));
            // The phone id g1 is turned into the bill's vchcode, which all later calls use.
            return bill.GerVchcodeById(db, "g1");
        }

        private List<GetApproved.NoApproved> Waiting(string db, string op)
        {
            // Empty code, type, comment and state filters; op narrows to one approver's queue, and
            // empty means all.
            return approved.IsNoApproved(db, "", Ed, op, "2026-12-01", "2026-12-31", "", "", "", "");
        }

        private List<GetApproved.Approved> Done(string db, string op, string state)
        {
            // state selects the finished list: 0 still in progress, 1 fully approved, 2 rejected,
            // as the tests below show.
            return approved.IsApproved(db, "", Ed, op, "2026-12-01", "2026-12-31", "", "", "", state);
        }

        [Fact]
        public void BillIsApprovedStepByStepThenPosted()
        {
            string v = SaleWaiting(out string db);
            // Before any approval posting answers Result 1; only after the last step does it
            // answer 0.
            Assert.Equal("1", bill.Posting(db, v).Rows[0]["Result"].ToString());
            GetApproved.NoApproved w = Assert.Single(Waiting(db, "e2"));
            // BillType carries the type name and BillTypeName the numeric code; AudType 1 is the
            // kind of step 1.
            Assert.Equal(new[] { v, "销售发货单", "177", "20", "Maker", "B1", "1" }, new[] { w.BillNumberID, w.BillType, w.BillTypeName, w.Totalmoney, w.Efullname, w.BType, w.AudType });
            Assert.Equal("Auditor2", w.CheckeName);
            // Step 2's approver sees nothing until step 1 has acted.
            Assert.Empty(Waiting(db, "e3"));
            Assert.False(approved.IsAudit(db, "", Ed, "", v, "177"));

            // e3 is refused out of turn, and e2 is refused when the last argument is not the
            // bill's code.
            Assert.False(approved.IsReview(db, "", Ed, "e3", v, "1", "too early", "177", ""));
            Assert.False(approved.IsReview(db, "", Ed, "e2", v, "1", "ok", "177", "wrong-code"));
            // Passing the type name instead of 177, with an empty code, is accepted.
            Assert.True(approved.IsReview(db, "", Ed, "e2", v, "1", "ok", "销售发货单", ""));
            Assert.True(approved.IsAudit(db, "", Ed, "e2", v, "177"));
            Assert.False(approved.IsAudit(db, "", Ed, "e3", v, "177"));
            Assert.Empty(Waiting(db, "e2"));
            Assert.Equal("2", Assert.Single(Waiting(db, "e3")).AudType);
            // State 0 lists e2's bill as still in progress, with the next step, 2, in
            // AuditingStep.
            GetApproved.Approved a = Assert.Single(Done(db, "e2", "0"));
            Assert.Equal(new[] { v, "Maker", "Auditor2", "2" }, new[] { a.BillNumberID, a.ETypeId, a.Efullname, a.AuditingStep });
            Assert.Equal("1", bill.Posting(db, v).Rows[0]["Result"].ToString());

            // The bill's own code as the last argument is accepted; a second decision by e3 is
            // not.
            Assert.True(approved.IsReview(db, "", Ed, "e3", v, "1", "price fine", "177", "177-20261210-0001"));
            Assert.False(approved.IsReview(db, "", Ed, "e3", v, "1", "again", "177", ""));
            Assert.Empty(Waiting(db, ""));
            Assert.Single(Done(db, "", "1"));
            Assert.Empty(Done(db, "e2", "0"));

            // The trail lists each step's approver in step order; filtering by e3 keeps one row,
            // and another type gives none.
            List<GetApproved.GetDataList> trail = approved.GetData(db, "", Ed, "177", "", v);
            Assert.Equal(new[] { "Auditor2", "Auditor3" }, trail.Select(t => t.EFullName));
            Assert.Equal(new[] { "审核", "审核" }, trail.Select(t => t.Audstate));
            Assert.Equal("ok", trail[0].AuditReson);
            Assert.Single(approved.GetData(db, "", Ed, "177", "e3", v));
            Assert.Empty(approved.GetData(db, "", Ed, "179", "", v));
            List<GetApproved.Andits> reasons = approved.IsAndits(db, "", Ed, "", v, "177");
            Assert.Equal(new[] { "ok", "price fine" }, reasons.Select(r => r.Reason));
            Assert.Equal("Auditor3 审核通过", reasons[1].Auditing);
            // A last argument of 2 keeps only step 2's row.
            List<GetApproved.Split> split = approved.IsSplit(db, "", Ed, "", v, "177", "");
            Assert.Equal(new[] { "Auditor2", "Auditor3" }, split.Select(s => s.FullName));
            Assert.All(split, s => Assert.NotEqual("", s.BillDate));
            Assert.Equal("Auditor3", Assert.Single(approved.IsSplit(db, "", Ed, "", v, "177", "2")).FullName);

            Assert.Equal("0", bill.Posting(db, v).Rows[0]["Result"].ToString());
            // The sale of 2 leaves 8 on k1.
            Assert.Equal("8", PostingTests.Value(db, "select Qty from GoodsStocks where KtypeId='k1'"));
        }

        [Fact]
        public void RejectedBillLeavesTheQueueAndIsNotPosted()
        {
            string v = SaleWaiting(out string db);
            // No bill is finished before any decision.
            Assert.Empty(Done(db, "", ""));
            // A decision of 0 rejects: the bill leaves every queue and lands in state 2.
            Assert.True(approved.IsReview(db, "", Ed, "e2", v, "0", "wrong price", "177", ""));
            Assert.Empty(Waiting(db, ""));
            GetApproved.Approved a = Assert.Single(Done(db, "", "2"));
            // Under edition Jlkm the rejection reason comes back in CheckeName.
            Assert.Equal("wrong price", approved.IsApproved(db, "", "Jlkm", "", "2026-12-01", "2026-12-31", "", "", "", "2")[0].CheckeName);
            Assert.Empty(Done(db, "", "1"));
            Assert.Equal("禁审", Assert.Single(approved.GetData(db, "", Ed, "177", "", v)).Audstate);
            Assert.Equal("Auditor2 审核驳回", Assert.Single(approved.IsAndits(db, "", Ed, "e2", v, "177")).Auditing);
            // After rejection step 2 cannot act, and posting still answers Result 1.
            Assert.False(approved.IsReview(db, "", Ed, "e3", v, "1", "", "177", ""));
            Assert.Equal("1", bill.Posting(db, v).Rows[0]["Result"].ToString());
        }

        [Fact]
        public void WaitingListAppliesItsFilters()
        {
            SaleWaiting(out string db);
            // A one-step chain for purchases (329) whose kind is 2.
            TestDb.Exec(db, "insert into BillAuditStep (VchType, Step, EtypeId, AudType) values (329, 1, 'e2', 2)");
            PostingTests.PhoneBill(db, "g2", "329", "k1", "", "0", "2026-11-20 09:00:00", "p2", 1, 4);
            Assert.True(bill.IsSubmitBill(db, "g2", "", Ed, ""));
            TestDb.Exec(db, "update BillIndex set STypeId='s7' where VchType=329");
            // 179 has no chain here, so g3 never enters the queue.
            PostingTests.PhoneBill(db, "g3", "179", "k1", "", "0", "2026-12-11 09:00:00", "p1", 1, 4);
            Assert.True(bill.IsSubmitBill(db, "g3", "", Ed, ""));

            List<GetApproved.NoApproved> Find(string begin, string code, string type, string comment, string state, string branch = "")
            {
                return approved.IsNoApproved(db, branch, Ed, "", begin, "2026-12-31", code, type, comment, state);
            }
            // From November both chained bills appear, earlier date first: 2026-11-20 before
            // 2026-12-10.
            Assert.Equal(new[] { "329", "177" }, Find("2026-11-01", "", "", "", "").Select(b => b.BillTypeName));
            Assert.Equal("177", Assert.Single(Find("2026-12-01", "", "", "", "")).BillTypeName);
            // A fragment of the bill code is enough to match.
            Assert.Equal("329", Assert.Single(Find("2026-11-01", "329-2026", "", "", "")).BillTypeName);
            Assert.Equal("329", Assert.Single(Find("2026-11-01", "", "采购发货单", "", "")).BillTypeName);
            // The comment filter matches the note PhoneBill writes for g1.
            Assert.Equal("177", Assert.Single(Find("2026-11-01", "", "", "note g1", "")).BillTypeName);
            // State 2 matches the kind of the first waiting step, so only the purchase is left.
            Assert.Equal("329", Assert.Single(Find("2026-11-01", "", "", "", "2")).BillTypeName);
            // Branch s7 was set only on the purchase.
            Assert.Equal("329", Assert.Single(Find("2026-11-01", "", "", "", "", "s7")).BillTypeName);
        }
    }
}
