/*
 * Fetches a business bill report as a DataTable through an edition-specific phone interface, adds
 * any expected column that is missing as an empty string column, turns each row's image bytes into
 * Base64 text, and copies every row into a list of string-only report objects. GetList drives the
 * whole flow in order: it resolves the bill type ID, fetches and prepares the table, and then maps
 * columns to properties in one pass over the rows. No state is kept between calls, because the
 * table and the list are local to each call.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
using System.Data;
using DBUtility;

namespace BLL.Interface
{
    /// <summary>
    /// Holds the report row type and the single query method; it has no fields, so each GetList
    /// call stands alone.
    /// </summary>
    public class GetBusinessBillReport
    {
        /// <summary>
        /// A flat carrier whose properties are all strings, filled by GetList from trimmed cell
        /// text. PStandard, PType and AtypeID get no value in GetList and so stay null on returned
        /// items.
        /// </summary>
        public class BusinessBillReport
        {
            /// <summary>
            /// 往来单位
            /// </summary>
            public string BTypeName { get; set; }
            /// <summary>
            /// 职员
            /// </summary>
            public string ETypeName { get; set; }
            /// <summary>
            /// 部门
            /// </summary>
            public string DTypeName { get; set; }
            /// <summary>
            /// 仓库
            /// </summary>
            public string KTypeName { get; set; }
            /// <summary>
            /// 备注
            /// </summary>
            public string Commnet { get; set; }


            //对应的插入字段
            public string PStandard { get; set; }
            /// <summary>
            ///对应插入字段
            /// </summary>
            public string PType { get; set; }
            /// <summary>
            /// 说明
            /// </summary>
            public string Explain { get; set; }

            /// <summary>
            /// 单据号
            /// </summary>
            public string BillCode { get; set; }
            /// <summary>
            /// 单据日期
            /// </summary>
            public string BillDate { get; set; }
            /// <summary>
            /// 总数量
            /// </summary>
            public string SumQty { get; set; }
            /// <summary>
            /// 总金额
            /// </summary>
            public string SumTotal { get; set; }
            /// <summary>
            /// 付款账户
            /// </summary>
            public string PayMoneyAccount { get; set; }
            /// <summary>
            /// 赠送金额
            /// </summary>
            public string FreeTotal { get; set; }
            /// <summary>
            /// 单据金额
            /// </summary>
            public string BillTotal { get; set; }
            /// <summary>
            /// 优惠金额
            /// </summary>
            public string ReTotal { get; set; }
            /// <summary>
            /// 往来单位(编号)
            /// </summary>
            public string BTypeID_ { get; set; }
            /// <summary>
            /// 职员编号
            /// </summary>
            public string ETypeID_ { get; set; }
            /// <summary>
            /// 仓库编号
            /// </summary>
            public string KTypeID_ { get; set; }
            /// <summary>
            /// 部门
            /// </summary>
            public string DTypeID_ { get; set; }
            /// <summary>
            /// 账户ID
            /// </summary>
            public string AtypeID { get; set; }
            /// <summary>
            /// 账户编号
            /// </summary>
            public string AtypeUserCode { get; set; }
            /// <summary>
            /// 账户名称
            /// </summary>
            public string AtypeName { get; set; }
            /// <summary>
            /// 账户金额
            /// </summary>
            public string AtypeTotal { get; set; }
            /// <summary>
            /// 优惠方式
            /// </summary>
            public string Preferential { get; set; }
            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KTypeID2_ { get; set; }
            /// <summary>
            /// 仓库名称
            /// </summary>
            public string KTypeName2 { get; set; }
            /// <summary>
            /// 审核人
            /// </summary>
            public string CheckName { get; set; }
            /// <summary>
            /// 审核人员
            /// </summary>
            public string CheckID { get; set; }
            /// <summary>
            /// 单据名称
            /// </summary>
            public string BillType { get; set; }
            /// <summary>
            /// 单据编号
            /// </summary>
            public string BillID { get; set; }
            /// <summary>
            /// 类型标识
            /// </summary>
            public string STypeID { get; set; }
            /// <summary>
            /// 单据类型
            /// </summary>
            public string STypeName { get; set; }
            /// <summary>
            /// 会员到期日
            /// </summary>
            public string ToDate { get; set; }
            /// <summary>
            /// 图片数据
            /// </summary>
            public string BillImage { get; set; }
            /// <summary>
            /// 支付方式编号
            /// </summary>
            public string PayATypeID_ { get; set; }
            /// <summary>
            /// 作废标示
            /// </summary>
            public string isUsed { get; set; } 
            /// <summary>
            /// 会员优惠价格
            /// </summary>
            public string PreferenceMoney { get; set;}

            /// <summary>
            /// Filled from the same-named columns; if the fetched table lacks them, GetList adds
            /// them empty, so these come back as "".
            /// </summary>
            public string VipCardID{ get; set; }
            public string VipCardNO { get; set; }
        }

        /// <summary>
        /// All arguments except BillTypeID are passed through to the edition lookup or the data
        /// fetch. The result has one item per table row in table order, and is empty when the table
        /// has no rows.
        /// </summary>
        public List<BusinessBillReport> GetList(string EditionName, string sortid, string IsBusiness, string BillTypeID, string BillNumberID, string DbName)
        {
            // The interface object chosen here by EditionName is the one whose
            // GetBusinessBillReport supplies the raw rows below.
            DBUtility.PhoneInterface.BasePhoneInterface basePhoneInterface = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<BusinessBillReport> listItem = new List<BusinessBillReport>();

            DataTable dt1 = new DataTable();
            // If the lookup gives a blank code, the caller's BillTypeID is used as it was passed.
            string billTypeId = Billtype.GetBillTypeid(BillTypeID, EditionName);
            // Trim before the comparison means a code of only spaces, such as "  ", also falls
            // back to the caller's BillTypeID.
            if (billTypeId.Trim().Equals(""))
            {
                billTypeId = BillTypeID;
            }


            // A copy of the fetched table is handed to Billtype.GetBillTypeName, and the table
            // that call returns replaces the empty one created above; every later step works on
            // that returned table.
            dt1 = Billtype.GetBillTypeName(EditionName, basePhoneInterface.GetBusinessBillReport(DbName, sortid, IsBusiness, billTypeId, BillNumberID).Copy());

            // Each absent column is added as an empty String column so that the name-based reads
            // in the mapping below find it. On an added column every row holds DBNull, whose
            // ToString gives "", so the matching property ends up as an empty string. A column
            // that already exists keeps its own type and data.
            if (!dt1.Columns.Contains("VipCardID"))
                dt1.Columns.Add("VipCardID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("VipCardNO"))
                dt1.Columns.Add("VipCardNO", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("BillTypeID"))
                dt1.Columns.Add("BillTypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("CheckName"))
                dt1.Columns.Add("CheckName", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("CheckID"))
                dt1.Columns.Add("CheckID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("ToDate"))
                dt1.Columns.Add("ToDate", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("STypeName"))
                dt1.Columns.Add("STypeName", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("ToDate"))
                dt1.Columns.Add("ToDate", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PType"))
                dt1.Columns.Add("PType", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("BillID"))
                dt1.Columns.Add("BillID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("STypeID"))
                dt1.Columns.Add("STypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("KTypeID2"))
                dt1.Columns.Add("KTypeID2", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("KTypeName2"))
                dt1.Columns.Add("KTypeName2", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PreferenceMoney"))
                dt1.Columns.Add("PreferenceMoney", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("TypeActive"))
                dt1.Columns.Add("TypeActive", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PTypeName"))
                dt1.Columns.Add("PTypeName", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("RelationID"))
                dt1.Columns.Add("RelationID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PStandard"))
                dt1.Columns.Add("PStandard", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("BTypeID"))
                dt1.Columns.Add("BTypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("ETypeID"))
                dt1.Columns.Add("ETypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("KTypeID"))
                dt1.Columns.Add("KTypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("DTypeID"))
                dt1.Columns.Add("DTypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("UseFloat"))
                dt1.Columns.Add("UseFloat", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("Explain"))
                dt1.Columns.Add("Explain", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("TypeGroup"))
                dt1.Columns.Add("TypeGroup", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("FristTypeName"))
                dt1.Columns.Add("FristTypeName", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("ETypeID"))
                dt1.Columns.Add("ETypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PayMoneyAccount"))
                dt1.Columns.Add("PayMoneyAccount", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("BillImage"))
                dt1.Columns.Add("BillImage", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("PayATypeID"))
                dt1.Columns.Add("PayATypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("STypeID"))
                dt1.Columns.Add("STypeID", System.Type.GetType("System.String"));

            if (!dt1.Columns.Contains("Memo"))
                dt1.Columns.Add("Memo", System.Type.GetType("System.String"));
         

            // The row count is read once; the loop edits cells but never adds or removes rows.
            // Columns read below but not ensured above, such as UserCode, Number, Memo2,
            // EnterPrise, BillTotal, ReTotal, SumTotal and BillType, must come from the fetched
            // table. The DataRow indexer throws ArgumentException for an unknown name, and those
            // reads sit outside the try block, so a missing one ends the whole call.
            int count = dt1.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // Only the image conversion is inside the try. Any exception it raises, such as a
                // failed cast or a failed decompression, is swallowed, and the row is still mapped
                // with whatever its PayATypeID cell already held.
                try
                {
                    // The edition test is a case-sensitive substring match, so any EditionName
                    // containing "Standard" takes the decompressing branch.
                    if (EditionName.Contains("Standard"))
                    {
                        // This branch casts with no empty check, so a DBNull image cell raises
                        // InvalidCastException, and the catch below absorbs it.
                        byte[] buffer = (byte[])dt1.Rows[i]["BillImage"];
                        // The stored bytes go through CompressHelper.DecompressBytes before
                        // encoding, so in this branch BillImage carries that call's output rather
                        // than the raw cell bytes.
                        byte[] source = CompressHelper.DecompressBytes(buffer);
                        string temp_s = Convert.ToBase64String(source);

                        // The Base64 text is written into the PayATypeID column, and the mapping
                        // then reads that column into BillImage, which replaces the row's earlier
                        // PayATypeID value. For example, bytes {1, 2, 3} become "AQID".
                        dt1.Rows[i]["PayATypeID"] = temp_s;
                        // AcceptChanges commits the pending edits of the whole table and marks its
                        // rows Unchanged. The values read later are the same with or without this
                        // call.
                        dt1.AcceptChanges();


                    }
                    else
                    {
                        // A DBNull cell gives "" here and is skipped. A byte-array cell gives its
                        // type name "System.Byte[]", which is never empty, so every byte-array
                        // image passes. A non-empty value of any other type fails the cast below
                        // and is caught.
                        if (!string.IsNullOrEmpty(dt1.Rows[i]["BillImage"].ToString().Trim()))
                        {
                            byte[] buffer = (byte[])dt1.Rows[i]["BillImage"];

                            // Outside Standard editions the raw bytes are encoded as they are,
                            // with no decompression.
                            string temp_s = Convert.ToBase64String(buffer);

                            dt1.Rows[i]["PayATypeID"] = temp_s;
                            dt1.AcceptChanges();
                        }
                    }
                }
                catch
                { }

                // Each property takes the trimmed ToString of one column, and several take a
                // column other than their namesake: isUsed from BillTypeID, BTypeName from
                // UserCode, ETypeName from BillCode, BillCode from Number, FreeTotal from
                // EnterPrise, PayATypeID_ from PayMoneyAccount, PayMoneyAccount from Explain,
                // Explain from Memo2, AtypeUserCode from RelationID, AtypeName from PTypeName,
                // AtypeTotal from TypeActive, and BillImage from PayATypeID. Some columns feed two
                // properties: SumQty fills KTypeName and SumQty, BillDate fills DTypeName and
                // BillDate, and PreferenceMoney fills Preferential and PreferenceMoney. A DBNull
                // cell becomes "", and a cell " A01 " becomes "A01".
                listItem.Add(new BusinessBillReport
                {
                    isUsed = dt1.Rows[i]["BillTypeID"].ToString().Trim(),
                    BTypeName = dt1.Rows[i]["UserCode"].ToString().Trim(),
                    ETypeName = dt1.Rows[i]["BillCode"].ToString().Trim(),
                    DTypeName = dt1.Rows[i]["BillDate"].ToString().Trim(),
                    KTypeName = dt1.Rows[i]["SumQty"].ToString().Trim(),

                    Commnet = dt1.Rows[i]["Memo"].ToString().Trim(),

                    BillImage = dt1.Rows[i]["PayATypeID"].ToString().Trim(),

                    PayATypeID_ = dt1.Rows[i]["PayMoneyAccount"].ToString().Trim(),

                    PayMoneyAccount = dt1.Rows[i]["Explain"].ToString().Trim(),

                    Explain = dt1.Rows[i]["Memo2"].ToString().Trim(),

                    BillCode = dt1.Rows[i]["Number"].ToString().Trim(),

                    BillDate = dt1.Rows[i]["BillDate"].ToString().Trim(),
                    


                    SumQty = dt1.Rows[i]["SumQty"].ToString().Trim(),

                    SumTotal = dt1.Rows[i]["SumTotal"].ToString().Trim(),

                    ToDate = dt1.Rows[i]["ToDate"].ToString().Trim(),


                    FreeTotal = dt1.Rows[i]["EnterPrise"].ToString().Trim(),

                    BillTotal = dt1.Rows[i]["BillTotal"].ToString().Trim(),

                    ReTotal = dt1.Rows[i]["ReTotal"].ToString().Trim(),

                    BTypeID_ = dt1.Rows[i]["BTypeID"].ToString().Trim(),

                    ETypeID_ = dt1.Rows[i]["ETypeID"].ToString().Trim(),

                    KTypeID_ = dt1.Rows[i]["KTypeID"].ToString().Trim(),

                    DTypeID_ = dt1.Rows[i]["DTypeID"].ToString().Trim(),

                    AtypeUserCode = dt1.Rows[i]["RelationID"].ToString().Trim(),

                    AtypeName = dt1.Rows[i]["PTypeName"].ToString().Trim(),

                    AtypeTotal = dt1.Rows[i]["TypeActive"].ToString().Trim(),

                    Preferential = dt1.Rows[i]["PreferenceMoney"].ToString().Trim(),

                    PreferenceMoney = dt1.Rows[i]["PreferenceMoney"].ToString().Trim(),

                    KTypeID2_ = dt1.Rows[i]["KTypeID2"].ToString().Trim(),

                    KTypeName2 = dt1.Rows[i]["KTypeName2"].ToString().Trim(),

                    CheckName = dt1.Rows[i]["CheckName"].ToString().Trim(),

                    CheckID = dt1.Rows[i]["CheckID"].ToString().Trim(),

                    BillType = dt1.Rows[i]["BillType"].ToString().Trim(),

                    BillID = dt1.Rows[i]["BillID"].ToString().Trim(),

                    STypeID = dt1.Rows[i]["STypeID"].ToString().Trim(),

                    STypeName = dt1.Rows[i]["STypeName"].ToString().Trim(),
                    VipCardID = dt1.Rows[i]["VipCardID"].ToString().Trim(),
                    VipCardNO = dt1.Rows[i]["VipCardNO"].ToString().Trim()
                });


            }

            // The returned list is newly built on each call, so the caller may change it without
            // affecting later calls.
            return listItem;
        }
    }
}
