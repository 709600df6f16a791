namespace Model.WeChatModel
{
    /// <summary>
    /// A salesperson's sales, returns and collections over the report's days.
    /// </summary>
    public class ReportDaySumMaryModel
    {
        public string loginid { get; set; }
        public string loginname { get; set; }
        public string saleqty { get; set; }
        public string saletotal { get; set; }
        public string backsaleqty { get; set; }
        public string backsaletotal { get; set; }
        public string CollectionBillTotal { get; set; }
    }
}
