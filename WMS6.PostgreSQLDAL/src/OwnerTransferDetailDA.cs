/*
 * Reads and writes the owner-transfer lines of TRANSFER_DETAIL through DAHelper, and every
 * statement puts whLoginID in front of each table name through string.Format. A line is keyed by
 * TRANSFER_ID plus LINE_ID: the key lookups cast the string line ID to INTEGER in SQL, while
 * insert and update bind every column from an OwnerTransferDetailInfo. Writes pass through Bind,
 * which adds the line's lot attributes. Reads pass through Read, which maps each row both to the
 * line and to its TransferLotInfo, so lot data goes out and comes back on the same row. Overloads
 * without a database and transaction pass null for both.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 货主转移单明细 (TRANSFER_DETAIL): a line moves a quantity of the from-owner's SKU to the to-owner.
    /// </summary>
    public class OwnerTransferDetailDA : IOwnerTransferDetailDA
    {
        private const string SQL_SELECT = "SELECT TD.* FROM {0}TRANSFER_DETAIL TD";
        /// <summary>
        /// Key filter for one line: the line ID arrives as a string and is cast to INTEGER inside
        /// SQL, so a non-numeric lineID makes the statement fail in the database rather than in C#.
        /// </summary>
        private const string SQL_KEY = " WHERE TRANSFER_ID = @TRANSFER_ID AND LINE_ID = CAST(@LINE_ID AS INTEGER)";
        /// <summary>
        /// A null STATUS becomes 'New' and a null TRANSFER_DATE becomes the database's local time.
        /// CREATED_BY is set only here, because SQL_UPDATE does not touch it.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSFER_DETAIL (CREATED_BY, FROM_LOC, FROM_LOT, FROM_LPN_ID, FROM_OWNER_ID, FROM_PACK_ID, FROM_QTY, FROM_SKU_DESCR, FROM_SKU_ID, FROM_UOM_ID, LINE_ID, STATUS, TO_LOC, TO_LOT, TO_LPN_ID, TO_OWNER_ID, TO_PACK_ID, TO_QTY, TO_SKU_DESCR, TO_SKU_ID, TO_UOM_ID, TRANSFER_DATE, TRANSFER_ID, UPDATED_BY, WH_ID, LOT_ATTR01, LOT_ATTR02, LOT_ATTR03, LOT_ATTR04, LOT_ATTR05, LOT_ATTR06, LOT_ATTR07, LOT_ATTR08, LOT_ATTR09, LOT_ATTR10, EXTERNAL_LOT, VENDOR_ID, PRODUCE_DATE, EXPIRY_DATE, RECEIPT_DATE) VALUES (@CREATED_BY, @FROM_LOC, @FROM_LOT, @FROM_LPN_ID, @FROM_OWNER_ID, @FROM_PACK_ID, @FROM_QTY, @FROM_SKU_DESCR, @FROM_SKU_ID, @FROM_UOM_ID, @LINE_ID, COALESCE(@STATUS, 'New'), @TO_LOC, @TO_LOT, @TO_LPN_ID, @TO_OWNER_ID, @TO_PACK_ID, @TO_QTY, @TO_SKU_DESCR, @TO_SKU_ID, @TO_UOM_ID, COALESCE(@TRANSFER_DATE, LOCALTIMESTAMP), @TRANSFER_ID, @UPDATED_BY, @WH_ID, @LOT_ATTR01, @LOT_ATTR02, @LOT_ATTR03, @LOT_ATTR04, @LOT_ATTR05, @LOT_ATTR06, @LOT_ATTR07, @LOT_ATTR08, @LOT_ATTR09, @LOT_ATTR10, @EXTERNAL_LOT, @VENDOR_ID, @PRODUCE_DATE, @EXPIRY_DATE, @RECEIPT_DATE)";
        /// <summary>
        /// Rewrites every data column of one line from the entity and stamps UPDATED_DATE in SQL;
        /// TRANSFER_ID and LINE_ID only locate the row and are never changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TRANSFER_DETAIL SET FROM_LOC = @FROM_LOC, FROM_LOT = @FROM_LOT, FROM_LPN_ID = @FROM_LPN_ID, FROM_OWNER_ID = @FROM_OWNER_ID, FROM_PACK_ID = @FROM_PACK_ID, FROM_QTY = @FROM_QTY, FROM_SKU_DESCR = @FROM_SKU_DESCR, FROM_SKU_ID = @FROM_SKU_ID, FROM_UOM_ID = @FROM_UOM_ID, STATUS = @STATUS, TO_LOC = @TO_LOC, TO_LOT = @TO_LOT, TO_LPN_ID = @TO_LPN_ID, TO_OWNER_ID = @TO_OWNER_ID, TO_PACK_ID = @TO_PACK_ID, TO_QTY = @TO_QTY, TO_SKU_DESCR = @TO_SKU_DESCR, TO_SKU_ID = @TO_SKU_ID, TO_UOM_ID = @TO_UOM_ID, TRANSFER_DATE = @TRANSFER_DATE, UPDATED_BY = @UPDATED_BY, WH_ID = @WH_ID, LOT_ATTR01 = @LOT_ATTR01, LOT_ATTR02 = @LOT_ATTR02, LOT_ATTR03 = @LOT_ATTR03, LOT_ATTR04 = @LOT_ATTR04, LOT_ATTR05 = @LOT_ATTR05, LOT_ATTR06 = @LOT_ATTR06, LOT_ATTR07 = @LOT_ATTR07, LOT_ATTR08 = @LOT_ATTR08, LOT_ATTR09 = @LOT_ATTR09, LOT_ATTR10 = @LOT_ATTR10, EXTERNAL_LOT = @EXTERNAL_LOT, VENDOR_ID = @VENDOR_ID, PRODUCE_DATE = @PRODUCE_DATE, EXPIRY_DATE = @EXPIRY_DATE, RECEIPT_DATE = @RECEIPT_DATE, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANSFER_ID = @TRANSFER_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// Returns the number of rows changed, so 0 means no line matched the key.
        /// </summary>
        public int ChangeOwnerTransferDetailStatus(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string status, string updatedBy, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}TRANSFER_DETAIL SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP" + SQL_KEY, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("TRANSFER_ID", transferID), DAHelper.Param("LINE_ID", lineID));
        }

        public int DeleteOwnerTransferDetail(DataBase dataBase, DbTransaction tran, List<string> transferIDs, List<string> lineIDs, string whLoginID)
        {
            int count = 0;
            // The two lists are paired by index, so lineIDs needs at least as many entries as
            // transferIDs. For example, transferIDs [T1, T1] with lineIDs [1, 2] runs two deletes
            // and returns 2 when both lines exist; empty lists return 0.
            for (int i = 0; i < transferIDs.Count; i++)
            {
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRANSFER_DETAIL" + SQL_KEY, whLoginID), DAHelper.Param("TRANSFER_ID", transferIDs[i]), DAHelper.Param("LINE_ID", lineIDs[i]));
            }
            return count;
        }

        public int DeleteOwnerTransferDetail(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID)
        {
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRANSFER_DETAIL WHERE TRANSFER_ID = @TRANSFER_ID", whLoginID), DAHelper.Param("TRANSFER_ID", transferID));
        }

        public OwnerTransferDetailInfo GetOwnerTransferDetailByID(string transferID, string lineID, string whLoginID)
        {
            return GetOwnerTransferDetailByID(null, null, transferID, lineID, whLoginID);
        }

        public OwnerTransferDetailInfo GetOwnerTransferDetailByID(DataBase dataBase, DbTransaction tran, string transferID, string lineID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.TRANSFER_ID = @TRANSFER_ID AND TD.LINE_ID = CAST(@LINE_ID AS INTEGER)";
            List<OwnerTransferDetailInfo> list = Read(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID), DAHelper.Param("LINE_ID", lineID)));
            // No row gives null, and if more than one row came back only the first would be used.
            return list.Count > 0 ? list[0] : null;
        }

        public List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByID(string transferID, string whLoginID)
        {
            // An empty condition leaves only the TRANSFER_ID filter, so every line of the transfer
            // is returned in LINE_ID order.
            return GetOwnerTransferDetailListByStatus(null, null, transferID, string.Empty, whLoginID);
        }

        public List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByStatus(string transferID, string strWhere, string whLoginID)
        {
            return GetOwnerTransferDetailListByStatus(null, null, transferID, strWhere, whLoginID);
        }

        /// <summary>
        /// The transfer's lines that the given condition (" AND (STATUS = ...)") selects.
        /// </summary>
        public List<OwnerTransferDetailInfo> GetOwnerTransferDetailListByStatus(DataBase dataBase, DbTransaction tran, string transferID, string strWhereOrderDetail, string whLoginID)
        {
            // The caller's fragment is pasted as is between the transfer filter and the ORDER BY,
            // so it must be empty or begin with AND, and it may refer to the table only through TD
            // or unqualified columns.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.TRANSFER_ID = @TRANSFER_ID " + strWhereOrderDetail + " ORDER BY TD.LINE_ID";
            return Read(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID)));
        }

        public int InsertOwnerTransferDetail(DataBase dataBase, DbTransaction tran, OwnerTransferDetailInfo ownerTransferDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, Bind(sql, ownerTransferDetailInfo));
        }

        public int UpdateOwnerTransferDetail(OwnerTransferDetailInfo ownerTransferDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Passes null database and transaction, so this overload takes no caller transaction.
            return DAHelper.Execute(null, null, sql, Bind(sql, ownerTransferDetailInfo));
        }
    
        /// <summary>
        /// The line's parameters with the lot attributes of its TransferLotInfo (the stock the line may take).
        /// </summary>
        private static DbParameter[] Bind(string sql, OwnerTransferDetailInfo info)
        {
            // The lot attributes come from TransferLotInfo, or from a fresh ReceiptLotInfo when
            // that is null, so DAHelper.Bind always gets a lot object for the LOT_ATTR, vendor and
            // date placeholders.
            return DAHelper.Bind(sql, info, DAHelper.Bind(sql, info.TransferLotInfo ?? new ReceiptLotInfo()));
        }

        private static List<OwnerTransferDetailInfo> Read(System.Data.DataSet ds)
        {
            List<OwnerTransferDetailInfo> list = new List<OwnerTransferDetailInfo>();
            foreach (System.Data.DataRow row in ds.Tables[0].Rows)
            {
                OwnerTransferDetailInfo info = DAHelper.Map<OwnerTransferDetailInfo>(row);
                // The same row is mapped a second time into ReceiptLotInfo because TD.* carries
                // the lot attribute columns next to the line's own; this rebuilds TransferLotInfo
                // for every line. An empty result gives an empty list.
                info.TransferLotInfo = DAHelper.Map<ReceiptLotInfo>(row);
                list.Add(info);
            }
            return list;
        }
    }
}
