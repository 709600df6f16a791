using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;
using Model.JsonClass;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Stock detail, stock by colour and size over an area's warehouses, job numbers, serial
    /// numbers and price track.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// The products a tree report lists and each one's products below it (columns Top, Id):
        /// with @j = 0 every product (leaf) under @p, else the children of class @p ('' or
        /// '00000' is the root).
        /// </summary>
        private const string ProductTree = @"with recursive under(Id) as (
                select typeId from ptype where case when @p in ('', '00000') then ParId = '00000' else typeId = @p end
                union all select p.typeId from ptype p join under u on p.ParId = u.Id),
            picked(typeId) as (
                select typeId from ptype where deleted = 0 and case when @j = 0 then sonnum = 0 and typeId in (select Id from under)
                    else ParId = case when @p = '' then '00000' else @p end end),
            tree(Top, Id) as (
                select typeId, typeId from picked
                union all select t.Top, p.typeId from ptype p join tree t on p.ParId = t.Id) ";

        /// <summary>
        /// The warehouses of branch @s (all when '') among @k (one id or a comma list; all when '').
        /// </summary>
        private const string AreaStocks = "select typeId from stock k where k.deleted = 0 and (@s = '' or k.STypeId = @s) and (@k = '' or instr(',' || @k || ',', ',' || k.typeId || ',') > 0)";

        /// <summary>
        /// Stock of a warehouse by product (or class, summed over its products), from the stock
        /// by colour and size when ColorID or SizeID is given. PNum and KNum search the product
        /// and warehouse codes and names; NotZreo 1 leaves out products without stock.
        /// </summary>
        public DataTable GetStockMXReport(string DbName, string KTypeID_, string PTypeID_, string ColorID, string SizeID, int j, string LoginID, string PNum, string KNum, int NotZreo, string STypeID_)
        {
            bool byAttribute = (ColorID ?? "") != "" || (SizeID ?? "") != "";
            string source = byAttribute
                ? "(select KtypeId, PtypeId, Qty, Total from FZGoodsStocks where (@c = '' or ColorId = @c) and (@z = '' or SizeId = @z))"
                : "GoodsStocks";
            string sql = ProductTree + @"select p.typeId as PTypeID_Name, p.ParId as ParID_, p.sonnum as why_n, p.BarCode, p.FullName as DTypeID_Name,
                    @c as ColorID_, ifnull((select ColorName from ColorType where ColorId = @c), '') as ColorID_Name,
                    @z as Size_, ifnull((select SizeName from SizeType where SizeId = @z), '') as Size_Name, p.Unit1 as Unit_Name,
                    ifnull(sum(g.Qty), 0) as Stock_Qty, ifnull(sum(g.Total), 0) as Total,
                    case when ifnull(sum(g.Qty), 0) = 0 then 0 else round(sum(g.Total) / sum(g.Qty), 4) end as AveTotal,
                    ifnull((select Price from PtypePrice where PtypeId = p.typeId and UnitId = 1 and PriceName = '零售价'), 0) as RetailPrice
                from tree t join ptype p on p.typeId = t.Top
                left join " + source + @" g on g.PtypeId = t.Id and g.KtypeId in (" + AreaStocks + @"
                    and (@kn = '' or k.UserCode like '%' || @kn || '%' or k.FullName like '%' || @kn || '%'))
                where @pn = '' or p.UserCode like '%' || @pn || '%' or p.FullName like '%' || @pn || '%'
                group by p.typeId
                having @nz = 0 or ifnull(sum(g.Qty), 0) <> 0
                order by p.UserCode, p.typeId";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@p", PTypeID_ ?? "", "@j", j, "@c", ColorID ?? "", "@z", SizeID ?? "",
                "@s", STypeID_ ?? "", "@k", KTypeID_ ?? "", "@kn", KNum ?? "", "@pn", PNum ?? "", "@nz", NotZreo).Tables[0];
        }

        /// <summary>
        /// Stock by colour and size over the warehouses of an area (branch STypeID_, warehouses
        /// KTypeID_): rows grouped by the product (or class) and the given columns of
        /// FZGoodsStocks, the same split by warehouse (dt2) and the area's warehouses (dt3).
        /// </summary>
        private static DataTable FZStock(string DbName, string STypeID_, string KTypeID_, string PTypeID_, string ColorID, string SizeID, int j, string[] groups, out DataTable dt2, out DataTable dt3)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            object[] parms = { "@s", STypeID_ ?? "", "@k", KTypeID_ ?? "", "@p", PTypeID_ ?? "", "@j", j, "@c", ColorID ?? "", "@z", SizeID ?? "" };
            string columns = "";
            string groupBy = "p.typeId";
            foreach (string group in groups)
            {
                columns += ", " + group;
                groupBy += ", " + group.Substring(0, group.IndexOf(" as ", StringComparison.Ordinal));
            }
            string select = ProductTree + "select p.typeId as PTypeID_, p.sonnum as FSonTypeID, p.UserCode as UserCode_, p.FullName as FullName_" + columns;
            string sums = ", ifnull(sum(g.Qty), 0) as Qty, ifnull(sum(g.Total), 0) as Total";
            string from = @" from tree t join ptype p on p.typeId = t.Top
                {0} join FZGoodsStocks g on g.PtypeId = t.Id and g.KtypeId in (" + AreaStocks + @")
                    and (@c = '' or g.ColorId = @c) and (@z = '' or g.SizeId = @z)
                left join ColorType c on c.ColorId = g.ColorId left join SizeType z on z.SizeId = g.SizeId ";
            string orderBy = " order by p.UserCode, " + groupBy;
            dt2 = db.Query(select + ", k.typeId as KTypeID_, k.FullName as KTypename" + sums + string.Format(from, "")
                + "join stock k on k.typeId = g.KtypeId group by " + groupBy + ", k.typeId" + orderBy + ", k.UserCode", parms).Tables[0];
            dt3 = db.Query("select typeId as KTypeID_, FullName as KTypename from stock where sonnum = 0 and typeId in (" + AreaStocks + ") order by UserCode", parms).Tables[0];
            // Without colour and size every product is listed, with or without stock.
            return db.Query(select + sums + string.Format(from, groups.Length == 0 ? "left" : "") + "group by " + groupBy + orderBy, parms).Tables[0];
        }

        public DataTable GetFZStockAreaReportList(string DbName, string LoginID, string STypeID_, string KTypeID_, string PTypeID_, int j, out DataTable dt2, out DataTable dt3)
        {
            return FZStock(DbName, STypeID_, KTypeID_, PTypeID_, "", "", j, new string[0], out dt2, out dt3);
        }

        /// <summary>
        /// As GetFZStockAreaReportList, a row for each colour and size of a product.
        /// </summary>
        public DataTable GetFZStockAreaDetailReportList(string DbName, string LoginID, string STypeID_, string KTypeID_, string PTypeID_, string ColorID, string SizeID, int j, out DataTable dt2, out DataTable dt3)
        {
            string[] groups = { "g.ColorId as ColorID_", "ifnull(c.ColorName, '') as ColorName_", "g.SizeId as SizeID_", "ifnull(z.SizeName, '') as SizeName_" };
            return FZStock(DbName, STypeID_, KTypeID_, PTypeID_, ColorID, SizeID, j, groups, out dt2, out dt3);
        }

        /// <summary>
        /// A product's job numbers in stock in a warehouse ('' for all), with their quantities,
        /// dates and their order (oldest produced first).
        /// </summary>
        public DataTable GetGoodsNumber(string DbName, string KTypeid, string PTypeid)
        {
            string sql = @"select g.KtypeId as KTypeID_, k.UserCode as KUserCode, k.FullName as SFullName, g.PtypeId as PTypeID_,
                    p.UserCode as PUserCode, p.FullName as PFullName, g.Qty, g.Price as CostPrice, g.JobNumber as GoodsNumber,
                    ifnull(i.ProduceDate, '') as ProduceDate, ifnull(i.ValidDate, '') as ValidDate,
                    row_number() over (partition by g.KtypeId, g.PtypeId order by ifnull(i.ProduceDate, ''), g.JobNumber) as GoodsOrder,
                    g.rowid as StockUniqueID
                from GoodsStocks g join ptype p on p.typeId = g.PtypeId join stock k on k.typeId = g.KtypeId
                left join JobNumberInfo i on i.PtypeId = g.PtypeId and i.JobNumber = g.JobNumber
                where g.JobNumber <> '' and g.Qty <> 0 and (@k = '' or g.KtypeId = @k) and (@p = '' or g.PtypeId = @p)
                order by k.UserCode, p.UserCode, GoodsOrder";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@k", KTypeid ?? "", "@p", PTypeid ?? "").Tables[0];
        }

        /// <summary>
        /// The posted bill lines that moved a job number between two dates, oldest first.
        /// </summary>
        public DataTable GetListTrack(string DbName, string KTypeid, string PTypeid, string JobNumber, string BeginDate, string EndDate, string LoginId)
        {
            string sql = @"select d.PtypeId as PTypeID_, p.UserCode as PUserCode, p.FullName as PFullName, d.KtypeId as KTypeID_,
                    ifnull(k.UserCode, '') as KUserCode, ifnull(k.FullName, '') as SFullName, b.BillDate, b.BillCode,
                    b.Vchcode as BillNumberID, d.JobNumber, b.VchType as BillTypeID, '' as BillTypeName,
                    ifnull(i.ProduceDate, '') as ProcudeDate, d.Qty, b.BtypeId as BTypeID_, ifnull(bt.FullName, '') as BTypeName,
                    ifnull(i.ValidDate, '') as ValiditEDate
                from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode join ptype p on p.typeId = d.PtypeId
                left join stock k on k.typeId = d.KtypeId left join btype bt on bt.typeId = b.BtypeId
                left join JobNumberInfo i on i.PtypeId = d.PtypeId and i.JobNumber = d.JobNumber
                where b.Draft = 0 and b.RedWord = 0 and (@job = '' or d.JobNumber = @job) and (@p = '' or d.PtypeId = @p)
                    and (@k = '' or d.KtypeId = @k) and (@begin = '' or date(b.BillDate) >= date(@begin))
                    and (@end = '' or date(b.BillDate) <= date(@end))
                order by b.BillDate, b.Vchcode, d.DetailId";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, "@job", JobNumber ?? "", "@p", PTypeid ?? "", "@k", KTypeid ?? "",
                "@begin", BeginDate ?? "", "@end", EndDate ?? "").Tables[0];
            foreach (DataRow row in dt.Rows)
            {
                row["BillTypeName"] = Billtype.GetBillType("", row["BillTypeID"].ToString());
            }
            return dt;
        }

        /// <summary>
        /// One page (CountNub from 1: 18 rows on page 1, then 20 a page, as the phone reports
        /// page) of the prices a partner got for a product on posted sales and purchases
        /// (branch STYPEID; '' selects all), newest first.
        /// </summary>
        public DataTable GetPriceTrackOnLine(string DbName, string PTypeID, string BTypeID, string STYPEID, string CountNub)
        {
            int page = int.Parse(CountNub);
            string sql = @"select d.UnitId as UnitID_, b.BtypeId as BTypeID_, d.PtypeId as PTypeID_,
                    case when b.VchType = 329 then d.Price else '' end as CostPrice,
                    case when b.VchType = 177 then d.Price else '' end as SalePrice,
                    case when b.VchType = 329 then d.Discount else '' end as BuyDiscount,
                    case when b.VchType = 177 then d.Discount else '' end as SaleDiscount,
                    case when b.VchType = 329 then b.BillDate else '' end as BuyDate,
                    case when b.VchType = 177 then b.BillDate else '' end as SaleDate
                from BillDetail d join BillIndex b on b.Vchcode = d.Vchcode
                where b.VchType in (177, 329) and b.Draft = 0 and b.RedWord = 0 and (@p = '' or d.PtypeId = @p)
                    and (@b = '' or b.BtypeId = @b) and (@s = '' or b.STypeId = @s)
                order by b.BillDate desc, b.Vchcode desc, d.DetailId
                limit @limit offset @offset";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@p", PTypeID ?? "", "@b", BTypeID ?? "", "@s", STYPEID ?? "",
                "@limit", page == 1 ? 18 : 20, "@offset", page == 1 ? 0 : 20 * (page - 1) - 2).Tables[0];
        }

        /// <summary>
        /// The serial numbers of a product ('' for all) on a bill (its Vchcode) of a type, of
        /// branch STypeID_; IsBusiness '1' posted bills only, '0' drafts only, '' either.
        /// </summary>
        public DataTable GetSerialBill(string DbName, string STypeID_, string BillNumberId, string BillTypeId, string IsBusiness, string PtypeId)
        {
            string sql = @"select s.Serial from BillSerial s join BillIndex b on b.Vchcode = s.Vchcode
                where s.Vchcode = @v and (@t = '' or b.VchType = @t) and (@p = '' or s.PtypeId = @p) and (@s = '' or b.STypeId = @s)
                    and (@biz = '' or b.Draft = case when @biz = '1' then 0 else 1 end)
                order by s.Id";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@v", BillNumberId, "@t", BillTypeId ?? "", "@p", PtypeId ?? "",
                "@s", STypeID_ ?? "", "@biz", IsBusiness ?? "").Tables[0];
        }

        /// <summary>
        /// The posted bills (of branch STypeID_) that carried a serial number, oldest first, with
        /// their type names in BillName.
        /// </summary>
        public DataTable GetSerialTrackOnLine(string DbName, string STypeID_, string PTypeSerial)
        {
            string sql = @"select b.BillDate, b.VchType as BillType, ifnull(bt.FullName, '') as BFullName, b.KtypeId as KTypeId_,
                    ifnull(k.FullName, '') as SFullName, p.FullName as PFullName
                from BillSerial s join BillIndex b on b.Vchcode = s.Vchcode join ptype p on p.typeId = s.PtypeId
                left join btype bt on bt.typeId = b.BtypeId left join stock k on k.typeId = b.KtypeId
                where s.Serial = @serial and b.Draft = 0 and b.RedWord = 0 and (@s = '' or b.STypeId = @s)
                order by b.BillDate, b.Vchcode";
            DataTable dt = SQLDBManger.getDbHelper(DbName).Query(sql, "@serial", PTypeSerial, "@s", STypeID_ ?? "").Tables[0];
            return Billtype.GetBillTypeName("", dt);
        }

        /// <summary>
        /// The serial numbers in stock in a warehouse of branch STypeID_ for a product ('' for all).
        /// </summary>
        public DataTable GetSerialStock(string DbName, string STypeID_, string KtypeId, string PtypeId)
        {
            string sql = @"select s.Serial, p.UserCode as PUserCode, p.FullName as PFullName, s.State as State_,
                    ifnull(k.FullName, '') as SFullName, ifnull(bt.FullName, '') as BFullName, ifnull(st.FullName, '') as SSFullName,
                    s.InKtypeTime, s.Comment
                from PtypeSerialStock s join ptype p on p.typeId = s.PtypeId left join stock k on k.typeId = s.KtypeId
                left join btype bt on bt.typeId = s.BtypeId left join Stype st on st.typeId = k.STypeId
                where s.State = 0 and (@k = '' or s.KtypeId = @k) and (@p = '' or s.PtypeId = @p) and (@s = '' or k.STypeId = @s)
                order by s.Serial";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@k", KtypeId ?? "", "@p", PtypeId ?? "", "@s", STypeID_ ?? "").Tables[0];
        }

        /// <summary>
        /// The warehouse and product of a serial number in stock (in warehouse KtypeId of branch
        /// STypeID_; '' selects all); no row when it is not in stock there.
        /// </summary>
        public DataTable GetSerial(string DbName, string STypeID_, string KtypeId, string Serial)
        {
            string sql = @"select s.KtypeId as KTypeID_, s.PtypeId as PTypeID_, s.Serial
                from PtypeSerialStock s left join stock k on k.typeId = s.KtypeId
                where s.Serial = @serial and s.State = 0 and (@k = '' or s.KtypeId = @k) and (@s = '' or k.STypeId = @s)";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@serial", Serial, "@k", KtypeId ?? "", "@s", STypeID_ ?? "").Tables[0];
        }

        /// <summary>
        /// Checks each serial number of a bill's product against stock: a row per serial with
        /// the warehouse it is in, IsOk "1" or "0" and the reason. A serial that goes out must be
        /// in stock in KTypeID_; one received by transfer (CheckType 2) in stock elsewhere.
        /// </summary>
        public DataTable BillBodyPTypeCheckSerial(BillBodyPTypeCheckSerialObject back)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(back.DbName);
            DataTable result = new DataTable();
            foreach (string column in new[] { "Serial", "PTypeID_", "KTypeID_", "IsOk", "Message" })
            {
                result.Columns.Add(column, typeof(string));
            }
            bool receipt = back.CheckType == "2";
            HashSet<string> seen = new HashSet<string>();
            foreach (string serial in back.Serials)
            {
                DataTable found = db.Query("select KtypeId, State from PtypeSerialStock where Serial=@s and PtypeId=@p", "@s", serial, "@p", back.PTypeID_).Tables[0];
                string ktypeId = found.Rows.Count == 0 ? "" : found.Rows[0]["KtypeId"].ToString();
                string message;
                if (!seen.Add(serial))
                {
                    message = "序列号重复";
                }
                else if (found.Rows.Count == 0)
                {
                    message = "序列号不存在";
                }
                else if (found.Rows[0]["State"].ToString() != "0")
                {
                    message = "序列号已出库";
                }
                else if (receipt && ktypeId == back.KTypeID_)
                {
                    message = "序列号已在本仓库";
                }
                else if (!receipt && ktypeId != back.KTypeID_)
                {
                    message = "序列号不在本仓库";
                }
                else
                {
                    message = "";
                }
                result.Rows.Add(serial, back.PTypeID_, ktypeId, message == "" ? "1" : "0", message);
            }
            return result;
        }
    }
}
