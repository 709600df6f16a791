/*
 * A plain holder with only auto-properties; every field, the dates and the money amounts included,
 * is a string, so a reader must parse and check each value itself, and a field the phone leaves
 * out stays null.
 */
namespace Model
{
    /// <summary>
    /// A new membership card (table VipCard) as the phone sends it; amounts are text.
    /// </summary>
    public class InsertVip
    {
        public string VipCardCode { get; set; }
        public string CardTypeID { get; set; }
        public string VipCardName { get; set; }
        public string VipCardPhone { get; set; }
        /// <summary>
        /// Birthday is free text like CardActivateDate; no format is fixed here.
        /// </summary>
        public string Birthday { get; set; }
        public string CardholderAddress { get; set; }
        public string CardholderID { get; set; }
        public string CardholderOrganization { get; set; }
        public string LevelName { get; set; }
        public string STypeID_ { get; set; }
        public string CardActivateDate { get; set; }
        public string BeginMoney { get; set; }
        public string BeginCent { get; set; }
        public string Discount { get; set; }
        public string IFZhuzhi { get; set; }
        public string Comment { get; set; }
    }
}
