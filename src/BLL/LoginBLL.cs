/*
 * Reads subject rows from the matrix table through the DB helper registered as 主体信息, filtering
 * either by virtual directory name or by ZTCode. Each method returns only the first table of the
 * query result.
 */
using System;
using System.Data;
using Newtonsoft.Json;

using DBUtility;
using DBUtility.DBManager;

namespace BLL
{
    public class LoginBLL
    {
        public LoginBLL() { }

        /// <summary>
        /// 显示主体信息
        /// </summary>
        /// <param name="virtualname">虚拟目录</param>
        /// <returns></returns>
        public DataTable getZTInfo(string virtualname)
        { 
            // A null or empty virtualname returns every row. Quotes are doubled so the value stays
            // inside the literal: O'Brien is sent as 'O''Brien'.
            if(!string.IsNullOrEmpty(virtualname))
                return SQLDBManger.getDbHelper("主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix where VirtualName='" + virtualname.Replace("'", "''") + "'").Tables[0];           
            else
                return SQLDBManger.getDbHelper("主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix").Tables[0];
        }

        public DataTable getZTInfoWithZTCode(string ZTCode)
        {
            // A null code becomes empty and matches rows whose ZTCode is ''. Unlike getZTInfo,
            // this method has no unfiltered branch.
            return SQLDBManger.getDbHelper("主体信息").Query("select ID, ZTCode, ZTName, ZTIPAdress,VirtualName, Flag, Comment from matrix where ZTCode='" + (ZTCode ?? "").Replace("'", "''") + "'").Tables[0];
        }
    }
}
