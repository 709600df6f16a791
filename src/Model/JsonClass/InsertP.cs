namespace Model.JsonClass
{
    /// <summary>
    /// A new product sent by a phone as JSON: its place in the tree, its data and base unit.
    /// </summary>
    public class InsertP
    {
        public string EditionName { get; set; }
        /// <summary>
        /// The parent class ('00000' or empty for the root).
        /// </summary>
        public string ParID { get; set; }
        public string UserCode { get; set; }
        public string FullName { get; set; }
        public string Name { get; set; }
        public string NamePy { get; set; }
        public string Standard { get; set; }
        public string Type { get; set; }
        public string Area { get; set; }
        /// <summary>
        /// The base unit's name.
        /// </summary>
        public string Unit1 { get; set; }
        public string BarCode { get; set; }
        public decimal CostPrice { get; set; }
        public string Comment { get; set; }
    }
}
