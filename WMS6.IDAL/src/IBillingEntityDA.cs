using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for billing entity.</summary>
    public interface IBillingEntityDA
    {
        /// <summary>Returns true when the current user may use the given billing entity.</summary>
        bool CheckAuthorizationBillingEntityUserID(string billingEntityID, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Returns true when the current user may use the given billing entity.</summary>
        bool CheckAuthorizationBillingEntityUserID(DataBase dataBase, DbTransaction tran, string billingEntityID, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Returns true when the current user may use the given billing entity.</summary>
        bool CheckAuthorizationBillingEntityUserID(DbConnection conn, DbTransaction tran, string billingEntityID, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Returns true when the billing entity ID already exists.</summary>
        bool CheckBillingEntityIDUnique(string billingEntityID, string whLoginID);

        /// <summary>Returns true when the billing entity ID already exists.</summary>
        bool CheckBillingEntityIDUnique(DataBase dataBase, DbTransaction tran, string billingEntityID, string whLoginID);

        /// <summary>Returns true when the billing entity ID already exists.</summary>
        bool CheckBillingEntityIDUnique(DbConnection conn, DbTransaction tran, string billingEntityID, string whLoginID);

        /// <summary>Deletes the billing entity rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteBillingEntity(List<string> billingEntityIDs, List<string> dataBaseID);

        /// <summary>Returns all billing entity rows.</summary>
        DataSet GetAllBillingEntity(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the billing entity with the given ID.</summary>
        BillingEntityInfo GetBillingEntityByID(string billingEntityID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the billing entity with the given ID.</summary>
        BillingEntityInfo GetBillingEntityByID(DataBase dataBase, DbTransaction tran, string billingEntityID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the billing entity rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetBillingEntityByQueryList(List<string> sqlWhere, BillingEntityQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the billing entity in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertBillingEntity(DataBase dataBase, DbTransaction tran, BillingEntityInfo billingEntityInfo, List<string> dataBaseID);

        /// <summary>Updates the billing entity in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateBillingEntity(DataBase dataBase, DbTransaction tran, BillingEntityInfo billingEntityInfo, List<string> dataBaseID);
    }
}
