using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for lane.</summary>
    public interface ILaneDA
    {
        /// <summary>Returns true when the lane ID already exists.</summary>
        bool CheckLaneIDUnique(DataBase dataBase, DbTransaction tran, string laneID, string whLoginID);

        /// <summary>Deletes the lane rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLane(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Returns all lane rows.</summary>
        DataSet GetAllLane(string whLoginID);

        /// <summary>Returns the lane with the given ID.</summary>
        LaneInfo GetLaneByID(string laneID, string whLoginID);

        /// <summary>Returns the lane with the given ID.</summary>
        LaneInfo GetLaneByID(DataBase dataBase, DbTransaction tran, string laneID, string whLoginID);

        /// <summary>Returns the lane rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLaneByQueryList(List<string> sqlWhere, LaneQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the lane in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLane(DataBase dataBase, DbTransaction tran, LaneInfo laneInfo, List<string> dataBaseID);

        /// <summary>Updates the lane in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLane(DataBase dataBase, DbTransaction tran, LaneInfo laneInfo, List<string> dataBaseID);
    }
}
