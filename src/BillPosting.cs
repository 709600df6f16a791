/*
 * Forwards bill-number and bill-data checks to the phone interface chosen by edition name on each
 * call. The edition name only selects the implementation and is not passed further; the boolean
 * result is returned unchanged.
 */
using DBUtility.PhoneInterface;

namespace BLL.Interface
{
    public class BillPosting
    {
        public BillPosting()
        {
        }
        public  bool IfEXistsBillcode(string DbName,string editionname, string billnumberid, string billtypeid)
        {
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            return phone_interface.IfEXistsBillcode(DbName, billnumberid, billtypeid);
        }
        public  bool ifDataTrue(string DbName, string editionname, string billnumberid, string BillTypeID)
        {
            BasePhoneInterface phone_interface = PhoneInterfaceManger.getPhoneInterfaceVersion(editionname);
            return phone_interface.ifDataTrue(DbName, billnumberid, BillTypeID);
        }
    }
}
