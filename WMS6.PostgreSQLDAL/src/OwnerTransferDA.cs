/*
 * Reads and writes transfer headers in the TRANSFER table, with whLoginID filling the {0} table
 * prefix. The overloads without a database and transaction pass null for both to the full
 * versions, so status changes and single lookups each share one SQL path. Status changes stamp
 * UPDATED_BY and the database's LOCALTIMESTAMP. Inserts bind the entity's properties through
 * DAHelper.Bind.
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
    /// 货主转移单 (TRANSFER): a transfer of stock from one owner to another, allocated, then confirmed.
    /// </summary>
    public class OwnerTransferDA : IOwnerTransferDA
    {
        private const string SQL_SELECT = "SELECT T.* FROM {0}TRANSFER T";
        /// <summary>
        /// A null STATUS becomes 'New' and a null TRANSFER_DATE becomes the current LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRANSFER (CREATED_BY, FROM_OWNER_ID, GEN_IS_IN_CHARGES, GEN_OT_CHARGES, IS_ACTIVE, STATUS, TO_OWNER_ID, TRANSFER_DATE, TRANSFER_ID, TRANSFER_TYPE, UPDATED_BY, WH_ID) VALUES (@CREATED_BY, @FROM_OWNER_ID, @GEN_IS_IN_CHARGES, @GEN_OT_CHARGES, @IS_ACTIVE, COALESCE(@STATUS, 'New'), @TO_OWNER_ID, COALESCE(@TRANSFER_DATE, LOCALTIMESTAMP), @TRANSFER_ID, @TRANSFER_TYPE, @UPDATED_BY, @WH_ID)";

        public int ChangeOwnerTransferStatus(string transferID, string status, string updatedBy, string whLoginID)
        {
            return ChangeOwnerTransferStatus(null, null, transferID, status, updatedBy, whLoginID);
        }

        public int ChangeOwnerTransferStatus(DataBase dataBase, DbTransaction tran, string transferID, string status, string updatedBy, string whLoginID)
        {
            // UPDATED_DATE always comes from the database clock here, not from the caller.
            string sql = string.Format("UPDATE {0}TRANSFER SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE TRANSFER_ID = @TRANSFER_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", updatedBy), DAHelper.Param("TRANSFER_ID", transferID));
        }

        public int DeleteOwnerTransfer(DataBase dataBase, DbTransaction tran, List<string> transferID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList returns the list text placed after IN and fills ps with the matching
            // parameters named from ID. It runs while the string is built, before ps.ToArray()
            // below, so Execute receives them all.
            string sql = string.Format("DELETE FROM {0}TRANSFER WHERE TRANSFER_ID IN ", whLoginID) + DAHelper.InList(transferID, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public OwnerTransferInfo GetOwnerTransferByID(string transferID, string whLoginID)
        {
            return GetOwnerTransferByID(null, null, transferID, whLoginID);
        }

        public OwnerTransferInfo GetOwnerTransferByID(DataBase dataBase, DbTransaction tran, string transferID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE T.TRANSFER_ID = @TRANSFER_ID";
            return DAHelper.First<OwnerTransferInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRANSFER_ID", transferID)));
        }

        public DataSet GetOwnerTransferByQueryList(List<string> strSqlForGet, OwnerTransferQueryEntity transferQuery, string whLoginID)
        {
            // Results are sorted by TRANSFER_ID descending.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(strSqlForGet), transferQuery, "T.TRANSFER_ID DESC"));
        }

        public int InsertOwnerTransfer(DataBase dataBase, DbTransaction tran, OwnerTransferInfo ownerTransferInfo, string whLoginID)
        {
            // Bind also receives the formatted text, so the parameters are built for the exact
            // statement that runs.
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, ownerTransferInfo));
        }
    }
}
