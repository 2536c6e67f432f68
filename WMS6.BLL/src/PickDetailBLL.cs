/*
 * Builds a filtered pick-detail listing for one warehouse database. The constructors resolve the
 * warehouse code into a database ID list and, in the parameter-object form, keep the caller's
 * parameters. The query method turns each non-empty field of a pick-detail query entity into a
 * condition string. It then hands the list, the entity, database ID 0 and those parameters to the
 * pick-detail data-access object. Conditions name columns through alias prefixes, so the SQL they
 * are combined with must define matching aliases.
 */
using WMS6.DALFactory;
using System.Data;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Collections.Generic;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 拣货信息明细
    /// </summary>
    public class PickDetailBLL
    {
        /// <summary>
        /// Static, so one data-access object serves every instance.
        /// </summary>
        private static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null unless a warehouse constructor ran and its lookup succeeded, and the query method
        /// indexes it.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Stays null after the string constructor and is passed to the data layer as it is.
        /// </summary>
        private PubParasInfo pubParasInfo = null;        

        #region 构造函数

        /// <summary>
        /// 默认构造函数
        /// </summary>
        public PickDetailBLL()
        {
        }

        /// <summary>
        /// 带有仓库号的构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public PickDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result is reported with alert C001; an empty warehouse code gets C002.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 带有仓库号和语言结构函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public PickDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is dereferenced before any check, so it must not be null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The field keeps a reference to the caller's object once the lookup succeeds.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #endregion

        /// <summary>
        /// Fields are tested in a fixed order, so the list order follows this code. A null or empty
        /// field adds nothing, and with no field set the list passed on is empty.
        /// </summary>
        public DataSet GetPickDetailInfoByQueryEntity(PickDetailQueryEntity pickDetailQueryEntity)
        {
            List<string> sqlQuery = new List<string>();
            // The value follows the column name directly and must supply its own operator and
            // operand: an OrderID of "= 'A1'" gives " PD.ORDER_ID = 'A1'".
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.OrderID))
            {
                sqlQuery.Add(" PD.ORDER_ID " + pickDetailQueryEntity.OrderID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.OrderLineID))
            {
                sqlQuery.Add(" PD.ORDER_LINE_ID " + pickDetailQueryEntity.OrderLineID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.OwnerID))
            {
                sqlQuery.Add(" PD.OWNER_ID " + pickDetailQueryEntity.OwnerID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.SkuID))
            {
                sqlQuery.Add(" PD.SKU_ID " + pickDetailQueryEntity.SkuID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.Status))
            {
                sqlQuery.Add(" PD.STATUS " + pickDetailQueryEntity.Status);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ExternOrderID))
            {
                // ExternOrderID and ReferenceNum filter on OD columns, the lot attributes,
                // ExternalLot and VendorID on LA, WaveID on WD and LocCategory on L; the others
                // use PD.
                sqlQuery.Add(" OD.EXTERN_ORDER_ID " + pickDetailQueryEntity.ExternOrderID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.Lot))
            {
                sqlQuery.Add(" PD.LOT " + pickDetailQueryEntity.Lot);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.FromLoc))
            {
                // FromLoc maps to the PD.LOC column, while ToLoc maps to PD.TO_LOC.
                sqlQuery.Add(" PD.LOC " + pickDetailQueryEntity.FromLoc);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ToLoc))
            {
                sqlQuery.Add(" PD.TO_LOC " + pickDetailQueryEntity.ToLoc);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LpnID))
            {
                sqlQuery.Add(" PD.LPN_ID " + pickDetailQueryEntity.LpnID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr01))
            {
                // LotAttr01 to LotAttr10 each map to the LA column with the same number.
                sqlQuery.Add(" LA.LOT_ATTR01 " + pickDetailQueryEntity.LotAttr01);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr02))
            {
                sqlQuery.Add(" LA.LOT_ATTR02 " + pickDetailQueryEntity.LotAttr02);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr03))
            {
                sqlQuery.Add(" LA.LOT_ATTR03 " + pickDetailQueryEntity.LotAttr03);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr04))
            {
                sqlQuery.Add(" LA.LOT_ATTR04 " + pickDetailQueryEntity.LotAttr04);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr05))
            {
                sqlQuery.Add(" LA.LOT_ATTR05 " + pickDetailQueryEntity.LotAttr05);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr06))
            {
                sqlQuery.Add(" LA.LOT_ATTR06 " + pickDetailQueryEntity.LotAttr06);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr07))
            {
                sqlQuery.Add(" LA.LOT_ATTR07 " + pickDetailQueryEntity.LotAttr07);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr08))
            {
                sqlQuery.Add(" LA.LOT_ATTR08 " + pickDetailQueryEntity.LotAttr08);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr09))
            {
                sqlQuery.Add(" LA.LOT_ATTR09 " + pickDetailQueryEntity.LotAttr09);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LotAttr10))
            {
                sqlQuery.Add(" LA.LOT_ATTR10 " + pickDetailQueryEntity.LotAttr10);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ExternalLot))
            {
                sqlQuery.Add(" LA.EXTERNAL_LOT " + pickDetailQueryEntity.ExternalLot);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.VendorID))
            {
                sqlQuery.Add(" LA.VENDOR_ID " + pickDetailQueryEntity.VendorID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.WaveID))
            {
                sqlQuery.Add(" WD.WAVE_ID " + pickDetailQueryEntity.WaveID);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ProduceDate))
            {
                // Date fields work differently: the value is a whole condition template, and each
                // @ProduceDate@ token in it is replaced by the column name. For example,
                // "@ProduceDate@ IS NOT NULL" becomes " LA.PRODUCE_DATE  IS NOT NULL", and a value
                // without the token is added unchanged.
                sqlQuery.Add(pickDetailQueryEntity.ProduceDate.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ExpiryDate))
            {
                // Replace matches its token exactly and case-sensitively, so only @ExpiryDate@ is
                // rewritten here; any other placeholder passes through as written.
                sqlQuery.Add(pickDetailQueryEntity.ExpiryDate.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ReceiptDate))
            {
                // Same template rule, with @ReceiptDate@ becoming the LA.RECEIPT_DATE column.
                sqlQuery.Add(pickDetailQueryEntity.ReceiptDate.Replace("@ReceiptDate@", " LA.RECEIPT_DATE "));
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.ReferenceNum))
            {
                sqlQuery.Add(" OD.REFERENCE_NUM " + pickDetailQueryEntity.ReferenceNum);
            }
            if (!string.IsNullOrEmpty(pickDetailQueryEntity.LocCategory))
            {
                sqlQuery.Add(" L.LOC_CATEGORY " + pickDetailQueryEntity.LocCategory);
            }
            // Requires a warehouse constructor with a successful lookup for dataBaseID[0].
            // pubParasInfo is null if the string constructor was used.
            DataSet ds = pickDetailDA.GetPickDetailByQueryList(sqlQuery, pickDetailQueryEntity, dataBaseID[0],pubParasInfo);
            return ds;
        }
    }
}
