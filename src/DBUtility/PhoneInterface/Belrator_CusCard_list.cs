namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Lines of the customer cards (table Belrator_CusCard_list).
    /// </summary>
    public class Belrator_CusCard_list : PhoneBillTable<Model.Belrator_CusCard_list>
    {
        public Belrator_CusCard_list() : base("Belrator_CusCard_list")
        {
        }

        /// <summary>
        /// Adds a line from a phone bill's line; its new Num.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex_List model)
        {
            return AddRow(DbName, model);
        }
    }
}
