/*
 * Declares an empty class with only a parameterless constructor.
 */
namespace BLL.Interface
{
    public class GetEtypeArCastReport
    {
        public GetEtypeArCastReport()
        { }

    }
}
