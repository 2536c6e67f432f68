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
    /// Data access of domain.
    /// </summary>
    public interface IDomainDA
    {
        /// <summary>
        /// Checks whether the domain with this ID already exists.
        /// </summary>
        bool CheckDomainIDUnique(DataBase dataBase, DbTransaction tran, string domainID, string whLoginID);

        /// <summary>
        /// Deletes the domain.
        /// </summary>
        int DeleteDomain(DataBase dataBase, DbTransaction tran, List<string> domainIDS, List<string> dataBaseID);

        /// <summary>
        /// Gets all domain rows.
        /// </summary>
        DataSet GetAllDomain(string whLoginID);

        /// <summary>
        /// Gets the domain by its ID.
        /// </summary>
        DomainInfo GetDomainByID(string domainID, string whLoginID);

        /// <summary>
        /// Gets the domain by its ID.
        /// </summary>
        DomainInfo GetDomainByID(DataBase dataBase, DbTransaction tran, string domainID, string whLoginID);

        /// <summary>
        /// Inserts the domain.
        /// </summary>
        int InsertDomain(DataBase dataBase, DbTransaction tran, DomainInfo domainInfo, List<string> dataBaseID);

        /// <summary>
        /// Updates the domain.
        /// </summary>
        int UpdateDomain(DataBase dataBase, DbTransaction tran, DomainInfo domainInfo, List<string> dataBaseID);
    }
}
