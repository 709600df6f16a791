using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Customer cards (table Belrator_CusCard).
    /// </summary>
    public class Belrator_CusCard
    {
        private static readonly BillTable Table = new BillTable("Belrator_CusCard");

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

        public bool Update(string DbName, Model.Belrator_CusCard model)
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

        public Model.Belrator_CusCard GetModel(string DbName, int Num)
        {
            return Table.GetModel<Model.Belrator_CusCard>(DbName, Num);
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
    }
}
