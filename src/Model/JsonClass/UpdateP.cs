namespace Model.JsonClass
{
    /// <summary>
    /// Stock put into a warehouse, sent by a phone as JSON.
    /// </summary>
    public class UpdateP
    {
        public string EditionName { get; set; }
        public string PTypeID { get; set; }
        public string KTypeID { get; set; }
        public decimal Qty { get; set; }
        public decimal Price { get; set; }
    }
}
