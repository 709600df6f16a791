using System;
using System.Data;
using System.Globalization;
using DBUtility.DBManager;
using Model;
using Model.JsonClass;
using Newtonsoft.Json;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Products (list, units, prices, new products, stock in and out, favourites, images) and
    /// customers (new customers, address changes, contact data).
    /// </summary>
    public partial class BasePhoneInterface
    {
        private const string PtypeNow = "datetime('now','localtime')";

        #region products

        /// <summary>
        /// The products and classes right under ParID; with a Condition, the products anywhere
        /// under ParID whose code, name, pinyin, barcode or standard holds it. With a KTypeID,
        /// only products that warehouse has in stock (classes stay).
        /// </summary>
        public DataTable GetPTypeInfoList(string DbName, string LoginID, string Condition, string ParID, string KTypeID)
        {
            string sql = PtypeTreeUnder("ptype")
                + " select p.typeId as PTypeID, p.ParId as ParID, p.sonnum as Sonnum, p.UserCode as PTypeCode, p.FullName as PTypeName,"
                + " p.Standard, p.Type, p.Area, p.NamePy, p.BarCode, p.Unit1 as Unit, p.Comment from ptype p where p.deleted = 0"
                + " and ((@c = '' and p.ParId = @par) or (@c <> '' and p.sonnum = 0 and p.ParId in (select id from sub)"
                + " and (p.UserCode like @like or p.FullName like @like or p.NamePy like @like or p.BarCode like @like or p.Standard like @like)))"
                + " and (@k = '' or p.sonnum > 0 or exists (select 1 from GoodsStocks g where g.PtypeId = p.typeId and g.KtypeId = @k and g.Qty > 0))"
                + " order by p.sonnum desc, p.UserCode, p.typeId";
            string c = Condition ?? "";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@par", PtypeTreeParent(ParID), "@c", c, "@like", "%" + c + "%", "@k", KTypeID ?? "").Tables[0];
        }

        /// <summary>
        /// A product's units, the base unit first.
        /// </summary>
        public DataTable GetPTypeUnitList(string DbName, string LoginID, string PTypeID)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select PtypeId as PTypeID_, UnitId as UnitID, UnitName, UnitId as UnitNum, URate as UnitRate, IsDefault"
                + " from PtypeUnit where PtypeId = @p order by UnitId", "@p", PTypeID).Tables[0];
        }

        /// <summary>
        /// A product's prices by unit and price type; an empty UnitID gives every unit's.
        /// </summary>
        public DataTable GetPTypePriceList(string DbName, string LoginID, string PTypeID, string UnitID)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select PtypeId as PTypeID_, UnitId as UnitID, UnitId as UnitNum, PriceType, SaleOrBuy, PriceName as FullName, Price"
                + " from PtypePrice where PtypeId = @p and (@u = '' or UnitId = @u) order by UnitId, PriceType", "@p", PTypeID, "@u", UnitID ?? "").Tables[0];
        }

        /// <summary>
        /// Adds the product of the JSON (InsertP) under its class, with its base unit. Answers
        /// the new product's id, or why it was refused.
        /// </summary>
        public string InsertPtype(string DbName, string BelratorValue)
        {
            InsertP p = JsonConvert.DeserializeObject<InsertP>(BelratorValue);
            if (string.IsNullOrEmpty(p.FullName))
            {
                return "商品名称不能为空";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            if (PtypeCodeTaken(db, "ptype", p.UserCode, ""))
            {
                return "商品编号已存在";
            }
            string parid = PtypeTreeParent(p.ParID);
            string typeId;
            long leveal;
            if (!PtypeNewTreeChild(db, "ptype", parid, out typeId, out leveal))
            {
                return "上级分类不存在";
            }
            db.ExecuteSqlTran(
                ("insert into ptype (typeId, ParId, leveal, UserCode, FullName, Name, NamePy, Standard, Type, Area, Unit1, BarCode, CostPrice, Comment)"
                    + " values (@id, @par, @lev, @code, @name, @short, @py, @std, @type, @area, @unit, @bar, @cost, @comment)",
                    new object[] { "@id", typeId, "@par", parid, "@lev", leveal, "@code", p.UserCode ?? "", "@name", p.FullName, "@short", p.Name ?? "",
                        "@py", p.NamePy ?? "", "@std", p.Standard ?? "", "@type", p.Type ?? "", "@area", p.Area ?? "", "@unit", p.Unit1 ?? "",
                        "@bar", p.BarCode ?? "", "@cost", (double)p.CostPrice, "@comment", p.Comment ?? "" }),
                PtypeParentGrows("ptype", parid),
                ("insert into PtypeUnit (PtypeId, UnitId, UnitName, URate, BarCode, IsDefault) values (@id, 1, @unit, 1, @bar, 1)",
                    new object[] { "@id", typeId, "@unit", p.Unit1 ?? "", "@bar", p.BarCode ?? "" }));
            return typeId;
        }

        /// <summary>
        /// Puts the JSON's (UpdateP) quantity of a product into a warehouse at its price.
        /// Answers the quantity now in stock, or why it was refused.
        /// </summary>
        public string UpdatePtype(string DbName, string BelratorValue)
        {
            UpdateP p = JsonConvert.DeserializeObject<UpdateP>(BelratorValue);
            if (p.Qty <= 0)
            {
                return "数量必须大于0";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            int rows = db.ExecuteSql("insert into GoodsStocks (KtypeId, PtypeId, JobNumber, Qty, Price, Total) select @k, @p, '', @q, @pr, @q * @pr"
                + " where exists (select 1 from ptype where typeId = @p and sonnum = 0 and deleted = 0) and exists (select 1 from stock where typeId = @k and deleted = 0)"
                + " on conflict (KtypeId, PtypeId, JobNumber) do update set Qty = Qty + excluded.Qty, Total = Total + excluded.Total,"
                + " Price = coalesce((Total + excluded.Total) / nullif(Qty + excluded.Qty, 0), Price)",
                "@k", p.KTypeID, "@p", p.PTypeID, "@q", (double)p.Qty, "@pr", (double)p.Price);
            return rows == 0 ? "商品或仓库不存在" : PtypeStockQty(db, p.KTypeID, p.PTypeID);
        }

        /// <summary>
        /// Takes the JSON's (UpdatePFZ) quantity of a product out of a warehouse. Answers the
        /// quantity left, or why it was refused (not that much in stock).
        /// </summary>
        public string UpdatePtypeFZ(string DbName, string BelratorValue)
        {
            UpdatePFZ p = JsonConvert.DeserializeObject<UpdatePFZ>(BelratorValue);
            if (p.Qty <= 0)
            {
                return "数量必须大于0";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            int rows = db.ExecuteSql("update GoodsStocks set Total = case when Qty = @q then 0 else Total - @q * Price end, Qty = Qty - @q"
                + " where KtypeId = @k and PtypeId = @p and JobNumber = '' and Qty >= @q", "@k", p.KTypeID, "@p", p.PTypeID, "@q", (double)p.Qty);
            return rows == 0 ? "库存不足" : PtypeStockQty(db, p.KTypeID, p.PTypeID);
        }

        private static string PtypeStockQty(SQLiteHelper db, string KTypeID, string PTypeID)
        {
            return Convert.ToString(db.GetSingle("select Qty from GoodsStocks where KtypeId = @k and PtypeId = @p and JobNumber = ''", "@k", KTypeID, "@p", PTypeID), CultureInfo.InvariantCulture);
        }

        #endregion

        #region favourites and images

        /// <summary>
        /// Favourite products with their product data (Num, LoginID, PTypeID, CollectDate,
        /// UserCode, FullName, Standard, Type, Unit); strWhere filters them.
        /// </summary>
        public DataTable GetPtypeCollection(string DbName, string strWhere)
        {
            string sql = "select * from (select c.Num, c.LoginID, c.PTypeID, c.CollectDate, p.UserCode, p.FullName, p.Standard, p.Type, p.Unit1 as Unit"
                + " from Belrator_PtypeCollection c left join ptype p on p.typeId = c.PTypeID) t";
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                sql += " where " + strWhere;
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " order by Num").Tables[0];
        }

        /// <summary>
        /// Adds a favourite; false when the product is unknown or already the user's favourite.
        /// </summary>
        public bool AddBelrator_PtypeCollection(string DbName, Belrator_PtypeCollectionEntity model)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("insert or ignore into Belrator_PtypeCollection (LoginID, PTypeID, CollectDate)"
                + " select @l, @p, coalesce(nullif(@d, ''), " + PtypeNow + ") where exists (select 1 from ptype where typeId = @p and deleted = 0)",
                "@l", model.LoginID, "@p", model.PTypeID, "@d", model.CollectDate) > 0;
        }

        /// <summary>
        /// Clears a user's favourites; false when there were none.
        /// </summary>
        public bool DeleteBelrator_PtypeCollection(string DbName, string loginid)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from Belrator_PtypeCollection where LoginID = @l", "@l", loginid) > 0;
        }

        /// <summary>
        /// A product's images in the order they were added (nub counts from 1).
        /// </summary>
        public DataTable GetPtypeImages(string DbName, string Ptypeid)
        {
            return PtypeImageRows(DbName, Ptypeid, -1);
        }

        /// <summary>
        /// The first images of a product (all when limit is negative).
        /// </summary>
        internal DataTable PtypeImageRows(string DbName, string Ptypeid, int limit)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select row_number() over (order by Num) as nub, PTypeID_, Image, UpdateTime"
                + " from Belrator_PtypeImage where PTypeID_ = @p order by Num limit @n", "@p", Ptypeid, "@n", limit).Tables[0];
        }

        /// <summary>
        /// The mark of the last change of a product's images (their newest UpdateTime; empty
        /// when it has none): a phone that holds another mark reloads them.
        /// </summary>
        public string images(string DbName, string ptypeid)
        {
            object time = SQLDBManger.getDbHelper(DbName).GetSingle("select max(UpdateTime) from Belrator_PtypeImage where PTypeID_ = @p", "@p", ptypeid);
            return time == null ? "" : time.ToString();
        }

        #endregion

        #region customers

        /// <summary>
        /// The three images of a customer's latest record (new customer or address change).
        /// </summary>
        public DataTable GetData(string DbName, string BTypeid)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select Image1, Image2, Image3 from Belrator_BtypeUpdate where BTypeID = @b order by Num desc limit 1", "@b", BTypeid).Tables[0];
        }

        /// <summary>
        /// Records a customer's address change with its reason, images and position; false
        /// when the customer is unknown.
        /// </summary>
        public bool UploadData(string DbName, string BTypeID, string ETypeID, string OldAddress, string NewAddress, string UpdateReason,
            string Person, string Mobile, string Image1, string Image2, string Image3,
            string Longitude, string Latitude, string Distance, string LineID, string btypename, string phone, string priceType, string oldPriceType)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(BtypeRecordSql + " where exists (select 1 from btype where typeId = @b and deleted = 0)",
                BtypeRecordParms("address", BTypeID, btypename, ETypeID, "", OldAddress, NewAddress, UpdateReason, Person, Mobile, phone,
                    Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, priceType, oldPriceType)) > 0;
        }

        /// <summary>
        /// Changes a customer's name and code (kept when empty), address, contact, telephone and
        /// comment, and its mobile and price type. Answers what happened.
        /// </summary>
        public string fzUploadData(string DbName, string EditionName, string BTypeID_, string LoginID, string Address, string Person, string Mobile,
            string BTypeName, string Phone, string Comment, string PriceTypeid, string UserCode)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            if (PtypeCodeTaken(db, "btype", UserCode, BTypeID_))
            {
                return "编号已存在";
            }
            int rows = db.ExecuteSqlTran(
                ("update btype set FullName = coalesce(nullif(@name, ''), FullName), UserCode = coalesce(nullif(@code, ''), UserCode),"
                    + " Address = @addr, Person = @person, Tel = @tel, Comment = @comment where typeId = @b and deleted = 0",
                    new object[] { "@b", BTypeID_, "@name", BTypeName, "@code", UserCode, "@addr", Address ?? "", "@person", Person ?? "", "@tel", Phone ?? "", "@comment", Comment ?? "" }),
                ("insert into Belrator_BtypeContact (BTypeID, LinkMan, Mobile, Tel, PriceType, LoginID, UpdateTime) select @b, @person, @mobile, @tel, @price, @l, " + PtypeNow
                    + " where exists (select 1 from btype where typeId = @b and deleted = 0) on conflict (BTypeID) do update set LinkMan = excluded.LinkMan,"
                    + " Mobile = excluded.Mobile, Tel = excluded.Tel, PriceType = excluded.PriceType, LoginID = excluded.LoginID, UpdateTime = excluded.UpdateTime",
                    new object[] { "@b", BTypeID_, "@person", Person ?? "", "@mobile", Mobile ?? "", "@tel", Phone ?? "", "@price", PriceTypeid ?? "", "@l", LoginID ?? "" }));
            return rows == 0 ? "往来单位不存在" : "修改成功";
        }

        /// <summary>
        /// Adds a customer under Parid with its contact, price type and position, and records
        /// it with its reason and images; it waits for its audit. Answers the new customer's
        /// id, or why it was refused.
        /// </summary>
        public string AddBtype(string DbName, string editionname, string Parid, string UserCode, string FullName, string TelAndAddress,
             string LinkMan1, string LinkMobile1, string LinkTel1, string LinkComment1, string pricetype, string ETypeID, string UpdateReason, string Image1,
             string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string LoginId, string GatherBTypeID)
        {
            if (string.IsNullOrEmpty(FullName))
            {
                return "名称不能为空";
            }
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            if (PtypeCodeTaken(db, "btype", UserCode, ""))
            {
                return "编号已存在";
            }
            string parid = PtypeTreeParent(Parid);
            string typeId;
            long leveal;
            if (!PtypeNewTreeChild(db, "btype", parid, out typeId, out leveal))
            {
                return "上级不存在";
            }
            db.ExecuteSqlTran(
                ("insert into btype (typeId, ParId, leveal, UserCode, FullName, Name, Person, Tel, Address, Longitude, Latitude)"
                    + " values (@id, @par, @lev, @code, @name, @name, @person, @tel, @addr, nullif(@lng, ''), nullif(@lat, ''))",
                    new object[] { "@id", typeId, "@par", parid, "@lev", leveal, "@code", UserCode ?? "", "@name", FullName, "@person", LinkMan1 ?? "",
                        "@tel", LinkTel1 ?? "", "@addr", TelAndAddress ?? "", "@lng", Longitude ?? "", "@lat", Latitude ?? "" }),
                PtypeParentGrows("btype", parid),
                ("insert into Belrator_BtypeContact (BTypeID, LinkMan, Mobile, Tel, LinkComment, PriceType, GatherBTypeID, LoginID, UpdateTime, Audit)"
                    + " values (@id, @person, @mobile, @tel, @comment, @price, @gather, @l, " + PtypeNow + ", 0)",
                    new object[] { "@id", typeId, "@person", LinkMan1 ?? "", "@mobile", LinkMobile1 ?? "", "@tel", LinkTel1 ?? "", "@comment", LinkComment1 ?? "",
                        "@price", pricetype ?? "", "@gather", GatherBTypeID ?? "", "@l", LoginId ?? "" }),
                (BtypeRecordSql, BtypeRecordParms("add", typeId, FullName, ETypeID, LoginId, "", TelAndAddress, UpdateReason, LinkMan1, LinkMobile1, LinkTel1,
                    Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, pricetype, "")));
            return typeId;
        }

        private const string BtypeRecordSql = "insert into Belrator_BtypeUpdate (Kind, BTypeID, BTypeName, ETypeID, LoginID, OldAddress, NewAddress, UpdateReason,"
            + " Person, Mobile, Phone, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, PriceType, OldPriceType, UpdateDate)"
            + " select @kind, @b, @bname, @e, @l, @old, @new, @reason, @person, @mobile, @phone, @i1, @i2, @i3, @lng, @lat, @dist, @line, @price, @oldprice, " + PtypeNow;

        private static object[] BtypeRecordParms(params string[] values)
        {
            string[] names = { "@kind", "@b", "@bname", "@e", "@l", "@old", "@new", "@reason", "@person", "@mobile", "@phone",
                "@i1", "@i2", "@i3", "@lng", "@lat", "@dist", "@line", "@price", "@oldprice" };
            object[] parms = new object[names.Length * 2];
            for (int i = 0; i < names.Length; i++)
            {
                parms[2 * i] = names[i];
                parms[2 * i + 1] = values[i] ?? "";
            }
            return parms;
        }

        #endregion

        #region trees

        /// <summary>
        /// The parent id of a tree: '00000' (the root) when empty.
        /// </summary>
        private static string PtypeTreeParent(string parid)
        {
            return string.IsNullOrEmpty(parid) ? "00000" : parid;
        }

        /// <summary>
        /// The recursive table sub(id): @par and every class and row under it in a tree table.
        /// </summary>
        private static string PtypeTreeUnder(string table)
        {
            return "with recursive sub(id) as (select @par union all select t.typeId from " + table + " t join sub on t.ParId = sub.id)";
        }

        /// <summary>
        /// Whether another row of the tree table (not exceptId) has this code; an empty code is
        /// never taken.
        /// </summary>
        private static bool PtypeCodeTaken(SQLiteHelper db, string table, string code, string exceptId)
        {
            return !string.IsNullOrEmpty(code) && (long)db.GetSingle("select count(*) from " + table + " where UserCode = @code and deleted = 0 and typeId <> @id",
                "@code", code, "@id", exceptId ?? "") > 0;
        }

        /// <summary>
        /// The id and level of a new child of parid in a tree table: the parent's id followed by
        /// the next five-digit number among its children. False when the parent is unknown.
        /// </summary>
        private static bool PtypeNewTreeChild(SQLiteHelper db, string table, string parid, out string typeId, out long leveal)
        {
            string prefix = parid == "00000" ? "" : parid;
            typeId = null;
            leveal = 1;
            if (prefix != "")
            {
                object parent = db.GetSingle("select leveal from " + table + " where typeId = @par and deleted = 0", "@par", parid);
                if (parent == null)
                {
                    return false;
                }
                leveal = (long)parent + 1;
            }
            long last = (long)db.GetSingle("select coalesce(max(cast(substr(typeId, length(@pre) + 1) as integer)), 0) from " + table + " where ParId = @par",
                "@pre", prefix, "@par", parid);
            typeId = prefix + (last + 1).ToString("D5");
            return true;
        }

        /// <summary>
        /// The statement that counts a new child on its parent.
        /// </summary>
        private static (string, object[]) PtypeParentGrows(string table, string parid)
        {
            return ("update " + table + " set sonnum = sonnum + 1 where typeId = @par", new object[] { "@par", parid });
        }

        #endregion
    }
}
