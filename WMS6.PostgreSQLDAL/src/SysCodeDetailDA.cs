/*
 * Reads and writes the codes stored under each code type in SYS_CODE_DETAIL, where a row is found
 * by the pair SYS_CODE_TYPE and SYS_CODE. Every statement formats a table-name prefix into {0}:
 * whLoginID for reads, and each entry of dataBaseID for writes. Values travel as DAHelper
 * parameters. Writes that take a dataBaseID list repeat the same statement once per prefix and add
 * up the affected-row counts, so an empty list runs nothing and yields 0. Overloads without a
 * database and transaction pass null for both to the fuller overload, which lets callers run the
 * same SQL inside their own transaction.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 代码明细 (SYS_CODE_DETAIL): the codes of a code type.
    /// </summary>
    public class SysCodeDetailDA : ISysCodeDetailDA
    {
        /// <summary>
        /// Every query here appends its WHERE or ORDER BY text to this base, so those fragments,
        /// and the query-list conditions, must use the alias SCD.
        /// </summary>
        private const string SQL_SELECT = "SELECT SCD.* FROM {0}SYS_CODE_DETAIL SCD";
        /// <summary>
        /// A null SYSTEM_CREATED, IS_ACTIVE or date falls back in SQL to 'N', 'Y' or the current
        /// local time, so callers may leave them unset; WH_ID and the key columns go in as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SYS_CODE_DETAIL (WH_ID, SYS_CODE_TYPE, SEQ_NO, SYS_CODE, DESCRIPTION, REMARK, SYSTEM_CREATED, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@WH_ID, @SYS_CODE_TYPE, @SEQ_NO, @SYS_CODE, @DESCRIPTION, @REMARK, COALESCE(@SYSTEM_CREATED, 'N'), COALESCE(@IS_ACTIVE, 'Y'), @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// The row is found by type and code only, so those two and WH_ID are never changed here.
        /// SEQ_NO, DESCRIPTION, REMARK and UPDATED_BY are overwritten even when null, while a null
        /// IS_ACTIVE keeps the stored flag and a null UPDATED_DATE becomes the current local time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SYS_CODE_DETAIL SET SEQ_NO = @SEQ_NO, DESCRIPTION = @DESCRIPTION, REMARK = @REMARK, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), UPDATED_BY = @UPDATED_BY, "
            + "UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE SYS_CODE_TYPE = @SYS_CODE_TYPE AND SYS_CODE = @SYS_CODE";

        public bool CheckSysCodeDetailIDUnique(string sysCode, string sysCodeType, string whLoginID)
        {
            return CheckSysCodeDetailIDUnique(null, null, sysCode, sysCodeType, whLoginID);
        }

        /// <summary>
        /// Hands a SELECT 1 for the type and code pair to DAHelper.Exists and returns its answer
        /// unchanged. Run under the caller's transaction, the check also sees rows that transaction
        /// has written but not committed.
        /// </summary>
        public bool CheckSysCodeDetailIDUnique(DataBase dataBase, DbTransaction tran, string sysCode, string sysCodeType, string whLoginID)
        {
            string sql = string.Format("SELECT 1 FROM {0}SYS_CODE_DETAIL WHERE SYS_CODE_TYPE = @TYPE AND SYS_CODE = @CODE", whLoginID);
            return DAHelper.Exists(dataBase, tran, sql, DAHelper.Param("TYPE", sysCodeType), DAHelper.Param("CODE", sysCode));
        }

        /// <summary>
        /// Removes every code of the listed types under each prefix in dataBaseID; the affected-row
        /// counts are not returned.
        /// </summary>
        public void DeleteSysCodeDetail(DataBase dataBase, DbTransaction tran, List<string> sysCodeType, List<string> dataBaseID)
        {
            foreach (string whLoginID in dataBaseID)
            {
                // A new list per prefix keeps the parameters InList adds for one statement from
                // piling onto the next statement's list.
                List<DbParameter> ps = new List<DbParameter>();
                DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SYS_CODE_DETAIL WHERE SYS_CODE_TYPE IN {1}", whLoginID, DAHelper.InList(sysCodeType, ps, "ID")), ps.ToArray());
            }
        }

        /// <summary>
        /// Deletes the codes subIDs[i] of the types mainIDs[i].
        /// </summary>
        public int DeleteSysCodeDetail(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Pairs are matched by index, so subIDs needs at least as many items as mainIDs,
                // and any extra subIDs are ignored. A shorter subIDs list makes the List indexer
                // throw ArgumentOutOfRangeException. With 2 prefixes and 3 pairs, 6 deletes run
                // and count sums the rows each one removed.
                for (int i = 0; i < mainIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SYS_CODE_DETAIL WHERE SYS_CODE_TYPE = @TYPE AND SYS_CODE = @CODE", whLoginID),
                        DAHelper.Param("TYPE", mainIDs[i]), DAHelper.Param("CODE", subIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllSysCodeDetail(string whLoginID)
        {
            // Sorted by type, then SEQ_NO, then code, so each type's codes come together in
            // sequence order.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SCD.SYS_CODE_TYPE, SCD.SEQ_NO, SCD.SYS_CODE");
        }

        public List<SysCodeDetailInfo> GetSysCodeDetailByID(string sysCodeType, string whLoginID)
        {
            return GetSysCodeDetailByID(null, null, sysCodeType, whLoginID);
        }

        public SysCodeDetailInfo GetSysCodeDetailByID(string sysCodeType, string sysCode, string whLoginID)
        {
            return GetSysCodeDetailByID(null, null, sysCodeType, sysCode, whLoginID);
        }

        public List<SysCodeDetailInfo> GetSysCodeDetailByID(DataBase dataBase, DbTransaction tran, string sysCodeType, string whLoginID)
        {
            // Codes that share a SEQ_NO within the type are ordered by SYS_CODE, so the list order
            // is stable for equal sequence numbers.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SCD.SYS_CODE_TYPE = @TYPE ORDER BY SCD.SEQ_NO, SCD.SYS_CODE";
            return DAHelper.ToList<SysCodeDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TYPE", sysCodeType)));
        }

        public SysCodeDetailInfo GetSysCodeDetailByID(DataBase dataBase, DbTransaction tran, string mainID, string subID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SCD.SYS_CODE_TYPE = @TYPE AND SCD.SYS_CODE = @CODE";
            // Looks up the row for the type and code pair, and DAHelper.First reduces the result
            // set to one SysCodeDetailInfo.
            return DAHelper.First<SysCodeDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TYPE", mainID), DAHelper.Param("CODE", subID)));
        }

        public DataSet GetSysCodeDetailByQueryList(List<string> conditionWhList, SysCodeDetailQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Each string in conditionWhList is SQL text joined into the WHERE by DAHelper.Where,
            // so it may refer to SCD. DAHelper.Page then wraps the statement using queryEntity and
            // the given sort columns.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(conditionWhList), queryEntity, "SCD.SYS_CODE_TYPE, SCD.SEQ_NO, SCD.SYS_CODE"));
        }

        public int InsertSysCodeDetail(SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID)
        {
            return ForEach(null, null, SQL_INSERT, sysCodeDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Same work as the counting overload, but inside the caller's database and transaction,
        /// and the total count is dropped.
        /// </summary>
        public void InsertSysCodeDetail(DataBase dataBase, DbTransaction tran, SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID)
        {
            ForEach(dataBase, tran, SQL_INSERT, sysCodeDetailInfo, dataBaseID);
        }

        public int UpdateSysCodeDetail(SysCodeDetailInfo sysCodeDetailInfo, List<string> dataBaseID)
        {
            return ForEach(null, null, SQL_UPDATE, sysCodeDetailInfo, dataBaseID);
        }

        /// <summary>
        /// Runs the insert or update template once for every prefix in dataBaseID and returns the
        /// summed row counts. Bind receives the raw template rather than the formatted text; the
        /// two differ only in {0}, so the @ names it sees are the same.
        /// </summary>
        private static int ForEach(DataBase dataBase, DbTransaction tran, string sql, SysCodeDetailInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info));
            }
            return count;
        }
    }
}
