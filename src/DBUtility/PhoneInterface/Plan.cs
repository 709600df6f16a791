namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Work plans (table Belrator_Plan).
    /// </summary>
    public class Plan : ModelTable<Model.Plan>
    {
        public Plan() : base("Belrator_Plan", "Nub")
        {
        }
    }
}
