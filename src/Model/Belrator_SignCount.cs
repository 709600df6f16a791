namespace Model
{
    /// <summary>
    /// One row of the table Belrator_SignCount: an employee's finished visits on a route and day.
    /// obligate holds the route id.
    /// </summary>
    public class Belrator_SignCount
    {
        public int Num { get; set; }
        public string EmployeeID { get; set; }
        public string Time { get; set; }
        public string obligate { get; set; }
        public int FinishCount { get; set; }
    }
}
