/*
 * A bill line with the same members and types as Belrator_BillIndex_List.
 */
namespace Model
{
    /// <summary>
    /// One row of the table Belrator_CusCard_list.
    /// </summary>
    public class Belrator_CusCard_list
    {
        /// <summary>
        /// An int here, while its header Belrator_CusCard keeps Num as a string, so the two need
        /// converting when compared.
        /// </summary>
        public int Num { get; set; }
        public string BillNumberID { get; set; }
        public string DetailRowID { get; set; }
        public string PTypeID_ { get; set; }
        public string PTypeName { get; set; }
        public string KTypeID_ { get; set; }
        public string KTypeID2_ { get; set; }
        public string UnitID_ { get; set; }
        public string UintName { get; set; }
        public string UintNum { get; set; }
        public string UintRate { get; set; }
        public string PDAQty { get; set; }
        public string PDAPrice { get; set; }
        public string PDADiscount { get; set; }
        public string PDADistPrice { get; set; }
        public string Comment { get; set; }
    }
}
