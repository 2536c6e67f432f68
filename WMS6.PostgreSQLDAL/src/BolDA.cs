/*
 * Reads and writes bills of lading in the BOL table. Every SQL text has a {0} slot that
 * string.Format fills with the whLoginID prefix, placed straight before the table name. Single
 * reads take one prefix. Inserts, updates and the ID-list delete take a list of prefixes, run the
 * same statement once per prefix with the caller's DataBase and DbTransaction, and return the
 * summed affected-row count. The two dispatch methods find their bills through the dispatch's
 * BOL_DETAIL lines, so they must run while those lines still exist.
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
    /// 运单 (BOL): one bill of lading per vehicle of a dispatch; its lines are BOL_DETAIL.
    /// </summary>
    public class BolDA : IBolDA
    {
        private const string SQL_SELECT = "SELECT B.* FROM {0}BOL B";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the server's LOCALTIMESTAMP, so any date held on
        /// bolInfo is not written.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}BOL (BOL_ID, CREATED_BY, CREATED_DATE, CUBE, DRIVER_ID, FREIGHT_DEALER, FREIGHT_SELF, GROSS_WEIGHT, IS_ACTIVE, NET_WEIGHT, PAID, QTY, REMARK, STATUS, TRANSPORT_EQUIPMENT_ID, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UPDATED_BY, UPDATED_DATE) VALUES (@BOL_ID, @CREATED_BY, LOCALTIMESTAMP, @CUBE, @DRIVER_ID, @FREIGHT_DEALER, @FREIGHT_SELF, @GROSS_WEIGHT, @IS_ACTIVE, @NET_WEIGHT, @PAID, @QTY, @REMARK, @STATUS, @TRANSPORT_EQUIPMENT_ID, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// BOL_ID, CREATED_BY and CREATED_DATE are not in the SET list, so an update keeps the
        /// creator and creation time. No row changes under a prefix that has no matching BOL_ID.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}BOL SET CUBE = @CUBE, DRIVER_ID = @DRIVER_ID, FREIGHT_DEALER = @FREIGHT_DEALER, FREIGHT_SELF = @FREIGHT_SELF, GROSS_WEIGHT = @GROSS_WEIGHT, IS_ACTIVE = @IS_ACTIVE, NET_WEIGHT = @NET_WEIGHT, PAID = @PAID, QTY = @QTY, REMARK = @REMARK, STATUS = @STATUS, TRANSPORT_EQUIPMENT_ID = @TRANSPORT_EQUIPMENT_ID, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE BOL_ID = @BOL_ID";
        /// <summary>
        /// This text is only placed inside an IN (...) clause. It is joined to the outer text
        /// before string.Format runs, so its {0} gets the same prefix as the outer table.
        /// </summary>
        private const string SQL_BOLS_OF_DISPATCH = "SELECT BOL_ID FROM {0}BOL_DETAIL WHERE DISPATCH_ID = @DISPATCH_ID";

        public int DeleteBol(DataBase dataBase, DbTransaction tran, List<string> deleteBolIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // ps is rebuilt for each prefix, so each statement carries only the parameters
                // that InList puts into it for this pass.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}BOL WHERE BOL_ID IN {1}", whLoginID, DAHelper.InList(deleteBolIDs, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        /// <summary>
        /// Deletes the bills of lading whose lines belong to the dispatch (before the lines go).
        /// </summary>
        public int DeleteBolByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID)
        {
            // Once the dispatch's BOL_DETAIL lines are deleted, the subquery finds no BOL_ID and
            // this statement deletes zero rows.
            string sql = string.Format("DELETE FROM {0}BOL WHERE BOL_ID IN (" + SQL_BOLS_OF_DISPATCH + ")", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("DISPATCH_ID", dispatchID));
        }

        public DataSet GetAllBol(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY B.BOL_ID");
        }

        public BolInfo GetBolByID(string bolID, string whLoginID)
        {
            return GetBolByID(null, null, bolID, whLoginID);
        }

        public BolInfo GetBolByID(DataBase dataBase, DbTransaction tran, string bolID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE B.BOL_ID = @BOL_ID";
            return DAHelper.First<BolInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("BOL_ID", bolID)));
        }

        public DataSet GetBolByQueryList(List<string> list, BolQueryEntity bolQueryEntity, string whLoginID)
        {
            // The caller's conditions are appended to the base select, and the text is then paged
            // with B.BOL_ID as the sort column.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(list), bolQueryEntity, "B.BOL_ID"));
        }

        public int InsertBol(DataBase dataBase, DbTransaction tran, BolInfo bolInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, bolInfo, dataBaseID);
        }

        public int UpdateBol(DataBase dataBase, DbTransaction tran, BolInfo bolInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, bolInfo, dataBaseID);
        }

        /// <summary>
        /// Sets each bill of lading of the dispatch to the total quantity of its lines.
        /// </summary>
        public int UpdateBolTotalByDispatchID(DataBase dataBase, DbTransaction tran, string dispatchID, string whLoginID)
        {
            // For a bill with no lines, SUM gives NULL and COALESCE turns it into 0; a bill with
            // lines of quantity 3 and 5 gets QTY 8. The sum covers every line of the bill,
            // including lines that belong to other dispatches. Only QTY and UPDATED_DATE change,
            // and all four {0} slots take the same prefix.
            string sql = string.Format("UPDATE {0}BOL SET QTY = COALESCE((SELECT SUM(BD.QTY) FROM {0}BOL_DETAIL BD WHERE BD.BOL_ID = {0}BOL.BOL_ID), 0), UPDATED_DATE = LOCALTIMESTAMP WHERE BOL_ID IN (" + SQL_BOLS_OF_DISPATCH + ")", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("DISPATCH_ID", dispatchID));
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, BolInfo bolInfo, List<string> dataBaseID)
        {
            int count = 0;
            // With prefixes "A" and "B" each affecting one row, the result is 2. An empty prefix
            // list runs nothing and returns 0.
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, bolInfo));
            }
            return count;
        }
    }
}
