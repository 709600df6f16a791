/*
 * Forwards photo-upload, notice, promotion, recommendation and GetIfAudit requests for the phone
 * interface to the DBUtility interface chosen by edition name. The interface is resolved afresh on
 * each call, and its result is returned unchanged. ToDataTable is a separate reflection helper
 * that turns a list of objects into a DataTable with one column per public property.
 */
using System.Data;
using System.Collections.Generic;
using System.Reflection;
using System.Collections;
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    /// <summary>
    /// 拍照列表
    /// </summary>
    public class UploadImageData
    {
        public UploadImageData()
        { }

        /// <summary>
        /// Columns come from the runtime type of the first element, so every element must have
        /// those properties, and reading a value from an object of another type throws. An empty
        /// list gives a table with no columns and no rows, and a null list throws on Count.
        /// DataColumn rejects Nullable property types, so Columns.Add throws for them.
        /// </summary>
        public System.Data.DataTable ToDataTable(System.Collections.IList list)
        {
            System.Data.DataTable result = new System.Data.DataTable();
            if (list.Count > 0)
            {
                System.Reflection.PropertyInfo[] propertys = list[0].GetType().GetProperties();
                foreach (System.Reflection.PropertyInfo pi in propertys)
                {
                    result.Columns.Add(pi.Name, pi.PropertyType);
                }
                for (int i = 0; i < list.Count; i++)
                {
                    System.Collections.ArrayList tempList = new System.Collections.ArrayList();
                    foreach (System.Reflection.PropertyInfo pi in propertys)
                    {
                        object obj = pi.GetValue(list[i], null);
                        tempList.Add(obj);
                    }
                    object[] array = tempList.ToArray();
                    // The values are passed in property order to match the columns. Passing true
                    // to LoadDataRow accepts the change, so each row is marked Unchanged rather
                    // than Added.
                    result.LoadDataRow(array, true);
                }
            }
            return result;
        }
 
        /// <summary>
        /// 获取市场公告
        /// </summary>
        public System.Data.DataTable ManageNoticeGetList(string EditionName, string DbName, string strWhere)
        {
            // strWhere goes to the interface unchanged, and this layer neither checks nor builds
            // it.
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManageNoticeGetList(DbName, strWhere);
        }

        /// <summary>
        /// 获取促销信息
        /// </summary>
        public System.Data.DataTable ManagePromotionGetList(string EditionName, string DbName, string strWhere)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManagePromotionGetList(DbName, strWhere);
        }

        /// <summary>
        /// 判断往来单位是否审核
        /// </summary>
        public bool GetIfAudit(string EditionName, string DbName, string ETypeID_)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetIfAudit(DbName, ETypeID_);
        }

        /// <summary>
        /// 判断最大唯一标识
        /// </summary>
        public string ZtUnique(string EditionName, string DbName)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ZtUnique(DbName);
        }

        /// <summary>
        /// 获取员工推荐列表
        /// </summary>
        public System.Data.DataTable ManageRecommendedGetList(string EditionName, string DbName, string strWhere)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).ManageRecommendedGetList(DbName, strWhere);
        }

        /// <summary>
        /// 拍照图片代理
        /// </summary>
        public int UploadImagelistAdd(string EditionName, string DbName, Model.UploadImage_list model)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImagelistAdd(DbName, model);
        }

        /// <summary>
        /// 获取拍照类型
        /// </summary>
        public System.Data.DataTable GetImageTypeById(string EditionName, string DbName, string id)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).GetImageTypeById(DbName, id);
        }

        /// <summary>
        /// 检测表UploadImage是否已存在该记录
        /// </summary>
        public bool UploadImageExists(string EditionName, string DbName, string BillNumberID)
        {
            // The Exists and Delete methods work on records by BillNumberID, with one pair for
            // UploadImage and one for UpLoadImagelist. Their bool results come straight from the
            // interface.
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageExists(DbName, BillNumberID);
        }

        /// <summary>
        ///删除数据
        /// </summary>
        public bool UploadImageDelete(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageDelete(DbName, BillNumberID);
        }

        /// <summary>
        ///  检测表UploadImage是否已存在该记录
        /// </summary>
        public bool UpLoadImagelistExists(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UpLoadImagelistExists(DbName, BillNumberID);
        }

        /// <summary>
        ///删除数据
        /// </summary>
        public bool UpLoadImagelistDelete(string EditionName, string DbName, string BillNumberID)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UpLoadImagelistDelete(DbName, BillNumberID);
        }

        /// <summary>
        ///  拍照代理
        /// </summary>
        public int UploadImageAdd(string EditionName, string DbName, Model.UploadImage model)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).UploadImageAdd(DbName, model);
        }

    }
}
