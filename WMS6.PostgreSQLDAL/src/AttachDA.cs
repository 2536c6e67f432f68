/*
 * Reads and writes ATTACH rows in the table prefixed by whLoginID, which each statement takes as
 * {0}. The overloads without a DataBase pass null for it and for the transaction, so DAHelper runs
 * the statement on its own, outside any transaction.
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
    /// 附件表头 (ATTACH): the attachments of a document.
    /// </summary>
    public class AttachDA : IAttachDA
    {
        private const string SQL_SELECT = "SELECT A.* FROM {0}ATTACH A";
        /// <summary>
        /// An unset date, null or DateTime.MinValue (Bind sends both as null), is stored as
        /// LOCALTIMESTAMP by COALESCE.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}ATTACH (ATTACH_ID, DOC_ID, DOC_TYPE, DESCR, STATUS, REMARK, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
            + "VALUES (@ATTACH_ID, @DOC_ID, @DOC_TYPE, @DESCR, @STATUS, @REMARK, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";

        public void DeleteAttach(List<string> IDS, string whLoginID)
        {
            DeleteAttach(null, null, IDS, whLoginID);
        }

        public void DeleteAttach(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds @ID0, @ID1 ... to ps and returns those names in parentheses, so IDS must
            // hold at least one ID.
            DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}ATTACH WHERE ATTACH_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllAttach(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY A.ATTACH_ID");
        }

        public AttachInfo GetAttachByID(string attachID, string whLoginID)
        {
            return DAHelper.First<AttachInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " WHERE A.ATTACH_ID = @ID", DAHelper.Param("ID", attachID)));
        }

        public void InsertAttach(AttachInfo attachInfo, string whLoginID)
        {
            InsertAttach(null, null, attachInfo, whLoginID);
        }

        public int InsertAttach(DataBase dataBase, DbTransaction tran, AttachInfo attachInfo, string whLoginID)
        {
            // Bind reads the @names from the unformatted SQL; formatting only fills {0}, so the
            // names match the executed text.
            return DAHelper.Execute(dataBase, tran, string.Format(SQL_INSERT, whLoginID), DAHelper.Bind(SQL_INSERT, attachInfo));
        }

        public int UpdateAttach(DataBase dataBase, DbTransaction tran, AttachInfo attachInfo, string whLoginID)
        {
            // CREATED_BY and CREATED_DATE keep their values, UPDATED_DATE takes the database time,
            // and 0 is returned when no row has the ATTACH_ID.
            const string sql = "UPDATE {0}ATTACH SET DOC_ID = @DOC_ID, DOC_TYPE = @DOC_TYPE, DESCR = @DESCR, STATUS = @STATUS, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ATTACH_ID = @ATTACH_ID";
            return DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, attachInfo));
        }
    }
}
