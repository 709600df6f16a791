/*
 * Business-layer front for serial-number activation data: registering devices, listing and
 * updating registered users, checking the connection and reading the server's network card
 * address. Almost every method forwards its arguments to one NEWBelrator_Data data-layer instance
 * and returns its result as is. MD5Decrypt is the exception, with logic of its own that never
 * touches the data layer: it turns a hex string into bytes and DES-decrypts them with a key taken
 * from a string.
 */
using System;
using System.Data;
using DBUtility;//Please add references
using Model;
using System.IO;
using System.Security.Cryptography;
using System.Text;
namespace BLL.Interface
{
    /// <summary>
    /// 自由中台：串号激活
    /// </summary>
    public class NEWBelrator_Data
    {
        /// <summary>
        /// Single data-layer instance created with this object and used by every forwarding method.
        /// </summary>
        private readonly DBUtility.PhoneInterface.NEWBelrator_Data dal = new DBUtility.PhoneInterface.NEWBelrator_Data();
        public NEWBelrator_Data()
        { }
        #region  BasicMethod



        /// <summary>
        /// 删除记录
        /// </summary>
        public bool deleted(string DbName, string Guid, string deleted)
        {
            return dal.deleted(DbName, Guid, deleted);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order)
        {
            // recordCount arrives by ref but is handed on as out, so any value the caller supplied
            // is ignored and replaced by the total the data layer reports.
            return dal.GetisstopUserRegister(DbName, imie, name, type, tel, pageSize, pIndex, out recordCount, order);
        }

        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetRegister(string DbName, string where)
        {
            return dal.GetRegister(DbName, where);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            return dal.UpdateUser(DbName, GUID, USEPEOPLE, PHONETYPE, PHONETEL);
        }



        #region 解密

        /// <summary>
        /// 解密函数
        /// </summary>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            // Decrypts with DES: the hex text becomes bytes, the ASCII bytes of sKey serve as both
            // key and IV, and the plaintext is decoded with the system default encoding.
            DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
            // Each pair of hex characters becomes one byte, so "0A1F" gives the bytes 10 and 31.
            // With an odd length the last character is dropped by the integer division, and a
            // non-hex pair makes Convert.ToInt32 throw FormatException.
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            // DES needs an 8-byte key and an 8-byte IV, so sKey must be exactly 8 ASCII characters
            // or these assignments throw.
            desCryptoProvider.Key = Encoding.ASCII.GetBytes(sKey);
            desCryptoProvider.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desCryptoProvider.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // FlushFinalBlock decrypts the last block and strips its padding. Input whose length
            // is not a whole number of 8-byte blocks makes it throw.
            cs.FlushFinalBlock();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        #endregion



        /// <summary>
        /// 修改数据
        /// </summary>
        public DataTable GetDataa(string DbName)
        {
            return dal.GetDataa(DbName);
        }
        /// <summary>
        /// 系统连接是否正常
        /// </summary>
        public bool GetRegisterr(string DbName)
        {
            return dal.GetRegisterr(DbName);
        }
        /// <summary>
        /// 自由中台系统注册
        /// </summary>
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        {
            return dal.Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel)
        {
            return dal.GetisstopUserRegister(DbName, imie, name, type, tel);
        }
        /// <summary>
        /// GetPCMACaddress基本功能：获取本地服务器MAC网卡号
        /// </summary>
        /// <returns>返回网卡号</returns>
        public string GetPCMACaddress()
        {
            return dal.GetPCMACaddress();
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateUserUpID(string DbName, string Guid, string upid)
        {
            return dal.UpdateUserUpID(DbName, Guid, upid);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateOne(string DbName, string imie)
        {
            return dal.UpdateOne(DbName, imie);
        }
        #endregion  BasicMethod
    }
}
