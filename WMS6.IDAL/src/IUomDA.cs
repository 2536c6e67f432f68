using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for UOM.</summary>
    public interface IUomDA
    {
        /// <summary>Returns true when the UOM ID already exists.</summary>
        bool CheckUomIDUnique(string uomID, string whLoginID);

        /// <summary>Deletes the UOM rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteUom(DataBase dataBase, DbTransaction tran, List<string> uomIDs, List<string> dataBaseID);

        /// <summary>Returns all UOM rows.</summary>
        DataSet GetAllUom(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the UOM with the given ID.</summary>
        UomInfo GetUomByID(string uomID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the UOM with the given ID.</summary>
        UomInfo GetUomByID(DataBase dataBase, DbTransaction tran, string uomID, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the UOM rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetUomByQueryList(List<string> sqlWhere, UomQueryEntity queryEntity, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the UOM in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertUom(UomInfo uomInfo, List<string> dataBaseID);

        /// <summary>Updates the UOM in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateUom(UomInfo uomInfo, List<string> dataBaseID);
    }
}
