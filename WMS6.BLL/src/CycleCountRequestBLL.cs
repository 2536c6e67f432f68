/*
 * Wraps the data-access object for cycle count requests with warehouse binding, transactions and
 * audit logging. A constructor turns a warehouse id into a database id list, and every later call
 * passes the first entry of that list to the data-access layer. Reads go straight through. Insert,
 * Update and Delete each open their own connection and transaction, write the record, add an audit
 * row, then commit. On an exception they roll back, and the error goes to CommonErrorHandler. Each
 * write returns the affected request id or ids, or an empty string when no row was changed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class CycleCountRequestBLL
    {
        /// <summary>
        /// Static, so every instance of this class shares one data-access object and one
        /// common-method object, both created by the factory when the type is first used.
        /// </summary>
        private static readonly ICycleCountRequestDA CycleCountRequestDA = DataAccess.CreateCycleCountRequestDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Set from GetDataBaseID(currentWH), and the methods here read only element [0]. It stays
        /// null after the parameterless constructor, after an empty warehouse id, or when the
        /// lookup returns null. Any later method then throws NullReferenceException when it indexes
        /// dataBaseID[0].
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Assigned only by the PubParasInfo constructor, and only when the database lookup
        /// succeeds. Insert, Update and Delete read pubParasInfo.UserID for the audit row, so they
        /// need an instance built that way; after the string constructor it is null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public CycleCountRequestBLL()
        { }
        /// <summary>
        /// Raises alert C002 for a null or empty warehouse id and C001 when no database id list is
        /// found. It never sets pubParasInfo, so this instance suits the read methods.
        /// </summary>
        public CycleCountRequestBLL(string currentWH)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(currentWH))
            {
                // 根据库房id获得dataBaseID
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
        /// 主要用于抛出异常信息
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public CycleCountRequestBLL(PubParasInfo tempPubParasInfo)
        {
            // 库房ID不为空；
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // 根据库房id获得dataBaseID
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                // The caller's object is kept only on this success path. After either alert
                // pubParasInfo stays null, and the alerts use the caller's UserLanguage.
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else 
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }

        }



        /// <summary>
        /// 获得全部信息。
        /// </summary>
        /// <returns>全部信息。</returns>
        public DataSet GetAllCycleCountRequest()
        {
            // Passes the first database id and the session parameters; the data layer returns the
            // whole result set.
            return CycleCountRequestDA.GetAllCycleCountRequest(dataBaseID[0], pubParasInfo);

        }

        /// <summary>
        /// 用户自定义查询条件查询时触发调用。
        /// </summary>
        /// <param name="obj">用户自定义查询条件。</param>
        /// <returns>查询结果。</returns>
        public DataSet GetCycleCountRequestByQueryEntity(CycleCountRequestQueryEntity RequestEntity)
        {
            // Each non-empty field of the query entity adds one entry of the form column name, a
            // space, then the raw value. For example, RequestID "CC01" and Status "NEW" give "
            // REQUEST_ID CC01" and " STATUS NEW". An entity with every field empty gives an empty
            // list. The list and the entity itself both go to GetCycleCountRequestByQueryList.
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(RequestEntity.RequestID))
            {
                queryList.Add(" REQUEST_ID " + RequestEntity.RequestID);
            }
            if (!string.IsNullOrEmpty(RequestEntity.Status))
            {
                queryList.Add(" STATUS " + RequestEntity.Status);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdStart))
            {
                queryList.Add("OWNER_ID_START " + RequestEntity.OwnerIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                queryList.Add(" OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.OwnerIdEnd))
            {
                queryList.Add(" OWNER_ID_END " + RequestEntity.OwnerIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdStart))
            {
                queryList.Add(" SKU_ID_START " + RequestEntity.SkuIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.SkuIdEnd))
            {
                queryList.Add(" SKU_ID_END " + RequestEntity.SkuIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocStart))
            {
                queryList.Add(" LOC_START " + RequestEntity.LocStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocEnd))
            {
                queryList.Add(" LOC_END " + RequestEntity.LocEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelStart))
            {
                queryList.Add(" LOC_LEVEL_START " + RequestEntity.LocLevelStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.LocLevelEnd))
            {
                queryList.Add(" LOC_LEVEL_END " + RequestEntity.LocLevelEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdStart))
            {
                queryList.Add(" ZONE_ID_START " + RequestEntity.ZoneIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.ZoneIdEnd))
            {
                queryList.Add(" ZONE_ID_END " + RequestEntity.ZoneIdEnd);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdStart))
            {
                queryList.Add(" AREA_ID_START " + RequestEntity.AreaIdStart);
            }
            if (!string.IsNullOrEmpty(RequestEntity.AreaIdEnd))
            {
                queryList.Add(" AREA_ID_END " + RequestEntity.AreaIdEnd);
            }
            // condition over

            DataSet ds = CycleCountRequestDA.GetCycleCountRequestByQueryList(queryList, RequestEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据ID查询时触发调用。
        /// </summary>
        /// <param name="id">根据ID。</param>
        /// <returns>查询结果。</returns>
        public CycleCountRequestInfo GetCycleCountRequestInfoByID(string id)
        {
            // Reads one request with no transaction open.
            CycleCountRequestInfo returnInfo = CycleCountRequestDA.GetCycleCountRequestByID(id, dataBaseID[0],pubParasInfo);                        
            return returnInfo;
        }

        /// <summary>
        /// 新建时触发。 
        /// </summary>
        /// <param name="obj">控件中的数据。</param>
        /// <returns>影响的记录数。</returns>
        public string InsertCycleCountRequest(CycleCountRequestInfo obj)
        {
            // The first database id, which is passed as the final argument to number generation
            // and to the insert.
            string action = dataBaseID[0];
            //调用临时SQL执行数据库事物
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            // The connection is opened and the transaction begun before the try block, so a
            // failure here reaches the caller directly and bypasses the rollback and the handler.
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // 如果用户没有输入，则自动生成单据号
                if (string.IsNullOrEmpty(obj.RequestID))
                {
                    // The next number for the "CYCLE_COUNT_REQUEST" key is drawn inside the same
                    // transaction, so a rollback later in this method also undoes the draw.
                    obj.RequestID = commonMethod.GenNextNumStr(dataBase, tran, "CYCLE_COUNT_REQUEST", action);
                }

                // 设置创建日期，修改日期，修改人
                obj.UpdatedBy = obj.CreatedBy;
                // The two DateTime.Now calls are separate, so CreatedDate and UpdatedDate can
                // differ by a few ticks.
                obj.CreatedDate = DateTime.Now;
                obj.UpdatedDate = DateTime.Now;

                // The id is returned only when the data layer reports at least one inserted row.
                // When it reports zero, the commit still runs and the method returns an empty
                // string.
                if (CycleCountRequestDA.InsertCycleCountRequest(dataBase, tran, obj, action) > 0)
                {

                    result = obj.RequestID;  //新建成功对数据库进行实际操作
                    // 插入审计日志
                    AuditDataBLL bll = new AuditDataBLL();
                    // The audit row uses the same dataBase and tran, so it commits or rolls back
                    // with the insert. The old value is null and the new value is obj.
                    bll.InsertAuditData<CycleCountRequestInfo>(dataBase, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "CYCLE_COUNT_REQUEST", dataBaseID[0]);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // Undoes every write made in this transaction, including the number drawn for
                // RequestID.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }

            return result;
        }


        /// <summary>
        /// 修改时触发。
        /// </summary>
        /// <param name="obj">控件中的数据。</param>
        /// <returns>影响的记录数。</returns>
        public string UpdateCycleCountRequest(CycleCountRequestInfo obj)
        {
            string action = dataBaseID[0];
            //调用临时SQL执行数据库事物
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // The current row is read inside the transaction before the update runs, so the
                // audit entry records the values as they were before the change.
                CycleCountRequestInfo oldInfo = CycleCountRequestDA.GetCycleCountRequestByID(dataBase, tran, obj.RequestID, dataBaseID[0], pubParasInfo);
                if (CycleCountRequestDA.UpdateCycleCountRequest(dataBase, tran, obj, action) > 0)
                {
                    result = obj.RequestID;  // 更新成功对数据库进行实际操作

                    // 插入审计日志                    
                    AuditDataBLL bll = new AuditDataBLL();
                    // This audit overload is called with no dataBase or tran arguments, unlike the
                    // insert and delete paths.
                    bll.InsertAuditData<CycleCountRequestInfo>(oldInfo, obj, AuditAction.Update, pubParasInfo.UserID, "CYCLE_COUNT_REQUEST", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }

            return result;
        }

        /// <summary>
        /// 删除时触发。
        /// </summary>
        /// <param name="IDS">主键集合。</param>
        /// <returns>影响的记录数。</returns>
        public string DeleteCycleCountRequest(List<string> IDS)
        {
            //调用临时SQL执行数据库事物
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // Snapshot of every row about to be deleted; the delete audit entries need the old
                // values.
                List<CycleCountRequestInfo> oldInfoIds = new List<CycleCountRequestInfo>();
                CycleCountRequestInfo info = null;
                // 插入审计日志时即是从数据库得到所有的需要删除的对象  因此为了防止删除时出现的并发问题可以在删除方法中调用
                foreach (string id in IDS)
                {
                    // Rows are looked up in the order of IDS, so oldInfoIds[i] always pairs with
                    // IDS[i] in the audit loop below.
                    info = CycleCountRequestDA.GetCycleCountRequestByID(dataBase, tran, id, dataBaseID[0], pubParasInfo);
                    oldInfoIds.Add(info);
                }
                AuditDataBLL bll = new AuditDataBLL();
                // The audit loop runs once per requested id, but only when the delete reports at
                // least one row removed.
                if (CycleCountRequestDA.DeleteCycleCountRequest(dataBase, tran, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // 插入审计日志
                        bll.InsertAuditData<CycleCountRequestInfo>(dataBase, tran, oldInfoIds[i], null, AuditAction.Delete, pubParasInfo.UserID, "CYCLE_COUNT_REQUEST", dataBaseID[0]);

                        result += IDS[i] + ",";
                    }
                    // Drops the trailing comma. For example, IDS ["R1","R2"] builds "R1,R2," and
                    // then returns "R1,R2".
                    result = result.Substring(0, result.Length - 1);
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.LOGGER);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
    }
}
