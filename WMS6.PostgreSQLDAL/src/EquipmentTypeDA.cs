/*
 * Maintains equipment types in a prefixed EQUIPMENT_TYPE table. Lookups and the ID check use one
 * whLoginID prefix. Delete, insert and update run the same statement in every prefix of dataBaseID
 * and sum the affected-row counts. Insert passes null for the database and transaction, while
 * delete and update pass the caller's. SQL_BY_ID serves both the existence check and the lookup.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 设备类型 (EQUIPMENT_TYPE)
    /// </summary>
    public class EquipmentTypeDA : IEquipmentTypeDA
    {
        private const string SQL_SELECT = "SELECT EQUIPMENT_TYPE.* FROM {0}EQUIPMENT_TYPE EQUIPMENT_TYPE";
        /// <summary>
        /// The constant is concatenated at compile time, so the {0} prefix placeholder is still
        /// there to fill.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE EQUIPMENT_TYPE.EQUIPMENT_TYPE_ID = @EQUIPMENT_TYPE_ID";
        /// <summary>
        /// There is no WH_ID column here. Both dates come from the database clock, and a null
        /// IS_ACTIVE becomes 'Y'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}EQUIPMENT_TYPE (CREATED_BY, CREATED_DATE, EQUIPMENT_TYPE_ID, UPDATED_BY, UPDATED_DATE, CUBIC_CAPACITY, DESCR, HEIGHT, IS_ACTIVE, LENGTH, WEIGHT_CAPACITY, WIDTH) VALUES (@CREATED_BY, LOCALTIMESTAMP, @EQUIPMENT_TYPE_ID, @UPDATED_BY, LOCALTIMESTAMP, @CUBIC_CAPACITY, @DESCR, @HEIGHT, COALESCE(@IS_ACTIVE, 'Y'), @LENGTH, @WEIGHT_CAPACITY, @WIDTH)";
        /// <summary>
        /// A null IS_ACTIVE keeps the stored flag, and the creation fields stay as they were.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}EQUIPMENT_TYPE SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, CUBIC_CAPACITY = @CUBIC_CAPACITY, DESCR = @DESCR, HEIGHT = @HEIGHT, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE), LENGTH = @LENGTH, WEIGHT_CAPACITY = @WEIGHT_CAPACITY, WIDTH = @WIDTH WHERE EQUIPMENT_TYPE_ID = @EQUIPMENT_TYPE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}EQUIPMENT_TYPE WHERE EQUIPMENT_TYPE_ID = @EQUIPMENT_TYPE_ID";

        public bool CheckEquipmentTypeIDUnique(string equipmentTypeID, string whLoginID)
        {
            // Passes null for the database and transaction. The result is true when the ID already
            // exists.
            return CheckEquipmentTypeIDUnique(null, null, equipmentTypeID, whLoginID);
        }

        public bool CheckEquipmentTypeIDUnique(DataBase dataBase, DbTransaction tran, string equipmentTypeID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("EQUIPMENT_TYPE_ID", equipmentTypeID));
        }

        public int DeleteEquipmentType(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // One statement runs per prefix and ID, so 2 prefixes and 3 IDs make 6 DELETEs.
                // The result counts only the rows removed, so an ID absent from a prefix adds 0.
                for (int i = 0; i < ids.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("EQUIPMENT_TYPE_ID", ids[i]));
                }
            }
            return count;
        }

        public DataSet GetAllEquipmentType(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY EQUIPMENT_TYPE.EQUIPMENT_TYPE_ID");
        }

        public EquipmentTypeInfo GetEquipmentTypeByID(string equipmentTypeID, string whLoginID)
        {
            return GetEquipmentTypeByID(null, null, equipmentTypeID, whLoginID);
        }

        public EquipmentTypeInfo GetEquipmentTypeByID(DataBase dataBase, DbTransaction tran, string equipmentTypeID, string whLoginID)
        {
            return DAHelper.First<EquipmentTypeInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("EQUIPMENT_TYPE_ID", equipmentTypeID)));
        }

        public DataSet GetEquipmentTypeByQueryList(List<string> sqlWhere, EquipmentTypeQueryEntity queryEntity, string whLoginID)
        {
            // sqlWhere entries are SQL conditions that Where puts into the text, and the pages
            // sort by type ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "EQUIPMENT_TYPE.EQUIPMENT_TYPE_ID"));
        }

        public int InsertEquipmentType(EquipmentTypeInfo equipmentTypeInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The text is formatted per prefix and passed to Bind as it will be executed, so
                // every prefix receives the same entity values.
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, equipmentTypeInfo));
            }
            return count;
        }

        public int UpdateEquipmentType(DataBase dataBase, DbTransaction tran, EquipmentTypeInfo equipmentTypeInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                // The caller's transaction covers the update in every prefix, and a prefix without
                // the row adds 0.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, equipmentTypeInfo));
            }
            return count;
        }
    }
}
