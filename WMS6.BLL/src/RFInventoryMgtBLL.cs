/*
 * Serves the RF inventory move flow. It moves either every LPN in a list or all stock at a
 * location to one target location. The target location is checked first. Each move is then built
 * as an InvMovesInfo that keeps lot, LPN, owner and SKU and changes only the location.
 * InventoryMgtBLL applies it by updating lot/location/LPN balances, then SKU/location balances,
 * then writing a move transaction record. All moves in one call share a single database
 * transaction, so a failure rolls back every move made in that call. A separate method looks up
 * inventory rows for one LPN.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.DBUtility;
using System.Data.SqlClient;
using WMS6.Common;

namespace WMS6.BLL
{
    public class RFInventoryMgtBLL
    {
        /// <summary>
        /// Static and shared; provides the inventory reads by LPN, by location and by condition
        /// string.
        /// </summary>
        private static readonly IInventoryMgtDA InventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        /// <summary>
        /// Used only to confirm that the target location exists before any move.
        /// </summary>
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private List<string> dataBaseID;
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Cached copy of dataBaseID[0], passed to every data and inventory call in the move
        /// methods.
        /// </summary>
        private string whLoginID = string.Empty;
        /// <summary>
        /// Supplies UserID for UpdatedBy and UserLanguage for alert text; set only by the
        /// PubParasInfo constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数

        public RFInventoryMgtBLL()
        { }

        public RFInventoryMgtBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");  //该当前仓库没有设置 数据库登录ID
                }
                // Caches the first database ID so the move methods can use whLoginID directly.
                whLoginID = dataBaseID[0];
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");  //该操作必须选择当前仓库地点！
            }
        }
        
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">pubParasInfo对象</param>
        public RFInventoryMgtBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);  //该当前仓库没有设置 数据库登录ID
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                    // Set only once a database ID list exists, alongside the session values.
                    whLoginID = dataBaseID[0];
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);  //该操作必须选择当前仓库地点！
            }
        }

        #endregion

        #region 库存移动

        /// <summary>
        /// 根据LPN执行移库
        /// </summary>
        /// <param name="lpnList">LPNList</param>
        /// <param name="moveToLoc">移动仓位</param>
        /// <returns>执是否成功</returns>
        public string ExecInvMoveByLpnList(List<string> lpnList, string moveToLoc)
        {
            string errorLog = string.Empty;
            // A null or empty list skips all work, and the method returns "".
            if (lpnList != null && lpnList.Count > 0)
            {
                if (!locationDA.CheckLocationIDUnique(moveToLoc, whLoginID))
                {
                    // The move stops before any data changes when CheckLocationIDUnique returns
                    // false for the target. The text holds three language variants separated by
                    // semicolons and is passed with the user's language.
                    return PublicMethod.GetInstance().RF_ShowAlertMessage ("货位无效; 貨位無效; Stage is invalid", pubParasInfo.UserLanguage);
                }

                InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL(pubParasInfo);
                DataBase database = new DataBase();
                DbConnection SQLConn = database.connection;
                SQLConn.Open();
                // One transaction spans every LPN in the list, so either all the moves found are
                // committed or none are.
                DbTransaction dbTransaction = SQLConn.BeginTransaction();

                InventoryInfo inventoryInfo = null;
                try
                {
                    for (int i = 0; i < lpnList.Count; i++)
                    {
                        // Each LPN is read through the transaction. A null result adds the LPN to
                        // errorLog and the loop goes on with the next one.
                        inventoryInfo = InventoryMgtDA.GetInventoryInfoByLpnID(database, dbTransaction, lpnList[i], whLoginID);
                        if (inventoryInfo != null)
                        {
                            InvMovesInfo invMovesInfo = new InvMovesInfo();
                            invMovesInfo.DocID = "";
                            invMovesInfo.DocLineID = 0;
                            invMovesInfo.FromLoc = inventoryInfo.Loc;
                            invMovesInfo.FromLot = inventoryInfo.Lot;
                            invMovesInfo.FromLpn = inventoryInfo.LpnID;
                            // Movable quantity is on-hand stock minus allocated, archived,
                            // expected, pending-in and picked amounts. For example Qty 100,
                            // AllocatedQty 20, ArchiveQty 0, ExpectedQty 5, PendingMoveIn 10 and
                            // PickedQty 15 give 50. The same figure is set as MoveQty below.
                            invMovesInfo.FromMoveQty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.ArchiveQty - inventoryInfo.ExpectedQty - inventoryInfo.PendingMoveIn - inventoryInfo.PickedQty;
                            invMovesInfo.FromOwnerID = inventoryInfo.OwnerID;
                            invMovesInfo.FromSkuID = inventoryInfo.SkuID;
                            invMovesInfo.MoveQty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.ArchiveQty - inventoryInfo.ExpectedQty - inventoryInfo.PendingMoveIn - inventoryInfo.PickedQty;
                            // Only the location changes; lot, LPN, owner and SKU are copied
                            // unchanged, and the pack and UOM IDs are left empty.
                            invMovesInfo.ToLoc = moveToLoc;
                            invMovesInfo.ToLot = inventoryInfo.Lot;
                            invMovesInfo.ToLpn = inventoryInfo.LpnID;
                            invMovesInfo.ToOwnerID = inventoryInfo.OwnerID;
                            invMovesInfo.ToSkuID = inventoryInfo.SkuID;
                            invMovesInfo.UpdatedBy = pubParasInfo.UserID;
                            invMovesInfo.FromPackID = "";
                            invMovesInfo.FromUomID = "";
                            invMovesInfo.PackID = "";
                            invMovesInfo.UomID = "";
                            // These three calls must share database and dbTransaction so that the
                            // balance updates and the move record commit or roll back together.
                            inventoryMgtBLL.UpdateInvLotLocLpn4Moves(database, dbTransaction, invMovesInfo, InvMoveType.Move, whLoginID);
                            inventoryMgtBLL.UpdateInvSkuLoc4Moves(database, dbTransaction, invMovesInfo, InvMoveType.Move, whLoginID);
                            inventoryMgtBLL.InsertInvMovesTrans(database, dbTransaction, invMovesInfo, TransSourceType.ConsoleMove, whLoginID);
                        }
                        else
                        {
                            // A missing LPN does not stop the loop; it is only reported in the
                            // return value.
                            errorLog = errorLog + lpnList[i] + ",";
                        }
                    }
                    // Commits the moves for every LPN that was found, even when some LPNs were
                    // missing.
                    dbTransaction.Commit();
                }
                catch (Exception ex)
                {
                    // An exception undoes every move in this call and is logged. The return value
                    // still reports only the LPNs that were missing.
                    dbTransaction.Rollback();

                    CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
                }
                finally
                {
                    SQLConn.Close();
                }
            }

            // For example, an errorLog of "L1,L2," returns "LPN: L1,L2" followed by the not-found
            // message in the user's language; an empty errorLog returns "".
            return string.IsNullOrEmpty(errorLog) ? "" : "LPN: " + errorLog.Substring(0, errorLog.Length - 1) + PublicMethod.GetInstance().RF_ShowAlertMessage(" 没有对应的库存记录; 沒有對應的庫存記錄; have not inventory record", pubParasInfo.UserLanguage); //返回错误信息
        }

        /// <summary>
        /// 根据库位执行移库
        /// </summary>
        /// <param name="fromLoc">库位</param>
        /// <param name="toLoc">移动仓位</param>
        /// <returns>执是否成功</returns>
        public string ExecInvMoveByLoc(string fromLoc, string toLoc)
        {
            string result = string.Empty;
            // Both locations are required; otherwise nothing happens and "" is returned.
            if (!string.IsNullOrEmpty(fromLoc) && !string.IsNullOrEmpty(toLoc))
            {
                if (!locationDA.CheckLocationIDUnique(toLoc, whLoginID))
                {
                    // Unlike the LPN method, this raises alert F5050_001 through ShowAlertMessage
                    // instead of returning an RF message.
                    PublicMethod.GetInstance().ShowAlertMessage("F5050_001", pubParasInfo.UserLanguage);
                }

                InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL(pubParasInfo);
                // The stock at fromLoc is read before the connection opens, outside the
                // transaction.
                List<InventoryInfo> inventoryInfoList = InventoryMgtDA.GetInventoryInfoByLoc(fromLoc, whLoginID);
                // With no stock at the location, nothing is moved and "" is returned.
                if (inventoryInfoList != null && inventoryInfoList.Count > 0)
                {
                    DataBase database = new DataBase();
                    DbConnection SQLConn = database.connection;
                    SQLConn.Open();
                    DbTransaction dbTransaction = SQLConn.BeginTransaction();

                    try
                    {
                        // Every inventory record at the location gets its own move, using the same
                        // quantity formula as the LPN path.
                        for (int i = 0; i < inventoryInfoList.Count; i++)
                        {
                            InvMovesInfo invMovesInfo = new InvMovesInfo();
                            invMovesInfo.DocID = "";
                            invMovesInfo.DocLineID = 0;
                            invMovesInfo.FromLoc = inventoryInfoList[i].Loc;
                            invMovesInfo.FromLot = inventoryInfoList[i].Lot;
                            invMovesInfo.FromLpn = inventoryInfoList[i].LpnID;
                            invMovesInfo.FromMoveQty = inventoryInfoList[i].Qty - inventoryInfoList[i].AllocatedQty - inventoryInfoList[i].ArchiveQty - inventoryInfoList[i].ExpectedQty - inventoryInfoList[i].PendingMoveIn - inventoryInfoList[i].PickedQty;
                            invMovesInfo.FromOwnerID = inventoryInfoList[i].OwnerID;
                            invMovesInfo.FromSkuID = inventoryInfoList[i].SkuID;
                            invMovesInfo.MoveQty = inventoryInfoList[i].Qty - inventoryInfoList[i].AllocatedQty - inventoryInfoList[i].ArchiveQty - inventoryInfoList[i].ExpectedQty - inventoryInfoList[i].PendingMoveIn - inventoryInfoList[i].PickedQty;
                            invMovesInfo.ToLoc = toLoc;
                            invMovesInfo.ToLot = inventoryInfoList[i].Lot;
                            invMovesInfo.ToLpn = inventoryInfoList[i].LpnID;
                            invMovesInfo.ToOwnerID = inventoryInfoList[i].OwnerID;
                            invMovesInfo.ToSkuID = inventoryInfoList[i].SkuID;
                            invMovesInfo.UpdatedBy = pubParasInfo.UserID;
                            invMovesInfo.FromPackID = "";
                            invMovesInfo.FromUomID = "";
                            invMovesInfo.PackID = "";
                            invMovesInfo.UomID = "";
                            inventoryMgtBLL.UpdateInvLotLocLpn4Moves(database, dbTransaction, invMovesInfo, InvMoveType.Move, whLoginID);
                            inventoryMgtBLL.UpdateInvSkuLoc4Moves(database, dbTransaction, invMovesInfo, InvMoveType.Move, whLoginID);
                            inventoryMgtBLL.InsertInvMovesTrans(database, dbTransaction, invMovesInfo, TransSourceType.ConsoleMove, whLoginID);
                        }

                        // All records at the location are committed together.
                        dbTransaction.Commit();
                    }
                    catch (Exception ex)
                    {
                        dbTransaction.Rollback();
                        // On failure the exception message becomes the return value; success
                        // returns "".
                        result = ex.Message;

                        CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
                    }
                    finally
                    {
                        SQLConn.Close();
                    }
                }
            }

            return result;

        }

        /// <summary>
        /// 通过LPN获取库存明细信息
        /// </summary>
        /// <param name="type">查询类型</param>
        /// <param name="lpnID">LPN号</param>
        /// <returns>返回查询的数据集合</returns>
        public List<InventoryInfo> GetInventoryListInfoByLpnID(string type, string lpnID)
        {
            string currWhID = dataBaseID[0];
            // Single quotes in the LPN are doubled so the value stays inside the SQL string
            // literal, for example O'1 becomes 'O''1'. A null LPN is treated as empty.
            string queryConditions = " AND ILLL.LPN_ID = '" + (lpnID ?? string.Empty).Replace("'", "''") + "'";
            // The condition is appended to the data layer's query for the first database ID.
            return InventoryMgtDA.GetInventoryInfoByWhere(queryConditions, currWhID);
        }
        #endregion
    }
}
