/*
 * Reads and writes order-selection rows in a warehouse-prefixed ORDER_SELECTION table. Each SQL
 * template has a {0} slot that string.Format fills with the warehouse prefix, placed directly
 * before the table name. Reads target the one warehouse named by whLoginID. Insert, update and
 * delete take a list of prefixes and go through Write, which runs the same template once per
 * warehouse and adds up the counts. Values travel as DbParameters built by DAHelper; the prefix
 * and the query-list fragments are the text pasted into the statements.
 */
using System;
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
    /// 订单筛选 (ORDER_SELECTION)
    /// </summary>
    public class OrderSelectionDA : IOrderSelectionDA
    {
        private const string SQL_SELECT = "SELECT OS.* FROM {0}ORDER_SELECTION OS";
        private const string SQL_KEY = " WHERE OS.ORDER_SELECTION_ID = @ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE fall back to the database's LOCALTIMESTAMP only when the
        /// bound value is NULL; a date supplied on the entity is stored as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ORDER_SELECTION (WH_ID, ORDER_SELECTION_ID, DESCR, IS_DEFAULT, ORDER_STATUS_START, ORDER_STATUS_END, ORDER_DATE_START, ORDER_DATE_END, DELIVERY_DATE_START, DELIVERY_DATE_END, ORDER_TYPE_START, ORDER_TYPE_END, ORDER_GROUP_START, ORDER_GROUP_END, ORDER_PRIORITY_START, ORDER_PRIORITY_END, OWNER_ID_START, OWNER_ID_END, ORDER_ID_START, ORDER_ID_END, EXTERN_ORDER_ID_START, EXTERN_ORDER_ID_END, CONSIGNEE_ID_START, CONSIGNEE_ID_END, CARRIER_ID_START, CARRIER_ID_END, ROUTE_START, ROUTE_END, DOOR_START, DOOR_END, STOP_START, STOP_END, LOAD_ID_START, LOAD_ID_END, COMPANY_START, COMPANY_END, STATE_START, STATE_END, ZIP_START, ZIP_END, CITY_BEGIN, CITY_END, CARTON_GROUP, ENABLE_PACKING, MAX_ORDERS, BATCH_PICK_MAX_CUBE, BATCH_PICK_MAX_COUNT, ORDER_HANDING_TYPE_START, ORDER_HANDING_TYPE_END, SKU_CLASS_ID_START, SKU_CLASS_ID_END, SKU_GROUP_START, SKU_GROUP_END, SKU_GROUP2_START, SKU_GROUP2_END, SKU_ID_START, SKU_ID_END, ABC_START, ABC_END, LOT_START, LOT_END, UDF1_START, UDF1_END, UDF2_START, UDF2_END, UDF3_START, UDF3_END, UDF4_START, UDF4_END, UDF5_START, UDF5_END, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ORDER_SELECTION_ID, @DESCR, @IS_DEFAULT, @ORDER_STATUS_START, @ORDER_STATUS_END, @ORDER_DATE_START, @ORDER_DATE_END, @DELIVERY_DATE_START, @DELIVERY_DATE_END, @ORDER_TYPE_START, @ORDER_TYPE_END, @ORDER_GROUP_START, @ORDER_GROUP_END, @ORDER_PRIORITY_START, @ORDER_PRIORITY_END, @OWNER_ID_START, @OWNER_ID_END, @ORDER_ID_START, @ORDER_ID_END, @EXTERN_ORDER_ID_START, @EXTERN_ORDER_ID_END, @CONSIGNEE_ID_START, @CONSIGNEE_ID_END, @CARRIER_ID_START, @CARRIER_ID_END, @ROUTE_START, @ROUTE_END, @DOOR_START, @DOOR_END, @STOP_START, @STOP_END, @LOAD_ID_START, @LOAD_ID_END, @COMPANY_START, @COMPANY_END, @STATE_START, @STATE_END, @ZIP_START, @ZIP_END, @CITY_BEGIN, @CITY_END, @CARTON_GROUP, @ENABLE_PACKING, @MAX_ORDERS, @BATCH_PICK_MAX_CUBE, @BATCH_PICK_MAX_COUNT, @ORDER_HANDING_TYPE_START, @ORDER_HANDING_TYPE_END, @SKU_CLASS_ID_START, @SKU_CLASS_ID_END, @SKU_GROUP_START, @SKU_GROUP_END, @SKU_GROUP2_START, @SKU_GROUP2_END, @SKU_ID_START, @SKU_ID_END, @ABC_START, @ABC_END, @LOT_START, @LOT_END, @UDF1_START, @UDF1_END, @UDF2_START, @UDF2_END, @UDF3_START, @UDF3_END, @UDF4_START, @UDF4_END, @UDF5_START, @UDF5_END, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// The row is found by ORDER_SELECTION_ID, so the ID itself cannot be changed here, and
        /// CREATED_BY and CREATED_DATE are left alone. UPDATED_DATE becomes LOCALTIMESTAMP when the
        /// bound value is NULL.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}ORDER_SELECTION SET WH_ID = @WH_ID, DESCR = @DESCR, IS_DEFAULT = @IS_DEFAULT, ORDER_STATUS_START = @ORDER_STATUS_START, ORDER_STATUS_END = @ORDER_STATUS_END, ORDER_DATE_START = @ORDER_DATE_START, ORDER_DATE_END = @ORDER_DATE_END, DELIVERY_DATE_START = @DELIVERY_DATE_START, DELIVERY_DATE_END = @DELIVERY_DATE_END, ORDER_TYPE_START = @ORDER_TYPE_START, ORDER_TYPE_END = @ORDER_TYPE_END, ORDER_GROUP_START = @ORDER_GROUP_START, ORDER_GROUP_END = @ORDER_GROUP_END, ORDER_PRIORITY_START = @ORDER_PRIORITY_START, ORDER_PRIORITY_END = @ORDER_PRIORITY_END, OWNER_ID_START = @OWNER_ID_START, OWNER_ID_END = @OWNER_ID_END, ORDER_ID_START = @ORDER_ID_START, ORDER_ID_END = @ORDER_ID_END, EXTERN_ORDER_ID_START = @EXTERN_ORDER_ID_START, EXTERN_ORDER_ID_END = @EXTERN_ORDER_ID_END, CONSIGNEE_ID_START = @CONSIGNEE_ID_START, CONSIGNEE_ID_END = @CONSIGNEE_ID_END, CARRIER_ID_START = @CARRIER_ID_START, CARRIER_ID_END = @CARRIER_ID_END, ROUTE_START = @ROUTE_START, ROUTE_END = @ROUTE_END, DOOR_START = @DOOR_START, DOOR_END = @DOOR_END, STOP_START = @STOP_START, STOP_END = @STOP_END, LOAD_ID_START = @LOAD_ID_START, LOAD_ID_END = @LOAD_ID_END, COMPANY_START = @COMPANY_START, COMPANY_END = @COMPANY_END, STATE_START = @STATE_START, STATE_END = @STATE_END, ZIP_START = @ZIP_START, ZIP_END = @ZIP_END, CITY_BEGIN = @CITY_BEGIN, CITY_END = @CITY_END, CARTON_GROUP = @CARTON_GROUP, ENABLE_PACKING = @ENABLE_PACKING, MAX_ORDERS = @MAX_ORDERS, BATCH_PICK_MAX_CUBE = @BATCH_PICK_MAX_CUBE, BATCH_PICK_MAX_COUNT = @BATCH_PICK_MAX_COUNT, ORDER_HANDING_TYPE_START = @ORDER_HANDING_TYPE_START, ORDER_HANDING_TYPE_END = @ORDER_HANDING_TYPE_END, SKU_CLASS_ID_START = @SKU_CLASS_ID_START, SKU_CLASS_ID_END = @SKU_CLASS_ID_END, SKU_GROUP_START = @SKU_GROUP_START, SKU_GROUP_END = @SKU_GROUP_END, SKU_GROUP2_START = @SKU_GROUP2_START, SKU_GROUP2_END = @SKU_GROUP2_END, SKU_ID_START = @SKU_ID_START, SKU_ID_END = @SKU_ID_END, ABC_START = @ABC_START, ABC_END = @ABC_END, LOT_START = @LOT_START, LOT_END = @LOT_END, UDF1_START = @UDF1_START, UDF1_END = @UDF1_END, UDF2_START = @UDF2_START, UDF2_END = @UDF2_END, UDF3_START = @UDF3_START, UDF3_END = @UDF3_END, UDF4_START = @UDF4_START, UDF4_END = @UDF4_END, UDF5_START = @UDF5_START, UDF5_END = @UDF5_END, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE ORDER_SELECTION_ID = @ORDER_SELECTION_ID";
        private const string SQL_DELETE = "DELETE FROM {0}ORDER_SELECTION WHERE ORDER_SELECTION_ID = ANY(@IDS)";

        #region IOrderSelectionDA

        public bool CheckOrderSelectionIDUnique(string orderSelectionID, string whLoginID)
        {
            // Returns true when a row with this ID already exists in the warehouse and false
            // otherwise; it runs with no DataBase or transaction from the caller.
            return DAHelper.Exists(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", orderSelectionID));
        }

        public int DeleteOrderSelection(DataBase dataBase, DbTransaction tran, List<string> orderSelectionIDS, List<string> dataBaseID)
        {
            // The lambda ignores the formatted text and is called once per warehouse, so the same
            // IDs are deleted from each warehouse in dataBaseID, using the caller's DataBase and
            // transaction. With an empty dataBaseID nothing runs and 0 is returned.
            return Write(dataBase, tran, SQL_DELETE, dataBaseID, sql => new[] { DAHelper.Param("IDS", orderSelectionIDS.ToArray()) });
        }

        public DataSet GetAllOrderSelection(string whLoginID)
        {
            // Unfiltered and unpaged: every row of the warehouse, sorted by ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OS.ORDER_SELECTION_ID");
        }

        public OrderSelectionInfo GetOrderSelectionByID(string orderSelectionID, string whLoginID)
        {
            // DAHelper.First takes the first row of the key lookup. The two overloads differ only
            // in running outside or inside the caller's DataBase and transaction.
            return DAHelper.First<OrderSelectionInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", orderSelectionID)));
        }

        public OrderSelectionInfo GetOrderSelectionByID(DataBase dataBase, DbTransaction tran, string orderSelectionID, string whLoginID)
        {
            return DAHelper.First<OrderSelectionInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", orderSelectionID)));
        }

        public DataSet GetOrderSelectionByQueryList(List<string> queryStr, OrderSelectionQueryEntity queryEntity, string whLoginID)
        {
            // Joins the BLL's condition strings through DAHelper.Where after the SELECT, then lets
            // DAHelper.Page apply the query entity's paging with OS.ORDER_SELECTION_ID as the sort
            // column.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryStr), queryEntity, "OS.ORDER_SELECTION_ID"));
        }

        public int InsertOrderSelection(OrderSelectionInfo orderSelectionInfo, List<string> dataBaseID)
        {
            // Inserts the same entity into each listed warehouse; the result is the summed count,
            // for example 2 when two warehouses each take one row.
            return Write(null, null, SQL_INSERT, dataBaseID, sql => DAHelper.Bind(sql, orderSelectionInfo));
        }

        public int UpdateOrderSelection(OrderSelectionInfo orderSelectionInfo, List<string> dataBaseID)
        {
            // Applies the same entity to each listed warehouse, matched by the ORDER_SELECTION_ID
            // in SQL_UPDATE, and sums the counts Execute returns.
            return Write(null, null, SQL_UPDATE, dataBaseID, sql => DAHelper.Bind(sql, orderSelectionInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                // The prefix is formatted in before bind is called, so the binder sees the exact
                // text sent to this warehouse.
                string text = string.Format(sql, whLoginID);
                // Counts from each warehouse are added: prefixes A and B updating 1 and 0 rows
                // give 1. An empty prefix list returns 0 without executing anything.
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
