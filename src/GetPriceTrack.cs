/*
 * Fetches price-history rows for a product, trading partner and department through the interface
 * object chosen by the edition name, and maps them to string entries. Missing date and discount
 * columns are added before mapping so every row can be read the same way. Any paging is left to
 * the query through CountNub.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class GetPriceTrack
    {
        public GetPriceTrack()
        { }

         #region 价格走势表
        /// <summary>
        /// 价格走势表
        /// </summary>
        public class PriceTrack
        {
            public PriceTrack()
            {
            }
            /// <summary>
            /// BuyPrice is read from the CostPrice column, and all values are trimmed text.
            /// </summary>
            public string UnitID_ { get; set; }
            public string BTypeID_ { get; set; }
            public string PTypeID_ { get; set; }
            public string BuyPrice { get; set; }
            public string SalePrice { get; set; }
            public string BuyDiscount { get; set; }
            public string SaleDiscount { get; set; }
            public string BuyDate { get; set; }
            public string SaleDate { get; set; }
        }

        /// <summary>
        /// 价格走势表
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="EditionName">版本号</param>
        /// <param name="PTypeID">商品</param>
        /// <param name="BTypeID">往来单位</param>
        /// <param name="STYPEID">部门</param>
        /// <param name="CountNub">数据页码</param>
        /// <returns>价格走势表</returns>
        public List<PriceTrack> GetPriceTrackOnLine(string DbName, string EditionName, string PTypeID, string BTypeID, string STYPEID, string CountNub)
        {
            var editionGetter =
                PhoneInterfaceManger.getPhoneInterfaceVersion( EditionName );
            List<PriceTrack> Models = new List<PriceTrack>();
            DataTable dt = new DataTable();
            // Copy gives a private table, so the columns added below do not change the one
            // returned by the query.
            dt = editionGetter.GetPriceTrackOnLine(DbName, PTypeID, BTypeID, STYPEID, CountNub).Copy();
            int totalDbRow = dt.Rows.Count;

            // Rows of an added column hold no value, so the matching fields come out as empty
            // strings instead of the read throwing for a missing column.
            if (!dt.Columns.Contains("BuyDate"))
            {
                dt.Columns.Add("BuyDate", typeof(string));
            }
            if (!dt.Columns.Contains("SaleDate"))
            {
                dt.Columns.Add("SaleDate", typeof(string));
            }
            if (!dt.Columns.Contains("BuyDiscount"))
            {
                dt.Columns.Add("BuyDiscount", typeof(string));
            }
            if (!dt.Columns.Contains("SaleDiscount"))
            {
                dt.Columns.Add("SaleDiscount", typeof(string));
            }

            // totalDbRow was taken before the columns were added; adding columns leaves the row
            // count unchanged.
            for (int i = 0; i < totalDbRow; i++)
            {
                PriceTrack Model = new PriceTrack();
                Model.UnitID_ = dt.Rows[i]["UnitID_"].ToString().Trim();
                Model.BTypeID_ = dt.Rows[i]["BTypeID_"].ToString().Trim();
                Model.PTypeID_ = dt.Rows[i]["PTypeID_"].ToString().Trim();
                Model.BuyPrice = dt.Rows[i]["CostPrice"].ToString().Trim();
                Model.SalePrice = dt.Rows[i]["SalePrice"].ToString().Trim();
                Model.BuyDiscount = dt.Rows[i]["BuyDiscount"].ToString().Trim();
                Model.SaleDiscount = dt.Rows[i]["SaleDiscount"].ToString().Trim();
                Model.BuyDate = dt.Rows[i]["BuyDate"].ToString().Trim();
                Model.SaleDate = dt.Rows[i]["SaleDate"].ToString().Trim();
                Models.Add(Model);
            }

            return Models;
        }
        
      
        #endregion
    }
}
