using System;
using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Customers' network outlets (Belrator_MyCustomerNetwork) and the talks with them
    /// (Belrator_MyCustomerCommunicate).
    /// </summary>
    public class MyCustomerNetworkDB
    {
        /// <summary>
        /// Adds an outlet (Time now when empty); returns its id.
        /// </summary>
        public int Add(string DbName, Model.MyCustomerNetwork model)
        {
            return Convert.ToInt32(SQLDBManger.getDbHelper(DbName).GetSingle("insert into Belrator_MyCustomerNetwork (BTypeID, EmployeeID, Name, Person, Tel, Address, Comment, Time) values (@b, @e, @n, @p, @t, @a, @c, @d) returning ID",
                "@b", model.BTypeID ?? "", "@e", model.EmployeeID ?? "", "@n", model.Name ?? "", "@p", model.Person ?? "", "@t", model.Tel ?? "", "@a", model.Address ?? "", "@c", model.Comment ?? "",
                "@d", string.IsNullOrEmpty(model.Time) ? BasePhoneInterface.Now() : model.Time));
        }

        /// <summary>
        /// Adds a talk with an existing outlet; returns its id, or 0 when the outlet is unknown.
        /// </summary>
        public int MyCustomerCommunicateAdd(string DbName, Model.MyCustomerCommunicate model)
        {
            object id = SQLDBManger.getDbHelper(DbName).GetSingle("insert into Belrator_MyCustomerCommunicate (NetworkID, EmployeeID, Content, Time) select ID, @e, @c, @d from Belrator_MyCustomerNetwork where ID=@n returning ID",
                "@n", model.NetworkID, "@e", model.EmployeeID ?? "", "@c", model.Content ?? "", "@d", string.IsNullOrEmpty(model.Time) ? BasePhoneInterface.Now() : model.Time);
            return id == null ? 0 : Convert.ToInt32(id);
        }
    }
}
