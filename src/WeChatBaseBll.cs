/*
 * Serves WeChat-facing list and lookup queries. Each public method picks a BasePhoneInterface
 * implementation by edition name through PhoneInterfaceManger, runs one query that returns a
 * DataTable, and copies chosen columns row by row into model objects. The tree-style lists (goods,
 * stock, customers, employees, departments, S-types) all share the same page-window arithmetic, so
 * paging is done in memory after the whole table has been fetched. Bill types come back unpaged,
 * the user lookup reads one row, the daily report joins two tables on the Comment column, and the
 * permission list goes through DataTableToList. The class keeps no state between calls, so methods
 * may be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Data;  

using Model;
using Model.WeChatModel;
using DBUtility.PhoneInterface; 


namespace BLL.Interface
{
    /// <summary>
    /// Has no fields; every method works only from its arguments and the implementation picked for
    /// the edition.
    /// </summary>
    public class WeChatBaseBll
    {
        public WeChatBaseBll()
        { 
        }

 

            /// <summary>
            /// 获取商品列表
            /// </summary>
            /// <param name="CountNub">页面数</param>
            /// <returns></returns>
        public List<ReturnWhere> GetPtypeList(string DBName, string loginid, string Editionname, string Parid,
            string UserCode, string FullName, string PY, string Stand, string Type,
            string CountNub)
            {
                //返回実体
                List<ReturnWhere> returnListData = new List<ReturnWhere>(); 
                // The edition string picks which BasePhoneInterface implementation answers the
                // query, so the same name decides which data logic runs here and in every method
                // below.
                BasePhoneInterface obase= PhoneInterfaceManger.getPhoneInterfaceVersion(Editionname); 
                // Filters are passed through unchanged; the whole matching table comes back and is
                // cut to one page below rather than in the query.
                DataTable dt = obase.GetPtypeList(DBName, loginid, Parid, UserCode, FullName, PY, Stand,Type );
                if (dt != null && dt.Rows.Count > 0)
                {
                    int count = dt.Rows.Count;
                    // CountNub is the 1-based page number; int.Parse throws a FormatException on
                    // text that is not a whole number.
                    int pageCount = int.Parse(CountNub);
                    int n, m;
                    // Rows n up to but not including m form the page. Page 1 takes rows 0 to 17,
                    // which is 18 rows; page 2 gives n = 20*1-2 = 18 and m = 40-2 = 38, rows 18 to
                    // 37; page 3 gives rows 38 to 57. The first page holds 18 rows and each later
                    // page 20, with no gap or overlap between pages.
                    if (pageCount == 1)
                    {
                        n = 0;
                        m = 18;
                    }
                    else
                    {
                        n = 20 * (pageCount - 1) - 1 - 1;
                        m = 20 * pageCount - 1 - 1;
                    }
                    // Past the end: with 30 rows, page 3 has n = 38 > 30 and returns the empty
                    // list. When n equals count the check passes, but the loop then runs zero
                    // times, so the result is empty too.
                    if (n > count)
                    {
                        return returnListData;
                    }
                    // Clamps the last page: with 30 rows, page 2 has m = 38 cut to 30 and returns
                    // rows 18 to 29, which is 12 items.
                    if (m > count)
                    {
                        m = count;
                    }

                    ReturnWhere Return_data = null;
                    for (int i = n; i < m; i++)
                    {
                        Return_data = new ReturnWhere();
                        // Each row is copied into a new ReturnWhere. The named columns must exist
                        // in the returned table or the DataRow indexer throws, and ToString turns
                        // a DBNull cell into an empty string.
                        Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                        Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                        Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                        Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                        Return_data.TypeID = dt.Rows[i]["TypeID"].ToString();
                        returnListData.Add(Return_data);
                    }
                }

                // A null or empty table skips paging and yields an empty list, never null.
                return returnListData;
            
            }

        /// <summary>
        /// Uses the same paging as GetPtypeList with only a parent id as filter, and also copies
        /// the Leveal column, which the goods list leaves unset.
        /// </summary>
        public List<ReturnWhere> GetStockList(string DBName, string loginid, string EditionName, string parid, string CountNub)
        {
            //返回実体
            List<ReturnWhere> returnListData = new List<ReturnWhere>();
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName); 
            DataTable dt = obase.GetStockList(DBName, loginid, parid);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Same window as GetPtypeList: page 1 yields rows 0 to 17, and page k > 1 yields
                // rows 20k-22 through 20k-3.
                int pageCount = int.Parse(CountNub);
                int n, m;
                if (pageCount == 1)
                {
                    n = 0;
                    m = 18;
                }
                else
                {
                    n = 20 * (pageCount - 1) - 1 - 1;
                    m = 20 * pageCount - 1 - 1;
                }
                if (n > count)
                {
                    return returnListData;
                }
                if (m > count)
                {
                    m = count;
                }

                ReturnWhere Return_data = null;
                for (int i = n; i < m; i++)
                {
                    Return_data = new ReturnWhere();
                    // Leveal is read here and in GetSTypeList only, so the stock query must return
                    // that column.
                    Return_data.Leveal = dt.Rows[i]["Leveal"].ToString();
                    Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                    Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                    Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                    Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                    Return_data.TypeID = dt.Rows[i]["TypeID"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData;


        }
        /// <summary>
        /// 获取往来单位
        /// </summary>
        /// <param name="CountNub">页面数</param>
        /// <returns></returns>
        public List<ReturnWhere> GetCustomerWx(string DBName, string loginid, string editionname, string parid, string usercode, string fullname, string tel, string py, string CountNub)
        {
            //返回実体
             List<ReturnWhere> returnListData = new List<ReturnWhere>();
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            // Passes the code, name, tel and py filters along with the parent id; every filter is
            // forwarded as given.
            DataTable dt = obase.GetCustomerList(DBName, loginid, parid, usercode, fullname, tel, py);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Same page arithmetic as the other lists; with 50 customers, page 3 runs from row
                // 38 to the clamped end at 50, giving 12 items.
                int pageCount = int.Parse(CountNub);
                int n, m;
                if (pageCount == 1)
                {
                    n = 0;
                    m = 18;
                }
                else
                {
                    n = 20 * (pageCount - 1) - 1 - 1;
                    m = 20 * pageCount - 1 - 1;
                }
                if (n > count)
                {
                    return returnListData;
                }
                if (m > count)
                {
                    m = count;
                }

                ReturnWhere Return_data = null;
                for (int i = n; i < m; i++)
                {
                    Return_data = new ReturnWhere();
                    Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                    Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                    Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                    Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                    // The customer table's id column is read under the name TypeID_ but stored in
                    // the same TypeID property the other lists fill, so callers get one shape for
                    // every list.
                    Return_data.TypeID = dt.Rows[i]["TypeID_"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData; 
        }
        /// <summary>
        /// 获取员工列表
        /// </summary>
        /// <param name="CountNub">页面数</param>
        /// <returns></returns>
        public List<ReturnWhere> GetEmployeeList(string DBName, string loginid, string editionname, string parid, string CountNub)
        {
            //返回実体
             List<ReturnWhere> returnListData = new List<ReturnWhere>();
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            // Only the parent id narrows the employee query; all matching employees are fetched
            // before the page is cut.
            DataTable dt = obase.GetEmployeeList(DBName, loginid, parid);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Same window rule: page 1 holds 18 employees, later pages 20 each.
                int pageCount = int.Parse(CountNub);
                int n, m;
                if (pageCount == 1)
                {
                    n = 0;
                    m = 18;
                }
                else
                {
                    n = 20 * (pageCount - 1) - 1 - 1;
                    m = 20 * pageCount - 1 - 1;
                }
                if (n > count)
                {
                    return returnListData;
                }
                if (m > count)
                {
                    m = count;
                }

                ReturnWhere Return_data = null;
                for (int i = n; i < m; i++)
                {
                    Return_data = new ReturnWhere();
                    Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                    Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                    Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                    Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                    Return_data.TypeID = dt.Rows[i]["TypeID"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData; 
        }
         

        /// <summary>
        /// 获取部门列表
        /// </summary>
        /// <param name="CountNub">页面数</param>
        /// <returns></returns>
        public List<ReturnWhere> GetDepartmentList(string DBName,
            string loginid, string Editionname, string Parid, string CountNub)
        {
            //返回実体
             List<ReturnWhere> returnListData = new List<ReturnWhere>();
             BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(Editionname);
             // Department rows are fetched by parent id, so walking the tree takes one call per
             // level.
             DataTable dt = obase.GetDepartmentList(DBName, loginid, Parid);
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Same page arithmetic; a CountNub that is not a number throws before any row is
                // read.
                int pageCount = int.Parse(CountNub);
                int n, m;
                if (pageCount == 1)
                {
                    n = 0;
                    m = 18;
                }
                else
                {
                    n = 20 * (pageCount - 1) - 1 - 1;
                    m = 20 * pageCount - 1 - 1;
                }
                if (n > count)
                {
                    return returnListData;
                }
                if (m > count)
                {
                    m = count;
                }

                ReturnWhere Return_data = null;
                for (int i = n; i < m; i++)
                {
                    Return_data = new ReturnWhere();
                    Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                    Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                    Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                    Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                    Return_data.TypeID = dt.Rows[i]["TypeID"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData;
        }


        /// <summary>
        /// 获取单据类型
        /// </summary>
        /// <returns></returns>
        public List<ReturnBillNameWhere> GetBillTypeList(string DBName,
            string loginid, string EditionName, string billtype, string type, string typename)
        {
            //返回実体
             List<ReturnBillNameWhere> returnListData = new List<ReturnBillNameWhere>();
             BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
             DataTable dt = obase.GetBillTypeList(DBName, loginid, billtype, type, typename);
            // No paging here: every returned row is mapped, in table order.
            if (dt != null && dt.Rows.Count > 0)
            {
                ReturnBillNameWhere Return_data = null;
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    Return_data = new ReturnBillNameWhere();
                    // Column names are PascalCase in the table and are copied into lower-case
                    // model properties; a missing column makes the indexer throw.
                    Return_data.billhead = dt.Rows[i]["BillHead"].ToString();
                    Return_data.billname = dt.Rows[i]["BillName"].ToString();
                    Return_data.billtype = dt.Rows[i]["BillType"].ToString();
                    Return_data.billtypeid = dt.Rows[i]["BillTypeID"].ToString();
                    Return_data.typename = dt.Rows[i]["TypeName"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData;
        }


        /// <summary>
        /// Same flow as GetStockList, including the Leveal column, but backed by the GetSTypeList
        /// query.
        /// </summary>
        public List<ReturnWhere> GetSTypeList(string DBName, string loginid, string EditionName, string parid, string CountNub)
        {
            //返回実体
            List<ReturnWhere> returnListData = new List<ReturnWhere>(); 
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = obase.GetSTypeList(DBName, loginid, parid );
            if (dt != null && dt.Rows.Count > 0)
            {
                int count = dt.Rows.Count;
                // Same window: with 19 rows, page 1 returns rows 0 to 17 and page 2 (n = 18, m =
                // 38 clamped to 19) returns only row 18.
                int pageCount = int.Parse(CountNub);
                int n, m;
                if (pageCount==1)
                {
                    n = 0;
                    m = 18;
                }
                else
                {
                    n = 20 * (pageCount - 1) - 1 - 1;
                    m = 20 * pageCount - 1 - 1;
                }
                if (n > count)
                {
                    return returnListData;
                }
                if (m > count)
                {
                    m = count;
                }

                ReturnWhere Return_data = null;
                for (int i = n; i < m; i++)
                {
                    Return_data = new ReturnWhere();
                    Return_data.Leveal = dt.Rows[i]["Leveal"].ToString();
                    Return_data.ParID = dt.Rows[i]["ParID"].ToString();
                    Return_data.FullName = dt.Rows[i]["FullName"].ToString();
                    Return_data.Sonnum = dt.Rows[i]["Sonnum"].ToString();
                    Return_data.UserCode = dt.Rows[i]["UserCode"].ToString();
                    Return_data.TypeID = dt.Rows[i]["TypeID"].ToString();
                    returnListData.Add(Return_data);
                }
            }
            return returnListData;
                 

        }



        public GetUserData GetUserList(string EditionName, string DBName, string weichatid)
        {
            // A null or empty edition falls back to the OderCenter implementation; any other value
            // is used as given.
            EditionName = (EditionName == ""|| EditionName == null) ? "OderCenter" : EditionName;
            GetUserData _GetUserData = new GetUserData();
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName); 
            DataTable dt = obase.GetUserList(DBName, weichatid);
            // Only the first row is read; any further rows are ignored. An account bound to no
            // user gives an empty user.
            if (dt != null && dt.Rows.Count > 0)
            {
                _GetUserData.Comment = dt.Rows[0]["Comment"].ToString();
                _GetUserData.LoginID = dt.Rows[0]["LoginID"].ToString();
                _GetUserData.Mobile = dt.Rows[0]["Mobile"].ToString();
                _GetUserData.Person = dt.Rows[0]["Person"].ToString();
                _GetUserData.State = dt.Rows[0]["State"].ToString();
                _GetUserData.SysID = dt.Rows[0]["SysID"].ToString();
                _GetUserData.WeChatID = dt.Rows[0]["WeChatID"].ToString();
            }
            // Never returns null; with no row, every property keeps whatever default GetUserData
            // gives it.
            return _GetUserData;
        }


        /// <summary>
        /// No default edition is substituted here, unlike GetUserList and GetALLListWeChat, so
        /// EditionName goes to the manager exactly as passed.
        /// </summary>
        public List<ReportDaySumMaryModel> GetToDayReport(string EditionName, string DBName,string stradate,string enddate)
        {
            List<ReportDaySumMaryModel> returnListModel = new List<ReportDaySumMaryModel>();
            ReportDaySumMaryModel ReportDaySumMaryModel = null;
         
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // dt holds report rows between the two date strings, keyed by Comment and BillType;
            // dt2 holds the users fetched for the 销售员 role string.
            DataTable dt = obase.GetToDayReport(DBName, stradate, enddate);
            DataTable dt2 = obase.GetBelrator_User(DBName, "销售员");
            // Both tables must have rows; if either is null or empty, the result is an empty list.
            if (dt != null && dt.Rows.Count > 0)
            {
                if (dt2 != null && dt2.Rows.Count > 0)
                {
                    // One model is added per row of dt2, in dt2's order, even when that user has
                    // no report rows; such a model keeps loginid, loginname and every total unset.
                    for (int m = 0; m < dt2.Rows.Count; m++)
                    {
                        ReportDaySumMaryModel = new ReportDaySumMaryModel();
                        for (int n = 0; n < dt.Rows.Count; n++)
                        {
                            // Rows are joined on Comment. For a matching row, BillType 25 fills
                            // CollectionBillTotal, 1121 fills backsaleqty and backsaletotal, and
                            // 10711 fills saleqty and saletotal; any other code only sets the
                            // names. If two rows share a user and code, the later row wins.
                            if (dt2.Rows[m]["Comment"].ToString() == dt.Rows[n]["Comment"].ToString())
                            {
                                if ( dt.Rows[n]["BillType"].ToString() == "25")
                                {
                                    ReportDaySumMaryModel.CollectionBillTotal = dt.Rows[n]["Total1"].ToString();
                                }
                                if (dt.Rows[n]["BillType"].ToString() == "1121")
                                {
                                    ReportDaySumMaryModel.backsaleqty = dt.Rows[n]["qty1"].ToString();
                                    ReportDaySumMaryModel.backsaletotal = dt.Rows[n]["Total1"].ToString();
                                }
                                if (dt.Rows[n]["BillType"].ToString() == "10711")
                                {
                                    ReportDaySumMaryModel.saleqty = dt.Rows[n]["qty1"].ToString();
                                    ReportDaySumMaryModel.saletotal = dt.Rows[n]["Total1"].ToString();
                                } 
                                // loginid takes the Comment column and loginname the LoginID
                                // column; both are rewritten on every matching row, so the last
                                // match decides them.
                                ReportDaySumMaryModel.loginid = dt.Rows[n]["Comment"].ToString();
                                ReportDaySumMaryModel.loginname = dt.Rows[n]["LoginID"].ToString();
                            }
                        }
                        returnListModel.Add(ReportDaySumMaryModel);
                    }
                }
            }
            return returnListModel;
        }

        public List<Belrator_UserLimit> GetALLListWeChat(string EditionName, string DBName, string YZM)
        {
            // Same fallback to OderCenter as GetUserList when the edition is null or empty.
            EditionName = (EditionName == ""|| EditionName == null) ? "OderCenter" : EditionName;
            BasePhoneInterface obase = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = obase.GetALLListWeChat(DBName, YZM);
            // The query result goes straight to DataTableToList, which needs a table object and
            // not null.
            return DataTableToList(dt);
        }

        /// <summary>
        /// Maps every row to one Belrator_UserLimit, in table order; an empty table gives an empty
        /// list.
        /// </summary>
        public List<Belrator_UserLimit> DataTableToList(DataTable dt)
        {
            List<Belrator_UserLimit> modelList = new List<Belrator_UserLimit>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Belrator_UserLimit model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Belrator_UserLimit();
                    // A column is copied only when its text is non-empty. The DataRow indexer
                    // yields DBNull rather than null for missing values, and DBNull's ToString is
                    // empty, so null cells leave the property at its default. All eight named
                    // columns must exist in the table, or the indexer throws.
                    if (dt.Rows[n]["Num"] != null && dt.Rows[n]["Num"].ToString() != "")
                    {
                        model.Num = dt.Rows[n]["Num"].ToString();
                    }
                    if (dt.Rows[n]["TypeID_"] != null && dt.Rows[n]["TypeID_"].ToString() != "")
                    {
                        model.TypeID_ = dt.Rows[n]["TypeID_"].ToString();
                    }
                    if (dt.Rows[n]["Sort"] != null && dt.Rows[n]["Sort"].ToString() != "")
                    {
                        model.Sort = dt.Rows[n]["Sort"].ToString();
                    }
                    if (dt.Rows[n]["SortName"] != null && dt.Rows[n]["SortName"].ToString() != "")
                    {
                        model.SortName = dt.Rows[n]["SortName"].ToString();
                    }
                    if (dt.Rows[n]["LimitType"] != null && dt.Rows[n]["LimitType"].ToString() != "")
                    {
                        model.LimitType = dt.Rows[n]["LimitType"].ToString();
                    }
                    if (dt.Rows[n]["LimitName"] != null && dt.Rows[n]["LimitName"].ToString() != "")
                    {
                        model.LimitName = dt.Rows[n]["LimitName"].ToString();
                    }
                    if (dt.Rows[n]["LimitValue"] != null && dt.Rows[n]["LimitValue"].ToString() != "")
                    {
                        model.LimitValue = dt.Rows[n]["LimitValue"].ToString();
                    }
                    if (dt.Rows[n]["Comment"] != null && dt.Rows[n]["Comment"].ToString() != "")
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    // A row whose cells are all empty still adds a model with every property at
                    // its default.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

    }
}
