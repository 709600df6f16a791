/*
 * Fetches an employee sales table through the interface version picked by edition name and returns
 * one page of it as string records. GetList passes the date and type filters to that interface's
 * GetEmployeeSale, then applies the same page window as the cost report: 18 rows on page 1 and 20
 * on each later page. Each record takes trimmed employee ID, parent, child count, code, name,
 * quantity, price, total and gross-profit values, with STypeID and Unit left empty.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace BLL.Interface
{
    public class GetEmployeeSale
    {
        public GetEmployeeSale() { }

        public class GetEmployeeSalee
        {
           
            public string STypeID { get; set; }//所属商店范围
            public string ETypeID_ { get; set; }
            public string ParentId { get; set; }
            public string Sonnum { get; set; }
            public string ETypeCode { get; set; }
            public string ETypeName { get; set; }
            public string Unit {get;set;}//单位
            public string Qty { get; set; }//数量  
            public string Price {get;set;}//单价
            public string Total {get;set;}//金额
            public string MTotal { get; set; }//毛利
        }

        //返回数据
        public List<GetEmployeeSale.GetEmployeeSalee> GetList(string EditionName, string SortID, string STypeID_, string BeginDate, string EndDate,
             string PTypeID_, string ETypeID, string BTypeID_, string KTypeID_, string CountNub, string UserId, int j, string PNum, string BNum, string KNum, string ENum, string DbName)
        {
            DBUtility.PhoneInterface.BasePhoneInterface k = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<GetEmployeeSale.GetEmployeeSalee> list = new List<GetEmployeeSale.GetEmployeeSalee>();
            DataTable dt = new DataTable();
            dt = k.GetEmployeeSale(DbName, SortID, STypeID_, BeginDate, EndDate, KTypeID_, PTypeID_, ETypeID, BTypeID_, UserId, "", "", "", j, "");

            int count = dt.Rows.Count;

            //添加一列MTotal
            if (!dt.Columns.Contains("MTotal"))
            {
                dt.Columns.Add("MTotal", typeof(string));
            }

            // CountNub is the 1-based page number and must parse as an integer.
            int N = int.Parse(CountNub);

            int Num = 0;//行
            int Total = 18;//行

            if (N == 1)
            {
                Num = 0; Total = 18;
            }
            else
            {
                // For N=3 this gives Num=38 and Total=58, so rows 38 to 57 are read.
                Num = 20 * (N - 1) - 1 - 1; Total = 20 * N - 1 - 1;
            }

            // Once Num exceeds the row count no rows remain for this page, so the empty list is
            // returned.
            if (Num > count)
            {
                return list;
            }
            else
            {
                if (Total > count)
                {
                    Total = count;
                }
                for (int i = Num; i < Total; i++)
                {
                    // Quantity, price and gross profit come from the busqty, busprice and
                    // busmTotal columns of the table.
                    list.Add(new GetEmployeeSale.GetEmployeeSalee
                    {
                        ETypeID_ =  dt.Rows[i]["ETypeID_"].ToString().Trim(), ParentId = dt.Rows[i]["ParID_"].ToString().Trim(), Sonnum = dt.Rows[i]["Sonnum"].ToString().Trim(),
                        ETypeCode = dt.Rows[i]["ETypeCode"].ToString().Trim(),
                        ETypeName = dt.Rows[i]["ETypeName"].ToString().Trim(),
                        STypeID = "", Unit = "",
                        Qty = dt.Rows[i]["busqty"].ToString().Trim(),
                        Price =   dt.Rows[i]["busprice"].ToString().Trim(),
                        Total = dt.Rows[i]["Total"].ToString().Trim(),
                        MTotal = dt.Rows[i]["busmTotal"].ToString().Trim(),
                    });
                }
                return list;
            }

        }

    }
}
