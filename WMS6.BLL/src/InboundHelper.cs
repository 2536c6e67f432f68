/*
 * Shared receiving logic for inbound documents. It finds or creates lot-attribute records and
 * checks whether a target location accepts another SKU or lot. It derives receipt and
 * purchase-order line and header statuses from received against expected or ordered quantities,
 * converts quantities between pack units, and adds or subtracts a received quantity on four
 * inventory tables: SKU by location, lot, LPN, and lot by location by LPN. Most methods take a
 * DataBase and DbTransaction so each read and write of one step goes through the caller's
 * transaction. A detail passed through InsertInvTrans comes back holding its ReceivedQty in base
 * units.
 */
#region Using Directives

using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System;
using System.Collections.Generic;
using WMS6.DBUtility;
using System.Data;
using System.Data.Common;
using PublicMethod= WMS6.Common.PublicMethod;
#endregion

namespace WMS6.BLL
{
    /// <summary>
    /// 入库帮助类，一些入库类的共用方法放在这里
    /// </summary>
    public class InboundHelper
    {
        #region 字段

        /// <summary>
        /// Data-access objects in static readonly fields are built once when the type initialises
        /// and are shared by every instance. The methods pass the caller's DataBase and
        /// DbTransaction on each call rather than keeping connection state here. Several methods
        /// instead create their own access object per call through DataAccess.
        /// </summary>
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();
        private static readonly IInvTransDA invTranDA = DataAccess.CreateInvTransDA();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        /// <summary>
        /// Number generator for every new key made here: lot numbers, inventory transaction numbers
        /// and task detail numbers, each drawn from its own named sequence together with the
        /// warehouse login ID.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        #endregion

        #region 构造函数

        #endregion

        #region 公有方法

        /// <summary>
        /// 检查批次属性是否存在，存在则返回，不存在则新增并返回
        /// </summary>
        /// <param name="receiptLotInfo">批次属性实体</param>
        /// <returns></returns>
        public string CheckLotAttributeInfo(DataBase database, DbTransaction tran, ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID, string createdBy)
        {
            // Returns an existing lot number when a lot for this owner and SKU already carries the
            // same attributes, and otherwise creates one. The lookup, the number draw and the
            // insert all pass the caller's database and transaction.
            string lot = string.Empty;
            ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
            //判断是指本次新建的批次属性还是还是和已有的重复，要求除了批次属性编号和更新人外的属性值
            //都要相同才认为是重复。
            lot = lotAttributeDA.CheckIsHasSameLot(database, tran, receiptLotInfo, ownerID, skuID, whLoginID);

            // An empty result means no matching lot exists. A new record is then built from the
            // receipt's lot values, with owner and SKU taken from the parameters rather than from
            // receiptLotInfo.
            if (string.IsNullOrEmpty(lot))
            {
                LotAttributeInfo lotAttribute = new LotAttributeInfo();
                // The new lot number is drawn from the LOT_ATTRIBUTE sequence for this warehouse
                // login before the insert.
                lotAttribute.Lot = commonMethod.GenNextNumStr(database, tran, "LOT_ATTRIBUTE", whLoginID);
                lotAttribute.LotAttr01 = receiptLotInfo.LotAttr01;
                lotAttribute.LotAttr02 = receiptLotInfo.LotAttr02;
                lotAttribute.LotAttr03 = receiptLotInfo.LotAttr03;
                lotAttribute.LotAttr04 = receiptLotInfo.LotAttr04;
                lotAttribute.LotAttr05 = receiptLotInfo.LotAttr05;
                lotAttribute.LotAttr06 = receiptLotInfo.LotAttr06;
                lotAttribute.LotAttr07 = receiptLotInfo.LotAttr07;
                lotAttribute.LotAttr08 = receiptLotInfo.LotAttr08;
                lotAttribute.LotAttr09 = receiptLotInfo.LotAttr09;
                lotAttribute.LotAttr10 = receiptLotInfo.LotAttr10;
                lotAttribute.OwnerID = ownerID;
                lotAttribute.SkuID = skuID;
                lotAttribute.ProduceDate = receiptLotInfo.ProduceDate;
                lotAttribute.ReceiptDate = receiptLotInfo.ReceiptDate;
                lotAttribute.ExpiryDate = receiptLotInfo.ExpiryDate;
                lotAttribute.ExternalLot = receiptLotInfo.ExternalLot;
                lotAttribute.VendorID = receiptLotInfo.VendorID;
                lotAttribute.CreatedBy = createdBy;
                // Creator and updater are both the caller, since this is the record's first write.
                lotAttribute.UpdatedBy = createdBy;

                // Only a positive affected-row count publishes the generated number. If the insert
                // reports no rows, the method returns an empty string, so callers must treat an
                // empty result as no lot.
                if (lotAttributeDA.InsertLotAttribute(database, tran, lotAttribute, whLoginID) > 0)
                {
                    lot = lotAttribute.Lot;
                }
            }

            return lot;
        }
        /// <summary>
        /// 检查批次属性是否存在，存在则返回，不存在则新增并返回
        /// </summary>
        /// <param name="receiptLotInfo">批次属性实体</param>
        /// <returns></returns>
        public string CheckLotAttributeInfo(ReceiptLotInfo receiptLotInfo, string ownerID, string skuID, string whLoginID, string createdBy)
        {
            // Same lookup-or-create rule as the transactional overload, but the lookup, number
            // draw and insert use the overloads that take no DataBase or DbTransaction.
            string lot = string.Empty;
            ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
            //判断是指本次新建的批次属性还是还是和已有的重复，要求除了批次属性编号和更新人外的属性值
            //都要相同才认为是重复。
            lot = lotAttributeDA.CheckIsHasSameLot(receiptLotInfo, ownerID, skuID, whLoginID);

            if (string.IsNullOrEmpty(lot))
            {
                LotAttributeInfo lotAttribute = new LotAttributeInfo();
                lotAttribute.Lot = commonMethod.GenNextNumStr("LOT_ATTRIBUTE", whLoginID);
                lotAttribute.LotAttr01 = receiptLotInfo.LotAttr01;
                lotAttribute.LotAttr02 = receiptLotInfo.LotAttr02;
                lotAttribute.LotAttr03 = receiptLotInfo.LotAttr03;
                lotAttribute.LotAttr04 = receiptLotInfo.LotAttr04;
                lotAttribute.LotAttr05 = receiptLotInfo.LotAttr05;
                lotAttribute.LotAttr06 = receiptLotInfo.LotAttr06;
                lotAttribute.LotAttr07 = receiptLotInfo.LotAttr07;
                lotAttribute.LotAttr08 = receiptLotInfo.LotAttr08;
                lotAttribute.LotAttr09 = receiptLotInfo.LotAttr09;
                lotAttribute.LotAttr10 = receiptLotInfo.LotAttr10;
                lotAttribute.OwnerID = ownerID;
                lotAttribute.SkuID = skuID;
                lotAttribute.ProduceDate = receiptLotInfo.ProduceDate;
                lotAttribute.ReceiptDate = receiptLotInfo.ReceiptDate;
                lotAttribute.ExpiryDate = receiptLotInfo.ExpiryDate;
                lotAttribute.ExternalLot = receiptLotInfo.ExternalLot;
                lotAttribute.VendorID = receiptLotInfo.VendorID;
                lotAttribute.CreatedBy = createdBy;
                lotAttribute.UpdatedBy = createdBy;

                // Here too an empty return means no match was found and the insert did not report
                // a row.
                if (lotAttributeDA.InsertLotAttribute(lotAttribute, whLoginID) > 0)
                {
                    lot = lotAttribute.Lot;
                }
            }

            return lot;
        }
        /// <summary>
        /// 检查库位属性
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        public void CheckLocationAttribute(DataBase database, DbTransaction tran, ReceiptDetailInfo receiptDetailInfo, string whLoginID)
        {
            // The check is turned on only when a location flag is exactly "N"; any other value,
            // including empty, leaves the move allowed. The location must be found, because its
            // flags are read without a null test.
            ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL();
            LocationInfo locationInfo = locationDA.GetLocationByID(database, tran, receiptDetailInfo.ToLoc, whLoginID);
            bool isMultiSkuCanPutAway2Loc = true;
            if (locationInfo.IsMultiSku == "N")
            {
                // These rows are what currently sits at the location, and a non-null set must hold
                // at least one table. An empty or missing result means nothing is stored there, so
                // any SKU may go in.
                DataSet dsSkuOnLoc = receiptDetailDA.GetSkuOnLoc(database, tran, receiptDetailInfo.ToLoc, whLoginID);
                if (dsSkuOnLoc != null && dsSkuOnLoc.Tables[0].Rows.Count > 0)
                {
                    // The current flag, true here, is passed into ReceiptDetailBLL, and its answer
                    // replaces the flag after comparing the stored rows with the detail.
                    isMultiSkuCanPutAway2Loc = receiptDetailBLL.CheckIsMulitSkuCanPutAway2Loc(dsSkuOnLoc, receiptDetailInfo, isMultiSkuCanPutAway2Loc);
                }
                else
                {
                    isMultiSkuCanPutAway2Loc = true;
                }
            }

            // Alert F4200_001 belongs to the SKU rule. The lot rule below is judged independently
            // and uses its own code, F4200_002.
            if (!isMultiSkuCanPutAway2Loc)
            {
                PublicMethod.GetInstance().ShowAlertMessage("F4200_001");
            }

            // Same pattern as the SKU rule, driven by the location's IsMultiLot flag and the lots
            // already stored there.
            bool isMultiLotCanPutAway2Loc = true;
            if (locationInfo.IsMultiLot == "N")
            {
                DataSet dsLotOnLoc = receiptDetailDA.GetLotOnLoc(database, tran, receiptDetailInfo.ToLoc, whLoginID);
                if (dsLotOnLoc != null && dsLotOnLoc.Tables[0].Rows.Count > 0)
                {
                    isMultiLotCanPutAway2Loc = receiptDetailBLL.CheckIsMulitLotCanPutAway2Loc(dsLotOnLoc, receiptDetailInfo, isMultiLotCanPutAway2Loc);
                }
                else
                {
                    isMultiLotCanPutAway2Loc = true;
                }
            }

            if (!isMultiLotCanPutAway2Loc)
            {
                PublicMethod.GetInstance().ShowAlertMessage("F4200_002");
            }
        }
        /// <summary>
        /// 更新入库单的汇总信息
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="receiptInfo"></param>
        /// <param name="whLoginID"></param>
        public void UpdateReceiptQtyStatus(DataBase dataBase, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The header status comes from summed detail quantities read through the same
            // transaction, so detail lines written earlier in it are counted. The status is empty
            // when no totals row comes back. The receipt date and updater are written together
            // with the status.
            string receiptStatus = GetASNStatus(dataBase, tran, receiptInfo, whLoginID, pubParasInfo);
            //更新入库单头信息            
            receiptDA.UpdateReceiptStatusAndDate(dataBase, tran, receiptInfo.ReceiptID, receiptInfo.ReceiptDate, receiptStatus, whLoginID, pubParasInfo.UserID);
        }

        /// <summary>
        /// 更新入库单的明细信息
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="receiptInfo"></param>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="updateType"></param>
        /// <param name="whLoginID"></param>
        public void UpdateReceiptDetailQtyStatus(DataBase dataBase,
            DbTransaction tran,
             ReceiptInfo receiptInfo,
             ReceiptDetailInfo receiptDetailInfo,
            string updateType,
            string whLoginID, PubParasInfo pubParasInfo)
        {
            // Reloads the stored line so the received quantity accumulates on the persisted value,
            // not on the caller's copy. Palletized receipts keep their lines in the LPN-level
            // detail table and the others in the plain detail table.
            ReceiptDetailInfo selectReceiptDetailInfo = null;

            if (receiptInfo.IsPalletized == "Y")
            {
                selectReceiptDetailInfo = receiptDetailLpnDA.GetReceiptDetailLpnByID(
                    dataBase, tran, receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), whLoginID, pubParasInfo);
            }
            else
            {
                selectReceiptDetailInfo = receiptDetailDA.GetReceiptDetailByID(
                    dataBase, tran, receiptDetailInfo.ReceiptID, receiptDetailInfo.ReceiptLineID.ToString(), whLoginID, pubParasInfo);
            }


            // Here "add" adds and an empty string subtracts, unlike the inventory updaters, which
            // expect "subtract". Any other value leaves the quantity unchanged but still rewrites
            // the dates, location, lot and LPNs below. Example: stored 30 and incoming 20 give 50
            // with "add" and 10 with "".
            if (updateType == "add")
            {
                selectReceiptDetailInfo.ReceivedQty += receiptDetailInfo.ReceivedQty;
            }
            else if (updateType == "")//撤销的时候set updateType=""
            {
                selectReceiptDetailInfo.ReceivedQty -= receiptDetailInfo.ReceivedQty;
            }
            selectReceiptDetailInfo.ReceivedDate = receiptDetailInfo.ReceivedDate;
            // Both the stored line and the incoming detail must carry a ReceiptLot, because its
            // receipt date is copied without a null check.
            selectReceiptDetailInfo.ReceiptLot.ReceiptDate = receiptDetailInfo.ReceiptLot.ReceiptDate;
            // The status is derived after the quantity change so it reflects the new total. Moving
            // this above the adjustment would store the old state.
            selectReceiptDetailInfo.Status = GetASNDetailStatus(selectReceiptDetailInfo);
            selectReceiptDetailInfo.ToLoc = receiptDetailInfo.ToLoc;
            selectReceiptDetailInfo.ToLot = receiptDetailInfo.ToLot;
            selectReceiptDetailInfo.LpnID = receiptDetailInfo.LpnID;
            selectReceiptDetailInfo.ToLpnID = receiptDetailInfo.ToLpnID;
            selectReceiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
            if (receiptInfo.IsPalletized == "Y")
            {
                // The write goes back to the same table the line was read from, chosen again by
                // IsPalletized.
                receiptDetailLpnDA.UpdateReceiptDetailStatus4Receiving(dataBase, tran, selectReceiptDetailInfo, whLoginID);
            }
            else
            {
                receiptDetailDA.UpdateReceiptDetailStatus4Receiving(dataBase, tran, selectReceiptDetailInfo, whLoginID);
            }

        }
        /// <summary>
        /// Adds or subtracts a received quantity on the SKU-by-location row for this owner, SKU and
        /// target location. A row counts as present only when it has both owner and SKU. When it is
        /// absent, "subtract" raises alert F4200_003 and returns without writing, while any other
        /// updateType inserts a row holding the received quantity.
        /// </summary>
        public void UpdateInvSkuLocQty(DataBase database, DbTransaction tran, ReceiptDetailInfo receiptDetail, string updateType, string whLoginID)
        {
            IInvSkuLocDA invSkuLocDA = DataAccess.CreateInvSkuLocDA();
            InvSkuLocInfo invSkuLoc = invSkuLocDA.GetInvSkuLocByID(database, tran, receiptDetail.OwnerID, receiptDetail.SkuID, receiptDetail.ToLoc, whLoginID);
            if (invSkuLoc != null && !string.IsNullOrEmpty(invSkuLoc.OwnerID) && !string.IsNullOrEmpty(invSkuLoc.SkuID))
            {
                if (updateType == "add")
                {
                    // Example: 100 on hand and 40 received store 140 with "add" and 60 with
                    // "subtract". No lower bound is applied, so subtracting more than is stored
                    // leaves a negative quantity.
                    invSkuLoc.Qty = invSkuLoc.Qty + receiptDetail.ReceivedQty;
                }
                else if (updateType == "subtract")
                {
                    invSkuLoc.Qty = invSkuLoc.Qty - receiptDetail.ReceivedQty;
                }
                invSkuLoc.UpdatedBy = receiptDetail.UpdatedBy;
                // The updater comes from the detail's UpdatedBy, so the caller must fill it before
                // this call.
                invSkuLocDA.UpdateInvSkuLoc(database, tran, invSkuLoc, whLoginID);
            }
            else
            {
                if (updateType == "subtract")
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_003");
                    return;
                }
                // A new row gets an empty location type and uses the detail's updater as both
                // creator and updater.
                InvSkuLocInfo info = new InvSkuLocInfo();
                info.OwnerID = receiptDetail.OwnerID;
                info.SkuID = receiptDetail.SkuID;
                info.Loc = receiptDetail.ToLoc;
                info.LocationType = "";
                info.Qty = receiptDetail.ReceivedQty;
                info.CreatedBy = receiptDetail.UpdatedBy;
                info.UpdatedBy = receiptDetail.UpdatedBy;
                invSkuLocDA.InsertInvSkuLoc(database, tran, info, whLoginID);
            }
        }

        /// <summary>
        /// Keeps the per-lot inventory row in step. It is keyed only by the target lot, so
        /// quantities from every location and LPN holding that lot land on one row. The
        /// present/absent rules match UpdateInvSkuLocQty, with presence judged by a non-empty Lot.
        /// </summary>
        public void UpdateInvLotQty(DataBase database,
            DbTransaction tran,
            ReceiptDetailInfo receiptDetail,
            string updateType,
            string whLoginID)
        {
            IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
            InvLotInfo invLot = invLotDA.GetInvLotByID(database, tran, receiptDetail.ToLot, whLoginID);
            if (invLot != null && !string.IsNullOrEmpty(invLot.Lot))
            {
                if (updateType == "add")
                {
                    invLot.Qty = invLot.Qty + receiptDetail.ReceivedQty;
                }
                else if (updateType == "subtract")
                {
                    invLot.Qty = invLot.Qty - receiptDetail.ReceivedQty;
                }
                // On update, the lot's pack factors, dimensions, weights and unit price are
                // replaced by the detail's values rather than merged, so the last detail written
                // decides them. The float dimensions are widened to double for the inventory
                // record.
                invLot.CaseCnt = receiptDetail.CaseCnt;
                invLot.InnerPack = receiptDetail.InnerPack;
                invLot.Pallet = receiptDetail.Pallet;
                invLot.Cube = (double)receiptDetail.Cube;
                invLot.GrossWgt = (double)receiptDetail.GrossWgt;
                invLot.NetWgt = (double)receiptDetail.NetWgt;
                invLot.OtherUnit1 = (double)receiptDetail.OtherUnit1;
                invLot.OtherUnit2 = (double)receiptDetail.OtherUnit2;
                invLot.UnitPrice = receiptDetail.UnitPrice;
                invLot.UpdatedBy = receiptDetail.UpdatedBy;
                invLotDA.UpdateInvLot(database, tran, invLot, whLoginID);
            }
            else
            {
                if (updateType == "subtract")
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_003");
                    return;
                }
                else
                {
                    // A new lot row starts with status OK, a fixed archive date and a quantity
                    // equal to the received quantity.
                    InvLotInfo info = new InvLotInfo();
                    info.Lot = receiptDetail.ToLot;
                    info.OwnerID = receiptDetail.OwnerID;
                    info.SkuID = receiptDetail.SkuID;
                    info.CaseCnt = receiptDetail.CaseCnt;
                    info.InnerPack = receiptDetail.InnerPack;
                    info.Qty = receiptDetail.ReceivedQty;
                    info.Pallet = receiptDetail.Pallet;
                    info.Cube = (double)receiptDetail.Cube;
                    info.GrossWgt = (double)receiptDetail.GrossWgt;
                    info.NetWgt = (double)receiptDetail.NetWgt;
                    info.OtherUnit1 = (double)receiptDetail.OtherUnit1;
                    info.OtherUnit2 = (double)receiptDetail.OtherUnit2;
                    info.UnitPrice = receiptDetail.UnitPrice;
                    info.Status = "OK";
                    info.ArchiveDate = System.DateTime.Parse("2000-01-01");
                    info.CreatedBy = receiptDetail.UpdatedBy;
                    info.UpdatedBy = receiptDetail.UpdatedBy;
                    invLotDA.InsertInvLot(database, tran, info, whLoginID);
                }
            }
        }
        /// <summary>
        /// Adjusts the LPN record named by ToLpnID and does nothing when that ID is null or empty,
        /// so details without a target LPN skip this step entirely.
        /// </summary>
        public void UpdateLpn(DataBase database,
            DbTransaction tran,
            ReceiptDetailInfo receiptDetail,
            string updateType,
            string whLoginID)
        {
            ILpnDA lpnDA = DataAccess.CreateLpnDA();
            if (!string.IsNullOrEmpty(receiptDetail.ToLpnID))
            {
                LpnInfo lpnInfo = lpnDA.GetLpnByID(database, tran, receiptDetail.ToLpnID, whLoginID);
                // Unlike the other inventory updaters, a missing LPN raises no alert. Whatever the
                // updateType, an absent LPN is inserted with the received quantity, status OK and
                // active flag "Y", and is bound to this receipt as an inbound document.
                if (lpnInfo != null && !string.IsNullOrEmpty(lpnInfo.LpnID))
                {
                    if (updateType == "add")
                    {
                        lpnInfo.Qty = lpnInfo.Qty + receiptDetail.ReceivedQty;
                    }
                    else if (updateType == "subtract")
                    {
                        lpnInfo.Qty = lpnInfo.Qty - receiptDetail.ReceivedQty;
                    }

                    // The document link moves to this receipt only when the LPN is already tagged
                    // "IN". An LPN with any other type keeps its DocID, and only its quantity and
                    // updater change.
                    if (lpnInfo.DocType == "IN")
                    {
                        lpnInfo.DocID = receiptDetail.ReceiptID;
                    }
                    lpnInfo.UpdatedBy = receiptDetail.UpdatedBy;
                    lpnDA.UpdateLpn(database, tran, lpnInfo, whLoginID);
                }
                else
                {
                    LpnInfo info = new LpnInfo();
                    info.LpnID = receiptDetail.ToLpnID;
                    info.Qty = receiptDetail.ReceivedQty;
                    info.Status = "OK";
                    info.PackID = receiptDetail.PackID;
                    info.DocID = receiptDetail.ReceiptID;
                    info.DocType = LpnDocType.InBound;
                    info.CreatedBy = receiptDetail.UpdatedBy;
                    info.UpdatedBy = receiptDetail.UpdatedBy;
                    info.IsActive = "Y";
                    lpnDA.InsertLpn(database, tran, info, whLoginID);
                }
            }
        }

        /// <summary>
        /// Maintains the finest-grained inventory row, keyed by lot, location and LPN together,
        /// with presence judged by a non-empty Loc. A missing row with "subtract" raises F4200_003
        /// and returns. Otherwise a new row is inserted with status OK and the fixed archive date.
        /// </summary>
        public void UpdateInvLotLocLpn(DataBase database, DbTransaction tran, ReceiptDetailInfo receiptDetail, string updateType, string whLoginID)
        {
            IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
            InvLotLocLpnInfo invLotLocLpn = invLotLocLpnDA.GetInvLotLocLpnByID(database, tran, receiptDetail.ToLot, receiptDetail.ToLoc, receiptDetail.ToLpnID, whLoginID);
            if (invLotLocLpn != null && !string.IsNullOrEmpty(invLotLocLpn.Loc))
            {
                if (updateType == "add")
                {
                    invLotLocLpn.Qty += receiptDetail.ReceivedQty;
                }
                else if (updateType == "subtract")
                {
                    invLotLocLpn.Qty -= receiptDetail.ReceivedQty;
                }
                invLotLocLpn.UpdatedBy = receiptDetail.UpdatedBy;
                invLotLocLpnDA.UpdateInvLotLocLpn(database, tran, invLotLocLpn, whLoginID);
            }
            else
            {
                if (updateType == "subtract")
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_003");
                    return;
                }
                InvLotLocLpnInfo info = new InvLotLocLpnInfo();
                info.Lot = receiptDetail.ToLot;
                info.Loc = receiptDetail.ToLoc;
                info.LpnID = receiptDetail.ToLpnID;
                info.OwnerID = receiptDetail.OwnerID;
                info.SkuID = receiptDetail.SkuID;
                info.Qty = receiptDetail.ReceivedQty;
                info.Status = "OK";
                info.ArchiveDate = System.DateTime.Parse("2000-01-01");
                info.CreatedBy = receiptDetail.UpdatedBy;
                info.UpdatedBy = receiptDetail.UpdatedBy;
                invLotLocLpnDA.InsertInvLotLocLpn(database, tran, info, whLoginID);
            }
        }

        /// <summary>
        /// 更新库存的方法，对应revertReceiving，要求检查TO_LOT_LOC_LPN和TO_SKU_LOC的数量不能为负数
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="receiptHistoryInfos"></param>
        /// <param name="whLoginID"></param>
        public void UpdateInvInRevertReceiving(DataBase dataBase, DbTransaction tran, InvTransInfo receiptHistoryInfos, string whLoginID)
        {
            // Undoes a receipt from its inventory transaction record, and a null record does
            // nothing. The transaction's quantity, taken as stored, is subtracted from the
            // SKU-location, lot, LPN and lot-location-LPN rows in that order, all through the same
            // transaction.
            if (receiptHistoryInfos != null)
            {
                // A fresh detail carries the key and quantity fields the four updaters read, plus
                // the dimensions converted to float. The transaction's Lot goes into ToLot because
                // the updaters key on ToLot.
                ReceiptDetailInfo receiptDetail = new ReceiptDetailInfo();
                receiptDetail.OwnerID = receiptHistoryInfos.OwnerID;
                receiptDetail.SkuID = receiptHistoryInfos.SkuID;
                receiptDetail.ToLoc = receiptHistoryInfos.ToLoc;
                receiptDetail.ToLot = receiptHistoryInfos.Lot;
                receiptDetail.ToLpnID = receiptHistoryInfos.ToLpnID;
                receiptDetail.ReceivedQty = receiptHistoryInfos.Qty;
                receiptDetail.UpdatedBy = receiptHistoryInfos.UpdatedBy;
                receiptDetail.ReceiptID = receiptHistoryInfos.ReceiptID;
                receiptDetail.Cube = Convert.ToSingle(receiptHistoryInfos.Cube);
                receiptDetail.GrossWgt = Convert.ToSingle(receiptHistoryInfos.GrossWgt);
                receiptDetail.NetWgt = Convert.ToSingle(receiptHistoryInfos.NetWgt);
                // The four calls are independent: a missing row found by one updater is handled
                // inside that call only.
                UpdateInvSkuLocQty(dataBase, tran, receiptDetail, "subtract", whLoginID);
                UpdateInvLotQty(dataBase, tran, receiptDetail, "subtract", whLoginID);
                UpdateLpn(dataBase, tran, receiptDetail, "subtract", whLoginID);
                UpdateInvLotLocLpn(dataBase, tran, receiptDetail, "subtract", whLoginID);
            }
        }

        /// <summary>
        /// 更新订单的明细信息
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="recedetail"></param>
        /// <param name="updateType"></param>
        /// <param name="whLoginID"></param>
        public void UpdatePoQtyStatus(DataBase dataBase, DbTransaction tran, ReceiptDetailInfo recedetail, string updateType, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Propagates a received quantity to the purchase-order line named by PoID and
            // PoLineID, then recomputes the order header from all of its lines. A missing order,
            // or one with no lines, changes nothing.
            IPurchaseOrderDA purchaseOrderDA = DataAccess.CreatePurchaseOrderDA();
            IPurchaseOrderDetailDA purchaseOrderDetailDA = DataAccess.CreatePurchaseOrderDetailDA();
            PurchaseOrderInfo purchaseOrder = purchaseOrderDA.GetPurchaseOrderByID(dataBase, tran, recedetail.PoID, whLoginID, pubParasInfo);
            if (purchaseOrder != null)
            {
                purchaseOrder.PurchaseOrderDetailInfos = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(dataBase, tran, recedetail.PoID, whLoginID, pubParasInfo);
                if (purchaseOrder.PurchaseOrderDetailInfos != null && purchaseOrder.PurchaseOrderDetailInfos.Count > 0)
                {
                    // Each line whose LineID matches is adjusted and written at once. Lines that
                    // do not match keep their stored values but still count when the header status
                    // is derived below.
                    foreach (PurchaseOrderDetailInfo item in purchaseOrder.PurchaseOrderDetailInfos)
                    {
                        if (item.LineID == recedetail.PoLineID)
                        {
                            if (updateType == "add")
                            {
                                item.ReceivedQty = item.ReceivedQty + recedetail.ReceivedQty;
                            }
                            else if (updateType == "subtract")
                            {
                                item.ReceivedQty = item.ReceivedQty + recedetail.ReceivedQty;
                                // A received quantity that ends below zero is clamped to zero
                                // before the line status is derived.
                                if (item.ReceivedQty < 0)
                                {
                                    item.ReceivedQty = 0;
                                }
                            }
                            item.Status = GetPODetailStatus(item);
                            item.UpdatedBy = recedetail.UpdatedBy;
                            // Both updates receive a one-element list holding the warehouse login
                            // ID.
                            purchaseOrderDetailDA.UpdatePurchaseOrderDetail(dataBase, tran, item, new List<string> { whLoginID });
                        }
                    }
                    // The header status uses the in-memory list, which already holds the adjusted
                    // line. Example: one complete line and one new line score 2+0 against a
                    // maximum of 4, which gives InReceiving.
                    purchaseOrder.Status = GetPurchaseOrderStatus(purchaseOrder.PurchaseOrderDetailInfos);
                    purchaseOrder.UpdatedBy = recedetail.UpdatedBy;
                    purchaseOrderDA.UpdatePurchaseOrder(dataBase, tran, purchaseOrder, new List<string> { whLoginID });
                }
            }
        }

        /// <summary>
        /// 获取入库单的明细行的状态
        /// </summary>
        /// <param name="receiptDetailInfo"></param>
        /// <returns></returns>
        public string GetASNDetailStatus(ReceiptDetailInfo receiptDetailInfo)
        {
            // Maps one receipt line's received quantity against its expected quantity. Example
            // with 10 expected: 0 gives New, 4 gives InReceiving, and 10 or 12 gives
            // ReceivedComplete. A negative received quantity below expected counts as InReceiving.
            string status = string.Empty;
            if (receiptDetailInfo.ReceivedQty == 0)
            {
                status = "New";
            }
            else if (receiptDetailInfo.ReceivedQty != 0 && receiptDetailInfo.ReceivedQty < receiptDetailInfo.ExpectedQty)
            {
                status = "InReceiving";
            }
            else if (receiptDetailInfo.ReceivedQty >= receiptDetailInfo.ExpectedQty)
            {
                status = "ReceivedComplete";
            }
            return status;
        }

        /// <summary>
        /// 判断ASN的STATUS
        /// </summary>
        /// <param name="receiptDetailInfos"></param>
        /// <returns></returns>
        public string GetASNStatus(List<ReceiptDetailInfo> receiptDetailInfos)
        {
            string status = string.Empty;
            int ir = 0;
            int ib = 0;
            if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
            {
                ib = receiptDetailInfos.Count;
                for (int i = 0; i < ib; i++)
                {
                    if (receiptDetailInfos[i].ReceivedQty == 0)
                    {
                        ir = ir;
                    }
                    else if (receiptDetailInfos[i].ReceivedQty != 0 && receiptDetailInfos[i].ReceivedQty < receiptDetailInfos[i].ExpectedQty)
                    {
                        ir += 1;
                    }
                    else if (receiptDetailInfos[i].ReceivedQty >= receiptDetailInfos[i].ExpectedQty)
                    {
                        ir += 2;
                    }
                }
            }
            // Example: three lines scored 2, 1 and 0 sum to 3, which is neither 0 nor 6, so the
            // receipt is InReceiving. Three lines each scored 2 reach 6 and give ReceivedComplete.
            if (ir == 0)
            {
                status = "New";
            }
            else if (ir == ib * 2)
            {
                status = "ReceivedComplete";
            }
            else
            {
                status = "InReceiving";
            }
            return status;
        }

        /// <summary>
        /// 判断ASN的STATUS
        /// </summary>
        /// <param name="ds"></param>
        /// <returns></returns>
        public string GetASNStatus(DataSet ds)
        {
            // Reads the first row of the first table, which must exist along with both total
            // columns. A database null in either column becomes an empty string, which
            // decimal.Parse rejects with a FormatException.
            decimal totalExpectedQty = decimal.Parse(ds.Tables[0].Rows[0]["TOTAL_EXPECTED_QTY"].ToString());
            decimal totalReceivedQty = decimal.Parse(ds.Tables[0].Rows[0]["TOTAL_RECEIVED_QTY"].ToString());
            string status = string.Empty;

            // Totals follow the single-line rule, weighed by quantity rather than by line.
            // Example: lines expecting 100 and 5 that received 110 and 0 total 110 against 105,
            // which is ReceivedComplete here, while the list overload gives InReceiving.
            if (totalReceivedQty == 0)
            {
                status = "New";
            }
            else if (totalReceivedQty != 0 && totalReceivedQty < totalExpectedQty)
            {
                status = "InReceiving";
            }
            else if (totalReceivedQty >= totalExpectedQty)
            {
                status = "ReceivedComplete";
            }
            return status;
        }

        /// <summary>
        /// 获取ASN的状态
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="receiptInfo"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public string GetASNStatus(DataBase database, DbTransaction tran, ReceiptInfo receiptInfo, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Chooses the totals source by IsPalletized, in the same way as the detail update, so
            // the status follows the table the received quantities were written to. Returns an
            // empty string when receiptInfo is null or the query yields no row.
            string status = string.Empty;
            DataSet receiptDetailDs = null;
            if (receiptInfo != null)
            {
                if (receiptInfo.IsPalletized == "Y")
                {
                    receiptDetailDs = receiptDetailLpnDA.GetReceiptDetailTotalExpectedAndReceivedQty(database, tran, receiptInfo.ReceiptID, whLoginID);
                }
                else
                {
                    receiptDetailDs = receiptDetailDA.GetReceiptDetailTotalExpectedAndReceivedQty(database, tran, receiptInfo.ReceiptID, whLoginID);
                }
            }
            if (receiptDetailDs!=null && receiptDetailDs.Tables[0].Rows.Count > 0)
            {
                status = GetASNStatus(receiptDetailDs);
            }
            return status;
        }

        /// <summary>
        /// 返回订单明细行的状态
        /// </summary>
        /// <param name="purchaseOrderDetail"></param>
        /// <returns></returns>
        public string GetPODetailStatus(PurchaseOrderDetailInfo purchaseOrderDetail)
        {
            // Same three-way rule as receipt lines, measured against OrderedQty. Example with 50
            // ordered: 0 gives New, 20 gives InReceiving, and 50 or 60 gives ReceivedComplete.
            string status = string.Empty;
            if (purchaseOrderDetail.ReceivedQty == 0)
            {
                status = "New";
            }
            else if (purchaseOrderDetail.ReceivedQty != 0 && purchaseOrderDetail.ReceivedQty < purchaseOrderDetail.OrderedQty)
            {
                status = "InReceiving";
            }
            else if (purchaseOrderDetail.ReceivedQty >= purchaseOrderDetail.OrderedQty)
            {
                status = "ReceivedComplete";
            }
            return status;
        }

        #region 获取订单的状态

        /// <summary>
        /// 获取订单的状态
        /// </summary>
        /// <param name="purchaseOrderDetails"></param>
        /// <returns></returns>
        public string GetPurchaseOrderStatus(List<PurchaseOrderDetailInfo> purchaseOrderDetails)
        {
            // Same 0/1/2 scoring as the receipt list overload, applied to purchase-order lines
            // against their ordered quantity. A null or empty list yields New.
            string status = string.Empty;
            int ir = 0;
            int ib = 0;
            if (purchaseOrderDetails != null && purchaseOrderDetails.Count > 0)
            {
                ib = purchaseOrderDetails.Count;
                for (int i = 0; i < ib; i++)
                {
                    if (purchaseOrderDetails[i].ReceivedQty == 0)
                    {
                        ir = ir;
                    }
                    else if (purchaseOrderDetails[i].ReceivedQty != 0 && purchaseOrderDetails[i].ReceivedQty < purchaseOrderDetails[i].OrderedQty)
                    {
                        ir += 1;
                    }
                    else if (purchaseOrderDetails[i].ReceivedQty >= purchaseOrderDetails[i].OrderedQty)
                    {
                        ir += 2;
                    }
                }
            }
            if (ir == 0)
            {
                status = "New";
            }
            else if (ir == ib * 2)
            {
                status = "ReceivedComplete";
            }
            else
            {
                status = "InReceiving";
            }
            return status;
        }

        /// <summary>
        ///获取订单的状态
        /// </summary>
        /// <param name="purchaseOrderID"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public string GetPurchaseOrderStatus(string purchaseOrderID, string whLoginID)
        {
            return "";
        }

        /// <summary>
        ///获取订单的状态
        /// </summary>
        /// <param name="purchaseOrderID"></param>
        /// <returns></returns>
        public string GetPurchaseOrderStatus(DataBase database, DbTransaction tran, string purchaseOrderID, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Reads the order's lines through the caller's transaction and scores them. The result
            // is empty only when the line query returns null; an empty list scores as New.
            string status = string.Empty;
            IPurchaseOrderDetailDA purchaseOrderDetailDA = DataAccess.CreatePurchaseOrderDetailDA();
            List<PurchaseOrderDetailInfo> purchaseOrderDetails = purchaseOrderDetailDA.GetPurchaseOrderDetailListByID(database, tran, purchaseOrderID, whLoginID, pubParasInfo);
            if (purchaseOrderDetails != null)
            {
                status = GetPurchaseOrderStatus(purchaseOrderDetails);
            }
            return status;
        }

        #endregion

        /// <summary>
        /// 数量的UOM的转换
        /// </summary>
        /// <param name="packInfo"></param>
        /// <param name="targetUom"></param>
        /// <param name="vqty"></param>
        /// <returns></returns>
        public decimal ExchangeUom(PackInfo packInfo, string targetUom, decimal vqty, string flag)
        {
            // Works in single precision, so decimal inputs beyond about seven significant digits
            // are rounded. targetUom is compared with PackUom1 through PackUom9 in order, and the
            // first equal one decides the factor. When nothing matches, the method returns 0.
            float qty = Convert.ToSingle(vqty);
            float num = 0f;
            // A zero quantity returns before packInfo and flag are touched, so a null pack or null
            // flag is harmless only in this case.
            if (qty == 0)
            {
                num = 0;
            }
            else
            {
                // PackUom1 converts with no factor, so the quantity passes through unchanged
                // whatever the flag.
                if (packInfo.PackUom1 == targetUom)
                {
                    num = qty;
                }
                else if (packInfo.PackUom2 == targetUom)
                {
                    // "R", in any case, divides by the factor; any other non-null flag multiplies.
                    // Example: InnerPack 12 and qty 3 give 36 with "W", and 36 gives 3 with "R". A
                    // zero factor with "R" produces an infinite float, which Convert.ToDecimal
                    // rejects with an OverflowException.
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.InnerPack;
                    else
                        num = packInfo.InnerPack * qty;
                }
                else if (packInfo.PackUom3 == targetUom)
                {
                    // Uses CaseCnt as the factor. Example: CaseCnt 24 and qty 2 with "W" give 48.
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.CaseCnt;
                    else
                        num = packInfo.CaseCnt * qty;
                }
                else if (packInfo.PackUom4 == targetUom)
                {
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.Pallet;
                    else
                        num = packInfo.Pallet * qty;
                }
                else if (packInfo.PackUom5 == targetUom)
                {
                    // The remaining units follow the same divide-or-multiply rule with their own
                    // factor: Cube, GrossWgt, NetWgt, OtherUnit1 and OtherUnit2 for PackUom5 to
                    // PackUom9.
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.Cube;
                    else
                        num = packInfo.Cube * qty;
                }
                else if (packInfo.PackUom6 == targetUom)
                {
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.GrossWgt;
                    else
                        num = packInfo.GrossWgt * qty;
                }
                else if (packInfo.PackUom7 == targetUom)
                {
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.NetWgt;
                    else
                        num = packInfo.NetWgt * qty;
                }
                else if (packInfo.PackUom8 == targetUom)
                {
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.OtherUnit1;
                    else
                        num = packInfo.OtherUnit1 * qty;
                }
                else if (packInfo.PackUom9 == targetUom)
                {
                    if (flag.ToUpper() == "R")
                        num = qty / packInfo.OtherUnit2;
                    else
                        num = packInfo.OtherUnit2 * qty;
                }
            }
            // The float result is converted back to decimal, so fractional "R" results keep only
            // float precision. Example: 10 with InnerPack 3 gives about 3.333333.
            return Convert.ToDecimal(num);
        }

        /// <summary>
        /// <para>1 count = innerpack</para>
        /// <para>1 count = caseCount</para>
        /// <para>1 count = Pallet</para>
        /// <para>1 count = Cubic</para>
        /// <para>1 count = Wgt</para>
        /// <para>1 count = Other Unit 1</para>
        /// <para>1 count = Other Unit 2</para>
        /// </summary>
        /// <param name="packID">packCode</param>
        /// <param name="targetUom">1:Pcs   2:InnerPack   3:Case   4:Pallet   5:Cubic  6:GrossWgt    7:NetWgt   8:Other1   9:Other2</param>
        /// <param name="qty">数量</param>
        /// <returns></returns>
        public decimal ExchangeUom(string packID, string targetUom, decimal qty, string flag, string whLoginID)
        {
            // Loads the pack through the overload that takes no DataBase or DbTransaction. If that
            // lookup returns null, the conversion throws a NullReferenceException unless qty is
            // zero.
            PackInfo packInfo = packDA.GetPackByID(packID, whLoginID);
            return ExchangeUom(packInfo, targetUom, qty, flag);
        }

        /// <summary>
        /// 重载上边的Excahngeuom方法
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="packID"></param>
        /// <param name="targetUom"></param>
        /// <param name="qty"></param>
        /// <param name="flag"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public decimal ExchangeUom(DataBase dataBase, DbTransaction tran, string packID, string targetUom, decimal qty, string flag, string whLoginID)
        {
            // Transactional variant: a local access object hides the static packDA field and reads
            // the pack within the caller's transaction.
            IPackDA packDA = DataAccess.CreatePackDA();
            PackInfo packInfo = packDA.GetPackByID(dataBase, tran, packID, whLoginID);
            return ExchangeUom(packInfo, targetUom, qty, flag);
        }

        #region Get Operator Function

        /// <summary>
        /// 写入库存事务
        /// </summary>
        /// <param name="database"></param>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="transType"></param>
        /// <param name="transStatus"></param>
        /// <param name="docID"></param>
        /// <param name="docLineID"></param>
        /// <param name="whLoginID"></param>
        public string InsertInvTrans(DataBase database,
            DbTransaction tran,
            ReceiptDetailInfo receiptDetailInfo,
            string transType,
            string transSourceType,
            string transStatus,
            string docID,
            int docLineID,
            string whLoginID)
        {
            // Builds and inserts one inventory transaction for a receipt detail and returns its
            // new number. A caller can keep that number for UpdateTransStatus, or pass it through
            // ReceiptPutawayInfo.TransID into a put-away task's FromTransID.
            string invTransID = commonMethod.GenNextNumStr(database, tran, "INV_TRANS", whLoginID);
            InvTransInfo invTransInfo = new InvTransInfo();
            // The warehouse ID is the login ID without its last character. whLoginID must
            // therefore be at least one character long, because an empty string makes Substring
            // throw an ArgumentOutOfRangeException.
            invTransInfo.WhID = whLoginID.Substring(0, whLoginID.Length - 1);
            invTransInfo.TransID = invTransID;
            invTransInfo.TransType = transType;
            invTransInfo.SourceTransType = transSourceType;
            invTransInfo.Status = transStatus;
            invTransInfo.OwnerID = receiptDetailInfo.OwnerID;
            invTransInfo.SkuID = receiptDetailInfo.SkuID;
            invTransInfo.Lot = receiptDetailInfo.ToLot;
            invTransInfo.FromLoc = receiptDetailInfo.FromLoc;
            invTransInfo.FromLpnID = receiptDetailInfo.FromLpnID;
            invTransInfo.ToLoc = receiptDetailInfo.ToLoc;
            invTransInfo.ToLpnID = receiptDetailInfo.ToLpnID;
            invTransInfo.DocID = docID;
            invTransInfo.DocLineID = docLineID;
            invTransInfo.UnitPrice = receiptDetailInfo.UnitPrice;
            // ReceiptLot must be non-null, because all lot attributes and dates are copied from
            // it.
            invTransInfo.LotAttr01 = receiptDetailInfo.ReceiptLot.LotAttr01;
            invTransInfo.LotAttr02 = receiptDetailInfo.ReceiptLot.LotAttr02;
            invTransInfo.LotAttr03 = receiptDetailInfo.ReceiptLot.LotAttr03;
            invTransInfo.LotAttr04 = receiptDetailInfo.ReceiptLot.LotAttr04;
            invTransInfo.LotAttr05 = receiptDetailInfo.ReceiptLot.LotAttr05;
            invTransInfo.LotAttr06 = receiptDetailInfo.ReceiptLot.LotAttr06;
            invTransInfo.LotAttr07 = receiptDetailInfo.ReceiptLot.LotAttr07;
            invTransInfo.LotAttr08 = receiptDetailInfo.ReceiptLot.LotAttr08;
            invTransInfo.LotAttr09 = receiptDetailInfo.ReceiptLot.LotAttr09;
            invTransInfo.LotAttr10 = receiptDetailInfo.ReceiptLot.LotAttr10;
            invTransInfo.ProduceDate = receiptDetailInfo.ReceiptLot.ProduceDate;
            invTransInfo.ExpiryDate = receiptDetailInfo.ReceiptLot.ExpiryDate;
            invTransInfo.ReceiptDate = receiptDetailInfo.ReceiptLot.ReceiptDate;
            invTransInfo.ExternalLot = receiptDetailInfo.ReceiptLot.ExternalLot;
            invTransInfo.VendorID = receiptDetailInfo.ReceiptLot.VendorID;
            invTransInfo.CaseCnt = receiptDetailInfo.CaseCnt;
            invTransInfo.InnerPack = receiptDetailInfo.InnerPack;
            invTransInfo.Pallet = receiptDetailInfo.Pallet;
            invTransInfo.Cube = (double)receiptDetailInfo.Cube;
            invTransInfo.GrossWgt = (double)receiptDetailInfo.GrossWgt;
            invTransInfo.NetWgt = (double)receiptDetailInfo.NetWgt;
            invTransInfo.OtherUnit1 = (double)receiptDetailInfo.OtherUnit1;
            invTransInfo.OtherUnit2 = (double)receiptDetailInfo.OtherUnit2;
            // The pack is read once here and reused by every branch, since each branch needs
            // either its base unit name or a conversion.
            PackInfo packInfo = packDA.GetPackByID(database, tran, receiptDetailInfo.PackID, whLoginID);
            invTransInfo.PackID = receiptDetailInfo.PackID;
            // Three cases decide the units. A detail add keeps the entered unit and quantity as
            // UomID and UomQty and stores the base-unit equivalent as Qty. A reversal records the
            // quantity as already in base units. Any other source converts to base units and
            // records the base unit.
            if (transSourceType == TransSourceType.ReceiptDetailAdd)
            {
                invTransInfo.UomCalc = 0;
                invTransInfo.UomID = receiptDetailInfo.UomID;
                invTransInfo.UomQty = receiptDetailInfo.ReceivedQty;
                invTransInfo.Qty = ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ReceivedQty, "W");
                // The detail's ReceivedQty is overwritten with the base-unit amount, so later
                // steps given the same object see base units, and a second call on it would
                // convert twice. Example: UomID matching PackUom3 with CaseCnt 24 and 2 entered
                // gives UomQty 2, Qty 48 and ReceivedQty 48.
                receiptDetailInfo.ReceivedQty = invTransInfo.Qty;
                // Only detail adds set TransDate, which is taken from the lot's receipt date.
                invTransInfo.TransDate = receiptDetailInfo.ReceiptLot.ReceiptDate;
            }
            else if (transSourceType == TransSourceType.ReceiptReversal)
            {
                // A reversal takes ReceivedQty as base units: nothing is converted and nothing is
                // written back to the detail.
                invTransInfo.UomCalc = 1;
                invTransInfo.UomID = packInfo.PackUom1;
                invTransInfo.UomQty = receiptDetailInfo.ReceivedQty;
                invTransInfo.Qty = receiptDetailInfo.ReceivedQty;

            }
            else
            {
                invTransInfo.UomCalc = 1;
                invTransInfo.UomID = packInfo.PackUom1;
                // Here UomQty and Qty both hold the converted base-unit amount while UomID names
                // the base unit, and ReceivedQty is overwritten as in the add branch.
                invTransInfo.UomQty = ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ReceivedQty, "W");
                invTransInfo.Qty = invTransInfo.UomQty;
                receiptDetailInfo.ReceivedQty = invTransInfo.Qty;
            }
            invTransInfo.ReceiptID = receiptDetailInfo.ReceiptID;
            invTransInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID;
            // The detail's condition code is stored as the transaction's hold code.
            invTransInfo.HoldCode = receiptDetailInfo.ConditionCode;
            invTransInfo.CreatedBy = receiptDetailInfo.UpdatedBy;
            invTransInfo.UpdatedBy = receiptDetailInfo.UpdatedBy;
            invTranDA.InsertInvTrans(database, tran, invTransInfo, whLoginID);
            return invTransID;
        }

        /// <summary>
        /// 更新库存事务状态
        /// </summary>
        /// <param name="dataBase"></param>
        /// <param name="tran"></param>
        /// <param name="TransID"></param>
        /// <param name="updateBy"></param>
        /// <param name="transStatus"></param>
        /// <param name="whLoginID"></param>
        public void UpdateTransStatus(DataBase dataBase,
           DbTransaction tran,
            string TransID,
            string updateBy,
            string transStatus,
            string whLoginID)
        {
            // Passes straight through to the inventory transaction data access, which changes the
            // status of the numbered transaction within the caller's transaction.
            invTranDA.UpdateTransStatus(dataBase, tran, TransID, updateBy, transStatus, whLoginID);
        }

        /// <summary>
        /// 删除上架任务，直接返回空字符串
        /// </summary>
        /// <param name="database"></param>
        /// <param name="receiptID"></param>
        /// <param name="receiptLineID"></param>
        /// <param name="whLoginID"></param>
        public string DeletePutawayTaskDetail(DataBase database, DbTransaction tran, string receiptID, string receiptLineID, string whLoginID)
        {
            return "";
        }

        /// <summary>
        /// 生成上架任务
        /// </summary>
        /// <param name="database"></param>
        /// <param name="tran"></param>
        /// <param name="receiptPutawayInfo"></param>
        /// <param name="taskType"></param>
        /// <param name="taskPriority"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        public string InsertPutawayTaskDetail(DataBase database, DbTransaction tran,
            ReceiptPutawayInfo receiptPutawayInfo, string taskType, string taskPriority, string whLoginID)
        {
            // Creates one pending put-away task for a receipt line and returns its new number. The
            // number comes from the TASK_DETAIL sequence through the GenNextNumStr overload that
            // takes no DataBase or DbTransaction.
            string taskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL", whLoginID);
            TaskDetailInfo taskDetailInfo = new TaskDetailInfo();
            taskDetailInfo.WhID = receiptPutawayInfo.WhID;
            taskDetailInfo.TaskDetailID = taskDetailID;
            taskDetailInfo.TaskType = taskType;
            taskDetailInfo.OwnerID = receiptPutawayInfo.OwnerID;
            taskDetailInfo.SkuID = receiptPutawayInfo.SkuID;
            taskDetailInfo.Lot = receiptPutawayInfo.Lot;
            taskDetailInfo.UomID = receiptPutawayInfo.Uom;
            // No unit conversion is applied: UomQty and Qty both take receiptPutawayInfo.Qty as
            // given, under the unit named by Uom.
            taskDetailInfo.UomQty = receiptPutawayInfo.Qty;
            taskDetailInfo.Qty = receiptPutawayInfo.Qty;
            taskDetailInfo.FromLoc = receiptPutawayInfo.FromLoc;
            taskDetailInfo.LogicalFromLoc = "";
            // A null or empty source LPN or case ID becomes an empty string. The target LPN and
            // the other copied fields pass through as they are.
            taskDetailInfo.FromLpnID = (String.IsNullOrEmpty(receiptPutawayInfo.FromLpnID)) ? ("") : (receiptPutawayInfo.FromLpnID);
            taskDetailInfo.ToLoc = receiptPutawayInfo.ToLoc;
            taskDetailInfo.LogicalToLoc = "";
            taskDetailInfo.ToLpnID = receiptPutawayInfo.Lpn;
            taskDetailInfo.CaseID = (String.IsNullOrEmpty(receiptPutawayInfo.CaseID)) ? ("") : (receiptPutawayInfo.CaseID);
            taskDetailInfo.PickMethod = "";
            // A task starts pending with no user assigned, and its start and end times both take
            // the local time at creation.
            taskDetailInfo.Status = TaskStatus.Pending;
            taskDetailInfo.StatusMsg = "";
            taskDetailInfo.Priority = taskPriority;
            taskDetailInfo.SourcePriority = "";
            // The hold ID is copied from the put-away info's CondititonCode property.
            taskDetailInfo.HoldID = receiptPutawayInfo.CondititonCode;
            taskDetailInfo.UserID = "";
            taskDetailInfo.UserPosition = "";
            taskDetailInfo.UserIdOverride = "";
            taskDetailInfo.StartTime = DateTime.Now;
            taskDetailInfo.EndTime = DateTime.Now;
            taskDetailInfo.SourceType = "";
            taskDetailInfo.DocID = receiptPutawayInfo.ReceiptID;
            // ReceiptLineID is a string and must parse as an integer. int.Parse throws a
            // FormatException on other text and an ArgumentNullException on null.
            taskDetailInfo.DocLineID = int.Parse(receiptPutawayInfo.ReceiptLineID);
            taskDetailInfo.PickDetailID = "";
            taskDetailInfo.OrderID = "";
            taskDetailInfo.OrderLineID = 0;
            taskDetailInfo.ListID = "";
            taskDetailInfo.WaveID = "";
            taskDetailInfo.ReasonID = "";
            taskDetailInfo.Message01 = "";
            taskDetailInfo.Message02 = "";
            taskDetailInfo.Message03 = "";
            taskDetailInfo.FinalToLoc = "";
            // FromTransID records the inventory transaction number held in the put-away info,
            // which links the task back to that transaction.
            taskDetailInfo.FromTransID = receiptPutawayInfo.TransID;
            taskDetailInfo.CreatedBy = receiptPutawayInfo.UpdatedBy;
            taskDetailInfo.UpdatedBy = receiptPutawayInfo.UpdatedBy;
            ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
            taskDetailDA.InsertTaskDetail(database, tran, taskDetailInfo, whLoginID);
            return taskDetailID;
        }

        #endregion

        #endregion

        #region 内部功能函数

        #endregion
    }
}
