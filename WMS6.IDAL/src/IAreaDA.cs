using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for area.</summary>
    public interface IAreaDA
    {
        /// <summary>Returns true when the area ID already exists.</summary>
        bool CheckAreaIDUnique(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID);

        /// <summary>Deletes the area rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteArea(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> dataBaseID);

        /// <summary>Returns all area rows.</summary>
        DataSet GetAllArea(string whLoginID);

        /// <summary>Returns the area with the given ID.</summary>
        AreaInfo GetAreaByID(string areaID, string whLoginID);

        /// <summary>Returns the area with the given ID.</summary>
        AreaInfo GetAreaByID(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID);

        /// <summary>Returns the area rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetAreaByQueryList(List<string> sqlWhere, AreaQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the area in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertArea(DataBase dataBase, DbTransaction tran, AreaInfo areaInfo, List<string> dataBaseID);

        /// <summary>Updates the area in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateArea(AreaInfo areaInfo, List<string> dataBaseID);
    }
}
