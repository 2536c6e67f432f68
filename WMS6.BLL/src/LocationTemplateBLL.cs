/*
 * Manages location template records. Reads go straight to a data-access object that all instances
 * share. Insert, Update and Delete each open their own connection and transaction, change the
 * data, and write an audit row in that same transaction before committing. A constructor must
 * first resolve the warehouse to a list of database IDs, because every method reads dataBaseID:
 * reads pass only its first entry, and writes pass the whole list. When a write fails, the
 * transaction is rolled back, the error goes to the common error handler, and the method's result
 * stays empty.
 */
#region

using System;
using System.Collections.Generic;
using System.Data;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

#endregion

namespace WMS6.BLL
{
    public class LocationTemplateBLL : IBaseInfo
    {
        /// <summary>
        ///     数据层接口静态对象
        /// </summary>
        private static readonly ILocationTemplateDA locationTemplateDA = DataAccess.CreateLocationTemplateDA();

        /// <summary>
        /// Resolves a warehouse name to its list of database IDs. Only the constructors use it.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Every data method needs this to be non-null with at least one entry. Only the warehouse
        /// constructors assign it.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Caller context: the write methods take UserID from it for audit rows and UserLanguage
        /// for alert text. Only the PubParasInfo constructor assigns it, and only when the ID
        /// lookup succeeds.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public LocationTemplateBLL()
        {
        }

        public LocationTemplateBLL(string currentWH)
        {
            // A null or empty warehouse raises alert C002 and leaves dataBaseID unset.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // A null lookup result raises alert C001.
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        public LocationTemplateBLL(PubParasInfo tempPubParasInfo)
        {
            // Makes the same checks as the string constructor, but localizes the alerts with the
            // caller's UserLanguage.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (this.dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",
                                                            tempPubParasInfo.UserLanguage);
            }
        }

        #region 获取记录

        /// <summary>
        ///     DataTable信息方法
        /// </summary>
        public DataSet GetAllInfo()
        {
            // Reads use only the first database ID.
            return locationTemplateDA.GetAllLocationTemplate(this.dataBaseID[0]);
        }

        /// <summary>
        ///     查询方法
        /// </summary>
        /// <param name="obj">查询对象</param>
        /// <returns>查询结果</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The argument is cast as LocationTemplateQueryEntity. Each non-empty field becomes
            // one condition string.
            var queryStruct = obj as LocationTemplateQueryEntity;
            var queryInfoList = new List<string>();

            if (!string.IsNullOrEmpty(queryStruct.IsActive))
            {
                // The field value is concatenated right after the column name, with no operator or
                // quoting added here. The condition list and the entity both go to the data layer.
                queryInfoList.Add(" IS_ACTIVE " + queryStruct.IsActive);
            }

            if (!string.IsNullOrEmpty(queryStruct.LocTemplateID))
            {
                queryInfoList.Add(" LOC_TEMPLATE_ID " + queryStruct.LocTemplateID);
            }

            var ds = locationTemplateDA.GetLocationTemplateByQueryList(queryInfoList, queryStruct, this.dataBaseID[0]);
            return ds;
        }

        #endregion

        #region 获取对象接口实现方法

        /// <summary>
        ///     根据ID获取相应信息的方法
        /// </summary>
        /// <param name="locationTemplateID">ID值</param>
        /// <returns>查询到的对象</returns>
        public object GetInfoByID(string locationTemplateID)
        {
            // Reads outside any transaction, against the first database ID.
            return locationTemplateDA.GetLocationTemplateByID(locationTemplateID, this.dataBaseID[0]);
        }

        #endregion

        #region 修改记录

        /// <summary>
        ///     插入方法
        /// </summary>
        /// <param name="obj">要插入的信息</param>
        /// <returns>0/1 失败/成功</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert reports at least one affected row, so an empty return
            // means nothing was added.
            var locationTemplateID = string.Empty;
            var dataBase = new DataBase();
            var conn = dataBase.connection;
            // Opening the connection and starting the transaction happen before the try block, so
            // failures there are not caught here. Once inside the try, finally closes the
            // connection on every path.
            conn.Open();
            var trans = conn.BeginTransaction();

            try
            {
                var tempLocationTemplateInfo = obj as LocationTemplateInfo;

                // A true result from the uniqueness check raises alert F2320_001, with the
                // template ID as its only parameter.
                if (locationTemplateDA.CheckLocationTemplateIDUnique(dataBase,
                                                                     trans,
                                                                     tempLocationTemplateInfo.LocTemplateID,
                                                                     dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2320_001",
                                                                pubParasInfo.UserLanguage,
                                                                new List<string>(1)
                                                                    {
                                                                        tempLocationTemplateInfo.LocTemplateID
                                                                    });
                }

                // New records start with UpdatedBy equal to CreatedBy. The two timestamps come
                // from separate DateTime.Now calls, so they can differ slightly.
                tempLocationTemplateInfo.UpdatedBy = tempLocationTemplateInfo.CreatedBy;
                tempLocationTemplateInfo.CreatedDate = DateTime.Now;
                tempLocationTemplateInfo.UpdatedDate = DateTime.Now;

                if (locationTemplateDA.InsertLocationTemplate(dataBase,
                                                              trans,
                                                              tempLocationTemplateInfo,
                                                              this.dataBaseID) > 0)
                {
                    var auditDataBLL = new AuditDataBLL();

                    // Writes an audit row with no old value and the new object. It shares the
                    // transaction, so it commits or rolls back together with the insert.
                    auditDataBLL.InsertAuditData(dataBase,
                                                 trans,
                                                 null,
                                                 tempLocationTemplateInfo,
                                                 AuditAction.Insert,
                                                 pubParasInfo.UserID,
                                                 "LOCATION_TEMPLATE",
                                                 this.dataBaseID);

                    locationTemplateID = tempLocationTemplateInfo.LocTemplateID;
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any error undoes both the data change and its audit row.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            return locationTemplateID;
        }

        /// <summary>
        ///     修改方法
        /// </summary>
        /// <param name="obj">要修改的信息</param>
        /// <returns>标识 0/1 失败/成功</returns>
        public string Update(object obj)
        {
            var locationTemplateID = string.Empty;
            var dataBase = new DataBase();
            var conn = dataBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            try
            {
                var tempLocationTemplateInfo = obj as LocationTemplateInfo;
                // Only UpdatedDate is stamped here; UpdatedBy is kept as the caller supplied it.
                tempLocationTemplateInfo.UpdatedDate = DateTime.Now;

                // The old record is read inside the transaction before the update, so the audit
                // gets a before/after pair. Reading it afterwards would record the new values
                // twice.
                var oldLocationTemplateInfo = locationTemplateDA.GetLocationTemplateByID(dataBase,
                                                                                         trans,
                                                                                         tempLocationTemplateInfo.
                                                                                             LocTemplateID,
                                                                                         this.dataBaseID[0]);

                // The audit row and the returned ID depend on the update reporting affected rows.
                // Otherwise the transaction still commits and an empty string is returned.
                if (locationTemplateDA.UpdateLocationTemplate(dataBase,
                                                              trans,
                                                              tempLocationTemplateInfo,
                                                              this.dataBaseID) > 0)
                {
                    var auditDataBLL = new AuditDataBLL();

                    auditDataBLL.InsertAuditData(dataBase,
                                                 trans,
                                                 oldLocationTemplateInfo,
                                                 tempLocationTemplateInfo,
                                                 AuditAction.Update,
                                                 pubParasInfo.UserID,
                                                 "LOCATION_TEMPLATE",
                                                 this.dataBaseID);

                    locationTemplateID = tempLocationTemplateInfo.LocTemplateID;
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            return locationTemplateID;
        }

        /// <summary>
        ///     删除方法
        /// </summary>
        /// <param name="locationTemplateID">要删除的信息</param>
        /// <returns>0/1 失败/成功</returns>
        public string Delete(List<string> locationTemplateID)
        {
            string result = string.Empty;
            var dataBase = new DataBase();
            var conn = dataBase.connection;
            conn.Open();
            var trans = conn.BeginTransaction();

            try
            {
                // The old records must be collected before deletion, because they cannot be read
                // afterwards. Index i in this list matches index i in locationTemplateID.
                var oldLocationTemplateInfoList = new List<LocationTemplateInfo>();

                LocationTemplateInfo oldLocationTemplateInfo = null;
                foreach (var locTemplateId in locationTemplateID)
                {
                    oldLocationTemplateInfo = locationTemplateDA.GetLocationTemplateByID(dataBase,
                                                                                         trans,
                                                                                         locTemplateId,
                                                                                         this.dataBaseID[0]);

                    oldLocationTemplateInfoList.Add(oldLocationTemplateInfo);
                }

                var auditDataBLL = new AuditDataBLL();

                // All IDs are deleted in one data-layer call. Audit rows are written only when
                // that call reports affected rows.
                if (locationTemplateDA.DeleteLocationTemplate(dataBase, trans, locationTemplateID, this.dataBaseID) > 0)
                {
                    for (var i = 0; i < locationTemplateID.Count; i++)
                    {
                        // Each deleted ID gets its own audit row, with its old record and no new
                        // value.
                        auditDataBLL.InsertAuditData(dataBase,
                                                     trans,
                                                     oldLocationTemplateInfoList[i],
                                                     null,
                                                     AuditAction.Delete,
                                                     pubParasInfo.UserID,
                                                     "LOCATION_TEMPLATE",
                                                     this.dataBaseID);

                        // Example: IDs A and B build "A,B,", and the Substring below trims the
                        // trailing comma to give "A,B".
                        result = result + locationTemplateID[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            // Returns the deleted IDs joined by commas, or an empty string when the delete
            // reported no rows.
            return result;
        }

        #endregion
    }
}
