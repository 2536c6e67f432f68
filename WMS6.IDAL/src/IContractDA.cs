using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for contract.</summary>
    public interface IContractDA
    {
        /// <summary>Audit contract by contract id.</summary>
        int AuditContractByContractID(DataBase dataBase, DbTransaction tran, string contractID, string audit, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Checks whether the contract ID already exists.</summary>
        bool CheckContractIDUnique(DataBase dataBase, DbTransaction tran, string contractID, string whLoginID);

        /// <summary>Deletes contract.</summary>
        int DeleteContract(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Gets all contract records.</summary>
        DataSet GetAllContract(string whLoginID);

        /// <summary>Gets contract by ID.</summary>
        ContractInfo GetContractByID(string id, string whLoginID);

        /// <summary>Gets contract by ID.</summary>
        ContractInfo GetContractByID(DataBase dataBase, DbTransaction tran, string contractID, string whLoginID);

        /// <summary>Gets contract by owner ID.</summary>
        ContractInfo GetContractByOwnerID(string ownerID, string isActive, string whLoginID);

        /// <summary>Gets the contract records matching the query conditions.</summary>
        DataSet GetContractByQueryList(List<string> sqlParamList, ContractQueryEntity contractQueryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts contract.</summary>
        int InsertContract(DataBase dataBase, DbTransaction tran, ContractInfo contractInfo, string whLoginID);

        /// <summary>Updates contract.</summary>
        int UpdateContract(DataBase dataBase, DbTransaction tran, ContractInfo contractInfo, string whLoginID);
    }
}
