/*
 * Fetches a cost report table for one database through the interface version picked by edition
 * name, then returns one page of its rows as string-only records. GetList calls that interface's
 * GetCostReport, reads from a copy of the returned table, works out a row window from the page
 * number and fills one inner-class record per row with trimmed column values.
 */
using System;
using System.Data;
using System.Collections.Generic;

namespace BLL.Interface
{
    public class GetCostReport
    {
      public GetCostReport()
        { }


        public class GetCostReportt
        {
            public GetCostReportt()
            {
              
            }
            public string ATypeID_ { get; set; }            
            public string UserCode { get; set; }
            public string ATypeName { get; set; }
            public string ParentId { get; set; }           
            public string Sonnum { get; set; }
            public string Total { get; set; }
 
        }
        //返回通用数据
        public List<GetCostReport.GetCostReportt> GetList(string DbName, string editionname, string STypeid, string StartTime, string EndTime, string Etypeid_, string ATypeID_, string CountNub, string loginid)
        {
            DBUtility.PhoneInterface.BasePhoneInterface k = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            List<GetCostReport.GetCostReportt> list = new List<GetCostReport.GetCostReportt>();
            DataTable dt = new DataTable();
            dt = k.GetCostReport(DbName, STypeid, StartTime, EndTime, Etypeid_, ATypeID_, loginid).Copy();
            int count = dt.Rows.Count;
            // CountNub is the 1-based page number; int.Parse throws if it is not an integer.
            int N = int.Parse(CountNub);

            int Num = 0;//行
            int Total = 18;//行

            if (N == 1)
            {
                Num = 0; Total = 18;
            }
            else
            {
                // Page 1 covers rows 0 to 17; each later page is 20 rows wide and starts two rows
                // back, e.g. N=2 gives rows 18 to 37 and N=3 gives rows 38 to 57.
                Num = 20 * (N - 1) - 1 - 1; Total = 20 * N - 1 - 1;
            }

            // A start past the row count returns an empty list; a start equal to it also gives an
            // empty list, because the loop below runs zero times.
            if (Num > count)
            {
                return list;
            }
            else
            {
                // Clip the end so the last page stops at the final row, e.g. 30 rows with N=2
                // gives rows 18 to 29.
                if (Total > count)
                {
                    Total = count;
                }
                for (int j = Num; j < Total; j++)
                {
                    list.Add(new GetCostReport.GetCostReportt
                    {
                        ATypeID_ = dt.Rows[j]["ATypeID_"].ToString().Trim(),
                        UserCode =  dt.Rows[j]["Usercode"].ToString().Trim(),
                        ATypeName = dt.Rows[j]["Atypename"].ToString().Trim(),
                        ParentId =    dt.Rows[j]["Parid_"].ToString().Trim(),
                        Sonnum = dt.Rows[j]["Sonnum"].ToString().Trim(),
                      Total =  dt.Rows[j]["Total"].ToString().Trim(),
                    });;
                }
                return list;
            }

        }

    }
}
