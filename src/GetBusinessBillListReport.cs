/*
 * Reads report tables from the phone interface chosen by EditionName and turns their rows into
 * lists of nested classes whose properties are all strings. Each public method asks
 * PhoneInterfaceManger for the interface, runs one query on it with the database name and filters,
 * and then copies row fields by column name, trimming each value. GetList and
 * GetProcurementDetailStat first add any expected columns the query did not return, so the lookups
 * by name still find them. Four of the five methods page their result from the page number in
 * CountNub: the first page holds 18 rows and each later page holds 20. GetBillLookFujin returns
 * every row. No state is kept between calls, because each call builds its own table and list.
 */
namespace BLL.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Linq;

    /// <summary>
    /// Has no fields, so one instance can serve any number of calls. The interface version is
    /// looked up again on each call, which means callers can switch EditionName freely. The row
    /// classes are nested here, so code outside refers to them as
    /// GetBusinessBillListReport.BusinessBillListReport and so on.
    /// </summary>
    public class GetBusinessBillListReport
    {
        public GetBusinessBillListReport()
        {
        }

        /// <summary>
        /// Returns one page of bill lines as BusinessBillListReport objects. It maps the bill type
        /// for the edition, runs the query, pads the table with any missing columns, cuts out the
        /// page that CountNub asks for, and copies each row of that page. The flags are strings,
        /// and IsBusiness only takes effect when it is exactly "true".
        /// </summary>
        public List<BusinessBillListReport> GetList(string EditionName, string SortID, string UsedType, string IsBusiness, string BillTypeID, string BillNumberID, string CountNub, string DbName)
        {
            // The interface object is chosen by EditionName. Every query below goes through that
            // same instance, so the bill type mapping and the report query both use the same
            // edition.
            DBUtility.PhoneInterface.BasePhoneInterface PhoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<BusinessBillListReport> list = new List<BusinessBillListReport>();
            DataTable dt = new DataTable(); 
            // Translates the caller's bill type into the edition's own id. If the lookup comes
            // back blank or all spaces, the caller's BillTypeID is passed to the query unchanged.
            string newBillTypeID = DBUtility.Billtype.GetBillTypeid(BillTypeID, EditionName);
            if (newBillTypeID.Trim() == "") { 
                newBillTypeID = BillTypeID;
            }
            // The returned table replaces the empty one made above. Every later step reads from
            // this result.
            dt = PhoneInterface.GetBusinessBillListReport(DbName, SortID, UsedType, IsBusiness, newBillTypeID, BillNumberID);
            // Each column checked here is read by name in the loop below, and a lookup of a column
            // that does not exist throws. Padding the table lets a query that leaves some columns
            // out still produce rows. In an added column every cell is DBNull, and
            // DBNull.ToString() gives "", so those properties come out as empty strings.
            if (!dt.Columns.Contains("BargainTotal")) {
                dt.Columns.Add("BargainTotal", typeof(String));//打折后金额合计               
            }
            if (!dt.Columns.Contains("PreferenTotal")) {
                dt.Columns.Add("PreferenTotal", typeof(String)); //优惠后金额合计                
            }
            if (!dt.Columns.Contains("DetailType")) {
                dt.Columns.Add("DetailType", typeof(String)); //明细类型                
            }
            if (!dt.Columns.Contains("UnitRate")) {
                dt.Columns.Add("UnitRate", typeof(String)); //单位比例                
            }
            if (!dt.Columns.Contains("Serial")) {
                dt.Columns.Add("Serial", typeof(String));//序列号                
            }
            if (!dt.Columns.Contains("GoodsNumber")) {
                dt.Columns.Add("GoodsNumber", typeof(String)); //仓库货位编号                
            }
            if (!dt.Columns.Contains("GoodsOrder")) {
                dt.Columns.Add("GoodsOrder", typeof(String)); //仓库货位顺序                
            }
            if (!dt.Columns.Contains("ProduceDate")) {
                dt.Columns.Add("ProduceDate", typeof(String));//生产日期                
            }
            if (!dt.Columns.Contains("ValidDate")) {
                dt.Columns.Add("ValidDate", typeof(String)); //过期日期                
            }
            if (!dt.Columns.Contains("Dlyorder")) {
                dt.Columns.Add("Dlyorder", typeof(String));//送货单号                
            }
            if (!dt.Columns.Contains("OrderID")) {
                dt.Columns.Add("OrderID", typeof(String));//订单编号                
            }
            if (!dt.Columns.Contains("BillNumberID")) {
                dt.Columns.Add("BillNumberID", typeof(String));//单据编号                
            }
            //PTypeInfo
            if (!dt.Columns.Contains("PTypeId")) { 

                // The column is added as "PTypeId", but the loop reads it as "PTypeID". The
                // DataRow indexer falls back to a case-insensitive match when no exact match
                // exists, so both spellings reach the same column. Contains is also
                // case-insensitive, so a returned "PTypeID" column is not added a second time.
                dt.Columns.Add("PTypeId", typeof(String));//商品类别ID号                
            }
            if (!dt.Columns.Contains("PTypeCode")) {

                dt.Columns.Add("PTypeCode", typeof(String));//商品编号                
            }
            if (!dt.Columns.Contains("PStandard")) {

                dt.Columns.Add("PStandard", typeof(String));//规格                
            }
            if (!dt.Columns.Contains("PType")) {

                dt.Columns.Add("PType", typeof(String));//型号                
            }
            if (!dt.Columns.Contains("PTypeName")) {

                dt.Columns.Add("PTypeName", typeof(String));//商品名称                
            }
            //KTypeInfo            
            if (!dt.Columns.Contains("KTypeID")) {

                dt.Columns.Add("KTypeID", typeof(String));//仓库ID号                
            }
            if (!dt.Columns.Contains("KTypeCode")) {

                dt.Columns.Add("KTypeCode", typeof(String));//仓库编号                
            }
            if (!dt.Columns.Contains("KTypeName")) {

                dt.Columns.Add("KTypeName", typeof(String));//仓库名称                
            }           
            if (!dt.Columns.Contains("KTypeName2")) {

                dt.Columns.Add("KTypeName2", typeof(String));//第二仓库名称                
            }
            if (!dt.Columns.Contains("KTypeID2")) {

                dt.Columns.Add("KTypeID2", typeof(String));//第二仓库ID号                
            }
            if (!dt.Columns.Contains("Unit")) {

                dt.Columns.Add("Unit", typeof(String));//单位                
            }
            
            if (!dt.Columns.Contains("UnitQty")) {

                dt.Columns.Add("UnitQty", typeof(String));//数量                
            }
            if (!dt.Columns.Contains("Price")) {

                dt.Columns.Add("Price", typeof(String));//单价                
            }
            if (!dt.Columns.Contains("Total")) {

                dt.Columns.Add("Total", typeof(String));//金额合计                
            }
            if (!dt.Columns.Contains("Discount")) {

                dt.Columns.Add("Discount", typeof(String));//折扣（折扣率）                
            }
            if (!dt.Columns.Contains("DiscountPrice")) {

                dt.Columns.Add("DiscountPrice", typeof(String));//折扣单价                
            }
            if (!dt.Columns.Contains("discountmoney")) {

                dt.Columns.Add("discountmoney", typeof(String));//折扣金额                
            }
            if (!dt.Columns.Contains("PayMoneyAccount")) {

                dt.Columns.Add("PayMoneyAccount", typeof(String));//付款账户                
            }
            if (!dt.Columns.Contains("DiscountTotal")) {

                dt.Columns.Add("DiscountTotal", typeof(String));//折扣后金额合计                
            }

            if (!dt.Columns.Contains("Retailprice")) {

                dt.Columns.Add("Retailprice", typeof(String));//零售价                
            }
            if (!dt.Columns.Contains("Remark")) {

                dt.Columns.Add("Remark", typeof(String));//备注                
            }
            if (!dt.Columns.Contains("BarCode")) {

                dt.Columns.Add("BarCode", typeof(String));//产品条码                
            }
            //unit         
            if (!dt.Columns.Contains("unitID_")) {

                dt.Columns.Add("unitID_", typeof(String));//商品单位编号                
            }
            if (!dt.Columns.Contains("UsedType")) {

                // The inline list shows the codes this column carries. The code copies the value
                // through as text and never checks it.
                dt.Columns.Add("UsedType", typeof(String)); //1销售开票/2采购进货/3销售订货/4采购订货/5销售报价/6采购询价 /7零售                
            }           
            if (!dt.Columns.Contains("ColorID")) {

                dt.Columns.Add("ColorID", typeof(String));//颜色编号                
            }
            if (!dt.Columns.Contains("SizeID")) {
                dt.Columns.Add("SizeID", typeof(String));//尺码编号

            }
            //Color
            if (!dt.Columns.Contains("Color")) {
                dt.Columns.Add("Color", typeof(String));//颜色

            }
            //Size
            if (!dt.Columns.Contains("Size")) {
                dt.Columns.Add("Size", typeof(String));//尺码

            }
            if (!dt.Columns.Contains("BillID")) {

                dt.Columns.Add("BillID", typeof(String));//明细编号                
            }
            if (!dt.Columns.Contains("Comment")) {

                dt.Columns.Add("Comment", typeof(String));//注释                
            }

            // The row count bounds the page. Both the empty-page check and the clamp on Endid
            // compare against it.
            int i = dt.Rows.Count;

            int pagesize = 20;//每页记录
            int pagecount;//总页数
            int startid;//开始数据ID
            int Endid;//结束数据ID
            // CountNub must be a whole number; page 1 covers rows 0 to 17.
            pagecount = Int32.Parse(CountNub);
            if (pagecount == 1)
            {
                startid = 0;
                Endid = 20 - 1 - 1;
            }
            else
            {
                // Page p covers rows 20 * (p - 1) - 2 up to, but not including, 20 * p - 2. For
                // example, page 2 covers rows 18 to 37 and page 3 starts at 38.
                startid = pagesize * (pagecount - 1) - 1 - 1;//分页开始数据ID
                Endid = pagesize * pagecount - 1 - 1;//分页结束数据ID
            }
            // A start past the last row gives an empty list. A start equal to the row count also
            // gives an empty list, through the loop below. For example, with 30 rows, page 3
            // starts at 38, which is greater than 30, so the method returns at once.
            if (startid > i)
            {
                return list;
            }

            // This starting value goes into PassQty for every row unless IsBusiness is "true". The
            // variable is declared outside the loop, so in business mode each row overwrites it
            // before that row is added.
            String OrderStatus = "1953";
            // The last page stops at the final row.
            if (Endid > i)
            {
                // For example, with 30 rows page 2 starts at 18 and Endid is 38. The clamp brings
                // Endid down to 30, so the loop returns the 12 rows from 18 to 29.
                Endid = i;
            }
            // Only the rows of the requested page are read.
            for (int c = startid; c < Endid; c++)
            {
                // The comparison is ordinal and case-sensitive, so "True" or "1" leaves the fixed
                // value in place. In business mode, PassQty carries the trimmed Remark of the same
                // row, which means that row's PassQty and Remark hold the same text.
                if (IsBusiness == "true")
                {
                    OrderStatus = dt.Rows[c]["Remark"].ToString().Trim();
                }

                // Each property is the trimmed string form of one column. Several names differ
                // from their source: KTypeID goes into KTypeID_, KTypeID2 goes into KTypeID2_, and
                // PassQty comes from OrderStatus rather than from a column.
                list.Add(new BusinessBillListReport
                {
                    BillNumberID = dt.Rows[c]["BillNumberID"].ToString().Trim(),
                    KTypeID_ = dt.Rows[c]["KTypeID"].ToString().Trim(),
                    KTypeID2_ = dt.Rows[c]["KTypeID2"].ToString().Trim(),
                    KTypeName2 = dt.Rows[c]["KTypeName2"].ToString().Trim(),
                    ValidDate = dt.Rows[c]["ValidDate"].ToString().Trim(),
                    Dlyorder = dt.Rows[c]["Dlyorder"].ToString().Trim(),
                    OrderID = dt.Rows[c]["OrderID"].ToString().Trim(),
                    PTypeId = dt.Rows[c]["PTypeID"].ToString().Trim(),
                    PTypeCode = dt.Rows[c]["PTypeCode"].ToString().Trim(),
                    PStandard = dt.Rows[c]["PStandard"].ToString().Trim(),
                    PType = dt.Rows[c]["PType"].ToString().Trim(),
                    DetailType = dt.Rows[c]["DetailType"].ToString().Trim(),
                    PTypeName = dt.Rows[c]["PTypeName"].ToString().Trim(),
                    KTypeCode = dt.Rows[c]["KTypeCode"].ToString().Trim(),
                    KTypeName = dt.Rows[c]["KTypeName"].ToString().Trim(),
                    Unit = dt.Rows[c]["Unit"].ToString().Trim(),
                    UnitQty = dt.Rows[c]["UnitQty"].ToString().Trim(),
                    Price = dt.Rows[c]["Price"].ToString().Trim(),
                    Total = dt.Rows[c]["Total"].ToString().Trim(),
                    Discount = dt.Rows[c]["Discount"] == null ? "" : dt.Rows[c]["Discount"].ToString().Trim(),
                    DiscountPrice = dt.Rows[c]["DiscountPrice"].ToString().Trim(),
                    ColorID=dt.Rows[c]["ColorID"].ToString().Trim(),
                    SizeID=dt.Rows[c]["SizeID"].ToString().Trim(),
                    Color=dt.Rows[c]["Color"].ToString().Trim(),
                    Size=dt.Rows[c]["Size"].ToString().Trim(),
                    UnitNum=dt.Rows[c]["UnitNum"].ToString().Trim(),
                    discountmoney = dt.Rows[c]["discountmoney"].ToString().Trim(),
                    PayMoneyAccount = dt.Rows[c]["PayMoneyAccount"].ToString().Trim(),
                    DiscountTotal = dt.Rows[c]["DiscountTotal"].ToString().Trim(),
                    Retailprice = dt.Rows[c]["Retailprice"].ToString().Trim(),
                    Remark = dt.Rows[c]["Remark"].ToString().Trim(),
                    BarCode = dt.Rows[c]["BarCode"].ToString().Trim(),
                    unitID_ = dt.Rows[c]["unitID_"].ToString().Trim(),
                    UsedType = dt.Rows[c]["UsedType"].ToString().Trim(),
                    BillID = dt.Rows[c]["BillID"].ToString().Trim(),
                    Comment = dt.Rows[c]["Comment"].ToString().Trim(),
                    PassQty = OrderStatus,
                    GoodsNumber = dt.Rows[c]["GoodsNumber"].ToString().Trim(),
                    Serial = dt.Rows[c]["Serial"].ToString().Trim(),
                    UnitRate = dt.Rows[c]["UnitRate"].ToString().Trim(),
                    PreferenTotal =dt.Rows[c]["PreferenTotal"].ToString().Trim(),
                    BargainTotal = dt.Rows[c]["BargainTotal"].ToString().Trim(),
                    GoodsOrder = dt.Rows[c]["GoodsOrder"].ToString().Trim(),
                    ProduceDate = dt.Rows[c]["ProduceDate"].ToString().Trim(),
                });
            }
            return list;
        }

/// <summary>
/// Returns every row that GetBillLookFujin yields for one bill number, without paging. No columns
/// are added first, so each of the seven columns read below must be in the result or the row lookup
/// throws.
/// </summary>
public List<GetBillLookFujinList> GetBillLookFujin(string EditionName, string DbName, string BillNumberID)
{
    DBUtility.PhoneInterface.BasePhoneInterface PhoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
    List<GetBillLookFujinList> list = new List<GetBillLookFujinList>();
    DataTable dt = new DataTable();
    // Copy() returns a new DataTable with the same schema and rows. The loop therefore reads its
    // own table and not the object the interface handed back.
    dt = PhoneInterface.GetBillLookFujin(DbName, BillNumberID).Copy();
    for (int c = 0; c < dt.Rows.Count; c++)
    {
        list.Add(new GetBillLookFujinList
        {
            FileName = dt.Rows[c]["FileName"].ToString().Trim(),
            Size = dt.Rows[c]["Size"].ToString().Trim(),
            Uploadid = dt.Rows[c]["Uploadid"].ToString().Trim(),
            Uploadfullname = dt.Rows[c]["Uploadfullname"].ToString().Trim(),
            Uploaddate = dt.Rows[c]["Uploaddate"].ToString().Trim(),
            Comment = dt.Rows[c]["Comment"].ToString().Trim(),
            Data = dt.Rows[c]["Data"].ToString().Trim(),
        });
    }
    return list;
}

/// <summary>
/// Holds one bill line for the client, with every value as a string. GetList fills it from the
/// padded table. StockUniqueID is the one property GetList does not assign.
/// </summary>
public class BusinessBillListReport
{
    public BusinessBillListReport()
    {
    }

    public string BillNumberID { get; set; }
    public string UnitRate { get; set; }
    public string StockUniqueID { get; set; }
    public string GoodsOrder { get; set; }
    public string GoodsNumber { get; set; }
    public string ProduceDate { get; set; }
    public string ValidDate { get; set; }
    public string Serial { get; set; }
    public string OrderID { get; set; }
    public string PTypeId { get; set; }
    public string PTypeCode { get; set; }
    public string PStandard { get; set; }
    public string PType { get; set; }
    public string PTypeName { get; set; }
    public string KTypeCode { get; set; }
    public string KTypeName { get; set; }
    public string Unit { get; set; }
    public string discountmoney { get; set; }
    public string UnitQty { get; set; }
    public string Price { get; set; }
    public string Total { get; set; }
    public string Discount { get; set; }
    public string DiscountPrice { get; set; }
    public string PayMoneyAccount { get; set; }
    public string DiscountTotal { get; set; }
    public string Retailprice { get; set; }
    public string Remark { get; set; }
    public string BarCode { get; set; }
    public string unitID_ { get; set; }
    public string Dlyorder { get; set; }
    public string UsedType { get; set; }
    public string ColorID { get; set; }
    public string SizeID { get; set; }
    public string Color { get; set; }
    public string Size { get; set; }
    public string BillID { get; set; }
    public string Comment { get; set; }
    public string UnitNum { get; set; }
    /// <summary>
    /// Filled from OrderStatus in GetList. It holds either the fixed starting value or the row's
    /// Remark, and is not read from any column.
    /// </summary>
    public string PassQty { get; set; }
    public string DetailType { get; set; }
    public string PreferenTotal { get; set; }
    public string BargainTotal { get; set; }
    /// <summary>
    /// Comes from the KTypeID column. KTypeID2_ below comes from KTypeID2.
    /// </summary>
    public string KTypeID_ { get; set; }
    public string KTypeID2_ { get; set; }
    public string KTypeName2 { get; set; }
}

/// <summary>
/// Returns one page of goods purchase statistics. The interface call receives the date range, the
/// type-id filters, j and UserId unchanged. Paging follows GetList, with 18 rows on page 1 and 20
/// on each later page.
/// </summary>
public List<GetProcurementGoods> GetProcurementGoodsStat(string EditionName, string DbName, string StartDate, string EndDate, string PTypeId, string BTypeId, string ETypeId, string KTypeId, string stypeId, string STypeID_, int j, string CountNub, string UserId)
{
    DBUtility.PhoneInterface.BasePhoneInterface PhoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
    List<GetProcurementGoods> list = new List<GetProcurementGoods>();
    DataTable dt = new DataTable();

    // No columns are added to this table. All eleven columns read in the loop must come back from
    // the query.
    dt = PhoneInterface.GetProcurementGoodsStat(DbName, StartDate, EndDate, PTypeId, BTypeId, ETypeId, KTypeId, stypeId, STypeID_, j, UserId).Copy();

    int i = dt.Rows.Count;

    int pagesize = 20;//每页记录
    int pagecount;//总页数
    int startid;//开始数据ID
    int Endid;//结束数据ID
    // Int32.Parse throws FormatException on text that is not a number, so CountNub has to be a
    // plain integer string. Page 2, for example, gives startid 18 and Endid 38.
    pagecount = Int32.Parse(CountNub);
    if (pagecount == 1)
    {
        startid = 0;
        Endid = 20 - 1 - 1;
    }
    else
    {
        startid = pagesize * (pagecount - 1) - 1 - 1;//分页开始数据ID
        Endid = pagesize * pagecount - 1 - 1;//分页结束数据ID
    }
    if (startid > i)
    {
        return list;
    }
    // Stops the last page at the final row, as in GetList.
    if (Endid > i)
    {
        Endid = i;
    }
    for (int c = startid; c < Endid; c++)
    {
        // PTypeID and ParID are copied into PTypeID_ and ParID_. The remaining properties keep the
        // same names as their columns.
        list.Add(new GetProcurementGoods
        {
            PTypeID_ = dt.Rows[c]["PTypeID"].ToString().Trim(),
            PTypeName = dt.Rows[c]["PTypeName"].ToString().Trim(),
            ParID_ = dt.Rows[c]["ParID"].ToString().Trim(),
            Sonnum = dt.Rows[c]["Sonnum"].ToString().Trim(),
            UserCode = dt.Rows[c]["UserCode"].ToString().Trim(),
            Qty = dt.Rows[c]["Qty"].ToString().Trim(),
            Price = dt.Rows[c]["Price"].ToString().Trim(),
            Total = dt.Rows[c]["Total"].ToString().Trim(),
            Unit = dt.Rows[c]["Unit"].ToString().Trim(),
            PStandard = dt.Rows[c]["PStandard"].ToString().Trim(),
            PType = dt.Rows[c]["PType"].ToString().Trim()

        });
    }

    return list;
}

/// <summary>
/// Holds one row of goods purchase statistics as strings. GetProcurementGoodsStat creates one of
/// these for each row of the requested page.
/// </summary>
public class GetProcurementGoods
{
    public GetProcurementGoods()
    {

    }
    public string PTypeID_ { get; set; }
    public string ParID_ { get; set; }
    public string PTypeName { get; set; }
    public string Sonnum { get; set; }
    public string UserCode { get; set; }
    public string Qty { get; set; }
    public string Price { get; set; }
    public string Total { get; set; }
    public string Unit { get; set; }
    public string PStandard { get; set; }
    public string PType { get; set; }
}


/// <summary>
/// Returns one page of supplier purchase statistics, paged in the same way as
/// GetProcurementGoodsStat. Its parameter order differs from that method: stypeId comes before the
/// dates, and DTypeId is an extra filter. Callers have to match this signature rather than the
/// goods version.
/// </summary>
public List<GetProcurementSupplier> GetProcurementSupplierStat(string EditionName, string DbName, string stypeId, string StartDate, string EndDate, string KTypeId, string PTypeId, string ETypeId, string BTypeId, string DTypeId, int j, string CountNub, string UserId)
{

    List<GetProcurementSupplier> list = new List<GetProcurementSupplier>();
    DataTable dt = new DataTable();
    DBUtility.PhoneInterface.BasePhoneInterface PhoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
    // The filters are passed to the interface in the same order they arrive in, followed by j and
    // UserId.
    dt = PhoneInterface.GetProcurementSupplierStat(DbName, stypeId, StartDate, EndDate, KTypeId, PTypeId, ETypeId, BTypeId, DTypeId, j, UserId).Copy();

    int i = dt.Rows.Count;

    int pagesize = 20;//每页记录
    int pagecount;//总页数
    int startid;//开始数据ID
    int Endid;//结束数据ID
    pagecount = Int32.Parse(CountNub);
    if (pagecount == 1)
    {
        startid = 0;
        Endid = 20 - 1 - 1;
    }
    else
    {
        startid = pagesize * (pagecount - 1) - 1 - 1;//分页开始数据ID
        Endid = pagesize * pagecount - 1 - 1;//分页结束数据ID
    }
    // Same bounds as the other paged methods. A page that starts past the row count gives an empty
    // list.
    if (startid > i)
    {
        return list;
    }
    if (Endid > i)
    {
        Endid = i;
    }
    for (int c = startid; c < Endid; c++)
    {
        // The supplier name in the BTypeName column is stored in the PTypeName property. BTypeID
        // goes into BTypeID_ and ParID into ParID_.
        list.Add(new GetProcurementSupplier
        {
            BTypeID_ = dt.Rows[c]["BTypeID"].ToString().Trim(),
            PTypeName = dt.Rows[c]["BTypeName"].ToString().Trim(),
            ParID_ = dt.Rows[c]["ParID"].ToString().Trim(),
            Sonnum = dt.Rows[c]["Sonnum"].ToString().Trim(),
            UserCode = dt.Rows[c]["UserCode"].ToString().Trim(),
            Qty = dt.Rows[c]["Qty"].ToString().Trim(),
            Price = dt.Rows[c]["Price"].ToString().Trim(),
            Total = dt.Rows[c]["Total"].ToString().Trim(),
            Unit = dt.Rows[c]["Unit"].ToString().Trim()

        });
    }

    return list;
}
/// <summary>
/// Holds one row of supplier statistics. Its PTypeName property carries the supplier name, taken
/// from BTypeName.
/// </summary>
public class GetProcurementSupplier
{
    public GetProcurementSupplier()
    {

    }
    public string BTypeID_ { get; set; }
    public string ParID_ { get; set; }
    public string PTypeName { get; set; }
    public string Sonnum { get; set; }
    public string UserCode { get; set; }
    public string Qty { get; set; }
    public string Price { get; set; }
    public string Total { get; set; }
    public string Unit { get; set; }
}


/// <summary>
/// Returns one page of purchase detail lines. The query result is first padded with any missing
/// optional columns, then paged as in GetList. No j argument is passed here. The date filter is
/// named BeginDate rather than StartDate.
/// </summary>
public List<ProcurementDetail> GetProcurementDetailStat(string EditionName, string DbName, string sortid, string stypeid_, string BeginDate, string EndDate, string KTypeID_, string PTypeID_, string ETypeID, string BTypeID_, string CountNub, string UserId)
{
    List<ProcurementDetail> list = new List<ProcurementDetail>();

    DataTable dt = new DataTable();
    DBUtility.PhoneInterface.BasePhoneInterface PhoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
    dt = PhoneInterface.GetProcurementDetailStat(DbName, sortid, stypeid_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId).Copy();

    // Any column added here holds DBNull in every row, so the matching property reads as "".
    // Columns the loop reads but that are not in this list, such as BillDate, BTypeID, PTypeID,
    // PTypeCode, Type, Unit, Qty, Price and Total, must come back from the query.
    if (!dt.Columns.Contains("Size"))
    {
        dt.Columns.Add("Size", typeof(String));//尺码名称

    }
    if (!dt.Columns.Contains("Color"))
    {
        dt.Columns.Add("Color", typeof(String));//颜色名称

    }

    if (!dt.Columns.Contains("SizeID"))
    {
        dt.Columns.Add("SizeID", typeof(String));//尺码

    }

    if (!dt.Columns.Contains("ColorID"))
    {
        dt.Columns.Add("ColorID", typeof(String));//颜色

    }

    if (!dt.Columns.Contains("BillCode"))
    {
        dt.Columns.Add("BillCode", typeof(String));//业务单号
    }
    if (!dt.Columns.Contains("BillName"))
    {
        dt.Columns.Add("BillName", typeof(String));//单据类型
    }
    if (!dt.Columns.Contains("BJSTypeID"))
    {
        dt.Columns.Add("BJSTypeID", typeof(String));//结算方式

    }
    if (!dt.Columns.Contains("BJSTypeCode"))
    {
        dt.Columns.Add("BJSTypeCode", typeof(String));//结算方式

    }
    if (!dt.Columns.Contains("BJSTypeName"))
    {
        dt.Columns.Add("BJSTypeName", typeof(String));//结算方式

    }
    if (!dt.Columns.Contains("EtypeID"))
    {
        dt.Columns.Add("EtypeID", typeof(String));//经办人

    }
    if (!dt.Columns.Contains("EUserCode"))
    {
        dt.Columns.Add("EUserCode", typeof(String));//经办人编号

    }
    if (!dt.Columns.Contains("EFullname"))
    {
        dt.Columns.Add("EFullname", typeof(String));//经办人姓名

    }
    if (!dt.Columns.Contains("Area"))
    {
        dt.Columns.Add("Area", typeof(String));//区域

    }
    // The loop reads this department column by the same spelling and copies it into the STtypeId
    // property.
    if (!dt.Columns.Contains("STi_meid"))
    {
        dt.Columns.Add("STi_meid", typeof(String));//部门

    }
    if (!dt.Columns.Contains("STUserCode"))
    {
        dt.Columns.Add("STUserCode", typeof(String));//部门编号

    }
    if (!dt.Columns.Contains("STFullName"))
    {
        dt.Columns.Add("STFullName", typeof(String));//部门姓名

    }
    if (!dt.Columns.Contains("PTypeID_"))
    {
        dt.Columns.Add("PTypeID_", typeof(String));//商品类别ID号

    }
    if (!dt.Columns.Contains("PStandard"))
    {

        dt.Columns.Add("PStandard", typeof(String));//规格                
    }
    if (!dt.Columns.Contains("PType"))
    {

        dt.Columns.Add("PType", typeof(String));//型号                
    }

    // The paging from here on matches GetList: page 1 covers rows 0 to 17, and page p covers rows
    // 20 * (p - 1) - 2 up to 20 * p - 2, cut off at the row count.
    int i = dt.Rows.Count;

    int pagesize = 20;//每页记录
    int pagecount;//总页数
    int startid;//开始数据ID
    int Endid;//结束数据ID
    pagecount = Int32.Parse(CountNub);
    if (pagecount == 1)
    {
        startid = 0;
        Endid = 20 - 1 - 1;
    }
    else
    {
        startid = pagesize * (pagecount - 1) - 1 - 1;//分页开始数据ID
        Endid = pagesize * pagecount - 1 - 1;//分页结束数据ID
    }
    // Returns the empty list when the requested page starts past the last row.
    if (startid > i)
    {
        return list;
    }
    if (Endid > i)
    {
        Endid = i;
    }


    for (int c = startid; c < Endid; c++)
    {

        // Color and Size are copied into ColorName and SizeName. STi_meid goes into STtypeId, and
        // BTypeID and BJSTypeID go into BTypeID_ and BJSTypeID_. UserCode comes from the query's
        // UserCode column.
        list.Add(new ProcurementDetail
        {
            ColorID = dt.Rows[c]["ColorID"].ToString().Trim(),
            SizeID = dt.Rows[c]["SizeID"].ToString().Trim(),
            ColorName = dt.Rows[c]["Color"].ToString().Trim(),
            SizeName = dt.Rows[c]["Size"].ToString().Trim(),
            BillCode = dt.Rows[c]["BillCode"].ToString().Trim(),
            BillDate = dt.Rows[c]["BillDate"].ToString().Trim(),
            BillName = dt.Rows[c]["BillName"].ToString().Trim(),
            BTypeID_ = dt.Rows[c]["BTypeID"].ToString().Trim(),
            UserCode = dt.Rows[c]["UserCode"].ToString().Trim(),
            BTypeName = dt.Rows[c]["BTypeName"].ToString().Trim(),
            BJSTypeID_ = dt.Rows[c]["BJSTypeID"].ToString().Trim(),
            BJSTypeCode = dt.Rows[c]["BJSTypeCode"].ToString().Trim(),
            BJSTypeName = dt.Rows[c]["BJSTypeName"].ToString().Trim(),
            EtypeID = dt.Rows[c]["EtypeID"].ToString().Trim(),
            EUserCode = dt.Rows[c]["EUserCode"].ToString().Trim(),
            EFullname = dt.Rows[c]["EFullname"].ToString().Trim(),
            STtypeId =dt.Rows[c]["STi_meid"].ToString().Trim(),
            STUserCode = dt.Rows[c]["STUserCode"].ToString().Trim(),
            STFullName = dt.Rows[c]["STFullName"].ToString().Trim(),
            PTypeID_ = dt.Rows[c]["PTypeID"].ToString().Trim(),
            PTypeCode = dt.Rows[c]["PTypeCode"].ToString().Trim(),
            Area = dt.Rows[c]["Area"].ToString().Trim(),
            PStandard = dt.Rows[c]["PStandard"].ToString().Trim(),
            PType = dt.Rows[c]["PType"].ToString().Trim(),
            PTypeName = dt.Rows[c]["PTypeName"].ToString().Trim(),
            Type = dt.Rows[c]["Type"].ToString().Trim(),
            Unit = dt.Rows[c]["Unit"].ToString().Trim(),
            Qty = dt.Rows[c]["Qty"].ToString().Trim(),
            Price = dt.Rows[c]["Price"].ToString().Trim(),
            Total = dt.Rows[c]["Total"].ToString().Trim(),

        });
    }
    return list;
}

/// <summary>
/// Holds one purchase detail line as strings. GetProcurementDetailStat assigns every property here
/// except BuserCode.
/// </summary>
public class ProcurementDetail
{
    public ProcurementDetail()
    {

    }

    public string BillCode { get; set; }//业务单号
    public string BillName { get; set; }
    public string BJSTypeID_ { get; set; }
    public string BJSTypeCode { get; set; }
    public string BJSTypeName { get; set; }
    public string EtypeID { get; set; }
    public string EUserCode { get; set; }
    public string EFullname { get; set; }
    public string Area { get; set; }
    public string STtypeId { get; set; }
    public string STUserCode { get; set; }
    public string STFullName { get; set; }
    public string ColorID { get; set; }
    public string SizeID { get; set; }
    public string ColorName { get; set; }
    public string SizeName { get; set; }
    public string BillDate { get; set; }
    public string BTypeID_ { get; set; }
    public string BuserCode { get; set; }
    public string UserCode{get;set;}
   
    public string BTypeName { get; set; }
    public string PTypeID_ { get; set; }
    public string PTypeCode { get; set; }
    public string PStandard { get; set; }
    public string PType { get; set; }
    public string PTypeName { get; set; }
    public string Type { get; set; }
    public string Unit { get; set; }
    public string Qty { get; set; }
    public string Price { get; set; }
    public string Total { get; set; }
}

/// <summary>
/// Holds one row from GetBillLookFujin, keeping the same property names as the seven columns it is
/// copied from.
/// </summary>
public class GetBillLookFujinList
{
    public GetBillLookFujinList()
    {
    }


    public string FileName { get; set; }
    public string Size { get; set; }
    public string Uploadid { get; set; }
    public string Uploadfullname { get; set; }
    public string Uploaddate { get; set; }
    public string Comment { get; set; }
    public string Data { get; set; }
}


    }
}
