namespace Model
{
    /// <summary>
    /// One row of the table Belrator_MyCustomerCommunicate: a talk with a network outlet.
    /// </summary>
    public class MyCustomerCommunicate
    {
        public int ID { get; set; }
        public int NetworkID { get; set; }
        public string EmployeeID { get; set; }
        public string Content { get; set; }
        public string Time { get; set; }
    }
}
