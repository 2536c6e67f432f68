using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for area detail.</summary>
    public interface IAreaDetailDA
    {
        /// <summary>Returns true when the area detail ID already exists.</summary>
        bool CheckAreaDetailIDUnique(string areaID, string zoneID, string whLoginID);

        /// <summary>Returns true when the area detail ID already exists.</summary>
        bool CheckAreaDetailIDUnique(DataBase dataBase, DbTransaction tran, string areaID, string zoneID, string whLoginID);

        /// <summary>Deletes the area detail rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteAreaDetail(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> dataBaseID);

        /// <summary>Deletes the area detail rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteAreaDetail(DataBase dataBase, DbTransaction tran, List<string> areaIDs, List<string> zoneIDs, List<string> dataBaseID);

        /// <summary>Returns all area detail rows.</summary>
        DataSet GetAllAreaDetail(string whLoginID);

        /// <summary>Returns the area detail by area ID list of the given ID.</summary>
        List<AreaDetailInfo> GetAreaDetailByAreaID(string areaID, string whLoginID);

        /// <summary>Returns the area detail by area ID list of the given ID.</summary>
        List<AreaDetailInfo> GetAreaDetailByAreaID(DataBase dataBase, DbTransaction tran, string areaID, string whLoginID);

        /// <summary>Returns the area detail with the given ID.</summary>
        AreaDetailInfo GetAreaDetailByID(string areaID, string zoneID, string whLoginID);

        /// <summary>Returns the area detail with the given ID.</summary>
        AreaDetailInfo GetAreaDetailByID(DataBase dataBase, DbTransaction tran, string areaID, string zoneID, string whLoginID);

        /// <summary>Returns the area detail rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetAreaDetailByQueryList(List<string> sqlWhere, AreaQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the area detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertAreaDetail(AreaDetailInfo areaDetailInfo, List<string> dataBaseID);

        /// <summary>Inserts the area detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertAreaDetail(DataBase dataBase, DbTransaction tran, AreaDetailInfo areaDetailInfo, List<string> dataBaseID);

        /// <summary>Updates the area detail in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateAreaDetail(AreaDetailInfo areaDetailInfo, List<string> dataBaseID);
    }
}
