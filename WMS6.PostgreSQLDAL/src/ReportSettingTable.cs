/*
 * Builds and runs the SQL for one report-setting table: either a header keyed by REPORT_ID, or a
 * line table keyed by REPORT_ID and LINE_ID. The constructor derives the INSERT and UPDATE
 * templates from the column list once, and every method later fills their {0} slot with the
 * warehouse login prefix through string.Format. Reads use the caller's SELECT template with key
 * filters and ordering added. Writes get their parameters from DAHelper.Bind against the finished
 * text. Key supplies the REPORT_ID/LINE_ID pair to lookups and line deletes.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// What the user-defined report settings (UDF_REPORT_SETTING, UDF_GRID_REPORT_SETTING) and their lines
    /// share: a header keyed by REPORT_ID and lines keyed by REPORT_ID and LINE_ID.
    /// </summary>
    internal class ReportSettingTable<T> where T : class, new()
    {
        private readonly string table;
        private readonly string select;
        private readonly string insert;
        private readonly string update;
        /// <summary>
        /// When true, LINE_ID joins REPORT_ID in every key filter, ordering and the generated
        /// column list.
        /// </summary>
        private readonly bool lines;

        /// <param name="select">the SELECT of the rows, with {0} for the prefix</param>
        /// <param name="columns">the columns that insert and update write besides the key (none: an update only finds the row); the dates are the time of the write</param>
        public ReportSettingTable(string table, string select, string columns, bool lines)
        {
            this.table = table;
            this.select = select;
            this.lines = lines;
            string key = lines ? "REPORT_ID, LINE_ID" : "REPORT_ID";
            // The key columns always come first; with an empty column list the statements carry
            // only the key.
            string all = columns.Length == 0 ? key : key + ", " + columns;
            List<string> values = new List<string>();
            List<string> sets = new List<string>();
            // Split on ", " requires the columns to be separated by exactly a comma and a space,
            // or a name would keep stray spaces.
            foreach (string c in all.Split(", "))
            {
                // Every column ending in _DATE gets LOCALTIMESTAMP instead of a parameter, so date
                // values on the object are never written.
                bool date = c.EndsWith("_DATE");
                values.Add(date ? "LOCALTIMESTAMP" : "@" + c);
                // CREATED_ columns stay out of SET so the creator survives an update, and
                // REPORT_ID stays out unless there are no other columns. LINE_ID is set to itself.
                // Example with lines true and columns "NAME, UPDATED_DATE": SET LINE_ID =
                // @LINE_ID, NAME = @NAME, UPDATED_DATE = LOCALTIMESTAMP.
                if (!c.StartsWith("CREATED_") && (c != "REPORT_ID" || columns.Length == 0))
                {
                    sets.Add(c + " = " + (date ? "LOCALTIMESTAMP" : "@" + c));
                }
            }
            // The table name is concatenated in, so {0} stays the only format slot for the prefix.
            insert = "INSERT INTO {0}" + table + " (" + all + ") VALUES (" + string.Join(", ", values) + ")";
            update = "UPDATE {0}" + table + " SET " + string.Join(", ", sets) + " WHERE REPORT_ID = @REPORT_ID" + (lines ? " AND LINE_ID = @LINE_ID" : "");
        }

        /// <summary>
        /// If lineID is null or not a number, TryParse leaves line at 0, so Key("R1", null) sends
        /// LINE_ID 0. Both parameters are always returned, even for statements that use only
        /// REPORT_ID.
        /// </summary>
        private static DbParameter[] Key(string reportID, string lineID)
        {
            int line;
            int.TryParse(lineID, out line);
            return new DbParameter[] { DAHelper.Param("REPORT_ID", reportID), DAHelper.Param("LINE_ID", line) };
        }

        public bool Exists(DataBase db, DbTransaction tran, string column, string value, string lineID, string whLoginID)
        {
            string sql = string.Format("SELECT 1 FROM {0}{1} WHERE {2} = @REPORT_ID", whLoginID, table, column) + (lineID != null ? " AND LINE_ID = @LINE_ID" : "");
            return DAHelper.Exists(db, tran, sql, Key(value, lineID));
        }

        public DataSet All(string whLoginID)
        {
            return DAHelper.Query(string.Format(select, whLoginID) + " ORDER BY REPORT_ID" + (lines ? ", LINE_ID" : ""));
        }

        public DataSet Query(List<string> conditions, BaseQuery query, string whLoginID)
        {
            // DAHelper.Page receives the key columns as its ordering.
            return DAHelper.Query(DAHelper.Page(string.Format(select, whLoginID) + DAHelper.Where(conditions), query, lines ? "REPORT_ID, LINE_ID" : "REPORT_ID"));
        }

        public T Get(DataBase db, DbTransaction tran, string reportID, string lineID, string whLoginID)
        {
            string sql = string.Format(select, whLoginID) + " WHERE REPORT_ID = @REPORT_ID" + (lines ? " AND LINE_ID = @LINE_ID" : "");
            return DAHelper.First<T>(DAHelper.Query(db, tran, sql, Key(reportID, lineID)));
        }

        /// <summary>
        /// Returns all lines of one report, ordered by LINE_ID, with REPORT_ID as the only
        /// parameter.
        /// </summary>
        public List<T> Lines(string reportID, string whLoginID)
        {
            string sql = string.Format(select, whLoginID) + " WHERE REPORT_ID = @REPORT_ID ORDER BY LINE_ID";
            return DAHelper.ToList<T>(DAHelper.Query(sql, DAHelper.Param("REPORT_ID", reportID)));
        }

        public int Insert(DataBase db, DbTransaction tran, T info, string whLoginID)
        {
            string sql = string.Format(insert, whLoginID);
            return DAHelper.Execute(db, tran, sql, DAHelper.Bind(sql, info));
        }

        public int Update(T info, string whLoginID)
        {
            string sql = string.Format(update, whLoginID);
            // Update takes no DataBase or transaction and passes nulls.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, info));
        }

        public int Delete(DataBase db, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds one parameter per ID to ps and returns the placeholder list; on a line
            // table every line of those reports is removed.
            string sql = string.Format("DELETE FROM {0}{1} WHERE REPORT_ID IN {2}", whLoginID, table, DAHelper.InList(ids, ps, "ID"));
            return DAHelper.Execute(db, tran, sql, ps.ToArray());
        }

        public int Delete(DataBase db, DbTransaction tran, List<string> reportIDs, List<string> lineIDs, string whLoginID)
        {
            int count = 0;
            // Pairs reportIDs[i] with lineIDs[i]; lineIDs must be at least as long as reportIDs.
            // Returns the summed rows deleted.
            for (int i = 0; i < reportIDs.Count; i++)
            {
                string sql = string.Format("DELETE FROM {0}{1} WHERE REPORT_ID = @REPORT_ID AND LINE_ID = @LINE_ID", whLoginID, table);
                count += DAHelper.Execute(db, tran, sql, Key(reportIDs[i], lineIDs[i]));
            }
            return count;
        }
    }
}
