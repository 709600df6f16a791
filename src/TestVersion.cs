/*
 * Reports module versions by reading the data layer's table and joining its
 * ProductExpandByBelrator1 column into one pipe-separated string.
 */
using System.Data;
using DBUtility;

namespace BLL.Interface
{
    public class TestVersion
    {
        private readonly DBUtility.PhoneInterface.TestVersion dal = new DBUtility.PhoneInterface.TestVersion();
        public TestVersion()
        { }
        #region  BasicMethod
        /// <summary>
        /// 获取模块版本
        /// </summary>
        public string GetList(string DbName)
        {
            string result = "";
            DataTable dt = new DataTable();
            dt = dal.GetList(DbName).Copy();
            for (int i = 0, j = dt.Rows.Count; i < j; i++)
            {
                // Each value is prefixed with "|", so rows "a" and "b" build "|a|b"; a DBNull
                // value adds an empty segment.
                result = result + "|" + dt.Rows[i]["ProductExpandByBelrator1"].ToString();
            }
            // Drops the leading separator, giving "a|b"; with no rows the result stays empty.
            if (result.Length > 0)
                result = result.Substring(1);
            return result;
        }
        #endregion
    }
}
