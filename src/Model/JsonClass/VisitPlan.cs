namespace Model.JsonClass
{
    /// <summary>
    /// A customer of a submitted visit plan, in visiting order.
    /// </summary>
    public class VisitPlan
    {
        public string BTypeID { get; set; }
        public int Sort { get; set; }
        public string Comment { get; set; }
    }
}
