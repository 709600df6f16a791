/*
 * Pages a salesperson's customer visit route and passes on new visit plans, both through a
 * versioned phone-interface object from PhoneInterfaceManger. GetWeiBTypeVisitList fetches the
 * whole route table for a condition, picks a window of rows from the page number in CountNub, and
 * copies each row into a weibaiang record as text. AddBTypeVisit hands its arguments straight to
 * the interface implementation and returns its string result.
 */
using System.Data;
using BLL.Interface;
using System.Collections.Generic;
using Model.JsonClass;
using Newtonsoft.Json;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class Belrator_CustomerDal   //来到挨家挨户客户端
    {

        public Belrator_CustomerDal()
        { }
        /// <summary>
        /// 业务员拜访线路-获取
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName">接口版本</param>
        /// <param name="LoginID"></param>
        /// <param name="ConditionType"></param>
        /// <param name="Condition"></param>
        /// <param name="CountNub"></param>
        /// <returns></returns>
        public List<weibaiang> GetWeiBTypeVisitList(string DbName,string EditionName,string LoginID, string ConditionType, string Condition, string CountNub)
        {
            List<weibaiang> list = new List<weibaiang>();
            // The full result set for the condition comes from the interface version named by
            // EditionName. Paging is then done in memory on this table.
            DataTable dt = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetWeiBTypeVisitList(DbName, LoginID, ConditionType, Condition);
            int count = dt.Rows.Count;
            // CountNub is a 1-based page number held as text. int.Parse throws FormatException if
            // it is not an integer.
            int i = int.Parse(CountNub);
            int n1, n2;
            // Page 1 takes rows 0 to 17 (18 rows). Page i from 2 on takes rows 20i-22 to 20i-3;
            // for example, page 2 gives n1=18 and n2=38, so rows 18 to 37. Pages therefore follow
            // each other with no gap or overlap.
            if (i == 1)
            {
                n1 = 0;
                n2 = 18;
            }
            else
            {
                n1 = 20 * (i - 1) - 1 - 1;
                n2 = 20 * i - 1 - 1;
            }
            // A start past the end returns an empty list. When n1 equals count, the loop below
            // runs zero times and the list is also empty.
            if (n1 > count)
            {
                return list;
            }
            else
            {
                // Clamps the upper bound so a last partial page still works: with count=25, page 2
                // yields rows 18 to 24.
                if (n2 > count)
                {
                    n2 = count;
                }
                for (int j = n1; j < n2; j++)
                {
                    weibaiang model = new weibaiang();
                    // Each column is read by name and turned into text. A DBNull value becomes an
                    // empty string, while a missing column throws.
                    model.BTypeID = dt.Rows[j]["BTypeID"].ToString();
                    model.Sort = dt.Rows[j]["Sort"].ToString();
                    model.BTypeCode = dt.Rows[j]["BTypeCode"].ToString();
                    model.BTypeName = dt.Rows[j]["BTypeName"].ToString();
                    model.Person = dt.Rows[j]["Person"].ToString();
                    model.Tel = dt.Rows[j]["Tel"].ToString();
                    model.MoPhone = dt.Rows[j]["MoPhone"].ToString();
                    model.Address = dt.Rows[j]["Address"].ToString();
                    model.Longitude = dt.Rows[j]["Longitude"].ToString();
                    model.Latitude = dt.Rows[j]["Latitude"].ToString();
                    model.Comment = dt.Rows[j]["Comment"].ToString();
                    model.LodeId = dt.Rows[j]["LodeId"].ToString();
                    list.Add(model);
                }
                return list;

            }

        }
        /// <summary>
        /// Flat record for one customer on the visit route, with every value kept as the string
        /// form of its database column.
        /// </summary>
        public class weibaiang
        {
            public string BTypeID;
            public string Sort;
            public string BTypeCode;
            public string BTypeName;
            public string Person;
            public string Tel;
            public string MoPhone;
            public string Address;
            public string Longitude;
            public string Latitude;
            public string Comment;
            public string LodeId;
        }
        /// <summary>
        /// 业务员拜访线路-添加
        /// </summary>
        /// <param name="DbName"></param>
        /// <param name="EditionName">接口版本</param>
        /// <param name="BillNumberID">计划单号</param>
        /// <param name="UserID"></param>
        /// <param name="UserName"></param>
        /// <param name="Visitplan">客户编号</param>
        /// <returns></returns>
        public string AddBTypeVisit(string DbName, string EditionName, string begindate, string enddate, string BillDate, string BillNumberID, string UserID, string UserName, List<AddBTypeVisitLisit> Visitplan)
        {

            // Resolves the implementation by the fixed version name "Interface" and returns its
            // string result unchanged; the visit plan list is handed over as is.
            return PhoneInterfaceManger.getPhoneInterfaceVersion("Interface").AddBTypeVisit(DbName, begindate, enddate, BillDate, BillNumberID, UserID, UserName, Visitplan);
        }

    }
}
