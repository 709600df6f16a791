using System.Collections.Generic;

namespace Model.JsonClass
{
    /// <summary>
    /// The serial numbers of one product on a bill, sent by the phone to be checked against
    /// stock. CheckType: 1 use (the serials leave KTypeID_), 2 transfer receipt (the serials
    /// come into KTypeID_ from another warehouse), 3 delivery (as 1).
    /// </summary>
    public class BillBodyPTypeCheckSerialObject
    {
        public string DbName { get; set; }
        public string EditionName { get; set; }
        public string CheckType { get; set; }
        public string KTypeID_ { get; set; }
        public string PTypeID_ { get; set; }
        public List<string> Serials { get; set; }
    }
}
