/*
 * Checks the phone-registration classes against a fresh database per test. Rows go in either
 * through the classes' own Register calls or straight into Belrator_Register through AddRow and
 * TestDb.Exec. The tests then assert on the returned message text, booleans, counts and GUID
 * order. The same rules are run through Belrator_Data, NEWBelrator_Data, NEWBelrator_VirtualData
 * and Belrator_DealersRegister. Those rules are duplicate refusal, blocking by state, soft delete,
 * filtering and paging of the stopped list, per-GUID updates and the authorisation check. The MAC
 * and decrypt helpers are compared across all three data classes.
 */
using System;
using System.Data;
using System.Linq;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using System.Text;
using BLL.Interface;
using Xunit;

namespace BLL.Tests
{
    public class RegistrationTests
    {
        /// <summary>
        /// A registration row as the licensing side leaves it; state 0 in use, 1 stopped,
        /// 2 frozen, 3 refused.
        /// </summary>
        private static void AddRow(string db, string guid, string num, int state, string use = "", string type = "", string tel = "", string auth = "", string vname = "", string date = "2026-01-01 00:00:00")
        {
            // Every listed column gets a value, so empty UsePeople or AuthCode are stored as empty
            // strings that later asserts compare with. Deleted is not set here; tests that need it
            // change it with a separate update.
            TestDb.Exec(db, "insert into Belrator_Register (GUID, PhoneNum, State, UsePeople, PhoneType, PhoneTel, AuthCode, VirtualName, RegDate) values (@g, @n, @s, @u, @t, @tel, @a, @v, @d)",
                "@g", guid, "@n", num, "@s", state, "@u", use, "@t", type, "@tel", tel, "@a", auth, "@v", vname, "@d", date);
        }

        private static string[] Guids(DataTable dt)
        {
            // GUIDs come back in the table's row order, so the asserts check both which rows a
            // query returns and how it sorts them.
            return dt.Rows.Cast<DataRow>().Select(r => r["GUID"].ToString()).ToArray();
        }

        [Fact]
        public void RegisterAddsUpdatesAndRefuses()
        {
            string db = TestDb.New();
            Belrator_Data bll = new Belrator_Data();
            // Mode "0" adds a phone and mode "1" updates one. Repeating an add for IMEI1 gives the
            // already-registered message, and updating the unknown IMEI2 gives the not-registered
            // message.
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P20", "138", "u1", "User", "Li"));
            Assert.Equal("该手机已注册", bll.Register(db, "0", "IMEI1", "P30", "139", "u1", "User", "Li"));
            Assert.Equal("更新成功", bll.Register(db, "1", "IMEI1", "P30", "139", "u2", "User2", "Wang"));
            Assert.Equal("该手机未注册，不能更新", bll.Register(db, "1", "IMEI2", "P30", "139", "u2", "User2", "Wang"));
            // An empty IMEI is refused with its own message before any add happens.
            Assert.Equal("手机串号不能为空", bll.Register(db, "0", "", "P30", "139", "u2", "User2", "Wang"));
            // Only one row is left after the sequence. The refused calls wrote nothing, and the
            // update rewrote PhoneType, PhoneTel, LoginID and UsePeople in place from the fourth,
            // fifth, sixth and eighth arguments.
            DataTable all = bll.GetDataa(db);
            Assert.Single(all.Rows);
            Assert.Equal(new object[] { "P30", "139", "u2", "Wang" }, new[] { all.Rows[0]["PhoneType"], all.Rows[0]["PhoneTel"], all.Rows[0]["LoginID"], all.Rows[0]["UsePeople"] });

            // A row in state 2 blocks both adding and updating that IMEI, with a message that
            // begins with the stopped text.
            AddRow(db, "g-stop", "IMEI3", 2);
            Assert.StartsWith("该手机已被停用", bll.Register(db, "0", "IMEI3", "P", "1", "u", "n", "x"));
            Assert.StartsWith("该手机已被停用", bll.Register(db, "1", "IMEI3", "P", "1", "u", "n", "x"));
            // UsePeople is still empty, so neither blocked call touched the stored row.
            Assert.Equal("", bll.GetRegister(db, "GUID='g-stop'").Rows[0]["UsePeople"]);
        }

        [Fact]
        public void StoppedListAppliesEveryFilterAndPages()
        {
            string db = TestDb.New();
            // Rows a, b and c are in states 1 to 3 with rising dates, d is in use (state 0), and e
            // is stopped but soft-deleted.
            AddRow(db, "a", "IMEI-A", 1, "Li", "P20", "138", date: "2026-01-01 00:00:00");
            AddRow(db, "b", "IMEI-B", 2, "Wang", "P30", "139", date: "2026-01-02 00:00:00");
            AddRow(db, "c", "IMEI-C", 3, "Li", "P30", "137", date: "2026-01-03 00:00:00");
            AddRow(db, "d", "IMEI-D", 0, "Li", "P30", "137");
            AddRow(db, "e", "IMEI-E", 1, "Li", "P30", "137");
            TestDb.Exec(db, "update Belrator_Register set Deleted='1' where GUID='e'");
            Belrator_Data bll = new Belrator_Data();
            // Without paging, the list keeps rows in states 1 to 3 that are not deleted, newest
            // RegDate first: c (Jan 3), b, a. Row d drops out by state and e by Deleted='1'.
            Assert.Equal(new[] { "c", "b", "a" }, Guids(bll.GetisstopUserRegister(db, "", "", "", "")));
            // Each text filter narrows on its own column: "B" matches only IMEI-B, Li keeps c and
            // a, P30 keeps c and b, and 137 keeps only c.
            Assert.Equal(new[] { "b" }, Guids(bll.GetisstopUserRegister(db, "B", "", "", "")));
            Assert.Equal(new[] { "c", "a" }, Guids(bll.GetisstopUserRegister(db, "", "Li", "", "")));
            Assert.Equal(new[] { "c", "b" }, Guids(bll.GetisstopUserRegister(db, "", "", "P30", "")));
            Assert.Equal(new[] { "c" }, Guids(bll.GetisstopUserRegister(db, "", "", "", "137")));

            int count = 0;
            // The paged overload takes page size 2, page 1 and sort column RegDate, ascending
            // here, which gives a then b. It sets count to the filtered total of 3, not to the
            // page length.
            Assert.Equal(new[] { "a", "b" }, Guids(bll.GetisstopUserRegister(db, "", "", "", "", 2, 1, ref count, "RegDate")));
            Assert.Equal(3, count);
            // Page 2 holds the one leftover row, c.
            Assert.Equal(new[] { "c" }, Guids(bll.GetisstopUserRegister(db, "", "", "", "", 2, 2, ref count, "RegDate")));
            // An empty sort column still pages, and count follows the filter: 1 for Wang.
            Assert.Equal(new[] { "b" }, Guids(bll.GetisstopUserRegister(db, "", "Wang", "", "", 2, 1, ref count, "")));
            Assert.Equal(1, count);
        }

        [Fact]
        public void GetRegisterAppliesTheWhereClause()
        {
            string db = TestDb.New();
            AddRow(db, "a", "IMEI-A", 0, "Li");
            AddRow(db, "b", "IMEI-B", 1, "Wang");
            Belrator_Data bll = new Belrator_Data();
            // The second argument is a where fragment put into the query as written; an empty
            // string returns every row.
            Assert.Equal(new[] { "b" }, Guids(bll.GetRegister(db, "UsePeople='Wang'")));
            Assert.Equal(2, bll.GetRegister(db, "").Rows.Count);
            Assert.Equal(2, bll.GetDataa(db).Rows.Count);
        }

        [Fact]
        public void RegisterTableIsReachableOnlyWhereItExists()
        {
            Belrator_Data bll = new Belrator_Data();
            // The result is true only for a database that holds the register table. A name never
            // created and a database with only table t both give false.
            Assert.True(bll.GetRegisterr(TestDb.New()));
            Assert.False(bll.GetRegisterr("missing" + Guid.NewGuid().ToString("N")));
            string other = "other" + Guid.NewGuid().ToString("N");
            TestDb.Exec(other, "create table t (a)");
            Assert.False(bll.GetRegisterr(other));
        }

        [Fact]
        public void UpdatesByGuidAreSeenLater()
        {
            string db = TestDb.New();
            AddRow(db, "g1", "IMEI1", 0, "Li", "P20", "138");
            Belrator_Data bll = new Belrator_Data();
            // UpdateUser rewrites UsePeople, PhoneType and PhoneTel, and UpdateUserUpID sets UpID,
            // both matched by GUID. Each returns false when no row has that GUID.
            Assert.True(bll.UpdateUser(db, "g1", "Wang", "P30", "139"));
            Assert.True(bll.UpdateUserUpID(db, "g1", "v2"));
            DataRow row = bll.GetRegister(db, "GUID='g1'").Rows[0];
            Assert.Equal(new object[] { "Wang", "P30", "139", "v2" }, new[] { row["UsePeople"], row["PhoneType"], row["PhoneTel"], row["UpID"] });
            Assert.False(bll.UpdateUser(db, "nope", "Wang", "P30", "139"));
            Assert.False(bll.UpdateUserUpID(db, "nope", "v2"));

            // While g1 is live, IMEI1 counts as registered. Once deleted sets Deleted to "1", the
            // same IMEI can register again, so the duplicate check skips soft-deleted rows.
            Assert.Equal("该手机已注册", bll.Register(db, "0", "IMEI1", "P", "1", "u", "n", "x"));
            Assert.True(bll.deleted(db, "g1", "1"));
            Assert.Equal("1", bll.GetRegister(db, "GUID='g1'").Rows[0]["Deleted"]);
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P", "1", "u", "n", "x"));
            Assert.False(bll.deleted(db, "nope", "1"));
        }

        [Fact]
        public void AuthorisationNeedsALiveRowInUseWithACode()
        {
            string db = TestDb.New();
            Belrator_Data bll = new Belrator_Data();
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P", "1", "u", "n", "x"));
            // A row made by Register carries no AuthCode, so UpdateOne rejects it.
            Assert.False(bll.UpdateOne(db, "IMEI1"));
            AddRow(db, "g2", "IMEI2", 0, auth: "CODE2");
            // UpdateOne is true only for a row in state 0 with an AuthCode that is not deleted. An
            // unknown IMEI, state 1 or the soft-deleted row each give false.
            Assert.True(bll.UpdateOne(db, "IMEI2"));
            Assert.False(bll.UpdateOne(db, "IMEI9"));
            TestDb.Exec(db, "update Belrator_Register set State=1 where GUID='g2'");
            Assert.False(bll.UpdateOne(db, "IMEI2"));
            TestDb.Exec(db, "update Belrator_Register set State=0 where GUID='g2'");
            Assert.True(bll.deleted(db, "g2", "1"));
            Assert.False(bll.UpdateOne(db, "IMEI2"));
        }

        [Fact]
        public void MacAddressIsOneOfTheServersCards()
        {
            // Each card's address is written as uppercase hex pairs joined by hyphens, e.g. bytes
            // 0A and 1B give "0A-1B". A card with no address becomes an empty string.
            string[] cards = NetworkInterface.GetAllNetworkInterfaces()
                .Select(n => string.Join("-", n.GetPhysicalAddress().GetAddressBytes().Select(b => b.ToString("X2")))).ToArray();
            string mac = new Belrator_Data().GetPCMACaddress();
            // An empty result is also accepted, and all three classes must return the same text;
            // the virtual one is given a name as well.
            Assert.True(mac == "" || cards.Contains(mac));
            Assert.Equal(mac, new NEWBelrator_Data().GetPCMACaddress());
            Assert.Equal(mac, new NEWBelrator_VirtualData().GetPCMACaddress("v1"));
        }

        [Fact]
        public void DesTextDecrypts()
        {
            using DES des = DES.Create();
            // Key and IV are the same 8 ASCII bytes, the length DES needs. With the library's
            // default CBC mode and PKCS7 padding, the 10-byte text becomes a 16-byte cipher, which
            // is 32 uppercase hex characters.
            des.Key = des.IV = Encoding.ASCII.GetBytes("k3y-test");
            byte[] cipher = des.CreateEncryptor().TransformFinalBlock(Encoding.UTF8.GetBytes("hello 2026"), 0, 10);
            string hex = string.Concat(cipher.Select(b => b.ToString("X2")));
            // MD5Decrypt takes the hex text and the key and returns the UTF-8 plaintext. With a
            // different key it throws a CryptographicException.
            Assert.Equal("hello 2026", new Belrator_Data().MD5Decrypt(hex, "k3y-test"));
            Assert.Equal("hello 2026", new NEWBelrator_Data().MD5Decrypt(hex, "k3y-test"));
            Assert.Equal("hello 2026", new NEWBelrator_VirtualData().MD5Decrypt(hex, "k3y-test"));
            Assert.ThrowsAny<CryptographicException>(() => new Belrator_Data().MD5Decrypt(hex, "otherkey"));
        }

        [Fact]
        public void NewDataWorksTheSameRegistrations()
        {
            string db = TestDb.New();
            NEWBelrator_Data bll = new NEWBelrator_Data();
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P20", "138", "u1", "User", "Li"));
            // NEWBelrator_Data also accepts "true" as the update mode.
            Assert.Equal("更新成功", bll.Register(db, "true", "IMEI1", "P30", "138", "u1", "User", "Li"));
            string guid = bll.GetDataa(db).Rows[0]["GUID"].ToString();
            Assert.True(bll.UpdateUser(db, guid, "Wang", "P40", "139"));
            Assert.True(bll.UpdateUserUpID(db, guid, "v3"));
            Assert.Equal("P40", bll.GetRegister(db, "UpID='v3'").Rows[0]["PhoneType"]);
            Assert.False(bll.UpdateOne(db, "IMEI1"));
            // With no where clause this hits every row, here just one. Even with an AuthCode,
            // state 2 keeps UpdateOne false.
            TestDb.Exec(db, "update Belrator_Register set AuthCode='C', State=2");
            Assert.False(bll.UpdateOne(db, "IMEI1"));
            // All four filters match the stopped row, and the paged call counts it once.
            Assert.Single(bll.GetisstopUserRegister(db, "IMEI1", "Wang", "P40", "139").Rows);
            int count = 0;
            bll.GetisstopUserRegister(db, "", "", "", "", 10, 1, ref count, "");
            Assert.Equal(1, count);
            Assert.True(bll.deleted(db, guid, "1"));
            // After the soft delete the stopped list is empty, yet GetRegisterr still finds the
            // table.
            Assert.Empty(bll.GetisstopUserRegister(db, "", "", "", "").Rows);
            Assert.True(bll.GetRegisterr(db));
        }

        [Fact]
        public void VirtualDirectoriesKeepTheirOwnRegistrations()
        {
            string db = TestDb.New();
            NEWBelrator_VirtualData bll = new NEWBelrator_VirtualData();
            // The same IMEI under two virtual names gives two rows with different GUIDs, and the
            // duplicate check runs per name. Belrator_Data.GetDataa shows neither of these rows.
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P20", "138", "u1", "User", "Li", "v1"));
            Assert.Equal("注册成功", bll.Register(db, "0", "IMEI1", "P20", "138", "u1", "User", "Li", "v2"));
            Assert.Equal("该手机已注册", bll.Register(db, "0", "IMEI1", "P20", "138", "u1", "User", "Li", "v1"));
            Assert.Empty(new Belrator_Data().GetDataa(db).Rows);
            string guid1 = bll.GetDataa(db, "v1").Rows[0]["GUID"].ToString();
            Assert.Single(bll.GetDataa(db, "v2").Rows);
            Assert.NotEqual(guid1, bll.GetDataa(db, "v2").Rows[0]["GUID"]);

            // GUID updates succeed only when the virtual name matches the row's own name.
            Assert.False(bll.UpdateUser(db, guid1, "Wang", "P30", "139", "v2"));
            Assert.True(bll.UpdateUser(db, guid1, "Wang", "P30", "139", "v1"));
            Assert.False(bll.UpdateUserUpID(db, guid1, "up", "v2"));
            Assert.True(bll.UpdateUserUpID(db, guid1, "up", "v1"));
            Assert.Equal(new object[] { "Wang", "up" }, new[] { bll.GetDataa(db, "v1").Rows[0]["UsePeople"], bll.GetDataa(db, "v1").Rows[0]["UpID"] });

            // Only the v1 row gets a code, so UpdateOne is true for v1 and false for v2.
            TestDb.Exec(db, "update Belrator_Register set AuthCode='C' where GUID=@g", "@g", guid1);
            Assert.True(bll.UpdateOne(db, "IMEI1", "v1"));
            Assert.False(bll.UpdateOne(db, "IMEI1", "v2"));
            // The stopped list is also kept per name: v2's state 3 row shows under v2, and v1 has
            // none.
            TestDb.Exec(db, "update Belrator_Register set State=3 where VirtualName='v2'");
            Assert.Single(bll.GetisstopUserRegister(db, "IMEI1", "", "", "", "v2").Rows);
            Assert.Empty(bll.GetisstopUserRegister(db, "", "", "", "", "v1").Rows);
            Assert.True(bll.GetRegisterr(db));
        }

        [Fact]
        public void DealersRegisterThroughTheEditionInterface()
        {
            string db = TestDb.New();
            Belrator_DealersRegister bll = new Belrator_DealersRegister();
            // Belrator_DealersRegister takes an extra argument before the mode. Its rows land
            // where Belrator_Data.GetDataa reads them.
            Assert.Equal("注册成功", bll.Register(db, "any", "0", "IMEI1", "P20", "138", "d1", "Dealer", "Li"));
            Assert.Equal("该手机已注册", bll.Register(db, "any", "0", "IMEI1", "P20", "138", "d1", "Dealer", "Li"));
            Assert.Equal("更新成功", bll.Register(db, "any", "1", "IMEI1", "P30", "138", "d1", "Dealer", "Li"));
            Assert.Equal("P30", new Belrator_Data().GetDataa(db).Rows[0]["PhoneType"]);
        }
    }
}
