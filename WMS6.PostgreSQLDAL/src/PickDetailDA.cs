/*
 * Reads and writes pick lines in PICK_DETAIL. Most reads go through List, which builds the select
 * with Select and appends the caller's where text, so one string both filters the rows and decides
 * which extra tables are joined. Results are mapped to PickDetailInfo, and First or IDs cut them
 * down to one row or to ID strings. Single-column writes go through Set, which puts the
 * assignments into SQL_SET and always adds UPDATED_BY and the key. Every statement puts whLoginID
 * before each table name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Text.RegularExpressions;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 拣货明细 (PICK_DETAIL). The callers' where-strings may name the order line (OD), the lot's
    /// attributes (LA), the order's wave (WD) and the location (L): those joins are added when named.
    /// </summary>
    public class PickDetailDA : IPickDetailDA
    {
        private const string SQL_SELECT = "SELECT PD.* FROM {0}PICK_DETAIL PD";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the database clock at insert, whatever the
        /// entity holds. PICK_DETAIL_ID is bound from the entity, so it must be set before the
        /// insert.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PICK_DETAIL (ALT_SKU_ID, CASE_ID, CREATED_BY, CREATED_DATE, DROP_ID, EFFECTIVE_DATE, FREIGHT_CHARGES, IS_CLOSED, LOAD_QTY, LOC, LOT, LPN_ID, MOVED_QTY, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, PICK_DETAIL_ID, PICK_METHOD, PREALLOCATE_PICK_DETAIL_ID, QC_STATUS, QTY, SEQ_NO, SKU_DESCR, SKU_ID, STATUS, TO_LOC, UOM_ID, UOM_QTY, UPDATE_SOURCE, UPDATED_BY, UPDATED_DATE, WAVE_ID) VALUES (@ALT_SKU_ID, @CASE_ID, @CREATED_BY, LOCALTIMESTAMP, @DROP_ID, @EFFECTIVE_DATE, @FREIGHT_CHARGES, @IS_CLOSED, @LOAD_QTY, @LOC, @LOT, @LPN_ID, @MOVED_QTY, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @PICK_DETAIL_ID, @PICK_METHOD, @PREALLOCATE_PICK_DETAIL_ID, @QC_STATUS, @QTY, @SEQ_NO, @SKU_DESCR, @SKU_ID, @STATUS, @TO_LOC, @UOM_ID, @UOM_QTY, @UPDATE_SOURCE, @UPDATED_BY, LOCALTIMESTAMP, @WAVE_ID)";
        /// <summary>
        /// Rewrites every column from the entity by PICK_DETAIL_ID and stamps UPDATED_DATE;
        /// CREATED_BY and CREATED_DATE keep their inserted values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PICK_DETAIL SET ALT_SKU_ID = @ALT_SKU_ID, CASE_ID = @CASE_ID, DROP_ID = @DROP_ID, EFFECTIVE_DATE = @EFFECTIVE_DATE, FREIGHT_CHARGES = @FREIGHT_CHARGES, IS_CLOSED = @IS_CLOSED, LOAD_QTY = @LOAD_QTY, LOC = @LOC, LOT = @LOT, LPN_ID = @LPN_ID, MOVED_QTY = @MOVED_QTY, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PICK_METHOD = @PICK_METHOD, PREALLOCATE_PICK_DETAIL_ID = @PREALLOCATE_PICK_DETAIL_ID, QC_STATUS = @QC_STATUS, QTY = @QTY, SEQ_NO = @SEQ_NO, SKU_DESCR = @SKU_DESCR, SKU_ID = @SKU_ID, STATUS = @STATUS, TO_LOC = @TO_LOC, UOM_ID = @UOM_ID, UOM_QTY = @UOM_QTY, UPDATE_SOURCE = @UPDATE_SOURCE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, WAVE_ID = @WAVE_ID WHERE PICK_DETAIL_ID = @PICK_DETAIL_ID";
        private const string SQL_SET = "UPDATE {0}PICK_DETAIL SET {1}, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE PICK_DETAIL_ID = @PICK_DETAIL_ID";

        #region Read

        public PickDetailInfo GetPickDetailByID(string pickDetailID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPickDetailByID(null, null, pickDetailID, whLoginID, pubParasInfo);
        }

        public PickDetailInfo GetPickDetailByID(DataBase dataBase, DbTransaction tran, string pickDetailID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // This where names no alias, so Select adds no joins; the first matching row is
            // returned, or null if none matches.
            return First(List(dataBase, tran, whLoginID, " WHERE PD.PICK_DETAIL_ID = @ID", DAHelper.Param("ID", pickDetailID)));
        }

        public List<PickDetailInfo> GetPickDetailByLpnID(string lpnID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return List(null, null, whLoginID, " WHERE PD.LPN_ID = @ID ORDER BY PD.PICK_DETAIL_ID", DAHelper.Param("ID", lpnID));
        }

        public List<PickDetailInfo> GetPickDetailByOrderID(string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPickDetailByOrderID(orderID, string.Empty, whLoginID, pubParasInfo);
        }

        public List<PickDetailInfo> GetPickDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return List(dataBase, tran, whLoginID, " WHERE PD.ORDER_ID = @ID ORDER BY PD.PICK_DETAIL_ID", DAHelper.Param("ID", orderID));
        }

        /// <summary>
        /// The order's picks; condition is the caller's " AND ..." on PD.
        /// </summary>
        public List<PickDetailInfo> GetPickDetailByOrderID(string orderID, string condition, string whLoginID, PubParasInfo pubParasInfo)
        {
            // condition is pasted between the order filter and ORDER BY. Because it is part of the
            // where text, naming OD, LA, WD or L in it also makes Select add that join.
            return List(null, null, whLoginID, " WHERE PD.ORDER_ID = @ID " + condition + " ORDER BY PD.PICK_DETAIL_ID", DAHelper.Param("ID", orderID));
        }

        public List<PickDetailInfo> GetPickDetailByOrderID(DataBase dataBase, DbTransaction tran, string orderID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // lineID is parsed in C# with int.Parse, so a non-numeric value throws FormatException
            // and null throws ArgumentNullException before any query runs.
            return List(dataBase, tran, whLoginID, " WHERE PD.ORDER_ID = @ID AND PD.ORDER_LINE_ID = @LINE_ID ORDER BY PD.PICK_DETAIL_ID", DAHelper.Param("ID", orderID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        public DataSet GetPickDetailByQueryList(List<string> sqlQuery, PickDetailQueryEntity pickDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The where text is built once and used twice: Select scans it for aliases to choose
            // the joins, and then it is appended after them.
            string where = DAHelper.Where(sqlQuery);
            // Joined tables only filter, because the select list stays PD.*, but a WD join can
            // repeat a pick once for each wave of its order.
            return DAHelper.Query(DAHelper.Page(Select(whLoginID, where) + where, pickDetailQueryEntity, "PD.PICK_DETAIL_ID"));
        }

        /// <summary>
        /// The first pick that the caller's " WHERE ..." finds.
        /// </summary>
        public PickDetailInfo GetPickDetailByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo)
        {
            // strWhere is appended straight after the joins, so it must be empty or start with
            // WHERE; a null strWhere selects every pick and returns the first.
            return First(List(null, null, whLoginID, strWhere));
        }

        /// <summary>
        /// Every pick of the LPN, shipped ones too: the RF's LPN shipping refuses an LPN whose picks are all shipped.
        /// </summary>
        public List<string> GetPickDetailIDByLpn(string lpnID, string whLoginID)
        {
            return IDs(whLoginID, " WHERE PD.LPN_ID = @ID", DAHelper.Param("ID", lpnID));
        }

        public List<string> GetPickDetailIDByOrderID(string orderID, string status, string whLoginID)
        {
            return IDs(whLoginID, " WHERE PD.ORDER_ID = @ID AND PD.STATUS = @STATUS", DAHelper.Param("ID", orderID), DAHelper.Param("STATUS", status));
        }

        public List<string> GetPickDetailIDByOrderLineID(string orderID, string orderLineID, string status, string whLoginID)
        {
            return GetPickDetailIDByOrderLineID(null, null, orderID, orderLineID, status, whLoginID);
        }

        public List<string> GetPickDetailIDByOrderLineID(DataBase dataBase, DbTransaction tran, string orderID, string orderLineIDs, string status, string whLoginID)
        {
            // Uses List directly because IDs has no database or transaction parameters; the ORDER
            // BY is written here because List adds none.
            List<PickDetailInfo> list = List(dataBase, tran, whLoginID, " WHERE PD.ORDER_ID = @ID AND PD.ORDER_LINE_ID = @LINE_ID AND PD.STATUS = @STATUS ORDER BY PD.PICK_DETAIL_ID",
                DAHelper.Param("ID", orderID), DAHelper.Param("LINE_ID", int.Parse(orderLineIDs)), DAHelper.Param("STATUS", status));
            return list.ConvertAll(p => p.PickDetailID);
        }

        public List<PickDetailInfo> GetPickDetailsByID(DataBase dataBase, DbTransaction tran, List<string> lstPickDetails, string whLoginID, PubParasInfo pubParasInfo)
        {
            // A null or empty list returns an empty result without a query, so no IN list is ever
            // built from nothing.
            if (lstPickDetails == null || lstPickDetails.Count == 0)
            {
                return new List<PickDetailInfo>();
            }
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds one parameter per ID to ps as it builds the text, which is why ps is
            // converted only after this line.
            string where = " WHERE PD.PICK_DETAIL_ID IN " + DAHelper.InList(lstPickDetails, ps, "ID") + " ORDER BY PD.PICK_DETAIL_ID";
            return List(dataBase, tran, whLoginID, where, ps.ToArray());
        }

        public List<PickDetailInfo> GetPickDetailsByID(List<string> pickDetailIDS, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPickDetailsByID(null, null, pickDetailIDS, whLoginID, pubParasInfo);
        }

        public List<PickDetailInfo> GetPickDetailsByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo)
        {
            return List(null, null, whLoginID, strWhere);
        }

        public List<PickDetailInfo> GetPickDetailsByWhere(DataBase dataBase, DbTransaction tran, string strWhere, string whLoginID, PubParasInfo pubParasInfo)
        {
            return List(dataBase, tran, whLoginID, strWhere);
        }

        /// <summary>
        /// The order's picks whose shipping has not been printed, that is, not shipped yet.
        /// </summary>
        public DataSet GetUnPrintShippingPickDetailIDByOrderID(string orderID, string whLoginID)
        {
            // STATUS <> 'Shipped' also leaves out picks whose STATUS is NULL, because a comparison
            // with NULL is not true.
            return DAHelper.Query(string.Format("SELECT PD.PICK_DETAIL_ID FROM {0}PICK_DETAIL PD WHERE PD.ORDER_ID = @ID AND PD.STATUS <> 'Shipped' ORDER BY PD.PICK_DETAIL_ID", whLoginID), DAHelper.Param("ID", orderID));
        }

        #endregion

        #region Write

        public void DeletePickDetailByID(DataBase dataBase, DbTransaction tran, string pickDetailID, string whLoginID)
        {
            // The affected-row count is discarded, so deleting an unknown ID gives no sign.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}PICK_DETAIL WHERE PICK_DETAIL_ID = @ID", whLoginID), DAHelper.Param("ID", pickDetailID));
        }

        public int InsertPickDetail(DataBase dataBase, DbTransaction tran, PickDetailInfo pickDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, pickDetailInfo));
        }

        public int UpdatePickDetail(PickDetailInfo pickDetailInfo, string whLoginID)
        {
            return UpdatePickDetail(null, null, pickDetailInfo, whLoginID);
        }

        public int UpdatePickDetail(DataBase dataBase, DbTransaction tran, PickDetailInfo pickDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, pickDetailInfo));
        }

        /// <summary>
        /// Sets the pick's quantity (the callers pass the quantity that remains).
        /// </summary>
        public void UpdatePickDetailQty(DataBase dataBase, DbTransaction tran, string pickDetailID, decimal difQty, string updatedBy, string whLoginID)
        {
            // Writes difQty straight into QTY instead of adding or subtracting it, so passing 3
            // sets QTY to 3.
            Set(dataBase, tran, whLoginID, pickDetailID, updatedBy, "QTY = @QTY", DAHelper.Param("QTY", difQty));
        }

        public void UpdatePickDetailStatus(DataBase dataBase, DbTransaction tran, string pickDetailID, string status, string updateBy, string whLoginID)
        {
            Set(dataBase, tran, whLoginID, pickDetailID, updateBy, "STATUS = @STATUS", DAHelper.Param("STATUS", status));
        }

        public void UpdatePickDetailStatusAndPickToLoc(DataBase dataBase, DbTransaction tran, string pickDetailID, string status, string toLoc, string updatedBy, string whLoginID)
        {
            Set(dataBase, tran, whLoginID, pickDetailID, updatedBy, "STATUS = @STATUS, TO_LOC = @TO_LOC", DAHelper.Param("STATUS", status), DAHelper.Param("TO_LOC", toLoc));
        }

        public void UpdatePickDetailUpdateDateByPickDetailID(DataBase dataBase, DbTransaction tran, string pickDetailID, string actualShipDate, string userID, string whLoginID)
        {
            // The date string is cast to TIMESTAMP by the database, so a value it cannot parse
            // fails there; userID becomes UPDATED_BY.
            Set(dataBase, tran, whLoginID, pickDetailID, userID, "EFFECTIVE_DATE = CAST(@SHIP_DATE AS TIMESTAMP)", DAHelper.Param("SHIP_DATE", actualShipDate));
        }

        #endregion

        /// <summary>
        /// The select with the joins that the where-string names.
        /// </summary>
        private static string Select(string whLoginID, string where)
        {
            string sql = string.Format(SQL_SELECT, whLoginID);
            where = where ?? string.Empty;
            // Each join is added only when its alias appears as "alias." in the where text. For
            // example, " WHERE LA.LOT_ATTR01 = 'x' AND L.ZONE_ID = 'Z'" adds the LOT_ATTRIBUTE and
            // LOCATION joins and nothing else.
            if (Names(where, "OD"))
            {
                // OD is the order lines together with their order's REFERENCE_NUM, matched on
                // order and line, so a where can filter picks by the order's reference.
                sql += string.Format(" LEFT JOIN (SELECT D.*, O.REFERENCE_NUM FROM {0}ORDER_DETAIL D JOIN {0}ORDERS O ON O.ORDER_ID = D.ORDER_ID) OD ON OD.ORDER_ID = PD.ORDER_ID AND OD.LINE_ID = PD.ORDER_LINE_ID", whLoginID);
            }
            if (Names(where, "LA"))
            {
                sql += string.Format(" LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = PD.LOT", whLoginID);
            }
            if (Names(where, "WD"))
            {
                // DISTINCT leaves one row per wave and order, so a pick is joined once per wave
                // that holds its order, not once per wave line.
                sql += string.Format(" LEFT JOIN (SELECT DISTINCT WAVE_ID, ORDER_ID FROM {0}WAVE_DETAIL) WD ON WD.ORDER_ID = PD.ORDER_ID", whLoginID);
            }
            if (Names(where, "L"))
            {
                sql += string.Format(" LEFT JOIN {0}LOCATION L ON L.LOC = PD.LOC", whLoginID);
            }
            return sql;
        }

        private static bool Names(string where, string alias)
        {
            // The word boundary before the alias and the dot after it mean "L." matches in " AND
            // L.ZONE_ID" but not in "SKU_L." or "PD.LOC". Aliases inside quoted literals match
            // too.
            return Regex.IsMatch(where, @"\b" + alias + @"\.");
        }

        private static void Set(DataBase dataBase, DbTransaction tran, string whLoginID, string pickDetailID, string updatedBy, string assignments, params DbParameter[] ps)
        {
            // The caller's parameters come first, then UPDATED_BY and PICK_DETAIL_ID, which
            // SQL_SET always references.
            List<DbParameter> all = new List<DbParameter>(ps) { DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("PICK_DETAIL_ID", pickDetailID) };
            DAHelper.Execute(dataBase, tran, string.Format(SQL_SET, whLoginID, assignments), all.ToArray());
        }

        private static List<PickDetailInfo> List(DataBase dataBase, DbTransaction tran, string whLoginID, string where, params DbParameter[] ps)
        {
            return DAHelper.ToList<PickDetailInfo>(DAHelper.Query(dataBase, tran, Select(whLoginID, where) + where, ps));
        }

        private static List<string> IDs(string whLoginID, string where, params DbParameter[] ps)
        {
            // Appends its own ORDER BY, so the where passed in must not already end with one.
            return List(null, null, whLoginID, where + " ORDER BY PD.PICK_DETAIL_ID", ps).ConvertAll(p => p.PickDetailID);
        }

        private static PickDetailInfo First(List<PickDetailInfo> list)
        {
            // Null when the list is empty; otherwise the first row in the query's order.
            return list.Count > 0 ? list[0] : null;
        }
    }
}
