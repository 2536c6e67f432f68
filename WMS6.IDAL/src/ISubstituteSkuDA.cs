using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for substitute SKU.</summary>
    public interface ISubstituteSkuDA
    {
        /// <summary>Returns true when the substitute SKU ID already exists.</summary>
        bool CheckSubstituteSkuIDUnique(string ownerID, string skuID, string substituteSkuID, string whLoginID);

        /// <summary>Returns true when the substitute SKU ID already exists.</summary>
        bool CheckSubstituteSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string substituteSkuID, string whLoginID);

        /// <summary>Deletes the substitute SKU rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteSubstituteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID);

        /// <summary>Deletes the substitute SKU rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteSubstituteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> substituteSkuIDs, List<string> dataBaseID);

        /// <summary>Returns all substitute SKU rows.</summary>
        DataSet GetAllSubstituteSku(string whLoginID);

        /// <summary>Returns the substitute SKU with the given ID.</summary>
        SubstituteSkuInfo GetSubstituteSkuByID(string ownerID, string skuID, string substituteSkuID, string whLoginID);

        /// <summary>Returns the substitute SKU with the given ID.</summary>
        SubstituteSkuInfo GetSubstituteSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string substituteSkuID, string whLoginID);

        /// <summary>Returns the substitute SKU rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetSubstituteSkuByQueryList(List<string> sqlWhere, SubstituteSkuQueryEntity queryEntity, string whLoginID);

        /// <summary>Returns the substitute SKU list of the given ID.</summary>
        List<SubstituteSkuInfo> GetSubstituteSkuListByID(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the substitute SKU list of the given ID.</summary>
        List<SubstituteSkuInfo> GetSubstituteSkuListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Inserts the substitute SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertSubstituteSku(SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID);

        /// <summary>Inserts the substitute SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertSubstituteSku(DataBase dataBase, DbTransaction tran, SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID);

        /// <summary>Updates the substitute SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateSubstituteSku(SubstituteSkuInfo substituteSkuInfo, List<string> dataBaseID);
    }
}
