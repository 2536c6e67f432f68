/*
 * Stores pre-allocation lines for order lines in PREALLOCATE_PICK_DETAIL, under one warehouse
 * prefix per call. Rows are keyed by PREALLOCATE_PICK_DETAIL_ID. Reads fetch one row, all lines of
 * an order, or the lines of one order line and UOM that still hold quantity. Quantity changes are
 * applied as a signed delta inside the UPDATE, so the database does the arithmetic on the current
 * value. The delete and update methods discard DAHelper's result and return nothing.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 预分配拣货明细 (PREALLOCATE_PICK_DETAIL)
    /// </summary>
    public class PreallocatePickDetailDA : IPreallocatePickDetailDA
    {
        private const string SQL_SELECT = "SELECT PPD.* FROM {0}PREALLOCATE_PICK_DETAIL PPD";
        /// <summary>
        /// Every listed column needs a matching value from Bind, including the detail ID, which the
        /// caller supplies.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PREALLOCATE_PICK_DETAIL (ALLOCATED_QTY, CREATED_BY, DO_CARTONIZE, EFFECTIVE_DATE, LOT, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, PICK_METHOD, PREALLOCATE_PICK_CODE, PREALLOCATE_PICK_DETAIL_ID, PREALLOCATE_RULE_ID, QTY, RUN_ID, SKU_ID, UOM_ID, UOM_QTY, UPDATED_BY, WAVE_ID) VALUES (@ALLOCATED_QTY, @CREATED_BY, @DO_CARTONIZE, @EFFECTIVE_DATE, @LOT, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @PICK_METHOD, @PREALLOCATE_PICK_CODE, @PREALLOCATE_PICK_DETAIL_ID, @PREALLOCATE_RULE_ID, @QTY, @RUN_ID, @SKU_ID, @UOM_ID, @UOM_QTY, @UPDATED_BY, @WAVE_ID)";
        /// <summary>
        /// The detail ID appears only in the WHERE clause, and CREATED_BY is not touched.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PREALLOCATE_PICK_DETAIL SET ALLOCATED_QTY = @ALLOCATED_QTY, DO_CARTONIZE = @DO_CARTONIZE, EFFECTIVE_DATE = @EFFECTIVE_DATE, LOT = @LOT, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PICK_METHOD = @PICK_METHOD, PREALLOCATE_PICK_CODE = @PREALLOCATE_PICK_CODE, PREALLOCATE_RULE_ID = @PREALLOCATE_RULE_ID, QTY = @QTY, RUN_ID = @RUN_ID, SKU_ID = @SKU_ID, UOM_ID = @UOM_ID, UOM_QTY = @UOM_QTY, UPDATED_BY = @UPDATED_BY, WAVE_ID = @WAVE_ID WHERE PREALLOCATE_PICK_DETAIL_ID = @PREALLOCATE_PICK_DETAIL_ID";

        /// <summary>
        /// Deletes the pre-allocations whose IDs the list holds.
        /// </summary>
        public void DeletePreallocatePickDetail(DataBase dataBase, DbTransaction tran, List<string> dataBaseID, string whLoginID)
        {
            // InList fills ps while it builds the IN text. Because the call's arguments run left
            // to right, ps.ToArray() sees those parameters. Here dataBaseID carries the values
            // matched against PREALLOCATE_PICK_DETAIL_ID.
            List<DbParameter> ps = new List<DbParameter>();
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}PREALLOCATE_PICK_DETAIL WHERE PREALLOCATE_PICK_DETAIL_ID IN {1}", whLoginID, DAHelper.InList(dataBaseID, ps, "ID")), ps.ToArray());
        }

        public PreallocatePickDetailInfo GetPreallocatePickDetailByID(string preallocatePickDetailID, string whLoginID)
        {
            return GetPreallocatePickDetailByID(null, null, preallocatePickDetailID, whLoginID);
        }

        public PreallocatePickDetailInfo GetPreallocatePickDetailByID(DataBase dataBase, DbTransaction tran, string preallocatePickDetailID, string whLoginID)
        {
            // The key is bound under the name @ID, not the column name.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE PPD.PREALLOCATE_PICK_DETAIL_ID = @ID";
            return DAHelper.First<PreallocatePickDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ID", preallocatePickDetailID)));
        }

        /// <summary>
        /// The line's pre-allocations in the UOM that still hold a quantity.
        /// </summary>
        public List<PreallocatePickDetailInfo> GetPreallocatePickDetailListByAllocateUomID(string orderID, int lineID, string uomID, string whLoginID)
        {
            // QTY > 0 drops lines whose quantity is used up, and rows come back in ID order. No
            // DataBase or DbTransaction is passed to this query.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE PPD.ORDER_ID = @ORDER_ID AND PPD.ORDER_LINE_ID = @LINE_ID AND PPD.UOM_ID = @UOM_ID AND PPD.QTY > 0 ORDER BY PPD.PREALLOCATE_PICK_DETAIL_ID";
            return DAHelper.ToList<PreallocatePickDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", lineID), DAHelper.Param("UOM_ID", uomID)));
        }

        public List<PreallocatePickDetailInfo> GetPreallocatePickDetailListByID(string orderID, string whLoginID)
        {
            // Lines are grouped by order line, then ordered by ID within each line.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE PPD.ORDER_ID = @ORDER_ID ORDER BY PPD.ORDER_LINE_ID, PPD.PREALLOCATE_PICK_DETAIL_ID";
            return DAHelper.ToList<PreallocatePickDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public int InsertPreallocatePickDetail(DataBase dataBase, DbTransaction tran, PreallocatePickDetailInfo preallocatePickDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, preallocatePickDetailInfo));
        }

        /// <summary>
        /// Adds the (signed) change to the pre-allocated quantity.
        /// </summary>
        public void UpdatePreAllocatePickDetailQty(DataBase dataBase, DbTransaction tran, string preallocatePickDetailID, decimal qtyChanged, string updatedBy, string whLoginID)
        {
            // The addition happens in SQL: a QTY of 10 with qtyChanged -4 becomes 6, in one
            // statement with no separate read of QTY. UPDATED_DATE is not changed.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}PREALLOCATE_PICK_DETAIL SET QTY = QTY + @QTY, UPDATED_BY = @UPDATED_BY WHERE PREALLOCATE_PICK_DETAIL_ID = @ID", whLoginID),
                DAHelper.Param("QTY", qtyChanged), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("ID", preallocatePickDetailID));
        }

        public void UpdatePreallocatePickDetail(PreallocatePickDetailInfo preallocatePickDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Passes a null database and transaction.
            DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, preallocatePickDetailInfo));
        }
    }
}
