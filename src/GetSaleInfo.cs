/*
 * Turns the today and this-month sales tables returned by the edition-specific phone interface
 * into lists of string-only records. Both methods follow the same path: they resolve a
 * BasePhoneInterface from the edition name, copy the returned DataTable, skip rows marked Deleted
 * and copy each cell's trimmed text into a nested record type. The two methods and their record
 * classes share no state, so they can be called in any order.
 */
namespace BLL.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DBUtility.PhoneInterface;

    public class GetSaleInfo
    {
        /// <summary>
        /// Reads the columns PTypeID_, FullName, Total, Qty and mAX from each live row. Numbers
        /// stay as trimmed text, and a DBNull cell becomes an empty string because its ToString
        /// yields empty.
        /// </summary>
        public List<GetSaleInfoo> GetTodaySaleInfo(string DbName, string editionname, string stypeid, string Cmode, string Operatorid)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<GetSaleInfoo> list = new List<GetSaleInfoo>();
            DataTable table=new DataTable();
            // Works on a copy, so the rows are read from a separate table. The copy keeps each
            // row's RowState, which the check in the loop below depends on.
            table = phoneInterfaceVersion.GetTodaySaleInfo(DbName, stypeid, Cmode,Operatorid).Copy();
            int count = table.Rows.Count;
            for (int i = 0; i < count; i++) 
            {
                // Reading a field of a row in the Deleted state throws, so such rows are left out.
                // The returned list can therefore be shorter than Rows.Count.
                if (table.Rows[i].RowState != DataRowState.Deleted)
                {
                    list.Add(new GetSaleInfoo
                    {
                        TodayPtypeId_ = table.Rows[i]["PTypeID_"].ToString().Trim(),
                        TodayFullName = table.Rows[i]["FullName"].ToString().Trim(),
                        TodayTotal = table.Rows[i]["Total"].ToString().Trim(),
                        TodayQty = table.Rows[i]["Qty"].ToString().Trim(),
                        TodaymAX = table.Rows[i]["mAX"].ToString().Trim()
                    });
                }
            }
            return list;

        }

        /// <summary>
        /// 本月商品销售统计
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="StypeId">门店</param>
        /// <param name="Cmode">控制是否对数值进行控制</param>
        /// <param name="Operatorid"></param>
        /// <returns></returns>
        public List<GetMonthSaleInfoo> GetMonthSaleInfo(string DbName, string EditionName, string StypeId, string Cmode, string Operatorid)
        {
            // Uses the same steps as GetTodaySaleInfo, but the month query's rows fill the
            // Month-prefixed fields of GetMonthSaleInfoo.
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetMonthSaleInfoo> list = new List<GetMonthSaleInfoo>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetMonthSaleInfo(DbName, StypeId, Cmode, Operatorid).Copy();
            int count = table.Rows.Count;
            for (int i = 0; i < count; i++) 
            {
                if (table.Rows[i].RowState != DataRowState.Deleted)
                {
                    list.Add(new GetMonthSaleInfoo
                    {
                        MonthPtypeId_ = table.Rows[i]["PTypeID_"].ToString().Trim(),
                        MonthFullName = table.Rows[i]["FullName"].ToString().Trim(),
                        MonthTotal = table.Rows[i]["Total"].ToString().Trim(),
                        MonthQty = table.Rows[i]["Qty"].ToString().Trim(),
                        MonthmAX = table.Rows[i]["mAX"].ToString().Trim()
                    });
                }
            }
            return list;
        }

        /// <summary>
        /// Holds one product row of today's sales. Every value, including quantity and total, is
        /// kept as trimmed text rather than parsed.
        /// </summary>
        public class GetSaleInfoo
        {
            public string TodayPtypeId_ { get; set; }
            public string TodayFullName { get; set; }
            public string TodayQty { get; set; }
            public string TodayTotal { get; set; }
            public string TodaymAX { get; set; }

        }

        /// <summary>
        /// Holds one product row of this month's sales, with the same columns and the same
        /// text-only values as the daily record.
        /// </summary>
        public class GetMonthSaleInfoo
        {
            public string MonthPtypeId_ { get; set; }
            public string MonthFullName { get; set; }
            public string MonthQty { get; set; }
            public string MonthTotal { get; set; }
            public string MonthmAX { get; set; }

        }

    }
}
