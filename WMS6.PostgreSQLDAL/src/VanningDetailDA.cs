/*
 * Reads and writes the packing rows of a vanning under the warehouse prefix whLoginID, which each
 * statement places before its table names through the {0} slot. Plain CRUD goes straight to
 * VANNING_DETAIL, keyed by vanning and container. The four GetVanningDetailByID* lookups build one
 * container's candidate lines through Lines, which chooses the order-line or pick-line query and
 * the one-order or wave-orders filter, and wraps a shared packed-quantity subquery twice. Each
 * returned row already carries the requested vanning and container IDs. Methods taking a DataBase
 * and DbTransaction can run inside the caller's transaction, and the two short overloads pass null
 * for both.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 装箱明细 (VANNING_DETAIL): what a container of a vanning holds. The lines to pack come from the
    /// order's lines (ORDER_DETAIL) or picks (PICK_DETAIL), of one order or of the orders of a wave
    /// (WAVE_DETAIL), each with TOTAL_QTY to pack, AMOUNT packed in the vanning and QTY in the container.
    /// </summary>
    public class VanningDetailDA : IVanningDetailDA
    {
        private const string SQL_SELECT = "SELECT VD.* FROM {0}VANNING_DETAIL VD";
        /// <summary>
        /// Uses the VD alias, so it can only follow a statement that names VANNING_DETAIL as VD,
        /// such as SQL_SELECT or the delete by container.
        /// </summary>
        private const string SQL_BY_CONTAINER = " WHERE VD.VANNING_ID = @VANNING_ID AND VD.CONTAINER_ID = @CONTAINER_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the database's LOCALTIMESTAMP, not from the
        /// entity; every other column is a parameter bound through DAHelper.Bind.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}VANNING_DETAIL (AMOUNT, BAR_CODE, CONTAINER_ID, CONTAINER_NO, CONTAINER_TYPE, CREATED_BY, CREATED_DATE, EXTERN_LINE_ID, EXTERN_ORDER_ID, HEIGHT, IS_ACTIVE, LENGTH, LOC, LOT, LPN_ID, MULTI_FLAG, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, PARENT_CONTAINER_ID, PICK_DETAIL_ID, QTY, REMARK, SEAL_NO, SKU_ID, STATUS, TOTAL_QTY, UOM_ID, UPDATED_BY, UPDATED_DATE, VANNIND_LINE_ID, VANNING_ID, VOLUME, WEIGHT, WIDTH) VALUES (@AMOUNT, @BAR_CODE, @CONTAINER_ID, @CONTAINER_NO, @CONTAINER_TYPE, @CREATED_BY, LOCALTIMESTAMP, @EXTERN_LINE_ID, @EXTERN_ORDER_ID, @HEIGHT, @IS_ACTIVE, @LENGTH, @LOC, @LOT, @LPN_ID, @MULTI_FLAG, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @PARENT_CONTAINER_ID, @PICK_DETAIL_ID, @QTY, @REMARK, @SEAL_NO, @SKU_ID, @STATUS, @TOTAL_QTY, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP, @VANNIND_LINE_ID, @VANNING_ID, @VOLUME, @WEIGHT, @WIDTH)";
        /// <summary>
        /// The row is found by vanning, container, order, order line and pick. IS NOT DISTINCT FROM
        /// lets a NULL column match a NULL parameter, so an order-line row with no PICK_DETAIL_ID
        /// still matches when the pick is null. CREATED_BY and CREATED_DATE stay as inserted, and
        /// the key columns in the SET list receive the values they were matched on.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}VANNING_DETAIL SET AMOUNT = @AMOUNT, BAR_CODE = @BAR_CODE, CONTAINER_NO = @CONTAINER_NO, CONTAINER_TYPE = @CONTAINER_TYPE, EXTERN_LINE_ID = @EXTERN_LINE_ID, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, HEIGHT = @HEIGHT, IS_ACTIVE = @IS_ACTIVE, LENGTH = @LENGTH, LOC = @LOC, LOT = @LOT, LPN_ID = @LPN_ID, MULTI_FLAG = @MULTI_FLAG, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PARENT_CONTAINER_ID = @PARENT_CONTAINER_ID, PICK_DETAIL_ID = @PICK_DETAIL_ID, QTY = @QTY, REMARK = @REMARK, SEAL_NO = @SEAL_NO, SKU_ID = @SKU_ID, STATUS = @STATUS, TOTAL_QTY = @TOTAL_QTY, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VANNIND_LINE_ID = @VANNIND_LINE_ID, VOLUME = @VOLUME, WEIGHT = @WEIGHT, WIDTH = @WIDTH WHERE VANNING_ID = @VANNING_ID AND CONTAINER_ID = @CONTAINER_ID AND ORDER_ID IS NOT DISTINCT FROM @ORDER_ID AND ORDER_LINE_ID IS NOT DISTINCT FROM @ORDER_LINE_ID AND PICK_DETAIL_ID IS NOT DISTINCT FROM @PICK_DETAIL_ID";
        /// <summary>
        /// The subquery's closing parenthesis is not in this text; Lines adds it, either alone or
        /// after a container filter. {1} is the line table's alias, {2} the VANNING_DETAIL column
        /// holding the line's key and {3} the line table's key column, cast to VARCHAR so both
        /// sides compare as text. COALESCE turns "no packed rows" into 0.
        /// </summary>
        private const string SQL_PACKED = "(SELECT COALESCE(SUM(VD.QTY), 0) FROM {0}VANNING_DETAIL VD WHERE VD.VANNING_ID = @VANNING_ID AND VD.ORDER_ID = {1}.ORDER_ID AND VD.{2} = CAST({1}.{3} AS VARCHAR)";
        private const string SQL_ORDER_LINES = "SELECT @VANNING_ID AS VANNING_ID, @CONTAINER_ID AS CONTAINER_ID, OD.ORDER_ID, CAST(OD.LINE_ID AS VARCHAR) AS ORDER_LINE_ID, OD.EXTERN_ORDER_ID, OD.EXTERN_LINE_ID,"
            + " OD.OWNER_ID, OD.SKU_ID, OD.PACK_ID, OD.UOM_ID, OD.LOT, OD.ORIGINAL_QTY AS TOTAL_QTY, {2} AS AMOUNT, {3} AS QTY FROM {0}ORDER_DETAIL OD WHERE OD.ORDER_ID {1} ORDER BY OD.ORDER_ID, OD.LINE_ID";
        /// <summary>
        /// Takes PICK_DETAIL lines, with TOTAL_QTY as the pick's QTY. The pick's location, lot and
        /// LPN come along, and rows are ordered by order, then pick ID.
        /// </summary>
        private const string SQL_PICK_LINES = "SELECT @VANNING_ID AS VANNING_ID, @CONTAINER_ID AS CONTAINER_ID, PD.ORDER_ID, CAST(PD.ORDER_LINE_ID AS VARCHAR) AS ORDER_LINE_ID, PD.PICK_DETAIL_ID,"
            + " PD.OWNER_ID, PD.SKU_ID, PD.PACK_ID, PD.UOM_ID, PD.LOT, PD.LOC, PD.LPN_ID, PD.QTY AS TOTAL_QTY, {2} AS AMOUNT, {3} AS QTY FROM {0}PICK_DETAIL PD WHERE PD.ORDER_ID {1} ORDER BY PD.ORDER_ID, PD.PICK_DETAIL_ID";
        private const string SQL_ONE_ORDER = "= @ORDER_ID";
        private const string SQL_WAVE_ORDERS = "IN (SELECT WD.ORDER_ID FROM {0}WAVE_DETAIL WD WHERE WD.WAVE_ID = @ORDER_ID)";

        public bool CheckVanningDetailIDUnique(string vanningID, string containerID, string whLoginID)
        {
            return CheckVanningDetailIDUnique(null, null, vanningID, containerID, whLoginID);
        }

        /// <summary>
        /// True when the query finds any row for this vanning and container.
        /// </summary>
        public bool CheckVanningDetailIDUnique(DataBase dataBase, DbTransaction tran, string vanningID, string containerID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_BY_CONTAINER, ByContainer(vanningID, containerID));
        }

        public int DeleteVanningDetail(DataBase dataBase, DbTransaction tran, List<string> vanningID, string whLoginID)
        {
            // InList fills ps with the parameters its IN list names. C# evaluates arguments left
            // to right, so the string.Format call, and with it InList, runs before ps.ToArray(),
            // and the array already holds them.
            List<DbParameter> ps = new List<DbParameter>();
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}VANNING_DETAIL WHERE VANNING_ID IN {1}", whLoginID, DAHelper.InList(vanningID, ps, "ID")), ps.ToArray());
        }

        public int DeleteVanningDetailByContainerID(string vanningID, string containerID, string whLoginID)
        {
            return DeleteVanningDetailByContainerID(null, null, vanningID, containerID, whLoginID);
        }

        public int DeleteVanningDetailByContainerID(DataBase dataBase, DbTransaction tran, string vanningID, string containerID, string whLoginID)
        {
            // The VD alias after the table name lets SQL_BY_CONTAINER's VD columns resolve. Every
            // row of the container is deleted, whatever its order or pick.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}VANNING_DETAIL VD", whLoginID) + SQL_BY_CONTAINER, ByContainer(vanningID, containerID));
        }

        /// <summary>
        /// The container's first row (its type, measures and seal), or null.
        /// </summary>
        public VanningDetailInfo GetVanningDetailByID(string vanningID, string containerID, string whLoginID)
        {
            // When a container has several rows, the one with the lowest ROW_ID is returned.
            string sql = string.Format(SQL_SELECT, whLoginID) + SQL_BY_CONTAINER + " ORDER BY VD.ROW_ID LIMIT 1";
            return DAHelper.First<VanningDetailInfo>(DAHelper.Query(sql, ByContainer(vanningID, containerID)));
        }

        public List<VanningDetailInfo> GetVanningDetailByIDOrder(string vanningID, string orderID, string containerID, string whLoginID)
        {
            // Takes the one order's lines from ORDER_DETAIL; packed amounts match
            // VANNING_DETAIL.ORDER_LINE_ID against OD.LINE_ID.
            return Lines(SQL_ORDER_LINES, "OD", "ORDER_LINE_ID", "LINE_ID", SQL_ONE_ORDER, vanningID, orderID, containerID, whLoginID);
        }

        public List<VanningDetailInfo> GetVanningDetailByIDPick(string vanningID, string orderID, string containerID, string whLoginID)
        {
            // Takes the order's picks; packed amounts match VANNING_DETAIL.PICK_DETAIL_ID against
            // PD.PICK_DETAIL_ID, so quantities are counted per pick, not per order line.
            return Lines(SQL_PICK_LINES, "PD", "PICK_DETAIL_ID", "PICK_DETAIL_ID", SQL_ONE_ORDER, vanningID, orderID, containerID, whLoginID);
        }

        public List<VanningDetailInfo> GetVanningDetailByIDWaveOrder(string vanningID, string orderID, string containerID, string whLoginID)
        {
            // Same as GetVanningDetailByIDOrder, except that orderID is a wave ID and the lines of
            // all the wave's orders come back.
            return Lines(SQL_ORDER_LINES, "OD", "ORDER_LINE_ID", "LINE_ID", SQL_WAVE_ORDERS, vanningID, orderID, containerID, whLoginID);
        }

        public List<VanningDetailInfo> GetVanningDetailByIDWavePick(string vanningID, string orderID, string containerID, string whLoginID)
        {
            // The pick-based lookup for a wave, where orderID is a wave ID.
            return Lines(SQL_PICK_LINES, "PD", "PICK_DETAIL_ID", "PICK_DETAIL_ID", SQL_WAVE_ORDERS, vanningID, orderID, containerID, whLoginID);
        }

        public List<VanningDetailInfo> GetVanningDetailByOrder(string vanningID, string whLoginID)
        {
            // Returns the rows of every container of the vanning, grouped by container, then order
            // and line, with ROW_ID as the final tiebreak.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE VD.VANNING_ID = @VANNING_ID ORDER BY VD.CONTAINER_ID, VD.ORDER_ID, VD.ORDER_LINE_ID, VD.ROW_ID";
            return DAHelper.ToList<VanningDetailInfo>(DAHelper.Query(sql, DAHelper.Param("VANNING_ID", vanningID)));
        }

        public int GetVanningDetailMaxLineID(string vanningID, string whLoginID)
        {
            object max = DAHelper.Scalar(null, null, string.Format("SELECT MAX(VANNIND_LINE_ID) FROM {0}VANNING_DETAIL WHERE VANNING_ID = @VANNING_ID", whLoginID), DAHelper.Param("VANNING_ID", vanningID));
            // A null from Scalar is read as 0; any other value is converted to int.
            return max == null ? 0 : System.Convert.ToInt32(max);
        }

        public int InsertVanningDetail(DataBase dataBase, DbTransaction tran, VanningDetailInfo vanningDetailInfo, string whLoginID)
        {
            // The row's creation and update stamps come from the database clock.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, vanningDetailInfo));
        }

        /// <summary>
        /// Updates the row of the container for the same order line and pick.
        /// </summary>
        public int UpdateVanningDetail(DataBase dataBase, DbTransaction tran, VanningDetailInfo vanningDetailInfo, string whLoginID)
        {
            // Returns 0 when no row shares the vanning, container, order, line and pick; nothing
            // is inserted in that case.
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, vanningDetailInfo));
        }

        private static DbParameter[] ByContainer(string vanningID, string containerID)
        {
            // The parameter pair SQL_BY_CONTAINER needs, shared by the existence check, the delete
            // by container and the single-row read.
            return new DbParameter[] { DAHelper.Param("VANNING_ID", vanningID), DAHelper.Param("CONTAINER_ID", containerID) };
        }

        /// <summary>
        /// The lines to pack (ORDER_DETAIL or PICK_DETAIL under alias) of the order or the wave's orders, with the quantities packed.
        /// </summary>
        private static List<VanningDetailInfo> Lines(string sqlLines, string alias, string packedColumn, string lineColumn, string orders, string vanningID, string orderID, string containerID, string whLoginID)
        {
            // packed becomes an open subquery. For picks, for example, it ends in
            // "VD.PICK_DETAIL_ID = CAST(PD.PICK_DETAIL_ID AS VARCHAR)".
            string packed = string.Format(SQL_PACKED, whLoginID, alias, packedColumn, lineColumn);
            // AMOUNT closes the subquery at once, so it sums the line across every container of
            // the vanning; QTY first adds the container filter. Example: a line with 3 packed in
            // C1 and 2 in C2, asked for C2, gives AMOUNT 3 + 2 = 5 and QTY 2.
            string sql = string.Format(sqlLines, whLoginID, string.Format(orders, whLoginID), packed + ")", packed + " AND VD.CONTAINER_ID = @CONTAINER_ID)");
            // All three parameters are passed every time; @ORDER_ID means an order or a wave,
            // depending on the filter chosen.
            return DAHelper.ToList<VanningDetailInfo>(DAHelper.Query(sql, DAHelper.Param("VANNING_ID", vanningID), DAHelper.Param("CONTAINER_ID", containerID), DAHelper.Param("ORDER_ID", orderID)));
        }
    }
}
