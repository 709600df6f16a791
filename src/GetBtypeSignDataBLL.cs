/*
 * Returns one page of customer sign-in records for a mobile client. GetTableByData asks the
 * phone-interface implementation chosen by the edition name for all matching records as a
 * DataTable. It then cuts out a row window from the page number and copies each row into a
 * GetTableByDataa object. Along the way the sign-in and sign-out times are reformatted to a fixed
 * timestamp pattern, and the other cells are passed through as trimmed text. The method keeps no
 * state, so each call queries again and pages the full result in memory.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using System.Data;

namespace BLL.Interface
{
   public class GetBtypeSignDataBLL
    {
        /// <summary>
        /// 客户签到记录表方法
        /// </summary>
        /// <param name="DbName">账套名称</param>
        /// <param name="EditionName">安装系统对象</param>
        /// <param name="starttime">开始时间</param>
        /// <param name="endtime">结束时间</param>
        /// <param name="EtypeId">职员Id</param>
        /// <param name="BtypeId">客户Id</param>
        /// <param name="CountNub">页数</param>
        /// <param name="loginid">登录模式1=总账号登录,0=子账号登录</param>
        /// <returns>返回集合</returns>
        public List<GetTableByDataa> GetTableByData(string DbName, string EditionName, string starttime, string endtime, string EtypeId, string BtypeId, string CountNub, string loginid)
        {
            List<GetTableByDataa> List = new List<GetTableByDataa>();
            DataTable DTable;

            // All rows for the date range, employee, customer and login mode come back in one
            // table, so Count below is the full total.
            DTable = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetBtypeSignData(DbName, starttime, endtime, EtypeId, BtypeId, loginid);
            int Count = DTable.Rows.Count;

            // CountNub is a 1-based page number; int.Parse throws FormatException when it is not
            // an integer.
            int pageNo = int.Parse(CountNub);

            int startRow;
            int endRow;
            // Page 1 holds rows 0 to 17 and each later page holds 20 rows, with no gap. Page 2
            // gives 20*1-2=18 to 20*2-2=38, so rows 18 to 37.
            if (pageNo == 1)
            {
                startRow = 0;
                endRow = 18;
            }
            else
            {
                startRow = 20 * (pageNo - 1) - 1 - 1;
                endRow = 20 * pageNo - 1 - 1;
            }

            // When the start is at or past the end, the result is an empty list: start equal to
            // Count falls through, but the loop never runs.
            if (startRow > Count)
            {
                return List;
            }
            // Trims the last page to the rows that exist. With 30 rows, page 2 ends at row 29.
            if (endRow > Count)
            {
                endRow = Count;
            }
            for (int p = startRow; p < endRow; p++)
            {
                // StartTime reuses the "Date" cell, and both times become "yyyy-MM-dd HH:mm:ss"
                // unless the cell is blank, which gives "". DateTime.Parse reads with the current
                // culture and throws on text it cannot parse. LodeName comes from "EtypeName",
                // Longitude from "y1" and Latitude from "x1".
                List.Add(new GetTableByDataa
                {
                    Date = DTable.Rows[p]["Date"].ToString().Trim(),
                    LodeName = DTable.Rows[p]["EtypeName"].ToString().Trim(),
                    BtypeName = DTable.Rows[p]["BtypeName"].ToString().Trim(),
                    LoginName = DTable.Rows[p]["LoginName"].ToString().Trim(),
                    StartTime = (DTable.Rows[p]["Date"].ToString().Trim() == "") ? "" :    DateTime.Parse(DTable.Rows[p]["Date"].ToString().Trim()).ToString("yyyy-MM-dd HH:mm:ss"),
                    EndTime = (DTable.Rows[p]["EndTime"].ToString().Trim() == "") ? "" : DateTime.Parse(DTable.Rows[p]["EndTime"].ToString().Trim()).ToString("yyyy-MM-dd HH:mm:ss"),
                    LeaveAddress = DTable.Rows[p]["LeaveAddress"].ToString().Trim(),
                    Mileage = DTable.Rows[p]["Mileage"].ToString().Trim(),
                    DayMileage = DTable.Rows[p]["DayMileage"].ToString().Trim(),
                    BetweenTime = DTable.Rows[p]["BetweenTime"].ToString().Trim(),
                    LoadTime = DTable.Rows[p]["LoadTime"].ToString().Trim(),
                    Address = DTable.Rows[p]["Address"].ToString().Trim(),
                    BtypeId = DTable.Rows[p]["BtypeID_"].ToString().Trim(),
                    Longitude = DTable.Rows[p]["y1"].ToString().Trim(),
                    Latitude = DTable.Rows[p]["x1"].ToString().Trim(),
                    Distance = DTable.Rows[p]["Distance"].ToString().Trim(),
                }
                );
            }
            return List;
        }

        //需要返回的数据
        public class GetTableByDataa
        {
            /// <summary>
            /// 日期
            /// </summary>
            public string Date;
            /// <summary>
            /// 职员
            /// </summary>
            public string LodeName;
            /// <summary>
            /// 客户
            /// </summary>
            public string BtypeName;
            /// <summary>
            /// 登录名
            /// </summary>
            public string LoginName;
            /// <summary>
            /// 签到时间
            /// </summary>
            public string StartTime;
            /// <summary>
            /// 签离时间
            /// </summary>
            public string EndTime;
            /// <summary>
            /// 时长
            /// </summary>
            public string BetweenTime;
            /// <summary>
            /// 拜访时间
            /// </summary>
            public string LoadTime;
            /// <summary>
            /// 地点
            /// </summary>
            public string Address;
            /// <summary>
            ///距离
            /// </summary>
            public string Distance;
            /// <summary>
            /// 经度
            /// </summary>
            public string Longitude;
            /// <summary>
            /// 纬度
            /// </summary>
            public string Latitude;
            /// <summary>
            /// 客户Id
            /// </summary>
            public string BtypeId;
            /// <summary>
            /// 离开地点
            /// </summary>
            public string LeaveAddress;
            /// <summary>
            /// Mileage and DayMileage are copied as trimmed cell text, with no unit or number
            /// formatting applied.
            /// </summary>
            public string Mileage;
            public string DayMileage;
        }


    }
}
