/*
 * Stores INV_HOLD rows in one warehouse schema. The delete is the exception: it repeats in each
 * schema of its list and sums the rows removed. The insert and update texts fill null hold fields
 * and the release details in SQL from the updater and the database clock. Reads go by INV_HOLD_ID
 * or page through rows under the caller's conditions.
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
    /// 库存冻结 (INV_HOLD): a hold of stock by lot, location, LPN, owner or SKU; a release (IS_HOLD N) records who
    /// released it and when.
    /// </summary>
    public class InvHoldDA : IInvHoldDA
    {
        private const string SQL_SELECT = "SELECT H.* FROM {0}INV_HOLD H";
        /// <summary>
        /// A null HOLD_BY falls back to UPDATED_BY and a null HOLD_DATE to the current time.
        /// RELEASED_BY and RELEASED_DATE are stored as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}INV_HOLD (INV_HOLD_ID, HOLD_TYPE, IS_HOLD, LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, HOLD_BY, HOLD_DATE, UPDATED_BY, HOLD_REASON_CODE, RELEASED_BY, RELEASED_DATE) VALUES (@INV_HOLD_ID, @HOLD_TYPE, @IS_HOLD, @LOT, @LOC, @LPN_ID, @OWNER_ID, @SKU_ID, COALESCE(@HOLD_BY, @UPDATED_BY), COALESCE(@HOLD_DATE, LOCALTIMESTAMP), @UPDATED_BY, @HOLD_REASON_CODE, @RELEASED_BY, @RELEASED_DATE)";
        /// <summary>
        /// HOLD_DATE keeps its stored value when null is passed. IS_HOLD 'Y' clears the release
        /// fields. Any other value, for example 'N', writes the updater and the current time as the
        /// release, and does so again on each save of a released hold.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}INV_HOLD SET HOLD_TYPE = @HOLD_TYPE, IS_HOLD = @IS_HOLD, LOT = @LOT, LOC = @LOC, LPN_ID = @LPN_ID, OWNER_ID = @OWNER_ID, SKU_ID = @SKU_ID, HOLD_DATE = COALESCE(@HOLD_DATE, HOLD_DATE), HOLD_REASON_CODE = @HOLD_REASON_CODE, "
            + "RELEASED_BY = CASE WHEN @IS_HOLD = 'Y' THEN NULL ELSE @UPDATED_BY END, RELEASED_DATE = CASE WHEN @IS_HOLD = 'Y' THEN NULL ELSE LOCALTIMESTAMP END, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE INV_HOLD_ID = @INV_HOLD_ID";

        public int DeleteInvHold(DataBase dataBase, DbTransaction tran, List<string> invHoldIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list is made for each schema, so each delete carries only its own InList
                // parameters.
                List<DbParameter> ps = new List<DbParameter>();
                string sql = string.Format("DELETE FROM {0}INV_HOLD WHERE INV_HOLD_ID IN ", whLoginID) + DAHelper.InList(invHoldIDs, ps, "ID");
                count += DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
            }
            return count;
        }

        public InvHoldInfo GetInvHoldByID(string invHoldID, string whLoginID)
        {
            return GetInvHoldByID(null, null, invHoldID, whLoginID);
        }

        public InvHoldInfo GetInvHoldByID(DataBase dataBase, DbTransaction tran, string sentInvHoldID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE H.INV_HOLD_ID = @INV_HOLD_ID";
            return DAHelper.First<InvHoldInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("INV_HOLD_ID", sentInvHoldID)));
        }

        public DataSet GetInvHoldByQueryList(List<string> conditionList, InvHoldQueryEntity invHoldQueryEntityTemp, string whLoginID)
        {
            // Highest INV_HOLD_ID first.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(conditionList), invHoldQueryEntityTemp, "H.INV_HOLD_ID DESC"));
        }

        public int InsertInvHold(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Parameters are built from the formatted text and the entity, so every @name in
            // SQL_INSERT is filled from invHoldInfo.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invHoldInfo));
        }

        public int InsertInvHold(InvHoldInfo invHoldInfo, string whLoginID)
        {
            return InsertInvHold(null, null, invHoldInfo, whLoginID);
        }

        public int UpdateInvHold(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, invHoldInfo));
        }
    }
}
