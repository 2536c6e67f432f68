/*
 * Presents receipts, orders and movements as one document list for billing, with each row giving
 * DOC_ID, DOC_TYPE, owner, status and creator. All three reads select from SQL_SELECT and then
 * filter, page or look up on the ORDERS alias. Finding a single document needs both DOC_ID and
 * DOC_TYPE, because the same ID can occur in more than one source table.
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
    /// 计费单据: the receipts (InBound), orders (OutBound) and movements (Movement) that billing credences are made
    /// from, as one list ORDERS with DOC_ID and DOC_TYPE; INV_PALLET.CASED is Y where pallets were entered for the document.
    /// </summary>
    public class BillingOrderDA : IBillingOrderDA
    {
        /// <summary>
        /// Column names come from the first SELECT of the UNION ALL, so the other branches must
        /// list the same columns in the same order. INV_PALLET is grouped by document before each
        /// join, so a document joins at most one pallet row and is not repeated. IS_PALLET_AUDIT is
        /// Y when pallet rows exist and N otherwise, and the outer join exposes the same flag as
        /// INV_PALLET.CASED for use in conditions.
        /// </summary>
        private const string SQL_SELECT = "SELECT ORDERS.* FROM (SELECT D.*, COALESCE(P.CASED, 'N') AS IS_PALLET_AUDIT FROM ("
            + "SELECT RECEIPT_ID AS DOC_ID, 'InBound' AS DOC_TYPE, OWNER_ID, STATUS, CREATED_BY, CREATED_DATE FROM {0}RECEIPT "
            + "UNION ALL SELECT ORDER_ID, 'OutBound', OWNER_ID, STATUS, CREATED_BY, CREATED_DATE FROM {0}ORDERS "
            + "UNION ALL SELECT MOVEMENT_ID, 'Movement', OWNER_ID, STATUS, CREATED_BY, CREATED_DATE FROM {0}MOVEMENT) D "
            + "LEFT JOIN (SELECT DOC_ID, DOC_TYPE, 'Y' AS CASED FROM {0}INV_PALLET GROUP BY DOC_ID, DOC_TYPE) P ON P.DOC_ID = D.DOC_ID AND P.DOC_TYPE = D.DOC_TYPE) ORDERS "
            + "LEFT JOIN (SELECT DOC_ID, DOC_TYPE, 'Y' AS CASED FROM {0}INV_PALLET GROUP BY DOC_ID, DOC_TYPE) INV_PALLET ON INV_PALLET.DOC_ID = ORDERS.DOC_ID AND INV_PALLET.DOC_TYPE = ORDERS.DOC_TYPE";

        public DataSet GetAllBillingOrder(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ORDERS.DOC_TYPE, ORDERS.DOC_ID");
        }

        public BillingOrderInfo GetBillingOrderByOrderIDAndOrderType(DataBase dataBase, DbTransaction tran, string docID, string docType, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE ORDERS.DOC_ID = @DOC_ID AND ORDERS.DOC_TYPE = @DOC_TYPE";
            return DAHelper.First<BillingOrderInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DOC_ID", docID), DAHelper.Param("DOC_TYPE", docType)));
        }

        public DataSet GetBillingOrderByQueryList(List<string> queryCondition, BillingOrderQueryEntity billingOrderQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryCondition), billingOrderQueryEntity, "ORDERS.DOC_TYPE, ORDERS.DOC_ID"));
        }
    }
}
