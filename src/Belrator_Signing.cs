/*
 * Reads and writes sign-in records for a phone client. Each call resolves a data-access object
 * chosen by an edition name and forwards the database name and arguments to it. The class has no
 * fields, so that lookup is repeated on every call and the methods can be called in any order.
 * Query results arrive as DataSets; the two list methods take the first table and pass it through
 * DataTableToList, which turns each row into a Model.Belrator_Signing whose fields are all
 * strings. The other methods return what the resolved object returns, unchanged: ints, bools,
 * strings, a string array or a DataTable.
 */
using System;
using System.Data;
using System.Collections.Generic;
using Model;

namespace BLL.Interface
{
    /// <summary>
    /// Holds no state; every public method begins by resolving the phone interface for its edition
    /// name, so two calls with different edition names can reach different BasePhoneInterface
    /// implementations.
    /// </summary>
    public class Belrator_Signing
    {

        #region 签到表

        #region 获取签到表数据
        /// <summary>
        /// 获取签到表数据
        /// </summary>
        /// <param name="EditionName">版本名</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="strWhere">条件</param>
        /// <returns></returns>
        public List<Model.Belrator_Signing> BelratorSigningGetList(string EditionName, string DbName, string strWhere)
        {
            // The edition name picks which BasePhoneInterface implementation serves this call; the
            // lookup is done here and in each method below rather than stored.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // strWhere is forwarded untouched, so its content and syntax are whatever the resolved
            // interface accepts; nothing is checked or escaped at this layer.
            System.Data.DataSet ds = phoneInterface.BelratorSigningGetList(DbName, strWhere);
            // Only the first table of the returned DataSet is converted and any further tables are
            // ignored; a set with no tables makes this index throw before any conversion happens.
            return DataTableToList(ds.Tables[0]);
        }
        #endregion
        #region 获取签到表数据
        /// <summary>
        /// 获取签到表数据
        /// </summary>
        /// <param name="EditionName">版本名</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="strWhere">条件</param>
        /// <param name="SignType">签到类型</param>
        /// <returns></returns>
        public List<Model.Belrator_Signing> GetListBySignType(string EditionName, string DbName, string strWhere, string SignType)
        {
            // Same edition lookup as BelratorSigningGetList; the only difference is the extra
            // SignType value forwarded alongside the condition.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            System.Data.DataSet ds = phoneInterface.GetListBySignType(DbName, strWhere, SignType);
            // Both list queries share one row-to-model mapping, so this result must also carry
            // every column that DataTableToList reads by name.
            return DataTableToList(ds.Tables[0]);
        }
        #endregion
        #region Table转List
        /// <summary>
        /// 获取签到表数据
        /// </summary>
        /// <returns></returns>
        public List<Model.Belrator_Signing> DataTableToList(DataTable dt)
        {
            // The list is created before the row check, so a table with zero rows yields an empty
            // list, never null.
            List<Model.Belrator_Signing> modelList = new List<Model.Belrator_Signing>();
            // The row count is read once; the table is only read, never changed, during the loop,
            // so the count stays valid.
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Belrator_Signing model;
                for (int n = 0; n < rowsCount; n++)
                {
                    // A new model for each row; every property below is assigned in one branch or
                    // the other, so none is left at its default null.
                    model = new Model.Belrator_Signing();
                    // A DataRow returns DBNull.Value for a database null, and its ToString is the
                    // empty string, so null and empty cells both take the else branch. The
                    // case-insensitive comparison against an empty string amounts to a plain
                    // emptiness test. Indexing by a column name the table lacks throws, so the
                    // query must return every column read below.
                    if (dt.Rows[n]["EmployeeID"] != null && !"".Equals(dt.Rows[n]["EmployeeID"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.EmployeeID = dt.Rows[n]["EmployeeID"].ToString();
                    }
                    else
                    {
                        // Substituting an empty string means callers never see null in these
                        // string fields; for example, a row whose EmployeeID cell is NULL gives
                        // EmployeeID equal to the empty string.
                        model.EmployeeID = "";
                    }
                    if (dt.Rows[n]["BtypeId"] != null && !"".Equals(dt.Rows[n]["BtypeId"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.BtypeId = dt.Rows[n]["BtypeId"].ToString();
                    }
                    else
                    {
                        model.BtypeId = "";
                    }
                    if (dt.Rows[n]["EmployeeName"] != null && !"".Equals(dt.Rows[n]["EmployeeName"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.EmployeeName = dt.Rows[n]["EmployeeName"].ToString();
                    }
                    else
                    {
                        model.EmployeeName = "";
                    }
                    if (dt.Rows[n]["DepartmentID"] != null && !"".Equals(dt.Rows[n]["DepartmentID"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.DepartmentID = dt.Rows[n]["DepartmentID"].ToString();
                    }
                    else
                    {
                        model.DepartmentID = "";
                    }
                    if (dt.Rows[n]["DepartmentName"] != null && !"".Equals(dt.Rows[n]["DepartmentName"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.DepartmentName = dt.Rows[n]["DepartmentName"].ToString();
                    }
                    else
                    {
                        model.DepartmentName = "";
                    }
                    // Time is stored as the cell's ToString text; if the column holds a date
                    // value, that text follows the current culture's default date format rather
                    // than a fixed layout.
                    if (dt.Rows[n]["Time"] != null && !"".Equals(dt.Rows[n]["Time"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.Time = dt.Rows[n]["Time"].ToString();
                    }
                    else
                    {
                        model.Time = "";
                    }
                    // Coordinates stay as text with no parsing or range check, so whatever the
                    // cell's ToString produces is what longitude and latitude receive.
                    if (dt.Rows[n]["longitude"] != null && !"".Equals(dt.Rows[n]["longitude"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.longitude = dt.Rows[n]["longitude"].ToString();
                    }
                    else
                    {
                        model.longitude = "";
                    }
                    if (dt.Rows[n]["latitude"] != null && !"".Equals(dt.Rows[n]["latitude"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.latitude = dt.Rows[n]["latitude"].ToString();
                    }
                    else
                    {
                        model.latitude = "";
                    }
                    if (dt.Rows[n]["QianType"] != null && !"".Equals(dt.Rows[n]["QianType"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.QianType = dt.Rows[n]["QianType"].ToString();
                    }
                    else
                    {
                        model.QianType = "";
                    }
                    if (dt.Rows[n]["OnLinetype"] != null && !"".Equals(dt.Rows[n]["OnLinetype"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.OnLinetype = dt.Rows[n]["OnLinetype"].ToString();
                    }
                    else
                    {
                        model.OnLinetype = "";
                    }
                    // The column is read as lowercase endtime but written to the Endtime property;
                    // DataTable resolves column names case-insensitively when no exact match
                    // exists and the name is not ambiguous.
                    if (dt.Rows[n]["endtime"] != null && !"".Equals(dt.Rows[n]["endtime"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.Endtime = dt.Rows[n]["endtime"].ToString();
                    }
                    else
                    {
                        model.Endtime = "";
                    }
                    if (dt.Rows[n]["Address"] != null && !"".Equals(dt.Rows[n]["Address"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.Address = dt.Rows[n]["Address"].ToString();
                    }
                    else
                    {
                        model.Address = "";
                    }
                    if (dt.Rows[n]["Accuracy"] != null && !"".Equals(dt.Rows[n]["Accuracy"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.Accuracy = dt.Rows[n]["Accuracy"].ToString();
                    }
                    else
                    {
                        model.Accuracy = "";
                    }
                    // obligate through obligate3 are copied exactly like the other columns; this
                    // class gives them no meaning of its own.
                    if (dt.Rows[n]["obligate"] != null && !"".Equals(dt.Rows[n]["obligate"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.obligate = dt.Rows[n]["obligate"].ToString();
                    }
                    else
                    {
                        model.obligate = "";
                    }
                    if (dt.Rows[n]["obligate1"] != null && !"".Equals(dt.Rows[n]["obligate1"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.obligate1 = dt.Rows[n]["obligate1"].ToString();
                    }
                    else
                    {
                        model.obligate1 = "";
                    }
                    if (dt.Rows[n]["obligate2"] != null && !"".Equals(dt.Rows[n]["obligate2"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.obligate2 = dt.Rows[n]["obligate2"].ToString();
                    }
                    else
                    {
                        model.obligate2 = "";
                    }
                    if (dt.Rows[n]["obligate3"] != null && !"".Equals(dt.Rows[n]["obligate3"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.obligate3 = dt.Rows[n]["obligate3"].ToString();
                    }
                    else
                    {
                        model.obligate3 = "";
                    }
                    if (dt.Rows[n]["Comment"] != null && !"".Equals(dt.Rows[n]["Comment"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.Comment = dt.Rows[n]["Comment"].ToString();
                    }
                    else
                    {
                        model.Comment = "";
                    }
                    // BTypeName is the last of nineteen columns read. A model is added only after
                    // all of them succeed, and nothing is caught, so one missing column aborts the
                    // whole conversion with an exception instead of returning a partial list.
                    if (dt.Rows[n]["BTypeName"] != null && !"".Equals(dt.Rows[n]["BTypeName"].ToString(), StringComparison.OrdinalIgnoreCase))
                    {
                        model.BTypeName = dt.Rows[n]["BTypeName"].ToString();
                    }
                    else
                    {
                        model.BTypeName = "";
                    }
                    // Rows are appended in table order, so the list order is whatever order the
                    // query returned.
                    modelList.Add(model);
                }
            }
            return modelList;
        }
        /// <summary>
        /// 获取路线SignID
        /// </summary>
        /// <param name="EmployeeID"></param>
        /// <param name="Time"></param>
        /// <returns></returns>
        #endregion
        public int GetMaxId(string EditionName, string DbName, string EmployeeID, string Time, string SomeID)
        {
            // The int comes straight from the resolved interface for the given employee, time and
            // SomeID; this layer neither checks the arguments nor interprets the value.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.GetMaxId(DbName, EmployeeID, Time, SomeID);
        }
        /// <summary>
        /// 更新完成计数
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EmployeeID"></param>
        /// <param name="Time"></param>
        /// <returns></returns>
        public bool BelratorSignCountUpdate(string EditionName, string DbName, string EmployeeID, string Time, string obligate)
        {
            // The obligate value is forwarded with the employee and time, and the bool result is
            // returned exactly as the resolved interface reports it.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.BelratorSignCountUpdate(DbName, EmployeeID, Time, obligate);
        }
        #region 写入计数表
        /// <summary>
        /// 增加一条数据
        /// </summary>
        /// <param name="model"></param>
        public int Belrator_SignCountAdd(string EditionName, string DbName, Model.Belrator_SignCount model)
        {
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            // No existence check is done here. BelratorSignCountExists is the separate call that
            // tells whether today's count row is already present.
            return phoneInterface.Belrator_SignCountAdd(DbName, model);
        }
        #endregion
        #region 计数表是否存在今天的数据
        /// <summary>
        /// 计数表是否存在今天的数据
        /// </summary>
        /// <param name="model">用户、路线、时间</param>
        /// <returns></returns>
        public bool BelratorSignCountExists(string EditionName, string DbName, Model.Belrator_SignCount model)
        {
            // The whole count model is handed over as the lookup key; which of its fields decide
            // whether today's row exists is up to the resolved interface.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.BelratorSignCountExists(DbName, model);
        }
        #endregion

        #region 当天已经存在数据
        /// <summary>
        /// 当天已经存在数据
        /// </summary>
        /// <param name="Signing">签到数据</param>
        /// <returns></returns>
        public bool TodayExists(string EditionName, string DbName, Model.Belrator_Signing Signing)
        {
            // Which fields of the signing model make up the same-day test is decided by the
            // resolved interface; this method only routes the call.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.TodayExists(DbName, Signing);
        }

        /// <summary>
        /// 当日已经有外勤签退时间
        /// </summary>
        public bool TodayendtimeExists(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // Like TodayExists but for the end time; the model is forwarded whole and the bool is
            // returned unchanged.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.TodayendtimeExists(DbName, model);
        }
        #endregion

        #region 添加班次签到
        /// <summary>
        /// 添加班次签到
        /// </summary>
        /// <param name="EtypeId">用户编号</param>
        /// <param name="BtypeId">班次编号</param>
        /// <param name="BetweenTime">当天班次时间</param>
        /// <param name="LeaveAddress">地点信息</param>
        /// <returns></returns>
        public bool AddBtypeSign(string EditionName, string DbName, string EtypeId, string BtypeId, string BetweenTime, string LeaveAddress)
        {
            // All five values pass through as strings; BetweenTime and LeaveAddress are neither
            // parsed nor checked at this layer.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.AddBtypeSign(DbName, EtypeId, BtypeId, BetweenTime, LeaveAddress);
        }
        #endregion

        /// <summary>
        /// 获取签到时间范围
        /// </summary>
        /// <param name="model">路线ID 联系人ID</param>
        /// <returns></returns>
        public string GetBetweenTime(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // The time range comes back as a single string in the interface's format; any
            // splitting or parsing falls to the caller.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.GetBetweenTime(DbName, model);
        }
        #region 上传签到数据
        /// <summary>
        /// 上传签到数据
        /// </summary>
        /// <param name="model">签到数据</param>
        /// <returns></returns>
        public int BelratorSigningAdd(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // The int from the interface is returned unchanged; this layer adds no existence check
            // before the insert and does not interpret the result.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.BelratorSigningAdd(DbName, model);
        }
        #endregion

        #region 获取上班签到时间、班次类型
        /// <summary>
        /// 获取上班签到时间、班次类型
        /// </summary>
        /// <returns></returns>
        public string GetLoadTime(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // Sign-in time and shift type come back as one string from the interface; how they are
            // combined in it is not decided here.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.GetLoadTime(DbName, model);
        }
        #endregion
        #region 查询签到距离
        /// <summary>
        /// 查询签到距离
        /// </summary>
        /// <param name="model">签到数据</param>
        /// <returns></returns>
        public string[] GetDstance(string EditionName, string DbName, Model.Belrator_Signing model)
        {
            // The string array is returned exactly as produced; its length and element order are
            // set by the resolved interface, not by this method.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.GetDstance(DbName, model);
        }
        #endregion
        #region 获取
        /// <summary>
        /// 获取
        /// </summary>
        /// <param name="EditionName">版本名称</param>
        /// <param name="DbName">数据库名称</param>
        /// <param name="BeginDate">开始时间</param>
        /// <param name="EndDate">结束时间</param>
        /// <param name="LoginID">登录名</param>
        /// <param name="UserID">需要查询员工</param>
        public System.Data.DataTable GetSignTotalDatadal(string DbName, string EditionName, string BeginDate, string EndDate, string LoginID, string UserID)
        {
            // Unlike every other method in this class, DbName comes before EditionName in the
            // parameter list, so positional callers must use this order. The table is returned as
            // is, without conversion to models.
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phoneInterface.GetSignTotalDatadal(DbName, BeginDate, EndDate, LoginID, UserID);
        }
        #endregion
        #endregion
    }
}
