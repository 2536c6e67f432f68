using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for general ledger.</summary>
    public interface IGeneralLedgerDA
    {
        /// <summary>Checks whether the general ledger ID already exists.</summary>
        bool CheckGeneralLedgerIDUnique(DataBase dataBase, DbTransaction tran, string generalLedgerID, string whLoginID);

        /// <summary>Deletes general ledger.</summary>
        int DeleteGeneralLedger(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all general ledger records.</summary>
        DataSet GetAllGeneralLedger(string whLoginID);

        /// <summary>Gets general ledger by ID.</summary>
        GeneralLedgerInfo GetGeneralLedgerByID(DataBase dataBase, DbTransaction tran, string generalLedgerID, string whLoginID);

        /// <summary>Gets general ledger by ID.</summary>
        GeneralLedgerInfo GetGeneralLedgerByID(string id, string whLoginID);

        /// <summary>Gets the general ledger records matching the query conditions.</summary>
        DataSet GetGeneralLedgerByQueryList(List<string> queryList, GeneralLedgerQueryEntity generalLedgerQueryEntity, string whLoginID);

        /// <summary>Inserts general ledger.</summary>
        int InsertGeneralLedger(DataBase dataBase, DbTransaction tran, GeneralLedgerInfo generalLedgerInfo, string whLoginID);

        /// <summary>Updates general ledger.</summary>
        int UpdateGeneralLedger(DataBase dataBase, DbTransaction tran, GeneralLedgerInfo generalLedgerInfo, string whLoginID);
    }
}
