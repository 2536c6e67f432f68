/*
 * Reads and writes INV_LOT_LOC_LPN rows, each keyed by lot, location and LPN, with PostgreSQL
 * statements whose table names get their prefix from whLoginID formatted into {0}. A null LPN is
 * stored and looked up as an empty string, so Key and the insert's COALESCE must agree for lookups
 * and updates to find the rows that were written. Reads return an AVAILABLE_QTY computed in SQL,
 * and the stock searches keep only rows for which that same expression is positive. Overloads
 * without a DataBase and transaction pass nulls into the same DAHelper calls.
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
    /// 库存批次库位LPN (INV_LOT_LOC_LPN): stock of a lot at a location on an LPN. Qty, Status, ExpectedQty,
    /// PendingMoveIn and ArchiveQty updates set the value the caller computed; the allocation, picking and
    /// shipping types add the entity's quantities to the row.
    /// </summary>
    public class InvLotLocLpnDA : IInvLotLocLpnDA
    {
        /// <summary>
        /// Unaliased key filter, appended to statements on the bare table; every caller must bind
        /// LOT, LOC and LPN_ID, normally through Key.
        /// </summary>
        private const string SQL_KEY = " WHERE LOT = @LOT AND LOC = @LOC AND LPN_ID = @LPN_ID";
        /// <summary>
        /// AVAILABLE_QTY subtracts every committed or incoming quantity from QTY: for QTY 100,
        /// allocated 20, picked 10, expected 5, in-process 0 and pending move-in 15 it is 100 - 20
        /// - 10 - 5 - 0 - 15 = 50.
        /// </summary>
        private const string SQL_COLUMNS = "A.ROW_ID, A.WH_ID, A.LOT, A.LOC, A.LPN_ID, A.OWNER_ID, A.SKU_ID, A.QTY, A.ALLOCATED_QTY, A.PICKED_QTY, A.EXPECTED_QTY, A.PICKINPROCESS_QTY, A.PENDING_MOVE_IN, A.ARCHIVE_QTY, A.ARCHIVE_DATE, A.STATUS, A.CREATED_BY, A.CREATED_DATE, A.UPDATED_BY, A.UPDATED_DATE, A.QTY - A.ALLOCATED_QTY - A.PICKED_QTY - A.EXPECTED_QTY - A.PICKINPROCESS_QTY - A.PENDING_MOVE_IN AS AVAILABLE_QTY";
        private const string SQL_SELECT = "SELECT " + SQL_COLUMNS + " FROM {0}INV_LOT_LOC_LPN A";
        /// <summary>
        /// Appended after a WHERE clause that already exists, it drops rows on HOLD and rows whose
        /// available expression is zero or negative, so the 50 in the column example passes but a
        /// fully allocated row does not.
        /// </summary>
        private const string SQL_AVAILABLE = " AND A.STATUS <> 'HOLD' AND A.QTY - A.ALLOCATED_QTY - A.PICKED_QTY - A.EXPECTED_QTY - A.PICKINPROCESS_QTY - A.PENDING_MOVE_IN > 0";
        /// <summary>
        /// Grid query: the LEFT JOINs keep stock rows that have no SKU, lot attribute or receipt
        /// row, with those columns null; the receipt is found through the lot's LOT_ATTR10, and TS
        /// is always an empty byte string.
        /// </summary>
        private const string SQL_QUERY = "SELECT " + SQL_COLUMNS + ", A.ROW_ID AS ROWID, A.STATUS AS HOLD_STATUS, ''::BYTEA AS TS, B.DESCR AS SKU_DESCR, B.SKU_CLASS_ID, L.LOT_ATTR01, L.LOT_ATTR02, L.LOT_ATTR03, L.LOT_ATTR04, L.LOT_ATTR05, L.LOT_ATTR06, L.LOT_ATTR07, L.LOT_ATTR08, L.LOT_ATTR09, L.LOT_ATTR10, L.PRODUCE_DATE, L.EXPIRY_DATE, L.RECEIPT_DATE, L.EXTERNAL_LOT, L.VENDOR_ID, R.EXTERNAL_RECEIPT_ID FROM {0}INV_LOT_LOC_LPN A LEFT JOIN {0}SKU B ON B.OWNER_ID = A.OWNER_ID AND B.SKU_ID = A.SKU_ID LEFT JOIN {0}LOT_ATTRIBUTE L ON L.LOT = A.LOT LEFT JOIN {0}RECEIPT R ON R.RECEIPT_ID = L.LOT_ATTR10";
        /// <summary>
        /// A null LPN_ID is stored as '' and a null STATUS as 'OK'; CREATED_DATE and UPDATED_DATE
        /// are not given here.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INV_LOT_LOC_LPN (WH_ID, LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, PICKINPROCESS_QTY, PENDING_MOVE_IN, ARCHIVE_QTY, ARCHIVE_DATE, STATUS, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @LOT, @LOC, COALESCE(@LPN_ID, ''), @OWNER_ID, @SKU_ID, @QTY, @ALLOCATED_QTY, @PICKED_QTY, @EXPECTED_QTY, @PICKINPROCESS_QTY, @PENDING_MOVE_IN, @ARCHIVE_QTY, @ARCHIVE_DATE, COALESCE(@STATUS, 'OK'), @CREATED_BY, @UPDATED_BY)";

        public bool CheckInvLotLocLpnIDUnique(string lot, string loc, string lpnID, string whLoginID)
        {
            // True when a row with this key already exists, so a caller about to insert gets false
            // for a free key.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}INV_LOT_LOC_LPN" + SQL_KEY, whLoginID), Key(lot, loc, lpnID));
        }

        private static DbParameter[] Key(string lot, string loc, string lpnID)
        {
            // Maps a null LPN to '' to match how SQL_INSERT stores it; without this, LPN_ID = NULL
            // would match no row.
            return new DbParameter[] { DAHelper.Param("LOT", lot), DAHelper.Param("LOC", loc), DAHelper.Param("LPN_ID", lpnID ?? string.Empty) };
        }

        /// <summary>
        /// Sets the status of the rows that the hold covers (LOT, LOC, LPN and their combinations, OWNER, SKU).
        /// </summary>
        public int ExecuteInvLotLocLpnHold(DataBase dataBase, DbTransaction tran, string holdStatus, string holdType, InvHoldInfo invHoldInfo, string whLoginID)
        {
            // Wrapping the upper-cased type in underscores makes each token match whole: "Lot_Loc"
            // becomes "_LOT_LOC_", which adds the LOT and LOC filters but not the LPN one.
            // holdType must not be null, because ToUpper is called on it.
            string type = "_" + holdType.ToUpper() + "_";
            // Starting from TRUE lets each matched token append its own AND clause without
            // tracking whether it is the first.
            string match = "TRUE";
            if (type.Contains("_LOT_")) match += " AND LOT = @LOT";
            if (type.Contains("_LOC_")) match += " AND LOC = @LOC";
            if (type.Contains("_LPN_")) match += " AND LPN_ID = @LPN_ID";
            // A SKU hold filters by owner too, since a SKU is identified by owner and SKU
            // together.
            if (type.Contains("_OWNER_") || type.Contains("_SKU_")) match += " AND OWNER_ID = @OWNER_ID";
            if (type.Contains("_SKU_")) match += " AND SKU_ID = @SKU_ID";
            string sql = string.Format("UPDATE {0}INV_LOT_LOC_LPN SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE " + match, whLoginID);
            // holdStatus is passed as the STATUS parameter, and the filter and UPDATED_BY values
            // are taken from invHoldInfo; returns the number of rows changed.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invHoldInfo, DAHelper.Param("STATUS", holdStatus)));
        }

        public InvLotLocLpnInfo GetInvLotLocLpnByID(string lot, string loc, string lpnID, string whLoginID)
        {
            return GetInvLotLocLpnByID(null, null, lot, loc, lpnID, whLoginID);
        }

        public InvLotLocLpnInfo GetInvLotLocLpnByID(DataBase dataBase, DbTransaction tran, string lot, string loc, string lpnID, string whLoginID)
        {
            // Uses the A-qualified key because SQL_SELECT aliases the table; Key still turns a
            // null LPN into ''.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE A.LOT = @LOT AND A.LOC = @LOC AND A.LPN_ID = @LPN_ID";
            return DAHelper.First<InvLotLocLpnInfo>(DAHelper.Query(dataBase, tran, sql, Key(lot, loc, lpnID)));
        }

        /// <summary>
        /// The available stock of the SKU outside the location, in locations of the type (STORAGE, CASE, PIECE),
        /// the oldest lot first.
        /// </summary>
        public List<InvLotLocLpnInfo> GetInvLotLocLpnByLocType(string ownerID, string skuID, string loc, string locType, string whLoginID)
        {
            // The given location is excluded, and the usage comparison ignores case on both sides;
            // SQL_AVAILABLE follows the WHERE, so held and exhausted rows are dropped. Both {0}
            // placeholders are filled by the one Format call.
            string sql = string.Format(SQL_SELECT + " JOIN {0}LOCATION LC ON LC.LOC = A.LOC WHERE A.OWNER_ID = @OWNER_ID AND A.SKU_ID = @SKU_ID AND A.LOC <> @LOC AND UPPER(LC.LOC_USAGE) = UPPER(@LOC_USAGE)" + SQL_AVAILABLE + " ORDER BY A.LOT, A.LOC", whLoginID);
            return DAHelper.ToList<InvLotLocLpnInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("LOC", loc), DAHelper.Param("LOC_USAGE", locType)));
        }

        /// <summary>
        /// The available stock of the SKU whose lot has the attributes that the receipt lot gives (empty ones match any).
        /// </summary>
        public List<InvLotLocLpnInfo> GetInvLotLocLpnByLotAttribute(ReceiptLotInfo receiptLot, string ownerID, string skuID, string whLoginID)
        {
            // The table prefix is formatted in before the loop, so the attribute clauses appended
            // below carry no placeholders.
            string sql = string.Format(SQL_SELECT + " JOIN {0}LOT_ATTRIBUTE L ON L.LOT = A.LOT WHERE A.OWNER_ID = @OWNER_ID AND A.SKU_ID = @SKU_ID", whLoginID);
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID) };
            // Only attributes the receipt lot actually gives become filters: with LOT_ATTR01 and
            // EXPIRY_DATE set and the rest empty, two clauses are added and all other attributes
            // match anything.
            foreach (string column in new[] { "LOT_ATTR01", "LOT_ATTR02", "LOT_ATTR03", "LOT_ATTR04", "LOT_ATTR05", "LOT_ATTR06", "LOT_ATTR07", "LOT_ATTR08", "LOT_ATTR09", "LOT_ATTR10", "EXTERNAL_LOT", "VENDOR_ID", "PRODUCE_DATE", "EXPIRY_DATE", "RECEIPT_DATE" })
            {
                // Takes the first parameter that Bind returns for the one-column text, which
                // carries the receipt lot's value for that column.
                DbParameter p = DAHelper.Bind("@" + column, receiptLot)[0];
                // Null and empty-string values are both treated as unspecified; a date counts as
                // specified whenever it is not DBNull.
                if (p.Value != System.DBNull.Value && p.Value.ToString() != string.Empty)
                {
                    sql += " AND L." + column + " = @" + column;
                    ps.Add(p);
                }
            }
            // Ordered by receipt date so that earlier receipts come first, then by lot and
            // location to break ties.
            return DAHelper.ToList<InvLotLocLpnInfo>(DAHelper.Query(sql + SQL_AVAILABLE + " ORDER BY L.RECEIPT_DATE, A.LOT, A.LOC", ps.ToArray()));
        }

        public List<InvLotLocLpnInfo> GetInvLotLocLpnByLpn(string lpnID, string whLoginID)
        {
            // Only QTY > 0 is checked, so held, allocated and picked stock on the LPN are all
            // returned.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE A.LPN_ID = @LPN_ID AND A.QTY > 0 ORDER BY A.LOT, A.LOC";
            return DAHelper.ToList<InvLotLocLpnInfo>(DAHelper.Query(sql, DAHelper.Param("LPN_ID", lpnID)));
        }

        public DataSet GetInvLotLocLpnByQueryList(List<string> having, InvLotLocLpnQueryEntity lotLocLpnEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Where joins the having fragments into the WHERE clause, and Page applies the
            // entity's paging with lot, location and LPN as the sort key.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_QUERY, whLoginID) + DAHelper.Where(having), lotLocLpnEntity, "A.LOT, A.LOC, A.LPN_ID"));
        }

        public int InsertInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpnInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // The built SQL is passed to Bind along with the entity, which supplies the parameter
            // values; returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invLotLocLpnInfo));
        }

        public int InsertInvLotLocLpn(InvLotLocLpnInfo invLotLocLpnInfo, string whLoginID)
        {
            return InsertInvLotLocLpn(null, null, invLotLocLpnInfo, whLoginID);
        }

        /// <summary>
        /// Updates the columns of the update type (InvLotLocLpnUpdateType).
        /// </summary>
        public int UpdateInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpnInfo, string updateType, string whLoginID)
        {
            // Qty, Status, ExpectedQty, PendingMoveIn and ArchiveQty write the entity's value
            // outright; the other named types add or subtract the entity's amounts in SQL, so the
            // row's current value in the database is the base. Any other type, including empty,
            // falls to the default and writes the full set.
            string set;
            switch (updateType)
            {
                case "Qty": set = "QTY = @QTY"; break;
                case "Status": set = "STATUS = @STATUS"; break;
                case "ExpectedQty": set = "EXPECTED_QTY = @EXPECTED_QTY"; break;
                case "PendingMoveIn": set = "PENDING_MOVE_IN = @PENDING_MOVE_IN"; break;
                // Archiving also stamps ARCHIVE_DATE with the database's local time.
                case "ArchiveQty": set = "ARCHIVE_QTY = @ARCHIVE_QTY, ARCHIVE_DATE = LOCALTIMESTAMP"; break;
                case "AllocatedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY + @ALLOCATED_QTY"; break;
                case "FromLocAllocatedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY - @ALLOCATED_QTY"; break;
                // Picking moves the amount from allocated to picked: allocated 10, picked 0 and a
                // pick of 4 give allocated 6 and picked 4, and AVAILABLE_QTY is unchanged because
                // both are subtracted from QTY.
                case "PickedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY - @PICKED_QTY, PICKED_QTY = PICKED_QTY + @PICKED_QTY"; break;
                // ToLocPickedQty falls through to PickedQtyOnly, so picked rises without touching
                // allocated.
                case "ToLocPickedQty":
                case "PickedQtyOnly": set = "PICKED_QTY = PICKED_QTY + @PICKED_QTY"; break;
                case "PickInProcessQty": set = "PICKINPROCESS_QTY = PICKINPROCESS_QTY + @PICKINPROCESS_QTY"; break;
                // Shipping removes the amount from stock and from picked: with QTY 10 and picked
                // 4, shipping 4 leaves QTY 6 and picked 0.
                case "ShippedQty": set = "QTY = QTY - @QTY, PICKED_QTY = PICKED_QTY - @QTY"; break;
                case "UnShippedQty": set = "QTY = QTY + @QTY"; break;
                // Returns a shipment to picked stock, the reverse of ShippedQty; UnShippedQty
                // above restores QTY only.
                case "UnShippedQtyToPicked": set = "QTY = QTY + @QTY, PICKED_QTY = PICKED_QTY + @QTY"; break;
                // Ships straight from allocated stock, lowering QTY and ALLOCATED_QTY by the same
                // amount.
                case "XShippedQty": set = "QTY = QTY - @QTY, ALLOCATED_QTY = ALLOCATED_QTY - @QTY"; break;
                // A null STATUS keeps the row's current status rather than clearing it.
                default: set = "QTY = @QTY, ALLOCATED_QTY = @ALLOCATED_QTY, PICKED_QTY = @PICKED_QTY, EXPECTED_QTY = @EXPECTED_QTY, PICKINPROCESS_QTY = @PICKINPROCESS_QTY, PENDING_MOVE_IN = @PENDING_MOVE_IN, STATUS = COALESCE(@STATUS, STATUS)"; break;
            }
            string sql = string.Format("UPDATE {0}INV_LOT_LOC_LPN SET " + set + ", UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            // LPN_ID is supplied as '' when the entity's value is null, so the key matches rows
            // stored by SQL_INSERT; returns 0 when no row has the key.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invLotLocLpnInfo, DAHelper.Param("LPN_ID", invLotLocLpnInfo.LpnID ?? string.Empty)));
        }

        /// <summary>
        /// Writes the row's quantities and status as the entity holds them.
        /// </summary>
        public int UpdateInvLotLocLpn(DataBase dataBase, DbTransaction tran, InvLotLocLpnInfo invLotLocLpn, string whLoginID)
        {
            // An empty update type selects the default branch, the full rewrite.
            return UpdateInvLotLocLpn(dataBase, tran, invLotLocLpn, string.Empty, whLoginID);
        }

        /// <summary>
        /// Sets the row's quantity (the LPN split empties the source row with 0).
        /// </summary>
        public int UpdateInvLotLocLpnQty(DataBase dataBase, DbTransaction tran, int qty, string loc, string lot, string lpnID, string userID, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}INV_LOT_LOC_LPN SET QTY = @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            // The signature takes loc before lot, while Key takes lot first; the call passes them
            // in Key's order.
            List<DbParameter> ps = new List<DbParameter>(Key(lot, loc, lpnID)) { DAHelper.Param("QTY", qty), DAHelper.Param("UPDATED_BY", userID) };
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }
    }
}
