namespace Model.WeChatModel
{
    /// <summary>
    /// One bill type of the WeChat front.
    /// </summary>
    public class ReturnBillNameWhere
    {
        public string billtypeid { get; set; }
        public string billtype { get; set; }
        public string billname { get; set; }
        public string billhead { get; set; }
        public string typename { get; set; }
    }
}
