/*
 * Maintains the numbered lines of a general ledger in GENERAL_LEDGER_DETAIL, keyed by
 * GENERAL_LEDGER_ID and LINE_ID. Lines can be read one at a time, all lines of one ledger in
 * LINE_ID order, or as a filtered page. They can be deleted by a list of line numbers or for a
 * whole ledger. A separate query lists the ledgers that refer to a subject. whLoginID is pasted in
 * front of each table name.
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
    /// 总账分配明细 (GENERAL_LEDGER_DETAIL): the subjects a general ledger splits into, by percent.
    /// </summary>
    public class GeneralLedgerDetailDA : IGeneralLedgerDetailDA
    {
        private const string SQL_SELECT = "SELECT GENERAL_LEDGER_DETAIL.* FROM {0}GENERAL_LEDGER_DETAIL GENERAL_LEDGER_DETAIL";
        /// <summary>
        /// Both dates are stamped with LOCALTIMESTAMP; unlike the GENERAL_LEDGER insert, IS_ACTIVE
        /// gets no default here.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}GENERAL_LEDGER_DETAIL (WH_ID, GENERAL_LEDGER_ID, LINE_ID, SUBJECT_ID, REMARK, PERCENT, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @GENERAL_LEDGER_ID, @LINE_ID, @SUBJECT_ID, @REMARK, @PERCENT, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// Every non-key column is overwritten, null values included, and the row is found by
        /// GENERAL_LEDGER_ID and LINE_ID.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}GENERAL_LEDGER_DETAIL SET WH_ID = @WH_ID, SUBJECT_ID = @SUBJECT_ID, REMARK = @REMARK, PERCENT = @PERCENT, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID AND LINE_ID = @LINE_ID";

        /// <summary>
        /// The general ledgers whose lines use the subject (first column GENERAL_LEDGER_ID).
        /// </summary>
        public DataSet CheckGeneralLedgerDetailIDBySubjectID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // DISTINCT leaves one row per ledger however many of its lines use the subject, so an
            // empty result means no line refers to it.
            string sql = string.Format("SELECT DISTINCT GENERAL_LEDGER_ID FROM {0}GENERAL_LEDGER_DETAIL WHERE SUBJECT_ID = @SUBJECT_ID ORDER BY GENERAL_LEDGER_ID", whLoginID);
            return DAHelper.Query(dataBase, tran, sql, DAHelper.Param("SUBJECT_ID", id));
        }

        public int DeleteGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, string mainID, List<string> subId, string whLoginID)
        {
            // The ledger parameter goes into ps first, then DAHelper.InList appends the line
            // parameters, so both kinds reach Execute together.
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("GENERAL_LEDGER_ID", mainID) };
            string sql = string.Format("DELETE FROM {0}GENERAL_LEDGER_DETAIL WHERE GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID AND LINE_ID::TEXT IN {1}", whLoginID, DAHelper.InList(subId, ps, "LINE"));
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public int DeleteGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Removes every line of the ledger, whatever its LINE_ID, and returns the count
            // Execute gives.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}GENERAL_LEDGER_DETAIL WHERE GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID", whLoginID), DAHelper.Param("GENERAL_LEDGER_ID", id));
        }

        public DataSet GetAllGeneralLedgerDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY GENERAL_LEDGER_DETAIL.GENERAL_LEDGER_ID, GENERAL_LEDGER_DETAIL.LINE_ID");
        }

        public GeneralLedgerDetailInfo GetGeneralLedgerDetailByID(string mainID, int subID, string whLoginID)
        {
            // Passes null database and transaction to the full overload.
            return GetGeneralLedgerDetailByID(null, null, mainID, subID, whLoginID);
        }

        public GeneralLedgerDetailInfo GetGeneralLedgerDetailByID(DataBase dataBase, DbTransaction tran, string generalLedgerID, int lineID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE GENERAL_LEDGER_DETAIL.GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID AND GENERAL_LEDGER_DETAIL.LINE_ID = @LINE_ID";
            // Here LINE_ID is bound as an int, so no text cast is needed.
            return DAHelper.First<GeneralLedgerDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("GENERAL_LEDGER_ID", generalLedgerID), DAHelper.Param("LINE_ID", lineID)));
        }

        public List<GeneralLedgerDetailInfo> GetGeneralLedgerDetailByID(string id, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE GENERAL_LEDGER_DETAIL.GENERAL_LEDGER_ID = @GENERAL_LEDGER_ID ORDER BY GENERAL_LEDGER_DETAIL.LINE_ID";
            // All lines of one ledger in line order, read without a caller database or
            // transaction.
            return DAHelper.ToList<GeneralLedgerDetailInfo>(DAHelper.Query(sql, DAHelper.Param("GENERAL_LEDGER_ID", id)));
        }

        public DataSet GetGeneralLedgerDetailByQueryList(List<string> queryList, GeneralLedgerQueryEntity generalLedgerQueryEntity, string whLoginID)
        {
            // Paging takes a GeneralLedgerQueryEntity, and results are ordered by ledger, then
            // line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), generalLedgerQueryEntity, "GENERAL_LEDGER_DETAIL.GENERAL_LEDGER_ID, GENERAL_LEDGER_DETAIL.LINE_ID"));
        }

        public int InsertGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, generalLedgerDetailInfo));
        }

        public int InsertGeneralLedgerDetail(GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID)
        {
            // Convenience overload that passes null database and transaction.
            return InsertGeneralLedgerDetail(null, null, generalLedgerDetailInfo, whLoginID);
        }

        public int UpdateGeneralLedgerDetail(DataBase dataBase, DbTransaction tran, GeneralLedgerDetailInfo generalLedgerDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, generalLedgerDetailInfo));
        }
    }
}
