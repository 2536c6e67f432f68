/*
 * Keeps the per-lot totals of INV_LOT in one warehouse schema. UpdateInvLot picks its SET clause
 * by update type: it either writes the entity's values or adds and moves its quantities between
 * the preallocated, allocated, picked and on-hand columns. The overload without a type writes all
 * the main quantities. ExecuteInvLotHold recomputes ONHOLD_QTY from the lot's INV_LOT_LOC_LPN
 * rows, using HoldMatch to turn a hold type into the conditions that pick the rows the hold
 * covers.
 */
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 库存批次 (INV_LOT): the lot's totals. Qty and Status updates set the value the caller computed;
    /// the allocation, picking and shipping types add the entity's quantities to the row.
    /// </summary>
    public class InvLotDA : IInvLotDA
    {
        private const string SQL_SELECT = "SELECT IL.* FROM {0}INV_LOT IL WHERE IL.LOT = @LOT";
        /// <summary>
        /// A null STATUS is stored as 'OK'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INV_LOT (LOT, OWNER_ID, SKU_ID, QTY, PREALLOCATED_QTY, PREALLOCATED_GROSS_WGT, PREALLOCATED_NET_WGT, ALLOCATED_QTY, ALLOCATED_GROSS_WGT, ALLOCATED_NET_WGT, PICKED_QTY, PICKED_GROSS_WGT, PICKED_NET_WGT, ONHOLD_QTY, CASE_CNT, INNER_PACK, PALLET, CUBE, GROSS_WGT, NET_WGT, OTHER_UNIT1, OTHER_UNIT2, STATUS, UNIT_PRICE, SHELF_QTY, VALID_DAY, ARCHIVE_DATE, CREATED_BY, UPDATED_BY) VALUES (@LOT, @OWNER_ID, @SKU_ID, @QTY, @PREALLOCATED_QTY, @PREALLOCATED_GROSS_WGT, @PREALLOCATED_NET_WGT, @ALLOCATED_QTY, @ALLOCATED_GROSS_WGT, @ALLOCATED_NET_WGT, @PICKED_QTY, @PICKED_GROSS_WGT, @PICKED_NET_WGT, @ONHOLD_QTY, @CASE_CNT, @INNER_PACK, @PALLET, @CUBE, @GROSS_WGT, @NET_WGT, @OTHER_UNIT1, @OTHER_UNIT2, COALESCE(@STATUS, 'OK'), @UNIT_PRICE, @SHELF_QTY, @VALID_DAY, @ARCHIVE_DATE, @CREATED_BY, @UPDATED_BY)";
        /// <summary>
        /// Writes the entity's quantities as they are, while a null STATUS keeps the stored one.
        /// Weights, unit price and pack values are left alone.
        /// </summary>
        private const string SQL_UPDATE_ALL = "QTY = @QTY, PREALLOCATED_QTY = @PREALLOCATED_QTY, ALLOCATED_QTY = @ALLOCATED_QTY, PICKED_QTY = @PICKED_QTY, ONHOLD_QTY = @ONHOLD_QTY, STATUS = COALESCE(@STATUS, STATUS)";

        /// <summary>
        /// The rows of INV_LOT_LOC_LPN (alias X) that a hold of the type covers: LOT, LOC, LPN and their
        /// combinations (LOT_LOC ...), OWNER, SKU.
        /// </summary>
        private static string HoldMatch(string holdType)
        {
            // Underscores at both ends let each part be found whole: "lot_loc" becomes
            // "_LOT_LOC_", which matches _LOT_ and _LOC_ but not _LPN_.
            string type = "_" + holdType.ToUpper() + "_";
            // Starting from TRUE lets each condition begin with AND, and a type naming no known
            // part matches every row.
            string match = "TRUE";
            if (type.Contains("_LOT_")) match += " AND X.LOT = @LOT";
            if (type.Contains("_LOC_")) match += " AND X.LOC = @LOC";
            if (type.Contains("_LPN_")) match += " AND X.LPN_ID = @LPN_ID";
            // A SKU hold also limits the owner, so SKU gives both owner and SKU conditions.
            if (type.Contains("_OWNER_") || type.Contains("_SKU_")) match += " AND X.OWNER_ID = @OWNER_ID";
            if (type.Contains("_SKU_")) match += " AND X.SKU_ID = @SKU_ID";
            return match;
        }

        /// <summary>
        /// Sets the lot's hold quantity to what stays on hold once the hold or release is applied; a hold
        /// of whole lots (LOT, OWNER, SKU) also sets the lot's status.
        /// </summary>
        public int ExecuteInvLotHold(DataBase dataBase, DbTransaction tran, string holdStatus, string holdType, string lot, string loc, string lpnID, string ownerID, string skuID, string updatedBy, string whLoginID)
        {
            string match = HoldMatch(holdType);
            string type = holdType.ToUpper();
            // Only the plain types hold a whole lot. Combined types such as LOT_LOC hold part of a
            // lot and leave its status alone.
            bool wholeLot = type == "LOT" || type == "OWNER" || type == "SKU";
            // Whole-lot holds test the INV_LOT row itself, as IL.LOT, IL.OWNER_ID and IL.SKU_ID.
            // Other holds update each lot that has at least one matching location row. The {0}
            // here is filled by the format below.
            string lotMatch = wholeLot ? match.Replace("X.", "IL.") : "EXISTS (SELECT 1 FROM {0}INV_LOT_LOC_LPN X WHERE X.LOT = IL.LOT AND " + match + ")";
            // ONHOLD_QTY becomes the lot's held quantity after the change. Covered rows count when
            // the new status is 'HOLD', the rest count when their own STATUS is 'HOLD', and no
            // rows give 0. For example, with row A (qty 5, already HOLD) and row B (qty 3, OK), a
            // LOC hold on B gives 8.
            string sql = string.Format("UPDATE {0}INV_LOT IL SET ONHOLD_QTY = COALESCE((SELECT SUM(X.QTY) FROM {0}INV_LOT_LOC_LPN X WHERE X.LOT = IL.LOT AND CASE WHEN " + match
                + " THEN @STATUS = 'HOLD' ELSE X.STATUS = 'HOLD' END), 0)" + (wholeLot ? ", STATUS = @STATUS" : "")
                + ", UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE " + lotMatch, whLoginID);
            // Every parameter is bound, even those the hold type's conditions do not use.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", holdStatus), DAHelper.Param("LOT", lot), DAHelper.Param("LOC", loc), DAHelper.Param("LPN_ID", lpnID),
                DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("UPDATED_BY", updatedBy));
        }

        public InvLotInfo GetInvLotByID(DataBase dataBase, DbTransaction tran, string lot, string whLoginID)
        {
            return DAHelper.First<InvLotInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID), DAHelper.Param("LOT", lot)));
        }

        public InvLotInfo GetInvLotByID(string lot, string whLoginID)
        {
            return GetInvLotByID(null, null, lot, whLoginID);
        }

        public int InsertInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLotInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invLotInfo));
        }

        /// <summary>
        /// Updates the columns of the update type (InvLotUpdateType).
        /// </summary>
        public int UpdateInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLotInfo, string updateType, string whLoginID)
        {
            string set;
            // The additive types add the entity's values to the stored ones, so a NULL column
            // stays NULL. Moves subtract the same amount from the column they leave.
            switch (updateType)
            {
                case "Qty": set = "QTY = @QTY"; break;
                case "Status": set = "STATUS = @STATUS"; break;
                case "OnHoldQty": set = "ONHOLD_QTY = @ONHOLD_QTY"; break;
                case "ArchiveQty": set = "QTY = @QTY, ARCHIVE_DATE = LOCALTIMESTAMP"; break;
                case "PreAllocatedQtyWgt": set = "PREALLOCATED_QTY = PREALLOCATED_QTY + @PREALLOCATED_QTY, PREALLOCATED_GROSS_WGT = PREALLOCATED_GROSS_WGT + @PREALLOCATED_GROSS_WGT, PREALLOCATED_NET_WGT = PREALLOCATED_NET_WGT + @PREALLOCATED_NET_WGT"; break;
                // Moves preallocated stock to allocated: ALLOCATED_QTY 10 on a row holding 10
                // preallocated and 0 allocated leaves 0 and 10.
                case "AllocatedQtyWgt": set = "PREALLOCATED_QTY = PREALLOCATED_QTY - @ALLOCATED_QTY, ALLOCATED_QTY = ALLOCATED_QTY + @ALLOCATED_QTY, ALLOCATED_GROSS_WGT = ALLOCATED_GROSS_WGT + @ALLOCATED_GROSS_WGT, ALLOCATED_NET_WGT = ALLOCATED_NET_WGT + @ALLOCATED_NET_WGT"; break;
                case "AllocatedQtyWgtOnly":
                case "RevertAllocatedQty": set = "ALLOCATED_QTY = ALLOCATED_QTY + @ALLOCATED_QTY, ALLOCATED_GROSS_WGT = ALLOCATED_GROSS_WGT + @ALLOCATED_GROSS_WGT, ALLOCATED_NET_WGT = ALLOCATED_NET_WGT + @ALLOCATED_NET_WGT"; break;
                case "PickedQtyWgt": set = "ALLOCATED_QTY = ALLOCATED_QTY - @PICKED_QTY, PICKED_QTY = PICKED_QTY + @PICKED_QTY, PICKED_GROSS_WGT = PICKED_GROSS_WGT + @PICKED_GROSS_WGT, PICKED_NET_WGT = PICKED_NET_WGT + @PICKED_NET_WGT"; break;
                case "PickedQtyOnly": set = "PICKED_QTY = PICKED_QTY + @PICKED_QTY"; break;
                // Shipping removes the quantity from both the stock and the picked total;
                // XShippedQty below takes it from allocated instead.
                case "ShippedQty": set = "QTY = QTY - @QTY, PICKED_QTY = PICKED_QTY - @QTY"; break;
                case "UnShippedQty": set = "QTY = QTY + @QTY"; break;
                case "UnShippedQtyToPicked": set = "QTY = QTY + @QTY, PICKED_QTY = PICKED_QTY + @QTY"; break;
                case "XShippedQty": set = "QTY = QTY - @QTY, ALLOCATED_QTY = ALLOCATED_QTY - @QTY"; break;
                // Any other type, null or empty included, writes the full set of quantities.
                default: set = SQL_UPDATE_ALL; break;
            }
            // LOT and UPDATED_BY are bound from the entity, like the SET values.
            string sql = string.Format("UPDATE {0}INV_LOT SET " + set + ", UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invLotInfo));
        }

        /// <summary>
        /// Writes the lot's quantities and status as the entity holds them.
        /// </summary>
        public int UpdateInvLot(DataBase dataBase, DbTransaction tran, InvLotInfo invLot, string whLoginID)
        {
            // string.Empty reaches the default branch, that is SQL_UPDATE_ALL.
            return UpdateInvLot(dataBase, tran, invLot, string.Empty, whLoginID);
        }

        public int UpdateInvLotUnitPriceBylot(DataBase dataBase, DbTransaction tran, string lot, float price, string userID, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}INV_LOT SET UNIT_PRICE = @UNIT_PRICE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOT = @LOT", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("UNIT_PRICE", price), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("LOT", lot));
        }
    }
}
