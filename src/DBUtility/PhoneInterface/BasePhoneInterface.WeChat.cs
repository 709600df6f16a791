using System.Collections.Generic;
using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Photos taken at customers, notices and promotions, and the WeChat ordering front (tree
    /// lists, bill types, bound users and their rights, the day's report).
    /// </summary>
    public partial class BasePhoneInterface
    {
        #region photos

        /// <summary>
        /// Photo records taken between the dates, newest first, by photo type, user, customer
        /// and customer class (sortid: customers anywhere under it); an empty filter selects
        /// all. ImageUrl joins the record's images with commas.
        /// </summary>
        public DataTable GetPhotoList(string DbName, string bdate, string edate, string imagetype, string userid, string btypeid, string sortid)
        {
            string sql = PtypeTreeUnder("btype")
                + " select u.BillNumberID, u.BillDate, u.Address, u.BTypeID, coalesce(b.FullName, '') as BTypeName, u.ImageTypeID,"
                + " coalesce(t.ImageTypeName, '') as ImageTypeName, u.Times, u.UserID, coalesce(us.UserName, '') as UserName,"
                + " coalesce((select group_concat(l.ImageUrl, ',') from Belrator_UploadImage_list l where l.BillNumberID = u.BillNumberID), '') as ImageUrl"
                + " from Belrator_UploadImage u left join btype b on b.typeId = u.BTypeID left join Belrator_ImageType t on t.ImageTypeID = u.ImageTypeID"
                + " left join Belrator_User us on us.LoginID = u.UserID where date(u.BillDate) between date(@b) and date(@e)"
                + " and (@it = '' or u.ImageTypeID = @it) and (@u = '' or u.UserID = @u) and (@bt = '' or u.BTypeID = @bt)"
                + " and (@par = '' or b.ParId in (select id from sub)) order by u.BillDate desc, u.Num desc";
            return SQLDBManger.getDbHelper(DbName).Query(sql, "@b", bdate, "@e", edate, "@it", imagetype ?? "", "@u", userid ?? "",
                "@bt", btypeid ?? "", "@par", sortid ?? "").Tables[0];
        }

        /// <summary>
        /// The photo type with this id.
        /// </summary>
        public DataTable GetImageTypeById(string DbName, string id)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select ImageTypeID, ImageTypeName, Comment from Belrator_ImageType where ImageTypeID = @id", "@id", id).Tables[0];
        }

        /// <summary>
        /// Adds a photo record (dated now when BillDate is empty); answers its Num, or 0 when
        /// its BillNumberID is taken.
        /// </summary>
        public int UploadImageAdd(string DbName, Model.UploadImage model)
        {
            return WxNum(SQLDBManger.getDbHelper(DbName).GetSingle("insert or ignore into Belrator_UploadImage (BillNumberID, BillDate, Times, Address, BTypeID,"
                + " ImageTypeID, UserID, Longitude, Latitude, Comment) values (@b, coalesce(nullif(@d, ''), " + PtypeNow + "), @t, @a, @bt, @it, @u, @lng, @lat, @c) returning Num",
                "@b", model.BillNumberID, "@d", model.BillDate, "@t", model.Times ?? "", "@a", model.Address ?? "", "@bt", model.BTypeID ?? "",
                "@it", model.ImageTypeID ?? "", "@u", model.UserID ?? "", "@lng", model.Longitude ?? "", "@lat", model.Latitude ?? "", "@c", model.Comment ?? ""));
        }

        /// <summary>
        /// Adds an image to a photo record; answers its Num, or 0 when the record is unknown.
        /// </summary>
        public int UploadImagelistAdd(string DbName, Model.UploadImage_list model)
        {
            return WxNum(SQLDBManger.getDbHelper(DbName).GetSingle("insert into Belrator_UploadImage_list (BillNumberID, ImageUrl, Comment) select @b, @url, @c"
                + " where exists (select 1 from Belrator_UploadImage where BillNumberID = @b) returning Num",
                "@b", model.BillNumberID, "@url", model.ImageUrl ?? "", "@c", model.Comment ?? ""));
        }

        public bool UploadImageExists(string DbName, string BillNumberID)
        {
            return (long)SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from Belrator_UploadImage where BillNumberID = @b", "@b", BillNumberID) > 0;
        }

        /// <summary>
        /// Deletes a photo record (its image lines stay until UpLoadImagelistDelete).
        /// </summary>
        public bool UploadImageDelete(string DbName, string BillNumberID)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from Belrator_UploadImage where BillNumberID = @b", "@b", BillNumberID) > 0;
        }

        /// <summary>
        /// Whether a photo record has image lines.
        /// </summary>
        public bool UpLoadImagelistExists(string DbName, string BillNumberID)
        {
            return (long)SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from Belrator_UploadImage_list where BillNumberID = @b", "@b", BillNumberID) > 0;
        }

        /// <summary>
        /// Deletes a photo record's image lines.
        /// </summary>
        public bool UpLoadImagelistDelete(string DbName, string BillNumberID)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from Belrator_UploadImage_list where BillNumberID = @b", "@b", BillNumberID) > 0;
        }

        private static int WxNum(object num)
        {
            return num == null ? 0 : (int)(long)num;
        }

        #endregion

        #region notices

        public DataTable ManageNoticeGetList(string DbName, string strWhere)
        {
            return WxNotices(DbName, "notice", strWhere);
        }

        public DataTable ManagePromotionGetList(string DbName, string strWhere)
        {
            return WxNotices(DbName, "promotion", strWhere);
        }

        public DataTable ManageRecommendedGetList(string DbName, string strWhere)
        {
            return WxNotices(DbName, "recommended", strWhere);
        }

        /// <summary>
        /// The rows of one kind in Belrator_ManageNotice, newest first; strWhere filters them.
        /// </summary>
        private static DataTable WxNotices(string DbName, string kind, string strWhere)
        {
            string sql = "select * from (select Num, Title, Content, PTypeID, ETypeID, BeginDate, EndDate, LoginID, CreateDate"
                + " from Belrator_ManageNotice where NoticeType = @kind) t";
            if (!string.IsNullOrWhiteSpace(strWhere))
            {
                sql += " where " + strWhere;
            }
            return SQLDBManger.getDbHelper(DbName).Query(sql + " order by CreateDate desc, Num desc", "@kind", kind).Tables[0];
        }

        /// <summary>
        /// Whether the customer is known and not waiting for its audit (customers added from
        /// phones wait until Belrator_BtypeContact.Audit is set).
        /// </summary>
        public bool GetIfAudit(string DbName, string ETypeID_)
        {
            return (long)SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from btype b where b.typeId = @b and b.deleted = 0"
                + " and not exists (select 1 from Belrator_BtypeContact c where c.BTypeID = b.typeId and c.Audit = 0)", "@b", ETypeID_) > 0;
        }

        /// <summary>
        /// The account set's unique mark, made on the first call.
        /// </summary>
        public string ZtUnique(string DbName)
        {
            SQLiteHelper db = SQLDBManger.getDbHelper(DbName);
            db.ExecuteSql("insert into Belrator_ZtUnique select lower(hex(randomblob(16))) where not exists (select 1 from Belrator_ZtUnique)");
            return db.GetSingle("select ZtUnique from Belrator_ZtUnique").ToString();
        }

        #endregion

        #region WeChat

        /// <summary>
        /// Products right under Parid; with a search value, the products anywhere under it that
        /// match every value given.
        /// </summary>
        public DataTable GetPtypeList(string DBName, string loginid, string Parid, string UserCode, string FullName, string PY, string Stand, string Type)
        {
            return WxTree(DBName, "ptype", Parid, "TypeID", "UserCode", UserCode, "FullName", FullName, "NamePy", PY, "Standard", Stand, "Type", Type);
        }

        /// <summary>
        /// Warehouses right under parid.
        /// </summary>
        public DataTable GetStockList(string DBName, string loginid, string parid)
        {
            return WxTree(DBName, "stock", parid, "TypeID");
        }

        /// <summary>
        /// Customers right under parid; with a search value, those anywhere under it that match
        /// every value given. The id is in the column TypeID_.
        /// </summary>
        public DataTable GetCustomerList(string DBName, string loginid, string parid, string usercode, string fullname, string tel, string py)
        {
            return WxTree(DBName, "btype", parid, "TypeID_", "UserCode", usercode, "FullName", fullname, "Tel", tel, "NamePy", py);
        }

        public DataTable GetEmployeeList(string DBName, string loginid, string parid)
        {
            return WxTree(DBName, "employee", parid, "TypeID");
        }

        public DataTable GetDepartmentList(string DBName, string loginid, string Parid)
        {
            return WxTree(DBName, "department", Parid, "TypeID");
        }

        /// <summary>
        /// Branches right under parid.
        /// </summary>
        public DataTable GetSTypeList(string DBName, string loginid, string parid)
        {
            return WxTree(DBName, "Stype", parid, "TypeID");
        }

        /// <summary>
        /// The rows of a tree table right under parid (TypeID, ParID, Leveal, Sonnum, UserCode,
        /// FullName); when a filter value (column, value pairs) is given, the rows anywhere
        /// under parid whose columns hold every value given.
        /// </summary>
        private static DataTable WxTree(string DbName, string table, string parid, string idColumn, params string[] filters)
        {
            string sql = PtypeTreeUnder(table) + " select typeId as " + idColumn + ", ParId as ParID, leveal as Leveal, sonnum as Sonnum, UserCode, FullName"
                + " from " + table + " where deleted = 0";
            List<object> parms = new List<object> { "@par", PtypeTreeParent(parid) };
            bool search = false;
            for (int i = 0; i + 1 < filters.Length; i += 2)
            {
                if (!string.IsNullOrEmpty(filters[i + 1]))
                {
                    sql += " and " + filters[i] + " like @f" + i;
                    parms.Add("@f" + i);
                    parms.Add("%" + filters[i + 1] + "%");
                    search = true;
                }
            }
            sql += search ? " and sonnum = 0 and ParId in (select id from sub)" : " and ParId = @par";
            return SQLDBManger.getDbHelper(DbName).Query(sql + " order by UserCode, typeId", parms.ToArray()).Tables[0];
        }

        /// <summary>
        /// The WeChat front's bill types by code, group and group name (any part); an empty
        /// filter selects all. BillName is the code's name.
        /// </summary>
        public DataTable GetBillTypeList(string DBName, string loginid, string billtype, string type, string typename)
        {
            DataTable dt = SQLDBManger.getDbHelper(DBName).Query("select BillTypeID, BillType, BillHead, Type, TypeName from Belrator_WxBillType"
                + " where (@bt = '' or BillType = @bt) and (@t = '' or Type = @t) and (@tn = '' or TypeName like '%' || @tn || '%') order by BillTypeID",
                "@bt", billtype ?? "", "@t", type ?? "", "@tn", typename ?? "").Tables[0];
            return Billtype.GetBillTypeName("", dt);
        }

        /// <summary>
        /// The user bound to a WeChat id (no row when none is).
        /// </summary>
        public DataTable GetUserList(string DBName, string weichatid)
        {
            return SQLDBManger.getDbHelper(DBName).Query("select w.SysID, w.WeChatID, w.LoginID, u.UserName as Person, u.Mobile, u.State, u.Comment"
                + " from Belrator_WeChatUser w join Belrator_User u on u.LoginID = w.LoginID where w.WeChatID = @w", "@w", weichatid).Tables[0];
        }

        /// <summary>
        /// The rights of the user whose WeChat binding has this verification code.
        /// </summary>
        public DataTable GetALLListWeChat(string DBName, string YZM)
        {
            return SQLDBManger.getDbHelper(DBName).Query("select l.Num, l.TypeID_, l.Sort, l.SortName, l.LimitType, l.LimitName, l.LimitValue, l.Comment"
                + " from Belrator_UserLimit l join Belrator_WeChatUser w on w.LoginID = l.TypeID_ where w.YZM = @y and @y <> '' order by l.Sort, l.Num", "@y", YZM ?? "").Tables[0];
        }

        /// <summary>
        /// The users of a role; Comment carries the LoginID, the key of the day report's rows.
        /// </summary>
        public DataTable GetBelrator_User(string DBName, string RoleName)
        {
            return SQLDBManger.getDbHelper(DBName).Query("select LoginID, UserName, ETypeID, Mobile, RoleName, State, LoginID as Comment"
                + " from Belrator_User where RoleName = @r order by LoginID", "@r", RoleName).Tables[0];
        }

        /// <summary>
        /// Posted sales (BillType '10711'), sale returns ('1121') and collections ('25') between
        /// the dates, per user through the user's employee: Comment is the user's LoginID,
        /// LoginID the user's name, qty1 the goods' quantity, Total1 the bills' total.
        /// </summary>
        public DataTable GetToDayReport(string DBName, string stradate, string enddate)
        {
            return SQLDBManger.getDbHelper(DBName).Query("select u.LoginID as Comment, u.UserName as LoginID,"
                + " case b.VchType when 177 then '10711' when 179 then '1121' else '25' end as BillType,"
                + " coalesce(sum((select sum(abs(d.Qty)) from BillDetail d where d.Vchcode = b.Vchcode and d.PtypeId <> '')), 0) as qty1, sum(b.Total) as Total1"
                + " from BillIndex b join Belrator_User u on u.ETypeID = b.EtypeId and u.ETypeID <> ''"
                + " where b.VchType in (177, 179, 442) and b.Draft = 0 and b.RedWord = 0 and date(b.BillDate) between date(@b) and date(@e)"
                + " group by u.LoginID, u.UserName, b.VchType order by u.LoginID, b.VchType", "@b", stradate, "@e", enddate).Tables[0];
        }

        #endregion
    }
}
