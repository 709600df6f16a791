/*
 * Passes customer creation, update and image queries to a BasePhoneInterface obtained from
 * PhoneInterfaceManger. It resolves that interface again on every call, so the class holds no
 * state. GetData and UploadData look the interface up by a fixed key, while fzUploadData and
 * AddBtype use the caller's edition name. GetData turns the returned DataTable into LookBtypee
 * objects that each hold three trimmed image values, and Trim strips punctuation from free text.
 */
using System;
using System.Collections.Generic;
using System.Data;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    /// <summary>
    /// 创建新客商
    /// </summary>
    public class AddBtypeBLL
    {
        public AddBtypeBLL()
        {
        }
        public  List<LookBtypee> GetData(string DbName, string BTypeid)
        { 
            // The interface is looked up by this fixed key, so no edition argument takes part in
            // choosing it.
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion("基础接口");
 
            List<LookBtypee> lis = new List<LookBtypee>();
            DataTable dt = phone_interface.GetData(DbName,BTypeid);
            // The row count is read once; an empty table gives an empty list, never null.
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // A DBNull cell becomes an empty string through ToString, so image values are
                // never null. A table that lacks any of the three columns throws here.
                lis.Add(new LookBtypee() { Image1 = dt.Rows[i]["Image1"].ToString().Trim(), Image2 = dt.Rows[i]["Image2"].ToString().Trim(), Image3 = dt.Rows[i]["Image3"].ToString().Trim() });
            }
            // The table can be disposed here because only string copies of its values are kept in
            // the list.
            dt.Dispose();
            return lis;
        }

        #region 内部使用类
        /// <summary>
        /// 显示图片用的类
        /// </summary>
        public class LookBtypee
        {
            /// <summary>
            /// Plain holder for three image values; GetData fills it through an object initializer.
            /// </summary>
            public LookBtypee()
            {
 
            }
 
            /// <summary>
            ///图片1
            /// </summary>
            public string Image1
            {
                get;
                set;
            }

            public string Image2
            {
                get;
                set;
            }

            public string Image3
            {
                get;
                set;
            }
 
        }
        #endregion

        public bool UploadData(string DbName,string editionname,string BTypeID, string ETypeID, string OldAddress, string NewAddress, string UpdateReason,
            string Person, string Mobile, string Image1, string Image2, string Image3,
            string Longitude, string Latitude, string Distance, string LineID, string btypename, string phone,string priceType, string oldPriceType )
        {
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion("基础接口");
            // The interface is found by the same fixed key as GetData, and its boolean result is
            // returned unchanged.
            return phone_interface.UploadData(DbName, BTypeID, ETypeID, OldAddress, NewAddress, UpdateReason, Person, Mobile, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, btypename, phone,priceType, oldPriceType);
        }
        public string fzUploadData(string DbName, string EditionName, string BTypeID_, string LoginID, string Address, string Person, string Mobile,
           string BTypeName, string Phone, string Comment, string PriceTypeid, string UserCode)
        {
            // Here the edition name both picks the implementation and is passed on as an argument.
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            return phone_interface.fzUploadData(DbName, EditionName, BTypeID_, LoginID, Address, Person, Mobile, BTypeName, Phone, Comment, PriceTypeid, UserCode);
        }

        public string AddBtype(string DbName, string editionname, string Parid, string UserCode, string FullName, string TelAndAddress,
             string LinkMan1, string LinkMobile1, string LinkTel1, string LinkComment1, string pricetype, string ETypeID, string UpdateReason, string Image1,
             string Image2, string Image3, string Longitude, string Latitude, string Distance, string LineID, string LoginId, string GatherBTypeID)
        {
            // Resolved by edition name like fzUploadData; the interface's string result goes back
            // to the caller untouched.
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            return phone_interface.AddBtype(DbName, editionname, Parid, UserCode, FullName, TelAndAddress, LinkMan1, LinkMobile1, LinkTel1, LinkComment1, pricetype, ETypeID, UpdateReason, Image1, Image2, Image3, Longitude, Latitude, Distance, LineID, LoginId, GatherBTypeID);
        }

        /// <summary>
        /// Spaces and tabs are kept: "O'Neil (x)" becomes "ONeil x", and "a-b;c*" becomes "abc".
        /// </summary>
        public string Trim(string zifu)
        {
            // Removes line breaks (also written out as \n and \r), quotes, brackets, semicolons,
            // asterisks and hyphens. A null input throws.
            return zifu.Replace("\n", "").Replace("\r", "").Replace(")", "").Replace(";", "").Replace("(", "").Replace("'", "").Replace("\"", "").Replace("\"", "").Replace("\\n", "").Replace("\\r", "").Replace("*", "").Replace("-", "").Replace("(", "").Replace(")", "");
        }
    }
}
