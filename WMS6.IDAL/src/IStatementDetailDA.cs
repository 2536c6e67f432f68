using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for statement detail.</summary>
    public interface IStatementDetailDA
    {
        /// <summary>Deletes statement detail.</summary>
        int DeleteStatementDetail(string statementID, List<string> ids, string whLoginID);

        /// <summary>Deletes statement detail.</summary>
        int DeleteStatementDetail(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID);

        /// <summary>Gets all statement detail records.</summary>
        DataSet GetAllStatementDetail(string whLoginID);

        /// <summary>Gets statement detail by ID.</summary>
        StatementDetailInfo GetStatementDetailByID(string statementID, string lineID, string whLoginID);

        /// <summary>Gets statement detail by ID.</summary>
        StatementDetailInfo GetStatementDetailByID(DataBase dataBase, DbTransaction tran, string statementID, string lineID, string whLoginID);

        /// <summary>Gets statement detail by ID.</summary>
        List<StatementDetailInfo> GetStatementDetailByID(string id, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets statement detail by ID.</summary>
        List<StatementDetailInfo> GetStatementDetailByID(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts statement detail.</summary>
        int InsertStatementDetail(DataBase dataBase, DbTransaction tran, StatementDetailInfo statementDetailInfo, string whLoginID);

        /// <summary>Updates statement detail.</summary>
        int UpdateStatementDetail(DataBase dataBase, DbTransaction tran, StatementDetailInfo statementDetailInfo, string whLoginID);

        /// <summary>Updates statement detail received.</summary>
        int UpdateStatementDetailReceived(StatementDetailInfo statementDetailInfo, string whLoginID);
    }
}
