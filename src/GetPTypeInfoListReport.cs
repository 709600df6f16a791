/*
 * Holds one product row of the product info list as plain strings.
 * GetPtypeInfoBLL.GetPTypeInfoList fills each property from the trimmed column of the same name,
 * except StockQty, which it always sets to an empty string.
 */
using System;
using System.Web;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetPTypeInfoListReport
    {
        public GetPTypeInfoListReport()
        { }

        public string PTypeID { set; get; }

        public string ParID { set; get; }

        public string Sonnum { set; get; }

        public string PTypeCode { set; get; }

        public string PTypeName { set; get; }

        public string Standard { set; get; }

        public string Type { set; get; }

        public string Area { set; get; }

        public string NamePy { set; get; }

        public string BarCode { set; get; }
        public string Unit { set; get; }
     
        public string StockQty { set; get; }

        public string Comment { set; get; }

      
    }
}
