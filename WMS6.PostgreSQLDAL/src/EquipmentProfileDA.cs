/*
 * Stores equipment profiles in a prefixed EQUIPMENT_PROFILE table, and each method works on a
 * single whLoginID prefix. Every statement is formatted from a constant template, and SQL_BY_ID
 * serves both the existence check and the lookup by ID. Writes and deletes pass the caller's
 * DataBase and DbTransaction to DAHelper unchanged, while the shorter lookup passes null for both.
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
    /// 设备配置 (EQUIPMENT_PROFILE)
    /// </summary>
    public class EquipmentProfileDA : IEquipmentProfileDA
    {
        private const string SQL_SELECT = "SELECT EQUIPMENT_PROFILE.* FROM {0}EQUIPMENT_PROFILE EQUIPMENT_PROFILE";
        /// <summary>
        /// Built from SQL_SELECT at compile time, so it still holds the {0} placeholder that each
        /// caller fills.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE EQUIPMENT_PROFILE.EQUIPMENT_PROFILE_ID = @EQUIPMENT_PROFILE_ID";
        /// <summary>
        /// IS_ACTIVE and SYSTEM_CREATED are written as given with no COALESCE, so a null stays
        /// null. Both dates come from the database clock.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}EQUIPMENT_PROFILE (WH_ID, EQUIPMENT_PROFILE_ID, DESCR, MAXIMUM_WEIGHT, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @EQUIPMENT_PROFILE_ID, @DESCR, @MAXIMUM_WEIGHT, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// IS_ACTIVE works the same way here, so a null replaces the stored value. WH_ID and the
        /// creation fields are not touched.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}EQUIPMENT_PROFILE SET DESCR = @DESCR, MAXIMUM_WEIGHT = @MAXIMUM_WEIGHT, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE EQUIPMENT_PROFILE_ID = @EQUIPMENT_PROFILE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}EQUIPMENT_PROFILE WHERE EQUIPMENT_PROFILE_ID = @EQUIPMENT_PROFILE_ID";

        public bool CheckEquipmentProfileIDUnique(DataBase dataBase, DbTransaction tran, string equipmentProfileID, string whLoginID)
        {
            // True when a profile with this ID already exists. The check runs the full row query
            // for that ID.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("EQUIPMENT_PROFILE_ID", equipmentProfileID));
        }

        public int DeleteEquipmentProfile(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            int count = 0;
            // One DELETE runs per ID, and the result counts the rows removed. ['A', 'A'] returns 1
            // when A exists, since the second delete finds nothing, and an empty list returns 0.
            for (int i = 0; i < ids.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("EQUIPMENT_PROFILE_ID", ids[i]));
            }
            return count;
        }

        public DataSet GetAllEquipmentProfile(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY EQUIPMENT_PROFILE.EQUIPMENT_PROFILE_ID");
        }

        public EquipmentProfileInfo GetEquipmentProfileByID(string equipmentProfileID, string whLoginID)
        {
            return GetEquipmentProfileByID(null, null, equipmentProfileID, whLoginID);
        }

        public EquipmentProfileInfo GetEquipmentProfileByID(DataBase dataBase, DbTransaction tran, string equipmentProfileID, string whLoginID)
        {
            return DAHelper.First<EquipmentProfileInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("EQUIPMENT_PROFILE_ID", equipmentProfileID)));
        }

        public DataSet GetEquipmentProfileByQueryList(List<string> sqlWhere, EquipmentProfileQueryEntity queryEntity, string whLoginID)
        {
            // sqlWhere entries are SQL conditions that Where places in the text, and the pages are
            // sorted by profile ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "EQUIPMENT_PROFILE.EQUIPMENT_PROFILE_ID"));
        }

        public int InsertEquipmentProfile(DataBase dataBase, DbTransaction tran, EquipmentProfileInfo equipmentProfileInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, equipmentProfileInfo));
        }

        public int UpdateEquipmentProfile(DataBase dataBase, DbTransaction tran, EquipmentProfileInfo equipmentProfileInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, equipmentProfileInfo));
        }
    }
}
