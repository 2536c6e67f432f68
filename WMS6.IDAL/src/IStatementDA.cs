using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for statement.</summary>
    public interface IStatementDA
    {
        /// <summary>Checks whether the statement ID already exists.</summary>
        bool CheckStatementIDUnique(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID);

        /// <summary>Deletes statement.</summary>
        int DeleteStatement(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all statement records.</summary>
        DataSet GetAllStatement(string whLoginID);

        /// <summary>Gets statement by ID.</summary>
        StatementInfo GetStatementByID(string id, string whLoginID);

        /// <summary>Gets statement by ID.</summary>
        StatementInfo GetStatementByID(DataBase dataBase, DbTransaction tran, string statementID, string whLoginID);

        /// <summary>Gets the statement records matching the query conditions.</summary>
        DataSet GetStatementByQueryList(List<string> conditionList, StatementQueryEntity statementQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts statement.</summary>
        int InsertStatement(DataBase dataBase, DbTransaction tran, StatementInfo statementInfo, string whLoginID);

        /// <summary>Updates statement.</summary>
        int UpdateStatement(DataBase dataBase, DbTransaction tran, StatementInfo statementInfo, string whLoginID);
    }
}
