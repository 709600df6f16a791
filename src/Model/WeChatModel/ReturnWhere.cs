namespace Model.WeChatModel
{
    /// <summary>
    /// One node of a tree list (products, warehouses, customers, employees, ...).
    /// </summary>
    public class ReturnWhere
    {
        public string TypeID { get; set; }
        public string ParID { get; set; }
        public string Leveal { get; set; }
        public string Sonnum { get; set; }
        public string UserCode { get; set; }
        public string FullName { get; set; }
    }
}
