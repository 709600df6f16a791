using System.Data;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Customer stock bills (table belrator_cusstock).
    /// </summary>
    public class belrator_cusstock
    {
        private static readonly BillTable Table = new BillTable("belrator_cusstock");

        public string gETsTATE(string DbName, string BillNumberID)
        {
            return Table.GetState(DbName, BillNumberID);
        }

        public bool Exists(string DbName, string BillNumberID)
        {
            return Table.Exists(DbName, BillNumberID);
        }

        /// <summary>
        /// Adds a header from a phone bill's header; its new Num.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model)
        {
            return Table.Add(DbName, model);
        }

        public bool Update(string DbName, Model.belrator_cusstock model)
        {
            return Table.Update(DbName, model);
        }

        public bool Delete(string DbName, int Num)
        {
            return Table.Delete(DbName, "Num", Num);
        }

        public bool Delete(string DbName, string BillNumberID)
        {
            return Table.Delete(DbName, "BillNumberID", BillNumberID);
        }

        public bool DeleteList(string DbName, string Numlist)
        {
            return Table.DeleteList(DbName, Numlist);
        }

        public Model.belrator_cusstock GetModel(string DbName, int Num)
        {
            return Table.GetModel<Model.belrator_cusstock>(DbName, Num);
        }

        public DataSet GetList(string DbName, string strWhere)
        {
            return Table.GetList(DbName, strWhere);
        }

        public DataSet GetList(string DbName, int Top, string strWhere, string filedOrder)
        {
            return Table.GetList(DbName, Top, strWhere, filedOrder);
        }

        public int GetRecordCount(string DbName, string strWhere)
        {
            return Table.GetRecordCount(DbName, strWhere);
        }

        public DataSet GetListByPage(string DbName, string strWhere, string orderby, int startIndex, int endIndex)
        {
            return Table.GetListByPage(DbName, strWhere, orderby, startIndex, endIndex);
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
