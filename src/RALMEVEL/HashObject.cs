using System.Collections.Generic;

namespace RALMEVEL.HashObject
{
    /// <summary>
    /// The result object that the BLL hands back: named values (status, message, error, data).
    /// </summary>
    public class HashObject : Dictionary<string, object>
    {
    }
}
