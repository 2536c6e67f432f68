/*
 * Loads the data for three printed documents of one outbound order from the warehouse named by
 * PrintReportsInfo.WhLoignID. The shipping order list has one row per order line. The handover
 * note is a single summary row. The express delivery note takes its sender details from the
 * order's owner. Doc fills the table prefix and binds @ORDER_ID for all three.
 */
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 打印单据 (AX): the shipping order list, the handover note and the express delivery note of an order.
    /// </summary>
    public class PrintReport4AXDA : IPrintReport4AXDA
    {
        /// <summary>
        /// The inner join on ORDER_DETAIL means an order without lines returns no rows. The SKU
        /// join is LEFT, so a line with an unknown SKU is kept with a null DESCR.
        /// </summary>
        private const string SQL_SHIPPING_ORDER = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.OWNER_ID, O.ORDER_DATE, O.CONSIGNEE_ID, O.C_COMPANY, O.C_ADDRESS, O.C_CONTACT1, O.C_PHONE1, O.REMARK, "
            + "OD.LINE_ID, OD.SKU_ID, S.DESCR, OD.UOM_ID, OD.ORIGINAL_QTY, OD.PICKED_QTY, OD.SHIPPED_QTY FROM {0}ORDERS O JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID"
            + " LEFT JOIN {0}SKU S ON S.OWNER_ID = OD.OWNER_ID AND S.SKU_ID = OD.SKU_ID WHERE O.ORDER_ID = @ORDER_ID ORDER BY OD.LINE_ID";

        /// <summary>
        /// The container count is a subquery rather than a join, so it is not multiplied by the
        /// number of lines. The LEFT JOIN keeps an order without lines, giving LINE_COUNT 0 and
        /// SHIPPED_QTY null. Example: 3 lines shipping 4, 5 and 1, packed in 2 containers, give 3,
        /// 10 and 2.
        /// </summary>
        private const string SQL_HANDOVER = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID, O.C_COMPANY, O.CARRIER_ID, O.CARRIER_NAME, O.DRIVER_NAME, O.TRAILER_NUMBER, O.ACTUAL_SHIP_DATE, "
            + "COUNT(OD.LINE_ID) AS LINE_COUNT, SUM(OD.SHIPPED_QTY) AS SHIPPED_QTY, (SELECT COUNT(DISTINCT SC.CONTAINER_ID) FROM {0}SHIPMENT_CONTAINER SC WHERE SC.ORDER_ID = O.ORDER_ID) AS CONTAINER_COUNT"
            + " FROM {0}ORDERS O LEFT JOIN {0}ORDER_DETAIL OD ON OD.ORDER_ID = O.ORDER_ID WHERE O.ORDER_ID = @ORDER_ID GROUP BY O.ORDER_ID";

        /// <summary>
        /// If no OWNER row matches, the sender columns are null and the order row is still
        /// returned.
        /// </summary>
        private const string SQL_EXPRESS = "SELECT O.ORDER_ID, O.EXTERN_ORDER_ID, O.CARRIER_ID, O.CARRIER_NAME, O.CARRIER_PHONE, W.COMPANY AS SENDER, W.ADDRESS AS SENDER_ADDRESS, W.CITY AS SENDER_CITY, W.PHONE1 AS SENDER_PHONE, "
            + "O.C_COMPANY, O.C_CONTACT1, O.C_PHONE1, O.C_ADDRESS, O.C_CITY, O.C_PROV, O.C_ZIP, O.C_COUNTRY, O.TOTAL_GROSS_WGT, O.REMARK"
            + " FROM {0}ORDERS O LEFT JOIN {0}OWNER W ON W.OWNER_ID = O.OWNER_ID WHERE O.ORDER_ID = @ORDER_ID";

        private static DataSet Doc(string sql, string orderID, PrintReportsInfo info)
        {
            return DAHelper.Query(string.Format(sql, info.WhLoignID), DAHelper.Param("ORDER_ID", orderID));
        }

        public DataSet GetPrintExpressDelivery(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_EXPRESS, orderID, printReportsInfo);
        }

        public DataSet GetPrintHandoverNote(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_HANDOVER, orderID, printReportsInfo);
        }

        public DataSet GetPrintShippingOrderList(string orderID, PrintReportsInfo printReportsInfo)
        {
            return Doc(SQL_SHIPPING_ORDER, orderID, printReportsInfo);
        }
    }
}
