/*
 * Reads and writes rows of the OUTBOUND_VALIDATION table, with the whLoginID string filling the
 * {0} table prefix in each SQL text. Reads format the select text and hand it to DAHelper query
 * helpers. Every write goes through the private Write helper, which formats the statement, asks a
 * delegate for its parameters and sums the counts returned by DAHelper.Execute. Records are keyed
 * by VALIDATION_ID alone.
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
    /// 出库验证 (OUTBOUND_VALIDATION)
    /// </summary>
    public class OutboundValidationDA : IOutboundValidationDA
    {
        private const string SQL_SELECT = "SELECT OV.* FROM {0}OUTBOUND_VALIDATION OV";
        private const string SQL_KEY = " WHERE OV.VALIDATION_ID = @ID";
        /// <summary>
        /// A null CREATED_DATE or UPDATED_DATE falls back to the database's LOCALTIMESTAMP, so
        /// callers may leave both dates unset.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}OUTBOUND_VALIDATION (WH_ID, VALIDATION_ID, DESCR, OWNER_ID, SKU_ID, CONSIGNEE_ID, TYPE, IS_ACTIVE, SYSTEM_CREATED, MINIMUM_SHELF_LIFE, IS_DEFAULT, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @VALIDATION_ID, @DESCR, @OWNER_ID, @SKU_ID, @CONSIGNEE_ID, @TYPE, @IS_ACTIVE, @SYSTEM_CREATED, @MINIMUM_SHELF_LIFE, @IS_DEFAULT, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// VALIDATION_ID is only matched, never set, and CREATED_BY and CREATED_DATE are left
        /// untouched by an update.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}OUTBOUND_VALIDATION SET WH_ID = @WH_ID, DESCR = @DESCR, OWNER_ID = @OWNER_ID, SKU_ID = @SKU_ID, CONSIGNEE_ID = @CONSIGNEE_ID, TYPE = @TYPE, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, MINIMUM_SHELF_LIFE = @MINIMUM_SHELF_LIFE, IS_DEFAULT = @IS_DEFAULT, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP) WHERE VALIDATION_ID = @VALIDATION_ID";
        /// <summary>
        /// IDS is bound as one array, so an empty list matches no row and deletes nothing.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}OUTBOUND_VALIDATION WHERE VALIDATION_ID = ANY(@IDS)";

        #region IOutboundValidationDA

        public int DeleteOutboundValidation(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            // The ids become a string array for the single ANY(@IDS) parameter; a null list throws
            // when Write calls the delegate, before Execute runs.
            return Write(dataBase, tran, SQL_DELETE, new[] { whLoginID }, sql => new[] { DAHelper.Param("IDS", ids.ToArray()) });
        }

        public DataSet GetAllOutboundValidation(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY OV.VALIDATION_ID");
        }

        public OutboundValidationInfo GetOutboundValidationByID(string id, string whLoginID)
        {
            return DAHelper.First<OutboundValidationInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT + SQL_KEY, whLoginID), DAHelper.Param("ID", id)));
        }

        public DataSet GetOutboundValidationByQueryList(List<string> queryInfo, OutboundValidationQueryEntity outboundInfoQuery, string whLoginID)
        {
            // DAHelper.Where joins the caller's conditions onto the select, and the result goes to
            // DAHelper.Page with the query entity and VALIDATION_ID as the sort key.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryInfo), outboundInfoQuery, "OV.VALIDATION_ID"));
        }

        public int InsertOutboundValidation(DataBase dataBase, DbTransaction tran, OutboundValidationInfo outboundValidationInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_INSERT, new[] { whLoginID }, sql => DAHelper.Bind(sql, outboundValidationInfo));
        }

        public int UpdateOutboundValidation(DataBase dataBase, DbTransaction tran, OutboundValidationInfo outboundValidationInfo, string whLoginID)
        {
            return Write(dataBase, tran, SQL_UPDATE, new[] { whLoginID }, sql => DAHelper.Bind(sql, outboundValidationInfo));
        }

        #endregion

        /// <summary>
        /// Runs the statement in each warehouse of the list, with the parameters made for its text.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, IEnumerable<string> prefixes, Func<string, DbParameter[]> bind)
        {
            // Every caller in this class passes one prefix, so the loop runs once and count is
            // that single statement's result.
            int count = 0;
            foreach (string whLoginID in prefixes)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, bind(text));
            }
            return count;
        }
    }
}
