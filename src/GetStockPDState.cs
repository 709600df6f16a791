/*
 * Returns StockPDState's answer for a warehouse ID and time from the handler that EditionName
 * selects.
 */
using DBUtility.PhoneInterface;
using DBUtility;

namespace BLL.Interface
{
    public class GetStockPDState
    {
        public bool StockPDState(string DbName, string EditionName, string KTypeID_, string Time)
        {
            return PhoneInterfaceManger.getPhoneInterfaceVersion(EditionName).StockPDState(DbName, KTypeID_, Time);
        }
    }
}
