using DBUtility.DBManager;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// The message client of each login (table Belrator_Pigeon).
    /// </summary>
    public class Pigeon
    {
        public bool Exists(string DbName, Model.Pigeon model)
        {
            return SQLDBManger.getDbHelper(DbName).GetSingle("select 1 from Belrator_Pigeon where LoginID=@l", "@l", model.LoginID) != null;
        }

        /// <summary>
        /// Sets the login's client; false when the login has none yet.
        /// </summary>
        public bool Update(string DbName, Model.Pigeon model)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_Pigeon set ClientID=@c, Time=@t where LoginID=@l", "@c", model.ClientID ?? "", "@t", BasePhoneInterface.Now(), "@l", model.LoginID) > 0;
        }

        /// <summary>
        /// Adds the login's client; false when the login has one already.
        /// </summary>
        public bool AddPigeon(string DbName, Model.Pigeon model)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("insert or ignore into Belrator_Pigeon (LoginID, ClientID, Time) values (@l, @c, @t)", "@l", model.LoginID, "@c", model.ClientID ?? "", "@t", BasePhoneInterface.Now()) > 0;
        }
    }
}
