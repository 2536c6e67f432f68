using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>
    /// Data access of audit definition.
    /// </summary>
    public interface IAuditDefinitionDA
    {
        /// <summary>
        /// Deletes the audit definitions of the given table and column pairs; returns the affected row count.
        /// </summary>
        int DeleteAuditDefinition(DataBase dataBase, DbTransaction tran, List<string> tableNames, List<string> colNames, string whLoginID);

        /// <summary>
        /// Gets all audit definition rows.
        /// </summary>
        DataSet GetAllAuditDefinition(string whLoginID);

        /// <summary>
        /// Returns the audit definition of the given table and column.
        /// </summary>
        AuditDefinitionInfo GetAuditDefinitionByID(string tableName, string colName, string whLoginID);

        /// <summary>
        /// Gets the audit definition rows that match the where-clause list.
        /// </summary>
        DataSet GetAuditDefinitionByQueryList(List<string> listStrWhere, AuditDefinitionQueryEntity auditDefinitionQueryEntity, string whLoginID);

        /// <summary>
        /// Gets audit definition by table name.
        /// </summary>
        List<AuditDefinitionInfo> GetAuditDefinitionByTableName(string tableName, string whLoginID);

        /// <summary>
        /// Gets audit definition by table name and action.
        /// </summary>
        DataSet GetAuditDefinitionByTableNameAndAction(DataBase dataBase, DbTransaction tran, string tableName, string auditAction, string whLoginID);

        /// <summary>
        /// Gets primary key by table name.
        /// </summary>
        DataSet GetPrimaryKeyByTableName(DataBase dataBase, DbTransaction tran, string tableName, string whLoginID);

        /// <summary>
        /// Inserts the audit definition; returns the affected row count.
        /// </summary>
        int InsertAuditDefinition(DataBase dataBase, DbTransaction tran, AuditDefinitionInfo auditDefinitionInfo, string whLoginID);

        /// <summary>
        /// Updates the audit definition.
        /// </summary>
        int UpdateAuditDefinition(DataBase dataBase, DbTransaction tran, AuditDefinitionInfo auditDefinitionInfo, string whLoginID);
    }
}
