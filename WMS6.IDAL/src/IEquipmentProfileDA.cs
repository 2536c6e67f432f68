using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for equipment profile.</summary>
    public interface IEquipmentProfileDA
    {
        /// <summary>Returns true when the equipment profile ID already exists.</summary>
        bool CheckEquipmentProfileIDUnique(DataBase dataBase, DbTransaction tran, string equipmentProfileID, string whLoginID);

        /// <summary>Deletes the equipment profile rows with the given IDs; returns the affected row count.</summary>
        int DeleteEquipmentProfile(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID);

        /// <summary>Returns all equipment profile rows.</summary>
        DataSet GetAllEquipmentProfile(string whLoginID);

        /// <summary>Returns the equipment profile with the given ID.</summary>
        EquipmentProfileInfo GetEquipmentProfileByID(string equipmentProfileID, string whLoginID);

        /// <summary>Returns the equipment profile with the given ID.</summary>
        EquipmentProfileInfo GetEquipmentProfileByID(DataBase dataBase, DbTransaction tran, string equipmentProfileID, string whLoginID);

        /// <summary>Returns the equipment profile rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetEquipmentProfileByQueryList(List<string> sqlWhere, EquipmentProfileQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the equipment profile; returns the affected row count.</summary>
        int InsertEquipmentProfile(DataBase dataBase, DbTransaction tran, EquipmentProfileInfo equipmentProfileInfo, string whLoginID);

        /// <summary>Updates the equipment profile; returns the affected row count.</summary>
        int UpdateEquipmentProfile(DataBase dataBase, DbTransaction tran, EquipmentProfileInfo equipmentProfileInfo, string whLoginID);
    }
}
