/*
 * Manages load records, each a header with detail lines tied to shipping orders, plus pick details
 * that are read together with the header. A constructor resolves the warehouse into dataBaseID and
 * may keep PubParasInfo, whose UserID is stamped onto created and updated rows and audit entries.
 * Most write methods open their own connection and transaction and pass the same db and trans to
 * every data-layer call. They commit at the end, or on an exception roll back and hand the error
 * to CommonErrorHandler, then close the connection in finally. Write methods return a short string
 * naming what was written, or empty when nothing was.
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
    public class LoadBLL
    {
        #region 初始程序

        /// <summary>
        /// These data-access objects are static and shared by every instance; only dataBaseID and
        /// pubParasInfo are per instance.
        /// </summary>
        private static readonly ILoadHeaderDA loadHeaderDA = DataAccess.CreateLoadHeaderDA();
        private static readonly ILoadDetailDA loadDetailDA = DataAccess.CreateLoadDetailDA();
        private static readonly ILoadPickDetailDA loadPickDetailDA = DataAccess.CreateLoadPickDetailDA();
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly ITransportEquipmentDA transportEquipmentDA = DataAccess.CreateTransportEquipmentDA();
        private static readonly IEquipmentTypeDA equipmentTypeDA = DataAccess.CreateEquipmentTypeDA();
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Filled only by a warehouse constructor whose lookup succeeded; every method reads
        /// element 0, so the parameterless constructor leaves an object whose methods cannot run.
        /// </summary>
        List<string> dataBaseID;
        /// <summary>
        /// The write methods read UserID from this, so it must come from the PubParasInfo
        /// constructor; the string constructor leaves it null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        public LoadBLL()
        {

        }
        public LoadBLL(string currentWH)
        {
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
        public LoadBLL(PubParasInfo tempPubParasInfo)
        {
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
        #region GetAllLoad 获取所有载车单
        /// <summary>
        /// 获取所有载车单
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllLoad()
        {
            // Unlike the filtered query, this listing passes no PubParasInfo to the data layer.
            DataSet ds = loadHeaderDA.GetAllLoadHeader(dataBaseID[0]);
            return ds;
        }
        #endregion

        #region GetLoadByQueryEntity 按查询条件获取载车单
        /// <summary>
        /// 按查询条件获取载车单
        /// </summary>
        /// <param name="loadHeaderQueryEntity">载车单查询实体类</param>
        /// <returns></returns>
        public DataSet GetLoadByQueryEntity(LoadHeaderQueryEntity loadHeaderQueryEntity)
        {
            List<string> tempList = new List<string>();

            // Each filled field becomes column plus the field's text, which must hold the operator
            // and value; for example LoadID "= 'L1'" gives " LH.LOAD_ID = 'L1'".
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.LoadID)) { tempList.Add(" LH.LOAD_ID " + loadHeaderQueryEntity.LoadID); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.ExternalID)) { tempList.Add(" LH.EXTERNAL_ID " + loadHeaderQueryEntity.ExternalID); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.Status)) { tempList.Add(" LH.STATUS " + loadHeaderQueryEntity.Status); }
            // The placeholder is swapped for the bare column with no spaces added, so
            // "@DepartureTime@ > X" becomes "LH.DEPARTURE_TIME > X" and the expression must supply
            // its own spacing.
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.DepartureTime)) { tempList.Add(loadHeaderQueryEntity.DepartureTime.Replace("@DepartureTime@", "LH.DEPARTURE_TIME")); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.CarrierID)) { tempList.Add(" LH.CARRIER_ID " + loadHeaderQueryEntity.CarrierID); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.VehicleNumber)) { tempList.Add(" LH.VEHICLE_NUMBER " + loadHeaderQueryEntity.VehicleNumber); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.Route)) { tempList.Add(" LH.ROUTE " + loadHeaderQueryEntity.Route); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.Door)) { tempList.Add(" LH.DOOR " + loadHeaderQueryEntity.Door); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.CreatedBy)) { tempList.Add(" LH.CREATED_BY " + loadHeaderQueryEntity.CreatedBy); }
            if (!string.IsNullOrEmpty(loadHeaderQueryEntity.CreatedDate)) { tempList.Add(loadHeaderQueryEntity.CreatedDate.Replace("@CreatedDate@", "LH.CREATED_DATE")); }

            DataSet ds = loadHeaderDA.GetLoadHeaderByQueryList(tempList, loadHeaderQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }
        #endregion

        #region GetLoadByID 按ID获取载车单
        /// <summary>
        /// 按ID获取载车单
        /// </summary>
        /// <param name="id">载车单号</param>
        /// <returns></returns>
        public LoadHeaderInfo GetLoadByID(string id)
        {

            // The header is read without a transaction. Detail and pick-detail lists are loaded
            // only when a header exists; otherwise null is returned as is.
            LoadHeaderInfo loadHeaderInfo = loadHeaderDA.GetLoadHeaderByID(id, dataBaseID[0]);
            if (loadHeaderInfo != null)
            {
                loadHeaderInfo.LoadDetailInfos = loadDetailDA.GetLoadDetailByID(id, dataBaseID[0]);
                loadHeaderInfo.LoadPickDetailInfos = loadPickDetailDA.GetLoadPickDetailByID(id, dataBaseID[0]);
            }
            return loadHeaderInfo;
        }
        #endregion

        #region InsertLoadInfo
        /// <summary>
        /// 增加Load
        /// </summary>
        /// <param name="loadHeaderInfo"></param>
        public string InsertLoadInfo(LoadHeaderInfo loadHeaderInfo)
        {
            // Validation runs before any connection is opened, so these exceptions reach the
            // caller directly rather than through the rollback and error handler.
            if (!string.IsNullOrEmpty(loadHeaderInfo.CarrierID))
            {
                //检查承运商是否合法
                if (!carrierDA.CheckCarrierIDUnique(loadHeaderInfo.CarrierID, dataBaseID[0]))
                {
                    throw new Exception("承运商不存在,请重新输入!");
                }
            }
            //检查装车单号是否重复
            if (!string.IsNullOrEmpty(loadHeaderInfo.LoadID))
            {
                // Here true leads to the "already exists" exception. An empty LoadID skips the
                // check because a number is generated inside the transaction.
                if (loadHeaderDA.CheckLoadHeaderIDUnique(loadHeaderInfo.LoadID, dataBaseID[0]))
                {
                    throw new Exception("此装车单号已存在!");
                }
            }
            //获得仓库数据库ID
            string databaseID = dataBaseID[0];
            // One connection and transaction carry the number generation, header, details and
            // audit, so they commit or roll back together.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string loadID = string.Empty;
            try
            {
                if (string.IsNullOrEmpty(loadHeaderInfo.LoadID))
                {
                    //取得装车单ID
                    loadHeaderInfo.LoadID = commonMethod.GenNextNumStr(db, trans, "LOAD_HEADER", databaseID);
                }

                // Requires pubParasInfo; an instance made with the warehouse-code constructor has
                // none here.
                loadHeaderInfo.CreatedBy = pubParasInfo.UserID; //创建者
                loadHeaderInfo.UpdatedBy = loadHeaderInfo.CreatedBy; //更新者

                //插入装车单Header表
                if (loadHeaderDA.InsertLoadHeader(db, trans, loadHeaderInfo, databaseID) > 0)
                {
                    //插入装车单Detail表
                    if (loadHeaderInfo.LoadDetailInfos != null && loadHeaderInfo.LoadDetailInfos.Count > 0)
                    {
                        foreach (LoadDetailInfo loadDetailInfo in loadHeaderInfo.LoadDetailInfos)
                        {
                            // Each detail is bound to the header's ID, which may have just been
                            // generated, and stamped with the current user. The row counts of the
                            // detail inserts are not checked.
                            loadDetailInfo.LoadID = loadHeaderInfo.LoadID;
                            loadDetailInfo.CreatedBy = pubParasInfo.UserID; //创建者
                            loadDetailInfo.UpdatedBy = loadDetailInfo.CreatedBy; //更新者

                            loadDetailDA.InsertLoadDetail(db, trans, loadDetailInfo, databaseID);
                        }
                    }

                    loadID = loadHeaderInfo.LoadID;
                    //插入审计记录
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Insert audits pass null as the old value; only the header is audited, not
                    // the detail lines.
                    auditDataBLL.InsertAuditData<LoadHeaderInfo>(db, trans, null, loadHeaderInfo, AuditAction.Insert, pubParasInfo.UserID, "LOAD_HEADER", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                //写入错误日志并抛出错误异常
                CommonErrorHandler.ErrorHandler(ex, LogType.DB);
            }
            finally
            {
                conn.Close();
            }
            // Holds the header's LoadID when the insert succeeded, else an empty string.
            return loadID;
        }
        #endregion

        #region 修改 UpdateLoadInfo
        /// <summary>
        /// 修改资料
        /// </summary>
        /// <param name="loadHeaderInfo"></param>
        public string UpdateLoadInfo(LoadHeaderInfo loadHeaderInfo)
        {
            //检查承运商是否合法
            if (!string.IsNullOrEmpty(loadHeaderInfo.CarrierID))
            {
                // The same carrier check as the insert, again outside the transaction, so its
                // exception goes straight to the caller.
                if (!carrierDA.CheckCarrierIDUnique(loadHeaderInfo.CarrierID, dataBaseID[0]))
                {
                    throw new Exception("承运商不存在,请重新输入!");
                }
            }
            //获得仓库数据库ID
            string databaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string loadID = string.Empty;
            try
            {
                loadHeaderInfo.UpdatedBy = pubParasInfo.UserID; //更新者

                // The current row is read through the same transaction before the update, so the
                // audit receives both the before and the after values.
                LoadHeaderInfo oldLoadHeaderInfo = loadHeaderDA.GetLoadHeaderByID(db, trans, loadHeaderInfo.LoadID, databaseID);

                //修改Header表
                if (loadHeaderDA.UpdateLoadHeader(db, trans, loadHeaderInfo, databaseID) > 0)
                {
                    loadID = loadHeaderInfo.LoadID;

                    //插入审计记录
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<LoadHeaderInfo>(db, trans, oldLoadHeaderInfo, loadHeaderInfo, AuditAction.Update, pubParasInfo.UserID, "LOAD_HEADER", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                //写入错误日志并抛出错误异常
                CommonErrorHandler.ErrorHandler(ex, LogType.DB);
            }
            finally
            {
                conn.Close();
            }
            return loadID;
        }
        #endregion

        #region 删除DeleteLoad
        /// <summary>
        /// 删除装车单
        /// </summary>
        /// <param name="IDS">装车单号列表</param>
        public string DeleteLoadInfo(List<string> IDS)
        {
            //获得仓库ID
            string warehouseID = dataBaseID[0];
            string deleteInfo = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                //删除载车单Header表
                if (loadHeaderDA.DeleteLoadHeader(db, trans, IDS, warehouseID) > 0)
                {
                    //删除载车单Detail表
                    if (loadDetailDA.DeleteLoadDetail(db, trans, IDS, warehouseID) > 0)
                    {

                    }
                    //收集删除的ID，便于日志记录
                    for (int i = 0; IDS.Count > i; i++)
                    {
                        // Builds a comma-joined list that Substring then trims of its trailing
                        // comma; for example IDS ["L1","L2"] gives "L1,L2".
                        deleteInfo += IDS[i] + ",";
                    }
                    deleteInfo = deleteInfo.Substring(0, deleteInfo.Length - 1);
                }
                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                //写入错误日志并抛出错误异常
                CommonErrorHandler.ErrorHandler(ex, LogType.DB);
            }
            finally
            {
                conn.Close();
            }
            // Empty when no header row was deleted, otherwise the deleted IDs.
            return deleteInfo;
        }
        /// <summary>
        /// 删除载车单从表
        /// </summary>
        /// <param name="loadID">装车单号</param>
        /// <param name="lineID">行号列表</param>
        public string DeleteLoadDetailInfo(string loadID, List<string> lineID)
        {
            //获得仓库ID
            string warehouseID = dataBaseID[0];
            string deleteInfo = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // Removes the given line numbers of one load in a single call; only a positive row
                // count sets deleteInfo.
                if (loadDetailDA.DeleteLoadDetailByLineID(db, trans, loadID, lineID, warehouseID) > 0)
                {
                    deleteInfo = loadID;
                }
                if (!string.IsNullOrEmpty(deleteInfo))
                {
                    // The result is the load ID, a slash, then the line numbers; for example
                    // loadID "L1" with lines "1" and "2" gives "L1/1,2".
                    deleteInfo += "/";
                    //收集删除的ID，便于日志记录
                    for (int i = 0; lineID.Count > i; i++)
                    {
                        deleteInfo += lineID[i] + ",";
                    }
                    deleteInfo = deleteInfo.Substring(0, deleteInfo.Length - 1);
                }

                trans.Commit();

            }
            catch (Exception ex)
            {
                trans.Rollback();
                //写入错误日志并抛出错误异常
                CommonErrorHandler.ErrorHandler(ex, LogType.DB);
            }
            finally
            {
                conn.Close();
            }
            return deleteInfo;
        }
        #endregion

        #region 插入从表 InsertLoadDetailInfo
        /// <summary>
        /// 插入装车单
        /// </summary>
        /// <param name="orderID"></param>
        /// <param name="loadID"></param>
        /// <param name="lineID"></param>
        public string InsertLoadDetailInfo(string orderID, string loadID, string lineID)
        {
            //获得仓库数据库ID
            string databaseID = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string loadID1 = string.Empty;
            try
            {
                // This duplicate check sits inside the try, so unlike the checks in InsertLoadInfo
                // its exception rolls back the still empty transaction and goes through the error
                // handler.
                if (loadDetailDA.CheckLoadDetailIDOrderIDUnique(loadID, orderID, databaseID))
                {
                    throw new Exception("此发货订单在本车已装车!");
                }

                // The new detail is built from the order's data, read without the open
                // transaction.
                LoadDetailInfo loadDetailInfo = loadDetailDA.GetLoadDetailInfoByOrderID(orderID, databaseID);

                // WhID is the database ID without its last character; for example "ABC1" becomes
                // "ABC".
                loadDetailInfo.WhID = databaseID.Substring(0, databaseID.Length - 1);
                loadDetailInfo.Status = "New";
                loadDetailInfo.LoadID = loadID;
                // A non-numeric lineID makes int.Parse throw, which lands in the catch and rolls
                // back.
                loadDetailInfo.LineID = int.Parse(lineID);
                // These fields are reset to empty or zero whatever the order lookup filled in.
                loadDetailInfo.ExternalShipmentID = "";
                loadDetailInfo.OhType = "";
                loadDetailInfo.FlowOrderID = "";
                loadDetailInfo.TotalCost = 0;
                loadDetailInfo.TotalValue = 0;
                loadDetailInfo.CreatedBy = pubParasInfo.UserID; //创建者
                loadDetailInfo.UpdatedBy = loadDetailInfo.CreatedBy; //更新者

                //插入装车单从表
                if (loadDetailDA.InsertLoadDetail(db, trans, loadDetailInfo, databaseID) > 0)
                {
                    // LineID is an int, so leading zeros drop out of the returned key: loadID "L1"
                    // with lineID "003" gives "L1/3".
                    loadID1 = loadDetailInfo.LoadID + "/" + loadDetailInfo.LineID;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit goes to the LOAD_DETAIL table with no old value, within the same
                    // transaction as the insert.
                    auditDataBLL.InsertAuditData<LoadDetailInfo>(db, trans, null, loadDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "LOAD_DETAIL", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                //写入错误日志并抛出错误异常
                CommonErrorHandler.ErrorHandler(ex, LogType.DB);
            }
            finally
            {
                conn.Close();
            }
            return loadID1;
        }
        #endregion

        #region 修改装车单和发货单的状态 更改为撤消 UpdateLoadAndOrderStatus
        /// <summary>
        /// 修改装车单和发货单的状态 更改为撤消
        /// </summary>
        /// <param name="status"></param>
        /// <param name="loadID"></param>
        public string UpdateLoadAndOrderStatusByLoadID(string status, string loadID)
        {
            // No local connection or transaction here; the whole status change and the returned
            // string come from the data layer, given the current user's ID.
            return loadHeaderDA.UpdateLoadAndOrderStatusByLoadID(status, loadID, pubParasInfo.UserID, dataBaseID[0]);
        }
        #endregion
    }
}
