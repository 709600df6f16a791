namespace EmbeddedStrings
{
    /// <summary>
    /// STAND-IN. The code hides some of its strings in a table that it reads by id. That table
    /// is not decoded here: every id reads as an empty string, and the jobs that pass such
    /// strings on work with the empty values.
    /// </summary>
    public static class EmbeddedStringTable
    {
        public static string ReadString(int id)
        {
            return "";
        }
    }
}
