using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for BOM.</summary>
    public interface IBomDA
    {
        /// <summary>Returns true when the BOM ID already exists.</summary>
        bool CheckBomIDUnique(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Deletes the BOM rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteBom(DataBase dataBase, DbTransaction tran, List<string> ownerIDs, List<string> skuIDs, List<string> dataBaseID);

        /// <summary>Returns all BOM rows.</summary>
        DataSet GetAllBom(string whLoginID);

        /// <summary>Returns the BOM with the given ID.</summary>
        BomInfo GetBomByID(string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the BOM with the given ID.</summary>
        BomInfo GetBomByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string whLoginID);

        /// <summary>Returns the BOM rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetBomByQueryList(List<string> sqlWhere, BomQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the BOM in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertBom(DataBase dataBase, DbTransaction tran, BomInfo bomInfo, List<string> dataBaseID);

        /// <summary>Updates the BOM in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateBom(DataBase dataBase, DbTransaction tran, BomInfo bomInfo, List<string> dataBaseID);
    }
}
