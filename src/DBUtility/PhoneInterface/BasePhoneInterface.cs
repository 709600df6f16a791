using RALMEVEL.HashObject;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The edition interface: the data layer's queries, one file an area. One implementation
    /// serves every edition.
    /// </summary>
    public partial class BasePhoneInterface
    {
        /// <summary>
        /// The result object: status ("0" success), message, error and data.
        /// </summary>
        public static HashObject ReturnModel(string status, string message, string error, object data)
        {
            HashObject result = new HashObject();
            result["status"] = status;
            result["message"] = message;
            result["error"] = error;
            result["data"] = data;
            return result;
        }
    }
}
