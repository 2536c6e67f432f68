using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for loc addr.</summary>
    public interface ILocAddrDA
    {
        /// <summary>Returns true when the loc addr ID already exists.</summary>
        bool CheckLocAddrIDUnique(DataBase dataBase, DbTransaction tran, string locAddrID, string whLoginID);

        /// <summary>Deletes the loc addr rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteLocAddr(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Returns all loc addr rows.</summary>
        DataSet GetAllLocAddr(string whLoginID);

        /// <summary>Returns the loc addr with the given ID.</summary>
        LocAddrInfo GetLocAddrByID(string locAddrID, string whLoginID);

        /// <summary>Returns the loc addr with the given ID.</summary>
        LocAddrInfo GetLocAddrByID(DataBase dataBase, DbTransaction tran, string locAddrID, string whLoginID);

        /// <summary>Returns the loc addr rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetLocAddrByQueryList(List<string> sqlWhere, LocAddrQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the loc addr in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertLocAddr(DataBase dataBase, DbTransaction tran, LocAddrInfo locAddrInfo, List<string> dataBaseID);

        /// <summary>Updates the loc addr in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateLocAddr(DataBase dataBase, DbTransaction tran, LocAddrInfo locAddrInfo, List<string> dataBaseID);
    }
}
