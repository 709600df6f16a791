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
            int ii = ds.Rows.Count;
            int cc = int.Parse(CountNub);
            int p, o;
            // Rows taken are [p, o). Page 1 covers rows 0..17. Page 2 gives p=18, o=38, so rows
            // 18..37; page 3 gives rows 38..57.
            if (cc == 1)
            {
                p = 0;
                o = 18;
            }
            else
            {
                p = 20 * (cc - 1) - 1 - 1;
                o = 20 * cc - 1 - 1;
            }
            // When p equals the row count the loop below runs zero times, so the result is also
            // empty.
            if (p > ii)
            {
                return modelnum;
            }
            else
            {
                // Clamps the end so the last page stops at the final row instead of indexing past
                // it.
                if (o > ii)
                {
                    o = ii;
                }
                for (int i = p; i < o; i++)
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
