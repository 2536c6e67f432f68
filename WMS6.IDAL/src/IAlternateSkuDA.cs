using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for alternate SKU.</summary>
    public interface IAlternateSkuDA
    {
        /// <summary>Returns true when the alternate SKU ID already exists.</summary>
        bool CheckAlternateSkuIDUnique(string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID);

        /// <summary>Returns true when the alternate SKU ID already exists.</summary>
        bool CheckAlternateSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID);

        /// <summary>Deletes the alternate SKU rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteAlternateSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID);

        /// <summary>Deletes the alternate SKU rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteAlternateSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> alternateSkuIDs, List<string> dataBaseID);

        /// <summary>Returns all alternate SKU rows.</summary>
        DataSet GetAllAlternateSku(string whLoginID);

        /// <summary>Returns the alternate SKU with the given ID.</summary>
        AlternateSkuInfo GetAlternateSkuByID(string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID);

        /// <summary>Returns the alternate SKU with the given ID.</summary>
        AlternateSkuInfo GetAlternateSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string altSkuID, string vendorID, string whLoginID);

        /// <summary>Returns the alternate SKU rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetAlternateSkuByQueryList(List<string> sqlWhere, AlternateSkuQueryEntity queryEntity, string whLoginID);

        /// <summary>Returns the alternate SKU list of the given ID.</summary>
        List<AlternateSkuInfo> GetAlternateSkuListByID(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the alternate SKU list of the given ID.</summary>
        List<AlternateSkuInfo> GetAlternateSkuListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Inserts the alternate SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertAlternateSku(AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID);

        /// <summary>Inserts the alternate SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertAlternateSku(DataBase dataBase, DbTransaction tran, AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID);

        /// <summary>Updates the alternate SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateAlternateSku(AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID);

        /// <summary>Updates the alternate SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateAlternateSku(DataBase dataBase, DbTransaction tran, AlternateSkuInfo alternateSkuInfo, List<string> dataBaseID);
    }
}
