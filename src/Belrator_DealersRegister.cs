/*
 * Forwards a device registration to the phone-interface implementation selected by EditionName and
 * returns its string result unchanged. The class holds no state.
 */
using System.Data.SqlClient;
using System.Security.Cryptography;

using System.Net.Sockets;
using DBUtility.PhoneInterface;


namespace BLL.Interface
{// 客户端共用
    public class Belrator_DealersRegister
    {
        public string Register(string DbName,string EditionName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        { 
            return        PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);}


        public Belrator_DealersRegister()
        { }
    }
}
