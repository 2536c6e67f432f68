/*
 * Reads and writes BOL_DETAIL lines, each keyed by BOL_ID and a numeric LINE_ID, in tables
 * prefixed by a warehouse login ID. Reads and single-warehouse deletes use one whLoginID. Inserts,
 * updates and the list deletes repeat the same statement for each prefix in dataBaseID and return
 * the summed row count. Line numbers arrive as strings and are converted with int.Parse before
 * binding, so a null or non-numeric value throws before any SQL runs. Calls given a DataBase and a
 * transaction run inside that transaction; the others run on their own.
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
    /// 运单明细 (BOL_DETAIL): a delivery order line on a bill of lading, with the dispatch that planned it.
    /// </summary>
    public class BolDetailDA : IBolDetailDA
    {
        private const string SQL_SELECT = "SELECT BD.* FROM {0}BOL_DETAIL BD";
        /// <summary>
        /// The existence check, the pair delete and the single read all share this, so they match
        /// the same key; it uses the alias BD, which each of them declares.
        /// </summary>
        private const string SQL_BY_ID = " WHERE BD.BOL_ID = @BOL_ID AND BD.LINE_ID = @LINE_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE always take the database time, whatever the entity holds,
        /// and IS_ACTIVE becomes 'Y' when the entity gives null.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BOL_DETAIL (ACTUAL_EQUIPMENT, ACTUAL_EQUIPMENT_TYPE, BOL_ID, CARRIER, CREATED_BY, CREATED_DATE, DELIVERY_ID, DELIVERY_LINE_ID, DISPATCH_ID, DISPATCHED_BY, DRIVER, LINE_ID, OWNER_ID, PACK_ID, PLAN_EQUIPMENT, PLAN_EQUIPMENT_TYPE, QTY, SKU_ID, STATUS, TRANSPORT_MODE, TRANSPORT_TYPE, UPDATED_BY, UPDATED_DATE, IS_ACTIVE) VALUES (@ACTUAL_EQUIPMENT, @ACTUAL_EQUIPMENT_TYPE, @BOL_ID, @CARRIER, @CREATED_BY, LOCALTIMESTAMP, @DELIVERY_ID, @DELIVERY_LINE_ID, @DISPATCH_ID, @DISPATCHED_BY, @DRIVER, @LINE_ID, @OWNER_ID, @PACK_ID, @PLAN_EQUIPMENT, @PLAN_EQUIPMENT_TYPE, @QTY, @SKU_ID, @STATUS, @TRANSPORT_MODE, @TRANSPORT_TYPE, @UPDATED_BY, LOCALTIMESTAMP, COALESCE(@IS_ACTIVE, 'Y'))";
        /// <summary>
        /// BOL_ID and LINE_ID only select the row and are never changed; a null IS_ACTIVE keeps the
        /// stored flag, and the CREATED columns stay as they are.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BOL_DETAIL SET ACTUAL_EQUIPMENT = @ACTUAL_EQUIPMENT, ACTUAL_EQUIPMENT_TYPE = @ACTUAL_EQUIPMENT_TYPE, CARRIER = @CARRIER, DELIVERY_ID = @DELIVERY_ID, DELIVERY_LINE_ID = @DELIVERY_LINE_ID, DISPATCH_ID = @DISPATCH_ID, DISPATCHED_BY = @DISPATCHED_BY, DRIVER = @DRIVER, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PLAN_EQUIPMENT = @PLAN_EQUIPMENT, PLAN_EQUIPMENT_TYPE = @PLAN_EQUIPMENT_TYPE, QTY = @QTY, SKU_ID = @SKU_ID, STATUS = @STATUS, TRANSPORT_MODE = @TRANSPORT_MODE, TRANSPORT_TYPE = @TRANSPORT_TYPE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE BOL_ID = @BOL_ID AND LINE_ID = @LINE_ID";

        public bool CheckBolDetailIDUnique(DataBase dataBase, DbTransaction tran, string bolID, string lineID, string whLoginID)
        {
            // Returns true when a line with this bill and line number exists, because Exists wraps
            // the query as SELECT EXISTS (...).
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}BOL_DETAIL BD", whLoginID) + SQL_BY_ID, DAHelper.Param("BOL_ID", bolID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
        }

        /// <summary>
        /// Deletes every line of the bills of lading.
        /// </summary>
        public int DeleteBolDetail(DataBase dataBase, DbTransaction tran, List<string> deleteBolIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A new list is made for each warehouse, since InList appends its @ID0, @ID1 ...
                // parameters and reusing the list would repeat them.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}BOL_DETAIL WHERE BOL_ID IN {1}", whLoginID, DAHelper.InList(deleteBolIDs, ps, "ID")), ps.ToArray());
            }
            // Example: two prefixes, each holding three lines of the given bills, return 6.
            return count;
        }

        /// <summary>
        /// Deletes the given lines, each bill of lading paired with its line.
        /// </summary>
        public int DeleteBolDetail(DataBase dataBase, DbTransaction tran, List<string> bolIDs, List<string> lineIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // bolIDs[i] pairs with lineIDs[i], so lineIDs needs at least as many entries as
                // bolIDs; one DELETE runs for each pair in each warehouse.
                for (int i = 0; i < bolIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}BOL_DETAIL BD", whLoginID) + SQL_BY_ID, DAHelper.Param("BOL_ID", bolIDs[i]), DAHelper.Param("LINE_ID", int.Parse(lineIDs[i])));
                }
            }
            return count;
        }

        public int DeleteBolDetailByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID)
        {
            // Removes every line that the dispatch planned, in this one warehouse only.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}BOL_DETAIL WHERE DISPATCH_ID = @DISPATCH_ID", whLoginID), DAHelper.Param("DISPATCH_ID", dispatchID));
        }

        public DataSet GetAllBolDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY BD.BOL_ID, BD.LINE_ID");
        }

        public BolDetailInfo GetBolDetailByID(string bolDetailID, string lineID, string whLoginID)
        {
            return GetBolDetailByID(null, null, bolDetailID, lineID, whLoginID);
        }

        public BolDetailInfo GetBolDetailByID(DataBase dataBase, DbTransaction tran, string bolID, string lineID, string whLoginID)
        {
            // Returns null when no line has this bill and line number.
            DataSet ds = DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_BY_ID, DAHelper.Param("BOL_ID", bolID), DAHelper.Param("LINE_ID", int.Parse(lineID)));
            return DAHelper.First<BolDetailInfo>(ds);
        }

        public DataSet GetBolDetailByQueryList(List<string> bolDetailQueryList, BolDetailQueryEntity bolDetailQueryEntity, string whLoginID)
        {
            // Page sorts by the query's SortField and SortDirection, or else by bill and line, and
            // pages only when IsGetAll is false and PageSize is positive. Example: PageSize "20"
            // and CurrentPage "2" append LIMIT 20 OFFSET 40, so pages count from zero.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(bolDetailQueryList), bolDetailQueryEntity, "BD.BOL_ID, BD.LINE_ID"));
        }

        public List<BolDetailInfo> GetBolDetailListByID(string bolDetailID, string whLoginID)
        {
            return GetBolDetailListByID(null, null, bolDetailID, whLoginID);
        }

        public List<BolDetailInfo> GetBolDetailListByID(DataBase dataBase, DbTransaction tran, string bolID, string whLoginID)
        {
            // Lines come back in LINE_ID order; a bill with no lines gives an empty list.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE BD.BOL_ID = @BOL_ID ORDER BY BD.LINE_ID";
            return DAHelper.ToList<BolDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("BOL_ID", bolID)));
        }

        public int InsertBolDetail(DataBase dataBase, DbTransaction tran, BolDetailInfo bolDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, bolDetailInfo, dataBaseID);
        }

        public int UpdateBolDetail(BolDetailInfo bolDetailInfo, List<string> dataBaseID)
        {
            return Write(null, null, SQL_UPDATE, bolDetailInfo, dataBaseID);
        }

        public int UpdateBolDetail(DataBase dataBase, DbTransaction tran, BolDetailInfo bolDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, bolDetailInfo, dataBaseID);
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, BolDetailInfo bolDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The text is formatted for each prefix and bound from that text, so every
                // warehouse gets the same parameter values; an empty dataBaseID writes nothing and
                // returns 0.
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, bolDetailInfo));
            }
            return count;
        }
    }
}
