/*
 * Carries one price row for a product unit, with every value as a string.
 * GetPtypeInfoBLL.GetPTypePriceList creates one of these for each returned row and copies each
 * property from the trimmed column of the same name.
 */
using System.Web;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetPTypePriceListReport
    {
        public GetPTypePriceListReport()
        { }
       
        #region Model
        public string PTypeID_ { set; get; }
        public string UnitID { set; get; }
        public string UnitNum { set; get; }
        public string PriceType { set; get; }
        public string SaleOrBuy { set; get; }
        public string FullName { set; get; }
        public string Price { set; get; }
        #endregion
    }
}
