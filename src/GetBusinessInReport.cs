/*
 * Builds paged lists of business-bill report rows for a phone interface. Each list method asks the
 * edition-specific BasePhoneInterface for a DataTable, adds any optional columns it reads but the
 * query did not return, then copies one page of rows into BusinessInReport objects with every
 * value trimmed to a string. GetList relies on the external Billtype helper to attach bill type
 * names. DealersGetList uses this class's own GetBillTypeName, which picks a code-to-name table by
 * edition and writes a BillTypeName column. Edition names, bill type codes and names are all read
 * from the embedded string table by numeric id through GetText, and no state is kept between
 * calls.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using DBUtility.PhoneInterface;
using EmbeddedStrings;
using System.Data.SqlClient;
namespace BLL.Interface
{
    /// <summary>
    /// Holds no fields; every call builds its own DataTable and result list, so instances can be
    /// shared freely between callers.
    /// </summary>
    public class GetBusinessInReport
    {

        /// <summary>
        /// 业务单据分析报表接口
        /// </summary>
        public class BusinessInReport
        {
            /// <summary>
            /// Every property is a string produced by ToString().Trim() on a DataRow cell, so a
            /// DBNull cell, including any column added empty by the list methods, arrives as an
            /// empty string rather than null.
            /// </summary>
            public string BillNumberID { get; set; }
            public string BillCode { get; set; }
            public string BillTypeID { get; set; }
            /// <summary>
            /// Receives the query's BillTypeName column, the name resolved from BillTypeID, while
            /// BillTypeName below receives the raw BillType column; the mapping crosses the two
            /// names.
            /// </summary>
            public string BillType { get; set; }
            public string BillDate { get; set; }
            public string BTypeCode { get; set; }
            public string BTypeName { get; set; }
            public string ETypeCode { get; set; }
            public string ETypeName { get; set; }
            public string KTypeCode { get; set; }
            public string KTypeName { get; set; }
            public string STypeCode { get; set; }
            public string STypeName { get; set; }
            public string DTypeCode { get; set; }
            public string DTypeName { get; set; }
            public string UserName { get; set; }
            public string Comment { get; set; }
            public string Summary { get; set; }
            public string Total { get; set; }
            public string BillTypeName { get; set; }
            public string BTypeID_ { get; set; }
            public string PStandard { get; set; }
            public string PType { get; set; }
            public string AtypeID { get; set; }
            public string AtypeUserCode { get; set; }
            public string AtypeName { get; set; }
            public string AtypeTotal { get; set; }
            public string Ifaudit { get; set; }
            public string IsOver { get; set; }
            public string ToDate { get; set; }
            public string UsedType { get; set; }
        }
        /// <summary>
        /// 业务单据分析报表接口
        /// </summary>
        /// <param name="SortID">排序（1、按单据类型 2、按单据时间排序 3、按商品品牌 4、按经销商）</param>
        /// <param name="IsBusiness">业务分类:0、进货 1、销售 3、领料出库 4、调拨 5、报损单 6、报溢单 7、盘点录入 8、费用支出 9、其它收入 10、组装单 11、拆卸单</param>
        /// <param name="BillType">单据类型 如果是多种录入用;分隔 多种单据类型传:DXS|ZDXH|XJCH</param>
        /// <param name="ZT">0、未审核 1、已审核 2、已出库</param>
        /// <param name="DJTQ">0、不提前 1、提前</param>
        /// <param name="CountNub">第几页内容(服务器指定分页请输入)</param>
        /// <param name="UserID">当前用户ID</param>
        public List<BusinessInReport> GetList(string EditionName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string CountNub, string UserID, string PTypeID_, string DbName)
        {
            // EditionName selects the data-access implementation here and, further down, which
            // bill type code table applies, so both steps must be given the same edition text.
            BasePhoneInterface BasePhone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<BusinessInReport> BusinessInReportList = new List<BusinessInReport>();
            DataTable dt = new DataTable();
            // Turns the caller's BillType text into a type id understood by the query; a blank
            // result means the text is passed through unchanged.
            string strTypeID = Billtype.GetBillTypeid(BillType, EditionName);
            //如果不是标准的单据类型，则直接使用传入的单据类型
            if (strTypeID.Trim() == "")
            {
                strTypeID = BillType;
            }
            // The query result goes through Billtype.GetBillTypeName before the column checks, and
            // the table that helper returns is the one paged and mapped below.
            dt = Billtype.GetBillTypeName(EditionName, BasePhone.GetBusinessInReport(DbName, SortID, STypeID_, IsBusiness, BTypeID_, ETypeID_, ETypeID2_, KTypeID_, DTypeID_, BillCode, strTypeID, Comment, BeginDate, EndDate, JHBeginDate, JHEndDate, ZT, DJTQ, UserID, PTypeID_)); //获取内容         
            // Each missing optional column is added empty so the row lookups in the mapping loop
            // do not throw for an absent column name; such cells are DBNull and map to empty
            // strings. Columns not guarded here, such as BillNumberID, BillCode, BillDate or
            // UserName, must come from the query itself.
            if (!dt.Columns.Contains("AtypeName"))
            {
                dt.Columns.Add("AtypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeUserCode"))
            {
                dt.Columns.Add("AtypeUserCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeTotal"))
            {
                dt.Columns.Add("AtypeTotal", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("STypeCode"))
            {
                dt.Columns.Add("STypeCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("STypeName"))
            {
                dt.Columns.Add("STypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("ToDate"))
            {
                dt.Columns.Add("ToDate", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeID"))
            {
                dt.Columns.Add("AtypeID", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("IsOver"))
            {
                dt.Columns.Add("IsOver", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("DTypeCode"))
            {
                dt.Columns.Add("DTypeCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("DTypeName"))
            {
                dt.Columns.Add("DTypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("Summary"))
            {
                dt.Columns.Add("Summary", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("BTypeID_"))
            {
                dt.Columns.Add("BTypeID_", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("Ifaudit"))
            {
                dt.Columns.Add("Ifaudit", System.Type.GetType("System.String"));
            }
            // Paging is done in memory: the whole result is fetched and only one page of rows is
            // copied out.
            int iCount = Convert.ToInt32(dt.Rows.Count);
            // int.Parse throws on an empty, non-numeric or out-of-range CountNub, so the page
            // number must be a plain integer.
            int iPageNub = int.Parse(CountNub);
            int LastIndex;
            int StarIndex;
            // Page 1 covers rows 0 to 17 (18 rows); page n after that covers 20n-22 up to but not
            // including 20n-2. For example page 2 gives StarIndex 18 and LastIndex 38, so rows 18
            // to 37, and page 3 gives rows 38 to 57, leaving no gap after the shorter first page.
            if (iPageNub == 1)
            {
                StarIndex = 0;
                LastIndex = 18;
            }
            else
            {
                StarIndex = 20 * (iPageNub - 1) - 2;
                LastIndex = 20 * iPageNub - 2;
            }
            // When StarIndex equals the row count the check passes, but the loop then runs zero
            // times, so that case also returns an empty list. Example: 18 rows and page 2 give
            // StarIndex 18.
            if (StarIndex > iCount)//如果开始下标大于结果集的总数，则不返回数据
            {
                return BusinessInReportList;
            }
            // Clamps the end of the last partial page. Example: 25 rows and page 2 give LastIndex
            // 38 clamped to 25, so rows 18 to 24 are returned.
            if (LastIndex > iCount)
            {
                LastIndex = iCount;
            }
            for (int i = StarIndex; i < LastIndex; i++)
            {
                string strBillType = Billtype.GetBillType(EditionName, dt.Rows[i]["BillTypeID"].ToString().Trim());
                // The BillTypeName and BillType properties are filled crosswise from the BillType
                // and BillTypeName columns. IsOver and ToDate are mapped here, which is why this
                // method also guarantees those two columns.
                BusinessInReportList.Add(new BusinessInReport
                {
                    BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillTypeID = dt.Rows[i]["BillTypeID"].ToString().Trim(),
                    BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    STypeCode = dt.Rows[i]["STypeCode"].ToString().Trim(),
                    STypeName = dt.Rows[i]["STypeName"].ToString().Trim(),
                    IsOver = dt.Rows[i]["IsOver"].ToString().Trim(),
                    ToDate = dt.Rows[i]["ToDate"].ToString().Trim(),
                    BTypeCode = dt.Rows[i]["BTypeCode"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),
                    ETypeCode = dt.Rows[i]["ETypeCode"].ToString().Trim(),
                    ETypeName = dt.Rows[i]["ETypeName"].ToString().Trim(),
                    KTypeCode = dt.Rows[i]["KTypeCode"].ToString().Trim(),
                    KTypeName = dt.Rows[i]["KTypeName"].ToString().Trim(),
                    DTypeCode = dt.Rows[i]["DTypeCode"].ToString().Trim(),
                    DTypeName = dt.Rows[i]["DTypeName"].ToString().Trim(),
                    UserName = dt.Rows[i]["UserName"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                    Summary = dt.Rows[i]["Summary"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    BillType = dt.Rows[i]["BillTypeName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    AtypeID = dt.Rows[i]["AtypeID"].ToString().Trim(),
                    AtypeName = dt.Rows[i]["AtypeName"].ToString().Trim(),
                    AtypeUserCode = dt.Rows[i]["AtypeUserCode"].ToString().Trim(),
                    AtypeTotal = dt.Rows[i]["AtypeTotal"].ToString().Trim(),
                    Ifaudit = dt.Rows[i]["Ifaudit"].ToString().Trim()
                });
            }
            // The table is disposed only on this path; the early empty-page return above leaves it
            // to the garbage collector.
            dt.Dispose();
            return BusinessInReportList;
        }
        /// <summary>
        /// 业务单据分析报表接口
        /// </summary>
        /// <param name="ETypeID2_">经办人（指的是制单人员） 如果是多人用;分隔</param>
        /// <param name="KTypeID_">部门(仓库-门店) </param>
        /// <param name="BillCode">单据编号</param>
        /// <param name="BillType">单据类型 如果是多种录入用;分隔</param>
        /// <param name="Comment">摘要</param>
        /// <param name="BeginDate">开始日期</param>
        /// <param name="EndDate">结束日期</param>
        /// <param name="JHBeginDate">交货开始时间</param>
        /// <param name="JHEndDate">交货结束时间</param>
        /// <param name="ZT">状态</param>
        /// <param name="DJTQ">单据提前</param>
        /// <param name="CountNub">第几页内容(服务器指定分页请输入)</param>
        /// <param name="UserID">当前用户ID</param>
        /// <param name="PTypeID_">商品ID</param>
        public List<BusinessInReport> DealersGetList(string DbName, string EditionName, string SortID, string STypeID_, string IsBusiness, string BTypeID_, string ETypeID_, string ETypeID2_, string KTypeID_, string DTypeID_, string BillCode, string BillType, string Comment, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string ZT, string DJTQ, string CountNub, string UserID, string PTypeID_)
        {
            // Follows the same steps as GetList, but calls the dealers query and resolves bill
            // type names with this class's own GetBillTypeName instead of the Billtype helper.
            List<BusinessInReport> BusinessInReportList = new List<BusinessInReport>();
            BasePhoneInterface BasePhone = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            // Same fallback as in GetList: an unknown bill type text is sent to the query as
            // given.
            string strTypeID = Billtype.GetBillTypeid(BillType, EditionName);
            //如果不是标准的单据类型，则直接使用传入的单据类型
            if (strTypeID.Trim() == "")
            {
                strTypeID = BillType;
            }
            // Copy() hands GetBillTypeName a separate table, so the columns it adds, and those
            // added below, change the copy and not the table object returned by the phone
            // interface. GetBillTypeName adds BillTypeName unconditionally, so the query result
            // must not already contain a column of that name.
            dt = GetBillTypeName(EditionName, BasePhone.GetDealersBusinessInReport(DbName, SortID, STypeID_, IsBusiness, BTypeID_, ETypeID_, ETypeID2_, KTypeID_, DTypeID_, BillCode, strTypeID, Comment, BeginDate, EndDate, JHBeginDate, JHEndDate, ZT, DJTQ, UserID, PTypeID_).Copy()); //获取内容
            // This list guards AtypeID first and omits the ToDate and IsOver columns, because the
            // mapping below does not read them.
            if (!dt.Columns.Contains("AtypeID"))
            {
                dt.Columns.Add("AtypeID", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeName"))
            {
                dt.Columns.Add("AtypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeUserCode"))
            {
                dt.Columns.Add("AtypeUserCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("AtypeTotal"))
            {
                dt.Columns.Add("AtypeTotal", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("STypeCode"))
            {
                dt.Columns.Add("STypeCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("STypeName"))
            {
                dt.Columns.Add("STypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("DTypeCode"))
            {
                dt.Columns.Add("DTypeCode", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("DTypeName"))
            {
                dt.Columns.Add("DTypeName", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("Summary"))
            {
                dt.Columns.Add("Summary", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("BTypeID_"))
            {
                dt.Columns.Add("BTypeID_", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("PStandard"))
            {
                dt.Columns.Add("PStandard", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("PType"))
            {
                dt.Columns.Add("PType", System.Type.GetType("System.String"));
            }
            if (!dt.Columns.Contains("Ifaudit"))
            {
                dt.Columns.Add("Ifaudit", System.Type.GetType("System.String"));
            }
            // Paging is identical to GetList: 18 rows on page 1, then 20 rows per page offset by
            // two.
            int iCount = Convert.ToInt32(dt.Rows.Count);
            int iPageNub = int.Parse(CountNub);
            int LastIndex;
            int StarIndex;
            if (iPageNub == 1)
            {
                StarIndex = 0;
                LastIndex = 18;
            }
            else
            {
                StarIndex = 20 * (iPageNub - 1) - 2;
                LastIndex = 20 * iPageNub - 2;
            }
            // An empty list is returned for any page starting at or beyond the row count.
            if (StarIndex > iCount)//如果开始下标大于结果集的总数，则不返回数据
            {
                return BusinessInReportList;
            }
            if (LastIndex > iCount)
            {
                LastIndex = iCount;
            }
            for (int i = StarIndex; i < LastIndex; i++)
            {
                string strBillType = Billtype.GetBillType(EditionName, dt.Rows[i]["BillTypeID"].ToString().Trim());
                // Same crossed mapping as GetList, with IsOver and ToDate left unset on each item.
                BusinessInReportList.Add(new BusinessInReport
                {
                    BillNumberID = dt.Rows[i]["BillNumberID"].ToString().Trim(),
                    BillCode = dt.Rows[i]["BillCode"].ToString().Trim(),
                    BillTypeID = dt.Rows[i]["BillTypeID"].ToString().Trim(),
                    BillTypeName = dt.Rows[i]["BillType"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    STypeCode = dt.Rows[i]["STypeCode"].ToString().Trim(),
                    STypeName = dt.Rows[i]["STypeName"].ToString().Trim(),
                    BTypeCode = dt.Rows[i]["BTypeCode"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),
                    ETypeCode = dt.Rows[i]["ETypeCode"].ToString().Trim(),
                    ETypeName = dt.Rows[i]["ETypeName"].ToString().Trim(),
                    KTypeCode = dt.Rows[i]["KTypeCode"].ToString().Trim(),
                    KTypeName = dt.Rows[i]["KTypeName"].ToString().Trim(),
                    DTypeCode = dt.Rows[i]["DTypeCode"].ToString().Trim(),
                    DTypeName = dt.Rows[i]["DTypeName"].ToString().Trim(),
                    UserName = dt.Rows[i]["UserName"].ToString().Trim(),
                    Comment = dt.Rows[i]["Comment"].ToString().Trim(),
                    Summary = dt.Rows[i]["Summary"].ToString().Trim(),
                    Total = dt.Rows[i]["Total"].ToString().Trim(),
                    BillType = dt.Rows[i]["BillTypeName"].ToString().Trim(),
                    BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim(),
                    AtypeID = dt.Rows[i]["AtypeID"].ToString().Trim(),
                    AtypeName = dt.Rows[i]["AtypeName"].ToString().Trim(),
                    AtypeUserCode = dt.Rows[i]["AtypeUserCode"].ToString().Trim(),
                    AtypeTotal = dt.Rows[i]["AtypeTotal"].ToString().Trim(),
                    Ifaudit = dt.Rows[i]["Ifaudit"].ToString().Trim()
                });
            }
            // Disposes the copied table after the page has been read into plain objects.
            dt.Dispose();
            return BusinessInReportList;
        }

        /// <summary>
        /// Adds a BillTypeName column to dt and fills it row by row, choosing a code-to-name pair
        /// list by edition, then returns the same table instance it was given. Rows whose edition
        /// or code matches no entry keep DBNull in BillTypeName, which later maps to an empty
        /// string.
        /// </summary>
        public DataTable GetBillTypeName(string EditionName, DataTable dt)
        {
            // A missing BillTypeID column is added empty, so every row then reads an empty code
            // and can only match an entry whose code text is empty.
            if (!dt.Columns.Contains("BillTypeID"))
            {
                dt.Columns.Add("BillTypeID", System.Type.GetType("System.String"));
            }
            // Unlike BillTypeID, this column is not checked first; DataColumnCollection.Add throws
            // DuplicateNameException if the table already has a BillTypeName column.
            dt.Columns.Add("BillTypeName", System.Type.GetType("System.String"));
            foreach (DataRow row in dt.Rows)
            {
                // The edition checks repeat for every row, and each check re-reads the listed
                // strings from the embedded table.
                string strBillTypeID = row["BillTypeID"].ToString();
                //按版本将单据类型编号对应为单据类型名称(编号, 名称)
                if (IsEdition(EditionName, 3307, 3324, 3337, 3354, 3371))
                {
                    // Arguments after the row and code come in pairs of string ids: the code to
                    // match, then the name to store. Here the pair 2612, 3937 stores the text of
                    // id 3937 when the code equals the text of id 2612.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 3962, 3967, 3976, 3981, 3998, 4001, 4018, 4021,
                        2648, 4040, 2624, 4057, 4086, 4091, 4108, 4113, 6563, 6570, 4142, 4331);
                }
                else if (IsEdition(EditionName, 3405, 3424, 3443, 3462, 3500, 3519))
                {
                    // Different codes may share one name id; in this list 3962 and 4142 both
                    // resolve to the name at 3967.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 3962, 3967, 4142, 3967, 3976, 3981, 4147, 3981,
                        4154, 4161, 3998, 4001, 4018, 4021, 2648, 4040, 2624, 4057, 4086, 4091,
                        4108, 4113, 6563, 6570);
                }
                else if (IsEdition(EditionName, 3538, 1869, 1890, 1911, 1932, 1953, 1974, 1997, 2018, 2039)
                    || IsEdition(EditionName, 960, 1169, 1194, 1219, 1244, 1269, 1294, 1319, 1346, 1363, 3709, 3736, 3761))
                {
                    // This branch is taken when either of the two edition lists matches; they are
                    // split into two IsEdition calls but share one code table.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 4186, 4191, 2634, 4210, 2641, 4233, 4258, 4263, 3944, 3947,
                        2607, 4288, 3962, 3967, 3976, 3981, 2617, 4001, 4303, 4021, 2648, 4040,
                        2624, 4057, 4310, 4091, 4317, 4113, 4324, 4331);
                }
                else if (IsEdition(EditionName, 434, 1388, 1413, 1438, 1463, 1513, 1488, 3559, 1538, 1563, 1588, 1613, 3596, 3633, 1632, 3652, 3671, 3690))
                {
                    // The editions are tested in order, and the first matching branch wins, so an
                    // edition id listed in two branches would always use the earlier table.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 2607, 4288, 2627, 4233, 4344, 4210, 4186, 4191,
                        4258, 4263, 3962, 3967, 3976, 3981, 3998, 4001, 4018, 4021, 2648, 4040,
                        2624, 4057, 4086, 4091, 4351, 4113);
                }
                else if (IsEdition(EditionName, 985, 1006, 1027, 1048, 1069, 1084, 1101, 1118, 1135, 1152))
                {
                    // Uses a shorter pair list than the branches above; codes absent from it leave
                    // BillTypeName empty for these editions.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 3962, 3967, 3976, 3981, 2617, 4001, 4303, 4021,
                        2648, 4040, 2624, 4057, 4086, 4091, 4358, 4331);
                }
                else if (IsEdition(EditionName, 3780, 3811, 3834, 3849, 3862, 3875, 3888, 3909, 3922, 1651, 1666, 1715, 1730, 1745, 1760, 1775, 1790, 1681, 1698))
                {
                    // The boolean result is used only in this branch: when no pair matches the
                    // row's BillTypeID, a second lookup runs.
                    if (!SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 3962, 3967, 3976, 3981, 4367, 4001, 4374, 4021,
                        6589, 4040, 4258, 4040, 2624, 4057, 2607, 4288, 4086, 4091, 4186, 4191))
                    {
                        // The fallback matches the row's BillType column text, not its BillTypeID,
                        // against a separate set of pairs. A row lacking a BillType column would
                        // throw here.
                        SetBillTypeName(row, row["BillType"].ToString(),
                            4381, 4233, 4388, 4210, 4142, 4331);
                    }
                }
                else if (IsEdition(EditionName, 2060))
                {
                    // Applies to a single edition, given by string id 2060.
                    SetBillTypeName(row, strBillTypeID,
                        2612, 3937, 3944, 3947, 3962, 3967, 3976, 3981, 2617, 4001, 4303, 4021,
                        2648, 4040, 2624, 4057, 4310, 4091, 4324, 4331);
                }
            }
            // Returns the table it was passed after changing it in place, so the caller's
            // reference and the result are the same object.
            return dt;

        }

        /// <summary>
        /// Every edition name, bill type code and bill type name in this class is resolved through
        /// this call by its numeric id.
        /// </summary>
        private static string GetText(int id)
        {
            return EmbeddedStringTable.ReadString(id);
        }

        /// <summary>
        /// Returns true as soon as EditionName equals the text of any listed id, and false for an
        /// empty list. The comparison uses string equality, so it is case-sensitive and exact.
        /// </summary>
        private static bool IsEdition(string EditionName, params int[] editionIds)
        {
            foreach (int id in editionIds)
            {
                if (EditionName == GetText(id))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Walks codeAndName as (code id, name id) pairs, stopping at the first code whose text
        /// equals strValue. Only the first match is written, so a code repeated later in the list
        /// has no effect.
        /// </summary>
        private static bool SetBillTypeName(DataRow row, string strValue, params int[] codeAndName)
        {
            // The i + 1 < Length bound means an odd trailing id, with no partner, is never read.
            // Example: five ids give the pairs (0,1) and (2,3) and ignore index 4.
            for (int i = 0; i + 1 < codeAndName.Length; i += 2)
            {
                if (strValue == GetText(codeAndName[i]))
                {
                    // Stores the name text in the row's BillTypeName column, which GetBillTypeName
                    // has already added.
                    row["BillTypeName"] = GetText(codeAndName[i + 1]);
                    return true;
                }
            }
            // No pair matched, so the row is left as it was, and the caller may try a fallback.
            return false;
        }
    }
}
