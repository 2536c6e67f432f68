/*
 * Business layer for orders and their detail lines. A constructor turns the warehouse into
 * database IDs, and only the first ID is used afterward. Queries build a list of column-plus-value
 * filter strings and pass it, with the query entity, to the data layer. GetXordersInfoByID loads
 * the order header and then attaches detail and pick-detail lists. InsertXorders checks the owner,
 * then picks or generates the order ID, and inserts the header and its details in one transaction;
 * update and delete each make a single data-layer call. Writes roll back, log to file and return
 * an empty string on any exception.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using System.Data;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 订单管理
    /// </summary>
    public class XordersBLL
    {
        /// <summary>
        /// Database IDs for the warehouse; this class reads only element 0. It stays null when a
        /// constructor takes an alert branch.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Warehouse name passed to either constructor.
        /// </summary>
        string currentWhName = string.Empty;
        public XordersBLL() { }
        /// <summary>
        /// This form leaves pubParasInfo null; only the PubParasInfo constructor assigns it.
        /// </summary>
        public XordersBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                currentWhName = currentWH;
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
                return;
            }
        }
        /// <summary>
        /// tempPubParasInfo must be non-null. On success the caller's object is kept by reference
        /// and supplies UserID and UserLanguage for writes and alerts.
        /// </summary>
        public XordersBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                currentWhName = tempPubParasInfo.CurrentWH;
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
                return;
            }
        }
        #region 数据层接口实例
        /// <summary>
        /// IXordersDA
        /// </summary>
        private static readonly IXordersDA XordersDA = DataAccess.CreateXordersDA();
        /// <summary>
        /// IXorderDetailDA
        /// </summary>
        private static readonly IXorderDetailDA XorderDetailDA = DataAccess.CreateXorderDetailDA();
        /// <summary>
        /// IXpickDetailDA
        /// </summary>
        private static readonly IXpickDetailDA xpickDetailDA = DataAccess.CreateXpickDetailDA();
        /// <summary>
        /// ICommonMethodDA
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        #endregion
        #region XOrders管理
        /// <summary>
        /// 查询Xorders信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetXordersByQueryEntity(XordersQueryEntity XordersQuery)
        {
            // Each non-empty filter adds column name plus raw value, e.g. PoID "P1" gives " PO_ID
            // P1". With no filters set, an empty list is passed along with the query entity.
            List<string> XordersQueryList = new List<string>();
            if (!string.IsNullOrEmpty(XordersQuery.PoID))
            {
                XordersQueryList.Add(" PO_ID " + XordersQuery.PoID); //采购单号 
            }
            if (!string.IsNullOrEmpty(XordersQuery.OrderID))
            {
                XordersQueryList.Add(" ORDER_ID" + XordersQuery.OrderID); //订单号
            }
            if (!string.IsNullOrEmpty(XordersQuery.OwnerID))
            {
                XordersQueryList.Add(" OWNER_ID" + XordersQuery.OwnerID); //货主ID
            }
            DataSet dt = XordersDA.GetXordersByQueryList(XordersQueryList, XordersQuery, dataBaseID[0]);
            return dt;
        }

        /// <summary>
        /// 查询入库通知单信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetXordersReceiptPurchaseOrderByQueryList(XordersQueryEntity xordersQueryEntity)
        {
            // Same pattern with R.-prefixed columns for the receipt/purchase-order query. The
            // filters here are PoID, ReceiptID and OwnerID.
            List<string> XordersQueryList = new List<string>();
            if (!string.IsNullOrEmpty(xordersQueryEntity.PoID))
            {
                XordersQueryList.Add(" R.PO_ID " + xordersQueryEntity.PoID); //采购单号 
            }
            if (!string.IsNullOrEmpty(xordersQueryEntity.ReceiptID))
            {
                XordersQueryList.Add(" R.RECEIPT_ID" + xordersQueryEntity.ReceiptID); //订单号
            }
            if (!string.IsNullOrEmpty(xordersQueryEntity.OwnerID))
            {
                XordersQueryList.Add(" R.OWNER_ID" + xordersQueryEntity.OwnerID); //货主ID
            }
            DataSet dt = XordersDA.GetXordersReceiptPurchaseOrderByQueryList(XordersQueryList, xordersQueryEntity, dataBaseID[0]);
            return dt;
        }

        /// <summary>
        /// 根据OrderID获取信息
        /// </summary>
        /// <returns></returns>
        public XordersInfo GetXordersInfoByID(string XordersID)
        {
            // Detail and pick-detail lists are loaded only when the header is found; a missing
            // order returns null without further queries.
            XordersInfo xordersInfo = XordersDA.GetXordersByID(XordersID, dataBaseID[0]);
            if (xordersInfo != null)
            {
                xordersInfo.XOrderDetailInfos = XorderDetailDA.GetXorderDetailListByID(XordersID, dataBaseID[0]);
                xordersInfo.XpickDetailInfos = xpickDetailDA.GetXpickDetailListByID(XordersID, dataBaseID[0]);
            }
            return xordersInfo;
        }
        /// <summary>
        /// 新增Xorders
        /// </summary>
        /// <param name="XordersInfo"></param>
        /// <returns></returns>
        public string InsertXorders(XordersInfo XordersInfo)
        {
            // The connection and transaction are opened before try, so failures there propagate
            // uncaught.
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            string result = string.Empty;
            // The first database ID is cached and used for every data call in this method.
            string dateBaseID = dataBaseID[0];
            try
            {
                //判断货主是否存在并有权限修改此货主信息
                IOwnerDA OwnerDA = DataAccess.CreateOwnerDA();
                // CheckTradePartnerIDUnique returning false shows alert F4200_004. Otherwise the
                // user's right to this owner is checked, and F4200_005 is shown when that returns
                // false. Neither check uses the open transaction.
                if (!(OwnerDA.CheckTradePartnerIDUnique(XordersInfo.OwnerID, dateBaseID)))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F4200_004", pubParasInfo.UserLanguage, new List<string>() { XordersInfo.OrderID });
                }
                else
                {
                    if (!(commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, XordersInfo.OwnerID)))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_005", pubParasInfo.UserLanguage, new List<string>() { XordersInfo.OrderID });
                    }
                }

                // A supplied OrderID is kept when CheckXordersIDUnique returns false, and a true
                // result shows F4200_007. An empty OrderID gets a new number from GenNextNumStr
                // with key "XORDERS", inside the transaction.
                if (!string.IsNullOrEmpty(XordersInfo.OrderID))
                {
                    if (XordersDA.CheckXordersIDUnique(dataBase, myTrans, XordersInfo.OrderID, dateBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_007", pubParasInfo.UserLanguage, new List<string>() { XordersInfo.OrderID });
                    }
                    else
                        result = XordersInfo.OrderID;
                }
                else
                    result = commonMethod.GenNextNumStr(dataBase, myTrans, "XORDERS", dateBaseID);

                // The chosen ID is written back onto the header before insert, so the header and
                // the details below share it.
                XordersInfo.OrderID = result;
                if (XordersDA.InsertXorders(dataBase, myTrans, XordersInfo, dateBaseID) > 0)
                {
                    // Details are inserted only after the header insert reports rows. Each gets
                    // the order's ID and the current user as creator and updater. Their individual
                    // insert results are not checked.
                    if (XordersInfo.XOrderDetailInfos != null)
                    {
                        if (XordersInfo.XOrderDetailInfos.Count > 0)
                        {
                            foreach (var detailInfo in XordersInfo.XOrderDetailInfos)
                            {
                                detailInfo.OrderID = result;
                                detailInfo.CreatedBy = pubParasInfo.UserID;
                                detailInfo.UpdatedBy = pubParasInfo.UserID;
                                XorderDetailDA.InsertXorderDetail(dataBase, myTrans, detailInfo, dateBaseID);
                            }
                        }
                    }
                    result = XordersInfo.OrderID;
                }

                // One commit covers the header and every detail row; an exception in any of them
                // rolls back all.
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        /// <summary>
        /// 删除Xorders
        /// </summary>
        /// <returns></returns>
        public string DeleteXorders(List<string> orderID)
        {
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            string result = "";
            try
            {
                // All listed orders go to one data-layer call inside a single transaction.
                if (XordersDA.DeleteXorders(dataBase, myTrans, orderID, dataBaseID[0]) > 0)
                {
                    // On any positive count, every requested ID is added followed by a comma, e.g.
                    // ["O1","O2"] gives "O1,O2,". The trailing comma is kept here.
                    for (int i = 0; orderID.Count > i; i++)
                    {
                        result = result + orderID[i] + ",";
                    }
                }
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);
            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        /// <summary>
        /// 修改Xordres
        /// </summary>
        /// <param name="XordersInfo"></param>
        /// <returns></returns>
        public string UpdateXOrdres(XordersInfo XordersInfo)
        {
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection cnn = dataBase.connection;
            cnn.Open();
            System.Data.Common.DbTransaction myTrans = cnn.BeginTransaction();
            string result = string.Empty;
            try
            {
                // Only the header object is passed, and no audit entry is written. The result is
                // the OrderID only when at least one row changed, and the transaction commits
                // either way.
                if (XordersDA.UpdateXorders(dataBase, myTrans, XordersInfo, dataBaseID[0]) > 0)
                {
                    result = XordersInfo.OrderID;
                }
                myTrans.Commit();

            }
            catch (Exception ex)
            {
                myTrans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.FILE);

            }
            finally
            {
                cnn.Close();
            }

            return result;
        }
        #endregion
    }
}
