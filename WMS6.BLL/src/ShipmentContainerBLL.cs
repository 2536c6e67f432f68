/*
 * Manages the packing records that tie containers, SKUs and order lines to shipment orders. Reads
 * go straight to the data-access layer. Each write method opens its own connection and
 * transaction, passes `db` and `tran` to every data-access and audit call, and then commits, or
 * rolls back and hands the exception to the shared error handler. Every method uses the first
 * database ID found for the warehouse at construction. The write methods also read the user ID,
 * and sometimes the language, from `pubParasInfo`, so they depend on the web constructor. The
 * data-access objects are static, so all instances share them.
 */
using System;
using System.Collections.Generic;
using System.Data.Common;
using WMS6.Common;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Each instance carries its own database location and caller parameters, while the data-access
    /// objects above are shared by every instance.
    /// </summary>
    public class ShipmentContainerBLL
    {

        #region 业务逻辑层
        /// <summary>
        /// 实例化数据访问层接口
        /// </summary>
        private static readonly IShipmentContainerDA shipmentContainerDA = DataAccess.CreateShipmentContainerDA();

        /// <summary>
        /// 实例化共用数据访问层接口
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// 容器
        /// </summary>
        private static readonly ICartonDA cartonDA = DataAccess.CreateCartonDA();

        /// <summary>
        /// 订单
        /// </summary>
        private static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();

        /// <summary>
        /// 订单详情
        /// </summary>
        private static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();

        #endregion 业务逻辑层


        /// <summary>
        /// 定义数据库ID
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 用户ID,语言,仓库,其他公共参数实体
        /// </summary>
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ShipmentContainerBLL()
        {
        }

        /// <summary>
        /// 构造函数 From Windows
        /// </summary>
        /// <param name="currentWH">当前操作仓库</param>
        public ShipmentContainerBLL(string currentWH)
        {
            // This constructor never sets `pubParasInfo`, so it stays null for instances built
            // this way.
            if (!String.IsNullOrEmpty(currentWH))
            {
                //数据库定位
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // When the warehouse cannot be mapped, `dataBaseID` stays null and only the alert
                // is raised, here in the default language.
                if (dataBaseID == null)//无法定位数据库
                {
                    // The alert code is looked up by the shared message helper; no language is
                    // passed on this path.
                    PublicMethod.GetInstance().ShowAlertMessage("C001");//无法定位数据库
                }
            }
            else
            {
                // An empty or null warehouse skips the lookup entirely, so `dataBaseID` stays null
                // as well.
                PublicMethod.GetInstance().ShowAlertMessage("C002");     //当前仓库信息为空    
            }
        }

        /// <summary>
        /// 构造函数 From Web
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数实体,用户语言</param>
        public ShipmentContainerBLL(PubParasInfo tempPubParasInfo)
        {
            // The warehouse comes from the parameter entity, and that entity's `UserLanguage`
            // picks the language of any alert raised below.
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //数据库定位
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)//无法定位数据库
                {
                    // On this path `pubParasInfo` also stays null, because it is assigned only in
                    // the success branch.
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//无法定位数据库
                }
                else
                {
                    // pubParasInfo is set only when the database was located. Methods that use it
                    // need this constructor and a known warehouse.
                    pubParasInfo = new PubParasInfo();
                    // `PubParasInfo` is a class, so the field refers to the caller's own entity
                    // rather than a copy, and later changes the caller makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                // A missing warehouse leaves both `dataBaseID` and `pubParasInfo` unset.
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);     //当前仓库信息为空    
            }
        }

        /// <summary>
        /// 通过发货指令获取装箱单记录明细
        /// </summary>
        /// <returns>返回结果集</returns>
        public List<ShipmentContainerInfo> GetShipmentContainerByOrderID(string OrderID)
        {
            // Only the first located database ID is used by every method.
            return shipmentContainerDA.GetShipmentContainerByOrderID(OrderID, dataBaseID[0]);
        }

        /// <summary>
        /// 通过指定ID获取装箱单信息
        /// </summary>
        /// <param name="shipmentcontainerID">ID</param>
        /// <returns>返回装箱单实体</returns>
        public ShipmentContainerInfo GetShipmentContainerByID(string shipmentcontainerID, string orderID)
        {
            // Unlike the overload used inside the write methods, this one takes the order ID as
            // well and runs without a transaction.
            return shipmentContainerDA.GetShipmentContainerByID(shipmentcontainerID, orderID, dataBaseID[0]);
        }

        /// <summary>
        ///  增加装箱单信息
        /// </summary>
        /// <param name="shipmentcontainerList">装箱单实体</param>
        /// <returns>主键</returns>
        public string InsertShipmentContainer(List<ShipmentContainerInfo> shipmentcontainerList)
        {
            // Each write method builds its own `DataBase` and connection, so no transaction spans
            // two calls into this class.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            // The connection is opened and the transaction begun before the try block. An error
            // there is not caught by the rollback handler below.
            DbTransaction tran = conn.BeginTransaction();
            // This string collects the ID of each row whose insert reported at least one affected
            // row.
            string ls_containID = string.Empty;
            try
            {
                // The SKU data access is created on each call rather than held in a static field
                // like the others.
                ISkuDA SkuDAL = DataAccess.CreateSkuDA();
                // This holds the SKU looked up for the current row. It is reassigned on each pass,
                // so a missing SKU leaves it null rather than keeping the previous row's value.
                SkuInfo skuModel = null;
                foreach (ShipmentContainerInfo shipmentcontainerInfo in shipmentcontainerList)
                {
                    // Only the update stamp comes from the current user; `CreatedBy` keeps
                    // whatever the caller put in the incoming record.
                    shipmentcontainerInfo.UpdatedBy = pubParasInfo.UserID;
                    // The two stamps are taken by separate calls to `Now`, so they can differ by a
                    // few ticks.
                    shipmentcontainerInfo.CreatedDate = System.DateTime.Now;
                    shipmentcontainerInfo.UpdatedDate = System.DateTime.Now;

                    //增加时重新计算货值
                    skuModel = SkuDAL.GetSkuByID(db, tran, shipmentcontainerInfo.OwnerID, shipmentcontainerInfo.SkuID, dataBaseID[0]);
                    if (skuModel != null)
                    {
                        // Value is recalculated from the SKU's sale price: Qty 3 at price 12.5
                        // gives 37.5. If the SKU is not found, the incoming Value is kept.
                        shipmentcontainerInfo.Value = Convert.ToDouble(shipmentcontainerInfo.Qty * skuModel.SalePrice);
                    }

                    //检查容器类型是否存在
                    if (cartonDA.CheckCartonUniqueByCartonType(db, tran, shipmentcontainerInfo.ContainerType, dataBaseID[0]) == false)
                    {
                        // The container type is checked through the same transaction, so the check
                        // sees the same database state the insert will write into.
                        PublicMethod.GetInstance().ShowAlertMessage("F7600_001", pubParasInfo.UserLanguage, new List<string> { shipmentcontainerInfo.ContainerType });        //容器类型在系统中不存在
                    }

                    // Uniqueness here is judged on container, order and SKU together. A true
                    // result is treated as the row already existing, which raises the alert.
                    if (shipmentContainerDA.CheckShipmentContainerIDUnique(db, tran, shipmentcontainerInfo.ContainerID, shipmentcontainerInfo.OrderID, shipmentcontainerInfo.SkuID, dataBaseID[0]))
                    {
                        // The alert names the container ID that was found to exist.
                        PublicMethod.GetInstance().ShowAlertMessage("F7600_002", pubParasInfo.UserLanguage, new List<string> { shipmentcontainerInfo.ContainerID });        //容器号已经存在系统中
                    }
                    // The audit entry and the result text are produced only when the data layer
                    // reports at least one inserted row.
                    if (shipmentContainerDA.InsertShipmentContainer(db, tran, shipmentcontainerInfo, dataBaseID[0]) > 0)
                    {

                        // A new audit helper is created for each inserted row. It shares the open
                        // transaction, so the audit rows commit or roll back with the data.
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        // An insert is audited with no old value and the stored entity as the new
                        // value, under the table name `SHIPMENT_CONTAINER`.
                        auditDataBLL.InsertAuditData<ShipmentContainerInfo>(db, tran, null, shipmentcontainerInfo, AuditAction.Insert, pubParasInfo.UserID, "SHIPMENT_CONTAINER", dataBaseID[0]);

                        // The result lists the inserted container IDs, each followed by a comma,
                        // for example "C1,C2,". It is empty if nothing was inserted.
                        ls_containID = ls_containID + shipmentcontainerInfo.ContainerID + ",";
                    }
                }
                // All rows commit together. One failure rolls back every row in the list.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rolling back here undoes every row and audit entry written in this call, not
                // just the one that failed.
                tran.Rollback();
                // Errors are passed to the shared handler. Whatever text was built before the
                // failure is still returned.
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                // The connection is closed on every path, including after a rollback.
                conn.Close();
            }
            // After a rollback, the IDs appended before the failure are still in this string even
            // though none of those rows were kept.
            return ls_containID;
        }

        /// <summary>
        ///  更新装箱单信息
        /// </summary>
        /// <param name="shipmentcontainerList">装箱单实体</param>
        /// <returns>影响行数</returns>
        public string UpdateShipmentContainer(List<ShipmentContainerInfo> shipmentcontainerList)
        {
            string lsContainerID = string.Empty;

            // Same pattern as the insert: one connection and one transaction for the whole list.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();

            // This is the string the method returns. Each branch overwrites it rather than
            // appending, so it holds at most one ID.
            string ls_containerID = string.Empty;
            // One audit helper is reused for every row in the list; every entry it writes goes
            // through the same transaction.
            AuditDataBLL auditDataBLL = new AuditDataBLL();
            try
            {
                // This is filled only on the update path, so it always belongs to the row
                // currently being updated.
                ShipmentContainerInfo shipmentcontainerOldInfo;
                foreach (ShipmentContainerInfo shipModel in shipmentcontainerList)
                {
                    // An inactive record is a bare container. Only its type and update stamp
                    // change, and no audit entry is written.
                    if (shipModel.IsActive == "N")//IsActive=N时，仅调整箱型
                    {
                        // In this branch the update's row count is ignored and the result string
                        // is not set. A list made only of inactive records therefore returns an
                        // empty string.
                        shipModel.UpdatedBy = pubParasInfo.UserID;
                        shipModel.UpdatedDate = System.DateTime.Now;
                        // The same update call serves full rows. Which columns an inactive record
                        // actually changes is left to the data layer.
                        shipmentContainerDA.UpdateShipmentContainer(db, tran, shipModel, dataBaseID[0]);
                    }
                    else if (shipModel.Qty == 0)    //input qty is zero then DELETE
                    {
                        // A zero quantity removes the row matched by container, order, SKU and
                        // order line, so other lines in the same container stay untouched.
                        if (shipmentContainerDA.DeleteShipmentContainerByOrderLineID(db, tran, shipModel.ContainerID, shipModel.OrderID, shipModel.SkuID, shipModel.OrderLineID, dataBaseID[0]) > 0)
                        {
                            // 添加审核日志
                            auditDataBLL.InsertAuditData<ShipmentContainerInfo>(db, tran, shipModel, null, AuditAction.Delete, pubParasInfo.UserID, "SHIPMENT_CONTAINER", dataBaseID[0]);

                            ls_containerID = shipModel.ContainerID;
                        }
                    }
                    else
                    {
                        // Unlike the inactive branch, this path sets `UpdatedBy` but not
                        // `UpdatedDate`, so the update date is whatever the caller supplied.
                        shipModel.UpdatedBy = pubParasInfo.UserID;
                        //先检查发货指令是否已经存在这个单,如果存在则Update
                        if (shipmentContainerDA.CheckShipmentContainerIDUnique(db, tran, shipModel.ContainerID, shipModel.OrderID, shipModel.SkuID, shipModel.OrderLineID, dataBaseID[0]))
                        {
                            // The old record is read before the update so the audit entry can hold
                            // both old and new values.
                            shipmentcontainerOldInfo = shipmentContainerDA.GetShipmentContainerByID(db, tran, shipModel.ContainerID, dataBaseID[0]);
                            // The audit entry is written only when the update touched a row, so a
                            // missing row leaves no audit trace.
                            if (shipmentContainerDA.UpdateShipmentContainer(db, tran, shipModel, dataBaseID[0]) > 0)
                            {
                                //更新
                                ls_containerID = shipModel.ContainerID;
                                // 添加审核日志
                                auditDataBLL.InsertAuditData<ShipmentContainerInfo>(db, tran, shipmentcontainerOldInfo, shipModel, AuditAction.Update, pubParasInfo.UserID, "SHIPMENT_CONTAINER", dataBaseID[0]);
                            }
                        }
                        else
                        {
                            //不存在则insert
                            if (shipmentContainerDA.InsertShipmentContainer(db, tran, shipModel, dataBaseID[0]) > 0)
                            {
                                // An inserted row also counts as a change, so its container ID can
                                // become the returned value.
                                ls_containerID = shipModel.ContainerID;
                                // 添加审核日志
                                auditDataBLL.InsertAuditData<ShipmentContainerInfo>(db, tran, null, shipModel, AuditAction.Insert, pubParasInfo.UserID, "SHIPMENT_CONTAINER", dataBaseID[0]);
                            }
                        }
                    }
                }
                // The commit covers the mixed updates, deletes and inserts from all branches as
                // one unit.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // On rollback, the returned ID may still name a row whose change was undone.
                tran.Rollback();
                // The exception is passed to the shared handler; this method adds no message of
                // its own.
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                // The connection is closed whether the transaction committed or rolled back.
                conn.Close();
            }
            // Only the ID of the last row that changed something is returned.
            return ls_containerID;
        }

        /// <summary>
        ///  删除装箱单信息
        /// </summary>
        /// <param name="shipmentContainerID">装箱单ID</param>
        /// <returns>影响行数</returns>
        public string DeleteShipmentContainer(List<string> shipmentContainerID)
        {
            // The result is built only after the delete succeeds, so it stays empty when the
            // delete call reports zero rows.
            string ls_contID = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            // The snapshot reads, the delete and the audit writes all run inside this one
            // transaction.
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The snapshots are gathered before any delete so they can be audited afterwards.
                List<ShipmentContainerInfo> shipmentcontainerInfoList = new List<ShipmentContainerInfo>();
                ShipmentContainerInfo shipmentcontainerInfo = null;
                foreach (string str in shipmentContainerID)
                {
                    // The records are read before deletion so each audit entry still has the
                    // deleted data. The list index matches the ID index.
                    shipmentcontainerInfo = shipmentContainerDA.GetShipmentContainerByID(db, tran, str, dataBaseID[0]);
                    // Whatever the lookup returns, including a missing record, is added, so the
                    // list length always equals the number of IDs.
                    shipmentcontainerInfoList.Add(shipmentcontainerInfo);
                }

                // The audit helper is created only after all snapshots are read.
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //删除
                if (shipmentContainerDA.DeleteShipmentContainer(db, tran, shipmentContainerID, dataBaseID[0]) > 0)
                {
                    // Audit entries and result text cover every ID in the input whenever the
                    // single delete call reports at least one row. For example, with IDs A and B
                    // where only A existed, the count is 1 and both A and B are audited and
                    // listed.
                    for (int i = 0; i < shipmentContainerID.Count; i++)
                    {
                        // 添加审核日志
                        auditDataBLL.InsertAuditData<ShipmentContainerInfo>(db, tran, shipmentcontainerInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "SHIPMENT_CONTAINER", dataBaseID[0]);
                        // The result is semicolon separated with a trailing semicolon, for example
                        // "A;B;".
                        ls_contID += shipmentContainerID[i] + ";";
                    }
                }

                // Committing makes the deletes and their audit rows permanent together.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // A rollback restores every deleted row along with the audit entries written so
                // far.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            // After a rollback this may still hold IDs that were appended before the failure.
            return ls_contID;
        }

        /// <summary>
        /// 扫描检查
        /// </summary>
        /// <param name="shipmentcontainerList">装箱单实体</param>
        /// <returns> 成功:Container， 失败：""</returns>
        public string ScanShipmentContainer(List<ShipmentContainerInfo> shipmentcontainerList)
        {
            // A scan batch runs in one transaction, so the auto-created containers and the scanned
            // lines commit together.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // This receives the SKU of each row that is written, so the last successful row wins.
            string skuID = string.Empty;
            try
            {
                #region 先创建容器

                // For each scanned row, the method first makes sure the container exists on the
                // order, and then inserts or updates the scanned line itself.
                foreach (ShipmentContainerInfo shipmentcontainerInfo in shipmentcontainerList)
                {
                    // A scanned item needs its container to exist on the order first. A bare
                    // container record is created with IsActive "N", zero quantities and an empty
                    // SKU.
                    if (!shipmentContainerDA.CheckShipmentContainerIDUnique(db, tran, shipmentcontainerInfo.ContainerID, shipmentcontainerInfo.OrderID, dataBaseID[0]))
                    {
                        //不存在该容器，创建该容器
                        ShipmentContainerInfo shipmentcontainerNew = new ShipmentContainerInfo();
                        // Only the container, the order and the measures are copied from the scan;
                        // the SKU, line and owner fields are blanked below.
                        shipmentcontainerNew.ContainerID = shipmentcontainerInfo.ContainerID;
                        shipmentcontainerNew.ContainerType = shipmentcontainerInfo.ContainerType;
                        shipmentcontainerNew.OrderID = shipmentcontainerInfo.OrderID;
                        // The bare container is marked inactive, the same flag the update method
                        // handles by changing only the container type.
                        shipmentcontainerNew.IsActive = "N";

                        shipmentcontainerNew.Length = shipmentcontainerInfo.Length;
                        shipmentcontainerNew.MultiFlag = shipmentcontainerInfo.MultiFlag;
                        // Both quantities start at zero because the bare record carries no goods.
                        shipmentcontainerNew.Qty = 0;
                        // The status is set to the literal "OK" for new container records, as the
                        // import does too.
                        shipmentcontainerNew.Status = "OK";
                        shipmentcontainerNew.TotalQty = 0;
                        shipmentcontainerNew.UomID = "";
                        shipmentcontainerNew.SkuID = "";
                        // Value, volume, weight and size come from the first scanned row that
                        // needs the container.
                        shipmentcontainerNew.Value = shipmentcontainerInfo.Value;
                        shipmentcontainerNew.Volume = shipmentcontainerInfo.Volume;
                        shipmentcontainerNew.Weight = shipmentcontainerInfo.Weight;
                        shipmentcontainerNew.Width = shipmentcontainerInfo.Width;
                        shipmentcontainerNew.ExternOrderID = "";
                        shipmentcontainerNew.ExternLineID = "";
                        shipmentcontainerNew.Barcode = "";
                        shipmentcontainerNew.OwnerID = "";
                        shipmentcontainerNew.CreatedBy = shipmentcontainerInfo.CreatedBy;
                        // The new container takes its creator from the incoming record, not from
                        // the current user.
                        shipmentcontainerNew.UpdatedBy = shipmentcontainerNew.CreatedBy;
                        // The insert's row count is not checked, and no audit entry is written
                        // anywhere in the scan method.
                        shipmentContainerDA.InsertShipmentContainer(db, tran, shipmentcontainerNew, dataBaseID[0]);
                    }
                    #endregion

                    #region 1、根据扫描来新增装箱单
                    // The scanned line carries the current user as updater before it is written.
                    shipmentcontainerInfo.UpdatedBy = pubParasInfo.UserID;
                    //先检查新的订单行是否正确,如果存在则Update
                    if (shipmentContainerDA.CheckShipmentContainerIDUnique(db, tran, shipmentcontainerInfo.ContainerID, shipmentcontainerInfo.OrderID, shipmentcontainerInfo.SkuID, shipmentcontainerInfo.OrderLineID, dataBaseID[0]))
                    {
                        //更新
                        if (shipmentContainerDA.ScanUpdateShipmentContainer(db, tran, shipmentcontainerInfo, dataBaseID[0]) > 0)
                        {
                            // An empty SKU counts as a result too, so a successful write can still
                            // return an empty string.
                            skuID = shipmentcontainerInfo.SkuID;
                        }
                    }
                    else
                    {
                        //不存在则insert
                        if (shipmentContainerDA.InsertShipmentContainer(db, tran, shipmentcontainerInfo, dataBaseID[0]) > 0)
                        {
                            // An inserted scan line sets the result the same way an update does.
                            skuID = shipmentcontainerInfo.SkuID;
                        }
                    }
                    #endregion
                }
                // Commit happens only after every row in the batch has been processed.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failure anywhere in the batch also removes the containers created earlier in
                // the same batch.
                tran.Rollback();
                // After a rollback, `skuID` may still hold the SKU of a row that was undone.
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                // The connection is closed on both the commit path and the rollback path.
                conn.Close();
            }
            // The SKU of the last row written is returned. An empty string means no row was
            // written.
            return skuID;
        }


        /// <summary>
        /// 根据导入数据导入装箱单信息
        /// </summary>
        public string ShippingContainerDetailImportByData(string[][] ImportByData)
        {
            // This local holds the first database ID and hides the field of the same name for the
            // rest of the method.
            string dataBaseID = "";
            // The outer try covers parsing and validation; the inner try further down covers the
            // database writes.
            try
            {
                // If the field is null, this indexer throws inside the outer try and the outer
                // catch handles it.
                dataBaseID = this.dataBaseID[0];
                //把数据加入实体类中
                List<ShipmentContainerInfo> shipmentcontainerList = new List<ShipmentContainerInfo>();
                // Row 0 is the header row. Each later row is matched to it column by column, so
                // the header names decide which field a cell fills.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    // A fresh entity per data row means a column missing from the sheet leaves
                    // that field at its default value.
                    ShipmentContainerInfo shipmentcontainerInfo = new ShipmentContainerInfo();
                    shipmentcontainerInfo.CreatedBy = this.pubParasInfo.UserID;
                    shipmentcontainerInfo.UpdatedBy = this.pubParasInfo.UserID;
                    // Each row is read up to its own length, and every cell index must also exist
                    // in the header row.
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        // Header names are trimmed and upper-cased, so "container_id " and
                        // "CONTAINER_ID" both match. Columns not listed below are skipped.
                        string ColumnName = ImportByData[0][j].ToUpper().Trim();
                        // Matching is on the exact normalised header text; a header with inner
                        // spaces will not match.
                        switch (ColumnName)
                        {
                            // An empty cell leaves `ContainerID` unset, and the check after the
                            // loop then rejects the row.
                            case "CONTAINER_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.ContainerID = ImportByData[i][j];
                                }
                                break;
                            // When the sheet has no container type column at all, the type stays
                            // at the entity default instead of "Small".
                            case "CONTAINER_TYPE":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.ContainerType = ImportByData[i][j];
                                }
                                else
                                {
                                    // An empty container type falls back to "Small".
                                    shipmentcontainerInfo.ContainerType = "Small";
                                }
                                break;
                            // The parent container is read only by the import; no other method in
                            // this class sets it.
                            case "PARENT_CONTAINER_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.ParentContainerID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.ParentContainerID = "";
                                }
                                break;
                            // `double.Parse` uses the current culture, so the decimal separator
                            // expected in the sheet depends on the machine's locale.
                            case "LENGTH":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    // A non-numeric cell makes the parse throw, which stops the
                                    // whole import before any write.
                                    shipmentcontainerInfo.Length = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Length = 0;
                                }
                                break;
                            // Width follows the same rule as length: an empty cell gives 0 and any
                            // other text must parse.
                            case "WIDTH":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Width = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Width = 0;
                                }
                                break;
                            // The height column uses the same rule as length and width.
                            case "HEIGHT":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Height = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Height = 0;
                                }
                                break;
                            // Volume and weight are stored as given; nothing here derives them
                            // from the dimensions.
                            case "VOLUME":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Volume = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Volume = 0;
                                }
                                break;
                            case "WEIGHT":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Weight = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Weight = 0;
                                }
                                break;
                            // An imported value is taken from the sheet, unlike the insert method,
                            // which recalculates it from the SKU price.
                            case "VALUE":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Value = double.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Value = 0;
                                }
                                break;
                            // `WorkerID` is set only by the import.
                            case "WORKER_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.WorkerID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.WorkerID = "";
                                }
                                break;
                            // The empty-string fallback lets the order check below report the row
                            // rather than fail on a null.
                            case "ORDER_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.OrderID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.OrderID = "";
                                }
                                break;
                            // `int.Parse` accepts only whole numbers, so a value such as "1.0"
                            // throws and stops the import.
                            case "ORDER_LINE_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    // An empty line number becomes 0, which the order-line lookup
                                    // then has to match when a SKU is given.
                                    shipmentcontainerInfo.OrderLineID = int.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.OrderLineID = 0;
                                }
                                break;
                            // The owner ID is later compared, ignoring case, with the owner on the
                            // order line.
                            case "OWNER_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.OwnerID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.OwnerID = "";
                                }
                                break;
                            // An empty SKU makes the row a container-only row, both in validation
                            // and when it is stored.
                            case "SKU_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.SkuID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.SkuID = "";
                                }
                                break;
                            case "QTY":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Qty = decimal.Parse(ImportByData[i][j]);
                                }
                                else
                                {
                                    shipmentcontainerInfo.Qty = 0;
                                }
                                break;
                            // The unit of measure is stored as given and is not checked against
                            // the SKU.
                            case "UOM_ID":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.UomID = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.UomID = "";
                                }
                                break;
                            // The barcode is copied as given; nothing here checks it.
                            case "BARCODE":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.Barcode = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.Barcode = "";
                                }
                                break;
                            // The container number and the seal number are set only by the import.
                            case "CONTAINER_NO":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.ContainerNO = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.ContainerNO = "";
                                }
                                break;
                            case "SEAL_NO":
                                if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                {
                                    shipmentcontainerInfo.SealNO = ImportByData[i][j];
                                }
                                else
                                {
                                    shipmentcontainerInfo.SealNO = "";
                                }
                                break;
                        }
                    }


                    //增加校验
                    if (String.IsNullOrEmpty(shipmentcontainerInfo.ContainerID))
                    {
                        // The number reported is i + 1, counting the header as row 1. For example,
                        // i = 1 is reported as row 2, the first data row.
                        throw new Exception("行号(" + (i + 1) + ")容器ID不能为空!");
                    }

                    // Rows are checked in order, so the first bad row stops the import and later
                    // rows are never checked.
                    if (String.IsNullOrEmpty(shipmentcontainerInfo.OrderID))
                    {
                        throw new Exception("行号(" + (i + 1) + ")订单号不能为空!");
                    }

                    //数据校验,检查订单是否存在
                    if (!ordersDA.CheckOrdersIDUnique(shipmentcontainerInfo.OrderID, dataBaseID))
                    {
                        //如果获取的对象等于空,说明不存在该对象
                        throw new Exception("行号(" + (i + 1) + ")订单号有误，系统不存在该发货订单!");
                    }
                    else
                    {
                        // The order line is checked only when a SKU is given. Container-only rows
                        // need just a valid order.
                        if (!String.IsNullOrEmpty(shipmentcontainerInfo.SkuID))
                        {
                            // The line number is passed as text, and the caller's parameter entity
                            // goes with it.
                            OrderDetailInfo orderDetailModel = orderDetailDA.GetOrderDetailByID(shipmentcontainerInfo.OrderID, shipmentcontainerInfo.OrderLineID.ToString(), dataBaseID, pubParasInfo);
                            if (orderDetailModel != null)
                            {
                                // SKU and owner are compared without regard to case against the
                                // order line named by ORDER_LINE_ID.
                                if (orderDetailModel.SkuID.ToUpper() != shipmentcontainerInfo.SkuID.ToUpper())
                                {
                                    throw new Exception("行号(" + (i + 1) + ")货品代码有误，订单行(" + shipmentcontainerInfo.OrderLineID + ")不存在该货品!");
                                }

                                if (orderDetailModel.OwnerID.ToUpper() != shipmentcontainerInfo.OwnerID.ToUpper())
                                {
                                    // The owner match is needed as well as the SKU match, so a
                                    // correct SKU under another owner is rejected.
                                    throw new Exception("行号(" + (i + 1) + ")货主代码有误，订单行(" + shipmentcontainerInfo.OrderLineID + ")不存在该货主!");
                                }
                            }
                            else
                            {
                                // This message covers a line number that does not exist on the
                                // order.
                                throw new Exception("行号(" + (i + 1) + ")订单行有误，订单不存在该明细行!");
                            }
                        }
                    }
                    // The dates are set only after the row has passed validation.
                    shipmentcontainerInfo.CreatedBy = this.pubParasInfo.UserID;
                    shipmentcontainerInfo.UpdatedBy = this.pubParasInfo.UserID;
                    shipmentcontainerInfo.CreatedDate = System.DateTime.Now;
                    shipmentcontainerInfo.UpdatedDate = System.DateTime.Now;
                    shipmentcontainerInfo.ExternOrderID = "";
                    shipmentcontainerInfo.ExternLineID = "";
                    // Every imported row gets status "OK" and multi-flag "Y" whatever the sheet
                    // holds.
                    shipmentcontainerInfo.Status = "OK";
                    shipmentcontainerInfo.MultiFlag = "Y";
                    // An imported line starts with its total equal to its own quantity.
                    shipmentcontainerInfo.TotalQty = shipmentcontainerInfo.Qty;   //总数量等于实际数量
                    // Rows are stored in sheet order, and the writes below follow that order.
                    shipmentcontainerList.Add(shipmentcontainerInfo);
                }

                // A sheet with only a header row builds no records and leaves the database
                // untouched.
                if (shipmentcontainerList != null && shipmentcontainerList.Count > 0)
                {
                    // The connection opens only after all rows are validated, so a rejected sheet
                    // never touches the database.
                    DataBase db = new DataBase();
                    DbConnection conn = db.connection;
                    conn.Open();
                    DbTransaction tran = conn.BeginTransaction();
                    try
                    {
                        //删除之前的数据
                        List<string> deletedOrderIDs = new List<string>();
                        // All existing packing rows of each order in the sheet are cleared before
                        // the new rows go in. For example, rows for orders O1, O1 and O2 trigger
                        // two deletes.
                        foreach (ShipmentContainerInfo item in shipmentcontainerList)
                        {
                            // The list of deleted orders makes sure each order is cleared once,
                            // even when many rows share it.
                            if (!deletedOrderIDs.Contains(item.OrderID))
                            {
                                deletedOrderIDs.Add(item.OrderID);
                                // The delete is filtered by order with an empty second argument,
                                // inside the same transaction as the inserts.
                                shipmentContainerDA.DeleteShipmentContainerByWhere(db, tran, item.OrderID, "", dataBaseID);
                            }
                        }

                        // Rows are written in sheet order, so the totals added up for a container
                        // depend on the rows that came before.
                        for (int i = 0; i < shipmentcontainerList.Count; i++)
                        {
                            // A row with no SKU but a container type only declares an empty
                            // container. It is stored as IsActive "N", and only if that container
                            // is not already on the order.
                            if (shipmentcontainerList[i].SkuID.Trim() == "" && shipmentcontainerList[i].ContainerType.Trim() != "")//当货品ID为空时
                            {
                                //不存在该容器，创建该容器
                                if (!shipmentContainerDA.CheckShipmentContainerIDUnique(db, tran, shipmentcontainerList[i].ContainerID, shipmentcontainerList[i].OrderID, "", dataBaseID))
                                {
                                    // A container-only row is marked inactive, like the bare
                                    // containers the scan method creates.
                                    shipmentcontainerList[i].IsActive = "N";
                                    // If that container is already on the order, the row is
                                    // skipped without error.
                                    shipmentContainerDA.InsertShipmentContainer(db, tran, shipmentcontainerList[i], dataBaseID);
                                }
                            }
                            else
                            {
                                //先插入一个主表ID
                                shipmentcontainerList[i].IsActive = "Y";
                                // Every SKU row is inserted as a new active row; no check for an
                                // existing identical row is made here.
                                shipmentContainerDA.InsertShipmentContainer(db, tran, shipmentcontainerList[i], dataBaseID);

                                // The container record read back here takes this row's quantity
                                // and measures added on top of its own. For example, TotalQty 10
                                // plus a row Qty of 5 gives 15.
                                ShipmentContainerInfo shipmentcontainerOldInfo = shipmentContainerDA.GetShipmentContainerByID(db, tran, shipmentcontainerList[i].ContainerID, dataBaseID);
                                // If the read-back finds nothing, the row stays inserted but
                                // nothing is added to any container totals.
                                if (shipmentcontainerOldInfo != null)
                                {
                                    // Only `TotalQty` is accumulated; the read-back record's own
                                    // `Qty` is left as it was.
                                    shipmentcontainerOldInfo.TotalQty += shipmentcontainerList[i].Qty;
                                    shipmentcontainerOldInfo.Length += shipmentcontainerList[i].Length;
                                    shipmentcontainerOldInfo.Width += shipmentcontainerList[i].Width;
                                    shipmentcontainerOldInfo.Height += shipmentcontainerList[i].Height;
                                    shipmentcontainerOldInfo.Volume += shipmentcontainerList[i].Volume;
                                    shipmentcontainerOldInfo.Weight += shipmentcontainerList[i].Weight;
                                    shipmentcontainerOldInfo.Value += shipmentcontainerList[i].Value;
                                    // The accumulated record is stamped with the current user
                                    // before it is written back.
                                    shipmentcontainerOldInfo.UpdatedBy = this.pubParasInfo.UserID;
                                    // The sums are written back through the general update in the
                                    // same transaction as the insert.
                                    shipmentContainerDA.UpdateShipmentContainer(db, tran, shipmentcontainerOldInfo, dataBaseID);
                                }
                            }

                        }
                        // One commit covers the deletes, the inserts and the accumulated totals.
                        tran.Commit();
                    }
                    catch (Exception ex)
                    {
                        // If any insert or update fails, the earlier delete is rolled back as
                        // well, so the order keeps its previous packing data.
                        tran.Rollback();
                        // Write errors are handled here and are not passed on to the outer catch.
                        CommonErrorHandler.ErrorHandler(ex);
                    }
                    finally
                    {
                        // The connection is closed whether the writes committed or rolled back.
                        conn.Close();
                    }
                }
            }
            catch (Exception ex)
            {
                // Validation and parse errors are thrown before the transaction opens, so nothing
                // is deleted when any row is rejected.
                CommonErrorHandler.ErrorHandler(ex);
            }
            // When the method returns, the result is an empty string whether or not the import
            // succeeded, so callers cannot tell the outcome from it.
            return "";
        }
    }
}
