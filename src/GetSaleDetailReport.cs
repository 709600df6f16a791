/*
 * Fetches sales report data as DataTables through an interface chosen at run time by edition name
 * and turns one page of the rows into lists of string-only report objects. Every public method
 * follows the same path: it resolves a BasePhoneInterface from EditionName, asks it for a table,
 * adds any expected columns the table lacks so reading them by name does not throw, then copies
 * one page of rows into a new list, trimming each value. The page comes from the CountNub text:
 * page 1 covers rows 0 to 17, and page n of 2 or more covers rows 20n−22 to 20n−3. The class has
 * no fields, so calls share no state and may come in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
using EmbeddedStrings;

namespace BLL.Interface
{
    /// <summary>
    /// Has no fields. Each method creates its own interface instance, table and list, so one
    /// instance can serve any number of calls, and no call leaves anything behind for the next.
    /// </summary>
    public class GetSaleDetailReport
    {
        /// <summary>
        /// Does nothing. An instance needs no setup before any of the report methods is called.
        /// </summary>
        public GetSaleDetailReport()
        {

        }

        /// <summary>
        /// 销售明细报表
        /// </summary>
        public List<SaleDetailReport> GetList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string ENum, string DbName, int NotZreo)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // An empty list is returned rather than null when the requested page starts past the
            // last row, so callers can always enumerate the result.
            List<SaleDetailReport> list = new List<SaleDetailReport>();
            //获取数据集
            DataTable dr = new DataTable();
            // The empty table made on the line above is replaced by the one the interface returns.
            // DbName goes first here, although this method takes it last. The same embedded string
            // is passed for the three trailing text parameters. NotZreo is forwarded only by this
            // method; the other sale-detail methods call interface methods without it.
            dr = phoneInterface.GetSaleDetailReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875), NotZreo);
            //根据查询条件给原datatable增加自列
            if (!dr.Columns.Contains("SizeID"))
            {
                // DataColumnCollection.Add throws DuplicateNameException when the name already
                // exists, so each Add is guarded by Contains. A column added here holds DBNull in
                // every row, and DBNull.ToString() returns an empty string. The matching report
                // property therefore comes out as "" instead of the row indexer throwing
                // ArgumentException for an unknown column.
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("SizeName"))
            {
                // Contains and the row indexer match column names without regard to case when the
                // table has exactly one such match, so a source column spelled in different case
                // satisfies this check and is read below.
                dr.Columns.Add("SizeName", typeof(string));
            }
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorID"))
            {
                // ColorID, SizeID, ColorName and SizeName are all read in the loop below. Ensuring
                // them lets a table that has no colour or size breakdown still produce rows, with
                // those four fields empty.
                dr.Columns.Add("ColorID", typeof(string));
            }
            if (!dr.Columns.Contains("PStandard"))
            {
                dr.Columns.Add("PStandard", typeof(string));
            }
            if (!dr.Columns.Contains("PType"))
            {
                dr.Columns.Add("PType", typeof(string));
            }
            if (!dr.Columns.Contains("BillCode"))
            {
                // BillCode and BillName are added only when the source lacks them. When they
                // exist, their own values and types are kept, since only missing columns are
                // touched.
                dr.Columns.Add("BillCode", typeof(string));
            }
            if (!dr.Columns.Contains("BillName"))
            {
                dr.Columns.Add("BillName", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeID_"))
            {
                // The three BJSType columns are read into the matching properties below. A table
                // without them yields empty strings for those properties, not an exception.
                dr.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeCode"))
            {
                dr.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeName"))
            {
                dr.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dr.Columns.Contains("EtypeID"))
            {
                // The EtypeID, EUserCode and EFullname columns feed the properties of the same
                // names.
                dr.Columns.Add("EtypeID", typeof(string));
            }
            if (!dr.Columns.Contains("EUserCode"))
            {
                dr.Columns.Add("EUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("EFullname"))
            {
                dr.Columns.Add("EFullname", typeof(string));
            }
            // Area sits between the E and ST groups but has no link to them. It is read into the
            // Area property.
            if (!dr.Columns.Contains("Area"))
            {
                dr.Columns.Add("Area", typeof(string));
            }
            if (!dr.Columns.Contains("STtypeId"))
            {
                // The STtypeId, STUserCode and STFullName columns feed the properties of the same
                // names.
                dr.Columns.Add("STtypeId", typeof(string));
            }
            if (!dr.Columns.Contains("STUserCode"))
            {
                dr.Columns.Add("STUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("STFullName"))
            {
                dr.Columns.Add("STFullName", typeof(string));
            }
            if (!dr.Columns.Contains("MTotal"))
            {
                // MTotal and MlRate are ensured and read only in this method. GetlxList, GetFZList
                // and GetFZlxList leave those two properties null.
                dr.Columns.Add("MTotal", typeof(string));
            }
            if (!dr.Columns.Contains("MlRate"))
            {
                dr.Columns.Add("MlRate", typeof(string));
            }

            // The total row count, taken before paging. It is used both to reject pages that start
            // past the end and to shorten the last page.
            int countnumber = dr.Rows.Count;//总行数

            // CountNub is a page number given as text. Int32.Parse throws FormatException for
            // non-numeric text, ArgumentNullException for null and OverflowException past the
            // Int32 range. Nothing here catches these, so they reach the caller before any row is
            // read.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                // Page 1 starts at row 0. The end index is exclusive, so the page holds at most 18
                // rows, indices 0 to 17.
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                // For page n the start is 20(n−1)−2 and the exclusive end is 20n−2. Example: n = 2
                // gives rows 18 to 37, and n = 3 gives 38 to 57. Pages therefore follow page 1
                // with no gap or overlap, and each holds 20 rows. With n = 0 the start is −22 and
                // the first row read throws IndexOutOfRangeException, so callers pass 1 or more.
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            // The test is strictly greater. When the start equals the row count, the method goes
            // on, but the end is then clamped to the same value and the loop runs zero times, so
            // the result is still empty. Example: 18 rows and page 2 give start 18, end clamped to
            // 18, and an empty list.
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Shortens the last page so the loop never indexes past the table. Example: with
                // 25 rows and page 2, the end of 38 is clamped to 25, so rows 18 to 24 (7 objects)
                // are returned.
                twoNumber = countnumber ;

            }

            for (int index = oneNumber; index < twoNumber; index++)
            {
                // Each property receives the cell's ToString() with leading and trailing
                // whitespace removed, so numbers and dates arrive in their default string form.
                // Columns not ensured above (BillDate, BTypeID_, UserCode, BTypeName, PTypeID_,
                // PTypeCode, PTypeName, Type, Unit, Qty, Price, Total) must come from the
                // interface, or the indexer throws ArgumentException. BuserCode is left null by
                // this method.
                list.Add(new SaleDetailReport() { ColorID = dr.Rows[index]["ColorID"].ToString().Trim(), SizeID = dr.Rows[index]["SizeID"].ToString().Trim(), ColorName = dr.Rows[index]["ColorName"].ToString().Trim(), SizeName = dr.Rows[index]["SizeName"].ToString().Trim(), BillCode = dr.Rows[index]["BillCode"].ToString().Trim(), BillDate = dr.Rows[index]["BillDate"].ToString().Trim(), BillName = dr.Rows[index]["BillName"].ToString().Trim(), BTypeID_ = dr.Rows[index]["BTypeID_"].ToString().Trim(), UserCode = dr.Rows[index]["UserCode"].ToString().Trim(), BTypeName = dr.Rows[index]["BTypeName"].ToString().Trim(), BJSTypeID_ = dr.Rows[index]["BJSTypeID_"].ToString().Trim(), BJSTypeCode = dr.Rows[index]["BJSTypeCode"].ToString().Trim(), BJSTypeName = dr.Rows[index]["BJSTypeName"].ToString().Trim(), EtypeID = dr.Rows[index]["EtypeID"].ToString().Trim(), EUserCode = dr.Rows[index]["EUserCode"].ToString().Trim(), EFullname = dr.Rows[index]["EFullname"].ToString().Trim(), STtypeId = dr.Rows[index]["STtypeId"].ToString().Trim(), STUserCode = dr.Rows[index]["STUserCode"].ToString().Trim(), STFullName = dr.Rows[index]["STFullName"].ToString().Trim(), PTypeID_ = dr.Rows[index]["PTypeID_"].ToString().Trim(), PTypeCode = dr.Rows[index]["PTypeCode"].ToString().Trim(), Area = dr.Rows[index]["Area"].ToString().Trim(), PStandard = dr.Rows[index]["PStandard"].ToString().Trim(), PType = dr.Rows[index]["PType"].ToString().Trim(), PTypeName = dr.Rows[index]["PTypeName"].ToString().Trim(), Type = dr.Rows[index]["Type"].ToString().Trim(), Unit = dr.Rows[index]["Unit"].ToString().Trim(), Qty = dr.Rows[index]["Qty"].ToString().Trim(), Price = dr.Rows[index]["Price"].ToString().Trim(), Total = dr.Rows[index]["Total"].ToString().Trim(), MTotal = dr.Rows[index]["MTotal"].ToString().Trim(), MlRate = dr.Rows[index]["MlRate"].ToString().Trim() });
            }
            // The list holds objects in the table's own row order. No sorting is done here.
            return list;
        }
        /// <summary>
        /// 销售明细报表
        /// </summary>
        public List<SaleDetailReport> GetlxList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum,string DbName)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Follows the same flow as GetList, but the data comes from GetSaleDetaillxReport.
            // This method takes no ENum or NotZreo parameter.
            List<SaleDetailReport> list = new List<SaleDetailReport>();
            //获取数据集
            DataTable dr = new DataTable();
            // The interface call has the same shape as in GetList, with DbName first and the same
            // embedded string three times, minus the trailing NotZreo argument.
            dr = phoneInterface.GetSaleDetaillxReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875));
            //根据查询条件给原datatable增加自列
            if (!dr.Columns.Contains("SizeID"))
            {
                // The column set ensured below is the same as GetList's except that MTotal and
                // MlRate are absent. This matches the initializer at the end, which does not read
                // them.
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("SizeName"))
            {
                dr.Columns.Add("SizeName", typeof(string));
            }
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorID"))
            {
                dr.Columns.Add("ColorID", typeof(string));
            }
            if (!dr.Columns.Contains("PStandard"))
            {
                dr.Columns.Add("PStandard", typeof(string));
            }
            if (!dr.Columns.Contains("PType"))
            {
                dr.Columns.Add("PType", typeof(string));
            }
            if (!dr.Columns.Contains("BillCode"))
            {
                dr.Columns.Add("BillCode", typeof(string));
            }
            if (!dr.Columns.Contains("BillName"))
            {
                dr.Columns.Add("BillName", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeID_"))
            {
                dr.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeCode"))
            {
                dr.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeName"))
            {
                dr.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dr.Columns.Contains("EtypeID"))
            {
                dr.Columns.Add("EtypeID", typeof(string));
            }
            if (!dr.Columns.Contains("EUserCode"))
            {
                dr.Columns.Add("EUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("EFullname"))
            {
                dr.Columns.Add("EFullname", typeof(string));
            }
            if (!dr.Columns.Contains("Area"))
            {
                dr.Columns.Add("Area", typeof(string));
            }
            if (!dr.Columns.Contains("STtypeId"))
            {
                dr.Columns.Add("STtypeId", typeof(string));
            }
            if (!dr.Columns.Contains("STUserCode"))
            {
                dr.Columns.Add("STUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("STFullName"))
            {
                // The last ensured column. Unit, Qty, Price, Total and the other columns read in
                // the loop but not listed here must be supplied by the interface's table.
                dr.Columns.Add("STFullName", typeof(string));
            }

            // The row count bounds the page exactly as in GetList.
            int countnumber = dr.Rows.Count;//总行数

            // Parsed with the same exceptions as in GetList. The page formula that follows is
            // identical, so the same page number selects the same row range in both methods.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                // The same arithmetic as in GetList: page 4 gives rows 58 to 77.
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Clamps the end of a partial last page to the row count.
                twoNumber = countnumber ;

            }

            for (int index = oneNumber; index < twoNumber; index++)
            {
                // This reads the same fields as GetList except MTotal and MlRate, which stay null
                // on every object produced here, as does BuserCode.
                list.Add(new SaleDetailReport() { ColorID = dr.Rows[index]["ColorID"].ToString().Trim(), SizeID = dr.Rows[index]["SizeID"].ToString().Trim(), ColorName = dr.Rows[index]["ColorName"].ToString().Trim(), SizeName = dr.Rows[index]["SizeName"].ToString().Trim(), BillCode = dr.Rows[index]["BillCode"].ToString().Trim(), BillDate = dr.Rows[index]["BillDate"].ToString().Trim(), BillName = dr.Rows[index]["BillName"].ToString().Trim(), BTypeID_ = dr.Rows[index]["BTypeID_"].ToString().Trim(), UserCode = dr.Rows[index]["UserCode"].ToString().Trim(), BTypeName = dr.Rows[index]["BTypeName"].ToString().Trim(), BJSTypeID_ = dr.Rows[index]["BJSTypeID_"].ToString().Trim(), BJSTypeCode = dr.Rows[index]["BJSTypeCode"].ToString().Trim(), BJSTypeName = dr.Rows[index]["BJSTypeName"].ToString().Trim(), EtypeID = dr.Rows[index]["EtypeID"].ToString().Trim(), EUserCode = dr.Rows[index]["EUserCode"].ToString().Trim(), EFullname = dr.Rows[index]["EFullname"].ToString().Trim(), STtypeId = dr.Rows[index]["STtypeId"].ToString().Trim(), STUserCode = dr.Rows[index]["STUserCode"].ToString().Trim(), STFullName = dr.Rows[index]["STFullName"].ToString().Trim(), PTypeID_ = dr.Rows[index]["PTypeID_"].ToString().Trim(), PTypeCode = dr.Rows[index]["PTypeCode"].ToString().Trim(), Area = dr.Rows[index]["Area"].ToString().Trim(), PStandard = dr.Rows[index]["PStandard"].ToString().Trim(), PType = dr.Rows[index]["PType"].ToString().Trim(), PTypeName = dr.Rows[index]["PTypeName"].ToString().Trim(), Type = dr.Rows[index]["Type"].ToString().Trim(), Unit = dr.Rows[index]["Unit"].ToString().Trim(), Qty = dr.Rows[index]["Qty"].ToString().Trim(), Price = dr.Rows[index]["Price"].ToString().Trim(), Total = dr.Rows[index]["Total"].ToString().Trim() });
            }
            return list;
        }
        /// <summary>
        /// 销售明细报表
        /// </summary>
        public List<SaleDetailReport> GetFZList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string ENum, string DbName)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Has the same signature and flow as GetFZList's sibling GetFZlxList, but the data
            // comes from GetFZSaleDetailReport. The object shape it fills differs from GetList, as
            // the initializer below shows.
            List<SaleDetailReport> list = new List<SaleDetailReport>();
            //获取数据集
            DataTable dr = new DataTable();
            // Three copies of the same embedded string again follow UserId. No NotZreo argument is
            // passed.
            dr = phoneInterface.GetFZSaleDetailReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875));
            //根据查询条件给原datatable增加自列
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("Unit"))
            {
                // Unit is ensured here and in GetFZlxList, unlike GetList and GetlxList. A table
                // without a Unit column gives an empty Unit instead of throwing.
                dr.Columns.Add("Unit", typeof(string));
            }
            if (!dr.Columns.Contains("SizeName"))
            {
                dr.Columns.Add("SizeName", typeof(string));
            }
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorID"))
            {
                dr.Columns.Add("ColorID", typeof(string));
            }
            // PStandard and PType are read below. Ensuring them lets a table without those product
            // columns still be paged.
            if (!dr.Columns.Contains("PStandard"))
            {
                dr.Columns.Add("PStandard", typeof(string));
            }
            if (!dr.Columns.Contains("PType"))
            {
                dr.Columns.Add("PType", typeof(string));
            }
            if (!dr.Columns.Contains("BillCode"))
            {
                dr.Columns.Add("BillCode", typeof(string));
            }
            if (!dr.Columns.Contains("BillName"))
            {
                dr.Columns.Add("BillName", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeID_"))
            {
                dr.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeCode"))
            {
                dr.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeName"))
            {
                dr.Columns.Add("BJSTypeName", typeof(string));
            }
            // The E and ST employee columns feed the properties of the same names in the
            // initializer below.
            if (!dr.Columns.Contains("EtypeID"))
            {
                dr.Columns.Add("EtypeID", typeof(string));
            }
            if (!dr.Columns.Contains("EUserCode"))
            {
                dr.Columns.Add("EUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("EFullname"))
            {
                dr.Columns.Add("EFullname", typeof(string));
            }
            if (!dr.Columns.Contains("Area"))
            {
                dr.Columns.Add("Area", typeof(string));
            }
            if (!dr.Columns.Contains("STtypeId"))
            {
                dr.Columns.Add("STtypeId", typeof(string));
            }
            if (!dr.Columns.Contains("STUserCode"))
            {
                dr.Columns.Add("STUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("STFullName"))
            {
                dr.Columns.Add("STFullName", typeof(string));
            }

            // The row count used to bound the page.
            int countnumber = dr.Rows.Count;//总行数

            // The page number parsing and range formula match the other sale-detail methods.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                // Page n runs from row 20n−22 up to, but not including, 20n−2. For example, page 5
                // gives rows 78 to 97.
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            // Requests for a page that starts beyond the table return the empty list.
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Shortens a partial last page. For example, 30 rows on page 2 give rows 18 to 29.
                twoNumber = countnumber ;

            }

            for (int index = oneNumber; index < twoNumber; index++)
            {
                // Reads BuserCode, which is not ensured, instead of UserCode, so the source table
                // must have a BuserCode column. Each object leaves UserCode, MTotal, MlRate and
                // the three BJSType properties null. BuserCode, BTypeID_, BTypeName, BillDate,
                // PTypeID_, PTypeCode, PTypeName, Type, Qty, Price and Total must all come from
                // the interface.
                list.Add(new SaleDetailReport() { BillCode = dr.Rows[index]["BillCode"].ToString().Trim(), BillName = dr.Rows[index]["BillName"].ToString().Trim(), BTypeID_ = dr.Rows[index]["BTypeID_"].ToString().Trim(), BTypeName = dr.Rows[index]["BTypeName"].ToString().Trim(), BuserCode = dr.Rows[index]["BuserCode"].ToString().Trim(), EtypeID = dr.Rows[index]["EtypeID"].ToString().Trim(), EUserCode = dr.Rows[index]["EUserCode"].ToString().Trim(), EFullname = dr.Rows[index]["EFullname"].ToString().Trim(), STtypeId = dr.Rows[index]["STtypeId"].ToString().Trim(), STUserCode = dr.Rows[index]["STUserCode"].ToString().Trim(), STFullName = dr.Rows[index]["STFullName"].ToString().Trim(), BillDate = dr.Rows[index]["BillDate"].ToString().Trim(), PTypeID_ = dr.Rows[index]["PTypeID_"].ToString().Trim(), PTypeCode = dr.Rows[index]["PTypeCode"].ToString().Trim(), Area = dr.Rows[index]["Area"].ToString().Trim(), PStandard = dr.Rows[index]["PStandard"].ToString().Trim(), PType = dr.Rows[index]["PType"].ToString().Trim(), PTypeName = dr.Rows[index]["PTypeName"].ToString().Trim(), Type = dr.Rows[index]["Type"].ToString().Trim(), SizeID = dr.Rows[index]["SizeID"].ToString().Trim(), SizeName = dr.Rows[index]["SizeName"].ToString().Trim(), ColorID = dr.Rows[index]["ColorID"].ToString().Trim(), ColorName = dr.Rows[index]["ColorName"].ToString().Trim(), Qty = dr.Rows[index]["Qty"].ToString().Trim(), Price = dr.Rows[index]["Price"].ToString().Trim(), Unit = dr.Rows[index]["Unit"].ToString().Trim(), Total = dr.Rows[index]["Total"].ToString().Trim() });
            }
            // The objects are in source row order, as in the other methods.
            return list;
        }
        /// <summary>
        /// 销售明细报表
        /// </summary>
        public List<SaleDetailReport> GetFZlxList(string EditionName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId, string PNum, string BNum, string ENum, string DbName)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // Identical to GetFZList apart from the interface method called,
            // GetFZSaleDetaillxReport, so both return the same object shape for a given table.
            List<SaleDetailReport> list = new List<SaleDetailReport>();
            //获取数据集
            DataTable dr = new DataTable();
            // Takes the same argument order and embedded strings as GetFZList.
            dr = phoneInterface.GetFZSaleDetaillxReport(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875), EmbeddedStringTable.ReadString(875));
            //根据查询条件给原datatable增加自列
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            // As in GetFZList, Unit is among the columns filled with empty values when missing.
            if (!dr.Columns.Contains("Unit"))
            {
                dr.Columns.Add("Unit", typeof(string));
            }
            if (!dr.Columns.Contains("SizeName"))
            {
                dr.Columns.Add("SizeName", typeof(string));
            }
            if (!dr.Columns.Contains("SizeID"))
            {
                dr.Columns.Add("SizeID", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorName"))
            {
                dr.Columns.Add("ColorName", typeof(string));
            }
            if (!dr.Columns.Contains("ColorID"))
            {
                dr.Columns.Add("ColorID", typeof(string));
            }
            if (!dr.Columns.Contains("PStandard"))
            {
                dr.Columns.Add("PStandard", typeof(string));
            }
            if (!dr.Columns.Contains("PType"))
            {
                dr.Columns.Add("PType", typeof(string));
            }
            if (!dr.Columns.Contains("BillCode"))
            {
                dr.Columns.Add("BillCode", typeof(string));
            }
            if (!dr.Columns.Contains("BillName"))
            {
                dr.Columns.Add("BillName", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeID_"))
            {
                dr.Columns.Add("BJSTypeID_", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeCode"))
            {
                dr.Columns.Add("BJSTypeCode", typeof(string));
            }
            if (!dr.Columns.Contains("BJSTypeName"))
            {
                dr.Columns.Add("BJSTypeName", typeof(string));
            }
            if (!dr.Columns.Contains("EtypeID"))
            {
                dr.Columns.Add("EtypeID", typeof(string));
            }
            if (!dr.Columns.Contains("EUserCode"))
            {
                dr.Columns.Add("EUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("EFullname"))
            {
                dr.Columns.Add("EFullname", typeof(string));
            }
            if (!dr.Columns.Contains("Area"))
            {
                dr.Columns.Add("Area", typeof(string));
            }
            if (!dr.Columns.Contains("STtypeId"))
            {
                dr.Columns.Add("STtypeId", typeof(string));
            }
            if (!dr.Columns.Contains("STUserCode"))
            {
                dr.Columns.Add("STUserCode", typeof(string));
            }
            if (!dr.Columns.Contains("STFullName"))
            {
                dr.Columns.Add("STFullName", typeof(string));
            }

            // The row count used for paging.
            int countnumber = dr.Rows.Count;//总行数

            // CountNub goes through the same parsing and page formula as the other methods.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                // For example, page 2 covers rows 18 to 37.
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            // A page starting beyond the table yields an empty list.
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Clamps a partial last page to the row count.
                twoNumber = countnumber ;

            }

            for (int index = oneNumber; index < twoNumber; index++)
            {
                // Fills the same properties as GetFZList, with the same required columns,
                // including BuserCode. UserCode, MTotal, MlRate and the BJSType properties stay
                // null.
                list.Add(new SaleDetailReport() { BillCode = dr.Rows[index]["BillCode"].ToString().Trim(), BillName = dr.Rows[index]["BillName"].ToString().Trim(), BTypeID_ = dr.Rows[index]["BTypeID_"].ToString().Trim(), BTypeName = dr.Rows[index]["BTypeName"].ToString().Trim(), BuserCode = dr.Rows[index]["BuserCode"].ToString().Trim(), EtypeID = dr.Rows[index]["EtypeID"].ToString().Trim(), EUserCode = dr.Rows[index]["EUserCode"].ToString().Trim(), EFullname = dr.Rows[index]["EFullname"].ToString().Trim(), STtypeId = dr.Rows[index]["STtypeId"].ToString().Trim(), STUserCode = dr.Rows[index]["STUserCode"].ToString().Trim(), STFullName = dr.Rows[index]["STFullName"].ToString().Trim(), BillDate = dr.Rows[index]["BillDate"].ToString().Trim(), PTypeID_ = dr.Rows[index]["PTypeID_"].ToString().Trim(), PTypeCode = dr.Rows[index]["PTypeCode"].ToString().Trim(), Area = dr.Rows[index]["Area"].ToString().Trim(), PStandard = dr.Rows[index]["PStandard"].ToString().Trim(), PType = dr.Rows[index]["PType"].ToString().Trim(), PTypeName = dr.Rows[index]["PTypeName"].ToString().Trim(), Type = dr.Rows[index]["Type"].ToString().Trim(), SizeID = dr.Rows[index]["SizeID"].ToString().Trim(), SizeName = dr.Rows[index]["SizeName"].ToString().Trim(), ColorID = dr.Rows[index]["ColorID"].ToString().Trim(), ColorName = dr.Rows[index]["ColorName"].ToString().Trim(), Qty = dr.Rows[index]["Qty"].ToString().Trim(), Price = dr.Rows[index]["Price"].ToString().Trim(), Unit = dr.Rows[index]["Unit"].ToString().Trim(), Total = dr.Rows[index]["Total"].ToString().Trim() });
            }
            // The objects are in source row order.
            return list;
        }
        /// <summary>
        /// 食品零售销售单查询
        /// </summary>
        public List<yaohuoSaleDetailReport> GetFZFZGetBillCourse(string EditionName, string BeginDate, string EndDate, string State, string EtypeID_, string BillCode, string KtypeID_, string KtypeID2_, string PtypeID_, string SaveBeginDate, string SaveEnddate, string CountNub, string LoginID, string StypeID_, string DbName)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);

            //创建返回的列表
            List<yaohuoSaleDetailReport> list = new List<yaohuoSaleDetailReport>();
            //获取数据集
            DataTable dr = new DataTable();
            // Unlike the sale-detail methods, this call passes the caller's filters straight
            // through with no embedded strings. DbName leads, and LoginID and StypeID_ come last,
            // after the save-date range. CountNub is not sent, so the full result is fetched and
            // paging happens locally below.
            dr = phoneInterface.GetFZFZGetBillCourse(DbName, BeginDate, EndDate, State, EtypeID_, BillCode, KtypeID_, KtypeID2_,
                PtypeID_, SaveBeginDate, SaveEnddate, LoginID, StypeID_);
            //根据查询条件给原datatable增加自列

            if (!dr.Columns.Contains("STFullName"))
            {
                // Ensures the six columns that a bill table may lack. InputNO3, InputName3,
                // InputNO4, InputName4 and COMMENT are read below, so a missing one becomes ""
                // rather than an ArgumentException.
                dr.Columns.Add("STFullName", typeof (string));
            }
            if (!dr.Columns.Contains("COMMENT"))
            {
                // The case-insensitive name matching covers this name: a single source column
                // named Comment or comment counts as present, and its values are kept.
                dr.Columns.Add("COMMENT", typeof(string));
            }
            if (!dr.Columns.Contains("InputName3"))
            {
                dr.Columns.Add("InputName3", typeof (string));
            }
            if (!dr.Columns.Contains("InputName4"))
            {
                dr.Columns.Add("InputName4", typeof(string));
            }
            if (!dr.Columns.Contains("InputNO4"))
            {
                dr.Columns.Add("InputNO4", typeof(string));
            }
            if (!dr.Columns.Contains("InputNO3"))
            {
                dr.Columns.Add("InputNO3", typeof(string));
            }
            // The number of bill rows returned by the interface, used to bound the page.
            int countnumber = dr.Rows.Count;//总行数

            // The same page arithmetic as the sale-detail methods: page 1 gives rows 0 to 17, and
            // page n gives rows 20n−22 to 20n−3.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                // For example, page 2 covers rows 18 to 37.
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            // A page beyond the last bill row returns the empty list.
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Shortens a partial last page to the row count.
                twoNumber = countnumber ;

            }

            // The loop variable is named r here. The bounds and the exclusive end are the same as
            // in the other methods.
            for (int r = oneNumber; r < twoNumber; r++)
            {
                // Builds one header object per row. Columns not ensured above (BillNumberId,
                // BillTypeID, BillTypeName, BillDate, BillCode, BillType, InputNO1, InputName1,
                // InputNO2, InputName2, KtypeID, KFullname, InputNO, InputName, KtypeID2,
                // KFullname2, Qty, Total, Summary, STypeID_, STypeName) must be present. SaveDate
                // is not assigned, so it stays null.
                list.Add(new yaohuoSaleDetailReport()
                {
                    BillNumberId = dr.Rows[r]["BillNumberId"].ToString().Trim(),
                    BillTypeID = dr.Rows[r]["BillTypeID"].ToString().Trim(),
                    BillTypeName = dr.Rows[r]["BillTypeName"].ToString().Trim(),
                    BillDate = dr.Rows[r]["BillDate"].ToString().Trim(),
                    BillCode = dr.Rows[r]["BillCode"].ToString().Trim(),
                    BillType = dr.Rows[r]["BillType"].ToString().Trim(),
                    InputNO1 = dr.Rows[r]["InputNO1"].ToString().Trim(),
                    InputName1 = dr.Rows[r]["InputName1"].ToString().Trim(),
                    InputNO2 = dr.Rows[r]["InputNO2"].ToString().Trim(),
                    InputName2 = dr.Rows[r]["InputName2"].ToString().Trim(),
                    InputNO3 = dr.Rows[r]["InputNO3"].ToString().Trim(),
                    InputName3 = dr.Rows[r]["InputName3"].ToString().Trim(),
                    InputNO4 = dr.Rows[r]["InputNO4"].ToString().Trim(),
                    InputName4 = dr.Rows[r]["InputName4"].ToString().Trim(),
                    KtypeID = dr.Rows[r]["KtypeID"].ToString().Trim(),
                    KFullname = dr.Rows[r]["KFullname"].ToString().Trim(),
                    InputNO = dr.Rows[r]["InputNO"].ToString().Trim(),
                    InputName = dr.Rows[r]["InputName"].ToString().Trim(),
                    KtypeID2 = dr.Rows[r]["KtypeID2"].ToString().Trim(),
                    KFullname2 = dr.Rows[r]["KFullname2"].ToString().Trim(),
                    Qty = dr.Rows[r]["Qty"].ToString().Trim(),
                    Total = dr.Rows[r]["Total"].ToString().Trim(),
                    COMMENT = dr.Rows[r]["COMMENT"].ToString().Trim(),
                    Summary = dr.Rows[r]["Summary"].ToString().Trim(),
                    STypeID_ = dr.Rows[r]["STypeID_"].ToString().Trim(),
                    STypeName = dr.Rows[r]["STypeName"].ToString().Trim()

                });
            }
            return list;
        }
        /// <summary>
        /// 食品零售销售单查询详情
        /// </summary>
        public List<yaohuodetailSaleDetailReport> GetFZFZGetBillCourseDetail(string EditionName, string Vchcode, string CountNub, string DbName)
        {
            //创建和某个基类的新实例，而该实例的类型是运行时确定的
            BasePhoneInterface phoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);

            //创建返回的列表
            List<yaohuodetailSaleDetailReport> list = new List<yaohuodetailSaleDetailReport>();
            //获取数据集
            DataTable dr_= new DataTable();
            // Fetches the line rows of one bill, identified by Vchcode. CountNub is not sent, so
            // all lines come back and paging is applied here.
            dr_ = phoneInterface.GetFZFZGetBillCourseDetail(DbName, Vchcode);
            // DataTable.Copy duplicates the schema and all rows into a new table. The columns
            // added below change only this copy, and the table returned by the interface keeps its
            // own column set.
            DataTable dr = dr_.Copy();
            //根据查询条件给原datatable增加自列

            if (!dr.Columns.Contains("STFullName"))
            {
                // Only two columns are ensured for detail rows. Every other column read in the
                // loop must come from the interface.
                dr.Columns.Add("STFullName", typeof(string));
            }
            if (!dr.Columns.Contains("COMMENT"))
            {
                // Contains matches case-insensitively when exactly one column differs only by
                // case. A source column named Comment therefore passes this check, and the later
                // read of "Comment" finds it. A table with neither spelling gets an empty COMMENT
                // column, which the "Comment" read then matches the same way, giving "".
                dr.Columns.Add("COMMENT", typeof(string));
            }
            // The number of detail lines returned for the bill.
            int countnumber = dr.Rows.Count;//总行数

            // The same page arithmetic again. A bill with 10 lines fits entirely on page 1, and
            // page 2 for it returns empty because the start of 18 is past the 10 rows.
            int count = Int32.Parse(CountNub);
            int oneNumber;
            int twoNumber;
            if (count == 1)
            {
                oneNumber = 0;
                twoNumber = 18;
            }
            else
            {
                oneNumber = 20 * (count - 1) - 1 - 1;
                twoNumber = 20 * count - 1 - 1;
            }
            // A page starting beyond the last line returns the empty list.
            if (oneNumber > countnumber)
            {
                return list;

            }

            if (twoNumber > countnumber)
            {
                // Clamps the end to the number of lines.
                twoNumber = countnumber ;

            }

            for (int r = oneNumber; r < twoNumber; r++)
            {
                // ColorId is read from the ColorID column, and colorname and sizename from their
                // lower-case names. None of DlyOrder, Vchcode, PtypeID_, PUserCode, Pfullname,
                // ColorID, colorname, SizeID, sizename, Qty, Price, RetailPrice, RetailTotal and
                // Total is ensured, so each must exist in the table.
                list.Add(new yaohuodetailSaleDetailReport()
                {
                    DlyOrder = dr.Rows[r]["DlyOrder"].ToString().Trim(),
                    Vchcode = dr.Rows[r]["Vchcode"].ToString().Trim(),
                    PtypeID_ = dr.Rows[r]["PtypeID_"].ToString().Trim(),
                    PUserCode = dr.Rows[r]["PUserCode"].ToString().Trim(),
                    Pfullname = dr.Rows[r]["Pfullname"].ToString().Trim(),
                    ColorId = dr.Rows[r]["ColorID"].ToString().Trim(),
                    colorname = dr.Rows[r]["colorname"].ToString().Trim(),
                    SizeID = dr.Rows[r]["SizeID"].ToString().Trim(),
                    sizename = dr.Rows[r]["sizename"].ToString().Trim(),
                    Qty = dr.Rows[r]["Qty"].ToString().Trim(),
                    Price = dr.Rows[r]["Price"].ToString().Trim(),
                    RetailPrice = dr.Rows[r]["RetailPrice"].ToString().Trim(),
                    RetailTotal = dr.Rows[r]["RetailTotal"].ToString().Trim(),
                    Total = dr.Rows[r]["Total"].ToString().Trim(),
                    Comment = dr.Rows[r]["Comment"].ToString().Trim()

                });
            }
            // The list holds the page's detail lines in source order.
            return list;
        }

        #region
        /// <summary>
        /// 销售明细报表
        /// </summary>
        public class SaleDetailReport
        {
            /// <summary>
            /// The single row shape for the four sale-detail methods. Each method fills a different
            /// subset, and any property it does not assign stays null. Every value is a string,
            /// including quantities and amounts, in whatever form ToString produced from the table
            /// cell.
            /// </summary>
            public SaleDetailReport()
            {

            }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillCode
            {
                get;
                set;
            }
            /// <summary>
            /// 备注
            /// </summary>
            public string BillName
            {
                get;
                set;
            }
            /// <summary>
            /// 结算客户编号
            /// </summary>
            public string BJSTypeID_
            {
                // Set only by GetList and GetlxList. GetFZList and GetFZlxList leave the three
                // BJSType properties null.
                get;
                set;
            }
            /// <summary>
            /// 结算客户工号
            /// </summary>
            public string BJSTypeCode
            {
                get;
                set;
            }
            /// <summary>
            /// 结算客户全名
            /// </summary>
            public string BJSTypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 业务员编号
            /// </summary>
            public string EtypeID
            {
                get;
                set;
            }
            /// <summary>
            /// 业务员工号
            /// </summary>
            public string EUserCode
            {
                get;
                set;
            }
            /// <summary>
            /// 业务员全名
            /// </summary>
            public string EFullname
            {
                get;
                set;
            }
            /// <summary>
            /// 地区
            /// </summary>
            public string Area
            {
                get;
                set;
            }
            /// <summary>
            /// 驻店员编号
            /// </summary>
            public string STtypeId
            {
                get;
                set;
            }
            /// <summary>
            /// 驻店员工号
            /// </summary>
            public string STUserCode
            {
                get;
                set;
            }
            /// <summary>
            /// 驻店员全名
            /// </summary>
            public string STFullName
            {
                get;
                set;
            }
            /// <summary>
            /// 颜色编号
            /// </summary>
            public string ColorID
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码编号
            /// </summary>
            public string SizeID
            {
                get;
                set;
            }
            /// <summary>
            /// 颜色名称
            /// </summary>
            public string ColorName
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码名称
            /// </summary>
            public string SizeName
            {
                get;
                set;
            }
            /// <summary>
            /// 日期
            /// </summary>
            public string BillDate
            {
                get;
                set;
            }
            /// <summary>
            /// 客户编号
            /// </summary>
            public string BTypeID_
            {
                get;
                set;
            }
            /// <summary>
            /// 客户工号
            /// </summary>
            public string  BuserCode
            {
                // Set only by GetFZList and GetFZlxList, from a BuserCode column. GetList and
                // GetlxList fill UserCode instead, so a consumer must read the property its method
                // sets.
                get;
                set;
            }
            /// <summary>
            /// 客户工号
            /// </summary>
            public string UserCode
            {
                // Set only by GetList and GetlxList, from the UserCode column.
                get;
                set;
            }
            /// <summary>
            /// 客户名称
            /// </summary>
            public string BTypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 货品编号
            /// </summary>
            public string PTypeID_
            {
                get;
                set;
            }
            /// <summary>
            /// 商品条码
            /// </summary>
            public string PTypeCode
            {
                get;
                set;
            }
            /// <summary>
            /// 商品规格
            /// </summary>
            public string PStandard
            {
                get;
                set;
            }
            /// <summary>
            /// 商品货号
            /// </summary>
            public string PType
            {
                get;
                set;
            }
            /// <summary>
            /// 商品全名
            /// </summary>
            public string PTypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 类型
            /// </summary>
            public string Type
            {
                get;
                set;
            }
            /// <summary>
            /// 计量单位
            /// </summary>
            public string Unit
            {
                // In GetFZList and GetFZlxList, this is "" when the source has no Unit column. In
                // GetList and GetlxList, the Unit column must exist.
                get;
                set;
            }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty
            {
                get;
                set;
            }
            /// <summary>
            /// 单价
            /// </summary>
            public string Price
            {
                get;
                set;
            }
            /// <summary>
            /// 金额
            /// </summary>
            public string Total
            {
                get;
                set;
            }
            /// <summary>
            /// 毛利
            /// </summary>
            public string MTotal
            {
                // Set only by GetList. The other methods leave it null.
                get;
                set;
            }
            /// <summary>
            /// 毛利率
            /// </summary>
            public string MlRate
            {
                // Set only by GetList, as the trimmed text of the MlRate cell. No arithmetic is
                // done here.
                get;
                set;
            }

        }
        /// <summary>
        /// 食品销售单表头
        /// </summary>
        public class yaohuoSaleDetailReport
        {
            /// <summary>
            /// The bill header shape filled by GetFZFZGetBillCourse, one object per row of the
            /// requested page. All properties are strings.
            /// </summary>
            public yaohuoSaleDetailReport()
            {

            }

            /// <summary>
            /// 单据内码
            /// </summary>
            public string BillNumberId
            {
                get;
                set;
            }
            /// <summary>
            /// 日期
            /// </summary>
            public string BillDate
            {
                get; 
                set;
            }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillCode
            {
                get;
                set;
            }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillTypeID
            {
                get;
                set;
            }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string BillTypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 单据属性编号
            /// </summary>
            public string BillType
            {
                get;
                set;
            }
            /// <summary>
            /// 客户编号
            /// </summary>
            public string InputNO1
            {
                get;
                set;
            }
            /// <summary>
            /// 客户名称
            /// </summary>
            public string InputName1
            {
                get;
                set;
            }
            /// <summary>
            /// 结算客户编号
            /// </summary>
            public string InputNO2
            {
                get;
                set;
            }
            /// <summary>
            /// 结算客户名称
            /// </summary>
            public string InputName2
            {
                get;
                set;
            }
            /// <summary>
            /// 员工编号编号
            /// </summary>
            public string InputNO3
            {
                // Read from a column that GetFZFZGetBillCourse adds when missing, so this is ""
                // rather than null when the source has no such column. The same holds for
                // InputName3, InputNO4 and InputName4.
                get;
                set;
            }
            /// <summary>
            /// 员工全名
            /// </summary>
            public string InputName3
            {
                get;
                set;
            }
            /// <summary>
            /// 驻店员编号
            /// </summary>
            public string InputNO4
            {
                get;
                set;
            }
            /// <summary>
            /// 驻店员全名
            /// </summary>
            public string InputName4
            {
                get;
                set;
            }

            /// <summary>
            /// 仓库编号
            /// </summary>
            public string KtypeID
            {
                get;
                set;
            }
            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KFullname
            {
                get;
                set;
            }
            /// <summary>
            /// 对方仓库工号
            /// </summary>
            public string InputNO
            {
                get;
                set;
            }
            /// <summary>
            /// 对方仓库名称
            /// </summary>
            public string InputName
            {
                get;
                set;
            }
            /// <summary>
            /// 调入仓库编号
            /// </summary>
            public string KtypeID2
            {
                get;
                set;
            }
            /// <summary>
            /// 调入仓库名称
            /// </summary>
            public string KFullname2
            {
                get;
                set;
            }
            /// <summary>
            /// 总数量
            /// </summary>
            public string Qty
            {
                get;
                set;
            }
            /// <summary>
            /// 总金额
            /// </summary>
            public string Total
            {
                get;
                set;
            }

            /// <summary>
            /// 备注
            /// </summary>
            public string COMMENT
            {
                // Also backed by an ensured column, and matched case-insensitively against the
                // source names.
                get;
                set;
            }
            /// <summary>
            /// 摘要
            /// </summary>
            public string Summary
            {
                get;
                set;
            }
            /// <summary>
            /// 工作组编号
            /// </summary>
            public string STypeID_
            {
                get;
                set;
            }
            /// <summary>
            /// 工作组全名
            /// </summary>
            public string STypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 保存时间
            /// </summary>
            public string SaveDate
            {
                // GetFZFZGetBillCourse does not assign this property, so it is null on every
                // object that method returns.
                get;
                set;
            }
        }
        /// <summary>
        /// 食品销售单行表头
        /// </summary>
        public class yaohuodetailSaleDetailReport
        {
            /// <summary>
            /// The bill line shape filled by GetFZFZGetBillCourseDetail, one object per detail row
            /// of the requested page.
            /// </summary>
            public yaohuodetailSaleDetailReport()
            {

            }
            /// <summary>
            /// 单号
            /// </summary>
            public string DlyOrder
            {
                get;
                set;
            }
            /// <summary>
            /// 单号内码
            /// </summary>
            public string Vchcode
            {
                get;
                set;
            }

            /// <summary>
            /// 货品编号
            /// </summary>
            public string PtypeID_
            {
                get;
                set;
            }

            /// <summary>
            /// 货品工号
            /// </summary>
            public string PUserCode
            {
                get;
                set;
            }
            /// <summary>
            /// 货品名称
            /// </summary>
            public string Pfullname
            {
                get;
                set;
            }
            /// <summary>
            /// 颜色编号
            /// </summary>
            public string ColorId
            {
                // Filled from the column named ColorID. The property name differs only in case
                // from the column name.
                get;
                set;
            }
            /// <summary>
            /// 颜色名称
            /// </summary>
            public string colorname
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码编号
            /// </summary>
            public string SizeID
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码名称
            /// </summary>
            public string sizename
            {
                get;
                set;
            }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty
            {
                get;
                set;
            }
            /// <summary>
            /// 单价
            /// </summary>
            public string Price
            {
                get;
                set;
            }
            /// <summary>
            /// 零售单价
            /// </summary>
            public string RetailPrice
            {
                get;
                set;
            }
            /// <summary>
            /// 零售总价
            /// </summary>
            public string RetailTotal
            {
                get;
                set;
            }
            /// <summary>
            /// 金额
            /// </summary>
            public string Total
            {
                get;
                set;
            }

            /// <summary>
            /// 行备注
            /// </summary>
            public string Comment
            {
                // Filled from the Comment column. If the source lacks it, the COMMENT column added
                // in GetFZFZGetBillCourseDetail matches this name case-insensitively and gives "".
                get;
                set;
            }
        }
        #endregion
    }
}
