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
    /// 库存查询: stock by lot, location and LPN (INV_LOT_LOC_LPN ILLL) with its lot attributes (LOT_ATTRIBUTE LA)
    /// and the SKU's description (SKU S). Each output column has one name, so an ORDER BY of a rotation rule
    /// (LOT_ATTR01, LOT ...) can name them bare.
    /// </summary>
    public class InventoryMgtDA : IInventoryMgtDA
    {
        private const string SQL_INVENTORY = "SELECT ILLL.LOT, ILLL.LOC, ILLL.LPN_ID, ILLL.OWNER_ID, ILLL.SKU_ID, S.DESCR, S.DESCR AS SKU_DESCR, S.SKU_CLASS_ID, ILLL.QTY, ILLL.ALLOCATED_QTY, ILLL.PICKED_QTY, ILLL.EXPECTED_QTY, ILLL.PICKINPROCESS_QTY, ILLL.PENDING_MOVE_IN, ILLL.ARCHIVE_QTY, "
            + "ILLL.QTY - ILLL.ALLOCATED_QTY - ILLL.PICKED_QTY - ILLL.EXPECTED_QTY - ILLL.PICKINPROCESS_QTY - ILLL.PENDING_MOVE_IN AS AVAILABLE_QTY, ILLL.STATUS, LA.LOT_ATTR01, LA.LOT_ATTR02, LA.LOT_ATTR03, LA.LOT_ATTR04, LA.LOT_ATTR05, LA.LOT_ATTR06, LA.LOT_ATTR07, LA.LOT_ATTR08, LA.LOT_ATTR09, LA.LOT_ATTR10, "
            + "LA.PRODUCE_DATE, LA.EXPIRY_DATE, LA.RECEIPT_DATE, LA.EXTERNAL_LOT, LA.VENDOR_ID FROM {0}INV_LOT_LOC_LPN ILLL JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = ILLL.LOT LEFT JOIN {0}SKU S ON S.OWNER_ID = ILLL.OWNER_ID AND S.SKU_ID = ILLL.SKU_ID WHERE ILLL.QTY > 0";
        private const string SQL_FREE = " AND ILLL.STATUS <> 'HOLD' AND ILLL.QTY - ILLL.ALLOCATED_QTY - ILLL.PICKED_QTY - ILLL.EXPECTED_QTY - ILLL.PICKINPROCESS_QTY - ILLL.PENDING_MOVE_IN > 0";

        /// <summary>
        /// The inventory query: the where-fragments name the view VI (VI.SKU_ID, QTY, LOT_ATTR01 ...).
        /// </summary>
        public DataSet GetInventoryByQueryEnetiy(InventoryQueryEntity model, List<string> myWhere, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = "SELECT VI.* FROM (" + string.Format(SQL_INVENTORY, whLoginID) + ") VI" + DAHelper.Where(myWhere);
            return DAHelper.Query(DAHelper.Page(sql, model, "VI.OWNER_ID, VI.SKU_ID, VI.LOC, VI.LOT, VI.LPN_ID"));
        }

        public List<InventoryInfo> GetInventoryInfoByLoc(string fromLoc, string whLoginID)
        {
            string sql = string.Format(SQL_INVENTORY, whLoginID) + " AND ILLL.LOC = @LOC ORDER BY LOT, LPN_ID";
            return DAHelper.ToList<InventoryInfo>(DAHelper.Query(sql, DAHelper.Param("LOC", fromLoc)));
        }

        public List<InventoryInfo> GetInventoryInfoByLotAttribute(LotAttributeInfo lotAttributeInfo, string fromLoc, string fromLpnID, string orderBy, string whLoginID)
        {
            return GetInventoryInfoByLotAttribute(null, null, lotAttributeInfo, fromLoc, fromLpnID, orderBy, whLoginID);
        }

        /// <summary>
        /// The free stock of the owner's SKU (an owner ID may be a quoted list 'A','B') whose lot has the given
        /// attributes (empty ones match any), at the location and LPN when given, in the order given (" ORDER BY ...").
        /// </summary>
        public List<InventoryInfo> GetInventoryInfoByLotAttribute(DataBase dataBase, DbTransaction tran, LotAttributeInfo lotAttributeInfo, string fromLoc, string fromLpnID, string orderBy, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            string sql = string.Format(SQL_INVENTORY, whLoginID) + SQL_FREE;
            string owner = lotAttributeInfo.OwnerID ?? string.Empty;
            if (owner.StartsWith("'"))
            {
                sql += " AND ILLL.OWNER_ID IN " + DAHelper.InList(new List<string>(owner.Trim('\'').Split(new[] { "','" }, System.StringSplitOptions.None)), ps, "OWNER");
            }
            else if (owner.Length > 0)
            {
                sql += " AND ILLL.OWNER_ID = @OWNER_ID";
                ps.Add(DAHelper.Param("OWNER_ID", owner));
            }
            foreach (string column in new[] { "SKU_ID", "LOT_ATTR01", "LOT_ATTR02", "LOT_ATTR03", "LOT_ATTR04", "LOT_ATTR05", "LOT_ATTR06", "LOT_ATTR07", "LOT_ATTR08", "LOT_ATTR09", "LOT_ATTR10", "EXTERNAL_LOT", "VENDOR_ID", "PRODUCE_DATE", "EXPIRY_DATE", "RECEIPT_DATE" })
            {
                DbParameter p = DAHelper.Bind("@" + column, lotAttributeInfo)[0];
                if (p.Value != System.DBNull.Value && p.Value.ToString() != string.Empty)
                {
                    sql += (column == "SKU_ID" ? " AND ILLL." : " AND LA.") + column + " = @" + column;
                    ps.Add(p);
                }
            }
            if (!string.IsNullOrEmpty(fromLoc))
            {
                sql += " AND ILLL.LOC = @LOC";
                ps.Add(DAHelper.Param("LOC", fromLoc));
            }
            if (!string.IsNullOrEmpty(fromLpnID))
            {
                sql += " AND ILLL.LPN_ID = @LPN_ID";
                ps.Add(DAHelper.Param("LPN_ID", fromLpnID));
            }
            sql += string.IsNullOrEmpty(orderBy) ? " ORDER BY LOT, LOC, LPN_ID" : " " + orderBy;
            return DAHelper.ToList<InventoryInfo>(DAHelper.Query(dataBase, tran, sql, ps.ToArray()));
        }

        public List<InventoryInfo> GetInventoryInfoByLotAttribute(LotAttributeInfo lotAttributeInfo, string orderBy, string whLoginID)
        {
            return GetInventoryInfoByLotAttribute(null, null, lotAttributeInfo, null, null, orderBy, whLoginID);
        }

        public InventoryInfo GetInventoryInfoByLpnID(string lpnID, string whLoginID)
        {
            return GetInventoryInfoByLpnID(null, null, lpnID, whLoginID);
        }

        public InventoryInfo GetInventoryInfoByLpnID(DataBase dataBase, DbTransaction tran, string lpnID, string whLoginID)
        {
            string sql = string.Format(SQL_INVENTORY, whLoginID) + " AND ILLL.LPN_ID = @LPN_ID ORDER BY LOT, LOC LIMIT 1";
            return DAHelper.First<InventoryInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("LPN_ID", lpnID)));
        }

        /// <summary>
        /// The free stock of the owner's SKU in locations of the usages given (Storage, Case, Piece) and the status,
        /// in the order of the rotation rule (" ORDER BY ...").
        /// </summary>
        public List<InventoryInfo> GetInventoryInfoByReplenishment(DataBase dataBase, DbTransaction tran, string ownerID, string skuID, List<string> locTypeList, string status, string orderCondition, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter> { DAHelper.Param("OWNER_ID", ownerID), DAHelper.Param("SKU_ID", skuID), DAHelper.Param("STATUS", status) };
            List<string> usages = locTypeList.ConvertAll(t => t.ToUpper());
            string sql = string.Format(SQL_INVENTORY + SQL_FREE + " AND ILLL.OWNER_ID = @OWNER_ID AND ILLL.SKU_ID = @SKU_ID AND ILLL.STATUS = @STATUS AND ILLL.LOC IN (SELECT LC.LOC FROM {0}LOCATION LC WHERE UPPER(LC.LOC_USAGE) IN ", whLoginID)
                + DAHelper.InList(usages, ps, "USAGE") + ")" + (string.IsNullOrEmpty(orderCondition) ? " ORDER BY LOT, LOC" : " " + orderCondition);
            return DAHelper.ToList<InventoryInfo>(DAHelper.Query(dataBase, tran, sql, ps.ToArray()));
        }

        /// <summary>
        /// The stock that the given SQL (" AND ILLL. ... AND LA. ...", perhaps with its ORDER BY) selects.
        /// </summary>
        public List<InventoryInfo> GetInventoryInfoByWhere(string strWhere, string whLoginID)
        {
            return DAHelper.ToList<InventoryInfo>(DAHelper.Query(string.Format(SQL_INVENTORY, whLoginID) + " " + strWhere));
        }
    }
}
