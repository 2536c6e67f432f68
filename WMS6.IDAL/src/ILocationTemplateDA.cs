using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for location template.</summary>
    public interface ILocationTemplateDA
    {
        /// <summary>Returns true when the location template ID already exists.</summary>
        bool CheckLocationTemplateIDUnique(DataBase dataBase, DbTransaction tran, string locationTemplateID, string whLoginID);

        /// <summary>Deletes the location template rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLocationTemplate(DataBase dataBase, DbTransaction tran, List<string> locationTemplateIDs, List<string> dataBaseID);

        /// <summary>Returns all location template rows.</summary>
        DataSet GetAllLocationTemplate(string whLoginID);

        /// <summary>Returns the location template with the given ID.</summary>
        LocationTemplateInfo GetLocationTemplateByID(string locationTemplateID, string whLoginID);

        /// <summary>Returns the location template with the given ID.</summary>
        LocationTemplateInfo GetLocationTemplateByID(DataBase dataBase, DbTransaction tran, string locationTemplateID, string whLoginID);

        /// <summary>Returns the location template rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLocationTemplateByQueryList(List<string> sqlWhere, LocationTemplateQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the location template in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLocationTemplate(DataBase dataBase, DbTransaction tran, LocationTemplateInfo locationTemplateInfo, List<string> dataBaseID);

        /// <summary>Updates the location template in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLocationTemplate(DataBase dataBase, DbTransaction tran, LocationTemplateInfo locationTemplateInfo, List<string> dataBaseID);
    }
}
