/*
 * Stores physical count requests in PHYSICAL_REQUEST, each a set of start and end bounds for area,
 * location, level, owner, SKU and zone plus a status, and reads the stock such a request covers.
 * Inserting turns a null status into 'New' in SQL, and later status changes go through
 * UpdatePhysicalRequestStatus. SelectInventoryByPhysicalRequest joins stock to location, area, SKU
 * and pack. Its filters come from where fragments built by the caller, not from the stored bounds
 * themselves. Every statement puts whLoginID in front of each table name.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 盘点申请 (PHYSICAL_REQUEST PR): a physical count of the stock in owner, SKU, location, zone and area ranges.
    /// </summary>
    public class PhysicalRequestDA : IPhysicalRequestDA
    {
        private const string SQL_SELECT = "SELECT PR.* FROM {0}PHYSICAL_REQUEST PR";
        /// <summary>
        /// COALESCE turns a null status into 'New', so a request inserted without a status still
        /// starts there; ONLY_NON_EMPTY_LOC is stored as given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}PHYSICAL_REQUEST (AREA_ID_END, AREA_ID_START, CREATED_BY, LOC_END, LOC_LEVEL_END, LOC_LEVEL_START, LOC_START, ONLY_NON_EMPTY_LOC, OWNER_ID_END, OWNER_ID_START, PHYSICAL_REQUEST_ID, SKU_ID_END, SKU_ID_START, STATUS, UPDATED_BY, ZONE_ID_END, ZONE_ID_START) VALUES (@AREA_ID_END, @AREA_ID_START, @CREATED_BY, @LOC_END, @LOC_LEVEL_END, @LOC_LEVEL_START, @LOC_START, @ONLY_NON_EMPTY_LOC, @OWNER_ID_END, @OWNER_ID_START, @PHYSICAL_REQUEST_ID, @SKU_ID_END, @SKU_ID_START, COALESCE(@STATUS, 'New'), @UPDATED_BY, @ZONE_ID_END, @ZONE_ID_START)";
        /// <summary>
        /// Rewrites the bounds and status from the entity and stamps UPDATED_DATE; CREATED_BY and
        /// the request ID are not changed.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}PHYSICAL_REQUEST SET AREA_ID_END = @AREA_ID_END, AREA_ID_START = @AREA_ID_START, LOC_END = @LOC_END, LOC_LEVEL_END = @LOC_LEVEL_END, LOC_LEVEL_START = @LOC_LEVEL_START, LOC_START = @LOC_START, ONLY_NON_EMPTY_LOC = @ONLY_NON_EMPTY_LOC, OWNER_ID_END = @OWNER_ID_END, OWNER_ID_START = @OWNER_ID_START, SKU_ID_END = @SKU_ID_END, SKU_ID_START = @SKU_ID_START, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, ZONE_ID_END = @ZONE_ID_END, ZONE_ID_START = @ZONE_ID_START, UPDATED_DATE = LOCALTIMESTAMP WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID";

        public int DeletePhysicalRequest(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList fills ps while the SQL text is built, which is why ps.ToArray() is
            // taken only on the next line, after the IN list exists.
            string sql = string.Format("DELETE FROM {0}PHYSICAL_REQUEST WHERE PHYSICAL_REQUEST_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllPhysicalRequest(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PR.PHYSICAL_REQUEST_ID");
        }

        public PhysicalRequestInfo GetPhysicalRequestByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPhysicalRequestByID(null, null, id, whLoginID, pubParasInfo);
        }

        public PhysicalRequestInfo GetPhysicalRequestByID(DataBase dataBase, DbTransaction tran, string physicalRequestID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE PR.PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID";
            return DAHelper.First<PhysicalRequestInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID)));
        }

        public DataSet GetPhysicalRequestByQueryList(List<string> sqlwhere, PhysicalRequestQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Pages the filtered requests, sorted by request ID descending.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlwhere), requestEntity, "PR.PHYSICAL_REQUEST_ID DESC"));
        }

        public int InsertPhysicalRequest(DataBase dataBase, DbTransaction tran, PhysicalRequestInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        /// <summary>
        /// The stock (INV) that the where-fragments select, with its location (L), the area of its zone (A) and
        /// the SKU's pack and its base unit.
        /// </summary>
        public List<PhysicalCountInventory> SelectInventoryByPhysicalRequest(DataBase dataBase, DbTransaction tran, List<string> sqlwhere, string userID, string whLoginID)
        {
            // DISTINCT collapses the copies that the LEFT JOIN to AREA_DETAIL makes when a zone
            // appears in several area rows. The inner join to LOCATION drops stock whose LOC has
            // no location row, while the SKU and PACK joins are LEFT joins, so stock without a SKU
            // or pack still comes back with a null pack and unit. The pack ID comes back under the
            // alias PAKC_ID.
            string sql = string.Format("SELECT DISTINCT INV.OWNER_ID, INV.SKU_ID, INV.LOT, INV.LOC, INV.LPN_ID, INV.QTY, S.PACK_ID AS PAKC_ID, P.PACK_UOM1 AS UOM_ID FROM {0}INV_LOT_LOC_LPN INV JOIN {0}LOCATION L ON L.LOC = INV.LOC "
                + "LEFT JOIN {0}AREA_DETAIL A ON A.ZONE_ID = L.ZONE_ID LEFT JOIN {0}SKU S ON S.OWNER_ID = INV.OWNER_ID AND S.SKU_ID = INV.SKU_ID LEFT JOIN {0}PACK P ON P.PACK_ID = S.PACK_ID", whLoginID)
                + DAHelper.Where(sqlwhere) + " ORDER BY INV.LOC, INV.OWNER_ID, INV.SKU_ID, INV.LOT, INV.LPN_ID";
            // Rows come back sorted by location, then owner, SKU, lot and LPN, and are mapped to
            // PhysicalCountInventory.
            return DAHelper.ToList<PhysicalCountInventory>(DAHelper.Query(dataBase, tran, sql));
        }

        public int UpdatePhysicalRequest(DataBase dataBase, DbTransaction tran, PhysicalRequestInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        public int UpdatePhysicalRequestStatus(DataBase dataBase, DbTransaction tran, string physicalRequestID, string status, string whLoginID)
        {
            // Changes only the status and UPDATED_DATE; UPDATED_BY keeps its old value.
            string sql = string.Format("UPDATE {0}PHYSICAL_REQUEST SET STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE PHYSICAL_REQUEST_ID = @PHYSICAL_REQUEST_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("PHYSICAL_REQUEST_ID", physicalRequestID));
        }

        public int UpdatePhysicalRequestStatus(string physicalRequestID, string status, string whLoginID)
        {
            return UpdatePhysicalRequestStatus(null, null, physicalRequestID, status, whLoginID);
        }
    }
}
