/*
 * Reads and writes SUBJECT rows keyed by SUBJECT_ID, with whLoginID placed directly in front of
 * the table name. Lookups and writes hand SQL and named parameters to DAHelper, and inserts and
 * updates get their parameters from a SubjectInfo through DAHelper.Bind. The existence check and
 * the shorter GetSubjectByID overload pass null for the DataBase and the transaction.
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
    /// 科目 (SUBJECT)
    /// </summary>
    public class SubjectDA : ISubjectDA
    {
        /// <summary>
        /// The table is aliased by its own name, so the caller's conditions and the paging key
        /// refer to SUBJECT.column.
        /// </summary>
        private const string SQL_SELECT = "SELECT SUBJECT.* FROM {0}SUBJECT SUBJECT";
        /// <summary>
        /// Both dates are set by LOCALTIMESTAMP, while SYSTEM_CREATED is stored as the entity gives
        /// it.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}SUBJECT (WH_ID, SUBJECT_ID, SUBJECT_NAME, REMARK, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @SUBJECT_ID, @SUBJECT_NAME, @REMARK, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Every column except SUBJECT_ID and the creation pair can change, WH_ID included.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}SUBJECT SET WH_ID = @WH_ID, SUBJECT_NAME = @SUBJECT_NAME, REMARK = @REMARK, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE SUBJECT_ID = @SUBJECT_ID";

        public bool CheckSubjectIDUnique(string subjectID, string whLoginID)
        {
            // Returns true when a subject with this ID already exists.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}SUBJECT WHERE SUBJECT_ID = @SUBJECT_ID", whLoginID), DAHelper.Param("SUBJECT_ID", subjectID));
        }

        public int DeleteSubject(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // The IN list is built from ids into ps before ps.ToArray() runs, so its parameters
            // are bound with the delete.
            string sql = string.Format("DELETE FROM {0}SUBJECT WHERE SUBJECT_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllSubject(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY SUBJECT.SUBJECT_ID");
        }

        public SubjectInfo GetSubjectByID(string id, string whLoginID)
        {
            return GetSubjectByID(null, null, id, whLoginID);
        }

        public SubjectInfo GetSubjectByID(DataBase dataBase, DbTransaction tran, string subjectID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE SUBJECT.SUBJECT_ID = @SUBJECT_ID";
            return DAHelper.First<SubjectInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("SUBJECT_ID", subjectID)));
        }

        public DataSet GetSubjectByQueryList(List<string> sqlWhere, SubjectQueryEntity queryEntity, string whLoginID)
        {
            // The conditions follow the alias directly, and the select is then paged with
            // SUBJECT.SUBJECT_ID as the key.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "SUBJECT.SUBJECT_ID"));
        }

        public int InsertSubject(DataBase dataBase, DbTransaction tran, SubjectInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }

        public int UpdateSubject(DataBase dataBase, DbTransaction tran, SubjectInfo info, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info));
        }
    }
}
