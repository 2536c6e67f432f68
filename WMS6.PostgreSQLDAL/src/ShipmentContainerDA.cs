/*
 * Stores and reads SHIPMENT_CONTAINER rows, each tying a container ID to one order line, SKU and
 * quantity, so one container can hold several rows. The private helpers Exists, List and First
 * build every read on the table's base existence query or SELECT and append a caller-given AND or
 * WHERE text. First returns the first row of List, or null when there is none. Writes go straight
 * to DAHelper.Execute: entity-based ones get their parameters from DAHelper.Bind, and their
 * timestamps come from LOCALTIMESTAMP. Methods without a DataBase argument pass null for it and
 * for the transaction.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 装箱 (SHIPMENT_CONTAINER): an order line's quantity packed into a container.
    /// </summary>
    public class ShipmentContainerDA : IShipmentContainerDA
    {
        private const string SQL_SELECT = "SELECT SC.* FROM {0}SHIPMENT_CONTAINER SC";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are stamped by the database; all other columns come from
        /// the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SHIPMENT_CONTAINER (BARCODE, CONTAINER_ID, CONTAINER_NO, CONTAINER_TYPE, CREATED_BY, CREATED_DATE, EXTERN_LINE_ID, EXTERN_ORDER_ID, HEIGHT, IS_ACTIVE, LENGTH, MULTI_FLAG, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PARENT_CONTAINER_ID, QTY, SEAL_NO, SKU_ID, STATUS, TOTAL_QTY, UOM_ID, UPDATED_BY, UPDATED_DATE, VALUE, VOLUME, WEIGHT, WIDTH, WORKER_ID) VALUES (@BARCODE, @CONTAINER_ID, @CONTAINER_NO, @CONTAINER_TYPE, @CREATED_BY, LOCALTIMESTAMP, @EXTERN_LINE_ID, @EXTERN_ORDER_ID, @HEIGHT, @IS_ACTIVE, @LENGTH, @MULTI_FLAG, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PARENT_CONTAINER_ID, @QTY, @SEAL_NO, @SKU_ID, @STATUS, @TOTAL_QTY, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP, @VALUE, @VOLUME, @WEIGHT, @WIDTH, @WORKER_ID)";
        /// <summary>
        /// The row is found by CONTAINER_ID, ORDER_ID and ORDER_LINE_ID, and none of the three is
        /// in the SET list, so they stay as inserted.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SHIPMENT_CONTAINER SET BARCODE = @BARCODE, CONTAINER_NO = @CONTAINER_NO, CONTAINER_TYPE = @CONTAINER_TYPE, EXTERN_LINE_ID = @EXTERN_LINE_ID, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, HEIGHT = @HEIGHT, IS_ACTIVE = @IS_ACTIVE, LENGTH = @LENGTH, MULTI_FLAG = @MULTI_FLAG, OWNER_ID = @OWNER_ID, PARENT_CONTAINER_ID = @PARENT_CONTAINER_ID, QTY = @QTY, SEAL_NO = @SEAL_NO, SKU_ID = @SKU_ID, STATUS = @STATUS, TOTAL_QTY = @TOTAL_QTY, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VALUE = @VALUE, VOLUME = @VOLUME, WEIGHT = @WEIGHT, WIDTH = @WIDTH, WORKER_ID = @WORKER_ID WHERE CONTAINER_ID = @CONTAINER_ID AND ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = @ORDER_LINE_ID";
        /// <summary>
        /// Starts with a space so it can follow WHERE directly. It matches one packed line by
        /// container, order, SKU and order line.
        /// </summary>
        private const string SQL_LINE = " CONTAINER_ID = @CONTAINER_ID AND ORDER_ID = @ORDER_ID AND SKU_ID = @SKU_ID AND ORDER_LINE_ID = @ORDER_LINE_ID";

        /// <summary>
        /// True when the container already holds a row for this order and SKU, on any order line.
        /// </summary>
        public bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, string whLoginID)
        {
            return Exists(dataBase, tran, whLoginID, " AND SKU_ID = @SKU_ID", containerID, orderID, DAHelper.Param("SKU_ID", skuID));
        }

        /// <summary>
        /// Narrows the same check to a single order line.
        /// </summary>
        public bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, int orderLineID, string whLoginID)
        {
            return Exists(dataBase, tran, whLoginID, " AND SKU_ID = @SKU_ID AND ORDER_LINE_ID = @ORDER_LINE_ID", containerID, orderID, DAHelper.Param("SKU_ID", skuID), DAHelper.Param("ORDER_LINE_ID", orderLineID));
        }

        /// <summary>
        /// Passes an empty AND text, so any row for the container and order counts.
        /// </summary>
        public bool CheckShipmentContainerIDUnique(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string whLoginID)
        {
            return Exists(dataBase, tran, whLoginID, string.Empty, containerID, orderID);
        }

        public int DeleteShipmentContainer(DataBase dataBase, DbTransaction tran, List<string> shipmentContainerID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Removes every row of the listed containers across all orders. InList fills ps with
            // parameters prefixed ID.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SHIPMENT_CONTAINER WHERE CONTAINER_ID IN {1}", whLoginID, DAHelper.InList(shipmentContainerID, ps, "ID")), ps.ToArray());
        }

        public int DeleteShipmentContainerByOrderLineID(DataBase dataBase, DbTransaction tran, string containerID, string orderID, string skuID, int orderLineID, string whLoginID)
        {
            // Deletes the single packed line matched by SQL_LINE. The format string ends at WHERE
            // with no space because SQL_LINE supplies it.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SHIPMENT_CONTAINER WHERE", whLoginID) + SQL_LINE,
                DAHelper.Param("CONTAINER_ID", containerID), DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("ORDER_LINE_ID", orderLineID));
        }

        /// <summary>
        /// Deletes the order's containers; where is the caller's " AND ..." (may be empty).
        /// </summary>
        public void DeleteShipmentContainerByWhere(DataBase dataBase, DbTransaction tran, string orderID, string where, string whLoginID)
        {
            // Only @ORDER_ID is bound, so the where text can refer to no other parameter. The
            // trailing space in the format string separates it from the appended text.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}SHIPMENT_CONTAINER WHERE ORDER_ID = @ORDER_ID ", whLoginID) + where, DAHelper.Param("ORDER_ID", orderID));
        }

        /// <summary>
        /// Nests the from-container in the to-container.
        /// </summary>
        public int EncaseNesting(string strFromContainerID, string strToContainerID, string whLoginID)
        {
            // Every row of the from-container gets the new parent, whatever its order. Only
            // PARENT_CONTAINER_ID and UPDATED_DATE change.
            return DAHelper.Execute(null, null, string.Format("UPDATE {0}SHIPMENT_CONTAINER SET PARENT_CONTAINER_ID = @TO_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE CONTAINER_ID = @FROM_ID", whLoginID),
                DAHelper.Param("TO_ID", strToContainerID), DAHelper.Param("FROM_ID", strFromContainerID));
        }

        public ShipmentContainerInfo GetShipmentContainerByID(string shipmentcontainerID, string orderID, string whLoginID)
        {
            // A container can have rows for many lines, so the row with the lowest ORDER_LINE_ID
            // is returned, or null when the container has none for this order.
            return First(null, null, whLoginID, " WHERE SC.CONTAINER_ID = @CONTAINER_ID AND SC.ORDER_ID = @ORDER_ID ORDER BY SC.ORDER_LINE_ID", DAHelper.Param("CONTAINER_ID", shipmentcontainerID), DAHelper.Param("ORDER_ID", orderID));
        }

        public ShipmentContainerInfo GetShipmentContainerByID(DataBase dataBase, DbTransaction tran, string containerID, string whLoginID)
        {
            // With no order filter, the row returned is the first by ORDER_ID and then
            // ORDER_LINE_ID.
            return First(dataBase, tran, whLoginID, " WHERE SC.CONTAINER_ID = @CONTAINER_ID ORDER BY SC.ORDER_ID, SC.ORDER_LINE_ID", DAHelper.Param("CONTAINER_ID", containerID));
        }

        public List<ShipmentContainerInfo> GetShipmentContainerByOrderID(string orderID, string whLoginID)
        {
            // Returns all rows of the order sorted by container, then by order line.
            return List(null, null, whLoginID, " WHERE SC.ORDER_ID = @ORDER_ID ORDER BY SC.CONTAINER_ID, SC.ORDER_LINE_ID", DAHelper.Param("ORDER_ID", orderID));
        }

        public List<ShipmentContainerInfo> GetShipmentContainerListByOrderID(string orderID, string containerID, string whLoginID)
        {
            // A null or empty containerID turns off the container filter, because the COALESCE
            // test is then true and every container of the order is returned. With containerID
            // BOX1, only BOX1's rows come back.
            return List(null, null, whLoginID, " WHERE SC.ORDER_ID = @ORDER_ID AND (COALESCE(@CONTAINER_ID, '') = '' OR SC.CONTAINER_ID = @CONTAINER_ID) ORDER BY SC.CONTAINER_ID, SC.ORDER_LINE_ID",
                DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("CONTAINER_ID", containerID));
        }

        public int InsertShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // DAHelper.Bind gets the formatted SQL together with the entity to produce the
            // parameter values.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, shipmentContainerInfo));
        }

        /// <summary>
        /// A scan adds its quantity to the packed line.
        /// </summary>
        public int ScanUpdateShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID)
        {
            // QTY grows by the entity's QTY, with null counting as 0: a line holding 5 that is
            // scanned with QTY 1 becomes 6. The entity must carry UPDATED_BY and the four key
            // values used by SQL_LINE.
            string sql = string.Format("UPDATE {0}SHIPMENT_CONTAINER SET QTY = COALESCE(QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE", whLoginID) + SQL_LINE;
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, shipmentContainerInfo));
        }

        public int UpdateShipmentContainer(DataBase dataBase, DbTransaction tran, ShipmentContainerInfo shipmentContainerInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Overwrites every non-key column with the entity's values, unlike the scan update,
            // which only adds to QTY.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, shipmentContainerInfo));
        }

        private static bool Exists(DataBase dataBase, DbTransaction tran, string whLoginID, string and, string containerID, string orderID, params DbParameter[] ps)
        {
            // CONTAINER_ID and ORDER_ID are always bound, so the and text may use them along with
            // any extra parameters passed in ps.
            List<DbParameter> all = new List<DbParameter>(ps) { DAHelper.Param("CONTAINER_ID", containerID), DAHelper.Param("ORDER_ID", orderID) };
            // The and text is appended after the base condition, so it must begin with a space and
            // AND, or be empty.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}SHIPMENT_CONTAINER WHERE CONTAINER_ID = @CONTAINER_ID AND ORDER_ID = @ORDER_ID", whLoginID) + and, all.ToArray());
        }

        private static List<ShipmentContainerInfo> List(DataBase dataBase, DbTransaction tran, string whLoginID, string where, params DbParameter[] ps)
        {
            // The where text is appended to the base SELECT as it is, so it must start with a
            // space.
            return DAHelper.ToList<ShipmentContainerInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + where, ps));
        }

        private static ShipmentContainerInfo First(DataBase dataBase, DbTransaction tran, string whLoginID, string where, params DbParameter[] ps)
        {
            List<ShipmentContainerInfo> list = List(dataBase, tran, whLoginID, where, ps);
            return list.Count > 0 ? list[0] : null;
        }
    }
}
