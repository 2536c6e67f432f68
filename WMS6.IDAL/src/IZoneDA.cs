using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for zone.</summary>
    public interface IZoneDA
    {
        /// <summary>Returns true when the zone ID already exists.</summary>
        bool CheckZoneIDUnique(string zoneID, string whLoginID);

        /// <summary>Returns true when the zone ID already exists.</summary>
        bool CheckZoneIDUnique(DataBase dataBase, DbTransaction tran, string zoneID, string whLoginID);

        /// <summary>Deletes the zone rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteZone(DataBase dataBase, DbTransaction tran, List<string> zoneIDs, List<string> dataBaseID);

        /// <summary>Returns all zone rows.</summary>
        DataSet GetAllZone(string whLoginID);

        /// <summary>Returns the zone with the given ID.</summary>
        ZoneInfo GetZoneByID(string zoneID, string whLoginID);

        /// <summary>Returns the zone with the given ID.</summary>
        ZoneInfo GetZoneByID(DataBase dataBase, DbTransaction tran, string zoneID, string whLoginID);

        /// <summary>Returns the zone rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetZoneByQueryList(List<string> sqlWhere, ZoneQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the zone in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertZone(ZoneInfo zoneInfo, List<string> dataBaseID);

        /// <summary>Updates the zone in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateZone(ZoneInfo zoneInfo, List<string> dataBaseID);
    }
}
