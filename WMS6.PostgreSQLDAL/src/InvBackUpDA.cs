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
    /// 库存快照 (INV_BACK_UP): the stock of INV_LOT_LOC_LPN copied for one day, which storage charges are billed on.
    /// </summary>
    public class InvBackUpDA : IInvBackUpDA
    {
        private const string SQL_DAY = " WHERE EXECUTE_DATE::DATE = CAST(@EXECUTE_DATE AS TIMESTAMP)::DATE";

        public int DeleteInvBackUp(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID)
        {
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}INV_BACK_UP", whLoginID) + SQL_DAY, DAHelper.Param("EXECUTE_DATE", executeDate));
        }

        public List<InvBackUpInfo> GetInvBackUpByExecuteDate(string executeDate, string whLoginID)
        {
            string sql = string.Format("SELECT * FROM {0}INV_BACK_UP", whLoginID) + SQL_DAY + " ORDER BY ROW_ID";
            return DAHelper.ToList<InvBackUpInfo>(DAHelper.Query(sql, DAHelper.Param("EXECUTE_DATE", executeDate)));
        }

        /// <summary>
        /// The first row of the day's snapshot, or null when the day has none.
        /// </summary>
        public InvBackUpInfo GetInvBackUpByID(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID)
        {
            string sql = string.Format("SELECT * FROM {0}INV_BACK_UP", whLoginID) + SQL_DAY + " ORDER BY ROW_ID LIMIT 1";
            return DAHelper.First<InvBackUpInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("EXECUTE_DATE", executeDate)));
        }

        /// <summary>
        /// Copies the stock on hand (QTY > 0) of INV_LOT_LOC_LPN as the snapshot of the day; STATUS is CHAR(1) there, so its first letter.
        /// </summary>
        public int InvBackUpDateByInvLocLotLpn(DataBase dataBase, DbTransaction tran, string executeDate, string whLoginID)
        {
            string sql = string.Format("INSERT INTO {0}INV_BACK_UP (WH_ID, EXECUTE_DATE, LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, STATUS, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) "
                + "SELECT COALESCE(WH_ID, ''), CAST(@EXECUTE_DATE AS TIMESTAMP), LOT, LOC, LPN_ID, OWNER_ID, SKU_ID, QTY, LEFT(STATUS, 1), 'DBA', LOCALTIMESTAMP, 'DBA', LOCALTIMESTAMP FROM {0}INV_LOT_LOC_LPN WHERE QTY > 0", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("EXECUTE_DATE", executeDate));
        }
    }
}
