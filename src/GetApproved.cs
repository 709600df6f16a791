/*
 * Each public method gets a BasePhoneInterface for the given edition name, maps the caller's bill
 * type through DBUtility.Billtype.GetBillTypeid, and then queries that interface. When the mapped
 * id trims to empty, the raw value is used instead. GetData, IsSplit and IsAndits turn the
 * returned DataTable into lists of nested string-only classes and keep at most the first 18 rows.
 * IsNoApproved and IsApproved convert every row and choose columns per edition group in a switch.
 * IsReview and IsAudit forward to the interface and return its bool unchanged. No state is kept
 * between calls: each method fetches its own interface object and builds its own table and list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields, so results depend only on the arguments and on what the interface returns;
    /// the nested classes are the only data handed back.
    /// </summary>
    public class GetApproved
    {
        public GetApproved()
        {
        }

        /// <summary>
        /// Returns the approval rows for one bill, each turned into a GetDataList holding the date,
        /// an audit label, the employee id and name, and the audit reason. DbName, STypeID_,
        /// Etypeid and Billid go unchanged to GetBillDateorPerson; only billtypeid is mapped for
        /// the edition first. An empty table gives an empty list.
        /// </summary>
        public List<GetDataList> GetData(string DbName, string STypeID_, string editionname, string billtypeid, string Etypeid, string Billid)
        {
            // The edition name picks which interface implementation answers the query, and all
            // data below comes from it.
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);

            List<GetDataList> MXlist = new List<GetDataList>();
            DataTable dt = new DataTable();
            dt = DBUtility.ConstObject.DTablenull;
            // Translate the caller's bill type into the id this edition uses. If the result trims
            // to empty, for example "  ", billtypeid is passed on unchanged.
            string BillType = DBUtility.Billtype.GetBillTypeid(billtypeid, editionname);
            if (string.IsNullOrEmpty(BillType.Trim()))
            {
                BillType = billtypeid;
            }
            // Copy() gives this method its own DataTable with the same columns and rows, so the
            // loop below reads a table that the interface's returned object does not share.
            dt = BasePhoneInter.GetBillDateorPerson(DbName, STypeID_, BillType, Etypeid, Billid).Copy();
            int length = dt.Rows.Count;
            // pageNo is fixed at 1, so the first branch sets start to 0 and end to 20 - 2 = 18,
            // which reads rows 0 to 17. The else branch would give start 18 and end 38 for pageNo
            // 2.
            int pageNo = 1;
            int start;
            int end;
            if (pageNo == 1)
            {
                start = 0;
                end = 20 - 2;
            }
            else
            {
                start = 20 * (pageNo - 1) - 1 - 1;
                end = 20 * pageNo - 1 - 1;
            }
            // A row count is never negative, so with start 0 the list is not returned early. end
            // is clamped to the row count: 5 rows give 5 items, 30 rows give 18, and an empty
            // table gives none.
            if (start > length)
            {

                return MXlist;
            }
            else if (end > length) { end = length; }

            // Runs from start up to but not including end, so items keep the table's row order.
            for (int i = start; i < end; i++)
            {
                string AudState = "";
                // An AudState cell that is exactly "1" after trimming gets "审核". Any other value
                // gets "禁审", including an empty or DBNull cell, because DBNull.ToString() is an
                // empty string.
                if (dt.Rows[i]["AudState"].ToString().Trim() == "1")
                {
                    AudState = "审核";
                }
                else
                {
                    AudState = "禁审";
                }

                // Every column named here must exist in the table, otherwise the DataRow indexer
                // throws. The FullName cell is stored in EFullName.
                MXlist.Add(new GetDataList()
                {
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    Audstate = AudState,
                    ETypeid = dt.Rows[i]["ETypeid"].ToString().Trim(),
                    EFullName = dt.Rows[i]["FullName"].ToString().Trim(),
                    AuditReson = dt.Rows[i]["AuditReson"].ToString().Trim()

                });
            }

            return MXlist;
        }

        /// <summary>
        /// Holds one GetData row. Every value is the trimmed text of a cell, except Audstate, which
        /// holds one of the two labels.
        /// </summary>
        public class GetDataList
        {
            public GetDataList()
            {
            }
            public string BillDate { get; set; }
            public string Audstate { get; set; }
            public string ETypeid { get; set; }
            public string EFullName { get; set; }
            public string AuditReson { get; set; }
        }


        /// <summary>
        /// Returns BillDate and FullName pairs from GetSplit, at most 18 of them, using the same
        /// fixed first-page window as GetData. The name argument both picks the interface and
        /// chooses how rows are mapped. A name that matches no case label adds nothing, so the list
        /// stays empty. jj goes to GetSplit untouched.
        /// </summary>
        public List<Split> IsSplit(string DbName, string STypeID_, string name, string OperatorId, string BillNumberId, string BillIndexType, string jj)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(name);
            List<Split> MXlist = new List<Split>();
            DataTable dt = new DataTable();
            dt = DBUtility.ConstObject.DTablenull;

            // Same fallback as GetData: the raw BillIndexType is used when the mapped id trims to
            // empty.
            string BillTypeParameta = DBUtility.Billtype.GetBillTypeid(BillIndexType, name);
            if (string.IsNullOrEmpty(BillTypeParameta.Trim()))
            {
                BillTypeParameta = BillIndexType;
            }
            dt = BasePhoneInter.GetSplit(DbName, STypeID_, OperatorId, BillNumberId, BillTypeParameta, jj).Copy();
            int length = dt.Rows.Count;
            // First page only: rows 0 to 17 at most, with end cut down to the row count below.
            int pageNo = 1;
            int start;
            int end;
            if (pageNo == 1)
            {
                start = 0;
                end = 20 - 2;
            }
            else
            {
                start = 20 * (pageNo - 1) - 1 - 1;
                end = 20 * pageNo - 1 - 1;
            }

            if (start > length)
            {

                return MXlist;
            }
            else if (end > length) { end = length; }
            for (int i = start; i < end; i++)
            {

                // The switch runs once per row, but name does not change inside the loop, so every
                // row takes the same case.
                switch (name)
                {
                    #region Hhjt || TianYiZj || Dqzt || JhHl || Dqal || Wlmkljh || Yzbw || Whdt || Lszs

                    case DBUtility.PhoneInterfaceConst.Hhjt:
                    case DBUtility.PhoneInterfaceConst.TianYiZj:
                    case DBUtility.PhoneInterfaceConst.Dqzt:
                    case DBUtility.PhoneInterfaceConst.JhHl:
                    case DBUtility.PhoneInterfaceConst.Dqal:
                    case DBUtility.PhoneInterfaceConst.Wlmkljh:
                    case DBUtility.PhoneInterfaceConst.Yzbw:
                    case DBUtility.PhoneInterfaceConst.Whdt:
                    case DBUtility.PhoneInterfaceConst.Lszs:
                        MXlist.Add(new Split()
                        {
                            BillDate = dt.Rows[i]["BillDate"].ToString().Trim(), //日期
                            FullName = dt.Rows[i]["FullName"].ToString().Trim()//开单人
                        });

                        break;

                    #endregion

                    #region Dfsht || Dfwc || ZHXTY || Cqyks || Wsw
                    
                    // This group maps rows exactly like the group above, reading the BillDate and
                    // FullName cells.
                    case DBUtility.PhoneInterfaceConst.Dfsht:
                    case DBUtility.PhoneInterfaceConst.Dfwc:
                    case DBUtility.PhoneInterfaceConst.ZHXTY:
                    case DBUtility.PhoneInterfaceConst.Cqyks:
                    case DBUtility.PhoneInterfaceConst.Wsw:
                        MXlist.Add(new Split()
                        {
                            BillDate = dt.Rows[i]["BillDate"].ToString().Trim(), //日期
                            FullName = dt.Rows[i]["FullName"].ToString().Trim()//开单人
                        });


                        break;

                    #endregion

                    #region Jlkm || ZXXZDf || Xianyang

                    case DBUtility.PhoneInterfaceConst.Jlkm:
                    case DBUtility.PhoneInterfaceConst.ZXXZDf:
                    case DBUtility.PhoneInterfaceConst.Xianyang:
                        // These editions ignore the table's BillDate. Each item gets the current
                        // local time formatted by DateTime.ToString under the thread's culture,
                        // read again for every row.
                        string now = DateTime.Now.ToString();
                        MXlist.Add(new Split()
                        {
                            BillDate = now, //日期
                            FullName = dt.Rows[i]["FullName"].ToString().Trim()//开单人
                        });
                        break;

                    #endregion
                }

            }

            return MXlist;

        }

        /// <summary>
        /// Result item for IsSplit: a date text and a full name.
        /// </summary>
        public class Split
        {
            public Split()
            {
            }
            public string BillDate { get; set; }

            public string FullName { get; set; }
        }

        /// <summary>
        /// Returns AuditReason and Auditing pairs from the interface's IsAndits query for one bill.
        /// It uses the same bill type fallback and 18-row first-page window as GetData. The row
        /// mapping does not depend on the edition.
        /// </summary>
        public List<Andits> IsAndits(string DbName, string STypeID_, string editionname, string OperatorId, string BillNumberId, string BillIndexType)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<Andits> MXlist = new List<Andits>();
            DataTable dt = new DataTable();
            dt = DBUtility.ConstObject.DTablenull;
            string BillType = DBUtility.Billtype.GetBillTypeid(BillIndexType, editionname);
            if (string.IsNullOrEmpty(BillType.Trim()))
            {
                BillType = BillIndexType;
            }
            // Copy keeps the loop working on a table owned by this method.
            dt = BasePhoneInter.IsAndits(DbName, STypeID_, OperatorId, BillNumberId, BillType).Copy();
            int length = dt.Rows.Count;
            int pageNo = 1;
            int start;
            int end;
            if (pageNo == 1)
            {
                start = 0;
                end = 20 - 2;

            }
            else
            {
                start = 20 * (pageNo - 1) - 1 - 1;
                end = 20 * pageNo - 1 - 1;
            }
            if (start > length)
            {

                return MXlist;
            }
            else if (end > length) { end = length; }

            // The table needs both the AuditReason and Auditing columns, or the indexer throws.
            // AuditReason is stored as Reason.
            for (int i = start; i < end; i++)
            {
                MXlist.Add(new Andits()
                {
                    Reason = dt.Rows[i]["AuditReason"].ToString().Trim(),
                    Auditing = dt.Rows[i]["Auditing"].ToString().Trim()
                });
            }

            return MXlist;

        }

        /// <summary>
        /// Result item for IsAndits: the trimmed audit reason and auditing cell texts.
        /// </summary>
        public class Andits
        {
            public Andits()
            {
            }
            public string Reason { get; set; }
            public string Auditing { get; set; }
        }

        /// <summary>
        /// Submits a review decision for one bill. After the bill type mapping, every argument
        /// except editionname and BillIndexType goes unchanged to GetReview, and its bool is
        /// returned as is. Nothing is caught here, so an exception from the interface reaches the
        /// caller.
        /// </summary>
        public bool IsReview(string DbName, string STypeID_, string editionname,string OperatorId, string nBillID, string AudStat, string AudExplain, string BillIndexType, string strReturnBillCode)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);

            string billTypeId = DBUtility.Billtype.GetBillTypeid(BillIndexType, editionname);
            if (string.IsNullOrEmpty(billTypeId.Trim()))
            {
                billTypeId = BillIndexType;
            }
           
            // AudStat, AudExplain and strReturnBillCode are handed over exactly as received.
            return BasePhoneInter.GetReview(DbName, STypeID_,OperatorId, nBillID, AudStat, AudExplain, billTypeId, strReturnBillCode);
        }

        /// <summary>
        /// Asks the interface's IsAudit for one bill and operator. Here the parameter named
        /// BillType is the value that gets mapped, and the mapped result is kept in a local named
        /// BillIndexType before being passed on.
        /// </summary>
        public bool IsAudit(string DbName, string STypeID_, string name, string OperatorId, string BillNumberId, string BillType)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(name);

            string BillIndexType = DBUtility.Billtype.GetBillTypeid(BillType, name);
            if (string.IsNullOrEmpty(BillIndexType.Trim()))
            {
                BillIndexType = BillType;
            }
            // The interface's answer is returned unchanged, and any exception it raises is not
            // caught.
            return BasePhoneInter.IsAudit(DbName, STypeID_,OperatorId, BillNumberId, BillIndexType);
        }


        /// <summary>
        /// Lists bills from the interface's IsNoApproved query, filtered by date range, bill code,
        /// bill type, comment and AudState. Every row is converted, with no 18-row limit. The
        /// edition group decides which columns feed which NoApproved properties. Editions outside
        /// the switch produce no items, and properties a group does not set stay null.
        /// </summary>
        public List<NoApproved> IsNoApproved(string DbName, string STypeID_, string editionname, string OperatorId, string StartDate, string EndDate, string BillCode, string BillTypeID, string Comment, string AudState)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<NoApproved> MXlist = new List<NoApproved>();
            DataTable dt = new DataTable();
            dt = DBUtility.ConstObject.DTablenull;
           
            string  BILLTYPE = DBUtility.Billtype.GetBillTypeid(BillTypeID, editionname);
            if (string.IsNullOrEmpty(BILLTYPE.Trim()))
            {
                if ((object)BillTypeID == DBUtility.ConstObject.DTablenull)
                { BillTypeID = ""; }
                BILLTYPE = BillTypeID;
            }
    
            // Unlike the first three queries, this table is not copied, so the column added below
            // goes into the table the interface returned. This query is the only one that also
            // receives editionname.
            dt = BasePhoneInter.IsNoApproved(DbName, STypeID_, editionname, OperatorId, StartDate, EndDate, BillCode, BILLTYPE, Comment, AudState);
            int length = dt.Rows.Count;
               // Makes sure a Comment column exists before the loop, because every case group
               // reads that cell and a missing column would make the indexer throw. A newly added
               // column holds DBNull in each row, which becomes an empty string.
               if (!dt.Columns.Contains("Comment"))
            {
                dt.Columns.Add("Comment", typeof(System.String));
            }
            // length was read before the column was added; adding a column does not change the row
            // count, so the loop still covers every row.
            for (int i = 0; i < length; i++)
            {
                string BillType;
                // The groups differ in which columns they read (BillID versus BillNumberID,
                // BillTypeName versus BillType, Efullname versus InvestName) and in how AudType is
                // filled.
                switch (editionname)
                {

                    #region Hhjt || TianYiZj || Dqzt

                    case DBUtility.PhoneInterfaceConst.Hhjt:
                    case DBUtility.PhoneInterfaceConst.TianYiZj:
                    case DBUtility.PhoneInterfaceConst.Dqzt:
                        // GetBillType turns the row's BillType code into the value stored in
                        // BillType, while BillTypeName is copied from its own column. In this
                        // group BType, Zhaiyao, Comment and DealBTypeId all receive the Comment
                        // cell.
                        BillType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                            MXlist.Add(new NoApproved()
                            {
                                BillNumberID = dt.Rows[i]["BillID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                BillTypeName = dt.Rows[i]["BillTypeName"].ToString().Trim(), //单据类型
                                BillType = BillType,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                Efullname = dt.Rows[i]["Efullname"].ToString().Trim(),//开单人
                                CheckeName = dt.Rows[i]["CheckeName"].ToString().Trim(),//审核人
                                BType = dt.Rows[i]["Comment"].ToString().Trim(),
                                Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                                Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                                DealBTypeId = dt.Rows[i]["Comment"].ToString().Trim(),
                                AudType = dt.Rows[i]["AudType"].ToString().Trim()

                            });
                            break;

                    #endregion

                    #region HnCsu || Xjth || Dzsj

                    case DBUtility.PhoneInterfaceConst.HnCsu:
                    case DBUtility.PhoneInterfaceConst.Xjth:
                    case DBUtility.PhoneInterfaceConst.Dzsj:
                        // This group reads BillNumberID, fills BillTypeName from the raw BillType
                        // cell, and fills both BType and DealBTypeId from the BType column.
                        BillType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                            MXlist.Add(new NoApproved()
                            {
                                BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                                BillType = BillType,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                Efullname = dt.Rows[i]["Efullname"].ToString().Trim(),//开单人
                                CheckeName = dt.Rows[i]["CheckeName"].ToString().Trim(),//审核人
                                BType = dt.Rows[i]["BType"].ToString().Trim(),
                                Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                                Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                                DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(),
                                AudType = dt.Rows[i]["AudType"].ToString().Trim()

                            });
                        
                        break;

                    #endregion

                    #region JhHl || Dqal || Wlmkljh || Yzbw || Whdt || Lszs

                    case DBUtility.PhoneInterfaceConst.JhHl:
                    case DBUtility.PhoneInterfaceConst.Dqal:
                    case DBUtility.PhoneInterfaceConst.Wlmkljh:
                    case DBUtility.PhoneInterfaceConst.Yzbw:
                    case DBUtility.PhoneInterfaceConst.Whdt:
                    case DBUtility.PhoneInterfaceConst.Lszs:

                        // Reads the same columns into the same properties as the previous group;
                        // only the initializer order differs.
                        BillType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                        MXlist.Add(new NoApproved()
                            {
                                BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                                BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                                Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                                BillType = BillType,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                Efullname = dt.Rows[i]["Efullname"].ToString().Trim(),//开单人
                                CheckeName = dt.Rows[i]["CheckeName"].ToString().Trim(),//审核人
                                BType = dt.Rows[i]["BType"].ToString().Trim(),
                                DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(),
                                AudType = dt.Rows[i]["AudType"].ToString().Trim()

                            });
                            break;
                    #endregion
                    #region Dfsht || Dfwc || ZHXTY || Cqyks || Wsw
                    case DBUtility.PhoneInterfaceConst.Dfsht:
                    case DBUtility.PhoneInterfaceConst.Dfwc:
                    case DBUtility.PhoneInterfaceConst.ZHXTY:
                    case DBUtility.PhoneInterfaceConst.Cqyks:
                    case DBUtility.PhoneInterfaceConst.Wsw:
                        BillType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                        // An AudType cell of "1" gives "审核" and "2" gives "核价"; any other value
                        // leaves the empty string set here.
                        string AudType = "";
                        if (dt.Rows[i]["AudType"].ToString().Trim() == "1")
                        {
                            AudType = "审核";
                        }
                        else if (dt.Rows[i]["AudType"].ToString().Trim() == "2")
                        {
                            AudType = "核价";
                        }
                        else if (dt.Rows[i]["AudType"].ToString().Trim() == "1")
                        {
                            AudType = "审核";
                        }

                        // In this group Comment is filled from AuditReason, while Zhaiyao keeps
                        // the Comment cell.
                        MXlist.Add(new NoApproved()
                        {
                            BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                            BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                            BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                            BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                            Comment = dt.Rows[i]["AuditReason"].ToString().Trim(),
                            Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                            BillType = BillType,
                            Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                            Efullname = dt.Rows[i]["Efullname"].ToString().Trim(),//开单人
                            CheckeName = dt.Rows[i]["CheckeName"].ToString().Trim(),//审核人
                            BType = dt.Rows[i]["BType"].ToString().Trim(),
                            DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(),
                            AudType = AudType

                        });
                        break;
                    #endregion
                    #region ZXXZDf || Xianyang || Jlkm

                    case DBUtility.PhoneInterfaceConst.ZXXZDf:
                    case DBUtility.PhoneInterfaceConst.Xianyang:
                    case DBUtility.PhoneInterfaceConst.Jlkm:

                        // GetBillTypeCM uses both the BillType and BillIndexType cells of the row.
                        // It runs outside the try below, so an exception from it reaches the
                        // caller.
                        BillType = DBUtility.Billtype.GetBillTypeCM(editionname, dt.Rows[i]["BillType"].ToString().Trim(), dt.Rows[i]["BillIndexType"].ToString().Trim());
                        // An exception while reading the cells, for example a missing InvestName
                        // or AuditReason column, is discarded. That row is then left out, and
                        // later rows are still processed.
                        try
                        {
                            MXlist.Add(new NoApproved()
                            {
                                BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(), //日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                                BillType = BillType,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(), //客户
                                BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),
                                AudType = dt.Rows[i]["AudType"].ToString().Trim(),
                                CheckeName = dt.Rows[i]["AuditReason"].ToString().Trim(),
                                Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),//备注
                                Efullname = dt.Rows[i]["InvestName"].ToString().Trim()
                            });

                        }
                        catch { }
                        break;

                    #endregion
                }
                
            }
            return MXlist;
        }

        /// <summary>
        /// 未审核
        /// </summary>
        public class NoApproved
        {
            public NoApproved()
            {
            }
            /// <summary>
            /// Result item for IsNoApproved. Each property is a trimmed cell text or a label, and
            /// which cell feeds it depends on the edition group that built the item.
            /// </summary>
            public string BillNumberID { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillType { get; set; }
            public string BillTypeName { get; set; }
            public string Totalmoney { get; set; }
            public string Comment { get; set; }
            public string CheckeName { get; set; }
            public string Zhaiyao { get; set; }
            public string BType { get; set; }
            public string DealBTypeId { get; set; }
            public string BillIndexType { get; set; }
            public string AudType { get; set; }
            public string Efullname { get; set; }
        }

        /// <summary>
        /// Counterpart of IsNoApproved for the IsApproved query. It uses the same bill type
        /// fallback and the same Comment column guarantee, converts every row, and builds items per
        /// edition group. IfAudit goes straight to the query, and editionname is not passed to it.
        /// </summary>
        public List<Approved> IsApproved(string DbName, string STypeID_, string editionname, string OperatorId, string StartDate, string EndDate, string BillCode, string BillTypeID, string Comment, string IfAudit)
        {
            DBUtility.PhoneInterface.BasePhoneInterface BasePhoneInter = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<Approved> MXlist = new List<Approved>();
            DataTable dt = new DataTable();
            dt = DBUtility.ConstObject.DTablenull;

            string BILLTYPE = DBUtility.Billtype.GetBillTypeid(BillTypeID, editionname);
            if (string.IsNullOrEmpty(BILLTYPE.Trim()))
            {
                if ((object)BillTypeID == DBUtility.ConstObject.DTablenull)
                { BillTypeID = ""; }
                BILLTYPE = BillTypeID;
            }
            // There is no Copy here either, so adding Comment below changes the returned table
            // itself.
            dt = BasePhoneInter.IsApproved(DbName, STypeID_, OperatorId, StartDate, EndDate, BillCode, BILLTYPE, Comment, IfAudit);
            int length = dt.Rows.Count;
            // Every case group reads the Comment cell, so the column must exist before the loop
            // starts.
            if (!dt.Columns.Contains("Comment"))
            {
                dt.Columns.Add("Comment", typeof(System.String));
            }

            for (int i = 0; i < length; i++)
            {
                switch (editionname)
                {
                    #region Hhjt || TianYiZj || Dqzt

                    case DBUtility.PhoneInterfaceConst.Hhjt:
                    case DBUtility.PhoneInterfaceConst.TianYiZj:
                    case DBUtility.PhoneInterfaceConst.Dqzt:

                        // In this group both ETypeId and Efullname come from the Efullname cell,
                        // AuditingStep is set to an empty string, and DealBTypeId and Btypeid take
                        // the Comment cell.
                        string BillType0 = "";
                        BillType0 = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                        MXlist.Add(new Approved()
                        {
                            BillNumberID = dt.Rows[i]["BillID"].ToString().Trim(),//单号
                            BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                            BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                            Comment = dt.Rows[i]["Comment"].ToString().Trim(),//备注
                            Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),//摘要
                            BillType = BillType0, //单据类型
                            Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                            ETypeId = dt.Rows[i]["Efullname"].ToString().Trim(),//开单人
                            DealBTypeId = dt.Rows[i]["Comment"].ToString().Trim(),
                            Btypeid = dt.Rows[i]["Comment"].ToString().Trim(),
                            AudType = dt.Rows[i]["AudType"].ToString().Trim(),
                            BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),
                            AuditingStep = "",
                            Efullname = dt.Rows[i]["Efullname"].ToString().Trim()//审核人



                        });

                        break;

                    #endregion

                    #region HnCsu || Xjth || Dzsj || JhHl || Dqal || Wlmkljh || Yzbw || Whdt || Lszs

                    case DBUtility.PhoneInterfaceConst.HnCsu:
                    case DBUtility.PhoneInterfaceConst.Xjth:
                    case DBUtility.PhoneInterfaceConst.Dzsj:
                    case DBUtility.PhoneInterfaceConst.JhHl:
                    case DBUtility.PhoneInterfaceConst.Dqal:
                    case DBUtility.PhoneInterfaceConst.Wlmkljh:
                    case DBUtility.PhoneInterfaceConst.Yzbw:
                    case DBUtility.PhoneInterfaceConst.Whdt:
                    case DBUtility.PhoneInterfaceConst.Lszs:

                            // The row's BillType code decides whether BillTypeName is filled. b1
                            // to b8 compare it with eight PhoneInterfaceConst codes, and a match
                            // picks the paired name constant.
                            string strBillType = "";
                            strBillType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                            string strBillTypeName = "";
                            bool b2 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.ZzspgAppPrice;
                            bool b3 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.ZzspgrgcgAppPrice;
                            bool b4 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.FdgyjAppPrice;
                            bool b5 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.Ghwgjyb;
                            bool b6 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.InletterAppPrice;
                            bool b7 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.SpAppPrice;
                            bool b8 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.GcspAppPrice;
                            bool b1 = dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.SpDataAppPrice;
                        // For a matching code the item carries strBillTypeName; otherwise the else
                        // branch builds the same item without BillTypeName, which stays null.
                        // Example: a row whose BillType equals GcspAppPrice gets BillTypeName set
                        // to PhoneInterfaceConst.Ydj.
                        if (b2||b3||b4||b5||b6||b7||b8||b1)
                            {
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.ZzspgAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.WzzspgVarcharAppPrice;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.ZzspgrgcgAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.ZyzspgAppPrice;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.FdgyjAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.YdgyjAppPrice;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.Ghwgjyb)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.Wgjyb;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.InletterAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.Yjbjzsx;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.SpAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.Spsp;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.GcspAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.Ydj;
                                }
                                if (dt.Rows[i]["BillType"].ToString().Trim() == DBUtility.PhoneInterfaceConst.SpDataAppPrice)
                                {
                                    strBillTypeName = DBUtility.PhoneInterfaceConst.Spjg;
                                }

                                MXlist.Add(new Approved()
                                {
                                    BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                    Comment = dt.Rows[i]["Comment"].ToString().Trim(), //备注
                                    Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                                    BillType = strBillType,
                                    BillTypeName = strBillTypeName,
                                    Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(), //总额
                                    ETypeId = dt.Rows[i]["InvestName"].ToString().Trim(), //开单人
                                    DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(), //客户
                                    Btypeid = dt.Rows[i]["Comment"].ToString().Trim(),
                                    AudType = dt.Rows[i]["AudType"].ToString().Trim(),
                                    BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),
                                    AuditingStep = dt.Rows[i]["AuditingStep"].ToString().Trim(),
                                    Efullname = dt.Rows[i]["Efullname"].ToString().Trim()//审核人

                                });
                                // This break leaves the switch directly, so the break after the
                                // else is reached only when no code matched.
                                break;
                            }
                            else
                            {
                                // Apart from BillTypeName, the same cells feed the same properties
                                // as in the matching branch above, with ETypeId taken from
                                // InvestName.
                                MXlist.Add(new Approved()
                                {
                                    BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),//日期
                                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                    Comment = dt.Rows[i]["Comment"].ToString().Trim(), //备注
                                    Zhaiyao = dt.Rows[i]["Comment"].ToString().Trim(),
                                    BillType = strBillType,
                                    Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(), //总额
                                    ETypeId = dt.Rows[i]["InvestName"].ToString().Trim(), //开单人
                                    DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(), //客户
                                    Btypeid = dt.Rows[i]["Comment"].ToString().Trim(),
                                    AudType = dt.Rows[i]["AudType"].ToString().Trim(),
                                    BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),
                                    AuditingStep = dt.Rows[i]["AuditingStep"].ToString().Trim(),
                                    Efullname = dt.Rows[i]["Efullname"].ToString().Trim()//审核人

                                });
                            }
                            break;

                    #endregion

                    #region Dfsht || Dfwc || ZHXTY || Cqyks || Wsw

                    case DBUtility.PhoneInterfaceConst.Dfsht:
                    case DBUtility.PhoneInterfaceConst.Dfwc:
                    case DBUtility.PhoneInterfaceConst.ZHXTY:
                    case DBUtility.PhoneInterfaceConst.Cqyks:
                    case DBUtility.PhoneInterfaceConst.Wsw:
                            string billType;
                            billType = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                            // Same label mapping as in IsNoApproved: "1" and "2" get their labels
                            // and anything else gets an empty string. This group sets neither
                            // Comment nor Zhaiyao.
                            string AudType = "";
                            if (dt.Rows[i]["AudType"].ToString().Trim() == "1")
                            {
                                AudType = "审核";
                            }
                            else if (dt.Rows[i]["AudType"].ToString().Trim() == "2")
                            {
                                AudType = "核价";
                            }
                            else if (dt.Rows[i]["AudType"].ToString().Trim() == "1")
                            {
                                AudType = "审核";
                            }
                            MXlist.Add(new Approved()
                            {
                                BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(), //日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                BillType = billType,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                ETypeId = dt.Rows[i]["InvestName"].ToString().Trim(),//开单人
                                DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(),//客户
                                Btypeid = dt.Rows[i]["Comment"].ToString().Trim(),
                                AudType = AudType,
                                BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),//单据类型
                                AuditingStep = dt.Rows[i]["AuditingStep"].ToString().Trim(),
                                Efullname = dt.Rows[i]["Efullname"].ToString().Trim()//审核人	

                            });
                            break;

                    #endregion

                    #region ZXXZDf || Xianyang || Jlkm

                    case DBUtility.PhoneInterfaceConst.ZXXZDf:
                    case DBUtility.PhoneInterfaceConst.Xianyang:
                    case DBUtility.PhoneInterfaceConst.Jlkm:

                        // For these editions AuditingStep is filled from the AudType cell,
                        // CheckeName takes AuditReason, Efullname comes from InvestName, and
                        // ETypeId is not set.
                        string billTypeName = "";
                        billTypeName = DBUtility.Billtype.GetBillType(editionname, dt.Rows[i]["BillType"].ToString().Trim());
                    
                        MXlist.Add(new Approved()
                            {
                                BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),//单号
                                BillDate = dt.Rows[i]["BillDate"].ToString().Trim(), //日期
                                BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                                BillType = billTypeName,
                                Totalmoney = dt.Rows[i]["Totalmoney"].ToString().Trim(),//总额
                                DealBTypeId = dt.Rows[i]["BType"].ToString().Trim(),//客户
                                Btypeid = dt.Rows[i]["Comment"].ToString().Trim(),
                                AudType = dt.Rows[i]["AudType"].ToString().Trim(),//审核
                                CheckeName = dt.Rows[i]["AuditReason"].ToString().Trim(),
                                AuditingStep = dt.Rows[i]["AudType"].ToString().Trim(),
                                BillIndexType = dt.Rows[i]["BillType"].ToString().Trim(),//单据类型
                                Efullname = dt.Rows[i]["InvestName"].ToString().Trim()



                            });

                            break;

                    #endregion
                }
                

            }
            // Items follow the table's row order, one per row whose edition group added one.
            return MXlist;
        }

        /// <summary>
        /// 已审核
        /// </summary>
        public class Approved
        {
            public Approved()
            {
            }
            /// <summary>
            /// Result item for IsApproved. As with NoApproved, the cell behind each property
            /// depends on the edition group, and properties a group does not set stay null.
            /// </summary>
            public string BillNumberID { get; set; }
            public string BillDate { get; set; }
            public string BillCode { get; set; }
            public string BillType { get; set; }
            public string BillTypeName { get; set; }
            public string Totalmoney { get; set; }
            public string Comment { get; set; }
            public string Zhaiyao { get; set; }
            public string ETypeId { get; set; }
            public string DealBTypeId { get; set; }
            public string Btypeid { get; set; }
            public string AudType { get; set; }
            public string CheckeName { get; set; }
            public string BType { get; set; }

            public string BillIndexType { get; set; }
            public string AuditingStep { get; set; }
            public string Efullname { get; set; }
        }

    }
}
