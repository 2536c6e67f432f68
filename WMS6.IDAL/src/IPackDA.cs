using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for pack.</summary>
    public interface IPackDA
    {
        /// <summary>Returns true when the pack ID already exists.</summary>
        bool CheckPackIDUnique(string packID, string whLoginID);

        /// <summary>Returns true when the pack ID already exists.</summary>
        bool CheckPackIDUnique(DataBase dataBase, DbTransaction tran, string packID, string whLoginID);

        /// <summary>Deletes the pack rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeletePack(List<string> packIDs, List<string> dataBaseID);

        /// <summary>Returns all pack rows.</summary>
        DataSet GetAllPack(string whLoginID);

        /// <summary>Returns the pack with the given ID.</summary>
        PackInfo GetPackByID(string packID, string whLoginID);

        /// <summary>Returns the pack with the given ID.</summary>
        PackInfo GetPackByID(DataBase dataBase, DbTransaction tran, string packID, string whLoginID);

        /// <summary>Returns the pack with the given ID.</summary>
        PackInfo GetPackByID(DbConnection conn, DbTransaction tran, string packID, string whLoginID);

        /// <summary>Returns the pack rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetPackByQueryList(List<string> sqlWhere, PackQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the pack in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertPack(PackInfo packInfo, List<string> dataBaseID);

        /// <summary>Updates the pack in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdatePack(PackInfo packInfo, List<string> dataBaseID);
    }
}
