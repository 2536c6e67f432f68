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
    /// Data access of edi log.
    /// </summary>
    public interface IEdiLogDA
    {
        /// <summary>
        /// Deletes the edi log.
        /// </summary>
        int DeleteEdiLog(DataBase dataBase, DbTransaction tran, List<string> IDS);

        /// <summary>
        /// Gets all edi log rows.
        /// </summary>
        DataSet GetAllEdiLog();

        /// <summary>
        /// Gets the edi log by its ID.
        /// </summary>
        EdiLogInfo GetEdiLogByID(string id);

        /// <summary>
        /// Gets the edi log rows that match the where-clause list.
        /// </summary>
        DataSet GetEdiLogByQueryList(List<string> sqlWhere, EdiLogQueryEntity ediLogQueryEntity);

        /// <summary>
        /// Inserts the edi log.
        /// </summary>
        int InsertEdiLog(DataBase dataBase, DbTransaction tran, EdiLogInfo ediLogInfo);

        /// <summary>
        /// Inserts the EDI logs.
        /// </summary>
        void InsertEdiLogs(List<EdiLogInfo> ediLogInfoLists);

        /// <summary>
        /// Inserts the EDI logs.
        /// </summary>
        int InsertEdiLogs(DataBase dataBase, DbTransaction tran, List<EdiLogInfo> ediLogInfos);

        /// <summary>
        /// Updates the edi log.
        /// </summary>
        int UpdateEdiLog(DataBase dataBase, DbTransaction tran, EdiLogInfo ediLogInfo);
    }
}
