/*
 * Reads and writes the AUDIT_DATA table, whose name is prefixed with the whLoginID text that each
 * method receives. Reads return a DataSet newest first, by CREATED_DATE and then ROW_ID
 * descending, either as the whole table or filtered and paged through DAHelper. InsertAuditData
 * writes one change record inside the caller's database and transaction.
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
    /// 审计数据 (AUDIT_DATA)
    /// </summary>
    public class AuditDataDA : IAuditDataDA
    {
        private const string SQL_SELECT = "SELECT ADA.* FROM {0}AUDIT_DATA ADA";

        public DataSet GetAllAuditData(string whLoginID)
        {
            // ROW_ID breaks ties among rows that share the same CREATED_DATE, and the paged read
            // uses the same two-key order.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ADA.CREATED_DATE DESC, ADA.ROW_ID DESC");
        }

        public DataSet GetAuditDataByQueryList(List<string> queryStrList, AuditDataQueryEntity auditDataQueryEntity, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryStrList);
            return DAHelper.Query(DAHelper.Page(sql, auditDataQueryEntity, "ADA.CREATED_DATE DESC, ADA.ROW_ID DESC"));
        }

        public void InsertAuditData(DataBase dataBase, DbTransaction tran, AuditDataInfo auditDataInfo, string whLoginID)
        {
            // CREATED_DATE is bound from the entity instead of the database clock, so the caller
            // has to set it before inserting.
            string sql = string.Format("INSERT INTO {0}AUDIT_DATA (TABLE_NAME, COL_NAME, PRIMARY_KEY, ACTION, OLD_VALUE, NEW_VALUE, CREATED_BY, CREATED_DATE) VALUES (@TABLE_NAME, @COL_NAME, @PRIMARY_KEY, @ACTION, @OLD_VALUE, @NEW_VALUE, @CREATED_BY, @CREATED_DATE)", whLoginID);
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, auditDataInfo));
        }
    }
}
