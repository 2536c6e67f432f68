using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for SKU class.</summary>
    public interface ISkuClassDA
    {
        /// <summary>Returns true when the SKU class ID already exists.</summary>
        bool CheckSkuClassIDUnique(string skuClassID, string ownerID, string whLoginID);

        /// <summary>Returns true when the SKU class ID already exists.</summary>
        bool CheckSkuClassIDUnique(DataBase dataBase, DbTransaction tran, string skuClassID, string ownerID, string whLoginID);

        /// <summary>Deletes the SKU class rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteSkuClass(DataBase dataBase, DbTransaction tran, List<string> skuClassIDs, List<string> ownerIDs, List<string> dataBaseID);

        /// <summary>Returns all SKU class rows.</summary>
        DataSet GetAllSkuClass(string whLoginID);

        /// <summary>Returns the SKU class with the given ID.</summary>
        SkuClassInfo GetSkuClassByID(string skuClassID, string ownerID, string whLoginID);

        /// <summary>Returns the SKU class with the given ID.</summary>
        SkuClassInfo GetSkuClassByID(DataBase dataBase, DbTransaction tran, string skuClassID, string ownerID, string whLoginID);

        /// <summary>Returns the SKU class rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetSkuClassByQueryList(List<string> sqlWhere, SkuClassQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the SKU class in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertSkuClass(DataBase dataBase, DbTransaction tran, SkuClassInfo skuClassInfo, List<string> dataBaseID);

        /// <summary>Updates the SKU class in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateSkuClass(DataBase dataBase, DbTransaction tran, SkuClassInfo skuClassInfo, List<string> dataBaseID);
    }
}
