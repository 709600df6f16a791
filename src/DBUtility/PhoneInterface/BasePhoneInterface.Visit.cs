using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Visit plans and routes (Belrator_VisitPlan with its customers in Belrator_VisitPlan_List;
    /// a plan covers BeginDate to EndDate and belongs to a login, whose employee is
    /// Belrator_User.ETypeID), and customer follow-up notes (Belrator_BTypeNote). A planned
    /// customer is visited when the employee checked in there (Belrator_Signing) within the plan.
    /// </summary>
    public partial class BasePhoneInterface
    {
        private const string PlanRows = " from Belrator_VisitPlan p join Belrator_VisitPlan_List l on l.BillNumberID=p.BillNumberID " +
            "left join Belrator_User u on u.LoginID=p.LoginID left join employee e on e.typeId=u.ETypeID left join btype b on b.typeId=l.BTypeID " +
            "left join Belrator_Signing s on s.SignID=(select max(SignID) from Belrator_Signing where EmployeeID=u.ETypeID and BtypeId=l.BTypeID and date(Time) between p.BeginDate and p.EndDate) ";

        /// <summary>
        /// The plans (date and employee) that hold the customer; every plan when Btypeid is empty.
        /// </summary>
        public DataTable GetBaiFangData(string DbName, string EditionName, string Btypeid)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select distinct p.BillDate Billdate, ifnull(u.ETypeID, '') ETypeID, ifnull(e.FullName, '') Efullname" + PlanRows +
                "where (@b='' or l.BTypeID=@b) order by p.BillDate desc, ETypeID", "@b", Btypeid ?? "").Tables[0];
        }

        /// <summary>
        /// The customer's posted sale (XSCK) and sale order (XSDD) product lines over the dates.
        /// </summary>
        public DataTable GetBaiFangSaleReport(string DbName, string Btypeid, string begindate, string enddate)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select i.Vchcode, i.BillCode Number, case i.VchType when 177 then 'XSCK' else 'XSDD' end BillType, case i.VchType when 177 then @n177 else @n176 end BillTypename, " +
                "abs(d.Qty) Qty, d.Price, abs(d.Total) Total, i.BillDate Billdate, i.BtypeId BTypeID, d.PtypeId PtypeID, ifnull(pt.FullName, '') PfullName, ifnull(b.FullName, '') Bfullname " +
                "from BillIndex i join BillDetail d on d.Vchcode=i.Vchcode left join ptype pt on pt.typeId=d.PtypeId left join btype b on b.typeId=i.BtypeId " +
                "where i.VchType in (177, 176) and i.Draft=0 and i.RedWord=0 and d.PtypeId <> '' and (@b='' or i.BtypeId=@b) and date(i.BillDate) between date(@begin) and date(@end) order by i.BillDate, i.Vchcode, d.DetailId",
                "@n177", Billtype.GetBillType("", "177"), "@n176", Billtype.GetBillType("", "176"), "@b", Btypeid ?? "", "@begin", begindate, "@end", enddate).Tables[0];
        }

        /// <summary>
        /// Customer details. ARTotal is the receivable now; Total the receivable before the posted
        /// sales (177), sale returns (179) and collections (442), with the money paid on a sale or
        /// return itself.
        /// </summary>
        public DataTable GetBaiFangCusinfo(string DbName, string Btypeid)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select row_number() over (order by b.typeId) Sort, b.typeId BTypeID, b.FullName Bfullname, b.Address CompanyAddress, b.Tel, ifnull(c.FullName, '') Typefullname, " +
                "b.ArTotal ARTotal, b.Person, b.Tel LinkerTel, b.ArTotal - ifnull((select sum(case VchType when 442 then -Total else (case VchType when 177 then 1 else -1 end) * (Total - (select ifnull(sum(d.Total), 0) from BillDetail d where d.Vchcode=i.Vchcode and d.AtypeId<>'')) end) from BillIndex i where BtypeId=b.typeId and VchType in (177, 179, 442) and Draft=0 and RedWord=0), 0) Total " +
                "from btype b left join btype c on c.typeId=b.ParId where b.deleted=0 and (@b='' or b.typeId=@b)", "@b", Btypeid ?? "").Tables[0];
        }

        /// <summary>
        /// The employee's visit rate by plan date: Finish is the percent of planned customers visited.
        /// </summary>
        public DataTable GetBaiFangLv(string DbName, string eid, string bdate, string edate)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select ifnull(u.ETypeID, '') ETypeID, ifnull(e.FullName, '') ETypeName, round(100.0 * count(s.SignID) / count(*), 2) Finish, p.BillDate BillDate" + PlanRows +
                "where date(p.BillDate) between date(@b) and date(@e) and (@eid='' or u.ETypeID=@eid) group by u.ETypeID, p.BillDate order by p.BillDate, u.ETypeID",
                "@b", bdate, "@e", edate, "@eid", eid ?? "").Tables[0];
        }

        public DataTable JsonGetXuBaifang(string DbName, string ename, string bdate, string edate)
        {
            return PlannedCustomers(DbName, ename, bdate, edate, "s.SignID is null and p.EndDate>=date('now','localtime')");
        }

        public DataTable JsonGetXuyifang(string DbName, string ename, string bdate, string edate)
        {
            return PlannedCustomers(DbName, ename, bdate, edate, "s.SignID is not null");
        }

        public DataTable JsonGetWeifang(string DbName, string ename, string bdate, string edate)
        {
            return PlannedCustomers(DbName, ename, bdate, edate, "s.SignID is null and p.EndDate<date('now','localtime')");
        }

        public DataTable JsonGetGuihua(string DbName, string ename, string bdate, string edate)
        {
            return PlannedCustomers(DbName, ename, bdate, edate, "1=1");
        }

        /// <summary>
        /// The customers of the plans over the dates of one employee (by employee or login id;
        /// all when empty) that meet the state condition, with their latest check-in.
        /// </summary>
        private static DataTable PlannedCustomers(string DbName, string ename, string bdate, string edate, string state)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select l.BTypeID, ifnull(b.FullName, '') BTypeName, ifnull(b.Address, '') Address, ifnull(s.Address, '') QiandaoAddress, ifnull(s.Time, '') QiandaoDate, " +
                "ifnull(u.ETypeID, '') LodeId, ifnull(e.FullName, '') LodeName, p.LoginID LodelLoginId, p.LoginName LodeLoginName" + PlanRows +
                "where p.BeginDate<=date(@e) and p.EndDate>=date(@b) and (@n='' or p.LoginID=@n or u.ETypeID=@n) and " + state + " order by p.BeginDate, p.BillNumberID, l.Sort",
                "@b", bdate, "@e", edate, "@n", ename ?? "").Tables[0];
        }

        /// <summary>
        /// Submits a day's visit plan with its customers.
        /// </summary>
        public string VisitPlan(string DbName, string LoginID, string LoginName, string BillDate, string BillNumberID, string Name, string Comment, List<Model.JsonClass.VisitPlan> VisitPlan)
        {
            return AddPlan(DbName, BillNumberID, LoginID, LoginName, BillDate, BillDate, BillDate, Name, Comment,
                (VisitPlan ?? new List<Model.JsonClass.VisitPlan>()).Select(c => (c.BTypeID, c.Sort, c.Comment)));
        }

        /// <summary>
        /// Adds a visit route of the user from begindate to enddate with its customers.
        /// </summary>
        public string AddBTypeVisit(string DbName, string begindate, string enddate, string BillDate, string BillNumberID, string UserID, string UserName, List<Model.JsonClass.AddBTypeVisitLisit> Visitplan)
        {
            return AddPlan(DbName, BillNumberID, UserID, UserName, BillDate, begindate, enddate, "", "",
                (Visitplan ?? new List<Model.JsonClass.AddBTypeVisitLisit>()).Select(c => (c.BTypeID, c.Sort, c.Comment)));
        }

        /// <summary>
        /// Writes a plan and its customers in one transaction; refused for a number already used
        /// or an empty customer list.
        /// </summary>
        private static string AddPlan(string DbName, string BillNumberID, string LoginID, string LoginName, string BillDate, string begin, string end, string Name, string Comment, IEnumerable<(string BTypeID, int Sort, string Comment)> customers)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            List<(string Sql, object[] Parms)> statements = new List<(string Sql, object[] Parms)>
            {
                ("insert into Belrator_VisitPlan (BillNumberID, LoginID, LoginName, BillDate, BeginDate, EndDate, Name, Comment) values (@n, @l, @ln, @d, date(@b), date(@e), @name, @c)",
                    new object[] { "@n", BillNumberID, "@l", LoginID, "@ln", LoginName ?? "", "@d", BillDate, "@b", begin, "@e", end, "@name", Name ?? "", "@c", Comment ?? "" })
            };
            foreach ((string BTypeID, int Sort, string Comment) c in customers)
            {
                statements.Add(("insert into Belrator_VisitPlan_List (BillNumberID, BTypeID, Sort, Comment) values (@n, @b, @s, @c)", new object[] { "@n", BillNumberID, "@b", c.BTypeID, "@s", c.Sort, "@c", c.Comment ?? "" }));
            }
            if (statements.Count == 1)
            {
                return "没有客户";
            }
            if (db.GetSingle("select 1 from Belrator_VisitPlan where BillNumberID=@n", "@n", BillNumberID) != null)
            {
                return "单号已存在";
            }
            db.ExecuteSqlTran(statements.ToArray());
            return "提交成功";
        }

        /// <summary>
        /// The customers on the user's routes that cover today, filtered by ConditionType: "1" name,
        /// "2" code, "3" contact or phone, else any of them (all when Condition is empty).
        /// </summary>
        public DataTable GetWeiBTypeVisitList(string DbName, string LoginID, string ConditionType, string Condition)
        {
            string match = ConditionType == "1" ? "b.FullName like @like"
                : ConditionType == "2" ? "b.UserCode like @like"
                : ConditionType == "3" ? "(b.Person like @like or b.Tel like @like)"
                : "(b.FullName like @like or b.UserCode like @like or b.Person like @like or b.Tel like @like)";
            return SQLDBManger.getDbHelper(DbName).Query("select l.BTypeID, l.Sort, ifnull(b.UserCode, '') BTypeCode, ifnull(b.FullName, '') BTypeName, ifnull(b.Person, '') Person, ifnull(b.Tel, '') Tel, ifnull(b.Tel, '') MoPhone, " +
                "ifnull(b.Address, '') Address, b.Longitude, b.Latitude, l.Comment, ifnull(u.ETypeID, '') LodeId" + PlanRows +
                "where p.LoginID=@l and date('now','localtime') between p.BeginDate and p.EndDate and (@c='' or " + match + ") order by p.BeginDate, l.Sort",
                "@l", LoginID, "@c", Condition ?? "", "@like", "%" + Condition + "%").Tables[0];
        }

        /// <summary>
        /// Follow-up notes over the dates, by customer, state and writer (each empty for all).
        /// </summary>
        public DataTable LookBTypeNote(string DbName, string LoginID, string BTypeID, string BeginDate, string EndDate, string State, string UserID)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select n.NoteID, n.UserID, n.UserName, n.BTypeID, ifnull(b.FullName, '') BTypeName, n.NoteDate, n.Content, n.State, n.CompleteDate, n.UserID2, n.UserName2 " +
                "from Belrator_BTypeNote n left join btype b on b.typeId=n.BTypeID where date(n.NoteDate) between date(@b) and date(@e) and (@bt='' or n.BTypeID=@bt) and (@s='' or n.State=@s) and (@u='' or n.UserID=@u) order by n.NoteDate desc, n.NoteID desc",
                "@b", BeginDate, "@e", EndDate, "@bt", BTypeID ?? "", "@s", State ?? "", "@u", UserID ?? "").Tables[0];
        }

        /// <summary>
        /// Adds an open note (State "0") of the user; false when LoginID is no user.
        /// </summary>
        public bool InsertData(string DbName, string LoginID, string BtypeId, string Content, string Comment)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("insert into Belrator_BTypeNote (UserID, UserName, BTypeID, NoteDate, Content, Comment, State) select LoginID, UserName, @b, @d, @c, @m, '0' from Belrator_User where LoginID=@l",
                "@b", BtypeId, "@d", Now(), "@c", Content ?? "", "@m", Comment ?? "", "@l", LoginID) > 0;
        }

        /// <summary>
        /// Closes an open note (State "1") by the user with a comment; false when none is open.
        /// </summary>
        public bool FinishData(string DbName, string LoginID, string NoteID, string Comment)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_BTypeNote set State='1', CompleteDate=@d, UserID2=@l, UserName2=ifnull((select UserName from Belrator_User where LoginID=@l), ''), FinishComment=@m where NoteID=@n and State='0'",
                "@d", Now(), "@l", LoginID, "@m", Comment ?? "", "@n", NoteID) > 0;
        }
    }
}
