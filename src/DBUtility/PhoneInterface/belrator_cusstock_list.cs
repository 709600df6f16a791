namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Lines of the customer stock bills (table belrator_cusstock_list), whose product, store and
    /// unit columns are named without the trailing underscore (the store as KTypeID1).
    /// </summary>
    public class belrator_cusstock_list : PhoneBillTable<Model.belrator_cusstock_list>
    {
        public belrator_cusstock_list() : base("belrator_cusstock_list", "PTypeID_", "PTypeID", "KTypeID_", "KTypeID1", "KTypeID2_", "KTypeID2", "UnitID_", "UnitID")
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
