/*
 * Reads, inserts and deletes the pick rows of a transfer order in TRANSFER_PICK_DETAIL. Every SQL
 * text is first formatted with whLoginID as the table prefix in {0}. Deletes and inserts take the
 * caller's DataBase and DbTransaction, so they can run inside a larger unit of work. The two reads
 * go through DAHelper.Query with no transaction. Both reads share SQL_SELECT, which already
 * filters on ORDER_ID, so any further condition is appended with AND rather than WHERE.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 转移拣货明细 (TRANSFER_PICK_DETAIL): the stock picked for an owner transfer line (ORDER_ID, ORDER_LINE_ID).
    /// </summary>
    public class TransferPickDetailDA : ITransferPickDetailDA
    {
        private const string SQL_SELECT = "SELECT TPD.* FROM {0}TRANSFER_PICK_DETAIL TPD WHERE TPD.ORDER_ID = @ORDER_ID";
        /// <summary>
        /// The column list and the VALUES list follow the same order, and every value is a named
        /// parameter that DAHelper.Bind fills from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSFER_PICK_DETAIL (ALT_SKU_ID, BATCH_CARTON_ID, CARTON_GROUP, CARTON_TYPE, CASE_ID, COMPANY_PREFIX, CREATED_BY, CROSS_DOCKED, DO_CARTONIZE, DO_REPLENISH, DOOR, DROP_ID, EFFECTIVE_DATE, FREIGHT_CHARGES, FROM_LOC, INTER_MODAL_VEHICLE, IS_CLOSED, LABEL_TYPE, LOAD_ID, LOC, LOT, LPN_ID, MOVED_QTY, OPTIMIZE_COP, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PACK_ID, PICK_DETAIL_ID, PICK_METHOD, PICK_NOTES, PREALLOCATE_PICK_DETAIL_ID, QC_STATUS, QTY, QTY_REJECTED, RECEIPT_ID, REJECTED_REASON, REPLENISH_ZONE, ROUTE, SEQ_NO, SERIAL_REFERENCE, SKU_ID, SORTATION_LOCATION, SORTATION_STATION, STATUS, STOP, TO_LOC, TRACKING_ID, UOM_ID, UOM_QTY, UPDATE_SOURCE, UPDATED_BY, WAVE_ID) VALUES (@ALT_SKU_ID, @BATCH_CARTON_ID, @CARTON_GROUP, @CARTON_TYPE, @CASE_ID, @COMPANY_PREFIX, @CREATED_BY, @CROSS_DOCKED, @DO_CARTONIZE, @DO_REPLENISH, @DOOR, @DROP_ID, @EFFECTIVE_DATE, @FREIGHT_CHARGES, @FROM_LOC, @INTER_MODAL_VEHICLE, @IS_CLOSED, @LABEL_TYPE, @LOAD_ID, @LOC, @LOT, @LPN_ID, @MOVED_QTY, @OPTIMIZE_COP, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PACK_ID, @PICK_DETAIL_ID, @PICK_METHOD, @PICK_NOTES, @PREALLOCATE_PICK_DETAIL_ID, @QC_STATUS, @QTY, @QTY_REJECTED, @RECEIPT_ID, @REJECTED_REASON, @REPLENISH_ZONE, @ROUTE, @SEQ_NO, @SERIAL_REFERENCE, @SKU_ID, @SORTATION_LOCATION, @SORTATION_STATION, @STATUS, @STOP, @TO_LOC, @TRACKING_ID, @UOM_ID, @UOM_QTY, @UPDATE_SOURCE, @UPDATED_BY, @WAVE_ID)";

        public int DeleteTransferPickDetail(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID)
        {
            // Removes every pick row of the transfer across all of its lines, and returns the row
            // count that DAHelper.Execute reports.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRANSFER_PICK_DETAIL WHERE ORDER_ID = @ORDER_ID", whLoginID), DAHelper.Param("ORDER_ID", transferID));
        }

        public int DeleteTransferPickDetail(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID)
        {
            // The line ID arrives as a string and is cast to INTEGER in SQL, so "3" matches
            // ORDER_LINE_ID 3, while a non-numeric string makes the cast fail in the database.
            string sql = string.Format("DELETE FROM {0}TRANSFER_PICK_DETAIL WHERE ORDER_ID = @ORDER_ID AND ORDER_LINE_ID = CAST(@ORDER_LINE_ID AS INTEGER)", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("ORDER_ID", transferID), DAHelper.Param("ORDER_LINE_ID", lineID));
        }

        public List<TransferPickDetailInfo> GetTransferPickDetailByOrderID(string transferID, string whLoginID)
        {
            // Sorting by line first and then by pick detail keeps the rows of each line together,
            // in pick order.
            return DAHelper.ToList<TransferPickDetailInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TPD.ORDER_LINE_ID, TPD.PICK_DETAIL_ID", DAHelper.Param("ORDER_ID", transferID)));
        }

        public List<TransferPickDetailInfo> GetTransferPickDetailByOrderID(string transferID, string lineID, string whLoginID)
        {
            // Uses the same INTEGER cast as the line-level delete; ordering by PICK_DETAIL_ID is
            // enough here because only one line is read.
            string sql = string.Format(SQL_SELECT, whLoginID) + " AND TPD.ORDER_LINE_ID = CAST(@ORDER_LINE_ID AS INTEGER) ORDER BY TPD.PICK_DETAIL_ID";
            return DAHelper.ToList<TransferPickDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", transferID), DAHelper.Param("ORDER_LINE_ID", lineID)));
        }

        public int InsertTransferPickDetail(DataBase dataBase, DbTransaction tran, TransferPickDetailInfo transferPickDetailInfo, string whLoginID)
        {
            // The prefix is formatted in before Bind is called, so Bind and Execute work on the
            // same final text.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, transferPickDetailInfo));
        }
    }
}
