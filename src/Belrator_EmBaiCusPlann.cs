/*
 * Wraps a versioned phone-interface data layer for visit-plan features and turns its raw tables
 * into typed lists. Each public method resolves the implementation for EditionName through
 * PhoneInterfaceManger, runs one query with the database name and filters, copies the returned
 * DataTable and maps each row into a nested model class by column name. The class keeps no fields,
 * so calls share no state and need no order. Cells become trimmed strings, except Cusinfo.Sort,
 * which is parsed to an int. JsonGetXuBaifang picks one of four queries by its zt code, and
 * VisitPlan passes a submitted plan straight through and returns the implementation's string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
   /// <summary>
   /// Reader and writer for visit-plan screens; every method builds its own result from a fresh
   /// query, so instances can be created per request at no cost.
   /// </summary>
   public class Belrator_EmBaiCusPlann
    {
        /// <summary>
        /// Parameterless constructor; the class holds no state to set up.
        /// </summary>
        public Belrator_EmBaiCusPlann()
        { }
        /// <summary>
        /// 获取yi 必访计划数据--员工
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="Btypeid"></param>
        /// <returns></returns>
        public List<BaiFangDATAT> GetBaiFangData(string DbName, string EditionName, string Btypeid)
        {
            // Always a new list, so callers get an empty list rather than null when the query
            // returns no rows.
            List<BaiFangDATAT> modelnum = new List<BaiFangDATAT>();
            // Resolves the implementation for EditionName and maps from a Copy of its DataTable,
            // which duplicates both schema and rows; unlike the other readers here, EditionName is
            // also forwarded to the query itself.
            DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetBaiFangData(DbName, EditionName, Btypeid).Copy();
            // p caches the row count once; with zero rows the loop body never runs, so a missing
            // column is only noticed when at least one row exists.
            for (int i = 0, p = ds.Rows.Count; i < p; i++)
            {
                // Each cell goes through ToString then Trim, so a DBNull cell becomes an empty
                // string and " E001 " becomes "E001"; an absent column name makes the row indexer
                // throw ArgumentException and the whole call fails.
                BaiFangDATAT model = new BaiFangDATAT
                {
                    Billdate = ds.Rows[i]["Billdate"].ToString().Trim(),
                    ETypeID = ds.Rows[i]["ETypeID"].ToString().Trim(),
                    Efullname = ds.Rows[i]["Efullname"].ToString().Trim()
                };
                // Rows are appended in table order, so list order is exactly the order the query
                // produced.
                modelnum.Add(model);
            }
            return modelnum;
        }
        /// <summary>
        /// 获取苹果ipad 必访计划数据--客户
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <returns></returns>
        public List<CusSaleReport> GetBaiFangSaleReport(string DbName, string EditionName, string Btypeid,string begindate,string enddate)
        {
            List<CusSaleReport> modelnum = new List<CusSaleReport>();
            // Only the customer id and the two date strings reach the query; the dates are
            // forwarded as text without parsing, so their format is whatever the implementation
            // accepts.
            DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetBaiFangSaleReport(DbName, Btypeid, begindate, enddate).Copy();
            for (int i = 0, p = ds.Rows.Count; i < p; i++)
            {
                // Qty, Price and Total stay strings, so any arithmetic or sorting on them by the
                // caller needs its own parsing.
                CusSaleReport model = new CusSaleReport
                {
                    Vchcode = ds.Rows[i]["Vchcode"].ToString().Trim(),
                    Number = ds.Rows[i]["Number"].ToString().Trim(),
                    BillType = ds.Rows[i]["BillType"].ToString().Trim(),
                    BillTypename = ds.Rows[i]["BillTypename"].ToString().Trim(),
                    Qty = ds.Rows[i]["Qty"].ToString().Trim(),
                    Price = ds.Rows[i]["Price"].ToString().Trim(),
                    Total = ds.Rows[i]["Total"].ToString().Trim(),
                    Billdate = ds.Rows[i]["Billdate"].ToString().Trim(),
                    BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                    PtypeID = ds.Rows[i]["PtypeID"].ToString().Trim(),
                    PfullName = ds.Rows[i]["PfullName"].ToString().Trim(),
                    Bfullname = ds.Rows[i]["Bfullname"].ToString().Trim()
                };
                // One report line per table row; a document with several product rows shows up as
                // several entries that share Vchcode and Number.
                modelnum.Add(model);
            }
            return modelnum;
        }
        /// <summary>
        /// 获取苹果ipad 必访计划数 的 基本信息--客户
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <returns></returns>
        public List<Cusinfo> GetBaiFangCusinfo(string DbName, string EditionName, string Btypeid)
        {
            List<Cusinfo> modelnum = new List<Cusinfo>();
            // Same resolve-then-copy step as above, filtered by the single customer id.
            DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetBaiFangCusinfo(DbName, Btypeid).Copy();
            for (int i = 0, p = ds.Rows.Count; i < p; i++)
            {
                // Sort is the only field parsed to a number: a cell " 3 " trims to "3" and yields
                // 3, while DBNull (which becomes "") or non-integer text throws FormatException
                // and no partial list is returned.
                Cusinfo model = new Cusinfo
                {
                    Sort = int.Parse(ds.Rows[i]["Sort"].ToString().Trim()),
                    BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                    Bfullname = ds.Rows[i]["Bfullname"].ToString().Trim(),
                    CompanyAddress = ds.Rows[i]["CompanyAddress"].ToString().Trim(),
                    Tel = ds.Rows[i]["Tel"].ToString().Trim(),
                    Typefullname = ds.Rows[i]["Typefullname"].ToString().Trim(),
                    ARTotal = ds.Rows[i]["ARTotal"].ToString().Trim(),
                    Person = ds.Rows[i]["Person"].ToString().Trim(),
                    LinkerTel = ds.Rows[i]["LinkerTel"].ToString().Trim(),
                    Total = ds.Rows[i]["Total"].ToString().Trim()
                };
                // Rows keep query order; Sort is stored, not used to reorder the list.
                modelnum.Add(model);
            }
            return modelnum;
        }
        /// <summary>
        /// 获取苹果ipad 拜访概览
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="eid"></param>
        /// <param name="bdate"></param>
        /// <param name="edate"></param>
        /// <returns></returns>
        public List<baifanglu> GetBaiFangLv(string DbName, string EditionName, string eid, string bdate,string edate)
        {
            List<baifanglu> modelnum = new List<baifanglu>();
            // eid, bdate and edate are forwarded unchanged as strings.
            DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetBaiFangLv(DbName, eid, bdate, edate).Copy();
            for (int i = 0, p = ds.Rows.Count; i < p; i++)
            {
                // Finish is copied as text, so any completion value the query computes arrives
                // exactly as formatted there.
                baifanglu model = new baifanglu
                {
                    ETypeID = ds.Rows[i]["ETypeID"].ToString().Trim(),
                    ETypeName = ds.Rows[i]["ETypeName"].ToString().Trim(),
                    Finish = ds.Rows[i]["Finish"].ToString().Trim(),
                    BillDate = ds.Rows[i]["BillDate"].ToString().Trim()
                };
                modelnum.Add(model);
            }
            return modelnum;
        }
        /// <summary>
        /// One row of the visit overview, keyed by employee and visit date.
        /// </summary>
        public class baifanglu
        {
            public baifanglu()
            { }
            /// <summary>
            /// 编号
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 拜访日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 拜访员工
            /// </summary>
            public string ETypeName { get; set; }
            /// <summary>
            /// 完成度
            /// </summary>
            public string Finish { get; set; }
        }
        /// <summary>
        /// Customer detail row for the visit plan, with amounts kept as text as the query returns
        /// them.
        /// </summary>
        public class Cusinfo
        {

            public Cusinfo()
            { }
            /// <summary>
            /// 序号
            /// </summary>
            public int Sort { get; set; }
            /// <summary>
            /// 编号
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 客户全称
            /// </summary>
            public string Bfullname { get; set; }
            /// <summary>
            /// 地址
            /// </summary>
            public string CompanyAddress { get; set; }
            /// <summary>
            /// 电话
            /// </summary>
            public string Tel { get; set; }
            /// <summary>
            /// 客户类型
            /// </summary>
            public string Typefullname { get; set; }
            /// <summary>
            /// 金额
            /// </summary>
            public string ARTotal { get; set; }
            /// <summary>
            /// 联系人
            /// </summary>
            public string Person { get; set; }
            /// <summary>
            /// 联系人手机
            /// </summary>
            public string LinkerTel { get; set; }
            /// <summary>
            /// 应收期初
            /// </summary>
            public string Total { get; set; }
        }
        /// <summary>
        /// One sales line for a customer, filled from a sales-report table.
        /// </summary>
        public class CusSaleReport
        {
            public CusSaleReport()
            { }
            /// <summary>
            /// 对账流水号
            /// </summary>
            public string Vchcode { get; set; }
            /// <summary>
            /// 单据号
            /// </summary>
            public string Number { get; set; }
            /// <summary>
            /// 单据类型(XSCK=销售出库 XSDD=销售订单)
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillTypename { get; set; }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty { get; set; }
            /// <summary>
            /// 单价
            /// </summary>
            public string Price { get; set; }
            /// <summary>
            /// 金额
            /// </summary>
            public string Total { get; set; }
            /// <summary>
            /// 日期
            /// </summary>
            public string Billdate { get; set; }
            /// <summary>
            /// 客户编号
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 客户名
            /// </summary>
            public string Bfullname { get; set; }
            /// <summary>
            /// 产品编号
            /// </summary>
            public string PtypeID { get; set; }
            /// <summary>
            /// 产品名称
            /// </summary>
            public string PfullName { get; set; }
        }
        /// <summary>
        /// 获取苹果ipad 必访计划数据--员工
        /// </summary>
        public class BaiFangDATAT
        {

            /// <summary>
            /// Empty constructor used by the object initializer in GetBaiFangData.
            /// </summary>
            public BaiFangDATAT()
            { }
            /// <summary>
            /// 计划日期
            /// </summary>
            public string Billdate { get; set; }
            /// <summary>
            /// 拜访员工编号
            /// </summary>
            public string ETypeID { get; set; }
            /// <summary>
            /// 拜访员工全称
            /// </summary>
            public string Efullname { get; set; }
        }
        /// <summary>
        /// 获取需要拜访客户
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="zt"></param>
        /// <param name="ename"></param>
        /// <param name="bdate"></param>
        /// <param name="edate"></param>
        /// <returns></returns>
        public List<GetXuBaifangf> JsonGetXuBaifang(string DbName, string EditionName,string zt, string ename, string bdate, string edate)
        {
            // zt selects the query: "1" runs JsonGetXuBaifang, "2" JsonGetXuyifang, "3"
            // JsonGetWeifang and "4" JsonGetGuihua; any other value, including null or " 1",
            // matches no branch and the empty list is returned without touching the data layer.
            List<GetXuBaifangf> modelnum = new List<GetXuBaifangf>();
            // Plain string equality is ordinal and case-sensitive, so the code must be sent
            // exactly as a single digit.
            if (zt == "1")
            {
                // The four branches map the same ten columns, so each of the four queries must
                // return every one of those column names.
                DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).JsonGetXuBaifang(DbName, ename, bdate, edate).Copy();
                for (int i = 0, p = ds.Rows.Count; i < p; i++)
                {
                    GetXuBaifangf model = new GetXuBaifangf
                    {
                        BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                        BTypeName = ds.Rows[i]["BTypeName"].ToString().Trim(),
                        Address = ds.Rows[i]["Address"].ToString().Trim(),
                        QiandaoAddress = ds.Rows[i]["QiandaoAddress"].ToString().Trim(),
                        QiandaoDate = ds.Rows[i]["QiandaoDate"].ToString().Trim(),
                        Status = "1",
                        LodeId = ds.Rows[i]["LodeId"].ToString().Trim(),
                        LodeName = ds.Rows[i]["LodeName"].ToString().Trim(),
                        LodelLoginId = ds.Rows[i]["LodelLoginId"].ToString().Trim(),
                        LodeLoginName = ds.Rows[i]["LodeLoginName"].ToString().Trim()
                    };
                    // Status is stamped from the branch rather than read from the table, so every
                    // row in one result carries the same code as zt.
                    modelnum.Add(model);
                }
            }
            else if (zt == "2")
            {
                // Same mapping as branch "1"; only the query called and the Status literal "2"
                // differ.
                DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).JsonGetXuyifang(DbName, ename, bdate, edate).Copy();
                for (int i = 0, p = ds.Rows.Count; i < p; i++)
                {
                    GetXuBaifangf model = new GetXuBaifangf
                    {
                        BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                        BTypeName = ds.Rows[i]["BTypeName"].ToString().Trim(),
                        Address = ds.Rows[i]["Address"].ToString().Trim(),
                        QiandaoAddress = ds.Rows[i]["QiandaoAddress"].ToString().Trim(),
                        QiandaoDate = ds.Rows[i]["QiandaoDate"].ToString().Trim(),
                        Status = "2",
                        LodeId = ds.Rows[i]["LodeId"].ToString().Trim(),
                        LodeName = ds.Rows[i]["LodeName"].ToString().Trim(),
                        LodelLoginId = ds.Rows[i]["LodelLoginId"].ToString().Trim(),
                        LodeLoginName = ds.Rows[i]["LodeLoginName"].ToString().Trim()
                    };
                    // Rows from this branch all get Status "2".
                    modelnum.Add(model);
                }
            }
            else if (zt == "3")
            {
                // Same column set as the other branches, tagged with Status "3".
                DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).JsonGetWeifang(DbName, ename, bdate, edate).Copy();
                for (int i = 0, p = ds.Rows.Count; i < p; i++)
                {
                    GetXuBaifangf model = new GetXuBaifangf
                    {
                        BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                        BTypeName = ds.Rows[i]["BTypeName"].ToString().Trim(),
                        Address = ds.Rows[i]["Address"].ToString().Trim(),
                        QiandaoAddress = ds.Rows[i]["QiandaoAddress"].ToString().Trim(),
                        QiandaoDate = ds.Rows[i]["QiandaoDate"].ToString().Trim(),
                        Status = "3",
                        LodeId = ds.Rows[i]["LodeId"].ToString().Trim(),
                        LodeName = ds.Rows[i]["LodeName"].ToString().Trim(),
                        LodelLoginId = ds.Rows[i]["LodelLoginId"].ToString().Trim(),
                        LodeLoginName = ds.Rows[i]["LodeLoginName"].ToString().Trim()
                    };
                    // Rows from this branch all get Status "3".
                    modelnum.Add(model);
                }
            }
            else if (zt == "4")
            {
                // Same column set again, tagged with Status "4".
                DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).JsonGetGuihua(DbName, ename, bdate, edate).Copy();
                for (int i = 0, p = ds.Rows.Count; i < p; i++)
                {
                    GetXuBaifangf model = new GetXuBaifangf
                    {
                        BTypeID = ds.Rows[i]["BTypeID"].ToString().Trim(),
                        BTypeName = ds.Rows[i]["BTypeName"].ToString().Trim(),
                        Address = ds.Rows[i]["Address"].ToString().Trim(),
                        QiandaoAddress = ds.Rows[i]["QiandaoAddress"].ToString().Trim(),
                        QiandaoDate = ds.Rows[i]["QiandaoDate"].ToString().Trim(),
                        Status = "4",
                        LodeId = ds.Rows[i]["LodeId"].ToString().Trim(),
                        LodeName = ds.Rows[i]["LodeName"].ToString().Trim(),
                        LodelLoginId = ds.Rows[i]["LodelLoginId"].ToString().Trim(),
                        LodeLoginName = ds.Rows[i]["LodeLoginName"].ToString().Trim()
                    };
                    // Rows from this branch all get Status "4".
                    modelnum.Add(model);
                }
            }
            // Only one branch can run per call, so the list never mixes status codes.
            return modelnum;
        }
        /// <summary>
        /// 获取需要拜访客户
        /// </summary>
        public class GetXuBaifangf
        {

            /// <summary>
            /// Empty constructor used by the object initializers in JsonGetXuBaifang.
            /// </summary>
            public GetXuBaifangf()
            { }
            /// <summary>
            /// 客户编号
            /// </summary>
            public string BTypeID { get; set; }
            /// <summary>
            /// 客户名
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 客户地址
            /// </summary>
            public string Address { get; set; }
            /// <summary>
            /// 签到日期
            /// </summary>
            public string QiandaoDate { get; set; }
            /// <summary>
            /// 签到地点
            /// </summary>
            public string QiandaoAddress { get; set; }
            /// <summary>
            /// 状态（1 需拜访；2 已拜访；3 未拜访；4 规划）
            /// </summary>
            public string Status { get; set; }
            /// <summary>
            /// 销售员编号
            /// </summary>
            public string LodeId { get; set; }
            /// <summary>
            /// 销售员名
            /// </summary>
            public string LodeName { get; set; }
            /// <summary>
            /// 销售员登入编号
            /// </summary>
            public string LodelLoginId { get; set; }
            /// <summary>
            /// 销售员登入名
            /// </summary>
            public string LodeLoginName { get; set; }
            /// <summary>
            /// 地址
            /// </summary>
            public string CompanyAddress { get; set; }
        }
        /// <summary>
        /// 业务人员提交拜访计划
        /// </summary>
        /// <returns></returns>
        public string VisitPlan(string DbName, string EditionName,string LoginID,string LoginName,string BillDate,string BillNumberID,string Name,string Comment, List<Model.JsonClass.VisitPlan> VisitPlan)
        {
            // Write path with no checks here: login, bill and comment strings plus the plan list
            // go straight to the implementation for EditionName, and its returned string is handed
            // back unchanged.
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).VisitPlan(DbName, LoginID, LoginName, BillDate, BillNumberID, Name, Comment, VisitPlan);
        }
    }
}
