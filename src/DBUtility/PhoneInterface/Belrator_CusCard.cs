using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Customer cards (table Belrator_CusCard).
    /// </summary>
    public class Belrator_CusCard : PhoneBillTable<Model.Belrator_CusCard>
    {
        public Belrator_CusCard() : base("Belrator_CusCard")
        {
        }

        /// <summary>
        /// The State of a bill number, or "" when there is none.
        /// </summary>
        public string gETsTATE(string DbName, string BillNumberID)
        {
            return (SQLDBManger.getDbHelper(DbName).GetSingle("select State from Belrator_CusCard where BillNumberID=@id", "@id", BillNumberID) ?? "").ToString();
        }

        /// <summary>
        /// Adds a header from a phone bill's header; its new Num.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model)
        {
            return AddRow(DbName, model);
        }
    }
}
