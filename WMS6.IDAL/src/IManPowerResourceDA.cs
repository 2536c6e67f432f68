using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for man power resource.</summary>
    public interface IManPowerResourceDA
    {
        /// <summary>Returns true when a man power resource row exists for the order.</summary>
        bool CheckManPowerResourceUnique(string orderID, string orderType, string whLoginID);

        /// <summary>Deletes the man power resource rows with the given IDs; returns the affected row count.</summary>
        int DeleteManPowerResource(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> orderTypes, string whLoginID);

        /// <summary>Returns all man power resource rows.</summary>
        DataSet GetAllManPowerResource(string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Returns the man power resource with the given ID.</summary>
        ManPowerResourceInfo GetManPowerResourceByID(string orderID, string orderType, string whLoginID, PubParasInfo pubParasInfo);

        /// <summary>Inserts the man power resource; returns the affected row count.</summary>
        int InsertManPowerResource(ManPowerResourceInfo manPowerResourceInfo, string whLoginID);

        /// <summary>Inserts the man power resource; returns the affected row count.</summary>
        int InsertManPowerResource(DataBase dataBase, DbTransaction tran, ManPowerResourceInfo manPowerResourceInfo, string whLoginID);

        /// <summary>Updates the man power resource; returns the affected row count.</summary>
        int UpdateManPowerResource(ManPowerResourceInfo manPowerResourceInfo, string whLoginID);
    }
}
