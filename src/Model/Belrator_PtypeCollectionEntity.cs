namespace Model
{
    /// <summary>
    /// One row of the table Belrator_PtypeCollection: a user's favourite product.
    /// </summary>
    public class Belrator_PtypeCollectionEntity
    {
        public string LoginID { get; set; }
        public string PTypeID { get; set; }
        /// <summary>
        /// 'yyyy-MM-dd HH:mm:ss'; the database's time when empty.
        /// </summary>
        public string CollectDate { get; set; }
    }
}
