using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for BOM detail.</summary>
    public interface IBomDetailDA
    {
        /// <summary>Returns true when the BOM detail ID already exists.</summary>
        bool CheckBomDetailIDUnique(string ownerID, string skuID, string componentSkuID, string whLoginID);

        /// <summary>Returns true when the BOM detail ID already exists.</summary>
        bool CheckBomDetailIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string componentSkuID, string whLoginID);

        /// <summary>Deletes the BOM detail rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteBomDetail(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> componentSkuIDs, List<string> dataBaseID);

        /// <summary>Returns all BOM detail rows.</summary>
        DataSet GetAllBomDetail(string whLoginID);

        /// <summary>Returns the BOM detail with the given ID.</summary>
        BomDetailInfo GetBomDetailByID(string ownerID, string skuID, string componentSkuID, string whLoginID);

        /// <summary>Returns the BOM detail with the given ID.</summary>
        BomDetailInfo GetBomDetailByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string componentSkuID, string whLoginID);

        /// <summary>Returns the BOM detail rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetBomDetailByQueryList(List<string> sqlWhere, BomDetailQueryEntity queryEntity, string whLoginID);

        /// <summary>Returns the BOM detail list of the given ID.</summary>
        List<BomDetailInfo> GetBomDetailListByID(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the BOM detail list of the given ID.</summary>
        List<BomDetailInfo> GetBomDetailListByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Inserts the BOM detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertBomDetail(BomDetailInfo bomDetailInfo, List<string> dataBaseID);

        /// <summary>Inserts the BOM detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertBomDetail(DataBase dataBase, DbTransaction tran, BomDetailInfo bomDetailInfo, List<string> dataBaseID);

        /// <summary>Updates the BOM detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateBomDetail(BomDetailInfo bomDetailInfo, List<string> dataBaseID);
    }
}
