namespace Model
{
    /// <summary>
    /// One row of the table Belrator_UploadImage_list: an image of a photo record.
    /// </summary>
    public class UploadImage_list
    {
        public string BillNumberID { get; set; }
        public string ImageUrl { get; set; }
        public string Comment { get; set; }
    }
}
