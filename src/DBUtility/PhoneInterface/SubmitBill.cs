using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Pushes phone bills (Belrator_BillIndex and its lines) to the accounting bill tables
    /// (BillIndex, BillDetail; the link is kept in Belrator_SubmitBill) and posts accounting
    /// bills to stock (GoodsStocks) and accounts (btype, atype). A bill whose type has audit
    /// steps is posted only once approved (view BillAuditState).
    /// </summary>
    public class SubmitBill
    {
        /// <summary>
        /// Stock direction of the lines of a bill type: 1 into the warehouse, -1 out of it. A
        /// transfer's lines leave KtypeId and a second set enters KtypeId2; a stock count's
        /// lines carry the difference to the counted quantity. Other types do not move stock.
        /// </summary>
        private static readonly Dictionary<int, int> StockSign = new Dictionary<int, int>
        {
            { 177, -1 }, { 179, 1 }, { 329, 1 }, { 331, -1 }, { 130, 1 }, { 131, -1 }, { 140, -1 }, { 141, 1 },
        };

        /// <summary>
        /// Account changes of a posted bill, as factors of its total and of the money paid:
        /// receivable (total, paid), payable (total, paid), and the paying account (paid).
        /// </summary>
        private static readonly Dictionary<int, int[]> AccountSign = new Dictionary<int, int[]>
        {
            { 177, new[] { 1, -1, 0, 0, 1 } }, { 179, new[] { -1, 1, 0, 0, -1 } },
            { 329, new[] { 0, 0, 1, -1, -1 } }, { 331, new[] { 0, 0, -1, 1, 1 } },
            { 442, new[] { 0, -1, 0, 0, 1 } }, { 443, new[] { 0, 0, 0, -1, -1 } },
        };

        /// <summary>
        /// SQL of the factor by which posting applies an account line of the bill type in column
        /// (the paying account's factor of AccountSign); 0 for a type that posting leaves alone.
        /// </summary>
        internal static string AccountDirection(string column)
        {
            string sql = "(case " + column;
            foreach (KeyValuePair<int, int[]> sign in AccountSign)
            {
                sql += " when " + sign.Key + " then " + sign.Value[4];
            }
            return sql + " else 0 end)";
        }

        /// <summary>
        /// The net price of a phone bill line in its unit, and its rate to the base unit.
        /// </summary>
        private const string Net = "coalesce(nullif(cast(PDADistPrice as real),0), cast(PDAPrice as real)*coalesce(nullif(cast(PDADiscount as real),0),1))";
        private const string Rate = "coalesce(nullif(cast(UintRate as real),0),1)";

        /// <summary>
        /// Draft lines of bill @v in the part posted: @part 0 all, -1 those leaving stock, 1 those entering it.
        /// </summary>
        private const string Lines = "d.Vchcode=@v and d.Draft=1 and (@part=0 or d.Qty*@part>0)";

        public bool YANHUOIsSubmitBill(string DbName, string BillNumberID, string Billtype)
        {
            return PushAndPost(DbName, BillNumberID, Billtype) == null;
        }

        public bool IsSubmitBill(string DbName, string BillNumberID, string Billtype, string editionname, string imageimage)
        {
            return Push(DbName, BillNumberID, Billtype, imageimage);
        }

        /// <summary>
        /// Sends a transfer: posts the lines that leave the source warehouse of bill oldvchcode
        /// (or of the bill pushed for billnumberid), and records the branch, the sender and the
        /// receiver (ReceiverId) given.
        /// </summary>
        public bool FZPosting(string DbName, string stypeid, string oldvchcode, string yanshouid, string etypeid, string editionname, string billnumberid)
        {
            string vchcode = string.IsNullOrEmpty(oldvchcode) ? Linked(DbName, billnumberid) : oldvchcode;
            if (Count(DbName, "select count(*) from BillIndex b where Vchcode=@v and VchType=140 and exists (select 1 from BillDetail d where d.Vchcode=b.Vchcode and d.Draft=1 and d.Qty<0)", "@v", vchcode) == 0
                || Post(DbName, vchcode, -1) != null)
            {
                return false;
            }
            SQLDBManger.getDbHelper(DbName).ExecuteSql("update BillIndex set STypeId=coalesce(nullif(@s,''),STypeId), EtypeId=coalesce(nullif(@e,''),EtypeId), ReceiverId=coalesce(nullif(@y,''),ReceiverId) where Vchcode=@v",
                "@s", stypeid ?? "", "@e", etypeid ?? "", "@y", yanshouid ?? "", "@v", vchcode);
            return true;
        }

        /// <summary>
        /// Receives a sent transfer: posts the lines that enter the target warehouse.
        /// </summary>
        public DataTable HHPosting(string DbName, string vchcode, string editionname)
        {
            if (Count(DbName, "select count(*) from BillIndex b where Vchcode=@v and VchType=140 and not exists (select 1 from BillDetail d where d.Vchcode=b.Vchcode and d.Draft=1 and d.Qty<0)", "@v", vchcode) == 0)
            {
                return Result("调拨单不存在或未发货");
            }
            return Result(Post(DbName, vchcode, 1));
        }

        public DataTable Posting(string DbName, string vchcode)
        {
            return Result(Post(DbName, vchcode, 0));
        }

        /// <summary>
        /// Pushes the phone transfer BILLNUMBERID when not yet pushed and posts it whole.
        /// </summary>
        public DataTable FZNETPosting(string DbName, string BILLNUMBERID)
        {
            return Result(PushAndPost(DbName, BILLNUMBERID, "140"));
        }

        /// <summary>
        /// Whether the warehouse holds the cargo location.
        /// </summary>
        public bool GetCargoCheckDaata(string DbName, string stockid, string klocationid)
        {
            return Count(DbName, "select count(*) from Cargo where KtypeId=@k and CargoID=@c", "@k", stockid, "@c", klocationid) > 0;
        }

        /// <summary>
        /// Whether the phone bill has been pushed.
        /// </summary>
        public bool GetDaata(string DbName, string DbNameid)
        {
            return Linked(DbName, DbNameid) != "";
        }

        /// <summary>
        /// Whether the phone bill has been pushed as a transfer and sent.
        /// </summary>
        public bool fzGetDaata(string DbName, string DbNameid)
        {
            return Count(DbName, "select count(*) from Belrator_SubmitBill s join BillIndex b on b.Vchcode=s.Vchcode where s.BillNumberID=@id and b.VchType=140 and exists (select 1 from BillDetail d where d.Vchcode=b.Vchcode and d.Draft=0 and d.Qty<0)", "@id", DbNameid) > 0;
        }

        /// <summary>
        /// Whether the employee is an auditor of the bill type (of audit type showReasonMx when given).
        /// </summary>
        public bool IsAuditingBill(string DbName, string OperatorETypeID, string BillIndexType, string showReasonMx)
        {
            return Count(DbName, "select count(*) from BillAuditStep where EtypeId=@e and VchType=@t and (@a='' or AudType=@a)",
                "@e", OperatorETypeID, "@t", Code(BillIndexType), "@a", showReasonMx ?? "") > 0;
        }

        /// <summary>
        /// The accounting bill (Vchcode) pushed for a phone bill; empty when none.
        /// </summary>
        public string GerVchcodeById(string DbName, string billnumberid)
        {
            return Linked(DbName, billnumberid);
        }

        private static string Linked(string DbName, string id)
        {
            object v = SQLDBManger.getDbHelper(DbName).GetSingle("select Vchcode from Belrator_SubmitBill where BillNumberID=@id", "@id", id ?? "");
            return v == null ? "" : v.ToString();
        }

        /// <summary>
        /// The code of a bill type given by code or by name.
        /// </summary>
        internal static string Code(string billtype)
        {
            string code = Billtype.GetBillTypeid(billtype, "");
            return code != "" ? code : (billtype ?? "").Trim();
        }

        /// <summary>
        /// The next bill code of a type and day: "type-yyyyMMdd-" and the number after the
        /// highest one that BillIndex holds, in 4 digits.
        /// </summary>
        internal static string NextBillCode(string DbName, string typeId, string date)
        {
            string prefix = typeId + "-" + date.Substring(0, Math.Min(10, date.Length)).Replace("-", "") + "-";
            object last = SQLDBManger.getDbHelper(DbName).GetSingle("select max(cast(substr(BillCode, length(@prefix) + 1) as integer)) from BillIndex where BillCode like @prefix || '%'", "@prefix", prefix);
            return prefix + (Convert.ToInt64(last ?? 0L) + 1).ToString("0000");
        }

        internal static long Count(string DbName, string sql, params object[] parms)
        {
            return Convert.ToInt64(SQLDBManger.getDbHelper(DbName).GetSingle(sql, parms));
        }

        private static DataRow Header(string DbName, string id)
        {
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query("select * from Belrator_BillIndex where BillNumberID=@id", "@id", id ?? "").Tables[0];
            return dt.Rows.Count == 0 ? null : dt.Rows[0];
        }

        private static string HeaderType(DataRow h)
        {
            string code = Code(h["BillTypeID"].ToString());
            return code != "" ? code : Code(h["BillType"].ToString());
        }

        private static double Number(object value)
        {
            double d;
            return double.TryParse(value.ToString(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) ? d : 0;
        }

        private static bool Exists(string DbName, string table, object id)
        {
            return Count(DbName, "select count(*) from " + table + " where typeId=@id and deleted=0", "@id", id.ToString()) > 0;
        }

        /// <summary>
        /// Whether a phone bill is complete and consistent: it exists and is of the type given
        /// (any when empty); a collection or payment names its customer, its account and the
        /// money; any other bill has lines, each of an existing product, a positive quantity
        /// (zero allowed in a stock count) and an existing warehouse; a customer named exists
        /// (and is required on sales and purchases); a transfer has a different target warehouse.
        /// </summary>
        internal static bool Check(string DbName, string billnumberid, string BillTypeID)
        {
            DataRow h = Header(DbName, billnumberid);
            string type = Code(BillTypeID);
            int t;
            if (h == null || (type != "" && type != HeaderType(h)) || !int.TryParse(HeaderType(h), out t))
            {
                return false;
            }
            bool customer = h["BTypeID_"].ToString() == "" ? !AccountSign.ContainsKey(t) : Exists(DbName, "btype", h["BTypeID_"]);
            if (t == 442 || t == 443)
            {
                return customer && Number(h["PayMoney"]) > 0 && Exists(DbName, "atype", h["PayATypeID_"]);
            }
            if (!customer || (t == 140 && (h["KTypeID2_"].ToString() == h["KTypeID_"].ToString() || !Exists(DbName, "stock", h["KTypeID2_"]))))
            {
                return false;
            }
            DataRow lines = SQLDBManger.getDbHelper(DbName).Query(
                "select count(*) N, coalesce(sum(case when p.typeId is null or k.typeId is null or cast(l.PDAQty as real) < 0 or (cast(l.PDAQty as real) = 0 and @t <> 141) then 1 else 0 end),0) Bad"
                + " from Belrator_BillIndex_List l left join ptype p on p.typeId=l.PTypeID_ and p.deleted=0"
                + " left join stock k on k.typeId=coalesce(nullif(l.KTypeID_,''),@k) and k.deleted=0 where l.BillNumberID=@id",
                "@t", t, "@k", h["KTypeID_"].ToString(), "@id", billnumberid).Tables[0].Rows[0];
            return Convert.ToInt64(lines["N"]) > 0 && Convert.ToInt64(lines["Bad"]) == 0;
        }

        /// <summary>
        /// Writes a checked, not yet pushed phone bill as a draft accounting bill in one
        /// transaction: the header (numbered type-date-sequence), the lines in base units with
        /// their stock sign, and a line for the money paid on the paying account.
        /// </summary>
        private static bool Push(string DbName, string id, string billtype, string image)
        {
            DataRow h = Header(DbName, id);
            if (h == null || Linked(DbName, id) != "" || !Check(DbName, id, billtype))
            {
                return false;
            }
            int t = int.Parse(HeaderType(h));
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            string date = h["BillDate"].ToString() != "" ? h["BillDate"].ToString() : DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
            double paid = h["PayATypeID_"].ToString() != "" ? Number(h["PayMoney"]) : 0;
            double total = t == 442 || t == 443 ? paid
                : Convert.ToDouble(db.GetSingle("select coalesce(sum(cast(PDAQty as real)*" + Net + "),0) from Belrator_BillIndex_List where BillNumberID=@id", "@id", id)) - Number(h["PreferenceMoney"]);
            object[] p =
            {
                "@id", id, "@t", t, "@date", date, "@b", h["BTypeID_"].ToString(), "@e", h["ETypeID_"].ToString(),
                "@k", h["KTypeID_"].ToString(), "@k2", h["KTypeID2_"].ToString(), "@d", h["DTypeID_"].ToString(),
                "@total", total, "@c", h["Comment"].ToString(), "@img", image ?? "", "@a", h["PayATypeID_"].ToString(), "@paid", paid,
                "@code", NextBillCode(DbName, t.ToString(), date),
            };
            List<(string, object[])> st = new List<(string, object[])>
            {
                ("insert into BillIndex (BillDate, BillCode, VchType, BtypeId, EtypeId, KtypeId, KtypeId2, DtypeId, STypeId, Total, Comment, Draft)"
                    + " select @date, @code,"
                    + " @t, @b, @e, @k, @k2, @d, coalesce((select STypeId from stock where typeId=@k),''), @total, @c, 1", p),
                ("insert into Belrator_SubmitBill (BillNumberID, Vchcode, Image, SubmitDate) values (@id, last_insert_rowid(), @img, datetime('now','localtime'))", p),
            };
            if (t != 442 && t != 443)
            {
                int sign = StockSign.ContainsKey(t) ? StockSign[t] : 1;
                st.Add((LineInsert("coalesce(nullif(KTypeID_,''),@k)", sign), p));
                if (t == 140)
                {
                    st.Add((LineInsert("coalesce(nullif(KTypeID2_,''),@k2)", 1), p));
                }
            }
            if (paid != 0)
            {
                st.Add(("insert into BillDetail (Vchcode, VchType, BillDate, AtypeId, BtypeId, EtypeId, Total)"
                    + " select Vchcode, @t, @date, @a, @b, @e, @paid from Belrator_SubmitBill where BillNumberID=@id", p));
            }
            db.ExecuteSqlTran(st.ToArray());
            return true;
        }

        /// <summary>
        /// The insert of a phone bill's lines into warehouse K with a stock sign; a stock count
        /// stores the difference between the counted and the current quantity.
        /// </summary>
        private static string LineInsert(string k, int sign)
        {
            return "insert into BillDetail (Vchcode, VchType, BillDate, PtypeId, KtypeId, BtypeId, EtypeId, UnitId, Qty, Price, Discount, Total, Comment)"
                + " select s.Vchcode, @t, @date, x.P, x.K, @b, @e, x.U, " + sign + "*x.Q - (case when @t=141 then coalesce((select g.Qty from GoodsStocks g where g.KtypeId=x.K and g.PtypeId=x.P and g.JobNumber=''),0) else 0 end),"
                + " x.Net/x.R, x.Dis, x.N*x.Net, x.C from Belrator_SubmitBill s,"
                + " (select Num, PTypeID_ P, " + k + " K, coalesce(nullif(cast(UnitID_ as integer),0),1) U, cast(PDAQty as real) N, " + Rate + " R,"
                + " cast(PDAQty as real)*" + Rate + " Q, coalesce(nullif(cast(PDADiscount as real),0),1) Dis, " + Net + " Net, Comment C"
                + " from Belrator_BillIndex_List where BillNumberID=@id) x where s.BillNumberID=@id order by x.Num";
        }

        private static string PushAndPost(string DbName, string id, string billtype)
        {
            if (Linked(DbName, id) == "" && !Push(DbName, id, billtype, ""))
            {
                return "单据数据不完整";
            }
            return Post(DbName, Linked(DbName, id), 0);
        }

        /// <summary>
        /// Posts the draft lines of a part of an approved bill in one transaction: refused when
        /// a warehouse lacks the stock that lines take out. Lines taking stock out cost the
        /// stock's average price; lines putting it in cost their price, else the cost of the
        /// same product leaving in the bill (a transfer), else the stock's or product's cost.
        /// When no draft line is left the bill is posted and its accounts change. Returns the
        /// reason of a refusal, or null.
        /// </summary>
        private static string Post(string DbName, string vchcode, int part)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            DataTable bill = db.Query("select b.VchType, b.BtypeId, b.Total, s.AudState from BillIndex b join BillAuditState s on s.Vchcode=b.Vchcode where b.Vchcode=@v and b.Draft=1 and b.RedWord=0", "@v", vchcode ?? "").Tables[0];
            if (bill.Rows.Count == 0)
            {
                return "单据不存在或已过账";
            }
            if (bill.Rows[0]["AudState"].ToString() != "1")
            {
                return "单据未审核";
            }
            int t = Convert.ToInt32(bill.Rows[0]["VchType"]);
            object[] p = { "@v", vchcode, "@part", part };
            List<(string, object[])> st = new List<(string, object[])>();
            if (StockSign.ContainsKey(t))
            {
                DataTable lacking = db.Query("select n.PtypeId from (select d.KtypeId, d.PtypeId, d.JobNumber, -sum(d.Qty) Need from BillDetail d where " + Lines
                    + " and d.PtypeId<>'' and d.Qty<0 group by d.KtypeId, d.PtypeId, d.JobNumber) n"
                    + " where n.Need > coalesce((select g.Qty from GoodsStocks g where g.KtypeId=n.KtypeId and g.PtypeId=n.PtypeId and g.JobNumber=n.JobNumber),0)", p).Tables[0];
                if (lacking.Rows.Count > 0)
                {
                    List<string> ids = new List<string>();
                    foreach (DataRow row in lacking.Rows) ids.Add(row["PtypeId"].ToString());
                    return "库存不足:" + string.Join(",", ids);
                }
                const string Stock = "g.KtypeId=d.KtypeId and g.PtypeId=d.PtypeId and g.JobNumber=d.JobNumber";
                const string Cost = "(select p.CostPrice from ptype p where p.typeId=d.PtypeId)";
                st.Add(("insert or ignore into GoodsStocks (KtypeId, PtypeId, JobNumber) select distinct d.KtypeId, d.PtypeId, d.JobNumber from BillDetail d where " + Lines + " and d.PtypeId<>''", p));
                st.Add(("update BillDetail as d set CostPrice=coalesce((select g.Price from GoodsStocks g where " + Stock + " and g.Qty>0), " + Cost + ", 0) where " + Lines + " and d.PtypeId<>'' and d.Qty<0", p));
                st.Add(("update BillDetail as d set CostPrice=case when d.Price>0 then d.Price else coalesce((select o.CostPrice from BillDetail o where o.Vchcode=d.Vchcode and o.PtypeId=d.PtypeId and o.Qty<0 and o.CostPrice>0),"
                    + " (select g.Price from GoodsStocks g where " + Stock + " and g.Qty>0), " + Cost + ", 0) end where " + Lines + " and d.PtypeId<>'' and d.Qty>0", p));
                string mine = " from BillDetail d where " + Lines + " and d.KtypeId=GoodsStocks.KtypeId and d.PtypeId=GoodsStocks.PtypeId and d.JobNumber=GoodsStocks.JobNumber";
                st.Add(("update GoodsStocks set Qty=Qty+(select sum(d.Qty)" + mine + "), Total=Total+(select sum(d.Qty*d.CostPrice)" + mine + ") where exists (select 1" + mine + ")", p));
                st.Add(("update GoodsStocks set Price=case when Qty<>0 then Total/Qty else Price end where exists (select 1" + mine + ")", p));
            }
            long left = Count(DbName, "select count(*) from BillDetail d where d.Vchcode=@v and d.Draft=1 and not (@part=0 or d.Qty*@part>0)", p);
            st.Add(("update BillDetail as d set Draft=0 where " + Lines, p));
            if (left == 0)
            {
                st.Add(("update BillIndex set Draft=0 where Vchcode=@v", p));
                int[] a;
                if (AccountSign.TryGetValue(t, out a))
                {
                    double total = Convert.ToDouble(bill.Rows[0]["Total"]);
                    double paid = Convert.ToDouble(db.GetSingle("select coalesce(sum(Total),0) from BillDetail where Vchcode=@v and AtypeId<>''", p));
                    st.Add(("update btype set ArTotal=ArTotal+@ar, ApTotal=ApTotal+@ap where typeId=@b",
                        new object[] { "@ar", a[0] * total + a[1] * paid, "@ap", a[2] * total + a[3] * paid, "@b", bill.Rows[0]["BtypeId"].ToString() }));
                    st.Add(("update atype set Total=Total+@c*(select sum(d.Total) from BillDetail d where d.Vchcode=@v and d.AtypeId=atype.typeId) where typeId in (select AtypeId from BillDetail where Vchcode=@v)",
                        new object[] { "@c", a[4], "@v", vchcode }));
                }
            }
            db.ExecuteSqlTran(st.ToArray());
            return null;
        }

        /// <summary>
        /// A posting's result: Result "0" posted, "1" refused, with the message.
        /// </summary>
        private static DataTable Result(string refusal)
        {
            DataTable dt = new DataTable();
            dt.Columns.Add("Result", typeof(string));
            dt.Columns.Add("Message", typeof(string));
            dt.Rows.Add(refusal == null ? "0" : "1", refusal ?? "过账成功");
            return dt;
        }
    }
}
