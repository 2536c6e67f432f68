/*
 * Reads and writes transfer headers in the TRANSFER table of one warehouse, chosen by the login ID
 * that fills {0}. Each write runs a single statement in that warehouse, not a loop over a list.
 * ChangeTransferStatus updates only the status and audit columns. InsertTransfer lets the SQL
 * supply a default date and status.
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
    /// 库存转移单 (TRANSFER): the header of a transfer of stock to another lot, SKU or owner; a new one is New.
    /// </summary>
    public class TransferDA : ITransferDA
    {
        private const string SQL_SELECT = "SELECT T.* FROM {0}TRANSFER T";
        /// <summary>
        /// A null TRANSFER_DATE becomes LOCALTIMESTAMP and a null STATUS becomes 'New'.
        /// CREATED_DATE and UPDATED_DATE are not in the column list.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSFER (TRANSFER_ID, FROM_OWNER_ID, TO_OWNER_ID, TRANSFER_DATE, STATUS, CREATED_BY, UPDATED_BY, TRANSFER_TYPE) VALUES (@TRANSFER_ID, @FROM_OWNER_ID, @TO_OWNER_ID, COALESCE(@TRANSFER_DATE, LOCALTIMESTAMP), COALESCE(@STATUS, 'New'), @CREATED_BY, @UPDATED_BY, @TRANSFER_TYPE)";

        public int ChangeTransferStatus(DataBase dataBase, DbTransaction tran, string transferID, string status, string updatedBy, string whLoginID)
        {
            string sql = string.Format("UPDATE {0}TRANSFER SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANSFER_ID = @TRANSFER_ID", whLoginID);
            // Returns the number of rows changed, which is 0 when no transfer has that ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("TRANSFER_ID", transferID));
        }

        public TransferInfo GetTransferByID(string transferID, string whLoginID)
        {
            // Delegates with null passed for database and transaction.
            return GetTransferByID(null, null, transferID, whLoginID);
        }

        public TransferInfo GetTransferByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE T.TRANSFER_ID = @TRANSFER_ID";
            return DAHelper.First<TransferInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID)));
        }

        public DataSet GetTransferByQueryList(List<string> queryConditionList, TransferQueryEntity transferQuery, string whLoginID)
        {
            // DESC puts the highest transfer ID first in the paged result.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryConditionList), transferQuery, "T.TRANSFER_ID DESC"));
        }

        public int InsertTransfer(DataBase dataBase, DbTransaction tran, TransferInfo transferInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Bind receives the text already formatted for this warehouse.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, transferInfo));
        }
    }
}
