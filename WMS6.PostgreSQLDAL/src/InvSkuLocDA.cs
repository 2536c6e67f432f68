/*
 * Reads and writes INV_SKU_LOC rows, keyed by owner, SKU and location, which hold the quantities
 * at a location together with replenishment limits and flags. Replenishment selection applies
 * caller-built where fragments to a derived table that adds the location's zone. The update switch
 * mirrors the lot-location-LPN one: named types either set a value or adjust it in SQL, and
 * anything else rewrites every quantity and setting. Table names get the whLoginID prefix through
 * {0}.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 库位商品库存 (INV_SKU_LOC): stock of an owner's SKU at a location, with its replenishment settings.
    /// Qty and ExpectedQty updates set the value the caller computed; the allocation, picking and shipping
    /// types add the entity's quantities to the row.
    /// </summary>
    public class InvSkuLocDA : IInvSkuLocDA
    {
        /// <summary>
        /// Unaliased key; callers bind OWNER_ID, SKU_ID and LOC, normally through Key.
        /// </summary>
        private const string SQL_KEY = " WHERE OWNER_ID = @OWNER_ID AND SKU_ID = @SKU_ID AND LOC = @LOC";
        private const string SQL_SELECT = "SELECT ISL.* FROM {0}INV_SKU_LOC ISL";
        private const string SQL_INSERT = "INSERT INTO {0}INV_SKU_LOC (WH_ID, OWNER_ID, SKU_ID, LOC, QTY, ALLOCATED_QTY, PICKED_QTY, EXPECTED_QTY, QTY_PICK_INPROCESS, QTY_LOCATION_LIMIT, QTY_LOCATION_MINIMUM, QTY_REPLENISHMENT_OVERRIDE, REPLENISHMENT_PRIORITY, REPLENISHMENT_SEVERITY, REPLENISHMENT_CASECNT, LOCATION_TYPE, LOCATION_UOM, REPLENISHMENT_UOM, REPLENISHMENT_QTY, TODO_USER, ALLOW_REPLENISH_FROM_CASEPICK, ALLOW_REPLENISH_FROM_BULK, ALLOW_REPLENISH_FROM_PIECEPICK, OPT_BATCHID, OPT_SEQUENCE, OPT_ADD_DEL_FLAG, CREATED_BY, UPDATED_BY) VALUES (@WH_ID, @OWNER_ID, @SKU_ID, @LOC, @QTY, @ALLOCATED_QTY, @PICKED_QTY, @EXPECTED_QTY, @QTY_PICK_INPROCESS, @QTY_LOCATION_LIMIT, @QTY_LOCATION_MINIMUM, @QTY_REPLENISHMENT_OVERRIDE, @REPLENISHMENT_PRIORITY, @REPLENISHMENT_SEVERITY, @REPLENISHMENT_CASECNT, @LOCATION_TYPE, @LOCATION_UOM, @REPLENISHMENT_UOM, @REPLENISHMENT_QTY, @TODO_USER, @ALLOW_REPLENISH_FROM_CASEPICK, @ALLOW_REPLENISH_FROM_BULK, @ALLOW_REPLENISH_FROM_PIECEPICK, @OPT_BATCHID, @OPT_SEQUENCE, @OPT_ADD_DEL_FLAG, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Default update body: writes all quantities and replenishment settings but not the key,
        /// WH_ID or the OPT_ columns set at insert.
        /// </summary>
        private const string SQL_UPDATE_ALL = "QTY = @QTY, ALLOCATED_QTY = @ALLOCATED_QTY, PICKED_QTY = @PICKED_QTY, EXPECTED_QTY = @EXPECTED_QTY, QTY_PICK_INPROCESS = @QTY_PICK_INPROCESS, QTY_LOCATION_LIMIT = @QTY_LOCATION_LIMIT, QTY_LOCATION_MINIMUM = @QTY_LOCATION_MINIMUM, QTY_REPLENISHMENT_OVERRIDE = @QTY_REPLENISHMENT_OVERRIDE, REPLENISHMENT_PRIORITY = @REPLENISHMENT_PRIORITY, REPLENISHMENT_SEVERITY = @REPLENISHMENT_SEVERITY, REPLENISHMENT_CASECNT = @REPLENISHMENT_CASECNT, LOCATION_TYPE = @LOCATION_TYPE, LOCATION_UOM = @LOCATION_UOM, REPLENISHMENT_UOM = @REPLENISHMENT_UOM, REPLENISHMENT_QTY = @REPLENISHMENT_QTY, TODO_USER = @TODO_USER, ALLOW_REPLENISH_FROM_CASEPICK = @ALLOW_REPLENISH_FROM_CASEPICK, ALLOW_REPLENISH_FROM_BULK = @ALLOW_REPLENISH_FROM_BULK, ALLOW_REPLENISH_FROM_PIECEPICK = @ALLOW_REPLENISH_FROM_PIECEPICK";

        public bool CheckInvSkuLocIDUnique(string ownerID, string skuID, string loc, string whLoginID)
        {
            // True when a row with this key already exists.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}INV_SKU_LOC" + SQL_KEY, whLoginID), Key(ownerID, skuID, loc));
        }

        private static DbParameter[] Key(string ownerID, string skuID, string loc)
        {
            return new DbParameter[] { DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("LOC", loc) };
        }

        public int DeleteInvSkuLoc(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> pk3, string whLoginID)
        {
            // The three lists are parallel, and index i of each forms one key. mainID sets the
            // count, so the other two must be at least as long; empty lists delete nothing and
            // return 0.
            int count = 0;
            for (int i = 0; i < mainID.Count; i++)
            {
                // Each key gets its own DELETE, and the sum counts only rows actually removed, so
                // a key with no row adds nothing.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INV_SKU_LOC" + SQL_KEY, whLoginID), Key(mainID[i], subId[i], pk3[i]));
            }
            return count;
        }

        public InvSkuLocInfo GetInvSkuLocByID(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, string toLoc, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ISL.OWNER_ID = @OWNER_ID AND ISL.SKU_ID = @SKU_ID AND ISL.LOC = @LOC";
            // toLoc is bound as the LOC key like any other location.
            return DAHelper.First<InvSkuLocInfo>(DAHelper.Query(dataBase, tran, sql, Key(ownerID, skuID, toLoc)));
        }

        public InvSkuLocInfo GetInvSkuLocByID(string mainID, string subID, string pk3, string whLoginID)
        {
            return GetInvSkuLocByID(null, null, mainID, subID, pk3, whLoginID);
        }

        public List<InvSkuLocInfo> GetInvSkuLocByID(string ownerID, string skuID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Every location holding the owner's SKU, ordered by location.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ISL.OWNER_ID = @OWNER_ID AND ISL.SKU_ID = @SKU_ID ORDER BY ISL.LOC";
            return DAHelper.ToList<InvSkuLocInfo>(DAHelper.Query(sql, DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID)));
        }

        /// <summary>
        /// The pick locations that the replenishment where-fragments select (ISL with the location's ZONE_ID and
        /// the replenishment priority as PRIORITY), those below their minimum first, at most the task number.
        /// </summary>
        public List<InvSkuLocInfo> GetInvSkuLocBySqlWhere(List<string> paraList, string replenishmentTaskNumber, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The derived table exposes ZONE_ID and PRIORITY as columns of ISL, so the where
            // fragments can filter on them through that alias. Ordering by QTY -
            // QTY_LOCATION_MINIMUM puts the largest shortfall first within a priority: qty 5
            // against a minimum of 20 gives -15 and comes before qty 18 against 20, which gives
            // -2.
            string sql = string.Format("SELECT ISL.* FROM (SELECT S.*, LC.ZONE_ID, S.REPLENISHMENT_PRIORITY AS PRIORITY FROM {0}INV_SKU_LOC S LEFT JOIN {0}LOCATION LC ON LC.LOC = S.LOC) ISL", whLoginID)
                + DAHelper.Where(paraList) + " ORDER BY ISL.REPLENISHMENT_PRIORITY, ISL.QTY - ISL.QTY_LOCATION_MINIMUM, ISL.LOC";
            int top;
            // A task number that is not a positive integer, such as empty, zero or text, leaves
            // the result unlimited.
            if (int.TryParse(replenishmentTaskNumber, out top) && top > 0)
            {
                sql += " LIMIT " + top;
            }
            return DAHelper.ToList<InvSkuLocInfo>(DAHelper.Query(sql));
        }

        public int InsertInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invSkuLocInfo));
        }

        public int InsertInvSkuLoc(InvSkuLocInfo invSkuLocInfo, string whLoginID)
        {
            return InsertInvSkuLoc(null, null, invSkuLocInfo, whLoginID);
        }

        /// <summary>
        /// Updates the columns of the update type (InvSkuLocUpdateType).
        /// </summary>
        public int UpdateInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string updateType, string whLoginID)
        {
            // Unlike the lot-location-LPN switch there is no in-process case, and ReplenishmentQty
            // sets its column outright. Any other type, including empty, takes the default and
            // also overwrites the replenishment settings.
            string set;
            switch (updateType)
            {
                case "Qty": set = "QTY = @QTY"; break;
                case "ExpectedQty": set = "EXPECTED_QTY = @EXPECTED_QTY"; break;
                case "ReplenishmentQty": set = "REPLENISHMENT_QTY = @REPLENISHMENT_QTY"; break;
                case "AllocatedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY + @ALLOCATED_QTY"; break;
                case "FromLocAllocatedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY - @ALLOCATED_QTY"; break;
                // Allocated 10 and a pick of 4 give allocated 6 and picked 4.
                case "PickedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY - @PICKED_QTY, PICKED_QTY = PICKED_QTY + @PICKED_QTY"; break;
                case "ToLocPickedQty":
                case "PickedQtyOnly": set = "PICKED_QTY = PICKED_QTY + @PICKED_QTY"; break;
                // With QTY 10 and picked 4, shipping 4 leaves QTY 6 and picked 0.
                case "ShippedQty": set = "QTY = QTY - @QTY, PICKED_QTY = PICKED_QTY - @QTY"; break;
                case "UnShippedQty": set = "QTY = QTY + @QTY"; break;
                case "UnShippedQtyToPicked": set = "QTY = QTY + @QTY, PICKED_QTY = PICKED_QTY + @QTY"; break;
                // Ships from allocated stock, lowering QTY and ALLOCATED_QTY together.
                case "XShippedQty": set = "QTY = QTY - @QTY, ALLOCATED_QTY = ALLOCATED_QTY - @QTY"; break;
                default: set = SQL_UPDATE_ALL; break;
            }
            string sql = string.Format("UPDATE {0}INV_SKU_LOC SET " + set + ", UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            // All parameters, the key included, come from the entity through Bind; no key value is
            // substituted here.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invSkuLocInfo));
        }

        /// <summary>
        /// Writes the row's quantities and replenishment settings as the entity holds them.
        /// </summary>
        public int UpdateInvSkuLoc(DataBase dataBase, DbTransaction tran, InvSkuLocInfo invSkuLocInfo, string whLoginID)
        {
            // An empty update type selects the full rewrite.
            return UpdateInvSkuLoc(dataBase, tran, invSkuLocInfo, string.Empty, whLoginID);
        }

        public int UpdateInvSkuLoc(InvSkuLocInfo invSkuLocInfo, string whLoginID)
        {
            return UpdateInvSkuLoc(null, null, invSkuLocInfo, string.Empty, whLoginID);
        }
    }
}
