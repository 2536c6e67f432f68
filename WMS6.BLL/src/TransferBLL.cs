/*
 * Creates inventory transfer orders and carries out the inventory moves they describe, for one
 * warehouse database. Inserting an order checks the source and target owners, takes the next
 * transfer number and writes the header with its audit. The batch variant also writes each detail,
 * resolving its target lot and enforcing LPN uniqueness when the system setting asks for it.
 * Executing an order confirms the chosen details and recomputes the header status. For each
 * confirmed detail it then updates the lot-location-LPN, SKU-location, LPN and lot records through
 * InventoryMgtBLL and writes two move records. Every write runs on one transaction.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 库存转移
    /// </summary>
    public class TransferBLL
    {
        //转移单表
        private static readonly ITransferDA transferDA = DataAccess.CreateTransferDA();

        //转移单明细表
        private static readonly ITransferDetailDA transferDetailDA = DataAccess.CreateTransferDetailDA();

        //公用数据库
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        //货主表
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();

        //系统配置表
        private static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();

        //lpn表
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();

        //当前仓库对应的数据库ID
        List<string> dataBaseID;

        /// <summary>
        /// 页面上公共参数对象
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 无参数构造
        /// </summary>
        public TransferBLL() { }

        /// <summary>
        /// Raises alert C002 for an empty warehouse and C001 when it maps to no database IDs. This
        /// overload leaves pubParasInfo null, yet the insert and execute methods read it for the
        /// user ID and language.
        /// </summary>
        public TransferBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002);
            }
        }

        public TransferBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // Kept only after a successful lookup, after which the field refers to the
                    // caller's object.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.C002, tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 根据查询条件获取转移单集合
        /// </summary>
        /// <param name="transferQuery"></param>
        /// <returns></returns>
        public DataSet GetInvTransferInfoByQueryEntity(TransferQueryEntity transferQuery)
        {
            // Each non-empty filter adds a column name followed directly by the caller's value,
            // with no operator or quoting added here. The query entity is passed to the data layer
            // as well.
            List<string> queryConditionList = new List<string>();

            if (!string.IsNullOrEmpty(transferQuery.TransferID))
            {
                queryConditionList.Add(" TRANSFER_ID " + transferQuery.TransferID);
            }

            if (!string.IsNullOrEmpty(transferQuery.Status))
            {
                queryConditionList.Add(" STATUS " + transferQuery.Status);
            }

            if (!string.IsNullOrEmpty(transferQuery.TransferType))
            {
                queryConditionList.Add(" TRANSFER_TYPE " + transferQuery.TransferType);
            }


            DataSet queryResult = transferDA.GetTransferByQueryList(queryConditionList, transferQuery, dataBaseID[0]);


            return queryResult;
        }

        /// <summary>
        /// 根据转移单号获取转移单对象
        /// </summary>
        /// <param name="transferID"></param>
        /// <returns></returns>
        public TransferInfo GetTransferInfoByID(string transferID)
        {
            TransferInfo transferInfo = transferDA.GetTransferByID(transferID,dataBaseID[0]);

            // Detail lines are loaded only when the header exists, so an unknown transfer ID
            // returns null.
            if (transferInfo != null)
            {
                transferInfo.TransferDetailInfos = transferDetailDA.GetTransferDetailListByID(transferID, dataBaseID[0]);
            }

            return transferInfo;
        }

        /// <summary>
        /// 插入执行转移单
        /// </summary>
        /// <param name="transferInfo"></param>
        /// <returns></returns>
        public string InsertTransferInfo(TransferInfo transferInfo)
        {

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string transferID = string.Empty;

            try
            {
                //检查货主A是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.FromOwnerID, dataBaseID[0]))
                {

                    //货主A不存在
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_001, pubParasInfo.UserLanguage, new List<string> { transferInfo.FromOwnerID });
                }
                else
                {
                    //检查货主A在该用户分配的权限范围内
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.FromOwnerID))
                    {

                        //货主A不在权限范围内
                        PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_002, pubParasInfo.UserLanguage, new List<string> { transferInfo.FromOwnerID });
                    }

                }

                //检查货主B是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.ToOwnerID, dataBaseID[0]))
                {
                    //货主B不存在
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_003, pubParasInfo.UserLanguage, new List<string> { transferInfo.ToOwnerID });

                  
                }
                else
                {
                    //检查货主B在该用户分配的权限范围内
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.ToOwnerID))
                    {

                        //货主B不在权限范围内
                        PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_004, pubParasInfo.UserLanguage, new List<string> { transferInfo.ToOwnerID });
                    }
                }

                // The owner checks above only call ShowAlertMessage. They raise F5300_001 or
                // F5300_003 when CheckTradePartnerIDUnique returns false, and F5300_002 or
                // F5300_004 when the user is not authorized for that owner. Nothing in this method
                // returns or throws after them. The transfer number is then drawn on the open
                // transaction from the sequence keyed by GRAPHIC_MENU_CODE.TRANSFER.
                transferInfo.TransferID = commonMethod.GenNextNumStr(db, tran, PublicConstant.GRAPHIC_MENU_CODE.TRANSFER, dataBaseID[0]);
                transferInfo.UpdatedBy = transferInfo.CreatedBy;
                transferInfo.CreatedDate = System.DateTime.Now;
                transferInfo.UpdatedDate = System.DateTime.Now;

                // The ID is returned only when the header row was inserted, and its audit entry
                // shares the transaction.
                if (transferDA.InsertTransfer(db, tran, transferInfo, dataBaseID[0]) > 0)
                {
                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<TransferInfo>(db, tran, null, transferInfo, AuditAction.Insert, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.TRANSFER, dataBaseID[0]);

                    transferID = transferInfo.TransferID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return transferID;

        }

        /// <summary>
        /// 执行库存转移
        /// </summary>
        /// <param name="transferID">转移单号</param>
        /// <param name="lineID">转移单明细行号集合</param>
        /// <param name="updatedBy"></param>
        /// <returns></returns>
        public string ExecuteInvTransfer(string transferID, List<string> lineID, string updatedBy)
        {
            // Collects a comma list of the line IDs that were actually moved.
            string successData = string.Empty;

            string tempWH = dataBaseID[0];

            //step 1： 开启事务
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();


            try
            {
                //step 2:取出需要进行库存转移的记录
                List<TransferDetailInfo> transferDetailInfos = transferDetailDA.GetTransferDetailListByID(db, tran, transferID, tempWH);

                // Holds only the details chosen by lineID, and only these get inventory moves. The
                // full list is still used to work out the header status.
                List<TransferDetailInfo> transferDetailInfos_Fact = new List<TransferDetailInfo>();  //将要执行库存操作的集合


                //step 3:更新转移单明细为【已确认】状态，并且设置真正需要库存转移的记录
                for (int i = 0; i < transferDetailInfos.Count; i++)
                {
                    for (int j = 0; j < lineID.Count; j++)
                    {

                        // Line IDs are compared as strings. The break means each detail is matched
                        // at most once, and lineID entries that match no detail are ignored. With
                        // details 1, 2 and 3 and lineID ["1","3"], details 1 and 3 are confirmed
                        // and moved.
                        if (transferDetailInfos[i].LineID.ToString() == lineID[j])
                        {
                            // The in-memory status is changed too, so GetTransferInfoStatus sees
                            // the lines just confirmed together with any that were already
                            // confirmed when loaded.
                            transferDetailInfos[i].Status = TransferStatus.Confirmed;  //【已确认】

                            transferDetailDA.ChangeTransferDetailStatus(db, tran, transferID, lineID[j], TransferStatus.Confirmed, updatedBy, tempWH);

                            transferDetailInfos_Fact.Add(transferDetailInfos[i]);

                            break;
                        }
                    }
                }

                //step 4:更新转移单的状态：判断是否转移单其中的明细全部【已确认】，如果则将此转移单更新为【已确认】

                //获取新的转移单状态
                string newTransferInfoStatus = GetTransferInfoStatus(transferDetailInfos);
                //更新转移单状态
                transferDA.ChangeTransferStatus(db, tran, transferID, newTransferInfoStatus, updatedBy, tempWH);

                // The header is read again after its status change on the same transaction. Its
                // TransferDate becomes the MoveDate of both move records.
                TransferInfo transferInfo_Acutal = transferDA.GetTransferByID(db, tran, transferID, tempWH);

                //step 4:遍历需要操作的转移单明细，完成库存转移
                InventoryMgtBLL inventoryMgt = new InventoryMgtBLL(pubParasInfo);

                // For each confirmed detail, the four inventory updates run in this order on the
                // shared transaction, and then two move records are written. A failure at any step
                // rolls back every detail, along with the status changes made above.
                for (int i = 0; i < transferDetailInfos_Fact.Count; i++)
                {
                    //1).更新inv_lot_loc_lpn表  原仓库格-1，目标仓库格+1

                    //本参数包含库存转移时的所有需要变化的数据
                    InvMovesInfo invMovesInfo = new InvMovesInfo(
                                                                           transferDetailInfos_Fact[i].FromOwnerID,
                                                                           transferDetailInfos_Fact[i].FromSkuID,
                                                                           transferDetailInfos_Fact[i].FromLot,
                                                                           transferDetailInfos_Fact[i].FromLoc,
                                                                           transferDetailInfos_Fact[i].FromLpnID,
                                                                           transferDetailInfos_Fact[i].ToOwnerID,
                                                                           transferDetailInfos_Fact[i].ToSkuID,
                                                                           transferDetailInfos_Fact[i].ToLot,
                                                                           transferDetailInfos_Fact[i].ToLoc,
                                                                           transferDetailInfos_Fact[i].ToLpnID,
                                                                           transferDetailInfos_Fact[i].ToQty,
                                                                           transferDetailInfos_Fact[i].ToPackID,
                                                                           transferDetailInfos_Fact[i].ToUomID,
                                                                           transferDetailInfos_Fact[i].FromQty,
                                                                           transferDetailInfos_Fact[i].FromPackID,
                                                                           transferDetailInfos_Fact[i].FromUomID,
                                                                           updatedBy,
                                                                           transferDetailInfos[i].TransferID,
                                                                           transferDetailInfos_Fact[i].LineID);
                                                                           
                                                                            

                       // The arguments above pass, in order: the source owner, SKU, lot, location
                       // and LPN; the target ones; the target quantity, pack and unit; the source
                       // quantity, pack and unit; then the user, the transfer ID and the line ID.
                       inventoryMgt.UpdateInvLotLocLpn4Moves(db, tran, invMovesInfo, InvMoveType.Transfer, tempWH);



                    //2).更新 inv_sku_loc 库存货品格表
                      inventoryMgt.UpdateInvSkuLoc4Moves(db, tran, invMovesInfo, InvMoveType.Transfer, tempWH);



                    //3).更新lpn表信息
                    inventoryMgt.UpdateLpn4Moves(db, tran, invMovesInfo, tempWH);


                     //4).更新 inv_lot 库存批次属性表
                     inventoryMgt.UpdateInvLot4Moves(db, tran, invMovesInfo, InvMoveType.Transfer,tempWH);


                    //5).插入--库存移动记录表
                     //原库存
                    invMovesInfo.MoveDate = transferInfo_Acutal.TransferDate;
                    // The first move record is written with source type TransferDetailAdd.
                    inventoryMgt.InsertInvMovesTrans(db, tran, invMovesInfo, TransSourceType.TransferDetailAdd, tempWH);

                    //目标库存
                    InvMovesInfo invMovesInfo_ToUpdate = new InvMovesInfo(
                                                                                                         "",
                                                                                                         "",
                                                                                                         "",
                                                                                                         transferDetailInfos_Fact[i].FromLoc,
                                                                                                          transferDetailInfos_Fact[i].FromLpnID,
                                                                                                         transferDetailInfos_Fact[i].FromOwnerID,
                                                                                                         transferDetailInfos_Fact[i].FromSkuID,
                                                                                                         transferDetailInfos_Fact[i].FromLot,
                                                                                                         transferDetailInfos_Fact[i].FromLoc,
                                                                                                         transferDetailInfos_Fact[i].FromLpnID,
                                                                                                         transferDetailInfos_Fact[i].FromQty * (-1),
                                                                                                         transferDetailInfos_Fact[i].FromPackID,
                                                                                                         transferDetailInfos_Fact[i].FromUomID,
                                                                                                         transferDetailInfos_Fact[i].FromQty,
                                                                                                         transferDetailInfos_Fact[i].FromPackID,
                                                                                                         transferDetailInfos_Fact[i].FromUomID,
                                                                                                         updatedBy,
                                                                                                         transferDetailInfos_Fact[i].TransferID,
                                                                                                         transferDetailInfos_Fact[i].LineID);

                    // The second record passes blank owner, SKU and lot where the first passes the
                    // source owner, SKU and lot. It passes the source values where the first
                    // passes the target ones, and the negated source quantity in the
                    // target-quantity slot, so a FromQty of 5 gives -5. It takes the same move
                    // date.
                    invMovesInfo_ToUpdate.MoveDate = transferInfo_Acutal.TransferDate;

                    // Written with source type TransferDetailUpdate, right after the first record
                    // for the same line.
                    inventoryMgt.InsertInvMovesTrans(db, tran, invMovesInfo_ToUpdate, TransSourceType.TransferDetailUpdate, tempWH);



                    successData = successData + transferDetailInfos_Fact[i].LineID.ToString() + ",";
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return successData.Length > 0 ? successData.Substring(0, successData.Length - 1) : successData;
        }

        /// <summary>
        /// 获取转移单的状态
        /// </summary>
        /// <param name="transferDetailInfos"></param>
        /// <returns></returns>
        private string GetTransferInfoStatus(List<TransferDetailInfo> transferDetailInfos)
        {
            // The header becomes Confirmed only when every detail is Confirmed, and New otherwise.
            // With 3 details of which 2 are confirmed, confirmedCount is 2, not 3, so the result
            // is New. An empty list gives 0 == 0 and therefore Confirmed.
            string transferInfoStatus = string.Empty;

            int confirmedCount = 0;


            for (int i = 0; i < transferDetailInfos.Count; i++)
            {
                if (transferDetailInfos[i].Status == TransferStatus.Confirmed)
                {
                    confirmedCount++;
                }
            }

            if (confirmedCount == transferDetailInfos.Count)
            {
                //转移单下面记录全部已确认

                transferInfoStatus = TransferStatus.Confirmed;
            }
            else
            {
                //转移单下面部分记录已确认

                transferInfoStatus = TransferStatus.New;
            }

            return transferInfoStatus;
        }

        /// <summary>
        /// 批量插入执行转移单
        /// </summary>
        /// <param name="transferInfo"></param>
        /// <returns></returns>
        public string BatchInsertInvTransfer(TransferInfo transferInfo)
        {

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string transferID = string.Empty;

            try
            {
                //检查货主A是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.FromOwnerID, dataBaseID[0]))
                {
                    //货主A不存在
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_001, pubParasInfo.UserLanguage, new List<string> { transferInfo.FromOwnerID });
                }
                else
                {
                    //检查货主A在该用户分配的权限范围内
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.FromOwnerID))
                    {
                        //货主A不在权限范围内
                        PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_002, pubParasInfo.UserLanguage, new List<string> { transferInfo.FromOwnerID });
                    }

                }

                //检查货主B是否存在
                if (!ownerDA.CheckTradePartnerIDUnique(transferInfo.ToOwnerID, dataBaseID[0]))
                {
                    //货主B不存在
                    PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_003, pubParasInfo.UserLanguage, new List<string> { transferInfo.ToOwnerID });

                }
                else
                {
                    //检查货主B在该用户分配的权限范围内
                    if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, transferInfo.ToOwnerID))
                    {

                        //货主B不在权限范围内
                        PublicMethod.GetInstance().ShowAlertMessage(PublicConstant.ERROR_CODE.F5300_004, pubParasInfo.UserLanguage, new List<string> { transferInfo.ToOwnerID });
                    }
                }


                

                // As in InsertTransferInfo, the owner checks above only raise alerts. The header
                // then gets the next transfer number on this transaction, and each detail below
                // copies it.
                transferInfo.TransferID = commonMethod.GenNextNumStr(db, tran, PublicConstant.GRAPHIC_MENU_CODE.TRANSFER, dataBaseID[0]);
                transferInfo.UpdatedBy = transferInfo.CreatedBy;
                transferInfo.CreatedDate = System.DateTime.Now;
                transferInfo.UpdatedDate = System.DateTime.Now;

                // Details are written only when the header insert affected a row. Otherwise
                // nothing else is written, the transaction commits and an empty ID is returned.
                if (transferDA.InsertTransfer(db, tran, transferInfo, dataBaseID[0]) > 0)
                {
                    //审计数据
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<TransferInfo>(db, tran, null, transferInfo, AuditAction.Insert, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.TRANSFER, dataBaseID[0]);


                    //是否允许LPN重复
                    SysSettingInfo sysSettingInfo= sysSettingDA.GetSysSettingByID(db,tran,"LPNWhetherToallowDuplicate", dataBaseID[0],pubParasInfo);


                    // The LPN setting is read once before the loop. The LPN checks apply only when
                    // the setting exists and its value is "N"; a missing setting or any other
                    // value skips them.
                    foreach (TransferDetailInfo info in transferInfo.TransferDetailInfos)
                    {
                        if (sysSettingInfo != null)
                        {
                            if (sysSettingInfo.Value == "N")
                            {
                                // A target LPN for which CheckLpnIDUnique returns true throws, and
                                // the rollback in the catch block then undoes the whole batch,
                                // header included.
                                if (lpnDA.CheckLpnIDUnique(db, tran, info.ToLpnID, dataBaseID[0]))
                                {
                                    throw new Exception("LPN已经存在,请重新输入!");
                                }

                                //判断List中是否有重复
                                List<TransferDetailInfo> findTransferList = transferInfo.TransferDetailInfos.FindAll(x => x.ToLpnID == info.ToLpnID);

                                // FindAll always includes the current detail, so a count above 1
                                // means another line in the same batch names the same target LPN.
                                // Two lines with target LPN L1 give a count of 2 and throw.
                                if (findTransferList.Count > 1)
                                {
                                    throw new Exception("LPN已经存在,请重新输入!");

                                }
                            }
                        }




                        // Each detail takes the header's generated transfer ID, and its creator
                        // doubles as the updater.
                        info.TransferID = transferInfo.TransferID;
                        info.UpdatedBy = info.CreatedBy;
                        info.CreatedDate = System.DateTime.Now;
                        info.UpdatedDate = System.DateTime.Now;


                        //检查批次属性

                        InboundHelper inHelper = new InboundHelper();
                        // CheckLotAttributeInfo works from the line's lot attributes, target owner
                        // and target SKU on the open transaction. The lot string it returns is
                        // stored as ToLot before the detail is inserted.
                        string lotAtt = inHelper.CheckLotAttributeInfo(db, tran, info.TransferLotInfo, info.ToOwnerID, info.ToSkuID, dataBaseID[0], info.UpdatedBy);
                        info.ToLot = lotAtt;

                        if (transferDetailDA.InsertTransferDetail(db, tran, info, dataBaseID[0]) > 0)
                        {
                            // Unlike the header audit, this call passes no db or tran.
                            auditData.InsertAuditData<TransferDetailInfo>(null, info, AuditAction.Insert, pubParasInfo.UserID, PublicConstant.GRAPHIC_MENU_CODE.TRANSFER_DETAIL, dataBaseID[0]);

                        }

                    }

                    // The ID is set only after every detail has been processed, so a throw from
                    // any detail returns an empty string.
                    transferID = transferInfo.TransferID;
                }

               
                
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }

            return transferID;

        }

    }
}
