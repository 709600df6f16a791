namespace Model
{
    /// <summary>
    /// One row of the table Belrator_UploadImage: a photo record taken at a customer.
    /// </summary>
    public class UploadImage
    {
        public string BillNumberID { get; set; }
        public string BillDate { get; set; }
        public string Times { get; set; }
        public string Address { get; set; }
        public string BTypeID { get; set; }
        public string ImageTypeID { get; set; }
        public string UserID { get; set; }
        public string Longitude { get; set; }
        public string Latitude { get; set; }
        public string Comment { get; set; }
    }
}
