/*
 * Reads and writes the three tables behind one named filter: the detail row, its condition lines
 * and its sort lines. Every statement pastes whLoginID directly in front of the table name. Key
 * lookups and deletes bind their values through Key and SQL_KEY. Writes take the caller's database
 * and transaction, so several deletes and inserts can share one transaction. The plain reads
 * either pass null for both or call DAHelper without them.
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
    /// 过滤配置明细 (FILTER_CONFIG_DETAIL) with its conditions (FILTER_STATEMENT) and sort (FILTER_ORDER_BY),
    /// each keyed by RECORD_TYPE and FILTER_NAME.
    /// </summary>
    public class FilterConfigDetailDA : IFilterConfigDetailDA
    {
        /// <summary>
        /// Base query: {0} is filled with whLoginID, and callers then append SQL_KEY, a WHERE list
        /// or an ORDER BY.
        /// </summary>
        private const string SQL_SELECT = "SELECT FCD.* FROM {0}FILTER_CONFIG_DETAIL FCD";
        /// <summary>
        /// Shared key filter used for all three tables here; its parameter names must match the
        /// ones Key builds.
        /// </summary>
        private const string SQL_KEY = " WHERE RECORD_TYPE = @RECORD_TYPE AND FILTER_NAME = @FILTER_NAME";

        public bool CheckFilterConfigDetailIDUnique(string filterName, string whLoginID)
        {
            // Matches on FILTER_NAME alone, so a name already used under any record type is found.
            // The result is whatever DAHelper.Exists returns for this SELECT 1, run with null
            // database and transaction.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}FILTER_CONFIG_DETAIL WHERE FILTER_NAME = @FILTER_NAME", whLoginID), DAHelper.Param("FILTER_NAME", filterName));
        }

        /// <summary>
        /// Rows are removed pairwise: mainIDs[i] is the record type and subIDs[i] the filter name.
        /// </summary>
        public void DeleteFilterConfigDetail(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID)
        {
            Delete(dataBase, tran, "FILTER_CONFIG_DETAIL", mainIDs, subIDs, whLoginID);
        }

        public void DeleteFilterOrderBy(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID)
        {
            Delete(dataBase, tran, "FILTER_ORDER_BY", mainIDs, subIDs, whLoginID);
        }

        public void DeleteFilterStatement(DataBase dataBase, DbTransaction tran, List<string> mainIDs, List<string> subIDs, string whLoginID)
        {
            Delete(dataBase, tran, "FILTER_STATEMENT", mainIDs, subIDs, whLoginID);
        }

        public DataSet GetAllFilterConfigDetail(string whLoginID)
        {
            // Sorted by the full key, so each record type's filters come back together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY FCD.RECORD_TYPE, FCD.FILTER_NAME");
        }

        public FilterConfigDetailInfo GetFilterConfigDetailByID(string mainID, string subID, string whLoginID)
        {
            // Positional mapping: mainID becomes the record type and subID the filter name. Null
            // database and transaction are passed on to the full overload.
            return GetFilterConfigDetailByID(null, null, mainID, subID, whLoginID);
        }

        public FilterConfigDetailInfo GetFilterConfigDetailByID(DataBase dataBase, DbTransaction tran, string recordType, string filterName, string whLoginID)
        {
            // Both key columns are bound through Key, so the lookup is on the full key.
            // DAHelper.First maps the first row of the result.
            return DAHelper.First<FilterConfigDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_KEY, Key(recordType, filterName)));
        }

        public DataSet GetFilterConfigDetailByQueryList(List<string> listQuery, FilterConfigDetailQueryEntity filterConfigDetailQueryEntity, string whLoginID)
        {
            // The listQuery conditions are joined into a WHERE by DAHelper.Where. DAHelper.Page
            // then receives the query entity and the two key columns as its ordering text.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(listQuery), filterConfigDetailQueryEntity, "FCD.RECORD_TYPE, FCD.FILTER_NAME"));
        }

        public List<FilterOrderByInfo> GetFilterOrderByByID(string mainID, string subID, string whLoginID)
        {
            // ORDER BY LINE_ID returns the sort lines in their stored sequence.
            return DAHelper.ToList<FilterOrderByInfo>(DAHelper.Query(string.Format("SELECT * FROM {0}FILTER_ORDER_BY", whLoginID) + SQL_KEY + " ORDER BY LINE_ID", Key(mainID, subID)));
        }

        public List<FilterStatementInfo> GetFilterStatementByID(string mainID, string subID, string whLoginID)
        {
            // The condition lines of one filter, also in LINE_ID order.
            return DAHelper.ToList<FilterStatementInfo>(DAHelper.Query(string.Format("SELECT * FROM {0}FILTER_STATEMENT", whLoginID) + SQL_KEY + " ORDER BY LINE_ID", Key(mainID, subID)));
        }

        public void InsertFilterConfigDetail(DataBase dataBase, DbTransaction tran, FilterConfigDetailInfo filterConfigDetailInfo, string whLoginID)
        {
            // A null CREATED_DATE or UPDATED_DATE on the entity falls back to the database's
            // LOCALTIMESTAMP; the other columns are written as given.
            Insert(dataBase, tran, "INSERT INTO {0}FILTER_CONFIG_DETAIL (RECORD_TYPE, FILTER_NAME, FILTER_STATEMENT, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, DESCR) "
                + "VALUES (@RECORD_TYPE, @FILTER_NAME, @FILTER_STATEMENT, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCR)", filterConfigDetailInfo, whLoginID);
        }

        public void InsertFilterOrderBy(DataBase dataBase, DbTransaction tran, FilterOrderByInfo filterOrderBy, string whLoginID)
        {
            // Only the key, line and user columns are written; no date column appears in this
            // INSERT.
            Insert(dataBase, tran, "INSERT INTO {0}FILTER_ORDER_BY (RECORD_TYPE, FILTER_NAME, LINE_ID, CREATED_BY, UPDATED_BY) VALUES (@RECORD_TYPE, @FILTER_NAME, @LINE_ID, @CREATED_BY, @UPDATED_BY)", filterOrderBy, whLoginID);
        }

        public void InsertFilterStatement(DataBase dataBase, DbTransaction tran, FilterStatementInfo filterStatement, string whLoginID)
        {
            // WH_ID and the ten UDF columns are written from the entity too. Dates fall back to
            // LOCALTIMESTAMP when null, as in the detail insert.
            Insert(dataBase, tran, "INSERT INTO {0}FILTER_STATEMENT (WH_ID, RECORD_TYPE, FILTER_NAME, LINE_ID, ATTRIBUTE, OPERAND, LITERAL_VALUE, AND_OR, UDF1, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UDF10, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "VALUES (@WH_ID, @RECORD_TYPE, @FILTER_NAME, @LINE_ID, @ATTRIBUTE, @OPERAND, @LITERAL_VALUE, @AND_OR, @UDF1, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UDF10, "
                + "@CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP))", filterStatement, whLoginID);
        }

        /// <summary>
        /// Builds the RECORD_TYPE and FILTER_NAME parameters under the names SQL_KEY uses. Every
        /// key lookup and delete in this class goes through it.
        /// </summary>
        private static DbParameter[] Key(string recordType, string filterName)
        {
            return new DbParameter[] { DAHelper.Param("RECORD_TYPE", recordType), DAHelper.Param("FILTER_NAME", filterName) };
        }

        private static void Insert(DataBase dataBase, DbTransaction tran, string sql, object entity, string whLoginID)
        {
            // Execute gets the formatted SQL, while Bind gets the raw template that still holds
            // {0}. Since string.Format only replaces {0}, the @ names Bind sees are the same in
            // both.
            DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, entity));
        }

        /// <summary>
        /// Deletes the rows of the filters subIDs[i] of the record types mainIDs[i].
        /// </summary>
        private static void Delete(DataBase dataBase, DbTransaction tran, string table, List<string> mainIDs, List<string> subIDs, string whLoginID)
        {
            // One DELETE runs per pair, and an empty mainIDs runs nothing. subIDs must hold at
            // least mainIDs.Count items, or the List indexer throws ArgumentOutOfRangeException.
            // Example: mainIDs ["WaveSel", "LocSel"] with subIDs ["A", "B"] deletes (WaveSel, A)
            // and (LocSel, B), not all four combinations.
            for (int i = 0; i < mainIDs.Count; i++)
            {
                // The table name is pasted after whLoginID, and SQL_KEY then adds the key filter.
                DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}{1}", whLoginID, table) + SQL_KEY, Key(mainIDs[i], subIDs[i]));
            }
        }
    }
}
