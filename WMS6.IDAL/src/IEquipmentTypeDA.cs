using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for equipment type.</summary>
    public interface IEquipmentTypeDA
    {
        /// <summary>Returns true when the equipment type ID already exists.</summary>
        bool CheckEquipmentTypeIDUnique(string equipmentTypeID, string whLoginID);

        /// <summary>Returns true when the equipment type ID already exists.</summary>
        bool CheckEquipmentTypeIDUnique(DataBase dataBase, DbTransaction tran, string equipmentTypeID, string whLoginID);

        /// <summary>Deletes the equipment type rows with the given IDs in every warehouse of dataBaseID; returns the affected row count.</summary>
        int DeleteEquipmentType(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID);

        /// <summary>Returns all equipment type rows.</summary>
        DataSet GetAllEquipmentType(string whLoginID);

        /// <summary>Returns the equipment type with the given ID.</summary>
        EquipmentTypeInfo GetEquipmentTypeByID(string equipmentTypeID, string whLoginID);

        /// <summary>Returns the equipment type with the given ID.</summary>
        EquipmentTypeInfo GetEquipmentTypeByID(DataBase dataBase, DbTransaction tran, string equipmentTypeID, string whLoginID);

        /// <summary>Returns the equipment type rows matching the where-clause list, paged by the query entity.</summary>
        DataSet GetEquipmentTypeByQueryList(List<string> sqlWhere, EquipmentTypeQueryEntity queryEntity, string whLoginID);

        /// <summary>Inserts the equipment type in every warehouse of dataBaseID; returns the affected row count.</summary>
        int InsertEquipmentType(EquipmentTypeInfo equipmentTypeInfo, List<string> dataBaseID);

        /// <summary>Updates the equipment type in every warehouse of dataBaseID; returns the affected row count.</summary>
        int UpdateEquipmentType(DataBase dataBase, DbTransaction tran, EquipmentTypeInfo equipmentTypeInfo, List<string> dataBaseID);
    }
}
