/*
 * Loads a stock detail report for one edition's database into a DataTable and adds any missing
 * name, barcode, price and unit columns. It then copies one page of rows into StockMXReport
 * objects. GetList picks the database handler from EditionName and passes the filter arguments
 * straight to it. Paging is done in memory from CountNub after the whole result has been loaded.
 * StockMXReport is a plain holder whose string fields are the trimmed text of the cells.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Model;
using System.Data;
using DBUtility;
namespace BLL.Interface
{
    public class GetStockMXReport : BaseInterfaceBLL
    {
        #region 获取数据
        /// <param name="EditionName">当前使用的版本(4S、HMCH、MMCH)</param>
        /// <param name="DbName">数据库名</param>
        /// <param name="KTypeID_">仓库ID</param>
        /// <param name="PTypeID_">商品ID</param>
        /// <param name="ColorID">颜色</param>
        /// <param name="SizeID">大小</param>
        /// <param name="j">0 强制全部</param>
        ///   <param name="CountNub">当前页</param>
        public List<StockMXReport> GetList(string EditionName, string DbName, string KTypeID_,
           string PTypeID_, string ColorID, string SizeID, int j,string CountNub,string LoginID,string PNum,string KNum,int NotZreo,string STypeID_)
        {
            List<StockMXReport> list = new List<StockMXReport>();
            // The handler's type, and so the query behind the report, depends on EditionName; the
            // table it returns holds every matching row, and only the later loop applies paging.
            DBUtility.PhoneInterface.BasePhoneInterface pif = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            dt = pif.GetStockMXReport(DbName, KTypeID_, PTypeID_, ColorID, SizeID, j
               , LoginID, PNum, KNum, NotZreo, STypeID_);
            // Adding empty string columns that the handler did not return lets the row mapping
            // below read them by name without throwing; their cells stay DBNull, which ToString
            // turns into an empty string.
            if (!dt.Columns.Contains("DTypeID_Name"))
            {
                dt.Columns.Add("DTypeID_Name", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("BarCode"))
            {
                dt.Columns.Add("BarCode", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("AveTotal"))
            {
                dt.Columns.Add("AveTotal", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("Unit_Name"))
            {
                dt.Columns.Add("Unit_Name", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("RetailPrice"))
            {
                dt.Columns.Add("RetailPrice", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("ColorID_Name"))
            {
                dt.Columns.Add("ColorID_Name", System.Type.GetType("System.String"));
            }

            if (!dt.Columns.Contains("Size_Name"))
            {
                dt.Columns.Add("Size_Name", System.Type.GetType("System.String"));  //Size_Name
            }
            int count = dt.Rows.Count;//当前搜索出来的数量
            // CountNub must be a whole-number string, or int.Parse throws before any paging
            // happens.
            int Current = int.Parse(CountNub);//当前页
            int min;
            int max;
            // Page 1 covers rows 0 to 17, which is 18 rows; later pages take 20 rows each. Page 2
            // gives min 18 and max 38 (rows 18 to 37), and page 3 gives rows 38 to 57, so pages
            // follow on without gaps.
            if (Current == 1)
            {
                min = 0;
                max = 18;
            }
            else
            {
                min = 20 * (Current - 1) - 1 - 1;
                max = 20 * Current - 1 - 1;
            }
            // A page that starts past the last row yields null, while a page that starts exactly
            // at count yields an empty list because the loop never runs.
            if (min > count)
            {
                return null;
            }
            else
            {
                // Clamping max shortens the last page: with 25 rows, page 2 reads rows 18 to 24.
                if (max > count)
                {
                    max = count;
                }
                for (int i = min; i < max; i++)
                {
                    // The columns PTypeID_Name, ParID_, why_n, ColorID_, Size_, Stock_Qty and
                    // Total must come from the handler, since only the others were added above.
                    // why_n must parse as an int or the whole call throws. Price and Total are
                    // both filled from the Total column.
                    list.Add(new StockMXReport
                    {
                        PTypeID_ = dt.Rows[i]["PTypeID_Name"].ToString().Trim(),
                        ParID_ = dt.Rows[i]["ParID_"].ToString().Trim(),
                        Sonnum = int.Parse(dt.Rows[i]["why_n"].ToString().Trim()),
                        BarCode = dt.Rows[i]["BarCode"].ToString().Trim(),
                        PTypeName = dt.Rows[i]["DTypeID_Name"].ToString().Trim(),
                        ColorID = dt.Rows[i]["ColorID_"].ToString().Trim(),
                        ColorName = dt.Rows[i]["ColorID_Name"].ToString().Trim(),
                        SizeId = dt.Rows[i]["Size_"].ToString().Trim(),
                        SizeName = dt.Rows[i]["Size_Name"].ToString().Trim(),
                        Unit = dt.Rows[i]["Unit_Name"].ToString().Trim(),
                        Qty = dt.Rows[i]["Stock_Qty"].ToString().Trim(),
                        Price = dt.Rows[i]["Total"].ToString().Trim(),
                        AveTotal = dt.Rows[i]["AveTotal"].ToString().Trim(),
                        RetailPrice = dt.Rows[i]["RetailPrice"].ToString().Trim(),//零售价
                        Total = dt.Rows[i]["Total"].ToString().Trim(),
                    });
                }
                // The list holds at most 18 rows for page 1 and at most 20 rows for any later
                // page.
                return list;
            }
        }

        /// <summary>
        /// One report row; every field is a trimmed string except Sonnum, which is parsed from the
        /// why_n column.
        /// </summary>
        public class StockMXReport
        {
            public StockMXReport()
            {

            }
            /// <summary>
            /// 商品ID
            /// </summary>
            public string PTypeID_
            {
                get;
                set;
            }
            /// <summary>
            /// 品牌ID
            /// </summary>
            public string ParID_
            {
                get;
                set;
            }
            /// <summary>
            /// 数量
            /// </summary>
            public int Sonnum
            {
                get;
                set;
            }
            /// <summary>
            /// 条码号
            /// </summary>
            public string BarCode
            {
                get;
                set;
            }
            /// <summary>
            /// 商品名字
            /// </summary>
            public string PTypeName
            {
                get;
                set;
            }
            /// <summary>
            /// 颜色ID
            /// </summary>
            public string ColorID
            {
                get;
                set;
            }
            /// <summary>
            /// 颜色名称
            /// </summary>
            public string ColorName
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码ID
            /// </summary>
            public string SizeId
            {
                get;
                set;
            }
            /// <summary>
            /// 尺码名称
            /// </summary>
            public string SizeName
            {
                get;
                set;
            }
            /// <summary>
            /// 单位
            /// </summary>
            public string Unit
            {
                get;
                set;
            }
            /// <summary>
            /// 数量
            /// </summary>
            public string Qty
            {
                get;
                set;
            }
            /// <summary>
            /// 金额
            /// </summary>
            public string Price
            {
                get;
                set;
            }
            /// <summary>
            /// 均价
            /// </summary>
            public string AveTotal
            {
                get;
                set;
            }
            /// <summary>
            /// 零售价
            /// </summary>
            public string RetailPrice
            {
                get;
                set;
            }
            /// <summary>
            /// 合计
            /// </summary>
            public string Total
            {
                get;
                set;
            }

        } 
        #endregion
    }
}
