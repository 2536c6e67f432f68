using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// The RF screens' picks: PICK_DETAIL PD with its order (O) and lot attributes (LA).
    /// </summary>
    public class RFOutboundDA : IRFOutboundDA
    {
        private const string SQL_SELECT = "SELECT PD.*, O.EXTERN_ORDER_ID, O.CONSIGNEE_ID AS CUST_ID, O.C_COMPANY,"
            + " LA.LOT_ATTR01, LA.LOT_ATTR02, LA.LOT_ATTR03, LA.LOT_ATTR04, LA.LOT_ATTR05, LA.LOT_ATTR06, LA.LOT_ATTR07, LA.LOT_ATTR08, LA.LOT_ATTR09, LA.LOT_ATTR10,"
            + " LA.EXTERNAL_LOT AS LOT_EXTERNAL_LOT, LA.VENDOR_ID AS LOT_VENDOR_ID FROM {0}PICK_DETAIL PD LEFT JOIN {0}ORDERS O ON O.ORDER_ID = PD.ORDER_ID"
            + " LEFT JOIN {0}LOT_ATTRIBUTE LA ON LA.LOT = PD.LOT";

        /// <summary>
        /// The picks that the caller's " WHERE ..." finds.
        /// </summary>
        public List<RFPickDetailInfo> GetRFPickDetailListInfoByWhere(string strWhere, string whLoginID)
        {
            return DAHelper.ToList<RFPickDetailInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + strWhere));
        }
    }
}
