using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 每日库位库存 (DAILY_INV_LOC_VELDEZA): the location stock of an owner's or a vendor's goods as it stands,
    /// kept under the day it is taken for; a line taken already for that day stays as it is.
    /// </summary>
    public class DailyInvLocVeldezaDA : IDailyInvLocVeldezaDA
    {
        private const string SQL_INSERT = "INSERT INTO {0}DAILY_INV_LOC_VELDEZA (INV_DATE, OWNER_ID, VENDOR_ID, SKU_ID, LOT, LOC, LPN_ID, QTY, CREATED_BY, UPDATED_BY) "
            + "SELECT CAST(@INV_DATE AS DATE), ILLL.OWNER_ID, LA.VENDOR_ID, ILLL.SKU_ID, ILLL.LOT, ILLL.LOC, ILLL.LPN_ID, ILLL.QTY, @CREATED_BY, @UPDATED_BY "
            + "FROM {0}INV_LOT_LOC_LPN ILLL LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = ILLL.LOT WHERE ILLL.QTY > 0 AND {1} = @ID ON CONFLICT DO NOTHING";

        public int InsertDailyInvLocVeldezaByOwner(DailyInvLocVeldezaInfo dailyInvLocVeldezaInfo, List<string> dataBaseID)
        {
            return Insert("ILLL.OWNER_ID", dailyInvLocVeldezaInfo.OwnerID, dailyInvLocVeldezaInfo, dataBaseID);
        }

        public int InsertDailyInvLocVeldezaByVendor(DailyInvLocVeldezaInfo dailyInvLocVeldezaInfo, List<string> dataBaseID)
        {
            return Insert("LA.VENDOR_ID", dailyInvLocVeldezaInfo.VendorID, dailyInvLocVeldezaInfo, dataBaseID);
        }

        private static int Insert(string column, string id, DailyInvLocVeldezaInfo info, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID, column);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, info, DAHelper.Param("ID", id)));
            }
            return count;
        }
    }
}
