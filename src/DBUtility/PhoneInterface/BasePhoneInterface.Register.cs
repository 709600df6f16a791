namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Phone registration through the edition interface (table Belrator_Register).
    /// </summary>
    public partial class BasePhoneInterface
    {
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        {
            return new RegisterTable("").Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);
        }
    }
}
