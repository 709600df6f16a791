using System.Data;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Lines of the phone bills (table Belrator_BillIndex_List).
    /// </summary>
    public class Belrator_BillIndex_List
    {
        private static readonly BillTable Table = new BillTable("Belrator_BillIndex_List");

        /// <summary>
        /// The next Num: the highest plus one.
        /// </summary>
        public int GetMaxId(string DbName)
        {
            return Table.GetMaxId(DbName);
        }

        public bool Exists(string DbName, string BillNumberID)
        {
            return Table.Exists(DbName, BillNumberID);
        }

        /// <summary>
        /// Adds a line; its new Num.
        /// </summary>
        public int Add(string EDITIONNAME, string DbName, Model.Belrator_BillIndex_List model)
        {
            return Table.Add(DbName, model);
        }

        public bool Update(string DbName, Model.Belrator_BillIndex_List model)
        {
            return Table.Update(DbName, model);
        }

        /// <summary>
        /// Deletes every line of the bill number.
        /// </summary>
        public bool Delete(string DbName, string BillNumberID)
        {
            return Table.Delete(DbName, "BillNumberID", BillNumberID);
        }

        public bool DeleteList(string DbName, string Numlist)
        {
            return Table.DeleteList(DbName, Numlist);
        }

        public Model.Belrator_BillIndex_List GetModel(string DbName, int Num)
        {
            return Table.GetModel<Model.Belrator_BillIndex_List>(DbName, Num);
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
