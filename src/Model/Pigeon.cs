namespace Model
{
    /// <summary>
    /// One row of the table Belrator_Pigeon: the message client a login receives pushes on.
    /// </summary>
    public class Pigeon
    {
        public string LoginID { get; set; }
        public string ClientID { get; set; }
        public string Time { get; set; }
    }
}
