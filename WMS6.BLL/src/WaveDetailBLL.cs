/*
 * Business rules for wave detail rows, which place orders, or single order lines, into a wave.
 * Inserting rows marks each order as batched and has WaveBLL recompute the wave status. Deleting
 * rows clears the batch flag on the order or order line and stores a status derived from the
 * wave's rows. Writes that touch several tables open one connection and transaction and pass the
 * same db and trans to every data access call and to WaveBLL, so the wave, order and status
 * changes commit or roll back together. The warehouse database comes from the constructor, as in
 * the other business classes.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;

using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.DALFactory;
using System.Data.SqlClient;
using System.Data.Common;

namespace WMS6.BLL
{
    public class WaveDetailBLL
    {

        /// <summary>
        /// Static data access objects shared by all instances; each call receives the database ID.
        /// </summary>
        private static readonly IWaveDetailDA waveDetailDa = DataAccess.CreateWaveDetailDA();
        private static readonly IWaveDA waveDa = DataAccess.CreateWaveDA();
        private static readonly IOrdersDA orderDa = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Null after the parameterless constructor or a failed lookup, yet every method reads
        /// dataBaseID[0].
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves both dataBaseID and pubParasInfo null, so the data methods need one of the other
        /// constructors.
        /// </summary>
        public WaveDetailBLL() { }
    
        /// <summary>
        /// 对应的仓库
        /// </summary>
        /// <param name="currentWH"></param>
        public WaveDetailBLL(string currentWH)
        {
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

        public WaveDetailBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取行记录
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllWaveDetailInfo()
        {
            return waveDetailDa.GetAllWaveDetail(dataBaseID[0]); 
        }


        /// <summary>
        /// 插入行记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertWaveDetail(WaveDetailInfo obj)
        {
            string returnMessage = string.Empty;
            try
            {
                if (obj != null)
                {
                    DataBase db = new DataBase();
                    DbConnection conn = db.connection;
                    conn.Open();
                    DbTransaction trans = conn.BeginTransaction();

                    try
                    {
                        //检查波次唯一性
                        if (waveDetailDa.CheckWaveDetailIDUnique(db, trans, obj.WaveID, obj.OrderID.ToString(), dataBaseID[0]))
                        {
                            // The uniqueness check runs in the same transaction; a true result
                            // means the wave already holds the order, and alert F7300_002 names
                            // the wave and order IDs.
                            PublicMethod.GetInstance().ShowAlertMessage("F7300_002", pubParasInfo.UserLanguage, new List<string>() { obj.WaveID, obj.OrderID.ToString() });
                        }

                        //插入主表
                        obj.UpdatedBy = obj.CreatedBy;
                        // The timestamps and the updater are set here rather than taken from the
                        // caller.
                        obj.CreatedDate = DateTime.Now;
                        obj.UpdatedDate = DateTime.Now;

                        //wave detail
                        if (waveDetailDa.InsertWaveDetail(db, trans, obj, dataBaseID[0]) > 0)
                        {
                            // The order ID is kept as the result only if the rest of the
                            // transaction completes; the catch below resets it.
                            returnMessage = obj.OrderID.ToString();

                            //Update order batch flag and wave status
                            orderDa.UpdateOrderBatchFlag(db, trans, "Y", obj.OrderID, dataBaseID[0]);
                            // The status update joins this transaction through db and trans, so a
                            // failure there also undoes the detail insert and the batch flag.
                            WaveBLL waveBll = new WaveBLL(pubParasInfo);
                            waveBll.UpdateWaveStatusByOrderID(db, trans, obj.OrderID);

                            // Commit is reached only inside the success branch.
                            trans.Commit();
                        }
                    }
                    catch
                    {
                        // This catch does not log; it returns an empty string. Only errors outside
                        // it, such as opening the connection, reach the outer handler.
                        returnMessage = string.Empty;
                        trans.Rollback();
                    }
                    finally
                    {
                        conn.Close();
                    }
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
                return returnMessage;
            }

            return returnMessage;

        }


        /// <summary>
        /// 修改行记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateWaveDetail(WaveDetailInfo obj)
        {
            string returnMessage = string.Empty;
            try
            {
                // No transaction or audit is used; the row is updated directly and reported as
                // "wave , order", for example "W1 , O5".
                if (waveDetailDa.UpdateWaveDetail(obj, dataBaseID[0]) > 0)
                {
                    returnMessage = obj.WaveID + " , " + obj.OrderID;
                }
                    

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
                return returnMessage;
            }

            return returnMessage;
        }

        /// <summary>
        /// waveID names the wave, and IDS lists the order IDs whose rows are removed from it.
        /// </summary>
        public string DeleteWave(string waveID, List<string> IDS)
        {
            string returnMessage = string.Empty;

            ///执行开始
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            // All rows of the wave are read before the delete, so the loop can still see each
            // removed row's order line.
            try
            {
                // for calculate Order Picking progress
                List<WaveDetailInfo> waveDetailInfoList = waveDetailDa.GetWaveDetailListByID(db, trans, waveID, dataBaseID[0]);
                 // Remove Wave Detail Records
                if (waveDetailDa.DeleteWaveDetail(db, trans, waveID, IDS, dataBaseID[0]) > 0)
                {
                    // The loop runs only when the delete reports rows removed.
                    for (int i = 0; i < waveDetailInfoList.Count; i++)
                    {
                        // Rows for orders not in IDS stay in the wave and are skipped.
                        if (!IDS.Contains(waveDetailInfoList[i].OrderID))
                        {
                            continue;
                        }

                        // An order line ID of 0 marks a row for the whole order, so the flag is
                        // cleared on the order; otherwise it is cleared only on that order line.
                        if(waveDetailInfoList[i].OrderLineID == 0)
                        {
                            orderDa.UpdateOrderBatchFlag(db, trans, "N", waveDetailInfoList[i].OrderID, dataBaseID[0]);
                            returnMessage = returnMessage + waveDetailInfoList[i].OrderID + ",";
                            continue;
                        }

                        //update order qty back
                        orderDetailDA.UpdateOrderDetailBatchFlag(db, trans, "N", waveDetailInfoList[i].OrderID, waveDetailInfoList[i].OrderLineID.ToString(), dataBaseID[0]);

                        // An order with several line rows is listed once per row; for example, two
                        // lines of O5 give "O5,O5,".
                        returnMessage = returnMessage + waveDetailInfoList[i].OrderID + ",";
                    }

                    if (waveDetailInfoList != null && waveDetailInfoList.Count > 0)
                    {
                        WaveBLL waveBll = new WaveBLL(pubParasInfo);
                        // WaveBLL derives the status from the list read before the delete, and it
                        // is stored with the session user, so this path needs pubParasInfo.
                        string waveStatusID = waveBll.GetWaveStatus(waveDetailInfoList);
                        waveDa.UpdateWaveStatus(db, trans, waveID, waveStatusID, pubParasInfo.UserID, dataBaseID[0]);
                    }
                }
                
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
            }
            finally
            {
                conn.Close();
            }

            // Drops the trailing comma; when nothing was removed, or after a rolled-back failure,
            // the result is an empty string.
            return returnMessage.Length > 0 ? returnMessage.Substring(0, returnMessage.Length - 1) : "";
        }

        /// <summary>
        /// Save Wave Via Order Selection
        /// </summary>
        /// <param name="waveDetail"></param>
        /// <param name="Ids"></param>
        /// <param name="Status"></param>
        /// <returns></returns>
        public string SaveWavebyOrderSelection(WaveDetailInfo waveDetail, List<string> Ids, List<string> Status)
        {
           
            // The connection is opened before the try, so a failure here reaches the caller
            // unlogged.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnMessage = string.Empty;
            try
            {
                // Ids and Status are parallel lists: Status[i] is the process status for order
                // Ids[i], so Status needs at least as many entries as Ids.
                for (int i = 0; Ids.Count > i; i++)
                {
                   
                    // info refers to the same object as waveDetail, so each pass overwrites its
                    // OrderID and ProcessStatus before inserting.
                    WaveDetailInfo info = waveDetail;
                    info.OrderID = Ids[i];
                    info.ProcessStatus = Status[i];
                    info.UpdatedBy = waveDetail.CreatedBy;

                    // Orders already in the wave are skipped without an alert.
                    if (!waveDetailDa.CheckWaveDetailIDUnique(db, trans, info.WaveID, info.OrderID, dataBaseID[0]))
                    {
                        if (waveDetailDa.InsertWaveDetail(db, trans, info, dataBaseID[0]) > 0)
                        {
                            // The result becomes the wave ID once any order is inserted, and stays
                            // empty when every order was already present.
                            returnMessage = waveDetail.WaveID;
                            orderDa.UpdateOrderBatchFlag(db, trans, "Y", info.OrderID, dataBaseID[0]);
                        }
                    }
                }
                WaveBLL waveBll = new WaveBLL(pubParasInfo);
                // The status is recomputed once, using the first order; an empty Ids list makes
                // Ids[0] throw, which rolls the transaction back.
                waveBll.UpdateWaveStatusByOrderID(db, trans, Ids[0]);
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
            }
            finally
            {
                conn.Close();
            }
           
            return returnMessage;
        }
    }
}
