namespace Model
{
    /// <summary>
    /// One row of the table Belrator_MyCustomerNetwork: an outlet in a customer's network.
    /// </summary>
    public class MyCustomerNetwork
    {
        public int ID { get; set; }
        public string BTypeID { get; set; }
        public string EmployeeID { get; set; }
        public string Name { get; set; }
        public string Person { get; set; }
        public string Tel { get; set; }
        public string Address { get; set; }
        public string Comment { get; set; }
        public string Time { get; set; }
    }
}
