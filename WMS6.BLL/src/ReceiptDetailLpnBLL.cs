/*
 * Builds and removes per-LPN receipt rows for a receipt, and reports receiving history with its
 * quantities converted per unit of measure. ExecutePalletizing loads the receipt and its detail
 * lines in one transaction. For each line it takes off whole pallets, cases, inner packs and
 * single units, in that order, through PalletizingConversion, which writes LPN and audit rows and
 * returns the leftover quantity. RevertPalletizing deletes those rows and clears the palletized
 * flag, and the Batch methods run either operation once per receipt ID and join the messages. The
 * instance fields iLpn and strLPNGenerateType carry state from ExecutePalletizing into
 * PalletizingConversion and across calls on the same instance.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Common;

using WMS6.Common;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using System.ServiceModel;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class ReceiptDetailLpnBLL
    {
        /// <summary>
        /// Set by the warehouse constructors, and element 0 is passed to every data call. The
        /// parameterless constructor leaves it null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Assigned only by the PubParasInfo constructor; the palletizing methods read UserID and
        /// UserLanguage from it.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IReceiptDetailLpnDA receiptLpn = DataAccess.CreateReceiptDetailLpnDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly IGlobalSettingDA globalSettingDA = DataAccess.CreateGlobalSettingDA();     

        /// <summary>
        /// Counter for E-COMMERCE LPN IDs. It belongs to the instance and is only ever incremented,
        /// so on one instance the numbering continues across lines and across receipts in a batch.
        /// A rolled-back transaction does not undo it.
        /// </summary>
        int iLpn = 0;
        /// <summary>
        /// Read from the LPNGenerateType global setting on each ExecutePalletizing call. When that
        /// setting is missing, the value from an earlier call on this instance remains.
        /// </summary>
        string strLPNGenerateType = string.Empty;

        public ReceiptDetailLpnBLL()
        {    

        }

        public ReceiptDetailLpnBLL(string currentWH)
        {
            // An empty warehouse name shows C002 and an unresolved one shows C001; dataBaseID
            // stays null in both cases.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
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
        public ReceiptDetailLpnBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    // The field refers to the caller's object, not a copy.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 撤销整托收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string RevertPalletizing(string receiptID)
        {
            // This read happens before the try, so a null dataBaseID throws straight to the caller
            // instead of reaching the handler below.
            string whID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // The lookup, the delete and the update below all run inside this one transaction.
                ReceiptInfo newReceiptInfo = receiptDA.GetReceiptByID(dataBase, tran, receiptID, whID, pubParasInfo);
                if (newReceiptInfo != null)
                {
                    //删除整托ASLP表数据
                    receiptLpn.DeleteReceiptDetailLpn(dataBase, tran, receiptID, whID);

                    //修改IsPalletized为N
                    newReceiptInfo.IsPalletized = "N";
                    // The LPN rows are deleted and the flag is cleared in the same transaction, so
                    // a rollback leaves both as they were.
                    receiptDA.UpdateReceipt(dataBase, tran, newReceiptInfo, dataBaseID[0]);

                    //添加审计数据
                    ReceiptInfo oldReceiptInfo = newReceiptInfo;
                    List<ReceiptDetailLpnInfo> listInfo = null;
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<ReceiptInfo>(dataBase, tran, oldReceiptInfo, newReceiptInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT", dataBaseID);
                    if (listInfo != null && listInfo.Count > 0)
                    {
                        for (int i = 0; i < listInfo.Count; i++)
                        {
                            auditBLL.InsertAuditData<ReceiptDetailLpnInfo>(dataBase, tran, listInfo[i], null, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID);
                        }
                    }
                }
                else
                {
                    // An unknown receipt ID returns message F4200_016 from inside the try; the
                    // finally block still closes the connection.
                    return receiptID + PublicMethod.GetInstance().GetGlobalMsgResource("F4200_016", pubParasInfo.UserLanguage);
                }

                // When an exception is caught, the transaction is rolled back and the exception is
                // passed on to the caller.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataLayer);
            }
            finally
            {
                connection.Close();
            }

            return receiptID + PublicMethod.GetInstance().GetGlobalMsgResource("F4200_017", pubParasInfo.UserLanguage);
        }

        /// <summary>
        /// 根据收货单号批量整托收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string BatchExecutePalletizing(List<string> receiptID)
        {
            string error = string.Empty;
            int index = 0;
            // Each receipt runs in its own transaction inside ExecutePalletizing, so a failure on
            // one receipt does not undo receipts already processed. An exception that escapes is
            // logged, and that receipt adds nothing to the message.
            while (receiptID.Count > index)
            {
                try
                {
                    error = error + (ExecutePalletizing(receiptID[index])) + ";";
                }
                catch (Exception ex)
                {
                    CommonErrorHandler.ErrorHandler(ex, LogType.DataLayer);
                }
                index++;
            }
            if (error.Length > 0)
            {
                // Drops the last separator, so two receipts give "msg1;msg2"; an empty list
                // returns an empty string.
                error = error.Substring(0, error.Length - 1);
            }

            return error;
        }

        /// <summary>
        /// 根据收货单号批量撤销整托收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string BatchRevertPalletizing(List<string> receiptID)
        {
            string error = string.Empty;
            int index = 0;
            while (receiptID.Count > index)
            {
                try
                {
                    // Joins the messages the same way as BatchExecutePalletizing: one message per
                    // receipt, separated by semicolons, each receipt in its own transaction.
                    error = error + (RevertPalletizing(receiptID[index])) + ";";
                }
                catch (Exception ex)
                {
                    CommonErrorHandler.ErrorHandler(ex, LogType.DataLayer);
                }
                index++;
            }
            if (error.Length > 0)
            {
                error = error.Substring(0, error.Length - 1);
            }

            return error;
        }

        /// <summary>
        /// 根据收货主单号、仓库ID整托收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public string ExecutePalletizing(string receiptID)
        {
            // As in RevertPalletizing, this lookup and the opening of the connection happen before
            // the try.
            string whID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                ReceiptInfo newReceiptInfo = receiptDA.GetReceiptByID(dataBase, tran, receiptID, whID, pubParasInfo);

                //添加审计数据
                ReceiptInfo oldReceiptInfo = newReceiptInfo;

                if (newReceiptInfo != null)
                {
                    // Removes an earlier split first so that running this twice does not produce
                    // duplicate LPN rows; only when the split below runs again, so that the LPNs
                    // of a receipt that is no longer new are kept.
                    if (newReceiptInfo.IsPalletized == "Y" && newReceiptInfo.Status.ToUpper() == "NEW" && newReceiptInfo.ReceiptType.ToUpper() != "CASELEVEL")
                        receiptLpn.DeleteReceiptDetailLpn(dataBase, tran, receiptID, whID);

                    // The detail lines are loaded into the receipt object so the loop below can
                    // walk them. They are read inside the transaction, after any earlier LPN rows
                    // were deleted.
                    newReceiptInfo.ReceiptDetailInfos = receiptDetailDA.GetReceiptDetailListByID(dataBase, tran, receiptID, dataBaseID[0], pubParasInfo);

                    // Read outside the transaction on every call. The value decides, in
                    // PalletizingConversion, whether LPN IDs come from the numbering service or
                    // from iLpn.
                    GlobalSettingInfo globalSettinginfo = globalSettingDA.GetGlobalSettingByID("LPNGenerateType");
                    if (globalSettinginfo != null)
                    {
                        strLPNGenerateType = globalSettinginfo.Value;
                    }

                    //生成整托LPN
                    if (newReceiptInfo.Status.ToUpper() == "NEW" && newReceiptInfo.ReceiptType.ToUpper() != "CASELEVEL")
                    {
                        // Starts at 1 for each receipt and is passed by reference across all
                        // detail lines and unit levels. LPN rows therefore get ReceiptLineID 10,
                        // 20, 30 and so on through the whole receipt.
                        int iLineId = 1;
                        IPackDA iPackDA = DataAccess.CreatePackDA();
                        ISkuDA iSkuDA = DataAccess.CreateSkuDA();
                        foreach (ReceiptDetailInfo ReceiptDetailinfo in newReceiptInfo.ReceiptDetailInfos)
                        {
                            // expectQty is the quantity still to split; each unit level below
                            // replaces it with what PalletizingConversion leaves over.
                            int expectQty = Convert.ToInt32(ReceiptDetailinfo.ExpectedQty);                            
                            PackInfo packInfo = iPackDA.GetPackByID(dataBase, tran, ReceiptDetailinfo.PackID, whID);
                            SkuInfo skuInfo = iSkuDA.GetSkuByID(dataBase, tran, ReceiptDetailinfo.OwnerID,ReceiptDetailinfo.SkuID, whID);
                            // Levels run from largest to smallest: pallet (Uom4), case (Uom3),
                            // inner pack (Uom2), then single unit (Uom1). A level is used only
                            // when its IsInLabel flag is Y, its size is positive, and the
                            // remaining quantity covers at least one full unit.
                            if (packInfo.IsInLabelUom4 == "Y")
                            {
                                // The pallet check compares against the line's full ExpectedQty,
                                // since nothing has been split yet. For example, ExpectedQty 130
                                // with Pallet 50 writes 2 pallet LPNs and leaves 30.
                                if (Convert.ToInt32(packInfo.Pallet) > 0 && Convert.ToInt32(packInfo.Pallet) <= Convert.ToInt32(ReceiptDetailinfo.ExpectedQty))
                                {
                                    expectQty = PalletizingConversion(dataBase, tran, Convert.ToInt32(ReceiptDetailinfo.ExpectedQty), Convert.ToInt32(packInfo.Pallet),
                                        packInfo.PackUom4, ReceiptDetailinfo, packInfo, false, skuInfo, ref iLineId);                                  
                                }
                            }

                            if (packInfo.IsInLabelUom3 == "Y")
                            {
                                if (Convert.ToInt32(packInfo.CaseCnt) > 0)
                                {
                                    // Continuing the example with CaseCnt 12: the remaining 30
                                    // covers two cases, so 2 case LPNs are written and 6 is left.
                                    if (expectQty > 0 && expectQty >= Convert.ToInt32(packInfo.CaseCnt))
                                    {
                                        expectQty = PalletizingConversion(dataBase, tran, expectQty, Convert.ToInt32(packInfo.CaseCnt),
                                            packInfo.PackUom3, ReceiptDetailinfo, packInfo, false, skuInfo, ref iLineId);
                                    }
                                }
                            }

                            if (packInfo.IsInLabelUom2 == "Y")
                            {
                                if (Convert.ToInt32(packInfo.InnerPack) > 0)
                                {
                                    if (expectQty > 0 && expectQty >= Convert.ToInt32(packInfo.InnerPack))
                                    {
                                        expectQty = PalletizingConversion(dataBase, tran, expectQty, Convert.ToInt32(packInfo.InnerPack),
                                            packInfo.PackUom2, ReceiptDetailinfo, packInfo, false, skuInfo, ref iLineId);
                                    }
                                }
                            }

                            // The else branch runs only when unit level 1 is not labelled. Any
                            // positive remainder then goes to PalletizingConversion with size 1
                            // and isBaseUom true, so the 6 left in the example becomes a single
                            // row rather than six.
                            if (packInfo.IsInLabelUom1 == "Y")
                            {
                                if (Convert.ToInt32(packInfo.Qty) > 0)
                                {
                                    if (expectQty > 0 && expectQty >= Convert.ToInt32(packInfo.Qty))
                                    {
                                        expectQty = PalletizingConversion(dataBase, tran, expectQty, Convert.ToInt32(packInfo.Qty),
                                            packInfo.PackUom1, ReceiptDetailinfo, packInfo, false, skuInfo, ref iLineId);
                                    }
                                }
                            }
                            else
                            {
                                if (expectQty > 0)
                                {
                                    expectQty = PalletizingConversion(dataBase, tran, expectQty, 1,
                                        packInfo.PackUom1, ReceiptDetailinfo, packInfo, true, skuInfo, ref iLineId);
                                }
                            }
                        }
                    }
                }
                else
                {
                    return receiptID + PublicMethod.GetInstance().GetGlobalMsgResource("F4200_018", pubParasInfo.UserLanguage);
                }

                // The flag is set and the receipt saved whenever the receipt exists, including
                // when its status or type meant no LPN rows were generated.
                newReceiptInfo.IsPalletized = "Y";
                receiptDA.UpdateReceipt(dataBase, tran, newReceiptInfo, dataBaseID[0]);
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                auditDataBLL.InsertAuditData<ReceiptInfo>(dataBase, tran, oldReceiptInfo, newReceiptInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT", dataBaseID);
                List<ReceiptDetailLpnInfo> listInfo = null;
                if (listInfo != null && listInfo.Count > 0)
                {
                    for (int i = 0; i < listInfo.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<ReceiptDetailLpnInfo>(dataBase, tran, listInfo[i], null, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID);
                    }
                }

                // Committing here makes the LPN rows, their audit rows and the flag change visible
                // together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataLayer);
            }
            finally
            {
                connection.Close();
            }

            return receiptID + PublicMethod.GetInstance().GetGlobalMsgResource("F4200_019", pubParasInfo.UserLanguage);
        }

        /// <summary>
        /// Writes LPN rows for as many whole units of size conversionQty as expectQty holds, and
        /// returns the quantity left over. With isBaseUom false, each unit gets its own row; with
        /// true, all units go into one row. Callers pass only a positive conversionQty, and the
        /// division on the next line sits outside the try.
        /// </summary>
        private int PalletizingConversion(DataBase dataBase, DbTransaction tran, int expectQty, int conversionQty,
                    string unit, ReceiptDetailInfo receiptDetailinfo, PackInfo packInfo, bool isBaseUom, SkuInfo skuInfo, ref int lineID)
        {
            // Integer division, so 30 / 12 gives 2.
            int remainExpectQty = Convert.ToInt32(expectQty / conversionQty);
            try
            {
                if (remainExpectQty > 0)
                {
                    InboundHelper inboundHelper = new InboundHelper();

                    // The copy starts with the line's full cube and weights, which are kept here
                    // as the totals to share out.
                    ReceiptDetailLpnInfo lpnInfo = ConvertToLpnInfo(receiptDetailinfo);
                    double oldCube = lpnInfo.Cube;
                    double oldGrossWgt = lpnInfo.GrossWgt;
                    double oldNetWgt = lpnInfo.NetWgt;

                    if (isBaseUom)
                    {
                        // lineID is passed by reference, so incrementing it below carries the next
                        // number back to ExecutePalletizing.
                        lpnInfo.ReceiptLineID = lineID * 10;
                        lpnInfo.UomID = unit;
                        // The whole count goes into one row; ExchangeUom converts remainExpectQty
                        // of this unit in mode "W".
                        lpnInfo.ExpectedQty = inboundHelper.ExchangeUom(packInfo, unit, remainExpectQty, "W");
                        if (expectQty > 0)
                        {
                            // Cube and weights are split in proportion: the line total divided by
                            // the line's expected quantity, times this LPN's quantity. For example, a cube of 50 over
                            // 50 units gives 12 for a case of 12. The divisor is the original line
                            // quantity, not the remainder passed in.
                            lpnInfo.Cube = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldCube / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                            lpnInfo.GrossWgt = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldGrossWgt / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                            lpnInfo.NetWgt = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldNetWgt / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                        }
                        else
                        {
                            lpnInfo.Cube = 0;
                            lpnInfo.GrossWgt = 0;
                            lpnInfo.NetWgt = 0;
                        }
                        // This branch runs when the setting is null, empty or not E-COMMERCE;
                        // E-COMMERCE leads to the local counter.
                        if (string.IsNullOrEmpty(strLPNGenerateType) || strLPNGenerateType.ToUpper() != "E-COMMERCE")
                        {
                            lpnInfo.LpnID = commonMethod.GenNextNumStr(dataBase, tran, "LPN", dataBaseID[0]);
                        }
                        else
                        {
                            iLpn++;
                            // Pads one-digit values to two characters: 1 becomes "01", 9 becomes
                            // "09", and 10 stays "10".
                            lpnInfo.LpnID = iLpn <= 9 ? ("0" + iLpn).ToString() : iLpn.ToString(); ;
                        }
                        receiptLpn.InsertReceiptDetailLpn(dataBase, tran, lpnInfo, dataBaseID[0]);
                        //添加审计数据
                        AuditDataBLL auditBLL = new AuditDataBLL();
                        auditBLL.InsertAuditData<ReceiptDetailLpnInfo>(dataBase, tran, null, lpnInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID);
                        lineID++;
                    }
                    else
                    {
                        // Writes one row per unit. The same lpnInfo object is changed and inserted
                        // again on each pass, so only ReceiptLineID, quantity, cube, weights and
                        // LpnID differ between the rows.
                        for (int i = 0; remainExpectQty > i; i++)
                        {
                            lpnInfo.ReceiptLineID = lineID * 10;
                            lpnInfo.UomID = unit;
                            // Each row holds one unit of this level, converted by ExchangeUom in
                            // mode "W".
                            lpnInfo.ExpectedQty = inboundHelper.ExchangeUom(packInfo, unit, 1, "W");
                            if (expectQty > 0)
                            {
                                lpnInfo.Cube = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldCube / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                                lpnInfo.GrossWgt = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldGrossWgt / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                                lpnInfo.NetWgt = Convert.ToSingle(lpnInfo.ExpectedQty) * (oldNetWgt / Convert.ToDouble(receiptDetailinfo.ExpectedQty));
                            }
                            else
                            {
                                lpnInfo.Cube = 0;
                                lpnInfo.GrossWgt = 0;
                                lpnInfo.NetWgt = 0;
                            }
                            if (string.IsNullOrEmpty(strLPNGenerateType) || strLPNGenerateType.ToUpper() != "E-COMMERCE")
                            {
                                // GenNextNumStr is called with the open transaction, so each row
                                // draws its own LPN number within it.
                                lpnInfo.LpnID = commonMethod.GenNextNumStr(dataBase, tran, "LPN", dataBaseID[0]);
                            }
                            else
                            {
                                iLpn++;
                                lpnInfo.LpnID = iLpn <= 9 ? ("0" + iLpn).ToString() : iLpn.ToString(); ;
                            }
                            receiptLpn.InsertReceiptDetailLpn(dataBase, tran, lpnInfo, dataBaseID[0]);
                            //添加审计数据
                            AuditDataBLL auditBLL = new AuditDataBLL();
                            auditBLL.InsertAuditData<ReceiptDetailLpnInfo>(dataBase, tran, null, lpnInfo, AuditAction.Update, pubParasInfo.UserID, "RECEIPT_DETAIL_LPN", dataBaseID);
                            lineID++;
                        }
                    }

                    // The leftover after the whole units, for example 130 - 2 * 50 gives 30.
                    remainExpectQty = expectQty - remainExpectQty * conversionQty;
                }
                else
                {
                    // No whole unit fits, so nothing is written and the input quantity comes back
                    // unchanged.
                    remainExpectQty = expectQty;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DataLayer);
            }
            return remainExpectQty;
        }

        /// <summary>
        /// Copies the listed fields of the detail line into a new LPN row. ReceiptLineID, UomID,
        /// ExpectedQty, cube, weights and LpnID are then overwritten by PalletizingConversion, and
        /// dimensions, weights, the other units and the price are cast to double explicitly.
        /// </summary>
        private ReceiptDetailLpnInfo ConvertToLpnInfo(ReceiptDetailInfo receiptDetailinfo)
        {
            ReceiptDetailLpnInfo lpnInfo = new ReceiptDetailLpnInfo
            {
                WhID = receiptDetailinfo.WhID,
                ReceiptID = receiptDetailinfo.ReceiptID,
                ReceiptLineID = receiptDetailinfo.ReceiptLineID,
                ExternReceiptID = receiptDetailinfo.ExternReceiptID,
                ExternLineID = receiptDetailinfo.ExternLineID,
                OwnerID = receiptDetailinfo.OwnerID,
                PoID = receiptDetailinfo.PoID,
                PoLineID = receiptDetailinfo.PoLineID,
                TariffID = receiptDetailinfo.TariffID,
                SkuID = receiptDetailinfo.SkuID,
                AltSkuID = receiptDetailinfo.AltSkuID,
                CaseID = receiptDetailinfo.CaseID,
                Status = receiptDetailinfo.Status,
                ReceivedDate = receiptDetailinfo.ReceivedDate,
                ExpectedQty = receiptDetailinfo.ExpectedQty,
                AdjustedQty = receiptDetailinfo.AdjustedQty,
                ReceivedQty = receiptDetailinfo.ReceivedQty,
                RejectedQty = receiptDetailinfo.RejectedQty,
                UomID = receiptDetailinfo.UomID,
                PackID = receiptDetailinfo.PackID,
                ToLoc = receiptDetailinfo.ToLoc,
                ToLot = receiptDetailinfo.ToLot,
                ToLpnID = receiptDetailinfo.ToLpnID,
                ConditionCode = receiptDetailinfo.ConditionCode,
                ReceiptLot = receiptDetailinfo.ReceiptLot,
                CaseCnt = receiptDetailinfo.CaseCnt,
                InnerPack = receiptDetailinfo.InnerPack,
                Pallet = receiptDetailinfo.Pallet,
                Cube = (double)receiptDetailinfo.Cube,
                GrossWgt = (double)receiptDetailinfo.GrossWgt,
                NetWgt = (double)receiptDetailinfo.NetWgt,
                Length = (double)receiptDetailinfo.Length,
                Width = (double)receiptDetailinfo.Width,
                Height = (double)receiptDetailinfo.Height,
                OtherUnit1 = (double)receiptDetailinfo.OtherUnit1,
                OtherUnit2 = (double)receiptDetailinfo.OtherUnit2,
                UnitPrice = (double)receiptDetailinfo.UnitPrice,
                EffectiveDate = receiptDetailinfo.EffectiveDate,
                Udf1 = receiptDetailinfo.Udf1,
                Udf2 = receiptDetailinfo.Udf2,
                Udf3 = receiptDetailinfo.Udf3,
                Udf4 = receiptDetailinfo.Udf4,
                Udf5 = receiptDetailinfo.Udf5,
                Udf6 = receiptDetailinfo.Udf6,
                Udf7 = receiptDetailinfo.Udf7,
                Udf8 = receiptDetailinfo.Udf8,
                Udf9 = receiptDetailinfo.Udf9,
                Udf10 = receiptDetailinfo.Udf10,
                ReasonCode = receiptDetailinfo.ReasonCode,
                PalletID = receiptDetailinfo.PalletID,
                Type = receiptDetailinfo.Type,
                ReturnType = receiptDetailinfo.ReturnType,
                ReturnReason = receiptDetailinfo.ReturnReason,
                DispositionType = receiptDetailinfo.DispositionType,
                DispositionCode = receiptDetailinfo.DispositionCode,
                ReturnCondition = receiptDetailinfo.ReturnCondition,
                QcRequired = receiptDetailinfo.QcRequired,
                QcInspectedQty = receiptDetailinfo.QcInspectedQty,
                QcRejectedQty = receiptDetailinfo.QcRejectedQty,
                QcRejReason = receiptDetailinfo.QcRejReason,
                QcStatus = receiptDetailinfo.QcStatus,
                QcUser = receiptDetailinfo.QcUser,
                QcAutoAdjust = receiptDetailinfo.QcAutoAdjust,
                Rma = receiptDetailinfo.Rma,
                VendorID = receiptDetailinfo.VendorID,
                VendorName = receiptDetailinfo.VendorName,
                MatchLottable = receiptDetailinfo.MatchLottable,
                CrossDockID = receiptDetailinfo.CrossDockID,
                Remark = receiptDetailinfo.Remark,
                CreatedBy = receiptDetailinfo.CreatedBy,
                CreatedDate = receiptDetailinfo.CreatedDate,
                UpdatedBy = receiptDetailinfo.UpdatedBy,
                UpdatedDate = receiptDetailinfo.UpdatedDate
            };
            return lpnInfo;
        }
        
        /// <summary>
        /// 根据查询实体统计五节收货历史信息
        /// </summary>
        /// <param name="receiptHistoryQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetReceiptHistoryByPagerQueryEntity(ReceiptHistoryQueryEntity receiptHistoryQueryEntity)
        {
            // An empty warehouse list is passed; the query is scoped by dataBaseID[0] and
            // pubParasInfo.
            List<string> wareHouses = new List<string>();
            DataSet ds = null;
            InboundHelper inboundHelper = new InboundHelper();
            // Caches packs by PACK_ID, so each pack is fetched once per call however many rows
            // share it.
            Dictionary<string, PackInfo> dir = new Dictionary<string, PackInfo>();
            ds = receiptLpn.GetReceiptHistoryByPagerQueryList(wareHouses, receiptHistoryQueryEntity, dataBaseID[0], pubParasInfo);
            // Only the third table is converted. With fewer than three tables, or a null result,
            // the DataSet is returned as the data layer gave it.
            if (ds != null && ds.Tables.Count > 2)
            {
                //获取pack对象加入字典
                for (int i = 0; i < ds.Tables[2].Rows.Count; i++)
                {
                    PackInfo packInfo = null;
                    if (dir.ContainsKey(ds.Tables[2].Rows[i]["PACK_ID"].ToString()))
                    {
                        packInfo = dir[ds.Tables[2].Rows[i]["PACK_ID"].ToString()];
                    }
                    else
                    {
                        packInfo = packDA.GetPackByID(ds.Tables[2].Rows[i]["PACK_ID"].ToString(), dataBaseID[0]);
                        dir.Add(ds.Tables[2].Rows[i]["PACK_ID"].ToString(), packInfo);
                    }
                    // Four quantity columns are rewritten in place by ExchangeUom in mode "R",
                    // using the row's UOM_ID and its pack.
                    ds.Tables[2].Rows[i]["RECEIVED_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(),
                                                               Convert.ToDecimal(ds.Tables[2].Rows[i]["RECEIVED_QTY"]), "R");
                    ds.Tables[2].Rows[i]["COMPLETED_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(),
                                                               Convert.ToDecimal(ds.Tables[2].Rows[i]["COMPLETED_QTY"]), "R");
                    ds.Tables[2].Rows[i]["REMAIN_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(),
                                                               Convert.ToDecimal(ds.Tables[2].Rows[i]["REMAIN_QTY"]), "R");
                    ds.Tables[2].Rows[i]["ALLOCATED_QTY"] = inboundHelper.ExchangeUom(packInfo, ds.Tables[2].Rows[i]["UOM_ID"].ToString(),
                                                               Convert.ToDecimal(ds.Tables[2].Rows[i]["ALLOCATED_QTY"]), "R");
                }
            }            
            return ds;
        }
    }
}
