/*
 * Logs EDI results in the single table sysadm.EDI_LOG, which takes no whLoginID prefix. Each
 * insert is its own statement through InsertEdiLog. The list overloads add up the counts, and the
 * overload without a transaction discards the count. Lookups and deletes compare ROW_ID as text,
 * while updates match on USER_ID and LOG_DATE.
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
    /// EDI 日志 (EDI_LOG) in the global schema sysadm. EdiLogInfo has no key member, so a row's ID is
    /// its ROW_ID, and an update finds the row by user and log date.
    /// </summary>
    public class EdiLogDA : IEdiLogDA
    {
        private const string SQL_SELECT = "SELECT EL.* FROM sysadm.EDI_LOG EL";
        /// <summary>
        /// A null LOG_DATE is stored as the database's current time.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO sysadm.EDI_LOG (IS_SUCCESS, LOG_DATE, LOG_DESCR, UDF1, UDF2, UDF3, UDF4, USER_ID, WH_ID) VALUES (@IS_SUCCESS, COALESCE(@LOG_DATE, LOCALTIMESTAMP), @LOG_DESCR, @UDF1, @UDF2, @UDF3, @UDF4, @USER_ID, @WH_ID)";
        /// <summary>
        /// USER_ID and LOG_DATE form the match, so this statement changes neither of them. Every
        /// row with the same pair is updated, and a null LOG_DATE matches no row because = NULL is
        /// never true in SQL.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE sysadm.EDI_LOG SET IS_SUCCESS = @IS_SUCCESS, LOG_DESCR = @LOG_DESCR, UDF1 = @UDF1, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, WH_ID = @WH_ID WHERE USER_ID = @USER_ID AND LOG_DATE = @LOG_DATE";

        public int DeleteEdiLog(DataBase dataBase, DbTransaction tran, List<string> IDS)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // ROW_ID is cast to text to compare with the string IDs: '42' matches ROW_ID 42, but
            // '042' or ' 42' does not.
            return DAHelper.Execute(dataBase, tran, "DELETE FROM sysadm.EDI_LOG WHERE CAST(ROW_ID AS VARCHAR) IN " + DAHelper.InList(IDS, ps, "ID"), ps.ToArray());
        }

        public DataSet GetAllEdiLog()
        {
            // Newest entries come first, and ROW_ID breaks ties between entries logged at the same
            // time.
            return DAHelper.Query(SQL_SELECT + " ORDER BY EL.LOG_DATE DESC, EL.ROW_ID DESC");
        }

        public EdiLogInfo GetEdiLogByID(string id)
        {
            return DAHelper.First<EdiLogInfo>(DAHelper.Query(SQL_SELECT + " WHERE CAST(EL.ROW_ID AS VARCHAR) = @ROW_ID", DAHelper.Param("ROW_ID", id)));
        }

        public DataSet GetEdiLogByQueryList(List<string> sqlWhere, EdiLogQueryEntity ediLogQueryEntity)
        {
            return DAHelper.Query(DAHelper.Page(SQL_SELECT + DAHelper.Where(sqlWhere), ediLogQueryEntity, "EL.LOG_DATE DESC, EL.ROW_ID DESC"));
        }

        public int InsertEdiLog(DataBase dataBase, DbTransaction tran, EdiLogInfo ediLogInfo)
        {
            return DAHelper.Execute(dataBase, tran, SQL_INSERT, DAHelper.Bind(SQL_INSERT, ediLogInfo));
        }

        public void InsertEdiLogs(List<EdiLogInfo> ediLogInfoLists)
        {
            InsertEdiLogs(null, null, ediLogInfoLists);
        }

        public int InsertEdiLogs(DataBase dataBase, DbTransaction tran, List<EdiLogInfo> ediLogInfos)
        {
            int count = 0;
            // A null list is treated as empty and returns 0. With a transaction given, every
            // insert runs inside it.
            foreach (EdiLogInfo ediLogInfo in ediLogInfos ?? new List<EdiLogInfo>())
            {
                count += InsertEdiLog(dataBase, tran, ediLogInfo);
            }
            return count;
        }

        public int UpdateEdiLog(DataBase dataBase, DbTransaction tran, EdiLogInfo ediLogInfo)
        {
            return DAHelper.Execute(dataBase, tran, SQL_UPDATE, DAHelper.Bind(SQL_UPDATE, ediLogInfo));
        }
    }
}
