/*
 * Stores tracking records for bills of lading in TRACKING_DETAIL and builds a combined tracking
 * view. SQL_TRACKING joins bill headers to their lines and outer-joins vehicle, driver and
 * tracking rows. GetTrackingByQueryList appends the caller's conditions to that view and pages it.
 * Reads take one warehouse login ID for the {0} slots. Insert, update and delete take a list of
 * login IDs, run once per warehouse and sum the affected rows.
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
    /// 在途跟踪 (TRACKING_DETAIL); the tracking query lists each bill of lading line with its vehicle,
    /// carrier, driver and tracking rows (aliases b, bd, te, d, td of TrackingDetailBLL).
    /// </summary>
    public class TrackingDetailDA : ITrackingDetailDA
    {
        private const string SQL_SELECT = "SELECT td.* FROM {0}TRACKING_DETAIL td";
        /// <summary>
        /// Lines are inner-joined, so a bill with no lines is left out. The other joins are outer
        /// joins, so a missing vehicle, driver or tracking row gives nulls. Tracking rows join on
        /// BOL_ID rather than on the line, so each line repeats every tracking row of its bill: a
        /// bill with 2 lines and 3 tracking rows yields 6 rows.
        /// </summary>
        private const string SQL_TRACKING = "SELECT b.BOL_ID, bd.LINE_ID, bd.DELIVERY_ID, bd.STATUS, b.TRANSPORT_EQUIPMENT_ID, te.CARRIER_ID, b.DRIVER_ID, d.TELEPHONE, b.CREATED_BY, b.CREATED_DATE, td.TRACKING_ID, td.TRACKING_DATE"
            + " FROM {0}BOL b JOIN {0}BOL_DETAIL bd ON bd.BOL_ID = b.BOL_ID LEFT JOIN {0}TRANSPORT_EQUIPMENT te ON te.TRANSPORT_EQUIPMENT_ID = b.TRANSPORT_EQUIPMENT_ID"
            + " LEFT JOIN {0}DRIVER d ON d.DRIVER_ID = b.DRIVER_ID LEFT JOIN {0}TRACKING_DETAIL td ON td.BOL_ID = b.BOL_ID";
        /// <summary>
        /// Both dates come from LOCALTIMESTAMP, so any dates on the info are not bound.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}TRACKING_DETAIL (CREATED_BY, CREATED_DATE, DELIVERY_ORDER_ID, TRACKING_ID, UPDATED_BY, UPDATED_DATE, BOL_ID, TRACKING_DATE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @DELIVERY_ORDER_ID, @TRACKING_ID, @UPDATED_BY, LOCALTIMESTAMP, @BOL_ID, @TRACKING_DATE)";
        /// <summary>
        /// CREATED_BY and CREATED_DATE keep their inserted values; TRACKING_ID serves only as the
        /// match key.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}TRACKING_DETAIL SET DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, BOL_ID = @BOL_ID, TRACKING_DATE = @TRACKING_DATE WHERE TRACKING_ID = @TRACKING_ID";

        public bool CheckTrackingDetailIDUnique(DataBase dataBase, DbTransaction tran, string trackingID, string whLoginID)
        {
            // Selects a constant instead of columns, because only whether a row exists matters.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}TRACKING_DETAIL WHERE TRACKING_ID = @TRACKING_ID", whLoginID), DAHelper.Param("TRACKING_ID", trackingID));
        }

        public int DeleteTrackingDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list for each warehouse. It is handed to InList together with the IDs
                // and then supplies this statement's parameters, so nothing carries over from the
                // previous warehouse.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}TRACKING_DETAIL WHERE TRACKING_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllTrackingDetail(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY td.TRACKING_ID");
        }

        public DataSet GetTrackingByQueryList(List<string> sqlAppendList, TrackingDetailQueryEntity trackingDetailQueryEntity, string whLoginID)
        {
            // Sorted by bill, then line, then tracking date, so each line's tracking rows come out
            // in date order.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_TRACKING, whLoginID) + DAHelper.Where(sqlAppendList), trackingDetailQueryEntity, "b.BOL_ID, bd.LINE_ID, td.TRACKING_DATE"));
        }

        public TrackingDetailInfo GetTrackingDetailByID(string trackingDetailID, string whLoginID)
        {
            // Delegates with null passed for database and transaction.
            return GetTrackingDetailByID(null, null, trackingDetailID, whLoginID);
        }

        public TrackingDetailInfo GetTrackingDetailByID(DataBase dataBase, DbTransaction tran, string trackingID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE td.TRACKING_ID = @TRACKING_ID";
            return DAHelper.First<TrackingDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("TRACKING_ID", trackingID)));
        }

        public DataSet GetTrackingDetailByQueryList(List<string> sqlAppendList, TrackingDetailQueryEntity trackingDetailQueryEntity, string whLoginID)
        {
            // Pages the plain tracking table, without the joins of SQL_TRACKING, ordered by
            // tracking ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlAppendList), trackingDetailQueryEntity, "td.TRACKING_ID"));
        }

        public int InsertTrackingDetail(DataBase dataBase, DbTransaction tran, TrackingDetailInfo trackingDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, trackingDetailInfo, dataBaseID);
        }

        public int UpdateTrackingDetail(DataBase dataBase, DbTransaction tran, TrackingDetailInfo trackingDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, trackingDetailInfo, dataBaseID);
        }

        private static int Write(DataBase dataBase, DbTransaction tran, string sql, TrackingDetailInfo trackingDetailInfo, List<string> dataBaseID)
        {
            // Holds the total of affected rows over all warehouses; an empty list returns 0.
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                // Bind gets the text formatted for this warehouse, so the parameters match the
                // statement actually run.
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, trackingDetailInfo));
            }
            return count;
        }
    }
}
