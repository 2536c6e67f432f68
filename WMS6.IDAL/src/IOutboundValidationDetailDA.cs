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
    /// Data access for outbound validation detail.
    /// </summary>
    public interface IOutboundValidationDetailDA
    {
        /// <summary>
        /// Deletes outbound validation detail (in the given transaction).
        /// </summary>
        int DeleteOutboundValidationDetail(DataBase dataBase, DbTransaction tran, string id, List<string> lineID, string whLoginID);

        /// <summary>
        /// Deletes outbound validation detail (in the given transaction).
        /// </summary>
        int DeleteOutboundValidationDetail(DataBase dataBase, DbTransaction tran, string outboundValidationID, string whLoginID);

        /// <summary>
        /// Gets all outbound validation detail records.
        /// </summary>
        DataSet GetAllOutboundValidationDetail(string whLoginID);

        /// <summary>
        /// Gets outbound validation detail by ID.
        /// </summary>
        OutboundValidationDetailInfo GetOutboundValidationDetailByID(string id, string lineID, string whLoginID);

        /// <summary>
        /// Gets outbound validation detail by list.
        /// </summary>
        List<OutboundValidationDetailInfo> GetOutboundValidationDetailByList(string id, string whLoginID);

        /// <summary>
        /// Gets the outbound validation detail records matching the query conditions.
        /// </summary>
        DataSet GetOutboundValidationDetailByQueryList(List<string> queryDetailParams, OutboundValidationDetailQueryEntity outboundValiddetailQuery, string whLoginID);

        /// <summary>
        /// Inserts outbound validation detail.
        /// </summary>
        int InsertOutboundValidationDetail(OutboundValidationDetailInfo outboundValidationDetailInfo, string whLoginID);

        /// <summary>
        /// Updates outbound validation detail.
        /// </summary>
        int UpdateOutboundValidationDetail(OutboundValidationDetailInfo outboundValidationDetailInfo, string whLoginID);
    }
}
