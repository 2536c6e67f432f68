/*
 * Writes one OPERATION_LOG row into the table named by ConstUtils.CONST_GLOBAL_TABLE, not under a
 * per-warehouse prefix.
 */
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 操作日志 (sysadm.OPERATION_LOG): who did what, in which warehouse (WH_ID).
    /// </summary>
    public class OperationLogDA : IOperationLogDA
    {
        public void InsertOperationLog(OperationLogInfo operationLog)
        {
            // LOG_DATE falls back to LOCALTIMESTAMP when the entity gives none, and no transaction
            // is passed.
            const string sql = "INSERT INTO " + ConstUtils.CONST_GLOBAL_TABLE + "OPERATION_LOG (WH_ID, USER_ID, LOG_DATE, OPERATION_DESCR, UDF1, UDF2, UDF3, UDF4, UDF5) "
                + "VALUES (@WH_ID, @USER_ID, COALESCE(@LOG_DATE, LOCALTIMESTAMP), @OPERATION_DESCR, @UDF1, @UDF2, @UDF3, @UDF4, @UDF5)";
            DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, operationLog));
        }
    }
}
