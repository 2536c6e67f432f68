using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for loc site.</summary>
    public interface ILocSiteDA
    {
        /// <summary>Returns true when the loc site ID already exists.</summary>
        bool CheckLocSiteIDUnique(DataBase dataBase, DbTransaction tran, string locSiteID, string whLoginID);

        /// <summary>Deletes the loc site rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLocSite(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Returns all loc site rows.</summary>
        DataSet GetAllLocSite(string whLoginID);

        /// <summary>Returns the loc site with the given ID.</summary>
        LocSiteInfo GetLocSiteByID(string locSiteID, string whLoginID);

        /// <summary>Returns the loc site with the given ID.</summary>
        LocSiteInfo GetLocSiteByID(DataBase dataBase, DbTransaction tran, string locSiteID, string whLoginID);

        /// <summary>Returns the loc site rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLocSiteByQueryList(List<string> sqlWhere, LocSiteQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the loc site in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLocSite(DataBase dataBase, DbTransaction tran, LocSiteInfo locSiteInfo, List<string> dataBaseID);

        /// <summary>Updates the loc site in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLocSite(DataBase dataBase, DbTransaction tran, LocSiteInfo locSiteInfo, List<string> dataBaseID);
    }
}
