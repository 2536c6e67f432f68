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
    /// Data access for outbound validation.
    /// </summary>
    public interface IOutboundValidationDA
    {
        /// <summary>
        /// Deletes outbound validation (in the given transaction).
        /// </summary>
        int DeleteOutboundValidation(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>
        /// Gets all outbound validation records.
        /// </summary>
        DataSet GetAllOutboundValidation(string whLoginID);

        /// <summary>
        /// Gets outbound validation by ID.
        /// </summary>
        OutboundValidationInfo GetOutboundValidationByID(string id, string whLoginID);

        /// <summary>
        /// Gets the outbound validation records matching the query conditions.
        /// </summary>
        DataSet GetOutboundValidationByQueryList(List<string> queryInfo, OutboundValidationQueryEntity outboundInfoQuery, string whLoginID);

        /// <summary>
        /// Inserts outbound validation (in the given transaction).
        /// </summary>
        int InsertOutboundValidation(DataBase dataBase, DbTransaction tran, OutboundValidationInfo outboundValidationInfo, string whLoginID);

        /// <summary>
        /// Updates outbound validation (in the given transaction).
        /// </summary>
        int UpdateOutboundValidation(DataBase dataBase, DbTransaction tran, OutboundValidationInfo outboundValidationInfo, string whLoginID);
    }
}
