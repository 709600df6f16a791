using System.Data;

namespace DBUtility
{
    public static class ConstObject
    {
        /// <summary>
        /// The shared empty table.
        /// </summary>
        public static DataTable DTablenull = new DataTable();
    }
}
