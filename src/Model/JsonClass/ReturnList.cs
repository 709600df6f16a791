namespace Model.JsonClass
{
    /// <summary>
    /// One answer row of a submit: State "1" done or "0" refused, a message and the row's id.
    /// </summary>
    public class ReturnList
    {
        public string State { get; set; }
        public string Message { get; set; }
        public string ID { get; set; }
    }
}
