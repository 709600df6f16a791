using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class Belrator_PtypeImageBLL
    {

        public Belrator_PtypeImageBLL()
        { }
        /// <summary>
        /// 查询产品图片功能
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName"></param>
        /// <param name="CountNub"></param>
        /// <param name="Ptypeid"></param>
        /// <returns></returns>
        public List<Belrator_PtypeImages> GetPtypeImages(string DbName, string EditionName, string CountNub, string Ptypeid)
        {
            List<Belrator_PtypeImages> modelnum = new List<Belrator_PtypeImages>();
            DataTable ds = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetPtypeImages(DbName, Ptypeid);
            int count = ds.Rows.Count;
            int pageNo = int.Parse(CountNub);
            int start, end;
            // Rows taken are [start, end). Page 1 covers rows 0..17. Page 2 gives start=18, end=38,
            // so rows 18..37; page 3 gives rows 38..57.
            if (pageNo == 1)
            {
                start = 0;
                end = 18;
            }
            else
            {
                start = 20 * (pageNo - 1) - 1 - 1;
                end = 20 * pageNo - 1 - 1;
            }
            // When start equals the row count the loop below runs zero times, so the result is
            // also empty.
            if (start > count)
            {
                return modelnum;
            }
            else
            {
                // Clamps the end so the last page stops at the final row instead of indexing past
                // it.
                if (end > count)
                {
                    end = count;
                }
                for (int i = start; i < end; i++)
                {
                    // Deleted rows are skipped but still count toward the page range, so a page
                    // can hold fewer entries.
                    if (ds.Rows[i].RowState != DataRowState.Deleted)
                    {
                        Belrator_PtypeImages model = new Belrator_PtypeImages
                        {
                            Index = ds.Rows[i]["nub"].ToString().Trim(),
                            PTypeID_ = ds.Rows[i]["PTypeID_"].ToString().Trim(),
                            Image = ds.Rows[i]["Image"].ToString().Trim()

                        };
                        modelnum.Add(model);
                    }
                }
                return modelnum;
            }
        }
        /// <summary>
        /// 产品图片列表
        /// </summary>
        public class Belrator_PtypeImages
        {
            public Belrator_PtypeImages()
            { }
            /// <summary>
            /// 序号
            /// </summary>
            public string Index { get; set; }
            /// <summary>
            /// 产品编号
            /// </summary>
            public string PTypeID_ { get; set; }
            /// <summary>
            /// 总记录数
            /// </summary>
            public string NubCount { get; set; }
            /// <summary>
            /// 图片URL
            /// </summary>
            public string Image { get; set; }
        }
    }
}
