/*
 * Declares an empty business class with only a parameterless constructor.
 */
using System.Data.SqlClient;
using DBUtility;
namespace BLL.Interface
{
   public class Belrator_ManageNoticeBLL
    {
        public Belrator_ManageNoticeBLL()
        { }
    }
}
