/*
 * Reads and writes transfer lines in TRANSFER_DETAIL for one warehouse, keyed by transfer ID plus
 * line number. The status change, the delete and the lookups receive the line number as a string,
 * and the SQL casts it to INTEGER. Insert and update bind the line number from TransferDetailInfo
 * instead. Every method runs its statements in the single warehouse named by whLoginID.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 库存转移单明细 (TRANSFER_DETAIL): a line moves a quantity of a lot, location and LPN to another lot, SKU or owner.
    /// </summary>
    public class TransferDetailDA : ITransferDetailDA
    {
        private const string SQL_SELECT = "SELECT TD.* FROM {0}TRANSFER_DETAIL TD";
        private const string SQL_KEY = " WHERE TRANSFER_ID = @TRANSFER_ID AND LINE_ID = CAST(@LINE_ID AS INTEGER)";
        /// <summary>
        /// A null STATUS becomes 'New' and a null TRANSFER_DATE becomes LOCALTIMESTAMP;
        /// CREATED_DATE and UPDATED_DATE are not listed.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSFER_DETAIL (CREATED_BY, FROM_LOC, FROM_LOT, FROM_LPN_ID, FROM_OWNER_ID, FROM_PACK_ID, FROM_QTY, FROM_SKU_DESCR, FROM_SKU_ID, FROM_UOM_ID, LINE_ID, STATUS, TO_LOC, TO_LOT, TO_LPN_ID, TO_OWNER_ID, TO_PACK_ID, TO_QTY, TO_SKU_DESCR, TO_SKU_ID, TO_UOM_ID, TRANSFER_DATE, TRANSFER_ID, UPDATED_BY, UDF1) VALUES (@CREATED_BY, @FROM_LOC, @FROM_LOT, @FROM_LPN_ID, @FROM_OWNER_ID, @FROM_PACK_ID, @FROM_QTY, @FROM_SKU_DESCR, @FROM_SKU_ID, @FROM_UOM_ID, @LINE_ID, COALESCE(@STATUS, 'New'), @TO_LOC, @TO_LOT, @TO_LPN_ID, @TO_OWNER_ID, @TO_PACK_ID, @TO_QTY, @TO_SKU_DESCR, @TO_SKU_ID, @TO_UOM_ID, COALESCE(@TRANSFER_DATE, LOCALTIMESTAMP), @TRANSFER_ID, @UPDATED_BY, @UDF1)";
        /// <summary>
        /// TRANSFER_ID and LINE_ID serve only as the key. TRANSFER_DATE has no COALESCE here, so
        /// the bound value replaces the stored one as given.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TRANSFER_DETAIL SET FROM_LOC = @FROM_LOC, FROM_LOT = @FROM_LOT, FROM_LPN_ID = @FROM_LPN_ID, FROM_OWNER_ID = @FROM_OWNER_ID, FROM_PACK_ID = @FROM_PACK_ID, FROM_QTY = @FROM_QTY, FROM_SKU_DESCR = @FROM_SKU_DESCR, FROM_SKU_ID = @FROM_SKU_ID, FROM_UOM_ID = @FROM_UOM_ID, STATUS = @STATUS, TO_LOC = @TO_LOC, TO_LOT = @TO_LOT, TO_LPN_ID = @TO_LPN_ID, TO_OWNER_ID = @TO_OWNER_ID, TO_PACK_ID = @TO_PACK_ID, TO_QTY = @TO_QTY, TO_SKU_DESCR = @TO_SKU_DESCR, TO_SKU_ID = @TO_SKU_ID, TO_UOM_ID = @TO_UOM_ID, TRANSFER_DATE = @TRANSFER_DATE, UPDATED_BY = @UPDATED_BY, UDF1 = @UDF1, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANSFER_ID = @TRANSFER_ID AND LINE_ID = @LINE_ID";

        public int ChangeTransferDetailStatus(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string status, string updatedBy, string whLoginID)
        {
            // Changes only status and audit columns of the one line that matches both key parts.
            string sql = string.Format("UPDATE {0}TRANSFER_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("TRANSFER_ID", transferID), DAHelper.Param("LINE_ID", lineID));
        }

        public int DeleteTransferDetail(DataBase dataBase, DbTransaction tran, List<string> transferIDs, List<string> lineIDs, string whLoginID)
        {
            int count = 0;
            // Pairs the IDs by index, so lineIDs needs at least as many entries as transferIDs or
            // indexing throws. Example: transfers [T1, T1] with lines ["1", "2"] run two deletes.
            for (int i = 0; i < transferIDs.Count; i++)
            {
                // Each pair's row count is added, and a pair with no match adds 0.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRANSFER_DETAIL" + SQL_KEY, whLoginID), DAHelper.Param("TRANSFER_ID", transferIDs[i]), DAHelper.Param("LINE_ID", lineIDs[i]));
            }
            return count;
        }

        public TransferDetailInfo GetTransferDetailByID(string transferID, string lineID, string whLoginID)
        {
            // Delegates with null passed for database and transaction.
            return GetTransferDetailByID(null, null, transferID, lineID, whLoginID);
        }

        public TransferDetailInfo GetTransferDetailByID(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID)
        {
            // The same key as SQL_KEY, qualified with the TD alias because it follows the aliased
            // select.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.TRANSFER_ID = @TRANSFER_ID AND TD.LINE_ID = CAST(@LINE_ID AS INTEGER)";
            return DAHelper.First<TransferDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID), DAHelper.Param("LINE_ID", lineID)));
        }

        public List<TransferDetailInfo> GetTransferDetailListByID(string transferID, string whLoginID)
        {
            return GetTransferDetailListByID(null, null, transferID, whLoginID);
        }

        public List<TransferDetailInfo> GetTransferDetailListByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID)
        {
            // Lines come back in LINE_ID order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.TRANSFER_ID = @TRANSFER_ID ORDER BY TD.LINE_ID";
            return DAHelper.ToList<TransferDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID)));
        }

        public int InsertTransferDetail(DataBase dataBase, DbTransaction tran, TransferDetailInfo transferDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, transferDetailInfo));
        }

        public int UpdateTransferDetail(TransferDetailInfo transferDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Null is passed for database and transaction, unlike the insert and delete, which
            // take the caller's.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, transferDetailInfo));
        }
    }
}
