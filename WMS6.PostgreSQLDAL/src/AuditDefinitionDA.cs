/*
 * Maintains AUDIT_DEFINITION rows, keyed by table and column name, which say which columns are
 * audited for each action and whether a column is part of the primary key. Each read builds on
 * SQL_SELECT, so listing, paging, lookup by key, by table, by action and for key columns all
 * return the computed MAPPING_NAME. The action and primary-key queries take the caller's DataBase
 * and transaction, so they can run in the same unit of work that writes audit data. Inserts,
 * updates and deletes also run in the caller's transaction.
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
    /// 审计定义 (AUDIT_DEFINITION): which columns of a table are audited for which action.
    /// MAPPING_NAME is the column name without underscores, which AuditDataBLL matches with the
    /// entity's property names ignoring case (UOM_ID and UomID).
    /// </summary>
    public class AuditDefinitionDA : IAuditDefinitionDA
    {
        private const string SQL_SELECT = "SELECT AD.*, REPLACE(AD.COL_NAME, '_', '') AS MAPPING_NAME FROM {0}AUDIT_DEFINITION AD";
        /// <summary>
        /// Null flags fall back inside the database: IS_PRIMARY becomes N and the three action
        /// flags become Y. A definition inserted with only table, column and type is therefore
        /// audited for insert, update and delete, and it is not a key column.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}AUDIT_DEFINITION (TABLE_NAME, COL_NAME, IS_PRIMARY, COL_TYPE, FOR_INSERT, FOR_UPDATE, FOR_DELETE) VALUES (@TABLE_NAME, @COL_NAME, COALESCE(@IS_PRIMARY, 'N'), @COL_TYPE, COALESCE(@FOR_INSERT, 'Y'), COALESCE(@FOR_UPDATE, 'Y'), COALESCE(@FOR_DELETE, 'Y'))";
        /// <summary>
        /// The update overwrites all four flags and COL_TYPE with the entity's values and applies
        /// no defaults. TABLE_NAME and COL_NAME only locate the row, so they cannot be changed
        /// here.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}AUDIT_DEFINITION SET IS_PRIMARY = @IS_PRIMARY, COL_TYPE = @COL_TYPE, FOR_INSERT = @FOR_INSERT, FOR_UPDATE = @FOR_UPDATE, FOR_DELETE = @FOR_DELETE WHERE TABLE_NAME = @TABLE_NAME AND COL_NAME = @COL_NAME";

        public int DeleteAuditDefinition(DataBase dataBase, DbTransaction tran, List<string> tableNames, List<string> colNames, string whLoginID)
        {
            int count = 0;
            // tableNames and colNames are paired by index, so step i deletes the definition for
            // tableNames[i] and colNames[i]. colNames needs at least as many entries as
            // tableNames, or the indexer throws ArgumentOutOfRangeException; any extra colNames
            // are ignored.
            for (int i = 0; i < tableNames.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}AUDIT_DEFINITION WHERE TABLE_NAME = @TABLE_NAME AND COL_NAME = @COL_NAME", whLoginID),
                    DAHelper.Param("TABLE_NAME", tableNames[i]), DAHelper.Param("COL_NAME", colNames[i]));
            }
            return count;
        }

        public DataSet GetAllAuditDefinition(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AD.TABLE_NAME, AD.COL_NAME");
        }

        public AuditDefinitionInfo GetAuditDefinitionByID(string tableName, string colName, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AD.TABLE_NAME = @TABLE_NAME AND AD.COL_NAME = @COL_NAME";
            return DAHelper.First<AuditDefinitionInfo>(DAHelper.Query(sql, DAHelper.Param("TABLE_NAME", tableName), DAHelper.Param("COL_NAME", colName)));
        }

        public DataSet GetAuditDefinitionByQueryList(List<string> listStrWhere, AuditDefinitionQueryEntity auditDefinitionQueryEntity, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(listStrWhere);
            return DAHelper.Query(DAHelper.Page(sql, auditDefinitionQueryEntity, "AD.TABLE_NAME, AD.COL_NAME"));
        }

        public List<AuditDefinitionInfo> GetAuditDefinitionByTableName(string tableName, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AD.TABLE_NAME = @TABLE_NAME ORDER BY AD.COL_NAME";
            return DAHelper.ToList<AuditDefinitionInfo>(DAHelper.Query(sql, DAHelper.Param("TABLE_NAME", tableName)));
        }

        /// <summary>
        /// The columns audited for the action (Insert, Update or Delete).
        /// </summary>
        public DataSet GetAuditDefinitionByTableNameAndAction(DataBase dataBase, DbTransaction tran, string tableName, string auditAction, string whLoginID)
        {
            // UPPER makes the action case-insensitive, so update or Update both select FOR_UPDATE.
            // Any other action leaves the CASE unmatched, which yields NULL. NULL = 'Y' is never
            // true, so no rows come back.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AD.TABLE_NAME = @TABLE_NAME AND CASE UPPER(@ACTION) WHEN 'INSERT' THEN AD.FOR_INSERT WHEN 'UPDATE' THEN AD.FOR_UPDATE WHEN 'DELETE' THEN AD.FOR_DELETE END = 'Y' ORDER BY AD.COL_NAME";
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TABLE_NAME", tableName), DAHelper.Param("ACTION", auditAction));
        }

        public DataSet GetPrimaryKeyByTableName(DataBase dataBase, DbTransaction tran, string tableName, string whLoginID)
        {
            // Key columns come back in ROW_ID order, not by column name as in the other reads.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AD.TABLE_NAME = @TABLE_NAME AND AD.IS_PRIMARY = 'Y' ORDER BY AD.ROW_ID";
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TABLE_NAME", tableName));
        }

        public int InsertAuditDefinition(DataBase dataBase, DbTransaction tran, AuditDefinitionInfo auditDefinitionInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, auditDefinitionInfo));
        }

        public int UpdateAuditDefinition(DataBase dataBase, DbTransaction tran, AuditDefinitionInfo auditDefinitionInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, auditDefinitionInfo));
        }
    }
}
