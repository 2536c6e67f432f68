/*
 * Reads inventory transaction records for one warehouse by passing work to the IInvTransDA
 * data-access object. A constructor resolves the warehouse code into a list of database IDs and
 * may keep the caller's PubParasInfo. Each query method then hands the first database ID and that
 * PubParasInfo to the data layer. The filtered query turns each filled field of an
 * InvTransQueryEntity into a condition fragment and sends the list, together with the entity
 * itself, to the data layer. Callers must build the object through a constructor that resolved the
 * warehouse before calling any query method.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DataEntity;
using System.Data;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class InvTransBLL
    {
        #region 初始程序
        /// <summary>
        /// Both data-access objects are static, so they are created once and shared by every
        /// instance; only dataBaseID and pubParasInfo differ per instance.
        /// </summary>
        private static readonly IInvTransDA InvTrans = DataAccess.CreateInvTransDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Set only by the warehouse constructors. The parameterless constructor leaves it null,
        /// and so does a lookup that found nothing, yet every query method reads element 0.
        /// </summary>
        List<string> dataBaseID;
        /// <summary>
        /// Stays null unless the PubParasInfo constructor found the warehouse, so instances built
        /// from a plain warehouse code pass null to the data layer.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        public InvTransBLL()
        {

        }
        public InvTransBLL(string currentWH)
        {
            // An empty code skips the database lookup entirely and only raises alert C002.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");//当前工作库不存在
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");//请选择当前工作库
            }
        }
        public InvTransBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo itself must be non-null, because its CurrentWH is read before
            // anything is checked.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//当前工作库不存在
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);//请选择当前工作库
            }
        }
        #endregion
        #region GetAllInvTransInfo 获取所有库存交易
        /// <summary>
        /// 获取所有库存交易
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInvTransInfo()
        {
            DataSet ds = InvTrans.GetAllInvTrans(dataBaseID[0], pubParasInfo);
            return ds;
        }
        #endregion

        #region GetInfoByInvTransQueryEntity 按查询条件获取库存交易
        /// <summary>
        /// 按查询条件获取库存交易
        /// </summary>
        /// <param name="TransQuery">库存交易查询实体类</param>
        /// <returns></returns>
        public DataSet GetInfoByInvTransQueryEntity(InvTransQueryEntity TransQuery)
        {
            List<string> templist = new List<string>();

            // Each non-empty field is appended as column name plus the field's own text, so the
            // text must carry the operator and value; for example TransID "= 'T1'" yields "
            // IT.TRANS_ID = 'T1'". Empty fields add nothing, so an all-empty entity sends an empty
            // list.
            if (!string.IsNullOrEmpty(TransQuery.TransID)) { templist.Add(" IT.TRANS_ID " + TransQuery.TransID); }
            // Date filters arrive as a whole expression holding a @CreatedDate@ placeholder, which
            // is replaced by the column instead of being prefixed. For example "@CreatedDate@ >= X
            // AND @CreatedDate@ < Y" puts the column into both places.
            if (!string.IsNullOrEmpty(TransQuery.CreatedDate)) { templist.Add(TransQuery.CreatedDate.Replace("@CreatedDate@", "  IT.TRANS_DATE ")); }
            if (!string.IsNullOrEmpty(TransQuery.TransType)) { templist.Add(" IT.TRANS_TYPE " + TransQuery.TransType); }
            if (!string.IsNullOrEmpty(TransQuery.SourceTransType)) { templist.Add(" IT.SOURCE_TRANS_TYPE " + TransQuery.SourceTransType); }
            if (!string.IsNullOrEmpty(TransQuery.Lot)) { templist.Add(" IT.LOT " + TransQuery.Lot); }
            if (!string.IsNullOrEmpty(TransQuery.VendorID)) { templist.Add(" IT.VENDOR_ID " + TransQuery.VendorID); }
            if (!string.IsNullOrEmpty(TransQuery.OwnerID)) { templist.Add(" IT.OWNER_ID " + TransQuery.OwnerID); }
            if (!string.IsNullOrEmpty(TransQuery.SkuID)) { templist.Add(" IT.SKU_ID " + TransQuery.SkuID); }
            if (!string.IsNullOrEmpty(TransQuery.FromLoc)) { templist.Add(" IT.FROM_LOC " + TransQuery.FromLoc); }
            if (!string.IsNullOrEmpty(TransQuery.ToLoc)) { templist.Add(" IT.TO_LOC " + TransQuery.ToLoc); }
            if (!string.IsNullOrEmpty(TransQuery.FromLpnID)) { templist.Add(" IT.FROM_LPN_ID " + TransQuery.FromLpnID); }
            if (!string.IsNullOrEmpty(TransQuery.ToLpnID)) { templist.Add(" IT.TO_LPN_ID " + TransQuery.ToLpnID); }
            if (!string.IsNullOrEmpty(TransQuery.CreatedBy)) { templist.Add(" IT.CREATED_BY " + TransQuery.CreatedBy); }
            if (!string.IsNullOrEmpty(TransQuery.Qty)) { templist.Add(" IT.QTY " + TransQuery.Qty); }
            if (!string.IsNullOrEmpty(TransQuery.DocID)) { templist.Add(" IT.DOC_ID " + TransQuery.DocID); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr01)) { templist.Add(" IT.LOT_ATTR01 " + TransQuery.LotAttr01); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr02)) { templist.Add(" IT.LOT_ATTR02 " + TransQuery.LotAttr02); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr03)) { templist.Add(" IT.LOT_ATTR03 " + TransQuery.LotAttr03); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr04)) { templist.Add(" IT.LOT_ATTR04 " + TransQuery.LotAttr04); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr05)) { templist.Add(" IT.LOT_ATTR05 " + TransQuery.LotAttr05); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr06)) { templist.Add(" IT.LOT_ATTR06 " + TransQuery.LotAttr06); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr07)) { templist.Add(" IT.LOT_ATTR07 " + TransQuery.LotAttr07); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr08)) { templist.Add(" IT.LOT_ATTR08 " + TransQuery.LotAttr08); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr09)) { templist.Add(" IT.LOT_ATTR09 " + TransQuery.LotAttr09); }
            if (!string.IsNullOrEmpty(TransQuery.LotAttr10)) { templist.Add(" IT.LOT_ATTR10 " + TransQuery.LotAttr10); }
            if (!string.IsNullOrEmpty(TransQuery.ExternalLot)) { templist.Add(" IT.EXTERNAL_LOT " + TransQuery.ExternalLot); }
            // Same placeholder scheme as the created date, but the column substituted here carries
            // no IT. alias.
            if (!string.IsNullOrEmpty(TransQuery.ReceiptDate)) { templist.Add(TransQuery.ReceiptDate.Replace("@ReceiptDate@", " RECEIPT_DATE ")); }
            if (!string.IsNullOrEmpty(TransQuery.ProduceDate)) { templist.Add(" IT.PRODUCE_DATE " + TransQuery.ProduceDate); }
            if (!string.IsNullOrEmpty(TransQuery.ExpiryDate)) { templist.Add(" IT.EXPIRY_DATE " + TransQuery.ExpiryDate); }

            // The entity is passed along with the fragments, so the data layer can still read
            // members that produced no fragment.
            DataSet ds = InvTrans.GetInvTransByQueryList(templist, TransQuery, dataBaseID[0], pubParasInfo);
            return ds;
        }
        #endregion

        #region GetInfoByID 按ID获取库存交易
        /// <summary>
        /// 按ID获取库存交易
        /// </summary>
        /// <param name="areaID">库存交易ID</param>
        /// <returns></returns>
        public InvTransInfo GetInfoByID(string areaID)
        {

            // areaID is passed on as the transaction ID; whatever the data layer returns,
            // including null, goes straight to the caller.
            InvTransInfo InvTransInfo = InvTrans.GetInvTransByID(areaID, dataBaseID[0], pubParasInfo);
            return InvTransInfo;
        }
        #endregion
    }
}
