/*
 * Multi-user counterpart of NEWBelrator_Data, offering the same register, list, update,
 * connection-check and network-address operations. Most of these operations take an extra name
 * that is forwarded to the NEWBelrator_VirtualData data layer along with the other arguments.
 * Apart from MD5Decrypt, every method is a one-line pass-through that returns the data layer's
 * result unchanged.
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
    /// 多用户系统
    /// </summary>
    public class NEWBelrator_VirtualData
    {
        /// <summary>
        /// One data-layer instance per object, shared by all the forwarding methods.
        /// </summary>
        private readonly DBUtility.PhoneInterface.NEWBelrator_VirtualData dal = new DBUtility.PhoneInterface.NEWBelrator_VirtualData();
        public NEWBelrator_VirtualData()
        { }
        #region  BasicMethod

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL, string name)
        {
            return dal.UpdateUser(DbName, GUID, USEPEOPLE, PHONETYPE, PHONETEL, name);
        }

        #region 解密

        /// <summary>
        /// 解密函数
        /// </summary>
        public string MD5Decrypt(string CDKEY, string sKey)
        {
            // Same DES routine as in NEWBelrator_Data: hex pairs become bytes, the ASCII bytes of
            // sKey are both key and IV, and the result is decoded with the system default
            // encoding.
            DESCryptoServiceProvider desCryptoProvider = new DESCryptoServiceProvider();
            byte[] inputByteArray = new byte[CDKEY.Length / 2];
            // For example "FF00" yields the bytes 255 and 0; an odd trailing character is ignored,
            // and an invalid hex pair throws FormatException.
            for (int x = 0; x < CDKEY.Length / 2; x++)
            {
                int i = (Convert.ToInt32(CDKEY.Substring(x * 2, 2), 16));
                inputByteArray[x] = (byte)i;
            }
            // sKey must encode to exactly 8 bytes, the DES key and block size, or these
            // assignments throw.
            desCryptoProvider.Key = Encoding.ASCII.GetBytes(sKey);
            desCryptoProvider.IV = Encoding.ASCII.GetBytes(sKey);
            MemoryStream ms = new MemoryStream();
            CryptoStream cs = new CryptoStream(ms, desCryptoProvider.CreateDecryptor(), CryptoStreamMode.Write);
            cs.Write(inputByteArray, 0, inputByteArray.Length);
            // Completes decryption and removes padding; ciphertext that is not a whole number of
            // 8-byte blocks throws here.
            cs.FlushFinalBlock();
            return System.Text.Encoding.Default.GetString(ms.ToArray());
        }
        #endregion



        /// <summary>
        /// 修改数据
        /// </summary>
        public DataTable GetDataa(string DbName, string name)
        {
            return dal.GetDataa(DbName, name);
        }
        /// <summary>
        /// 系统连接是否正常
        /// </summary>
        public bool GetRegisterr(string DbName)
        {
            // Unlike its neighbours this takes no virtual name, only the connection name.
            return dal.GetRegisterr(DbName);
        }
        /// <summary>
        /// 自由中台系统注册
        /// </summary>
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople, string virtualname)
        {
            return dal.Register(DbName, ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople, virtualname);
        }
        /// <summary>
        /// 获得数据列表
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, string vname)
        {
            return dal.GetisstopUserRegister(DbName, imie, name, type, tel, vname);
        }
        /// <summary>
        /// GetPCMACaddress基本功能：获取本地服务器MAC网卡号
        /// </summary>
        /// <returns>返回网卡号</returns>
        public string GetPCMACaddress(string name)
        {
            return dal.GetPCMACaddress(name);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateUserUpID(string DbName, string Guid, string upid, string name)
        {
            return dal.UpdateUserUpID(DbName, Guid, upid, name);
        }

        /// <summary>
        /// 更新用户信息
        /// </summary>
        public bool UpdateOne(string DbName, string imie, string name)
        {
            return dal.UpdateOne(DbName, imie, name);
        }
        #endregion  BasicMethod
    }
}
