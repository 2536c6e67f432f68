/*
 * Keeps movement order headers in MOVEMENT. New headers default to status 'New' and the current
 * time. SQL_STATUS takes the table name as {1}, so one statement sets the status of either the
 * header or its lines, both matched by MOVEMENT_ID. UpdateMovementStatus2 uses it on
 * MOVEMENT_DETAIL first and then on MOVEMENT, in the caller's transaction when one is passed.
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
    /// 移库单 (MOVEMENT): the header of a movement order; its status follows New, Allocated, Complete, Closed.
    /// </summary>
    public class MovementDA : IMovementDA
    {
        private const string SQL_SELECT = "SELECT M.* FROM {0}MOVEMENT M";
        /// <summary>
        /// A null MOVEMENT_DATE becomes the current time, and a null STATUS becomes 'New'.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}MOVEMENT (MOVEMENT_ID, OWNER_ID, CREATED_BY, UPDATED_BY, MOVEMENT_DATE, MOVEMENT_TYPE, REASON_CODE, STATUS) VALUES (@MOVEMENT_ID, @OWNER_ID, @CREATED_BY, @UPDATED_BY, COALESCE(@MOVEMENT_DATE, LOCALTIMESTAMP), @MOVEMENT_TYPE, @REASON_CODE, COALESCE(@STATUS, 'New'))";
        /// <summary>
        /// A null date or status keeps the stored value, while OWNER_ID, MOVEMENT_TYPE and
        /// REASON_CODE are overwritten even when null.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}MOVEMENT SET OWNER_ID = @OWNER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, MOVEMENT_DATE = COALESCE(@MOVEMENT_DATE, MOVEMENT_DATE), MOVEMENT_TYPE = @MOVEMENT_TYPE, REASON_CODE = @REASON_CODE, STATUS = COALESCE(@STATUS, STATUS) WHERE MOVEMENT_ID = @MOVEMENT_ID";
        /// <summary>
        /// {0} is the whLoginID prefix and {1} the table name. It works for both tables because
        /// each has MOVEMENT_ID.
        /// </summary>
        private const string SQL_STATUS = "UPDATE {0}{1} SET STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE MOVEMENT_ID = @MOVEMENT_ID";

        public int DeleteMovement(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // Deletes header rows only. MovementDetailDA.DeleteMovementDetail with the same ids
            // removes their lines.
            string sql = string.Format("DELETE FROM {0}MOVEMENT WHERE MOVEMENT_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllMovement(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY M.MOVEMENT_ID");
        }

        public MovementInfo GetMovementByID(string id, string whLoginID)
        {
            return GetMovementByID(null, null, id, whLoginID);
        }

        public MovementInfo GetMovementByID(DataBase dataBase, DbTransaction tran, string movementID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE M.MOVEMENT_ID = @MOVEMENT_ID";
            return DAHelper.First<MovementInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("MOVEMENT_ID", movementID)));
        }

        public DataSet GetMovementByQueryList(List<string> queryWherelist, MovementQueryEntity movementQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Pages sorted by MOVEMENT_ID in descending order, highest ID first.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryWherelist), movementQueryEntity, "M.MOVEMENT_ID DESC"));
        }

        public int InsertMovement(DataBase dataBase, DbTransaction tran, MovementInfo movementInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, movementInfo));
        }

        public int UpdateMovement(DataBase dataBase, DbTransaction tran, MovementInfo movementInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, movementInfo));
        }

        public int UpdateMovementStatus(DataBase dataBase, DbTransaction tran, string status, string movementID, string userID, string whLoginID)
        {
            // Returns the number of header rows changed, 0 when the movement does not exist.
            return DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID, "MOVEMENT"), DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("MOVEMENT_ID", movementID));
        }

        /// <summary>
        /// Sets the status of the movement and of its lines (closing, billing).
        /// </summary>
        public int UpdateMovementStatus2(DataBase dataBase, DbTransaction tran, string status, string docID, string userID, string whLoginID)
        {
            // The line rows changed are not counted. The result is only the header count from the
            // next call.
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID, "MOVEMENT_DETAIL"), DAHelper.Param("STATUS", status), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("MOVEMENT_ID", docID));
            return UpdateMovementStatus(dataBase, tran, status, docID, userID, whLoginID);
        }
    }
}
