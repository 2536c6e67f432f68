/*
 * Reads and writes XORDER_DETAIL lines, each identified by ORDER_ID and an integer LINE_ID, under
 * the table prefix given by whLoginID. The single-line lookup and the status update convert the
 * string line ID with Convert.ToInt32 before binding it. Inserts and full updates bind every
 * listed column from the info object. UpdateXorderDetailStatusAndQty changes only the status,
 * shipped quantity and audit columns of one line.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 交叉订单明细 (XORDER_DETAIL)
    /// </summary>
    public class XorderDetailDA : IXorderDetailDA
    {
        private const string SQL_SELECT = "SELECT XOD.* FROM {0}XORDER_DETAIL XOD";
        private const string SQL_INSERT = "INSERT INTO {0}XORDER_DETAIL (WH_ID, ORDER_ID, LINE_ID, OWNER_ID, SKU_ID, ORIGINAL_QTY, SHIPPED_QTY, OPEN_QTY, PROCESSED_QTY, STATUS, TO_PROCESS_QTY, SEQUENCE, BASE_ORDER_ID, CONVERTED_QTY, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @ORDER_ID, @LINE_ID, @OWNER_ID, @SKU_ID, @ORIGINAL_QTY, @SHIPPED_QTY, @OPEN_QTY, @PROCESSED_QTY, @STATUS, @TO_PROCESS_QTY, @SEQUENCE, @BASE_ORDER_ID, @CONVERTED_QTY, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// STATUS and every quantity column are overwritten from the object, even with NULL;
        /// ORDER_ID and LINE_ID only locate the row, and CREATED_BY and CREATED_DATE are kept.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}XORDER_DETAIL SET WH_ID = @WH_ID, OWNER_ID = @OWNER_ID, SKU_ID = @SKU_ID, ORIGINAL_QTY = @ORIGINAL_QTY, SHIPPED_QTY = @SHIPPED_QTY, OPEN_QTY = @OPEN_QTY, PROCESSED_QTY = @PROCESSED_QTY, STATUS = @STATUS, TO_PROCESS_QTY = @TO_PROCESS_QTY, SEQUENCE = @SEQUENCE, BASE_ORDER_ID = @BASE_ORDER_ID, CONVERTED_QTY = @CONVERTED_QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID";

        public XorderDetailInfo GetXorderDetailByID(string xordersID, string lineID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE XOD.ORDER_ID = @ORDER_ID AND XOD.LINE_ID = @LINE_ID";
            // Convert.ToInt32 turns a null lineID into 0 and throws FormatException on non-numeric
            // text; this Query overload takes no DataBase or transaction.
            return DAHelper.First<XorderDetailInfo>(DAHelper.Query(sql, DAHelper.Param("ORDER_ID", xordersID), DAHelper.Param("LINE_ID", Convert.ToInt32(lineID))));
        }

        public List<XorderDetailInfo> GetXorderDetailListByID(DataBase dataBase, DbTransaction tran, string orderID, string whLoginID)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE XOD.ORDER_ID = @ORDER_ID ORDER BY XOD.LINE_ID";
            // Lines come back ordered by LINE_ID.
            return DAHelper.ToList<XorderDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("ORDER_ID", orderID)));
        }

        public List<XorderDetailInfo> GetXorderDetailListByID(string xordersID, string whLoginID)
        {
            // Delegates with null DataBase and transaction.
            return GetXorderDetailListByID(null, null, xordersID, whLoginID);
        }

        public void InsertXorderDetail(DataBase dataBase, DbTransaction tran, XorderDetailInfo xorderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // The affected-row count from DAHelper.Execute is dropped, so the return value does
            // not show whether a row was written.
            DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, xorderDetailInfo));
        }

        public int UpdateXorderDetail(DataBase dataBase, DbTransaction tran, XorderDetailInfo xorderDetailInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, xorderDetailInfo));
        }

        /// <summary>
        /// Sets the status and adds the quantity to the shipped quantity.
        /// </summary>
        public void UpdateXorderDetailStatusAndQty(DataBase dataBase, DbTransaction tran, string orderID, string orderLineID, string status, decimal qty, string userID, string whLoginID)
        {
            // COALESCE treats a NULL SHIPPED_QTY as 0, so NULL plus 5 stores 5, 3 plus 5 stores 8,
            // and a negative qty lowers the value. The line ID is converted as in
            // GetXorderDetailByID, and no count is returned.
            DAHelper.Execute(dataBase, tran, string.Format("UPDATE {0}XORDER_DETAIL SET STATUS = @STATUS, SHIPPED_QTY = COALESCE(SHIPPED_QTY, 0) + @QTY, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE ORDER_ID = @ORDER_ID AND LINE_ID = @LINE_ID", whLoginID),
                DAHelper.Param("STATUS", status), DAHelper.Param("QTY", qty), DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("ORDER_ID", orderID), DAHelper.Param("LINE_ID", Convert.ToInt32(orderLineID)));
        }
    }
}
