/*
 * Reads and writes replenishment records in REPLENISHMENT, one row per REPLENISHMENT_ID, in the
 * schema named by whLoginID. Inserts and updates bind a ReplenishmentInfo against fixed SQL. The
 * single-row read, inserts, updates and deletes take an optional DataBase and transaction, and the
 * read overload without them passes null for both.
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
    /// 补货 (REPLENISHMENT): a replenishment move of a lot from a storage location to a pick location.
    /// </summary>
    public class ReplenishmentDA : IReplenishmentDA
    {
        private const string SQL_SELECT = "SELECT R.* FROM {0}REPLENISHMENT R";
        /// <summary>
        /// Lists neither CREATED_DATE nor UPDATED_DATE, so the insert writes no value for either.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}REPLENISHMENT (CREATED_BY, FINAL_TO_LOC, FROM_LOC, ID_MOVED, LOC_MOVED_FROM, LOT, LOT_MOVED, LPN_ID, OWNER_ID, PACK_ID, PRIORITY, QTY, QTY_INPICK_LOC, QTY_MOVED, REASON, REPLENISHMENT_GROUP, REPLENISHMENT_ID, SKU_ID, TO_LOC, TO_LPN_ID, UOM_ID, UPDATED_BY) VALUES (@CREATED_BY, @FINAL_TO_LOC, @FROM_LOC, @ID_MOVED, @LOC_MOVED_FROM, @LOT, @LOT_MOVED, @LPN_ID, @OWNER_ID, @PACK_ID, @PRIORITY, @QTY, @QTY_INPICK_LOC, @QTY_MOVED, @REASON, @REPLENISHMENT_GROUP, @REPLENISHMENT_ID, @SKU_ID, @TO_LOC, @TO_LPN_ID, @UOM_ID, @UPDATED_BY)";
        /// <summary>
        /// Rewrites every column except CREATED_BY and the key, stamps UPDATED_DATE with the
        /// database time and matches the row by REPLENISHMENT_ID.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}REPLENISHMENT SET FINAL_TO_LOC = @FINAL_TO_LOC, FROM_LOC = @FROM_LOC, ID_MOVED = @ID_MOVED, LOC_MOVED_FROM = @LOC_MOVED_FROM, LOT = @LOT, LOT_MOVED = @LOT_MOVED, LPN_ID = @LPN_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PRIORITY = @PRIORITY, QTY = @QTY, QTY_INPICK_LOC = @QTY_INPICK_LOC, QTY_MOVED = @QTY_MOVED, REASON = @REASON, REPLENISHMENT_GROUP = @REPLENISHMENT_GROUP, SKU_ID = @SKU_ID, TO_LOC = @TO_LOC, TO_LPN_ID = @TO_LPN_ID, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE REPLENISHMENT_ID = @REPLENISHMENT_ID";

        public int DeleteReplenishment(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // The InList text is appended outside string.Format, so it is never scanned for
            // placeholders. InList fills ps here, before ps.ToArray() runs on the next line.
            string sql = string.Format("DELETE FROM {0}REPLENISHMENT WHERE REPLENISHMENT_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllReplenishment(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Sorted by ID in ascending order, unlike the paged query.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY R.REPLENISHMENT_ID");
        }

        public ReplenishmentInfo GetReplenishmentByID(string replenishmentID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetReplenishmentByID(null, null, replenishmentID, whLoginID, pubParasInfo);
        }

        public ReplenishmentInfo GetReplenishmentByID(DataBase dataBase, DbTransaction tran, string replenishmentID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE R.REPLENISHMENT_ID = @REPLENISHMENT_ID";
            // REPLENISHMENT_ID is the same key the update matches on, so First is given the rows
            // for one ID.
            return DAHelper.First<ReplenishmentInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("REPLENISHMENT_ID", replenishmentID)));
        }

        public DataSet GetReplenishmentByQueryList(List<string> paraList, ReplenishmentQueryEntity replenishmentQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Pages with the highest IDs first.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(paraList), replenishmentQueryEntity, "R.REPLENISHMENT_ID DESC"));
        }

        public int InsertReplenishment(DataBase dataBase, DbTransaction tran, ReplenishmentInfo replenishmentInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Bind fills the parameters from the entity against the formatted text, and the
            // affected row count is returned.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, replenishmentInfo));
        }

        public int UpdateReplenishment(DataBase dataBase, DbTransaction tran, ReplenishmentInfo replenishmentInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, replenishmentInfo));
        }
    }
}
