namespace Model.JsonClass
{
    /// <summary>
    /// The request of a product's stock by cargo location: the database, the edition, the
    /// product and warehouse (empty: all) and the page (from 1).
    /// </summary>
    public class GetPTypeCargoReportObject
    {
        public string DbName { get; set; }
        public string EditionName { get; set; }
        public string PTypeID_ { get; set; }
        public string KTypeID_ { get; set; }
        public string CountNub { get; set; }
    }
}
