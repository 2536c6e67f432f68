/*
 * Reads and writes ATTACH_DETAIL lines, each keyed by ATTACH_ID and a numeric LINE_ID, in the
 * table prefixed by whLoginID. Methods that take the line number as a string compare it with
 * LINE_ID cast to text, and the insert numbers a line itself when the line has none.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 附件明细 (ATTACH_DETAIL): the files of an attachment, numbered by LINE_ID.
    /// </summary>
    public class AttachDetailDA : IAttachDetailDA
    {
        private const string SQL_SELECT = "SELECT AD.* FROM {0}ATTACH_DETAIL AD";

        public void DeleteAttachDetail(string attachID, string whLoginID)
        {
            DeleteAttachDetail(null, null, attachID, whLoginID);
        }

        public void DeleteAttachDetail(DataBase dataBase, DbTransaction tran, string attachID, string whLoginID)
        {
            // Removes every line of the attachment; a null attachID matches nothing, because =
            // NULL is never true.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ATTACH_DETAIL WHERE ATTACH_ID = @ID", whLoginID), DAHelper.Param("ID", attachID));
        }

        public int DeleteAttachDetail(string mainID, List<string> subIDs, string whLoginID)
        {
            // @ID goes in first, so InList appends @LINE0, @LINE1 ... after it; subIDs must hold
            // at least one value.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("ID", mainID) };
            string sql = string.Format("DELETE FROM {0}ATTACH_DETAIL WHERE ATTACH_ID = @ID AND CAST(LINE_ID AS VARCHAR) IN {1}", whLoginID, DAHelper.InList(subIDs, ps, "LINE"));
            // Runs outside any transaction.
            return DAHelper.Execute(null, null, sql, ps.ToArray());
        }

        public DataSet GetAllAttachDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY AD.ATTACH_ID, AD.LINE_ID");
        }

        public AttachDetailInfo GetAttachDetailByID(string mainID, string id, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE AD.ATTACH_ID = @ID AND CAST(AD.LINE_ID AS VARCHAR) = @LINE";
            return DAHelper.First<AttachDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ID", mainID), DAHelper.Param("LINE", id)));
        }

        public List<AttachDetailInfo> GetAttachDetailListByID(string attachID, string whLoginID)
        {
            return DAHelper.ToList<AttachDetailInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE AD.ATTACH_ID = @ID ORDER BY AD.LINE_ID", DAHelper.Param("ID", attachID)));
        }

        public void InsertAttachDetail(AttachDetailInfo attachDetailInfo, string whLoginID)
        {
            InsertAttachDetail(null, null, attachDetailInfo, whLoginID);
        }

        /// <summary>
        /// A line without a number gets the next one of its attachment.
        /// </summary>
        public int InsertAttachDetail(DataBase dataBase, DbTransaction tran, AttachDetailInfo attachDetailInfo, string whLoginID)
        {
            const string sql = "INSERT INTO {0}ATTACH_DETAIL (ATTACH_ID, LINE_ID, ATTACH_NAME, ATTACH_TYPE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "SELECT @ATTACH_ID, COALESCE(NULLIF(@LINE_ID, 0), COALESCE(MAX(LINE_ID), 0) + 1), @ATTACH_NAME, @ATTACH_TYPE, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) "
                + "FROM {0}ATTACH_DETAIL WHERE ATTACH_ID = @ATTACH_ID";
            return DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, attachDetailInfo));
        }

        public int UpdateAttachDetail(DataBase dataBase, DbTransaction tran, AttachDetailInfo attachDetailInfo, string whLoginID)
        {
            // Returns 0 when no line matches both ATTACH_ID and LINE_ID; the key and creator
            // columns are left unchanged.
            const string sql = "UPDATE {0}ATTACH_DETAIL SET ATTACH_NAME = @ATTACH_NAME, ATTACH_TYPE = @ATTACH_TYPE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ATTACH_ID = @ATTACH_ID AND LINE_ID = @LINE_ID";
            return DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, attachDetailInfo));
        }
    }
}
