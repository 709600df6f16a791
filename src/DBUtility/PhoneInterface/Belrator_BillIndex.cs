using System.Collections.Generic;
using System.Data;
using System.Linq;
using DBUtility.DBManager;
using Microsoft.Data.Sqlite;

namespace DBUtility.PhoneInterface
{
    /// <summary>
    /// Bill headers entered on phones (table Belrator_BillIndex), their inspections of sales
    /// (Belrator_YanHuo) and the customers' barcode table (Belrator_BtypeCard).
    /// </summary>
    public class Belrator_BillIndex : PhoneBillTable<Model.Belrator_BillIndex>
    {
        private static readonly Belrator_BillIndex_List Lines = new Belrator_BillIndex_List();

        public Belrator_BillIndex() : base("Belrator_BillIndex")
        {
        }

        /// <summary>
        /// Adds a header; its new Num.
        /// </summary>
        public int Add(string DbName, Model.Belrator_BillIndex model, string EditionName)
        {
            return Add(DbName, model);
        }

        /// <summary>
        /// Writes the header and its lines (under the header's bill number) in one transaction:
        /// the rows written, or 0 when any of them fails and none is kept.
        /// </summary>
        public int Insert_BillIndex(string DbName, Model.Belrator_BillIndex model, List<Model.Belrator_BillIndex_List> modelList, string EditionName)
        {
            List<(string, object[])> statements = new List<(string, object[])> { Insert(model) };
            statements.AddRange(modelList.Select(line => Lines.Insert(line, model.BillNumberID)));
            try
            {
                return SQLDBManger.getDbHelper(DbName).ExecuteSqlTran(statements.ToArray());
            }
            catch (SqliteException)
            {
                return 0;
            }
        }

        /// <summary>
        /// The State of a bill number, or "" when there is none.
        /// </summary>
        public string gETsTATE(string DbName, string BillNumberID)
        {
            return (SQLDBManger.getDbHelper(DbName).GetSingle("select State from Belrator_BillIndex where BillNumberID=@id", "@id", BillNumberID) ?? "").ToString();
        }

        /// <summary>
        /// Stores the bill's image; the rows changed.
        /// </summary>
        public int UpdateBill(string DbName, string Billnumberid, byte[] imageBytes)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("update Belrator_BillIndex set BillImage=@img where BillNumberID=@id", "@img", imageBytes, "@id", Billnumberid);
        }

        /// <summary>
        /// Whether the sale of this Vchcode has been inspected.
        /// </summary>
        public bool Ifyanhuobyvchcode(string DbName, string vchcode)
        {
            return (long)SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from Belrator_YanHuo where Vchcode=@v", "@v", vchcode) > 0;
        }

        /// <summary>
        /// Records the inspection of a sale bill; false when Vchcode is no sale or was inspected.
        /// </summary>
        public bool yanshousql(string DbName, string editionname, string vchcode, string date, string Number, string btypeid, string etypeid, string ktypeid, string ktypeid2, string inputno, string DTypeId, string InputNo1, string InputNo2, string InputNo3, string InputNo4, string InputNo5, string BranchId, string BranchId2, string Qty, string Total)
        {
            string sql = "insert into Belrator_YanHuo (Vchcode, BillDate, BillCode, BtypeId, EtypeId, KtypeId, KtypeId2, InputNo, DtypeId, InputNo1, InputNo2, InputNo3, InputNo4, InputNo5, BranchId, BranchId2, Qty, Total) "
                + "select @v, @date, @code, @b, @e, @k, @k2, @in, @d, @in1, @in2, @in3, @in4, @in5, @s, @s2, @qty, @total "
                + "where exists (select 1 from BillIndex where Vchcode=@v and VchType=177) and not exists (select 1 from Belrator_YanHuo where Vchcode=@v)";
            return SQLDBManger.getDbHelper(DbName).ExecuteSql(sql, "@v", vchcode, "@date", date, "@code", Number, "@b", btypeid, "@e", etypeid,
                "@k", ktypeid, "@k2", ktypeid2, "@in", inputno, "@d", DTypeId, "@in1", InputNo1, "@in2", InputNo2, "@in3", InputNo3,
                "@in4", InputNo4, "@in5", InputNo5, "@s", BranchId, "@s2", BranchId2, "@qty", Qty, "@total", Total) > 0;
        }

        /// <summary>
        /// A customer's rows of the barcode table.
        /// </summary>
        public DataTable GetBtypecard(string DbName, string btypeid)
        {
            return SQLDBManger.getDbHelper(DbName).Query("select Billnumberid, Ptypeid, Ptypename, Qty, UnitId_, UnitName, Comment from Belrator_BtypeCard where BtypeId=@b order by Num", "@b", btypeid).Tables[0];
        }

        public bool Btypecardexists(string DbName, string Btypeid)
        {
            return (long)SQLDBManger.getDbHelper(DbName).GetSingle("select count(*) from Belrator_BtypeCard where BtypeId=@b", "@b", Btypeid) > 0;
        }

        public bool BtypecardDelete(string DbName, string Btypeid)
        {
            return SQLDBManger.getDbHelper(DbName).ExecuteSql("delete from Belrator_BtypeCard where BtypeId=@b", "@b", Btypeid) > 0;
        }

        /// <summary>
        /// The department of an employee, or "".
        /// </summary>
        public string GetDtypeId(string DbName, string typeid)
        {
            object dtypeId = SQLDBManger.getDbHelper(DbName).GetSingle("select DtypeId from employee where typeId=@id", "@id", typeid);
            return dtypeId == null ? "" : dtypeId.ToString();
        }
    }
}
