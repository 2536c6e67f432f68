/*
 * Handles the business logic for vanning headers and their container detail rows. A constructor
 * resolves the warehouse into dataBaseID and pubParasInfo, and every operation reads these fields.
 * Reads go straight to the vanning and vanning-detail data objects. Each write opens its own
 * connection and transaction, validates where needed, stamps user and time fields, calls the data
 * layer and commits. On an exception it rolls back and hands the error to CommonErrorHandler.
 * Creating a header checks that its OrderID matches an outbound order or a wave, and it generates
 * a VANNING number when no ID is given. Detail lookups choose their query from the header's
 * OrderType and VanningType.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class VanningBLL
    {
        /// <summary>
        /// Used by the constructors to resolve database IDs, and by InsertVanning to generate the
        /// next VANNING number.
        /// </summary>
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        /// <summary>
        /// Header data access, shared by all instances and created once by the factory.
        /// </summary>
        private static readonly WMS6.IDAL.IVanningDA vanningDA = WMS6.DALFactory.DataAccess.CreateVanningDA();
        /// <summary>
        /// Detail data access, used for container rows by reads, inserts, updates and deletes.
        /// </summary>
        private static readonly WMS6.IDAL.IVanningDetailDA vanningDetailDA = WMS6.DALFactory.DataAccess.CreateVanningDetailDA();
        /// <summary>
        /// Used only to check that a detail's ContainerType exists as a carton type.
        /// </summary>
        private static readonly WMS6.IDAL.ICartonDA cartonDA = WMS6.DALFactory.DataAccess.CreateCartonDA();
        /// <summary>
        /// Used, together with waveDA, only in InsertVanning to check that OrderID belongs to an
        /// outbound order or a wave.
        /// </summary>
        private static readonly WMS6.IDAL.IOrdersDA ordersDA = WMS6.DALFactory.DataAccess.CreateOrdersDA();
        /// <summary>
        /// Initialized here; the shown methods do not call it.
        /// </summary>
        private static readonly WMS6.IDAL.IOrderDetailDA orderDetailDA = WMS6.DALFactory.DataAccess.CreateOrderDetailDA();
        private static readonly WMS6.IDAL.IWaveDA waveDA = WMS6.DALFactory.DataAccess.CreateWaveDA();
        /// <summary>
        /// Null when no warehouse is given or the lookup fails. Every data method indexes entry 0,
        /// so the instance must come from a constructor whose lookup succeeded.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor on success. Its UserID stamps CreatedBy and
        /// UpdatedBy, and its UserLanguage selects the alert text.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 数据库版本号--构造函数
        /// </summary>
        public VanningBLL()
        {

        }
        /// <summary>
        /// 数据库版本号--构造函数
        /// </summary>
        /// <param name="currentWH">仓库号</param>
        public VanningBLL(string currentWH)
        {
            // A null or empty warehouse code raises alert C002, and a failed lookup raises C001.
            // Either way dataBaseID is left null.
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
        /// 数据库版本号--构造函数
        /// </summary>
        /// <param name="PubParasInfo">公共参数</param>
        public VanningBLL(PubParasInfo tempPubParasInfo)
        {
            // Same checks as the string constructor, but with the caller's language.
            // tempPubParasInfo must not be null.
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
                    // Keeps the caller's object by reference.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion


        #region 装箱 - 通过查询实体进行查询
        /// <summary>
        /// 装箱 - 通过查询实体进行查询 
        /// </summary>
        /// <param name="vanningQueryEntity">查询实体</param>
        /// <returns>DataSet</returns>
        public DataSet GetVanningInfoByQueryEntity(VanningQueryEntity vanningQueryEntity)
        {
            List<string> queryItemWhere = new List<string>();	// 定义队列
            // Each condition is the V-aliased column name followed directly by the entity's text.
            // Empty fields are skipped.
            if (!string.IsNullOrEmpty(vanningQueryEntity.VanningID))
            {
                queryItemWhere.Add(" V.VANNING_ID " + vanningQueryEntity.VanningID);
            }
            if (!string.IsNullOrEmpty(vanningQueryEntity.OrderID))
            {
                queryItemWhere.Add(" V.ORDER_ID " + vanningQueryEntity.OrderID);
            }
            if (!string.IsNullOrEmpty(vanningQueryEntity.OrderType))
            {
                queryItemWhere.Add(" V.ORDER_TYPE " + vanningQueryEntity.OrderType);
            }
            if (!string.IsNullOrEmpty(vanningQueryEntity.Status))
            {
                queryItemWhere.Add(" V.STATUS " + vanningQueryEntity.Status);
            }
            if (!string.IsNullOrEmpty(vanningQueryEntity.VanningDate))
            {
                // VanningDate holds a ready-made condition with the placeholder @VanningDate@. The
                // placeholder becomes the column, so "@VanningDate@ >= 'X'" turns into
                // "V.VANNING_DATE >= 'X'".
                queryItemWhere.Add(vanningQueryEntity.VanningDate.Replace("@VanningDate@", "V.VANNING_DATE"));
            }
            if (!string.IsNullOrEmpty(vanningQueryEntity.Remark))
            {
                queryItemWhere.Add(" V.REMARK " + vanningQueryEntity.Remark);
            }
            // The condition list and the entity go to the data layer together. Only the first
            // database ID is used.
            DataSet dsResult = vanningDA.GetVanningByQueryList(queryItemWhere, vanningQueryEntity, dataBaseID[0], pubParasInfo);
            return dsResult;
        }
        #endregion

        #region 装箱 - 按照装箱单号查询
        /// <summary>
        /// 装箱 - 按照装箱单号查询
        /// </summary>
        /// <param name="vanningID"></param>
        /// <returns>WMS6.DataEntity.VanningInfo</returns>
        public VanningInfo GetVanningByID(string vanningID)
        {
            VanningInfo vanningInfo = vanningDA.GetVanningByID(vanningID, dataBaseID[0], pubParasInfo);
            // Attaches detail rows only when the header exists. An unknown ID returns null.
            if (vanningInfo != null)
            {
                vanningInfo.VanningDetailInfos = vanningDetailDA.GetVanningDetailByOrder(vanningID, dataBaseID[0]);
            }
            return vanningInfo;
        }
        #endregion

        /// <summary>
        /// 根据装箱单号和容器号取得装箱明细列表
        /// </summary>
        /// <param name="vanningID">装箱单Id</param>
        /// <param name="containerID">容器ID</param>
        /// <returns>装箱明细列表</returns>
        public List<VanningDetailInfo> GetVanningDetailByID(string vanningID, string containerID)
        {
            // An unknown vanning ID ends in an exception, so this method never returns null.
            VanningInfo vanningInfo = vanningDA.GetVanningByID(vanningID, dataBaseID[0], pubParasInfo);
            List<VanningDetailInfo> vanningDetailInfos = new List<VanningDetailInfo>();
            if (vanningInfo != null)
            {
                // There are four query variants: ORDER or WAVE crossed with ByOrderDetail or
                // ByPickDetail. Every other combination leaves the list empty.
                if (vanningInfo.OrderType != null && vanningInfo.OrderType == "ORDER")
                {
                    if (vanningInfo.VanningType != null && vanningInfo.VanningType == "ByOrderDetail")
                    {
                        vanningDetailInfos = vanningDetailDA.GetVanningDetailByIDOrder(vanningID, vanningInfo.OrderID, containerID, dataBaseID[0]);
                    }
                    else if (vanningInfo.VanningType != null && vanningInfo.VanningType == "ByPickDetail")
                    {
                        vanningDetailInfos = vanningDetailDA.GetVanningDetailByIDPick(vanningID, vanningInfo.OrderID, containerID, dataBaseID[0]);
                    }
                }
                else if (vanningInfo.OrderType != null && vanningInfo.OrderType == "WAVE")
                {
                    if (vanningInfo.VanningType != null && vanningInfo.VanningType == "ByOrderDetail")
                    {
                        vanningDetailInfos = vanningDetailDA.GetVanningDetailByIDWaveOrder(vanningID, vanningInfo.OrderID, containerID, dataBaseID[0]);
                    }
                    else if (vanningInfo.VanningType != null && vanningInfo.VanningType == "ByPickDetail")
                    {
                        vanningDetailInfos = vanningDetailDA.GetVanningDetailByIDWavePick(vanningID, vanningInfo.OrderID, containerID, dataBaseID[0]);
                    }
                }
                // The row for this container is appended after the variant results, so it always
                // comes last.
                VanningDetailInfo vanningDetail = vanningDetailDA.GetVanningDetailByID(vanningID, containerID, dataBaseID[0]);
                vanningDetailInfos.Add(vanningDetail);
            }
            else
            {
                throw new Exception("此装箱单号不存在!");
            }
            return vanningDetailInfos;
        }

        #region 装箱 - 新建
        /// <summary>
        /// 装箱 - 新建
        /// </summary>
        /// <param name="vanningInfo">装箱实体</param>
        /// <returns></returns>
        public string InsertVanning(VanningInfo vanningInfo)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string status = string.Empty;
            try
            {
                //出库订单检查
                if (!ordersDA.CheckOrdersIDUnique(vanningInfo.OrderID, dataBaseID[0]))
                {
                    // The wave check runs only when the order check fails. The exception is thrown
                    // only when OrderID fails both checks, so OrderID may name either an outbound
                    // order or a wave.
                    if (!waveDA.CheckWaveIDUnique(vanningInfo.OrderID, dataBaseID[0]))
                    {
                        throw new Exception("此订单不存在!");
                    }
                }
                //装箱单存在检查
                if (!string.IsNullOrEmpty(vanningInfo.VanningID))
                {
                    // A caller-supplied VanningID that already exists aborts the insert before any
                    // number is generated.
                    if (vanningDA.CheckVanningIDUnique(vanningInfo.VanningID, dataBaseID[0]))
                    {
                        throw new Exception("此装箱单号已存在!");
                    }
                }
                // 当主键为空时，重新生成一个主键编号
                if (string.IsNullOrEmpty(vanningInfo.VanningID))
                {
                    // Generates the number on the same connection and transaction as the insert.
                    vanningInfo.VanningID = commonMethod.GenNextNumStr(db, tran, "VANNING", dataBaseID[0]);
                }

                if (vanningInfo != null)
                {
                    // 设置共通参数
                    vanningInfo.CreatedBy = pubParasInfo.UserID;
                    // Both creator and updater are the session user, and both timestamps get the
                    // current local time.
                    vanningInfo.UpdatedBy = pubParasInfo.UserID;
                    vanningInfo.CreatedDate = DateTime.Now;
                    vanningInfo.UpdatedDate = DateTime.Now;

                    // Checks the final ID again inside the transaction, so a generated ID is also
                    // tested. A match raises F7600_002.
                    if (vanningDA.CheckVanningIDUnique(db, tran, vanningInfo.VanningID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7600_002", pubParasInfo.UserLanguage, new List<string> { vanningInfo.VanningID });
                    }

                    if (vanningDA.InsertVanning(db, tran, vanningInfo, dataBaseID[0]) > 0)
                    {
                        // Returns the ID, including a generated one, only when the insert affected
                        // rows; otherwise status stays empty.
                        status = vanningInfo.VanningID;
                    }
                }
                // The commit covers the number generation and the insert together.
                tran.Commit();
            }
            catch (Exception te)
            {
                // 异常时回滚事务
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return status;
        }
        #endregion

        #region 装箱明细 - 新建
        /// <summary>
        /// 装箱明细 - 新建
        /// </summary>
        /// <param name="vanningDetailList">装箱明细实体</param>
        /// <returns></returns>
        public string InsertVanningDetail(List<VanningDetailInfo> vanningDetailList)
        {
            // Inserts all rows in the list inside one transaction, so one failing row rolls back
            // the rest.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string status = string.Empty;
            try
            {
                foreach (VanningDetailInfo vanningDetailInfo in vanningDetailList)
                {
                    vanningDetailInfo.CreatedBy = pubParasInfo.UserID;
                    vanningDetailInfo.UpdatedBy = pubParasInfo.UserID;
                    vanningDetailInfo.CreatedDate = DateTime.Now;
                    vanningDetailInfo.UpdatedDate = DateTime.Now;

                    // ContainerType must be a known carton type; otherwise alert F7600_001 is
                    // raised with that type.
                    if (!cartonDA.CheckCartonUniqueByCartonType(db, tran, vanningDetailInfo.ContainerType, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F7600_001", pubParasInfo.UserLanguage, new List<string> { vanningDetailInfo.ContainerType });
                    }
                    //包含检查
                    if (vanningDetailDA.CheckVanningDetailIDUnique(db, tran, vanningDetailInfo.VanningID, vanningDetailInfo.ContainerID, dataBaseID[0]))
                    {
                        // An existing vanning and container pair raises F7600_002 with the
                        // container ID.
                        PublicMethod.GetInstance().ShowAlertMessage("F7600_002", pubParasInfo.UserLanguage, new List<string> { vanningDetailInfo.ContainerID });
                    }
                    if (vanningDetailDA.InsertVanningDetail(db, tran, vanningDetailInfo, dataBaseID[0]) > 0)
                    {
                        // Collects each inserted ContainerID with a trailing comma; for example,
                        // C1 and C2 give "C1,C2,".
                        status = status + vanningDetailInfo.ContainerID + ",";
                    }
                }
                tran.Commit();
            }
            catch (Exception te)
            {
                // 异常时回滚事务
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return status;
        }
        #endregion

        #region 装箱 - 修改
        /// <summary>
        /// 装箱 - 修改
        /// </summary>
        /// <param name="vanningInfo">装箱实体</param>
        /// <returns></returns>
        public string UpdateVanning(VanningInfo vanningInfo)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string status = string.Empty;
            try
            {
                // Returns the VanningID when the update affects rows, or an empty string
                // otherwise.
                if (vanningDA.UpdateVanning(vanningInfo, dataBaseID[0]) > 0)
                {

                    status = vanningInfo.VanningID;
                }
                tran.Commit();
            }
            catch (Exception te)
            {
                // 异常时回滚事务
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                // Closes the connection after commit or rollback.
                conn.Close();
            }
            return status;
        }
        #endregion

        #region 装箱明细 - 修改
        /// <summary>
        /// 装箱明细 - 修改
        /// </summary>
        /// <param name="vanningDetailList">装箱明细实体</param>
        /// <returns></returns>
        public string UpdateVanningDetail(List<VanningDetailInfo> vanningDetailList)
        {
            string status = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string containerID = string.Empty;
            AuditDataBLL auditDataBLL = new AuditDataBLL();
            try
            {
                // A null or empty list commits nothing and returns an empty string.
                if (vanningDetailList != null && vanningDetailList.Count > 0)
                {
                    // First deletes every existing row for the first entry's vanning and
                    // container, so the list should describe the full contents of that one
                    // container.
                    vanningDetailDA.DeleteVanningDetailByContainerID(db, tran, vanningDetailList[0].VanningID, vanningDetailList[0].ContainerID, dataBaseID[0]);
                    foreach (VanningDetailInfo vanningDetailInfo in vanningDetailList)
                    {
                        // Entries with IsActive "N" are applied through UpdateVanningDetail, with
                        // fresh updater fields, instead of being inserted.
                        if (vanningDetailInfo.IsActive == "N")
                        {
                            vanningDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            vanningDetailInfo.UpdatedDate = DateTime.Now;
                            // 更新装箱明细状态为不可用
                            vanningDetailDA.UpdateVanningDetail(db, tran, vanningDetailInfo, dataBaseID[0]);
                        }
                        else
                        {
                            // Active entries with Qty 0 or less are not re-inserted, so after the
                            // delete they no longer exist for that container.
                            if (vanningDetailInfo.Qty > 0)
                            {
                                vanningDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                //遍历装箱单明细,将没有更新的记录插入至VanningDetail表
                                if (vanningDetailDA.InsertVanningDetail(db, tran, vanningDetailInfo, dataBaseID[0]) > 0)
                                {
                                    // Returns the ContainerID of the last inserted entry, or an
                                    // empty string if none was inserted.
                                    containerID = vanningDetailInfo.ContainerID;
                                }
                            }
                        }
                    }
                }
                tran.Commit();
            }
            catch (Exception te)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return containerID;
        }
        #endregion

        #region 装箱 - 删除
        /// <summary>
        /// 装箱 - 删除
        /// </summary>
        /// <param name="vanningID">装箱单ID列表</param>
        /// <returns></returns>
        public string DeleteVanning(List<string> vanningID)
        {
            string message = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // Details are deleted only when the header delete affected at least one row. The
                // message then lists every requested ID with a trailing ';', for example "V1;V2;".
                if (vanningDA.DeleteVanning(db, tran, vanningID, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < vanningID.Count; i++)
                    {
                        message = message + vanningID[i] + ";";
                    }

                    // 删除装箱单明细信息
                    vanningDetailDA.DeleteVanningDetail(db, tran, vanningID, dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception te)
            {
                // 异常时回滚事务
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return message;
        }
        #endregion

        #region 装箱单明细 - 删除
        /// <summary>
        /// 装箱单明细 - 删除
        /// </summary>
        /// <param name="vanningID">装箱单ID</param>
        /// <param name="containerID">容器ID</param>
        /// <returns></returns>
        public string DeleteVanningContainer(string vanningID, List<string> containerID)
        {
            string message = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The message starts with the vanning ID and a slash. Each container whose rows
                // were deleted appends its ID and ';', so "V1/C1;C3;" means C2 had no rows.
                message = vanningID + "/";
                for (int i = 0; i < containerID.Count; i++)
                {
                    //删除明细
                    if (vanningDetailDA.DeleteVanningDetailByContainerID(db, tran, vanningID, containerID[i], dataBaseID[0]) > 0)
                    {
                        message = message + containerID[i] + ";";
                    }
                }
                // All container deletes commit together; an exception rolls back every one of
                // them.
                tran.Commit();
            }
            catch (Exception te)
            {
                // 异常时回滚事务
                tran.Rollback();
                // 统一处理异常
                CommonErrorHandler.ErrorHandler(te, LogType.Error);
            }
            finally
            {
                conn.Close();
            }
            return message;
        }
        #endregion 
    }
}
