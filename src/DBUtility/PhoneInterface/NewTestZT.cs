namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// TestZT over the master database "new主体信息".
    /// </summary>
    public class NewTestZT : TestZT
    {
        protected override string MasterDbName
        {
            get { return "new主体信息"; }
        }
    }
}
