/*
 * Builds product lookup lists for the phone interface: a paged product info list, plus the full
 * unit and price lists for one product. Each method resolves a BasePhoneInterface by EditionName,
 * gets a DataTable, and copies each row into a string-only report object, trimming every value.
 * Only GetPTypeInfoList pages its result; the unit and price lists return every row.
 * GetPTypeInfoListReport, GetPTypeUnitListReport and GetPTypePriceListReport are the element
 * types.
 */
using System;
using System.Web;
using System.Data;
using System.Collections.Generic;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class GetPtypeInfoBLL
    {
        /// <summary>
        /// 按分类查询
        /// </summary>
        public List<GetPTypeInfoListReport> GetPTypeInfoList(string EditionName,
                                                             string DbName,
                                                             string LoginID,
                                                             string Condition,
                                                             string ParID,
                                                             string KTypeID,
                                                             string CountNub)
        {
            // The whole match for Condition, ParID and KTypeID is fetched first, and CountNub then
            // selects the page in memory.
            BasePhoneInterface clsPhoneIntereface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetPTypeInfoListReport> materialdatalist = new List<GetPTypeInfoListReport>();
            DataTable dtresult = new DataTable();

            dtresult = clsPhoneIntereface.GetPTypeInfoList(DbName,
                                                           LoginID,
                                                           Condition,
                                                           ParID,
                                                           KTypeID
                                                          );

            int datacount = dtresult.Rows.Count;
            // CountNub is the 1-based page number; int.Parse throws if it is null or not an
            // integer.
            int countid = int.Parse(CountNub);
            int firstid;
            int lastid;
            // Page 1 copies rows 0 to 17 (18 rows). Page n copies from 20(n-1)-2 up to 20n-2, so
            // page 2 is rows 18 to 37, and each later full page holds 20 rows.
            if (countid == 1)//第一页
            {
                firstid = 0;
                lastid = 20 - 1 - 1;

            }
            else
            {
                firstid = 20 * (countid - 1) - 1 - 1;
                lastid = 20 * countid - 1 - 1;
            }

            // Requesting a page beyond the data returns an empty list, and a start exactly at the
            // row count copies nothing.
            if (firstid > datacount)
            {
                return materialdatalist;
            }
            else
            {
                // With 25 rows, page 2 is clamped to rows 18 through 24.
                if (lastid > datacount)
                {
                    lastid = datacount;
                }
                for (int i = firstid; i < lastid; i++)
                {

                    // StockQty is an empty string for every row, because no stock column is read
                    // here. The other properties come from the trimmed columns of the same name,
                    // all of which must exist in the table.
                    materialdatalist.Add(new GetPTypeInfoListReport
                    {
                        PTypeID = dtresult.Rows[i]["PTypeID"].ToString().Trim(),
                        ParID = dtresult.Rows[i]["ParID"].ToString().Trim(),
                        Sonnum = dtresult.Rows[i]["Sonnum"].ToString().Trim(),
                        PTypeCode = dtresult.Rows[i]["PTypeCode"].ToString().Trim(),
                        PTypeName = dtresult.Rows[i]["PTypeName"].ToString().Trim(),
                        Standard = dtresult.Rows[i]["Standard"].ToString().Trim(),
                        Type = dtresult.Rows[i]["Type"].ToString().Trim(),
                        Area = dtresult.Rows[i]["Area"].ToString().Trim(),
                        NamePy = dtresult.Rows[i]["NamePy"].ToString().Trim(),
                        BarCode = dtresult.Rows[i]["BarCode"].ToString().Trim(),
                        Unit = dtresult.Rows[i]["Unit"].ToString().Trim(),
                        StockQty = "".Trim(),
                        Comment = dtresult.Rows[i]["Comment"].ToString().Trim(), 

                    });
                }
                return materialdatalist;
            }
        }
        /// <summary>
        /// Returns every unit row for PTypeID, with no paging. The columns PTypeID_, UnitID,
        /// UnitName, UnitNum, UnitRate and IsDefault must all exist in the returned table.
        /// </summary>
        public List<GetPTypeUnitListReport> GetPTypeUnitList(string EditionName,
                                                             string DbName,
                                                             string LoginID,
                                                             string PTypeID)
        {
            BasePhoneInterface clsPhoneIntereface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetPTypeUnitListReport> materialdatalist = new List<GetPTypeUnitListReport>();
            DataTable dtresult = new DataTable();

            dtresult = clsPhoneIntereface.GetPTypeUnitList(DbName,
                                                           LoginID,
                                                           PTypeID
                                                          );
            int datacount = dtresult.Rows.Count;
            
            for (int i = 0; i < datacount; i++)
            {

                // UnitRate and IsDefault stay as trimmed text and are not parsed into numbers or
                // flags.
                materialdatalist.Add(new GetPTypeUnitListReport
                {
                    PTypeID_ = dtresult.Rows[i]["PTypeID_"].ToString().Trim(),
                    UnitID = dtresult.Rows[i]["UnitID"].ToString().Trim(),
                    UnitName = dtresult.Rows[i]["UnitName"].ToString().Trim(),
                    UnitNum = dtresult.Rows[i]["UnitNum"].ToString().Trim(),
                    UnitRate = dtresult.Rows[i]["UnitRate"].ToString().Trim(),
                    IsDefault = dtresult.Rows[i]["IsDefault"].ToString().Trim()


                });

            }
            return materialdatalist;
        }
        /// <summary>
        /// Returns one entry per row of the price query.
        /// </summary>
        public List<GetPTypePriceListReport> GetPTypePriceList(string EditionName,
                                                             string DbName,
                                                             string LoginID,
                                                             string PTypeID,
                                                             string UnitID)
        {
            // PTypeID and UnitID are passed straight through to narrow the price rows; an empty
            // table gives an empty list.
            BasePhoneInterface clsPhoneIntereface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetPTypePriceListReport> materialdatalist = new List<GetPTypePriceListReport>();
            DataTable dtresult = new DataTable();

            dtresult = clsPhoneIntereface.GetPTypePriceList(DbName,
                                                           LoginID,
                                                           PTypeID,
                                                           UnitID
                                                          );
            int datacount = dtresult.Rows.Count;

            for (int i = 0; i < datacount; i++)
            {

                // The PTypeID_ column name keeps its underscore, and the list keeps the row order
                // of the table.
                materialdatalist.Add(new GetPTypePriceListReport
                {
                    PTypeID_ = dtresult.Rows[i]["PTypeID_"].ToString().Trim(),
                    UnitID = dtresult.Rows[i]["UnitID"].ToString().Trim(),
                    UnitNum = dtresult.Rows[i]["UnitNum"].ToString().Trim(),
                    PriceType = dtresult.Rows[i]["PriceType"].ToString().Trim(),
                    SaleOrBuy = dtresult.Rows[i]["SaleOrBuy"].ToString().Trim(),
                    FullName = dtresult.Rows[i]["FullName"].ToString().Trim(),
                    Price = dtresult.Rows[i]["Price"].ToString().Trim()

                });

            }
            return materialdatalist;
        }
    }
}
