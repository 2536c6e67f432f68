/*
 * Reads and writes the detail lines of an outbound validation in OUTBOUND_VALIDATION_DETAIL, with
 * whLoginID filling the {0} table prefix. Each line is keyed by VALIDATION_ID plus the integer
 * SEQ_NO. Writes go through the private Write helper, which formats the statement, builds its
 * parameters from a delegate and sums what DAHelper.Execute returns. Lookups and deletes by line
 * use Key to turn the string line id into the integer SEQ_NO parameter.
 */
using System;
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
    /// 出库验证明细 (OUTBOUND_VALIDATION_DETAIL)
    /// </summary>
    public class OutboundValidationDetailDA : IOutboundValidationDetailDA
    {
        private const string SQL_SELECT = "SELECT OVD.* FROM {0}OUTBOUND_VALIDATION_DETAIL OVD";
        private const string SQL_KEY = " WHERE OVD.VALIDATION_ID = @ID AND OVD.SEQ_NO = @LINE_ID";
        /// <summary>
        /// Lists every line of one validation in SEQ_NO order.
        /// </summary>
        private const string SQL_LIST = " WHERE OVD.VALIDATION_ID = @ID ORDER BY OVD.SEQ_NO";
        private const string SQL_INSERT = "INSERT INTO {0}OUTBOUND_VALIDATION_DETAIL (CREATED_BY, CREATED_DATE, SEQ_NO, UPDATED_BY, UPDATED_DATE, VALIDATION_ID) VALUES (@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @SEQ_NO, @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @VALIDATION_ID)";
        /// <summary>
        /// Only the audit columns are set; VALIDATION_ID and SEQ_NO serve only to find the row.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}OUTBOUND_VALIDATION_DETAIL SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE VALIDATION_ID = @VALIDATION_ID AND SEQ_NO = @SEQ_NO";
        private const string SQL_DELETE = "DELETE FROM {0}OUTBOUND_VALIDATION_DETAIL WHERE VALIDATION_ID = ANY(@IDS)";
        private const string SQL_DELETE_LINE = "DELETE FROM {0}OUTBOUND_VALIDATION_DETAIL WHERE VALIDATION_ID = @ID AND SEQ_NO = @LINE_ID";

        #region IOutboundValidationDetailDA

        public int DeleteOutboundValidationDetail(DataBase dataBase, DbTransaction tran, string id, List<string> lineID, string whLoginID)
        {
            int count = 0;
            // Each line id runs as its own delete statement, so the result is the number of rows
            // removed across all of them. An empty list returns 0 without touching the database.
            for (int i = 0; i < lineID.Count; i++)
            {
                // Write calls the lambda inside this iteration, so it reads the current i and each
                // statement gets its own line id.
                count += Write(dataBase, tran, SQL_DELETE_LINE, new[] { whLoginID }, sql => Key(id, lineID[i]));
            }
            return count;
        }

        public int DeleteOutboundValidationDetail(DataBase dataBase, DbTransaction tran, string outboundValidationID, string whLoginID)
        {
            // The single id is wrapped in an array so the ANY(@IDS) delete can be reused, removing
            // every line of that validation.
            return Write(dataBase, tran, SQL_DELETE, new[] { whLoginID }, sql => new[] { DAHelper.Param("IDS", new[] { outboundValidationID }) });
        }

        public DataSet GetAllOutboundValidationDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OVD.VALIDATION_ID, OVD.SEQ_NO");
        }

        public OutboundValidationDetailInfo GetOutboundValidationDetailByID(string id, string lineID, string whLoginID)
        {
            // A line id that is not a whole number makes Key throw before the query runs.
            return DAHelper.First<OutboundValidationDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), Key(id, lineID)));
        }

        public List<OutboundValidationDetailInfo> GetOutboundValidationDetailByList(string id, string whLoginID)
        {
            return DAHelper.ToList<OutboundValidationDetailInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_LIST, whLoginID), DAHelper.Param("ID", id)));
        }

        public DataSet GetOutboundValidationDetailByQueryList(List<string> queryDetailParams, OutboundValidationDetailQueryEntity outboundValiddetailQuery, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryDetailParams), outboundValiddetailQuery, "OVD.VALIDATION_ID, OVD.SEQ_NO"));
        }

        public int InsertOutboundValidationDetail(OutboundValidationDetailInfo outboundValidationDetailInfo, string whLoginID)
        {
            // Unlike the delete methods, insert and update take no database or transaction and
            // pass null for both to Execute.
            return Write(null, null, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, outboundValidationDetailInfo));
        }

        public int UpdateOutboundValidationDetail(OutboundValidationDetailInfo outboundValidationDetailInfo, string whLoginID)
        {
            // The row is matched by the VALIDATION_ID and SEQ_NO taken from the entity.
            return Write(null, null, SQL_UPDATE, new[] { whLoginID }, sql => DAHelper.Bind(sql, outboundValidationDetailInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }

        /// <summary>
        /// Builds the two key parameters. int.Parse turns a line id such as "3" into the integer 3
        /// for SEQ_NO, and it throws on null, non-numeric or out-of-range text.
        /// </summary>
        private static DbParameter[] Key(string id, string lineID)
        {
            return new[] { DAHelper.Param("ID", id), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }
    }
}
