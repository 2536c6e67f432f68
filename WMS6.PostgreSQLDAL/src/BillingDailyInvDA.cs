/*
 * Reads and flags BILLING_DAILY_INV rows, each identified by DAYS, OWNER_ID and
 * IS_STORAGE_CHARGES. The lookup binds its arguments by position: docID to DAYS, billingObjectID
 * to OWNER_ID and isStatement to IS_STORAGE_CHARGES, and it returns the first row. The update sets
 * IS_STATEMENT and UPDATED_BY on the matching row once for each prefix in dataBaseID, inside the
 * caller's transaction.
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
    /// 每日库存计费 (BILLING_DAILY_INV): per owner and day whether the storage (Y) or inventory (N) charges are in a statement.
    /// </summary>
    public class BillingDailyInvDA : IBillingDailyInvDA
    {
        public BillingDailyInvInfo GetBillingDailyInvByID(DataBase dataBase, DbTransaction tran, string docID, string billingObjectID, string isStatement, string whLoginID)
        {
            string sql = string.Format("SELECT * FROM {0}BILLING_DAILY_INV WHERE DAYS = @DAYS AND OWNER_ID = @OWNER_ID AND IS_STORAGE_CHARGES = @IS_STORAGE_CHARGES", whLoginID);
            return DAHelper.First<BillingDailyInvInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DAYS", docID), DAHelper.Param("OWNER_ID", billingObjectID), DAHelper.Param("IS_STORAGE_CHARGES", isStatement)));
        }

        public int UpdateBillingDailyInv(DataBase dataBase, DbTransaction tran, BillingDailyInvInfo billingDailyInvInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // All three key values are bound from the entity, so it must hold the day, owner
                // and storage flag of the row to mark.
                string sql = string.Format("UPDATE {0}BILLING_DAILY_INV SET IS_STATEMENT = @IS_STATEMENT, UPDATED_BY = @UPDATED_BY WHERE DAYS = @DAYS AND OWNER_ID = @OWNER_ID AND IS_STORAGE_CHARGES = @IS_STORAGE_CHARGES", whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, billingDailyInvInfo));
            }
            return count;
        }
    }
}
