/*
 * Keeps the staffing rows of orders in MAN_POWER_RESOURCE. Each row is keyed by the pair ORDER_ID
 * and ORDER_TYPE, and every lookup, update and delete matches both. Inserts and updates stamp
 * their dates from the database clock.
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
    /// 人力资源 (MAN_POWER_RESOURCE): the staff of an order
    /// </summary>
    public class ManPowerResourceDA : IManPowerResourceDA
    {
        private const string SQL_SELECT = "SELECT MAN_POWER_RESOURCE.* FROM {0}MAN_POWER_RESOURCE MAN_POWER_RESOURCE";
        /// <summary>
        /// A compile-time concatenation of SQL_SELECT, so it still holds {0} and must be formatted
        /// with whLoginID.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE MAN_POWER_RESOURCE.ORDER_ID = @ORDER_ID AND MAN_POWER_RESOURCE.ORDER_TYPE = @ORDER_TYPE";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from LOCALTIMESTAMP, not from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}MAN_POWER_RESOURCE (WH_ID, ORDER_ID, ORDER_TYPE, STORE_MAN, FORKLIFT_DRIVER, WORK_TYPE, WORK_CLASS, EQUIPMENT_PROFILE_ID, IS_HOLIDAY, REMARK, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ORDER_ID, @ORDER_TYPE, @STORE_MAN, @FORKLIFT_DRIVER, @WORK_TYPE, @WORK_CLASS, @EQUIPMENT_PROFILE_ID, @IS_HOLIDAY, @REMARK, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// The key columns, WH_ID and CREATED_BY are not changed by an update.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}MAN_POWER_RESOURCE SET STORE_MAN = @STORE_MAN, FORKLIFT_DRIVER = @FORKLIFT_DRIVER, WORK_TYPE = @WORK_TYPE, WORK_CLASS = @WORK_CLASS, EQUIPMENT_PROFILE_ID = @EQUIPMENT_PROFILE_ID, IS_HOLIDAY = @IS_HOLIDAY, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND ORDER_TYPE = @ORDER_TYPE";
        private const string SQL_DELETE = "DELETE FROM {0}MAN_POWER_RESOURCE WHERE ORDER_ID = @ORDER_ID AND ORDER_TYPE = @ORDER_TYPE";

        public bool CheckManPowerResourceUnique(string orderID, string orderType, string whLoginID)
        {
            // True when a row with this order ID and type exists.
            return DAHelper.Exists(null, null, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("ORDER_TYPE", orderType));
        }

        public int DeleteManPowerResource(DataBase dataBase, DbTransaction tran, List<string> orderIDs, List<string> orderTypes, string whLoginID)
        {
            int count = 0;
            // orderIDs and orderTypes are paired by index: ids [A, B] with types [IN, OT] delete
            // (A, IN) and (B, OT). A shorter orderTypes throws, and extra types are ignored. The
            // return value is the total number of rows deleted.
            for (int i = 0; i < orderIDs.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("ORDER_ID", orderIDs[i]), DAHelper.Param("ORDER_TYPE", orderTypes[i]));
            }
            return count;
        }

        public DataSet GetAllManPowerResource(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY MAN_POWER_RESOURCE.ORDER_ID, MAN_POWER_RESOURCE.ORDER_TYPE");
        }

        public ManPowerResourceInfo GetManPowerResourceByID(string orderID, string orderType, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Runs without a transaction.
            return DAHelper.First<ManPowerResourceInfo>(DAHelper.Query(null, null, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("ORDER_TYPE", orderType)));
        }

        public int InsertManPowerResource(ManPowerResourceInfo manPowerResourceInfo, string whLoginID)
        {
            return InsertManPowerResource(null, null, manPowerResourceInfo, whLoginID);
        }

        public int InsertManPowerResource(DataBase dataBase, DbTransaction tran, ManPowerResourceInfo manPowerResourceInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, manPowerResourceInfo));
        }

        public int UpdateManPowerResource(ManPowerResourceInfo manPowerResourceInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Runs outside any transaction and returns the rows updated, 0 when the key does not
            // exist.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, manPowerResourceInfo));
        }
    }
}
