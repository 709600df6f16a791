using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Bill numbers and checks, and the approval of accounting bills: the audit steps of a
    /// bill type (BillAuditStep), the audit trail (BillAudit) and each bill's state (view
    /// BillAuditState). Bill ids are BillIndex.Vchcode; bill types are codes.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// One bill (@id) of the type (@t) and branch (@s) given, either one any when empty.
        /// </summary>
        private const string OneBill = "b.Vchcode=@id and (@t='' or b.VchType=@t) and (@s='' or b.STypeId=@s)";

        /// <summary>
        /// Whether a bill of the type (any when empty) has this bill code.
        /// </summary>
        public bool IfEXistsBillcode(string DbName, string billnumberid, string billtypeid)
        {
            return SubmitBill.Count(DbName, "select count(*) from BillIndex where BillCode=@c and (@t='' or VchType=@t) and RedWord=0",
                "@c", billnumberid ?? "", "@t", SubmitBill.Code(billtypeid)) > 0;
        }

        /// <summary>
        /// Whether a phone bill's data are complete and consistent (see SubmitBill).
        /// </summary>
        public bool ifDataTrue(string DbName, string billnumberid, string BillTypeID)
        {
            return SubmitBill.Check(DbName, billnumberid, BillTypeID);
        }

        /// <summary>
        /// The audit trail of a bill, by the auditor given (all when empty).
        /// </summary>
        public DataTable GetBillDateorPerson(string DbName, string STypeID_, string BillType, string Etypeid, string Billid)
        {
            return Trail(DbName, STypeID_, BillType, Etypeid, Billid);
        }

        /// <summary>
        /// The audit steps of a bill's type, one row an auditor, with the date the auditor
        /// acted on the bill (empty while pending); filtered by auditor and step (jj).
        /// </summary>
        public DataTable GetSplit(string DbName, string STypeID_, string OperatorId, string BillNumberId, string BillTypeParameta, string jj)
        {
            return Bills(DbName, "select t.Step, t.EtypeId, t.AudType, coalesce(p.FullName,'') FullName,"
                + " coalesce((select a.AuditDate from BillAudit a where a.Vchcode=b.Vchcode and a.Step=t.Step and a.EtypeId=t.EtypeId order by a.ID desc limit 1),'') BillDate"
                + " from BillIndex b join BillAuditStep t on t.VchType=b.VchType left join employee p on p.typeId=t.EtypeId"
                + " where " + OneBill + " and (@e='' or t.EtypeId=@e) and (@jj='' or t.Step=@jj) order by t.Step, t.EtypeId",
                STypeID_, BillTypeParameta, BillNumberId, "@e", OperatorId ?? "", "@jj", jj ?? "");
        }

        /// <summary>
        /// The audit trail of a bill with reasons, by the auditor given (all when empty).
        /// </summary>
        public DataTable IsAndits(string DbName, string STypeID_, string OperatorId, string BillNumberId, string BillType)
        {
            return Trail(DbName, STypeID_, BillType, OperatorId, BillNumberId);
        }

        /// <summary>
        /// Passes (AudStat "1") or rejects a waiting bill at its current step with a reason.
        /// Refused unless the operator audits that step and the bill matches the type, branch
        /// and bill code (any when empty) given.
        /// </summary>
        public bool GetReview(string DbName, string STypeID_, string OperatorId, string nBillID, string AudStat, string AudExplain, string Returnbolls, string strReturnBillCode)
        {
            DataTable bill = Bills(DbName, "select s.CurStep from BillIndex b join BillAuditState s on s.Vchcode=b.Vchcode where " + OneBill
                + " and (@code='' or b.BillCode=@code) and s.AudState=0 and b.Draft=1 and b.RedWord=0"
                + " and exists (select 1 from BillAuditStep t where t.VchType=b.VchType and t.Step=s.CurStep and t.EtypeId=@e)",
                STypeID_, Returnbolls, nBillID, "@code", strReturnBillCode ?? "", "@e", OperatorId ?? "");
            if (bill.Rows.Count == 0)
            {
                return false;
            }
            SQLDBManger.getDbHelper(DbName).ExecuteSql("insert into BillAudit (Vchcode, Step, EtypeId, AudState, AuditReason, AuditDate) values (@v, @step, @e, @st, @r, datetime('now','localtime'))",
                "@v", nBillID, "@step", bill.Rows[0]["CurStep"], "@e", OperatorId, "@st", AudStat == "1" ? 1 : 2, "@r", AudExplain ?? "");
            return true;
        }

        /// <summary>
        /// Whether the bill has been audited (by the operator when given).
        /// </summary>
        public bool IsAudit(string DbName, string STypeID_, string OperatorId, string BillNumberId, string BillIndexType)
        {
            return Bills(DbName, "select 1 from BillAudit a join BillIndex b on b.Vchcode=a.Vchcode where " + OneBill + " and (@e='' or a.EtypeId=@e) limit 1",
                STypeID_, BillIndexType, BillNumberId, "@e", OperatorId ?? "").Rows.Count > 0;
        }

        /// <summary>
        /// Draft bills waiting at a step that the operator audits (any step when empty), of
        /// the step's audit type AudState (any when empty).
        /// </summary>
        public DataTable IsNoApproved(string DbName, string STypeID_, string editionname, string OperatorId, string StartDate, string EndDate, string BillCode, string BillTypeID, string Comment, string AudState)
        {
            return Approvals(DbName, "x.InvestName", "s.AudState=0 and b.Draft=1"
                + " and (@e='' or exists (select 1 from BillAuditStep t where t.VchType=b.VchType and t.Step=s.CurStep and t.EtypeId=@e))",
                "AudType", STypeID_, OperatorId, StartDate, EndDate, BillCode, BillTypeID, Comment, AudState);
        }

        /// <summary>
        /// Bills that the operator (anyone when empty) has audited, of the state IfAudit
        /// (0 waiting for a later step, 1 approved, 2 rejected; any when empty).
        /// </summary>
        public DataTable IsApproved(string DbName, string STypeID_, string OperatorId, string StartDate, string EndDate, string BillCode, string BillTypeID, string Comment, string IfAudit)
        {
            return Approvals(DbName, "x.Auditor", "exists (select 1 from BillAudit a where a.Vchcode=b.Vchcode and (@e='' or a.EtypeId=@e))",
                "AudState", STypeID_, OperatorId, StartDate, EndDate, BillCode, BillTypeID, Comment, IfAudit);
        }

        private static DataTable Trail(string DbName, string STypeID_, string BillType, string Etypeid, string Billid)
        {
            return Bills(DbName, "select a.AuditDate BillDate, a.AudState, a.EtypeId ETypeid, coalesce(p.FullName,'') FullName, a.AuditReason AuditReson, a.AuditReason,"
                + " coalesce(p.FullName,'') || case a.AudState when 1 then ' 审核通过' else ' 审核驳回' end Auditing"
                + " from BillAudit a join BillIndex b on b.Vchcode=a.Vchcode left join employee p on p.typeId=a.EtypeId"
                + " where " + OneBill + " and (@e='' or a.EtypeId=@e) order by a.ID",
                STypeID_, BillType, Billid, "@e", Etypeid ?? "");
        }

        /// <summary>
        /// Runs a query on one bill: branch, type and id first, then further pairs.
        /// </summary>
        private static DataTable Bills(string DbName, string sql, string STypeID_, string BillType, string Billid, params object[] more)
        {
            object[] parms = new object[6 + more.Length];
            new object[] { "@s", STypeID_ ?? "", "@t", SubmitBill.Code(BillType), "@id", Billid ?? "" }.CopyTo(parms, 0);
            more.CopyTo(parms, 6);
            return SQLDBManger.getDbHelper(DbName).Query(sql, parms).Tables[0];
        }

        /// <summary>
        /// The approval list: bills with audit steps in the date range, filtered by branch, bill
        /// code and comment (parts of them), bill type, the list's own condition and a state
        /// column; with the columns that every edition reads, Efullname taken from efullname.
        /// The step shown is the current one, or the last audited when none is left.
        /// </summary>
        private static DataTable Approvals(string DbName, string efullname, string where, string stateColumn, string STypeID_, string OperatorId, string StartDate, string EndDate, string BillCode, string BillTypeID, string Comment, string state)
        {
            string sql = "select * from (select x.*, " + efullname + " Efullname,"
                + " (select min(t.AudType) from BillAuditStep t where t.VchType=x.BillType and t.Step=x.AuditingStep) AudType,"
                + " coalesce((select group_concat(p.FullName) from BillAuditStep t join employee p on p.typeId=t.EtypeId where t.VchType=x.BillType and t.Step=x.AuditingStep),'') CheckeName"
                + " from (select b.Vchcode BillID, b.Vchcode BillNumberID, b.BillDate, b.BillCode, b.VchType BillType, b.VchType BillTypeName, b.VchType BillIndexType,"
                + " b.Total Totalmoney, b.Comment, coalesce(m.FullName,'') InvestName, coalesce(c.FullName,'') BType, s.AudState,"
                + " coalesce(s.CurStep, (select a.Step from BillAudit a where a.Vchcode=b.Vchcode order by a.ID desc limit 1)) AuditingStep,"
                + " coalesce((select a.AuditReason from BillAudit a where a.Vchcode=b.Vchcode order by a.ID desc limit 1),'') AuditReason,"
                + " coalesce((select p.FullName from BillAudit a join employee p on p.typeId=a.EtypeId where a.Vchcode=b.Vchcode order by a.ID desc limit 1),'') Auditor"
                + " from BillIndex b join BillAuditState s on s.Vchcode=b.Vchcode left join employee m on m.typeId=b.EtypeId left join btype c on c.typeId=b.BtypeId"
                + " where s.Steps>0 and b.RedWord=0 and date(b.BillDate) between date(@begin) and date(@end) and (@s='' or b.STypeId=@s) and (@t='' or b.VchType=@t)"
                + " and (@code='' or b.BillCode like '%' || @code || '%') and (@cm='' or b.Comment like '%' || @cm || '%') and " + where + ") x) y"
                + " where (@st='' or y." + stateColumn + "=cast(@st as integer)) order by y.BillDate, y.BillID";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@e", OperatorId ?? "", "@begin", StartDate ?? "", "@end", EndDate ?? "", "@s", STypeID_ ?? "",
                "@t", SubmitBill.Code(BillTypeID), "@code", BillCode ?? "", "@cm", Comment ?? "", "@st", state ?? "").Tables[0];
        }
    }
}
