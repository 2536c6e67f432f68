using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for lot template.</summary>
    public interface ILotTemplateDA
    {
        /// <summary>Returns true when the lot template ID already exists.</summary>
        bool CheckLotTemplateIDUnique(string lotTemplateID, string whLoginID);

        /// <summary>Returns true when the lot template ID already exists.</summary>
        bool CheckLotTemplateIDUnique(DataBase dataBase, DbTransaction tran, string lotTemplateID, string whLoginID);

        /// <summary>Deletes the lot template rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLotTemplate(DataBase dataBase, DbTransaction tran, List<string> lotTemplateIDs, List<string> dataBaseID);

        /// <summary>Returns all lot template rows.</summary>
        DataSet GetAllLotTemplate(string whLoginID);

        /// <summary>Returns the lot template with the given ID.</summary>
        LotTemplateInfo GetLotTemplateByID(string lotTemplateID, string whLoginID);

        /// <summary>Returns the lot template with the given ID.</summary>
        LotTemplateInfo GetLotTemplateByID(DataBase dataBase, DbTransaction tran, string lotTemplateID, string whLoginID);

        /// <summary>Returns the lot template rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLotTemplateByQueryList(List<string> sqlWhere, LotTemplateQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the lot template in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLotTemplate(LotTemplateInfo lotTemplateInfo, List<string> dataBaseID);

        /// <summary>Updates the lot template in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLotTemplate(LotTemplateInfo lotTemplateInfo, List<string> dataBaseID);
    }
}
