/*
 * Holds one unit-of-measure row for a product as strings. GetPtypeInfoBLL.GetPTypeUnitList creates
 * one for each returned row, copying each property from the trimmed column of the same name.
 */
using System.Web;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetPTypeUnitListReport
    {
        public GetPTypeUnitListReport()
        { }
        #region Model
        public string PTypeID_ { set; get; }
        public string UnitID { set; get; }
        /// <summary>
        /// 计量单位
        /// </summary>
        public string UnitName { set; get; }

        public string UnitNum { set; get; }
        
        /// <summary>
        /// 换算率
        /// </summary>
        public string UnitRate { set; get; }
        public string IsDefault { set; get; }
        
        #endregion
    }
}
