namespace Model.WeChatModel
{
    /// <summary>
    /// The user bound to a WeChat id.
    /// </summary>
    public class GetUserData
    {
        public string SysID { get; set; }
        public string WeChatID { get; set; }
        public string LoginID { get; set; }
        public string Person { get; set; }
        public string Mobile { get; set; }
        public string State { get; set; }
        public string Comment { get; set; }
    }
}
