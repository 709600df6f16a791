/*
 * Exposes registration, user and device queries for the phone client by passing each call,
 * arguments unchanged, to one DBUtility.PhoneInterface.Belrator_Data instance created with this
 * object. The one method with logic of its own, MD5Decrypt, turns a hex string into bytes and
 * decrypts them with DES, using the same ASCII key as both key and IV. It then decodes the
 * plaintext with the platform default encoding.
 */
using System;
using System.Data;
using System.Data.Sql;
using System.IO;
using System.Security.Cryptography;
using System.Text;

using System.Net.Sockets;

using DBUtility.PhoneInterface;

namespace BLL.Interface
{ //客户端共用
    public class Belrator_Data
	{
        /// <summary>
        /// Created once per facade instance and used by every forwarding method below; the facade
        /// keeps no other state.
        /// </summary>
        private readonly DBUtility.PhoneInterface.Belrator_Data dal = new DBUtility.PhoneInterface.Belrator_Data();

        public Belrator_Data()
		{}

        /// <summary>
        /// 升级产品库软件时,移走不同版本号的数据
        /// </summary>
        public bool deleted(string DbName, string Guid, string deleted)
        {
            return dal.deleted(DbName, Guid, deleted);
        }

        /// <summary>
        /// Paged overload. recordCount is passed by ref, so whatever the data layer assigns to it
        /// is what the caller sees after the call.
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel, int pageSize, int pIndex, ref int recordCount, string order)
        {
            return dal.GetisstopUserRegister(DbName,imie, name, type, tel, pageSize, pIndex, ref recordCount, order);
        }
        public DataTable GetRegister(string DbName, string where)
        {
            return dal.GetRegister(DbName, where);
        }
        public bool UpdateUser(string DbName, string GUID, string USEPEOPLE, string PHONETYPE, string PHONETEL)
        {
            return dal.UpdateUser(DbName, GUID, USEPEOPLE, PHONETYPE, PHONETEL);
        }
        /// <summary>
        /// CDKEY must be hex text, two characters per byte: "0A1F" becomes bytes 10 and 31. With an
        /// odd length, the integer division drops the last character.
        /// </summary>
        public String MD5Decrypt(String CDKEY, String sKey)            //解密函数  
        {
            DESCryptoServiceProvider des = new DESCryptoServiceProvider();            //创建DES密码服务提供程序  
            byte[] inputByteArray = new byte[CDKEY.Length / 2];            //解密数组大小  
   
            for (int i = 0; i < CDKEY.Length / 2; i++)                //加密字符串转换为Byte数组  
            {              
                // Base-16 parse of one character pair; a non-hex pair throws FormatException.
                int j = Convert.ToInt32(CDKEY.Substring(i * 2, 2), 16);                
                inputByteArray[i] = (byte)j;            
            }      
       
            // DES takes an 8-byte key and IV, so sKey must be exactly 8 ASCII characters or these
            // setters throw.
            des.Key = ASCIIEncoding.ASCII.GetBytes(sKey);                //将key转成Byte数组形式,存储到Key变量里  
            des.IV = ASCIIEncoding.ASCII.GetBytes(sKey);          //将key转成Byte数组形式   
            MemoryStream ms = new MemoryStream();                            //创建一个MemoryStream  
            CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(), CryptoStreamMode.Write);      //使用CryptoStream转换,其中ms存储CryptoStream对象  
            cs.Write(inputByteArray, 0, inputByteArray.Length);      //写入Byte数组  
            // Flushing the final block strips the padding. A wrong key or corrupted input can show
            // up here as a CryptographicException when the padding does not check out.
            cs.FlushFinalBlock();  
            // Encoding.Default depends on the machine's code page, so the plaintext decodes
            // correctly only if it was encoded the same way.
            return System.Text.Encoding.Default.GetString(ms.ToArray());                       
        }

        #region 获取客户端数据显示所有在线客户

        public DataTable GetDataa(string DbName)
        {
            return dal.GetDataa(DbName);
        }
        #endregion

        #region 检查是否竟然同一用户名在使用
        /// <summary>
        /// 检查是否竟然同一用户名在使用
        /// </summary>
        /// <returns></returns>
        public bool GetRegisterr(string DbName)
        {
            return dal.GetRegisterr(DbName);
         }
         #endregion

        #region 在地表产品库客户端其中注册,注册一个账户到数据表中
        /// <summary>
        /// 在地表产品库客户端其中注册,注册一个账户到数据表中
        /// </summary>
        /// <returns></returns>
        public string Register(string DbName, string ifupdate, string Phonenum, string PhoneType, string PhoneTel, string loginid, string loginname, string UsePeople)
        {
            return dal.Register(DbName,ifupdate, Phonenum, PhoneType, PhoneTel, loginid, loginname, UsePeople);
         }
         #endregion

        #region 获取被禁用、冻结或判否的标识码
        /// <summary>
        /// Unpaged overload of the earlier query, with no record count or ordering.
        /// </summary>
        public DataTable GetisstopUserRegister(string DbName, string imie, string name, string type, string tel)
        {
            return dal.GetisstopUserRegister(DbName, imie, name, type, tel);
        }
         #endregion

        #region   获取客户端所使用PC机的网卡MAC物理地址
        //获取客户端所使用PC机的网卡MAC物理地址


         public string GetPCMACaddress()
         {
             return dal.GetPCMACaddress();
         }
      
           #endregion

        #region 点击客户端修改，进行更新操作
        /// <summary>
        /// 点击客户端修改，进行更新操作
        /// </summary>
        /// <returns></returns>
        public bool UpdateUserUpID(string DbName, string Guid, string upid)
         {
             return dal.UpdateUserUpID(DbName,Guid, upid);
         }
         #endregion

        #region 在地表软件主机,判定是否有授权码
        /// <summary>
        /// 在地表软件主机,判定是否有授权码
        /// </summary>
        public bool UpdateOne(string DbName, string imie)
        {
            return dal.UpdateOne(DbName,imie);
         }
        #endregion
         
    }
}
