/*
 * Builds filter conditions for physical inventory kept by lot, location and LPN, and reads single
 * inventory records. The actual SQL runs in an IInvLotLocLpnDA created once by the data-access
 * factory. The warehouse constructors resolve the warehouse code to a list of database IDs, and
 * every query method passes the first entry of that list. An instance therefore has to be built
 * from a warehouse that resolves. The PubParasInfo constructor also keeps the caller's parameter
 * object, and the list query forwards that object to data access.
 */
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.Common;

namespace WMS6.BLL
{
    public class InvLotLocLpnBLL
    {
        /// <summary>
        /// Static and created once for the type, so every instance shares these data-access
        /// objects.
        /// </summary>
        private static readonly WMS6.IDAL.IInvLotLocLpnDA invLotLocLpn = WMS6.DALFactory.DataAccess.CreateInvLotLocLpnDA();
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        /// <summary>
        /// Only the two warehouse constructors fill this. It stays null after the parameterless
        /// constructor or after a failed lookup, and then the dataBaseID[0] reads in the query
        /// methods throw NullReferenceException.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only when the PubParasInfo constructor resolves the warehouse; otherwise null is
        /// what reaches GetInvLotLocLpnByQueryList.
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;

        #region
        /// <summary>
        /// 构造函数
        /// </summary>
        public InvLotLocLpnBLL()
        {
        }

        public InvLotLocLpnBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // The alert does not stop construction, so the object still exists with a null
                // dataBaseID.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public InvLotLocLpnBLL(WMS6.DataEntity.PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    // The field ends up referring to the caller's own object, not a copy, so later
                    // changes the caller makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #endregion 构造函数

        /// <summary>
        /// 获得物理库存表查询功能(按照输入的查询条件) 
        /// </summary>
        /// <returns></returns>
        public DataSet GetInvLotLocLpnByQueryEntity(QueryEntity.InvLotLocLpnQueryEntity LotLocLpnEntity)
        {
            // Each entry is a column expression followed directly by the raw text of the matching
            // entity field. That text must therefore carry its own operator and operand. For
            // example, LotAttr01 = "= 'X'" gives " L.LOT_ATTR01 = 'X'". Null or empty fields add
            // no entry.
            List<string> having = new List<string>();
            if (!string.IsNullOrEmpty(LotLocLpnEntity.Lot))
            {
                having.Add(" A.LOT " + LotLocLpnEntity.Lot);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.Loc))
            {
                having.Add(" A.LOC " + LotLocLpnEntity.Loc);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.OwnerID))
            {
                having.Add(" A.OWNER_ID " + LotLocLpnEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.SkuID))
            {
                having.Add(" A.SKU_ID " + LotLocLpnEntity.SkuID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LpnID))
            {
                having.Add(" A.LPN_ID " + LotLocLpnEntity.LpnID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ReceiptID))
            {
                // ReceiptID is matched against L.LOT_ATTR10, the same column LotAttr10 filters
                // below, so setting both adds two conditions on one column.
                having.Add(" L.LOT_ATTR10 " + LotLocLpnEntity.ReceiptID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ExternalReceiptID))
            {
                having.Add(" R.EXTERNAL_RECEIPT_ID " + LotLocLpnEntity.ExternalReceiptID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ReceiptDate))
            {
                // The date is converted with style 121 to text of the form yyyy-mm-dd
                // hh:mi:ss.mmm, so the supplied operand is compared as a string in that form.
                having.Add(" CONVERT(VARCHAR(25),L.RECEIPT_DATE,121) " + LotLocLpnEntity.ReceiptDate);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.VendorID))
            {
                having.Add(" L.VENDOR_ID " + LotLocLpnEntity.VendorID);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ExternalLot))
            {
                having.Add(" L.EXTERNAL_LOT " + LotLocLpnEntity.ExternalLot);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ProduceDate))
            {
                having.Add(" CONVERT(VARCHAR(25),L.PRODUCE_DATE,121) " + LotLocLpnEntity.ProduceDate);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.ExpiryDate))
            {
                having.Add(" CONVERT(VARCHAR(25),L.EXPIRY_DATE,121) " + LotLocLpnEntity.ExpiryDate);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr01))
            {
                having.Add(" L.LOT_ATTR01 " + LotLocLpnEntity.LotAttr01);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr02))
            {
                having.Add(" L.LOT_ATTR02 " + LotLocLpnEntity.LotAttr02);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr03))
            {
                having.Add(" L.LOT_ATTR03 " + LotLocLpnEntity.LotAttr03);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr04))
            {
                having.Add(" L.LOT_ATTR04 " + LotLocLpnEntity.LotAttr04);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr05))
            {
                having.Add(" L.LOT_ATTR05 " + LotLocLpnEntity.LotAttr05);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr06))
            {
                having.Add(" L.LOT_ATTR06 " + LotLocLpnEntity.LotAttr06);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr07))
            {
                having.Add(" L.LOT_ATTR07 " + LotLocLpnEntity.LotAttr07);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr08))
            {
                having.Add(" L.LOT_ATTR08 " + LotLocLpnEntity.LotAttr08);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr09))
            {
                having.Add(" L.LOT_ATTR09 " + LotLocLpnEntity.LotAttr09);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.LotAttr10))
            {
                having.Add(" L.LOT_ATTR10 " + LotLocLpnEntity.LotAttr10);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.Status))
            {
                having.Add(" A.STATUS " + LotLocLpnEntity.Status);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.SkuDescr))
            {
                having.Add(" B.DESCR " + LotLocLpnEntity.SkuDescr);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.SkuClass))
            {
                having.Add(" B.SKU_CLASS_ID " + LotLocLpnEntity.SkuClass);
            }
            if (!string.IsNullOrEmpty(LotLocLpnEntity.Qty))
            {
                // A quantity filter also adds a second condition that keeps only rows with stock
                // still available. For example, QTY 10 minus allocated 3, picked 2, expected 0,
                // pick-in-process 1 and pending move-in 4 leaves 0, so that row is dropped.
                having.Add(" A.QTY " + LotLocLpnEntity.Qty);
                having.Add(" A.QTY-A.ALLOCATED_QTY-A.PICKED_QTY-A.EXPECTED_QTY- A.PICKINPROCESS_QTY- A.PENDING_MOVE_IN > 0 ");
            }
            // The aliases A, L, R and B used above must match the tables in the query that the
            // data-access method builds.
            DataSet ds = invLotLocLpn.GetInvLotLocLpnByQueryList(having, LotLocLpnEntity,dataBaseID[0],pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据lot,loc,lpnID获取详细信息 
        /// </summary>
        /// <param name="lot"></param>
        /// <param name="loc"></param>
        /// <param name="lpnID"></param>
        /// <returns></returns>
        public WMS6.DataEntity.InvLotLocLpnInfo GetInvLotLocLpnByID(string lot, string loc, string lpnID)
        {
            // Looks up one record by the composite key of lot, location and LPN in the first
            // resolved database.
            WMS6.DataEntity.InvLotLocLpnInfo InvLotLocLpninfo = invLotLocLpn.GetInvLotLocLpnByID(lot, loc,lpnID,dataBaseID[0]);
            return InvLotLocLpninfo;
        }
    }
}
