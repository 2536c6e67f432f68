/*
 * Persists warehouse tasks in TASK_DETAIL, keyed by TASK_DETAIL_ID and linked to a source document
 * through DOC_ID, DOC_LINE_ID and TASK_TYPE. Full-row insert and update bind every column from a
 * TaskDetailInfo, while narrower methods delete or re-status tasks by document and type. Document
 * line numbers arrive as strings and are cast to INTEGER inside the SQL, so they must be numeric
 * text. All calls target the single table prefix whLoginID.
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
    /// 任务明细 (TASK_DETAIL): warehouse tasks (move, replenishment, count ...) with their source document.
    /// </summary>
    public class TaskDetailDA : ITaskDetailDA
    {
        /// <summary>
        /// Reads append their clauses to this base and use the TD alias.
        /// </summary>
        private const string SQL_SELECT = "SELECT TD.* FROM {0}TASK_DETAIL TD";
        /// <summary>
        /// START_TIME and END_TIME take the entity's values as given, and no other date column is
        /// set on insert.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TASK_DETAIL (CASE_ID, CREATED_BY, DOC_ID, DOC_LINE_ID, END_TIME, FINAL_TO_LOC, FROM_LOC, FROM_LPN_ID, FROM_TRANS_ID, HOLD_ID, LIST_ID, LOGICAL_FROM_LOC, LOGICAL_TO_LOC, LOT, MESSAGE01, MESSAGE02, MESSAGE03, ORDER_ID, ORDER_LINE_ID, OWNER_ID, PICK_DETAIL_ID, PICK_METHOD, PRIORITY, QTY, REASON_ID, SKU_ID, SOURCE_PRIORITY, SOURCE_TYPE, START_TIME, STATUS, STATUS_MSG, TASK_DETAIL_ID, TASK_TYPE, TO_LOC, TO_LPN_ID, TO_TRANS_ID, UOM_ID, UOM_QTY, UPDATED_BY, USER_ID, USER_ID_OVERRIDE, USER_POSITION, WAVE_ID, WH_ID) VALUES (@CASE_ID, @CREATED_BY, @DOC_ID, @DOC_LINE_ID, @END_TIME, @FINAL_TO_LOC, @FROM_LOC, @FROM_LPN_ID, @FROM_TRANS_ID, @HOLD_ID, @LIST_ID, @LOGICAL_FROM_LOC, @LOGICAL_TO_LOC, @LOT, @MESSAGE01, @MESSAGE02, @MESSAGE03, @ORDER_ID, @ORDER_LINE_ID, @OWNER_ID, @PICK_DETAIL_ID, @PICK_METHOD, @PRIORITY, @QTY, @REASON_ID, @SKU_ID, @SOURCE_PRIORITY, @SOURCE_TYPE, @START_TIME, @STATUS, @STATUS_MSG, @TASK_DETAIL_ID, @TASK_TYPE, @TO_LOC, @TO_LPN_ID, @TO_TRANS_ID, @UOM_ID, @UOM_QTY, @UPDATED_BY, @USER_ID, @USER_ID_OVERRIDE, @USER_POSITION, @WAVE_ID, @WH_ID)";
        /// <summary>
        /// Every column except the key and CREATED_BY is overwritten from the entity, null or not,
        /// and UPDATED_DATE is always set to the current local time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TASK_DETAIL SET CASE_ID = @CASE_ID, DOC_ID = @DOC_ID, DOC_LINE_ID = @DOC_LINE_ID, END_TIME = @END_TIME, FINAL_TO_LOC = @FINAL_TO_LOC, FROM_LOC = @FROM_LOC, FROM_LPN_ID = @FROM_LPN_ID, FROM_TRANS_ID = @FROM_TRANS_ID, HOLD_ID = @HOLD_ID, LIST_ID = @LIST_ID, LOGICAL_FROM_LOC = @LOGICAL_FROM_LOC, LOGICAL_TO_LOC = @LOGICAL_TO_LOC, LOT = @LOT, MESSAGE01 = @MESSAGE01, MESSAGE02 = @MESSAGE02, MESSAGE03 = @MESSAGE03, ORDER_ID = @ORDER_ID, ORDER_LINE_ID = @ORDER_LINE_ID, OWNER_ID = @OWNER_ID, PICK_DETAIL_ID = @PICK_DETAIL_ID, PICK_METHOD = @PICK_METHOD, PRIORITY = @PRIORITY, QTY = @QTY, REASON_ID = @REASON_ID, SKU_ID = @SKU_ID, SOURCE_PRIORITY = @SOURCE_PRIORITY, SOURCE_TYPE = @SOURCE_TYPE, START_TIME = @START_TIME, STATUS = @STATUS, STATUS_MSG = @STATUS_MSG, TASK_TYPE = @TASK_TYPE, TO_LOC = @TO_LOC, TO_LPN_ID = @TO_LPN_ID, TO_TRANS_ID = @TO_TRANS_ID, UOM_ID = @UOM_ID, UOM_QTY = @UOM_QTY, UPDATED_BY = @UPDATED_BY, USER_ID = @USER_ID, USER_ID_OVERRIDE = @USER_ID_OVERRIDE, USER_POSITION = @USER_POSITION, WAVE_ID = @WAVE_ID, WH_ID = @WH_ID, UPDATED_DATE = LOCALTIMESTAMP WHERE TASK_DETAIL_ID = @TASK_DETAIL_ID";

        public int DeleteTaskDetail(DataBase dataBase, DbTransaction tran, List<string> taskDetailIDs, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // The IN text from InList is appended after the formatted prefix, and ps carries its
            // parameters to Execute.
            string sql = string.Format("DELETE FROM {0}TASK_DETAIL WHERE TASK_DETAIL_ID IN ", whLoginID) + DAHelper.InList(taskDetailIDs, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        /// <summary>
        /// Deletes the movement tasks of the movement (its only caller): every document type numbers its own documents.
        /// </summary>
        public int DeleteTaskDetailByDocID(DataBase dataBase, DbTransaction tran, string docID, string whLoginID)
        {
            // Limiting the delete to TaskType.MV spares tasks of other types that carry the same
            // DOC_ID.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TASK_DETAIL WHERE DOC_ID = @DOC_ID AND TASK_TYPE = @TASK_TYPE", whLoginID), DAHelper.Param("DOC_ID", docID), DAHelper.Param("TASK_TYPE", TaskType.MV));
        }

        public DataSet GetAllTaskDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns every task of the prefix ordered by task ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY TD.TASK_DETAIL_ID");
        }

        public List<TaskDetailInfo> GetTaskDetailByFromTransID(DataBase dataBase, DbTransaction tran, string transID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns all tasks whose FROM_TRANS_ID equals transID, ordered by task ID, within the
            // caller's transaction.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.FROM_TRANS_ID = @FROM_TRANS_ID ORDER BY TD.TASK_DETAIL_ID";
            return DAHelper.ToList<TaskDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("FROM_TRANS_ID", transID)));
        }

        public TaskDetailInfo GetTaskDetailByID(string taskDetailID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetTaskDetailByID(null, null, taskDetailID, whLoginID, pubParasInfo);
        }

        public TaskDetailInfo GetTaskDetailByID(DataBase dataBase, DbTransaction tran, string taskDetailID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.TASK_DETAIL_ID = @TASK_DETAIL_ID";
            // DAHelper.First reduces the rows for this task ID to one TaskDetailInfo.
            return DAHelper.First<TaskDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TASK_DETAIL_ID", taskDetailID)));
        }

        public DataSet GetTaskDetailByQueryList(List<string> query, TaskDetailQueryEntity taskdetailQuery, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Caller conditions are joined by DAHelper.Where and may use TD; pages are ordered by
            // task ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(query), taskdetailQuery, "TD.TASK_DETAIL_ID"));
        }

        public TaskDetailInfo GetTaskDetailInfoByDocAndLineID(DataBase dataBase, DbTransaction tran, string docID, string lineID, string taskType, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE TD.DOC_ID = @DOC_ID AND TD.DOC_LINE_ID = CAST(@DOC_LINE_ID AS INTEGER) AND TD.TASK_TYPE = @TASK_TYPE ORDER BY TD.TASK_DETAIL_ID";
            return DAHelper.First<TaskDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DOC_ID", docID), DAHelper.Param("DOC_LINE_ID", lineID), DAHelper.Param("TASK_TYPE", taskType)));
        }

        public int InsertTaskDetail(DataBase dataBase, DbTransaction tran, TaskDetailInfo taskDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Returns the number of rows inserted.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskDetailInfo));
        }

        public int UpdateTaskDetail(DataBase dataBase, DbTransaction tran, TaskDetailInfo taskDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Returns 0 when no row has this TASK_DETAIL_ID.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, taskDetailInfo));
        }

        /// <summary>
        /// Sets the status of the count task of the physical request's tag (DOC_ID, DOC_LINE_ID).
        /// </summary>
        public int UpdateTaskDetailStatusByPc(DataBase dataBase, DbTransaction tran, string physicalRequestID, string tagNo, string taskStatus, string taskType, string userID, string whLoginID)
        {
            // Sets STATUS, stamps END_TIME and UPDATED_DATE with the current local time, and
            // records the user. tagNo is cast to INTEGER for DOC_LINE_ID, so it must be numeric
            // text. Every task of the given type on that request line is updated, and the count is
            // returned.
            string sql = string.Format("UPDATE {0}TASK_DETAIL SET STATUS = @STATUS, END_TIME = LOCALTIMESTAMP, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DOC_ID = @DOC_ID AND DOC_LINE_ID = CAST(@DOC_LINE_ID AS INTEGER) AND TASK_TYPE = @TASK_TYPE", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", taskStatus), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DOC_ID", physicalRequestID),
                DAHelper.Param("DOC_LINE_ID", tagNo), DAHelper.Param("TASK_TYPE", taskType));
        }
    }
}
