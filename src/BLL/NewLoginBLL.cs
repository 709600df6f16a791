/*
 * Runs the same matrix queries as LoginBLL, but through the helper registered as new主体信息, so rows
 * come from whatever connection that name maps to.
 */
using System;
using System.Data;

using DBUtility;
using DBUtility.DBManager;

namespace BLL
{
    public class NewLoginBLL
    {
        public NewLoginBLL() { }

        public DataTable getZTInfo(string virtualname)
        {
            // Same rule as LoginBLL: a null or empty name returns all rows, and single quotes are
            // doubled.
            if (!string.IsNullOrEmpty(virtualname))
                return SQLDBManger.getDbHelper("new主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix where VirtualName='" + virtualname.Replace("'", "''") + "'").Tables[0];
            else
                return SQLDBManger.getDbHelper("new主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix").Tables[0];
        }

        public DataTable getZTInfoWithZTCode(string ZTCode)
        {
            // A null ZTCode is treated as an empty code rather than throwing.
            return SQLDBManger.getDbHelper("new主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix where ZTCode='" + (ZTCode ?? "").Replace("'", "''") + "'").Tables[0];
        }
    }
}
