/*
 * Stores and reads the grid columns a user has set for one grid of one screen, keyed by function
 * ID, GIRDVIEW_ID and the calling user's ID from pubParasInfo. Every statement puts whLoginID in
 * front of the table name, so each warehouse has its own rows. Reads and deletes share the Keys
 * parameter set, so a user only ever reaches their own rows.
 */
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 用户自定义表格 (CUST_GRIDVIEW): a user's own columns of a screen's grid view.
    /// </summary>
    public class CustGridviewDA : ICustGridviewDA
    {
        /// <summary>
        /// All three key columns must match, so this removes one user's layout of one grid and
        /// leaves other users' layouts of the same grid alone.
        /// </summary>
        private const string SQL_DELETE = "DELETE FROM {0}CUST_GRIDVIEW WHERE FUNCTION_ID = @FUNCTION_ID AND GIRDVIEW_ID = @GIRDVIEW_ID AND USER_ID = @USER_ID";

        public int DeleteCustGridview(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Passes no DataBase or transaction, unlike the overload below, which runs inside the
            // caller's transaction; returns the number of rows removed.
            return DAHelper.Execute(null, null, string.Format(SQL_DELETE, whLoginID), Keys(functionID, gridviewID, pubParasInfo));
        }

        public void DeleteCustGridview(DataBase dataBase, DbTransaction tran, string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo)
        {
            DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), Keys(functionID, gridviewID, pubParasInfo));
        }

        public List<CustGridviewInfo> GetCustGridviewInfos(string functionID, string gridviewID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // ROW_ID orders the columns as they were stored, so they come back in the user's saved
            // order; if the user has saved nothing, the list is empty.
            string sql = string.Format("SELECT CG.* FROM {0}CUST_GRIDVIEW CG WHERE CG.FUNCTION_ID = @FUNCTION_ID AND CG.GIRDVIEW_ID = @GIRDVIEW_ID AND CG.USER_ID = @USER_ID ORDER BY CG.ROW_ID", whLoginID);
            return DAHelper.ToList<CustGridviewInfo>(DAHelper.Query(sql, Keys(functionID, gridviewID, pubParasInfo)));
        }

        public int InsertCustGridview(DataBase dataBase, DbTransaction tran, List<CustGridviewInfo> custGridviewInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Kept unformatted because Bind is given this text as it stands, while Execute gets
            // the version with the warehouse prefix filled in.
            const string sql = "INSERT INTO {0}CUST_GRIDVIEW (FUNCTION_ID, GIRDVIEW_ID, USER_ID) VALUES (@FUNCTION_ID, @GIRDVIEW_ID, @USER_ID)";
            int count = 0;
            foreach (CustGridviewInfo info in custGridviewInfo)
            {
                // USER_ID is passed in separately from pubParasInfo.UserID, so rows are written
                // under the calling user; count adds up the rows inserted, and an empty list gives
                // 0.
                count += DAHelper.Execute(dataBase, tran, string.Format(sql, whLoginID), DAHelper.Bind(sql, info, DAHelper.Param("USER_ID", pubParasInfo.UserID)));
            }
            return count;
        }

        /// <summary>
        /// Shared by the delete and select statements so that both match the same three columns.
        /// </summary>
        private static DbParameter[] Keys(string functionID, string gridviewID, PubParasInfo pubParasInfo)
        {
            return new DbParameter[] { DAHelper.Param("FUNCTION_ID", functionID), DAHelper.Param("GIRDVIEW_ID", gridviewID), DAHelper.Param("USER_ID", pubParasInfo.UserID) };
        }
    }
}
