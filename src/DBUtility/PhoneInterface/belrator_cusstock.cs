using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Customer stock bills (table belrator_cusstock).
    /// </summary>
    public class belrator_cusstock : PhoneBillTable<Model.belrator_cusstock>
    {
        public belrator_cusstock() : base("belrator_cusstock")
        {
        }

        /// <summary>
        /// The State of a bill number, or "" when there is none.
        /// </summary>
        public string gETsTATE(string DbName, string BillNumberID)
        {
            return (SQLDBManger.getDbHelper(DbName).GetSingle("select State from belrator_cusstock where BillNumberID=@id", "@id", BillNumberID) ?? "").ToString();
        }

        /// <summary>
        /// Adds a header from a phone bill's header; its new Num.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model)
        {
            return AddRow(DbName, model);
        }

        /// <summary>
        /// Deletes an unsaved bill of this type with its lines and frees the order it drew on.
        /// </summary>
        public void ClearBill(string DbName, string BillTypeID, string OrderCode, string BillNumberID)
        {
            SQLDBManger.getDbHelper(DbName).ExecuteSqlTran(
                ("delete from belrator_cusstock_list where BillNumberID in (select BillNumberID from belrator_cusstock where BillNumberID=@id and BillTypeID=@t)", new object[] { "@id", BillNumberID, "@t", BillTypeID }),
                ("delete from belrator_cusstock where BillNumberID=@id and BillTypeID=@t", new object[] { "@id", BillNumberID, "@t", BillTypeID }),
                ("update BillIndex set OrderUsed=0 where Vchcode=@order", new object[] { "@order", OrderCode }));
        }
    }
}
