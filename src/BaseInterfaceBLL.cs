/*
 * Cuts pages out of a DataTable in memory. Both GetPageTable overloads turn a zero-based page
 * number into a start row and pass it to GetPageTables, which clones the schema and imports the
 * rows in range. getTable copies an explicit row range instead. The page sizes are static, so
 * changing one affects every caller.
 */
using System;
using System.Data;

namespace BLL.Interface
{
    /// <summary>
    /// 基础接口业务类
    /// </summary>
    public class BaseInterfaceBLL
    {

        public BaseInterfaceBLL()
        { }

        /// <summary>
        /// Page size used by the two-argument GetPageTable overload.
        /// </summary>
        public static int NewPageSize = 50;

        public static int OldPageSize = 18;

        public DataTable GetPageTable(DataTable dt, int page, int pageSize)
        { 
            // Page 2 with size 18 starts at row 36 and covers rows 36 to 53.
            return GetPageTables(dt, page * pageSize, pageSize);
        }

        public DataTable GetPageTable(DataTable dt, int page)
        {
            return GetPageTables(dt, page * NewPageSize, NewPageSize);
        }

        private DataTable GetPageTables(DataTable dt, int beginSize, int pageSize)
        {
            DataTable pageTable = dt.Clone();
            // A start at or past the last row gives an empty table that still has the same
            // columns.
            if (dt.Rows.Count <= beginSize)
            {
                return pageTable;
            }
            // A negative start, from a negative page, is clamped to 0 before endSize is computed,
            // so page -1 returns the same rows as page 0.
            beginSize = beginSize < 0 ? 0 : beginSize;
            int endSize = beginSize + pageSize;
            // The last page may be short: with 120 rows, page 2 of size 50 yields rows 100 to 119.
            endSize = endSize > dt.Rows.Count ? dt.Rows.Count : endSize;
            for (int i = beginSize; i < endSize; i++)
            {
                pageTable.ImportRow(dt.Rows[i]); 
            }
            return pageTable;
        }

        /// <summary>
        /// 获取表数据
        /// </summary>
        public DataTable getTable(DataTable dt,int begin,int end)
        {
            //先复制表结构
            DataTable dtTemp = dt.Copy();
            // Copy followed by Clear keeps the columns and constraints. Callers must keep 0 ≤
            // begin and end ≤ dt.Rows.Count, because indexes out of range throw.
            dtTemp.Rows.Clear();
            //根据数量添加要复制的表
            for (int i = begin; i < end; i++)
            {
                dtTemp.ImportRow(dt.Rows[i]);
            }
            return dtTemp;
        }
    }
}
