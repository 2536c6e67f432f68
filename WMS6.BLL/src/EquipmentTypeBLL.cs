/*
 * Handles business logic for equipment type records. The constructors resolve a warehouse to its
 * database IDs. The other methods then read, query, insert, update and delete rows through the
 * static IEquipmentTypeDA. Reads and lookups use the first database ID, while most writes pass the
 * whole list. Each write opens its own connection and transaction, loads the prior state where the
 * audit needs it, calls the data-access layer, records an audit row through AuditDataBLL, and
 * commits, or rolls back and logs on any exception. Writes read the user from pubParasInfo, which
 * only the PubParasInfo constructor sets.
 */
using System;
using System.Collections.Generic;

using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.Common;
using System.Data.Common;
using System.Data;

using WMS6.DALFactory;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// EQUIPMENT_TYPE的业务逻辑类
    /// </summary>
    public class EquipmentTypeBLL : IBaseInfo
    {
        #region .ctor

        /// <summary>
        /// 设备档案业务逻辑类
        /// </summary>
        public EquipmentTypeBLL()
        {
           
        }
        /// <summary>
        /// 设备档案业务逻辑类
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public EquipmentTypeBLL(string currentWH)
        {
            // A null or empty warehouse skips the lookup and reports C002, leaving dataBaseID
            // null, so any later call that indexes dataBaseID[0] throws.
            if (!string.IsNullOrEmpty(currentWH))
            {
                // GetDataBaseID maps the warehouse to a list of database IDs; element 0 is the one
                // every read in this class uses.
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
        /// 设备档案业务逻辑类
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public EquipmentTypeBLL(PubParasInfo tempPubParasInfo)
        {
            // Does the same lookup as the string constructor but shows messages in the caller's
            // language; tempPubParasInfo must not be null, since CurrentWH is read before any
            // check.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The user parameters are kept only when the warehouse resolved; Insert,
                    // Update and Delete read UserID from this field, so they need this path to
                    // have succeeded.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        //数据库ID
        private List<string> dataBaseID;
        //用户信息
        private PubParasInfo pubParasInfo = null;
        #endregion

        #region 变量
        /// <summary>
        /// 设备类型数据访问接口
        /// </summary>
        private readonly static IEquipmentTypeDA EquipmentTypeDA =
            DataAccess.CreateEquipmentTypeDA();
        /// <summary>
        /// 通用方法数据访问接口
        /// </summary>
        private readonly static ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        #endregion

        /// <summary>
        /// 取得EQUIPMENT_TYPE表全部信息
        /// </summary>
        #region GetAllInfo
        /// <summary>
        /// 取得所有信息
        /// </summary>
        /// <returns>数据集</returns>
        public DataSet GetAllInfo()
        {
            // Returns the whole data set from the first resolved database, with no filtering.
            return EquipmentTypeDA.GetAllEquipmentType(dataBaseID[0]);
        }
        #endregion

        /// <summary>
        /// 根据查询实体取得EQUIPMENT_TYPE表信息
        /// 每字段都模糊查询
        /// </summary>
        #region GetInfoByQueryEntity
        /// <summary>
        /// 根据查询实体取得信息
        /// </summary>
        /// <param name="obj">查询实体对象</param>
        /// <returns>数据集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be an EquipmentTypeQueryEntity; any other type makes the as-cast null, and
            // the first property read then throws.
            EquipmentTypeQueryEntity equipmentTypeQueryEnity = obj as EquipmentTypeQueryEntity;
            // Each non-empty property adds one fragment made of a column name followed by that
            // property's text, and the data-access layer builds the filter from these; for
            // example, setting only Descr and IsActive gives two fragments, for DESCR and
            // IS_ACTIVE, while setting nothing leaves the list empty.
            List<string> queryList = new List<string>();
            #region 构建WHERE语句
            
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.EquipmentTypeID))
            {
                queryList.Add(" EQUIPMENT_TYPE_ID " + equipmentTypeQueryEnity.EquipmentTypeID);
            }
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.Descr))
            {
                queryList.Add(" DESCR " + equipmentTypeQueryEnity.Descr);
            }
            
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.CubicCapacity))
            {
                queryList.Add(" CUBIC_CAPACITY " + equipmentTypeQueryEnity.CubicCapacity);
            }
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.WeightCapacity))
            {
                queryList.Add(" WEIGHT_CAPACITY " + equipmentTypeQueryEnity.WeightCapacity);
            }
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.Length))
            {
                queryList.Add(" LENGTH " + equipmentTypeQueryEnity.Length);
            }
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.Width))
            {
                queryList.Add(" WIDTH " + equipmentTypeQueryEnity.Width);
            }
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.Height))
            {
                queryList.Add(" HEIGHT " + equipmentTypeQueryEnity.Height);
            }
            
            if (!string.IsNullOrEmpty(equipmentTypeQueryEnity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + equipmentTypeQueryEnity.IsActive);
            }
            
            #endregion
            // The entity is passed along with the fragments, so the data-access layer also sees
            // its other settings.
            DataSet result =
                EquipmentTypeDA.GetEquipmentTypeByQueryList(queryList, equipmentTypeQueryEnity, dataBaseID[0]);
            return result;
        }
        #endregion

        /// <summary>
        /// 根据ID取得EQUIPMENT_TYPE表信息
        /// </summary>
        #region GetInfoByID
        /// <summary>
        /// 根据ID取得信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>信息实体</returns>
        public object GetInfoByID(string id)
        {
            // Looks up the ID in the first database, outside any transaction.
            return EquipmentTypeDA.GetEquipmentTypeByID(id, dataBaseID[0]);
        }
        #endregion

        /// <summary>
        /// 向EQUIPMENT_TYPE表插入1条信息
        /// </summary>
        /// <returns>插入数据的ID</returns>
        #region Insert
        /// <summary>
        /// 插入一条信息
        /// </summary>
        /// <param name="obj">信息实体</param>
        /// <returns>插入数据的ID</returns>
        public string Insert(object obj)
        {
            string result = string.Empty;
            // Each call gets its own DataBase and connection; the transaction begun here wraps the
            // audit insert and is committed or rolled back before the connection closes in
            // finally.
            WMS6.DBUtility.DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();

            try
            {
                EquipmentTypeInfo equipmentTypeInfo = obj as EquipmentTypeInfo;
                //检查ID唯一性，如不唯一，抛出MessageID为F2530_001的MSGException
                if (EquipmentTypeDA.CheckEquipmentTypeIDUnique(equipmentTypeInfo.EquipmentTypeID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2530_001",
                       pubParasInfo.UserLanguage,
                       new List<string> { equipmentTypeInfo.EquipmentTypeID });
                }
                //更新人设定为初始值，与创建人相同
                equipmentTypeInfo.UpdatedBy = equipmentTypeInfo.CreatedBy;
                // Created and updated dates come from two separate Now reads, so they can differ
                // by a tiny amount.
                equipmentTypeInfo.CreatedDate = System.DateTime.Now;
                equipmentTypeInfo.UpdatedDate = System.DateTime.Now;
                //插入设备档案表
                if (EquipmentTypeDA.InsertEquipmentType(equipmentTypeInfo, dataBaseID) > 0)
                {
                    // The audit row is written only when the insert reported at least one affected
                    // row, with a null old value because the record is new.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<EquipmentTypeInfo>(dataBase, dbTransaction, null, equipmentTypeInfo, AuditAction.Insert, pubParasInfo.UserID,
                        "EQUIPMENT_TYPE", dataBaseID[0]);

                    // The returned ID stays empty when no row was inserted.
                    result = equipmentTypeInfo.EquipmentTypeID;
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back and goes to CommonErrorHandler, and the method returns
                // result as it stood at that point.
                dbTransaction.Rollback();
                //ErrorHandler
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                // Closing in finally runs on success and on failure alike.
                dbConnection.Close();
            }

            return result;
        }
        #endregion

        /// <summary>
        /// 更新EQUIPMENT_TYPE表1条信息
        /// </summary>
        /// <returns>更新数据的ID</returns>
        #region Update
        /// <summary>
        /// 更新一条信息
        /// </summary>
        /// <param name="obj">信息实体</param>
        /// <returns>更新数据的ID</returns>
        public string Update(object obj)
        {
            string result = string.Empty;
            WMS6.DBUtility.DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();

            try
            {
                // Only UpdatedDate is set here; UpdatedBy and the other fields come from the
                // caller's entity.
                EquipmentTypeInfo equipmentTypeInfo = obj as EquipmentTypeInfo;
                //更新时间设定为系统时间
                equipmentTypeInfo.UpdatedDate = System.DateTime.Now;
                // The stored row is read inside the same transaction before the update, so the
                // audit entry can hold the old and new values side by side.
                EquipmentTypeInfo originalInfo =
                    EquipmentTypeDA.GetEquipmentTypeByID(dataBase, dbTransaction, equipmentTypeInfo.EquipmentTypeID, dataBaseID[0]);

                // Zero affected rows, such as for an ID that is not stored, skips the audit and
                // leaves the result empty, yet the transaction still commits.
                if (EquipmentTypeDA.UpdateEquipmentType(dataBase, dbTransaction, equipmentTypeInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<EquipmentTypeInfo>(dataBase, dbTransaction, originalInfo, equipmentTypeInfo, AuditAction.Update, pubParasInfo.UserID,
                        "EQUIPMENT_TYPE", dataBaseID);
                    result = equipmentTypeInfo.EquipmentTypeID;
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                dbConnection.Close();
            }

            return result;

        }
        #endregion

        /// <summary>
        /// 从EQUIPMENT_TYPE表删除指定ID的信息
        /// </summary>
        /// <returns>删除的数据ID</returns>
        #region Delete
        /// <summary>
        /// 删除1条信息
        /// </summary>
        /// <param name="IDS">ID集合</param>
        /// <returns>被删除掉的数据ID</returns>
        public string Delete(List<string> IDS)
        {
            string result = string.Empty;
            WMS6.DBUtility.DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();
            DbTransaction dbTransaction = dbConnection.BeginTransaction();

            try
            {
                // Every ID's current row is loaded first, inside the transaction, because after
                // the delete it could no longer be read for the audit; there is one entry per ID,
                // so originalInfoList[i] matches IDS[i].
                List<EquipmentTypeInfo> originalInfoList = new List<EquipmentTypeInfo>();
                EquipmentTypeInfo originalInfo = null;
                foreach (string id in IDS)
                {
                    originalInfo = EquipmentTypeDA.GetEquipmentTypeByID(dataBase, dbTransaction, id, dataBaseID[0]);
                    originalInfoList.Add(originalInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // All IDs are deleted in one call; a positive count writes one Delete audit per
                // ID, with a null new value.
                if (EquipmentTypeDA.DeleteEquipmentType(dataBase, dbTransaction, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<EquipmentTypeInfo>(dataBase, dbTransaction, originalInfoList[i], null, AuditAction.Delete,
                            pubParasInfo.UserID, "EQUIPMENT_TYPE", dataBaseID);
                        // Builds a comma-joined ID list: for IDS A and B the result becomes "A,B,"
                        // and the next step cuts the trailing comma, giving "A,B".
                        result = result + IDS[i] + ",";

                    }
                    result = result.Substring(0, result.Length - 1);
                }
                // Commits even when the delete affected no rows, in which case result stays empty.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                dbConnection.Close();
            }
            // An empty string means either nothing was deleted or the exception path above ran.
            return result;

        }
        #endregion
    }
}
