/*
 * Reads and writes delivery order lines in DELIVERY_ORDER_DETAIL through DAHelper, each keyed by
 * the pair DELIVERY_ORDER_ID and LINE_ID. Each SQL template has a {0} slot that string.Format
 * fills with the whLoginID text, which lands directly before every table name. Writes and deletes
 * take a list of such prefixes, run the same statement once per entry and add up the affected-row
 * counts. Reads use one prefix. Methods that take a DataBase and DbTransaction pass them through
 * to DAHelper, and the overloads without them pass null for both.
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
    /// 配送单明细 (DELIVERY_ORDER_DETAIL)
    /// </summary>
    public class DeliveryOrderDetailDA : IDeliveryOrderDetailDA
    {
        /// <summary>
        /// Base query that callers extend: they format the prefix in, then append SQL_BY_ID, a
        /// WHERE built from fragments, or an ORDER BY.
        /// </summary>
        private const string SQL_SELECT = "SELECT DOD.* FROM {0}DELIVERY_ORDER_DETAIL DOD";
        /// <summary>
        /// Works only after a FROM clause that declares the alias DOD. ByID supplies both of its
        /// parameters.
        /// </summary>
        private const string SQL_BY_ID = " WHERE DOD.DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID AND DOD.LINE_ID = @LINE_ID";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are filled from the server's LOCALTIMESTAMP, so dates on
        /// the entity are not used. Every other column is bound by name from the entity.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}DELIVERY_ORDER_DETAIL (ACCEPT_QTY, BREAKAGE_QTY, CREATED_BY, CREATED_DATE, DELIVERY_ORDER_ID, EXTERN_ORDER_ID, EXTERN_ORDER_LINE_ID, IS_ACTIVE, LINE_ID, LOADING_QTY, LOSE_QTY, ORIGINAL_QTY, OWNER_ID, PACK_ID, PKG_DEMAGED_QTY, REJECTED_QTY, REMARK, SKU_ID, STATUS, UDF1, UDF10, UDF2, UDF3, UDF4, UDF5, UDF6, UDF7, UDF8, UDF9, UOM_ID, UPDATED_BY, UPDATED_DATE, DOD_STATUS) VALUES (@ACCEPT_QTY, @BREAKAGE_QTY, @CREATED_BY, LOCALTIMESTAMP, @DELIVERY_ORDER_ID, @EXTERN_ORDER_ID, @EXTERN_ORDER_LINE_ID, @IS_ACTIVE, @LINE_ID, @LOADING_QTY, @LOSE_QTY, @ORIGINAL_QTY, @OWNER_ID, @PACK_ID, @PKG_DEMAGED_QTY, @REJECTED_QTY, @REMARK, @SKU_ID, @STATUS, @UDF1, @UDF10, @UDF2, @UDF3, @UDF4, @UDF5, @UDF6, @UDF7, @UDF8, @UDF9, @UOM_ID, @UPDATED_BY, LOCALTIMESTAMP, @DOD_STATUS)";
        /// <summary>
        /// Rewrites every editable column of one line except CREATED_BY and CREATED_DATE. The two
        /// key columns are only matched, so a line's keys cannot be changed through this statement.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}DELIVERY_ORDER_DETAIL SET ACCEPT_QTY = @ACCEPT_QTY, BREAKAGE_QTY = @BREAKAGE_QTY, EXTERN_ORDER_ID = @EXTERN_ORDER_ID, EXTERN_ORDER_LINE_ID = @EXTERN_ORDER_LINE_ID, IS_ACTIVE = @IS_ACTIVE, LOADING_QTY = @LOADING_QTY, LOSE_QTY = @LOSE_QTY, ORIGINAL_QTY = @ORIGINAL_QTY, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PKG_DEMAGED_QTY = @PKG_DEMAGED_QTY, REJECTED_QTY = @REJECTED_QTY, REMARK = @REMARK, SKU_ID = @SKU_ID, STATUS = @STATUS, UDF1 = @UDF1, UDF10 = @UDF10, UDF2 = @UDF2, UDF3 = @UDF3, UDF4 = @UDF4, UDF5 = @UDF5, UDF6 = @UDF6, UDF7 = @UDF7, UDF8 = @UDF8, UDF9 = @UDF9, UOM_ID = @UOM_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DOD_STATUS = @DOD_STATUS WHERE DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Changes only the status columns, the signed-for quantities and the remark. Ordered and
        /// loaded quantities keep their stored values.
        /// </summary>
        private const string SQL_UPDATE_POD = "UPDATE {0}DELIVERY_ORDER_DETAIL SET STATUS = @STATUS, DOD_STATUS = @DOD_STATUS, ACCEPT_QTY = @ACCEPT_QTY, REJECTED_QTY = @REJECTED_QTY, LOSE_QTY = @LOSE_QTY, BREAKAGE_QTY = @BREAKAGE_QTY, PKG_DEMAGED_QTY = @PKG_DEMAGED_QTY, REMARK = @REMARK, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID AND LINE_ID = @LINE_ID";
        /// <summary>
        /// Joins each line to its order header, and by LEFT JOIN to the SKU of the same owner, so a
        /// line without a SKU row still appears with weight and cube 0 through COALESCE.
        /// TOTAL_WEIGHT is ORIGINAL_QTY times GROSS_WGT, e.g. 10 × 2.5 = 25. RES_QTY treats a null
        /// LOADING_QTY as 0: 10 ordered with 4 loaded gives 6, and 10 with nothing loaded gives 10.
        /// LINE_ID is returned as text. DO is quoted because it is a PostgreSQL keyword, and {1}
        /// takes the IN list.
        /// </summary>
        private const string SQL_DISPATCH_DATA = "SELECT DOD.DELIVERY_ORDER_ID, CAST(DOD.LINE_ID AS VARCHAR) AS LINE_ID, DO.EXTERN_ORDER_ID, DOD.OWNER_ID, DO.CUSTOMER_ID, DO.EXPECT_ARRIVAL_DATE, DO.TRANSFER_TYPE,"
            + " DO.DELIVERY_ORDER_TYPE, DOD.ORIGINAL_QTY AS TOTAL_QTY, DOD.ORIGINAL_QTY * COALESCE(S.GROSS_WGT, 0) AS TOTAL_WEIGHT, DOD.ORIGINAL_QTY * COALESCE(S.CUBE, 0) AS TOTAL_CUBE,"
            + " DOD.SKU_ID, DOD.PACK_ID, DOD.UOM_ID, DOD.LOADING_QTY, DOD.ORIGINAL_QTY - COALESCE(DOD.LOADING_QTY, 0) AS RES_QTY, DO.START_LOC_ADDR, DOD.ORIGINAL_QTY, DO.REQUESTED_SHIP_DATE"
            + " FROM {0}DELIVERY_ORDER_DETAIL DOD JOIN {0}DELIVERY_ORDER \"DO\" ON DO.DELIVERY_ORDER_ID = DOD.DELIVERY_ORDER_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = DOD.OWNER_ID AND S.SKU_ID = DOD.SKU_ID WHERE DOD.DELIVERY_ORDER_ID IN {1} ORDER BY DOD.DELIVERY_ORDER_ID, DOD.LINE_ID";

        public bool CheckDeliveryOrderDetailIDUnique(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string lineID, string whLoginID)
        {
            // Returns true when a row with this order and line already exists. The lineID must
            // parse as an int, otherwise ByID throws before the query runs.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}DELIVERY_ORDER_DETAIL DOD", whLoginID) + SQL_BY_ID, ByID(deliveryOrderID, lineID));
        }

        /// <summary>
        /// Deletes individual lines, where mainID[i] pairs with subId[i], so subId needs at least
        /// as many entries as mainID. The whole set is deleted once per prefix, and the returned
        /// count sums every pass.
        /// </summary>
        public int DeleteDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < mainID.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DELIVERY_ORDER_DETAIL DOD", whLoginID) + SQL_BY_ID, ByID(mainID[i], subId[i]));
                }
            }
            return count;
        }

        /// <summary>
        /// Deletes every line of the delivery orders.
        /// </summary>
        public int DeleteDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, List<string> ids, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Builds a new parameter list for each prefix, so each statement receives only the
                // parameters InList adds while building its IN text.
                List<DbParameter> ps = new List<DbParameter>();
                // Removes all lines of the listed orders, whatever their LINE_ID.
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}DELIVERY_ORDER_DETAIL WHERE DELIVERY_ORDER_ID IN {1}", whLoginID, DAHelper.InList(ids, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllDeliveryOrderDetail(string whLoginID, PubParasInfo pubParasInfo)
        {
            // Returns every line in the prefixed table, sorted by order and then line, with no
            // filter or paging.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY DOD.DELIVERY_ORDER_ID, DOD.LINE_ID");
        }

        /// <summary>
        /// The lines of the delivery orders with their header, totals (weight and cube from SKU) and the quantity not yet loaded.
        /// </summary>
        public List<DeliveryOrderAndDispatchDataInfo> GetDeliveryOrderAndOrderDetailByIDs(DataBase dataBase, DbTransaction tran, List<string> deliveryOrderIDs, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList fills ps while it builds the text for {1}, so the same ps must be passed
            // along with the SQL produced by that call.
            string sql = string.Format(SQL_DISPATCH_DATA, whLoginID, DAHelper.InList(deliveryOrderIDs, ps, "ID"));
            return DAHelper.ToList<DeliveryOrderAndDispatchDataInfo>(DAHelper.Query(dataBase, tran, sql, ps.ToArray()));
        }

        public DeliveryOrderDetailInfo GetDeliveryOrderDetailByID(string mainID, string subID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetDeliveryOrderDetailByID(null, null, mainID, subID, whLoginID, pubParasInfo);
        }

        public DeliveryOrderDetailInfo GetDeliveryOrderDetailByID(DataBase dataBase, DbTransaction tran, string deliveryOrderID, string lineID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // First maps the row found for the order and line pair. The line is parsed to int
            // inside ByID.
            return DAHelper.First<DeliveryOrderDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_BY_ID, ByID(deliveryOrderID, lineID)));
        }

        public DataSet GetDeliveryOrderDetailByQueryList(List<string> queryList, DeliveryOrderDetailQueryEntity deliveryOrderDetailQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where joins the fragments in queryList onto the base query. Page then
            // receives that SQL, the query entity, and the sort by order then line.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), deliveryOrderDetailQueryEntity, "DOD.DELIVERY_ORDER_ID, DOD.LINE_ID"));
        }

        public List<DeliveryOrderDetailInfo> GetDeliveryOrderDetailListByID(string deliveryOrderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetDeliveryOrderDetailListByID(null, null, deliveryOrderID, whLoginID, pubParasInfo);
        }

        public List<DeliveryOrderDetailInfo> GetDeliveryOrderDetailListByID(DataBase dataBase, DbTransaction tran, string deliveryID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Filters on the order id alone, so no int parse happens here, and returns the lines
            // in LINE_ID order.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE DOD.DELIVERY_ORDER_ID = @DELIVERY_ORDER_ID ORDER BY DOD.LINE_ID";
            return DAHelper.ToList<DeliveryOrderDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DELIVERY_ORDER_ID", deliveryID)));
        }

        public int InsertDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID)
        {
            // Inserts the same entity once under every prefix in dataBaseID.
            return Write(dataBase, tran, SQL_INSERT, deliveryOrderDetailInfo, dataBaseID);
        }

        public int UpdateDeliveryOrderDetail(DataBase dataBase, DbTransaction tran, DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, deliveryOrderDetailInfo, dataBaseID);
        }

        public int UpdateDeliveryOrderDetail(DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID)
        {
            // Passes null for the database and transaction, so each prefix's update runs outside
            // any caller transaction.
            return Write(null, null, SQL_UPDATE, deliveryOrderDetailInfo, dataBaseID);
        }

        /// <summary>
        /// The signed quantities and status of each line.
        /// </summary>
        public int UpdateUpdateDeliveryOrderDetailPOD(DataBase dataBase, DbTransaction tran, List<DeliveryOrderDetailInfo> deliveryOrderDetailInfos, string userID, string whLoginID)
        {
            int count = 0;
            // Formatted once, because the single prefix is the same for every line.
            string sql = string.Format(SQL_UPDATE_POD, whLoginID);
            // A null list is handled as an empty one, so the method returns 0.
            foreach (DeliveryOrderDetailInfo info in deliveryOrderDetailInfos ?? new List<DeliveryOrderDetailInfo>())
            {
                // The extra UPDATED_BY parameter carries userID, alongside the values that Bind
                // takes from each entity for the same statement.
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, info, DAHelper.Param("UPDATED_BY", userID)));
            }
            return count;
        }

        private static DbParameter[] ByID(string deliveryOrderID, string lineID)
        {
            // LINE_ID is bound as an int, so a non-numeric lineID such as "A1" throws
            // FormatException and a null one throws ArgumentNullException before any SQL runs.
            return new DbParameter[] { DAHelper.Param("DELIVERY_ORDER_ID", deliveryOrderID), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }

        /// <summary>
        /// Once per prefix, formats the prefix into the statement, binds the entity against that
        /// formatted text, executes it and sums the counts. An empty dataBaseID list returns 0.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, DeliveryOrderDetailInfo deliveryOrderDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, deliveryOrderDetailInfo));
            }
            return count;
        }
    }
}
