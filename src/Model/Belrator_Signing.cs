/*
 * A check-in whose times, coordinates and accuracy are all strings, so the class enforces no
 * format or range.
 */
namespace Model
{
    /// <summary>
    /// One row of the table Belrator_Signing: a field check-in. obligate holds the route id.
    /// </summary>
    public class Belrator_Signing
    {
        public string EmployeeID { get; set; }
        public string EmployeeName { get; set; }
        public string DepartmentID { get; set; }
        public string DepartmentName { get; set; }
        public string BtypeId { get; set; }
        public string BTypeName { get; set; }
        public string Time { get; set; }
        public string Endtime { get; set; }
        /// <summary>
        /// Longitude and latitude are stored as text; any reading as numbers happens outside this
        /// class.
        /// </summary>
        public string longitude { get; set; }
        public string latitude { get; set; }
        public string Accuracy { get; set; }
        public string QianType { get; set; }
        public string OnLinetype { get; set; }
        public string Address { get; set; }
        public string Comment { get; set; }
        /// <summary>
        /// Carries the same route id that Belrator_SignCount.obligate holds for its daily counts.
        /// </summary>
        public string obligate { get; set; }
        public string obligate1 { get; set; }
        public string obligate2 { get; set; }
        public string obligate3 { get; set; }
    }
}
