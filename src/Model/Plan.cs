/*
 * A flat work-plan record with no logic: employee, department and customer each appear as an id
 * beside a display name, and every field but the integer Nub is a string.
 */
namespace Model
{
    /// <summary>
    /// One row of the table Belrator_Plan: a work plan.
    /// </summary>
    public class Plan
    {
        public int Nub { get; set; }
        public string EmployeeID { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string Theme { get; set; }
        /// <summary>
        /// Time is a string, not a DateTime, so ordering by it depends on the stored text format.
        /// </summary>
        public string Time { get; set; }
        public string Content { get; set; }
        public string CustomerID { get; set; }
        public string CustomerName { get; set; }
        public string obligate { get; set; }
        public string obligate1 { get; set; }
        public string obligate2 { get; set; }
        public string obligate3 { get; set; }
        public string obligate4 { get; set; }
        public string obligate5 { get; set; }
    }
}
