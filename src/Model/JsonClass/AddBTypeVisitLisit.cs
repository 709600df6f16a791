namespace Model.JsonClass
{
    /// <summary>
    /// A customer of a visit route, in visiting order.
    /// </summary>
    public class AddBTypeVisitLisit
    {
        public string BTypeID { get; set; }
        public int Sort { get; set; }
        public string Comment { get; set; }
    }
}
