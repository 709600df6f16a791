namespace BLL.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DBUtility.PhoneInterface;

    public class GetSaleOrderPTypeReport
    {
        /// <summary>
        /// CountNub acts as the page number. Page 1 covers rows 0 to 17, and any later page N
        /// covers rows 20*(N-1)-2 up to 20*N-3. For example, page 2 is rows 18 to 37 and page 3 is
        /// rows 38 to 57.
        /// </summary>
        public List<GetSaleOrderPTypeSumReport> GetSaleOrderPTypeSumReportList(string EditionName,string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo, int j)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetSaleOrderPTypeSumReport> list = new List<GetSaleOrderPTypeSumReport>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetSaleOrderPTypeSumReport(DbName, LoginID, BeginDate, EndDate, JHBeginDate, JHEndDate, STypeID_, KTypeID_, BTypeID_, ETypeID_, PTypeID_, CountNub, NotZreo, j).Copy();
            int count = table.Rows.Count;
            int startRow;
            int endRow;
            if (CountNub == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (CountNub - 1) - 1 - 1;
                endRow = 20 * CountNub - 1 - 1;
            }
            // A page starting beyond the table yields an empty list. When startRow equals count,
            // the loop below does not run, which also gives an empty list.
            if (startRow > count)
            {
                return list;
            }
            // Clamps the last page to the table's end. For example, with 45 rows, page 3 reads
            // rows 38 to 44 only.
            if (endRow > count)
            {
                endRow = count;
            }
            for (int i = startRow; i < endRow; i++)
            {
                GetSaleOrderPTypeSumReport item = new GetSaleOrderPTypeSumReport
                {
                    PTypeID_ = table.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = table.Rows[i]["PUserCode"].ToString().Trim(),
                    PTypeName = table.Rows[i]["PFullName"].ToString().Trim(),
                    Unit = table.Rows[i]["Unit"].ToString().Trim()
                };
                // Empty text is turned into "0" before parsing, so blank or DBNull cells become 0.
                // Any other text that is not a number in the current culture makes double.Parse
                // throw a FormatException, and the whole call fails.
                item.StockQty = double.Parse((table.Rows[i]["StockQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["StockQty"].ToString().Trim());
                item.OrderQty = double.Parse((table.Rows[i]["OrderQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderQty"].ToString().Trim());
                item.OrderToQty = double.Parse((table.Rows[i]["OrderToQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderToQty"].ToString().Trim());
                item.StockTotal = double.Parse((table.Rows[i]["StockTotal"].ToString().Trim() == "") ? "0" : table.Rows[i]["StockTotal"].ToString().Trim());
                item.OrderTotal = double.Parse((table.Rows[i]["OrderTotal"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderTotal"].ToString().Trim());
                item.CompleteRate = double.Parse((table.Rows[i]["CompleteRate"].ToString().Trim() == "") ? "0" : table.Rows[i]["CompleteRate"].ToString().Trim());
                // Sonnum takes the t_o_t_a_l column as trimmed text without parsing. The detail
                // report has no such field.
                item.Sonnum = table.Rows[i]["t_o_t_a_l"].ToString().Trim();
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Uses the same paging and parsing as the summary list, plus colour and size columns. A
        /// product can therefore appear on several rows, one per colour and size combination
        /// returned.
        /// </summary>
        public List<GetSaleOrderPTypeDetailReport> GetSaleOrderPTypeDetailReportList(string EditionName, string DbName, string LoginID, string BeginDate, string EndDate, string JHBeginDate, string JHEndDate, string STypeID_, string KTypeID_, string BTypeID_, string ETypeID_, string PTypeID_, int CountNub, int NotZreo, int j)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetSaleOrderPTypeDetailReport> list = new List<GetSaleOrderPTypeDetailReport>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetSaleOrderPTypeDetailReport(DbName, LoginID, BeginDate, EndDate, JHBeginDate, JHEndDate, STypeID_, KTypeID_, BTypeID_, ETypeID_, PTypeID_, CountNub, NotZreo, j).Copy();
            int count = table.Rows.Count;
            int startRow;
            int endRow;
            if (CountNub == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (CountNub - 1) - 1 - 1;
                endRow = 20 * CountNub - 1 - 1;
            }
            if (startRow > count)
            {
                return list;
            }
            if (endRow > count)
            {
                endRow = count;
            }
            for (int i = startRow; i < endRow; i++)
            {
                GetSaleOrderPTypeDetailReport item = new GetSaleOrderPTypeDetailReport
                {
                    PTypeID_ = table.Rows[i]["PTypeID_"].ToString().Trim(),
                    PTypeCode = table.Rows[i]["PUserCode"].ToString().Trim(),
                    PTypeName = table.Rows[i]["PFullName"].ToString().Trim(),
                    Unit = table.Rows[i]["Unit"].ToString().Trim(),
                    ColorID = table.Rows[i]["ColorID"].ToString().Trim(),
                    ColorName = table.Rows[i]["ColorName"].ToString().Trim(),
                    SizeID = table.Rows[i]["SizeID_"].ToString().Trim(),
                    SizeName = table.Rows[i]["SizeName"].ToString().Trim()
                };
                // Follows the same blank-to-zero rule as the summary report: empty text becomes 0,
                // and non-numeric text throws.
                item.StockQty = double.Parse((table.Rows[i]["StockQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["StockQty"].ToString().Trim());
                item.OrderQty = double.Parse((table.Rows[i]["OrderQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderQty"].ToString().Trim());
                item.OrderToQty = double.Parse((table.Rows[i]["OrderToQty"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderToQty"].ToString().Trim());
                item.StockTotal = double.Parse((table.Rows[i]["StockTotal"].ToString().Trim() == "") ? "0" : table.Rows[i]["StockTotal"].ToString().Trim());
                item.OrderTotal = double.Parse((table.Rows[i]["OrderTotal"].ToString().Trim() == "") ? "0" : table.Rows[i]["OrderTotal"].ToString().Trim());
                item.CompleteRate = double.Parse((table.Rows[i]["CompleteRate"].ToString().Trim() == "") ? "0" : table.Rows[i]["CompleteRate"].ToString().Trim());
                list.Add(item);
            }
            return list;
        }

        /// <summary>
        /// Holds one colour-and-size row of the detail report. Quantities, amounts and the
        /// completion rate are doubles; identifiers and names are text.
        /// </summary>
        public class GetSaleOrderPTypeDetailReport
        {
            public string ColorID { get; set; }

            public string ColorName { get; set; }

            public double CompleteRate { get; set; }

            public double OrderQty { get; set; }

            public double OrderTotal { get; set; }

            public double OrderToQty { get; set; }

            public string PTypeCode { get; set; }

            public string PTypeID_ { get; set; }

            public string PTypeName { get; set; }

            public string SizeID { get; set; }

            public string SizeName { get; set; }

            public double StockQty { get; set; }

            public double StockTotal { get; set; }

            public string Unit { get; set; }

        }
        /// <summary>
        /// Holds one product row of the summary report. The numeric columns are doubles, while
        /// Sonnum keeps the row's t_o_t_a_l value as text.
        /// </summary>
        public class GetSaleOrderPTypeSumReport
        {
            public double CompleteRate { get; set; }

            public double OrderQty { get; set; }

            public double OrderTotal { get; set; }

            public double OrderToQty { get; set; }

            public string PTypeCode { get; set; }

            public string PTypeID_ { get; set; }

            public string PTypeName { get; set; }

            public double StockQty { get; set; }

            public double StockTotal { get; set; }

            public string Unit { get; set; }

            public string Sonnum { get; set; }

        }
    }
}
