using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for general ledger detail.</summary>
    public interface IGeneralLedgerDetailDA
    {
        /// <summary>Checks general ledger detail ID by subject ID.</summary>
        DataSet CheckGeneralLedgerDetailIDBySubjectID(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Deletes general ledger detail.</summary>
        int DeleteGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> subId, string whLoginID);

        /// <summary>Deletes general ledger detail.</summary>
        int DeleteGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, string id, string whLoginID);

        /// <summary>Gets all general ledger detail records.</summary>
        DataSet GetAllGeneralLedgerDetail(string whLoginID);

        /// <summary>Gets general ledger detail by ID.</summary>
        GeneralLedgerDetailInfo GetGeneralLedgerDetailByID(string mainID, int subID, string whLoginID);

        /// <summary>Gets general ledger detail by ID.</summary>
        GeneralLedgerDetailInfo GetGeneralLedgerDetailByID(DataBase dataBase, DbTransaction tran, string generalLedgerID, int lineID, string whLoginID);

        /// <summary>Gets general ledger detail by ID.</summary>
        List<GeneralLedgerDetailInfo> GetGeneralLedgerDetailByID(string id, string whLoginID);

        /// <summary>Returns the general ledger detail rows that match the where-clause list.</summary>
        DataSet GetGeneralLedgerDetailByQueryList(List<string> queryList, GeneralLedgerQueryEntity generalLedgerQueryEntity, string whLoginID);

        /// <summary>Inserts general ledger detail.</summary>
        int InsertGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID);

        /// <summary>Inserts general ledger detail.</summary>
        int InsertGeneralLedgerDetail(GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID);

        /// <summary>Updates general ledger detail.</summary>
        int UpdateGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID);
    }
}
