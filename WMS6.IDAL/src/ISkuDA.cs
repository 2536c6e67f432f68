using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for SKU.</summary>
    public interface ISkuDA
    {
        /// <summary>Returns the SKU rows that use the given item number.</summary>
        DataSet CheckSkuIDByItemNoID(DataBase dataBase, DbTransaction tran, string itemNoID, string whLoginID);

        /// <summary>Returns true when the SKU ID already exists.</summary>
        bool CheckSkuIDUnique(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns true when the SKU ID already exists.</summary>
        bool CheckSkuIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Deletes the SKU rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteSku(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID);

        /// <summary>Returns all SKU rows.</summary>
        DataSet GetAllSku(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the SKU with the given barcode.</summary>
        SkuInfo GetSkuByBarcode(string barcode, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the SKU with the given ID.</summary>
        SkuInfo GetSkuByID(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the SKU with the given ID.</summary>
        SkuInfo GetSkuByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the SKU with the given ID.</summary>
        SkuInfo GetSkuByID(DbConnection conn, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the SKU rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetSkuByQueryList(List<string> sqlWhere, SkuQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the SKUs of the owner with the given barcode.</summary>
        List<SkuInfo> GetSkuInfosByOwnerIDAndBarCode(string ownerID, string barCode, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertSku(DataBase dataBase, DbTransaction tran, SkuInfo skuInfo, List<string> dataBaseID);

        /// <summary>Sets IS_ACTIVE of the given owner/SKU pairs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateIsActive(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, string isActive, List<string> dataBaseID, PubParasInfo pubParasInfo);

        /// <summary>Updates the SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateSku(SkuInfo skuInfo, List<string> dataBaseID);

        /// <summary>Updates the SKU in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateSku(DataBase dataBase, DbTransaction tran, SkuInfo skuInfo, List<string> dataBaseID);

        /// <summary>Updates the weight of a SKU; returns the affected row count.</summary>
        int UpdateSkuWeight(string skuID, string ownerID, string weight, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Updates the weight of every SKU of the owner with the given style; returns the affected row count.</summary>
        int UpdateSkuWeightSameStyle(string ownerID, string weight, string skuStyle, string whLoginID, PubParasInfo pubParasInfo);
    }
}
