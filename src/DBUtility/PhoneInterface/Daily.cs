namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Daily reports (table Belrator_Daily).
    /// </summary>
    public class Daily : ModelTable<Model.Daily>
    {
        public Daily() : base("Belrator_Daily", "Nub")
        {
        }
    }
}
