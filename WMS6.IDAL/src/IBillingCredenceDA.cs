using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for billing credence.</summary>
    public interface IBillingCredenceDA
    {
        /// <summary>Checks billing credence by type and ID.</summary>
        bool CheckBillingCredenceByTypeAndID(DataBase dataBase, DbTransaction tran, string docType, string docID, string credenceType, string whLoginID);

        /// <summary>Checks billing credence statement by type and ID.</summary>
        bool CheckBillingCredenceStatementByTypeAndID(DataBase dataBase, DbTransaction tran, string billingObjectID, string credenceType, string docID, string isStatement, string docType, string whLoginID);

        /// <summary>Gets all billing credence records.</summary>
        DataSet GetAllBillingCredence(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing credence by ID.</summary>
        BillingCredenceInfo GetBillingCredenceByID(DataBase dataBase, DbTransaction tran, string billingCredenceID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the billing credence records matching the query conditions.</summary>
        DataSet GetBillingCredenceByQueryList(List<string> sqlParamList, BillingCredenceQueryEntity billingCredenceQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing credence by statement ID.</summary>
        DataSet GetBillingCredenceByStatementID(string statementID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets the billing credence group records matching the query conditions.</summary>
        DataSet GetBillingCredenceGroupByQueryList(List<string> sqlParamList, BillingCredenceQueryEntity billingCredenceQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing credence list by condition.</summary>
        List<BillingCredenceInfo> GetBillingCredenceListByCondition(BillingCredenceInfo billingCredenceInfo, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Gets billing credence list by where.</summary>
        List<BillingCredenceInfo> GetBillingCredenceListByWhere(DataBase dataBase, DbTransaction tran, string sqlParam, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts billing credence.</summary>
        int InsertBillingCredence(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID);

        /// <summary>Inserts billing credence.</summary>
        int InsertBillingCredence(DataBase dataBase, DbTransaction tran, List<BillingCredenceInfo> billingCredenceInfos, string whLoginID);

        /// <summary>Updates billing credence by print.</summary>
        int UpdateBillingCredenceByPrint(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID);

        /// <summary>Updates billing credence by statement.</summary>
        int UpdateBillingCredenceByStatement(DataBase dataBase, DbTransaction tran, BillingCredenceInfo billingCredenceInfo, List<string> dataBaseID);
    }
}
