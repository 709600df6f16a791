using System.Data;

namespace DBUtility
{
    public static class Common
    {
        /// <summary>
        /// The shared empty table (the same one as ConstObject.DTablenull).
        /// </summary>
        public static DataTable dt_null = ConstObject.DTablenull;
    }
}
