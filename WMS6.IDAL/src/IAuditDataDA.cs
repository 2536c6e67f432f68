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
    /// Data access of audit data.
    /// </summary>
    public interface IAuditDataDA
    {
        /// <summary>
        /// Returns all audit data rows.
        /// </summary>
        DataSet GetAllAuditData(string whLoginID);

        /// <summary>
        /// Gets the audit data rows that match the where-clause list.
        /// </summary>
        DataSet GetAuditDataByQueryList(List<string> queryStrList, AuditDataQueryEntity auditDataQueryEntity, string whLoginID);

        /// <summary>
        /// Inserts the audit data.
        /// </summary>
        void InsertAuditData(DataBase dataBase, DbTransaction tran, AuditDataInfo auditDataInfo, string whLoginID);
    }
}
