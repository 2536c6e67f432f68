/*
 * Provides the equipment profile operations behind the IBaseInfo contract: list all, filtered
 * search, lookup by ID, insert, update and delete. A constructor first resolves the warehouse's
 * database IDs through the shared common-method DA, and every call then works against the first
 * ID. Insert and Delete run the data change and its audit record on one connection and
 * transaction, committing both together or rolling both back. Errors are caught and passed to
 * CommonErrorHandler, so callers get an empty string back instead of an exception.
 */
#region Defined included classes
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DALFactory;
#endregion

namespace WMS6.BLL
{
    /// <summary>
    /// Callers should use one of the warehouse constructors, because every method indexes
    /// dataBaseID[0] and the write methods read pubParasInfo.UserID.
    /// </summary>
    public class EquipmentProfileBLL: IBaseInfo
    {
        /// <summary>
        /// The factory-created DA objects are static, so all instances share them.
        /// </summary>
        static readonly IEquipmentProfileDA equipmentProfileDA = DataAccess.CreateEquipmentProfileDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs resolved for the current warehouse. Only element 0 is used in this class.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// 公用参数
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// 构造函数1
        /// </summary>
        public EquipmentProfileBLL() { }

        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="currentWH">当前WH</param>
        public EquipmentProfileBLL(string currentWH)
        {
            // An empty warehouse code skips the lookup and shows alert C002. A null lookup result
            // shows C001 instead. In both cases dataBaseID is left null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                //得到所有需要操作的数据库ID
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
        /// 构造函数2
        /// </summary>
        /// <param name="tempPubParasInfo">公用参数</param>
        public EquipmentProfileBLL(PubParasInfo tempPubParasInfo)
        {
            // This constructor also keeps the caller's PubParasInfo, but only when the database
            // IDs resolve. On either failure path pubParasInfo stays null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //得到所有需要操作的数据库ID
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
        /// 查询所有EquipmentProfile信息
        /// </summary>
        /// <returns>EquipmentProfile信息列表</returns>
        public DataSet GetAllInfo()
        {
            return equipmentProfileDA.GetAllEquipmentProfile(dataBaseID[0]);
        }

        /// <summary>
        /// 根据QueryEntity查询EquipmentProfile信息
        /// </summary>
        /// <param name="obj">EquipmentProfileQueryEntity</param>
        /// <returns>EquipmentProfile信息列表</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be an EquipmentProfileQueryEntity. For any other type, as returns null and
            // the first property read throws.
            EquipmentProfileQueryEntity queryEntity = obj as EquipmentProfileQueryEntity;

            List<string> queryList = new List<string>();

            //EquipmentProfileID
            if (!string.IsNullOrEmpty(queryEntity.EquipmentProfileID))
            {
                // Each filled criterion adds one fragment: the column name followed by the raw
                // value, for example IsActive "Y" gives " IS_ACTIVE Y". The DA turns these
                // fragments into the query.
                queryList.Add(" EQUIPMENT_PROFILE_ID " + queryEntity.EquipmentProfileID);
            }
            //Desc
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                queryList.Add(" DESCR " + queryEntity.Descr);
            }
            //IsActive
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            DataSet ds = equipmentProfileDA.GetEquipmentProfileByQueryList(queryList, queryEntity, dataBaseID[0]);

            return ds;
        }

        /// <summary>
        /// 根据ID查询EquipmentProfile信息
        /// </summary>
        /// <param name="id">ID</param>
        /// <returns>EquipmentProfileInfo</returns>
        public object GetInfoByID(string id)
        {
            EquipmentProfileInfo info = equipmentProfileDA.GetEquipmentProfileByID(id, dataBaseID[0]);

            return info;
        }

        /// <summary>
        /// 添加EquipmentProfile信息
        /// </summary>
        /// <param name="obj">EquipmentProfileInfo</param>
        /// <returns>EquipmentProfileID</returns>
        public string Insert(object obj)
        {
            EquipmentProfileInfo info = obj as EquipmentProfileInfo;
            string ret = string.Empty;
            // A fresh DataBase supplies the connection. The same idalDB and trans go to both the
            // insert and the audit write, so they share the transaction.
            DataBase idalDB = new DataBase();
            DbConnection conn = idalDB.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                info.CreatedDate = DateTime.Now;
                info.UpdatedDate = DateTime.Now;
                // Creation and update stamps come from the same moment, and the creator is
                // recorded as the first updater.
                info.UpdatedBy = info.CreatedBy;

                equipmentProfileDA.InsertEquipmentProfile(idalDB, trans, info, dataBaseID[0]);

                //审计数据
                AuditDataBLL auditData = new AuditDataBLL();
                // The audit entry is written with a null old image and the new record as the after
                // image.
                auditData.InsertAuditData<EquipmentProfileInfo>(idalDB, trans, null, info, AuditAction.Insert, pubParasInfo.UserID, "EQUIPMENT_POR_FILE", dataBaseID[0]);

                trans.Commit();
                ret = info.EquipmentProfileID;
            }
            catch (Exception ex)
            {
                // A failure in either the insert or the audit undoes both. ret stays empty, which
                // is how callers detect the failure.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        /// <summary>
        /// 更新EquipmentProfile信息
        /// </summary>
        /// <param name="obj">EquipmentProfileInfo</param>
        /// <returns>EquipmentProfileID</returns>
        public string Update(object obj)
        {
            EquipmentProfileInfo info = obj as EquipmentProfileInfo;
            DataBase idalDB = new DataBase();
            DbConnection conn = idalDB.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                // The old image is read inside the transaction before the update, so the audit can
                // compare before and after.
                EquipmentProfileInfo old = equipmentProfileDA.GetEquipmentProfileByID(idalDB, trans, info.EquipmentProfileID, dataBaseID[0]);

                equipmentProfileDA.UpdateEquipmentProfile(idalDB, trans, info, dataBaseID[0]);
                
                //审计数据
                AuditDataBLL auditData = new AuditDataBLL();
                // This audit overload receives no idalDB or trans, unlike the Insert and Delete
                // audits.
                auditData.InsertAuditData<EquipmentProfileInfo>(old, info, AuditAction.Update, pubParasInfo.UserID, "EQUIPMENT_POR_FILE", dataBaseID[0]);

                trans.Commit();
                return info.EquipmentProfileID;
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }
            finally
            {
                conn.Close();
            }

            // Only reached after the catch block, so an empty string signals failure.
            return "";
        }

        /// <summary>
        /// 删除EquipmentProfile信息
        /// </summary>
        /// <param name="IDS">ID</param>
        /// <returns>ID</returns>
        public string Delete(List<string> IDS)
        {
            DataBase idalDB = new DataBase();
            DbConnection conn = idalDB.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            string IDB = dataBaseID[0];

            string ret = string.Empty;

            AuditDataBLL auditData = new AuditDataBLL();

            try
            {
                List<EquipmentProfileInfo> equipmentProfileOld = new List<EquipmentProfileInfo>();
                EquipmentProfileInfo equipmentProfileTmp = null;

                // Old records are collected in the same order as IDS. Later, index i pairs IDS[i]
                // with its before-image.
                foreach(string ID in IDS)
                {
                    equipmentProfileTmp = equipmentProfileDA.GetEquipmentProfileByID(idalDB, trans, ID, dataBaseID[0]);
                    equipmentProfileOld.Add(equipmentProfileTmp);
                }

                // Audit rows are written only when the delete reports at least one affected row.
                // The transaction is committed either way.
                if (equipmentProfileDA.DeleteEquipmentProfile(idalDB, trans, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditData.InsertAuditData<EquipmentProfileInfo>(idalDB, trans, equipmentProfileOld[i], null, AuditAction.Delete, pubParasInfo.UserID, "EQUIPMENT_POR_FILE", dataBaseID[0]);
                        ret += IDS[i] + ",";
                    }
                }
                trans.Commit();
                // This trims the trailing comma, for example IDs A and B give "A,B," and then
                // "A,B". An empty result stays empty.
                if (ret.Length > 0)
                    ret = ret.Substring(0, ret.Length - 1);
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.W);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }
    }
}
