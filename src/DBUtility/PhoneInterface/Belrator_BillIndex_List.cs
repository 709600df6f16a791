namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Lines of the phone bills (table Belrator_BillIndex_List).
    /// </summary>
    public class Belrator_BillIndex_List : PhoneBillTable<Model.Belrator_BillIndex_List>
    {
        public Belrator_BillIndex_List() : base("Belrator_BillIndex_List")
        {
        }

        /// <summary>
        /// Adds a line; its new Num.
        /// </summary>
        public int Add(string EDITIONNAME, string DbName, Model.Belrator_BillIndex_List model)
        {
            return Add(DbName, model);
        }
    }
}
