using System.Collections.Generic;
using System.Data;

namespace DBUtility
{
    /// <summary>
    /// Bill type codes and their names. The numeric codes are the accounting system's bill
    /// types (as labelled in GetBTypeAPTotalReport.cs); the letter codes are those of the
    /// editions labelled in GetStockReport.cs. One table serves every edition.
    /// </summary>
    public static class Billtype
    {
        private static readonly Dictionary<string, string> Names = new Dictionary<string, string>
        {
            { "174", "报价单" },
            { "175", "客户要货单" },
            { "176", "销售订单" },
            { "177", "销售发货单" },
            { "179", "销售退货单" },
            { "181", "销售退款" },
            { "183", "销售订金单" },
            { "232", "客户补货订单" },
            { "328", "采购订单" },
            { "329", "采购发货单" },
            { "331", "采购退货单" },
            { "333", "采购退款" },
            { "335", "采购订金单" },
            { "351", "其它应收" },
            { "352", "其它应付" },
            { "442", "销售收款单" },
            { "443", "采购付款" },
            { "444", "调整往来单" },
            { "446", "客户对账" },
            { "450", "订货会单据" },
            { "560", "生产订单" },
            { "561", "生产发货通知" },
            { "562", "生产收货单" },
            { "563", "生产退货通知" },
            { "564", "销售寄售" },
            { "565", "采购寄售" },
            { "2000", "课程订单" },
            { "2001", "课程发货" },
            // Bills of stock and money that the tables above do not name.
            { "130", "其它入库单" },
            { "131", "其它出库单" },
            { "140", "调拨单" },
            { "141", "盘点单" },
            { "360", "费用单" },
            { "SELL", "销售单" },
            { "POD", "采购入库单" },
            { "SOB", "销售退货单" },
            { "POB", "采购退货单" },
            { "COLC", "销售收款单" },
            { "PAYM", "采购付款单" },
            { "COLCZK", "促销赠送单" },
            { "CTH", "促销退货单" },
            { "RTH", "更换进货单" },
            { "SORD", "更换退货单" },
            { "TDIN", "桶点进货单" },
            { "TDOUT", "桶点退货单" },
        };

        /// <summary>
        /// The name of a bill type code; empty for an unknown code.
        /// </summary>
        public static string GetBillType(string EditionName, string BillType)
        {
            string name;
            return BillType != null && Names.TryGetValue(BillType.Trim(), out name) ? name : "";
        }

        /// <summary>
        /// The name of BillType, or of BillIndexType when BillType has none.
        /// </summary>
        public static string GetBillTypeCM(string EditionName, string BillType, string BillIndexType)
        {
            string name = GetBillType(EditionName, BillType);
            return name != "" ? name : GetBillType(EditionName, BillIndexType);
        }

        /// <summary>
        /// The code of a bill type name; empty when the text is no bill type name (callers
        /// then use the text as it is, as a code).
        /// </summary>
        public static string GetBillTypeid(string BillTypeName, string EditionName)
        {
            foreach (KeyValuePair<string, string> pair in Names)
            {
                if (pair.Value == (BillTypeName ?? "").Trim())
                {
                    return pair.Key;
                }
            }
            return "";
        }

        /// <summary>
        /// Adds the column BillName, named from the column BillType (or BillTypeID), and
        /// returns the same table.
        /// </summary>
        public static DataTable GetBillTypeName(string EditionName, DataTable dt)
        {
            if (!dt.Columns.Contains("BillName"))
            {
                dt.Columns.Add("BillName", typeof(string));
            }
            string source = dt.Columns.Contains("BillType") ? "BillType" : "BillTypeID";
            if (!dt.Columns.Contains(source))
            {
                return dt;
            }
            foreach (DataRow row in dt.Rows)
            {
                row["BillName"] = GetBillType(EditionName, row[source].ToString());
            }
            return dt;
        }
    }
}
