/*
 * Business-layer front for the phone schedule table, covering maximum id, existence checks, add,
 * update, single and batch delete, fetching one model, listing and paging. Most methods forward to
 * one data-layer Plan instance. GetModelList and DataTableToList instead turn the first table of a
 * list query into Model.Plan objects. GetAllList reuses GetList with an empty filter.
 */
using System.Data;
using System.Collections.Generic;
using DBUtility;
namespace BLL.Interface
{
    /// <summary>
    /// 电话日程安排表
    /// </summary>
    public class Plan
    {
        /// <summary>
        /// Created with this object and used by every data-accessing method here.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Plan dal = new DBUtility.PhoneInterface.Plan();
        public Plan()
        { }
        #region  BasicMethod

        /// <summary>
        /// 得到最大ID
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return dal.GetMaxId(DbName);
        }

        /// <summary>
        /// 是否存在该记录
        /// </summary>
        public bool Exists(string DbName, int Nub)
        {
            // Nub is the key shared by Exists, Delete and GetModel.
            return dal.Exists(DbName, Nub);
        }

        /// <summary>
        /// 增加一条数据
        /// </summary>
        public int Add(string DbName, Model.Plan model)
        {
            // The int from the data layer is returned unchanged.
            return dal.Add(DbName, model);
        }
        /// <summary>
        /// 更新一条数据
        /// </summary>
        public bool Update(string DbName, Model.Plan model)
        {
            return dal.Update(DbName, model);
        }

        /// <summary>
        /// 删除一条数据
        /// </summary>
        public bool Delete(string DbName, int Nub)
        {
            return dal.Delete(DbName, Nub);
        }
        /// <summary>
        /// 批量删除数据
        /// </summary>
        public bool DeleteList(string DbName, string Nublist)
        {
            // Nublist is one string handed over as is; splitting it into ids is left to the data
            // layer.
            return dal.DeleteList(DbName, Nublist);
        }


        /// <summary>
        /// 得到一个对象实体
        /// </summary>
        public Model.Plan GetModel(string DbName, int Nub)
        {

            return dal.GetModel(DbName, Nub);
        }


        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetList(string DbName, string strWhere)
        {
            return dal.GetList(DbName, strWhere);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Plan> GetModelList(string DbName, string strWhere)
        {
            // Only the first table of the DataSet is converted; strWhere reaches the data layer
            // unchanged.
            DataSet ds = dal.GetList(DbName, strWhere);
            return DataTableToList(ds.Tables[0]);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public List<Model.Plan> DataTableToList(DataTable dt)
        {
            // Converts each row to a Model.Plan; a table with no rows yields an empty list, never
            // null.
            List<Model.Plan> modelList = new List<Model.Plan>();
            int rowsCount = dt.Rows.Count;
            if (rowsCount > 0)
            {
                Model.Plan model;
                for (int n = 0; n < rowsCount; n++)
                {
                    model = new Model.Plan();
                    // A DataRow indexer returns DBNull.Value rather than null for database nulls,
                    // and DBNull converts to "", so the string test is what skips empty values. A
                    // column missing from the table throws ArgumentException.
                    if (dt.Rows[n]["Nub"] != null && dt.Rows[n]["Nub"].ToString() != "")
                    {
                        // Nub keeps its default when the cell is empty; otherwise the text must
                        // parse as an int, so "12" gives 12 while "12.5" throws FormatException.
                        model.Nub = int.Parse(dt.Rows[n]["Nub"].ToString());
                    }
                    // Every text column from here on follows one pattern: its text is copied when
                    // present, otherwise the property is set to "", so none of these properties
                    // ends up null.
                    if (dt.Rows[n]["EmployeeID"] != null && dt.Rows[n]["EmployeeID"].ToString() != "")
                    {
                        model.EmployeeID = dt.Rows[n]["EmployeeID"].ToString();
                    }
                    else
                    {
                        model.EmployeeID = "";
                    }
                    if (dt.Rows[n]["EmployeeName"] != null && dt.Rows[n]["EmployeeName"].ToString() != "")
                    {
                        model.EmployeeName = dt.Rows[n]["EmployeeName"].ToString();
                    }
                    else
                    {
                        model.EmployeeName = "";
                    }
                    if (dt.Rows[n]["DepartmentID"] != null && dt.Rows[n]["DepartmentID"].ToString() != "")
                    {
                        model.DepartmentID = dt.Rows[n]["DepartmentID"].ToString();
                    }
                    else
                    {
                        model.DepartmentID = "";
                    }
                    if (dt.Rows[n]["DepartmentName"] != null && dt.Rows[n]["DepartmentName"].ToString() != "")
                    {
                        model.DepartmentName = dt.Rows[n]["DepartmentName"].ToString();
                    }
                    else
                    {
                        model.DepartmentName = "";
                    }
                    if (dt.Rows[n]["Theme"] != null && dt.Rows[n]["Theme"].ToString() != "")
                    {
                        model.Theme = dt.Rows[n]["Theme"].ToString();
                    }
                    else
                    {
                        model.Theme = "";
                    }
                    // Time is stored as text; if the column holds a date, its culture-dependent
                    // ToString form is what is kept.
                    if (dt.Rows[n]["Time"] != null && dt.Rows[n]["Time"].ToString() != "")
                    {
                        model.Time = dt.Rows[n]["Time"].ToString();
                    }
                    else
                    {
                        model.Time = "";
                    }
                    if (dt.Rows[n]["Content"] != null && dt.Rows[n]["Content"].ToString() != "")
                    {
                        model.Content = dt.Rows[n]["Content"].ToString();
                    }
                    else
                    {
                        model.Content = "";
                    }
                    if (dt.Rows[n]["CustomerID"] != null && dt.Rows[n]["CustomerID"].ToString() != "")
                    {
                        model.CustomerID = dt.Rows[n]["CustomerID"].ToString();
                    }
                    else
                    {
                        model.CustomerID = "";
                    }
                    if (dt.Rows[n]["CustomerName"] != null && dt.Rows[n]["CustomerName"].ToString() != "")
                    {
                        model.CustomerName = dt.Rows[n]["CustomerName"].ToString();
                    }
                    else
                    {
                        model.CustomerName = "";
                    }
                    // The obligate columns, obligate through obligate5, must all exist in the
                    // table, like the named columns above.
                    if (dt.Rows[n]["obligate"] != null && dt.Rows[n]["obligate"].ToString() != "")
                    {
                        model.obligate = dt.Rows[n]["obligate"].ToString();
                    }
                    else
                    {
                        model.obligate = "";
                    }
                    if (dt.Rows[n]["obligate1"] != null && dt.Rows[n]["obligate1"].ToString() != "")
                    {
                        model.obligate1 = dt.Rows[n]["obligate1"].ToString();
                    }
                    else
                    {
                        model.obligate1 = "";
                    }
                    if (dt.Rows[n]["obligate2"] != null && dt.Rows[n]["obligate2"].ToString() != "")
                    {
                        model.obligate2 = dt.Rows[n]["obligate2"].ToString();
                    }
                    else
                    {
                        model.obligate2 = "";
                    }
                    if (dt.Rows[n]["obligate3"] != null && dt.Rows[n]["obligate3"].ToString() != "")
                    {
                        model.obligate3 = dt.Rows[n]["obligate3"].ToString();
                    }
                    else
                    {
                        model.obligate3 = "";
                    }
                    if (dt.Rows[n]["obligate4"] != null && dt.Rows[n]["obligate4"].ToString() != "")
                    {
                        model.obligate4 = dt.Rows[n]["obligate4"].ToString();
                    }
                    else
                    {
                        model.obligate4 = "";
                    }
                    if (dt.Rows[n]["obligate5"] != null && dt.Rows[n]["obligate5"].ToString() != "")
                    {
                        model.obligate5 = dt.Rows[n]["obligate5"].ToString();
                    }
                    else
                    {
                        model.obligate5 = "";
                    }
                    // Rows are added in table order, so the list keeps the ordering of the query.
                    modelList.Add(model);
                }
            }
            return modelList;
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataSet GetAllList(string DbName)
        {
            // An empty strWhere is passed to GetList; what that selects depends on how the data
            // layer treats an empty filter.
            return GetList(DbName, "");
        }

        /// <summary>
        /// 分页获取数据总数
        /// </summary>
        public int GetRecordCount(string DbName, string strWhere)
        {
            // Counts the rows matching strWhere, the total that goes with GetListByPage.
            return dal.GetRecordCount(DbName, strWhere);
        }
        /// <summary>
        /// 获得数据列表(分页)
        /// </summary>
        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            // startIndex and endIndex bound the page and orderby sets its sort; all three reach
            // the data layer unchanged.
            return dal.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
        }
        #endregion  BasicMethod
    }
}
