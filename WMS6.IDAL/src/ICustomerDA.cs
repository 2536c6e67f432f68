using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for customer.</summary>
    public interface ICustomerDA
    {
        /// <summary>Returns true when the current user may use the given customer.</summary>
        bool CheckAuthorizationCustomerIDUserID(string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the current user may use the given customer.</summary>
        bool CheckAuthorizationCustomerIDUserID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the current user may use the given customer.</summary>
        bool CheckAuthorizationCustomerIDUserID(DbConnection conn, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns true when the customer ID already exists.</summary>
        bool CheckCustomerIDUnique(string customerID, string whLoginID);

        /// <summary>Returns true when the customer ID already exists.</summary>
        bool CheckCustomerIDUnique(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID);

        /// <summary>Returns true when the customer ID already exists.</summary>
        bool CheckCustomerIDUnique(DbConnection conn, DbTransaction tran, string customerID, string whLoginID);

        /// <summary>Deletes the customer rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteCustomer(DataBase dataBase, DbTransaction tran, List<string> customerIDs, List<string> dataBaseID);

        /// <summary>Returns all customer rows.</summary>
        DataSet GetAllCustomer(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the customer with the given ID.</summary>
        CustomerInfo GetCustomerByID(string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the customer with the given ID.</summary>
        CustomerInfo GetCustomerByID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the customer rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetCustomerByQueryList(List<string> sqlWhere, CustomerQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the customer with the given ID for the web service.</summary>
        CustomerInfo GetCustomerWebServiceByID(DataBase dataBase, DbTransaction tran, string customerID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the customer in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertCustomer(DataBase dataBase, DbTransaction tran, CustomerInfo customerInfo, List<string> dataBaseID);

        /// <summary>Updates the customer in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateCustomer(DataBase dataBase, DbTransaction tran, CustomerInfo customerInfo, List<string> dataBaseID);
    }
}
