/*
 * Turns stock-by-goods-number and goods-number movement tables into lists of string-only entries;
 * each table is fetched through the interface object chosen by the edition name. Each method maps
 * one table row to one entry in table order and trims every cell's text. It disposes the table
 * once mapping ends.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class GetGoodsNumber
    {
        public GetGoodsNumber()
        { }

        #region 货号库存
        /// <summary>
        /// Stock held under one goods number for a product in a warehouse. Every value, including
        /// quantity, price and dates, stays as trimmed text from its cell.
        /// </summary>
        public class GoodsNumbers
        {
            public GoodsNumbers()
            { }
            public string KTypeID_ { get; set; }
            public string KUserCode { get; set; }
            public string SFullName { get; set; }
            public string PTypeID_ { get; set; }
            public string PUserCode { get; set; }
            public string PFullName { get; set; }
            public string Qty { get; set; }
            public string CostPrice { get; set; }
            public string GoodsNumber { get; set; }
            public string ProduceDate { get; set; }
            public string ValidDate { get; set; }
            public string GoodsOrder { get; set; }
            public string StockUniqueID { get; set; }
        }

        /// <summary>
        /// The warehouse and product filters are passed to the query as given; an empty result
        /// table gives an empty list.
        /// </summary>
        public List<GoodsNumbers> GetList(string DbNamee, string editionname, string KTypeid, string PTypeid)
        {
            var editionGetter =
                PhoneInterfaceManger.getPhoneInterfaceVersion( editionname );

            List<GoodsNumbers> Models = new List<GoodsNumbers>();
            // Each listed column must exist in the table, since reading a missing column by name
            // throws an ArgumentException.
            DataTable Dt = editionGetter.GetGoodsNumber(DbNamee, KTypeid, PTypeid);
            int ii = Dt.Rows.Count;
            for (int i = 0; i < ii; i++)
            {
                GoodsNumbers Model = new GoodsNumbers();
                Model.KTypeID_ = Dt.Rows[i]["KTypeID_"].ToString().Trim();
                Model.KUserCode = Dt.Rows[i]["KUserCode"].ToString().Trim();
                Model.SFullName = Dt.Rows[i]["SFullName"].ToString().Trim();
                Model.PTypeID_ = Dt.Rows[i]["PTypeID_"].ToString().Trim();
                Model.PUserCode = Dt.Rows[i]["PUserCode"].ToString().Trim();
                Model.PFullName = Dt.Rows[i]["PFullName"].ToString().Trim();
                Model.Qty = Dt.Rows[i]["Qty"].ToString().Trim();
                Model.CostPrice = Dt.Rows[i]["CostPrice"].ToString().Trim();
                Model.GoodsNumber = Dt.Rows[i]["GoodsNumber"].ToString().Trim();
                Model.ProduceDate = Dt.Rows[i]["ProduceDate"].ToString().Trim();
                Model.ValidDate = Dt.Rows[i]["ValidDate"].ToString().Trim();
                Model.GoodsOrder = Dt.Rows[i]["GoodsOrder"].ToString().Trim();
                Model.StockUniqueID = Dt.Rows[i]["StockUniqueID"].ToString().Trim();
                Models.Add(Model);
            }
            // The table is no longer needed once every row is copied into entries, so it is
            // disposed before returning.
            Dt.Dispose();
            return Models;
        }

        /// <summary>
        /// 商品库存追踪，即商品每次库存数量发生变化（基于但供入库出库单据）
        /// </summary>
        public class GoodsNumbersTrack
        {
            public GoodsNumbersTrack()
            { }
            public string KTypeID_ { get; set; } //仓位ID
            public string BTypeID_ { get; set; } //往来单位ID
            public string BTypeName { get; set; } //往来单位名称
            public string KUserCode { get; set; } //仓位代码
            public string SFullName { get; set; }  //仓位名称
            public string PTypeID_ { get; set; } //商品ID
            public string PUserCode { get; set; } //商品代码
            public string PFullName { get; set; }  //商品名称
            public string BillDate { get; set; }    //单据日期
            public string BillCode { get; set; }    //单据编号
            public string BillNumberID { get; set; }    //单据ID
            public string JobNumber { get; set; }   //货号
            public string BillTypeID { get; set; }  //单据类型
            public string BillTypeName { get; set; }    //单据名称
            public string ProcudeDate { get; set; } //生产日期
            public string Qty { get; set; } //数量
            public string ValiditEDate { get; set; }    //有效期
        }

        /// <summary>
        /// Returns movement lines for a goods number between the two dates. The filters and the
        /// login ID are passed straight to the query, and no paging is applied here.
        /// </summary>
        public List<GoodsNumbersTrack> GetListTrack(string DbName, string editionname, string KTypeid, string PTypeid, string JobNumber, string BeginDate, string EndDate, string LoginId)
        {
            var editionGetter =
                PhoneInterfaceManger.getPhoneInterfaceVersion( editionname );

            List<GoodsNumbersTrack> Models = new List<GoodsNumbersTrack>();
            DataTable Dt = editionGetter.GetListTrack(DbName, KTypeid, PTypeid, JobNumber, BeginDate, EndDate, LoginId);
            int ii = Dt.Rows.Count;
            for (int i = 0; i < ii; i++)
            {
                GoodsNumbersTrack Model = new GoodsNumbersTrack();
                Model.PTypeID_= Dt.Rows[i]["PTypeID_"].ToString().Trim();
                Model.PUserCode = Dt.Rows[i]["PUserCode"].ToString().Trim();
                Model.PFullName = Dt.Rows[i]["PFullName"].ToString().Trim();
                Model.KTypeID_ = Dt.Rows[i]["KTypeID_"].ToString().Trim();
                Model.KUserCode = Dt.Rows[i]["KUserCode"].ToString().Trim();
                Model.SFullName = Dt.Rows[i]["SFullName"].ToString().Trim();
                Model.BillDate = Dt.Rows[i]["BillDate"].ToString().Trim();
                Model.BillCode = Dt.Rows[i]["BillCode"].ToString().Trim();
                Model.BillNumberID = Dt.Rows[i]["BillNumberID"].ToString().Trim();
                Model.JobNumber = Dt.Rows[i]["JobNumber"].ToString().Trim();
                Model.BillTypeID = Dt.Rows[i]["BillTypeID"].ToString().Trim();
                Model.BillTypeName = Dt.Rows[i]["BillTypeName"].ToString().Trim();
                // The column and the property both spell the production date as ProcudeDate;
                // renaming either side alone breaks the mapping.
                Model.ProcudeDate = Dt.Rows[i]["ProcudeDate"].ToString().Trim();
                Model.Qty = Dt.Rows[i]["Qty"].ToString().Trim();
                Model.BTypeID_ = Dt.Rows[i]["BTypeID_"].ToString().Trim();
                Model.BTypeName = Dt.Rows[i]["BTypeName"].ToString().Trim();
                Model.ValiditEDate = Dt.Rows[i]["ValiditEDate"].ToString().Trim();

                Models.Add(Model);
            }
            // Disposed after mapping, as in GetList; the entries hold only strings, so nothing
            // refers back to the table.
            Dt.Dispose();
            return Models;
        }
        #endregion
    }
}
