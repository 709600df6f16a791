/*
 * Handles notes on dealings with a partner unit. Each method picks a phone-interface
 * implementation from EditionName and hands the call to it, so the same call can reach different
 * backends depending on the edition. The query path turns the returned DataTable into a list of
 * GetDataa records, while insert and finish pass back the backend's boolean result unchanged. No
 * state is kept between calls.
 */
using System;
using System.Collections.Generic;
using DBUtility.PhoneInterface;
namespace BLL.Interface
{
    public class Belrator_BTypeNoteBLL
    {
        public Belrator_BTypeNoteBLL()
        { }
        #region  BasicMethod
        //查看往来业务
        public List<GetDataa> GetBelrator_BTypeNote(string DbName, string EditionName, string LoginID, string BTypeID, string BeginDate, string EndDate, string State, string UserID)
        {
            List<GetDataa> OD = new List<GetDataa>();
            // The implementation is looked up afresh on every call, and the DataTable it returns
            // is read by column name below, so it must contain all eleven columns used or DataRow
            // indexing throws.
            System.Data.DataTable dt = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).LookBTypeNote(DbName, LoginID, BTypeID, BeginDate, EndDate, State, UserID);
            int count = dt.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                // Every value goes through ToString and Trim, so database nulls (DBNull) become
                // empty strings and dates arrive as text in whatever format ToString produces; an
                // empty table yields an empty list.
                OD.Add(new GetDataa()
                {
                    NoteID = dt.Rows[i]["NoteID"].ToString().Trim(),//记录编号
                    UserID = dt.Rows[i]["UserID"].ToString().Trim(),//记录人编号
                    UserName = dt.Rows[i]["UserName"].ToString().Trim(), //记录人名称
                    BTypeID = dt.Rows[i]["BTypeID"].ToString().Trim(), //往来单位编号
                    BTypeName = dt.Rows[i]["BTypeName"].ToString().Trim(), //往来单位名称
                    NoteDate = dt.Rows[i]["NoteDate"].ToString().Trim(), //时间
                    Content = dt.Rows[i]["Content"].ToString().Trim(), //往来内容
                    State = dt.Rows[i]["State"].ToString().Trim(),//状态
                    CompleteDate = dt.Rows[i]["CompleteDate"].ToString().Trim(),//完成时间
                    UserID2 = dt.Rows[i]["UserID2"].ToString().Trim(),//完成人编号
                    UserName2 = dt.Rows[i]["UserName2"].ToString().Trim() //完成人名称
                });
            }
            return OD;
        }

        /// <summary>
        /// Flat transfer record with one public string field per note column; the fields ending in
        /// 2 describe whoever completed the note.
        /// </summary>
        public class GetDataa
        {
            public string NoteID;//记录编号
            public string UserID;//记录人编号
            public string UserName;//记录人名称
            public string BTypeID;//往来单位编号
            public string BTypeName;//往来单位名称
            public string NoteDate;//时间
            public string Content;//往来内容
            public string State;//状态
            public string CompleteDate;//完成时间
            public string UserID2;//完成人编号
            public string UserName2;//完成人名称
        }

        //新增
        public bool InsertData(string DbName, string EditionName, string LoginID, string BtypeId, string Content, string Comment)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).InsertData(DbName, LoginID, BtypeId, Content, Comment);
        }

        //完成
        public bool FinishData(string DbName, string EditionName, string LoginID, string NoteID, string Comment)
        {
            // NoteID picks the note to complete, and the boolean comes straight from the
            // edition-specific backend.
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).FinishData(DbName, LoginID, NoteID, Comment);
        }

        #endregion  BasicMethod
    }
}
