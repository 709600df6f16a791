namespace BLL.Interface
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using DBUtility;
    using DBUtility.PhoneInterface;

    public class GetSerialTrack
    {
        /// <summary>
        /// 获取序列号单据详情
        /// </summary>
        /// <param name="EditionName"></param>
        /// <param name="STypeID_"></param>
        /// <param name="BillNumberId">单据的numberid</param>
        /// <returns></returns>
        public string GetSerialBill(string DbName, string EditionName, string STypeID_, string BillNumberId, string BillType, string IsBusiness, string PtypeId)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            string str="";
            DataTable table = new DataTable();
            // Translates the incoming bill type through Billtype.GetBillTypeid. When that gives
            // blank text, the raw BillType is sent to the interface instead.
            string BillTypeId = Billtype.GetBillTypeid(BillType, EditionName);
            if (string.IsNullOrEmpty(BillTypeId.Trim()))//为空则使用传过来的billtype
            {
                BillTypeId = BillType;
            }
            table = phoneInterfaceVersion.GetSerialBill(DbName, STypeID_, BillNumberId, BillTypeId, IsBusiness, PtypeId).Copy();
            int count = table.Rows.Count;
            // The prefix is only written when rows exist, so an empty result returns an empty
            // string rather than "SerialAry=[]".
            if (count > 0)
            {
                str = "SerialAry=[";
            }
            for (int i = 0; i < count; i++)
            {
                // Appends a comma after each serial and the closing bracket after the last one;
                // for example, serials A1 and B2 give SerialAry=[A1,B2]. The serials are written
                // without quotes or escaping.
                str = str + table.Rows[i]["Serial"].ToString().Trim() + (i < count - 1 ? "," : "]");
            }
            return str;
        }

        /// <summary>
        /// Maps every row of the serial's bill history into SerialTrack, with no RowState check.
        /// KTypeId is filled from the KTypeId_ column.
        /// </summary>
        public List<SerialTrack> GetSerialTrackOnLine(string DbName, string EditionName, string STypeID_, string PTypeSerial)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<SerialTrack> list = new List<SerialTrack>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetSerialTrackOnLine(DbName, STypeID_, PTypeSerial).Copy();
            int count = table.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                list.Add(new SerialTrack
                {
                    BillDate = table.Rows[i]["BillDate"].ToString().Trim(),
                    BillName = table.Rows[i]["BillName"].ToString().Trim(),
                    BFullName = table.Rows[i]["BFullName"].ToString().Trim(),
                    KTypeId = table.Rows[i]["KTypeId_"].ToString().Trim(),
                    SFullName = table.Rows[i]["SFullName"].ToString().Trim(),
                    PFullName = table.Rows[i]["PFullName"].ToString().Trim()
                });
            }
            return list;
        }

        public List<SerialStock> GetSerialStock(string DbName, string EditionName, string STypeID_,   string KtypeId, string PtypeId)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<SerialStock> list = new List<SerialStock>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetSerialStock(DbName, STypeID_,KtypeId,PtypeId).Copy();
            var count = table.Rows.Count;
            //Serial, PUserCode, PFullName, State_, SFullName, BFullName, InKtypeTime, Comment
            if (!table.Columns.Contains("SSFullName"))
            {
                table.Columns.Add("SSFullName", typeof(string));
            }
            for (int i = 0; i < count; i++)
            {
                list.Add(new SerialStock
                {
                    Serial = table.Rows[i]["Serial"].ToString().Trim(),
                    PUserCode = table.Rows[i]["PUserCode"].ToString().Trim(),
                    PFullName = table.Rows[i]["PFullName"].ToString().Trim(),
                    State = table.Rows[i]["State_"].ToString().Trim(),
                    SFullName = table.Rows[i]["SFullName"].ToString().Trim(),
                    BFullName = table.Rows[i]["BFullName"].ToString().Trim(),
                    SSFullName = table.Rows[i]["SSFullName"].ToString().Trim(),
                    InKtypeTime = table.Rows[i]["InKtypeTime"].ToString().Trim(),
                    Comment = table.Rows[i]["Comment"].ToString().Trim()
                });
            }
            return list;
        }

        /// <summary>
        /// Returns one record per row the interface gives for the serial, with KTypeID_, PTypeID_
        /// and Serial as trimmed text.
        /// </summary>
        public List<Serials> GetSerial(string DbName, string EditionName, string STypeID_, string KtypeId, string Serial)
        {
            BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName);
            List<Serials> list = new List<Serials>();
            DataTable table = new DataTable();
            table = phoneInterfaceVersion.GetSerial(DbName, STypeID_, KtypeId, Serial).Copy();
            int count = table.Rows.Count;
            for (int i = 0; i < count; i++)
            {
                list.Add(new Serials
                {
                    KTypeID_ = table.Rows[i]["KTypeID_"].ToString().Trim(),
                    PTypeID_ = table.Rows[i]["PTypeID_"].ToString().Trim(),
                    Serial = table.Rows[i]["Serial"].ToString().Trim()
                });
            }
            return list;

        }
        /// <summary>
        /// 验证商品序列号1：验证序列号使用 2：调拨收货1--App_TypeTransfer   3：发货App_PTypeSerialManage
        /// </summary>
        /// <param name="back"></param>
        /// <returns></returns>
        public DataTable BillBodyPTypeCheckSerial(Model.JsonClass.BillBodyPTypeCheckSerialObject back)
        {
            // Any exception, including one raised while resolving the interface, is caught here.
            // In that case the caller receives a new table with no columns and no rows.
            try
            {
                List<object> objects = new List<object>();
                BasePhoneInterface phoneInterfaceVersion = PhoneInterfaceManger.getPhoneInterfaceVersion(back.EditionName);
                return phoneInterfaceVersion.BillBodyPTypeCheckSerial(back);
            }
            catch (Exception)
            {
                DataTable t=new DataTable();
                return t;
            }
        }

        /// <summary>
        /// Holds one serial in stock. State and InKtypeTime are kept as the text the query
        /// returned, not parsed; SSFullName is empty when the query supplies no such column.
        /// </summary>
        public  class SerialStock
        {
            //Serial, PUserCode, PFullName, State_, SFullName, BFullName, InKtypeTime, Comment
            public string Serial { get; set; }
            public string PUserCode { get; set; }//序列号的编号
            public string PFullName { get; set; }
            public string State { get; set; }//是否被销售
            public string SFullName { get; set; }//所属门店
            public string BFullName { get; set; }
            public string InKtypeTime { get; set; }//库存编辑时间
            public string Comment { get; set; }//备注
            public string SSFullName { get; set; }
        }
        /// <summary>
        /// Holds one bill in a serial's history, with its date and names kept as trimmed text.
        /// </summary>
        public  class SerialTrack
        {
            public string BillDate { get; set; }

            public string BillName { get; set; }

            public string BFullName { get; set; }

            public string KTypeId { get; set; }

            public string SFullName { get; set; }

            public string PFullName { get; set; }

        }

        /// <summary>
        /// Holds the warehouse and product identifiers that the lookup returned for one serial.
        /// </summary>
        public class Serials
        {
            public string KTypeID_ { get; set; }

            public string PTypeID_ { get; set; }

            public string Serial { get; set; }

        }
    }
}
