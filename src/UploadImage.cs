/*
 * Returns one page of the photo records listed by the versioned phone interface, mapped into
 * GetPhotoListData objects of trimmed strings. Each call fetches the whole filtered table and cuts
 * the page from it in memory, using the page number passed in CountNub.
 */
using System;
using System.Collections.Generic;
using System.Data;


namespace BLL.Interface
{    /// <summary>
    ///  获取拍照列表
    /// </summary>
    public class UploadImage : BaseInterfaceBLL
    {
        public UploadImage()
        { }
        #region

        /// <summary>
        /// One photo record. BillID comes from the BillNumberID column, and every other property
        /// comes from the column of the same name.
        /// </summary>
        public class GetPhotoListData
        {
            public GetPhotoListData() { }
            /// <summary>
            /// 拍照唯一标识
            /// </summary>
            public string BillID { set; get; }

            /// <summary>
            /// 拍照日期
            /// </summary>
            public string BillDate { set; get; }

            /// <summary>
            /// 位置
            /// </summary>
            public string Address { set; get; }

            /// <summary>
            /// 往来编号
            /// </summary>
            public string BTypeID { set; get; }

            /// <summary>
            /// 往来单位
            /// </summary>
            public string BTypeName { set; get; }

            /// <summary>
            /// 拍照类型编号
            /// </summary>
            public string ImageTypeID { set; get; }

            /// <summary>
            /// 拍照类型
            /// </summary>
            public string ImageTypeName { set; get; }

            /// <summary>
            /// 拍照时间
            /// </summary>
            public string Times { set; get; }

            /// <summary>
            /// 操作员编号
            /// </summary>
            public string UserID { set; get; }

            /// <summary>
            /// 操作员
            /// </summary>
            public string UserName { set; get; }

            /// <summary>
            /// 路径
            /// </summary>
            public string ImageUrl { set; get; }
        }
        /// <summary>
        /// 获取拍照列表
        /// </summary>
        /// <param name="DbName">数据库名称</param>
        /// <param name="EditionName">版本类型</param>
        /// <param name="bdate">开始时间</param>
        /// <param name="edate">结束时间</param>
        /// <param name="imagetype">拍照类型（例:1.陈列2.盘点3.缺货）</param>
        /// <param name="btypeid">往来单位</param>
        /// <param name="sortid">客户性质ID</param>
        public List<GetPhotoListData> GetPhotoList(string EditionName, string DbName, string bdate, string edate, string imagetype, string userid, string btypeid, string sortid, string CountNub)
        {
            List<GetPhotoListData> List = new List<GetPhotoListData>();
            DBUtility.PhoneInterface.BasePhoneInterface phoneInterface = DBUtility.PhoneInterface.PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            DataTable dt = new DataTable();
            dt = phoneInterface.GetPhotoList(DbName, bdate, edate, imagetype, userid, btypeid, sortid);
            int dtrow = dt.Rows.Count;
            int startNub = 0;
            int endNub = 0;
            // int.Parse throws on a CountNub that is not an integer.
            int Nub = int.Parse(CountNub);
            // Page 1 covers rows 0 to 17, which is 18 rows. Any page n above 1 covers rows 20n-22
            // up to 20n-3, so page 2 is rows 18 to 37 and page 3 is rows 38 to 57. Pages therefore
            // follow on without gaps or overlap.
            if (Nub == 1)
            {
                startNub = 0;
                endNub = 18;
            }
            else
            {
                // A page number of 0 or below gives a negative start, and reading dt.Rows at a
                // negative index throws.
                startNub = 20 * (Nub - 1) - 1 - 1;
                endNub = 20 * Nub - 1 - 1;
            }
            // A start past the row count returns an empty list. A start equal to the row count is
            // also empty, because the end is clamped to the same value and the loop never runs.
            if (startNub > dtrow)
            {
                return List;
            }
            // Clamping the end makes the last page short instead of reading past the table. With
            // 25 rows, page 2 returns rows 18 to 24.
            if (endNub > dtrow)
            {
                endNub = dtrow;
            }
            for (int i = startNub; i < endNub; i++)
            {
                List.Add(new GetPhotoListData()
                {
                    BillID = dt.Rows[i]["BillNumberID"].ToString().Trim(),
                    BillDate = dt.Rows[i]["BillDate"].ToString().Trim(),
                    Address = dt.Rows[i]["Address"].ToString().Trim(),
                    BTypeID = dt.Rows[i]["BTypeID"].ToString().Trim(),
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(),
                    ImageTypeID = dt.Rows[i]["ImageTypeID"].ToString().Trim(),
                    ImageTypeName = dt.Rows[i]["ImageTypeName"].ToString().Trim(),
                    Times = dt.Rows[i]["Times"].ToString().Trim(),
                    UserID = dt.Rows[i]["UserID"].ToString().Trim(),
                    UserName = dt.Rows[i]["UserName"].ToString().Trim(),
                    ImageUrl = dt.Rows[i]["ImageUrl"].ToString().Trim()
                });
            }
            return List;
        }

        #endregion
    }
}
