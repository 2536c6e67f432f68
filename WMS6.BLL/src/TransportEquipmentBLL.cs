/*
 * Manages transport equipment master records through the IBaseInfo operations: list all, filtered
 * query, get by ID, insert, update and delete. As with the other business classes, the constructor
 * resolves the warehouse's database ID list and keeps the user context used for language and audit
 * user ID. Insert, Update and Delete each open a connection and transaction and write the change
 * and its audit rows inside it. They commit on success, and on an exception they roll back and
 * pass it to CommonErrorHandler, returning an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    public class TransportEquipmentBLL : IBaseInfo
    {
        // TransportEquipment数据访问接口 
        private static readonly ITransportEquipmentDA TransportEquipmentDA = DataAccess.CreateTransportEquipmentDA();

        // CommonMethod数据访问接口 
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        // dataBase对应数据库代码
        private List<string> dataBaseID;

        // pubParasInfo 用户信息
        private PubParasInfo pubParasInfo = null;

        #region 构造函数

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so the data methods need one of the other
        /// constructors.
        /// </summary>
        public TransportEquipmentBLL()
        {
        }

        /// <summary>
        /// Sets only dataBaseID. pubParasInfo stays null, which the write methods read for user ID
        /// and language.
        /// </summary>
        public TransportEquipmentBLL(string currentWH)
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

        /// <summary>
        /// 构造函数,根据语言设置加载对应的数据语言项
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public TransportEquipmentBLL(PubParasInfo tempPubParasInfo)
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
        #endregion


        /// <summary>
        ///  获得所有TransportEquipment
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return TransportEquipmentDA.GetAllTransportEquipment(dataBaseID[0], pubParasInfo);
        }

        public DataSet GetInfoByQueryEntity(object obj)
        {
            // A non-matching object gives null from 'as', and the first property access below then
            // throws NullReferenceException.
            TransportEquipmentQueryEntity TransportEquipmentQueryEntityByData = obj as TransportEquipmentQueryEntity;
            List<string> strWheres = new List<string>();
            // Each filled filter field adds one string of column name followed by its value.
            // Turning the list into a query is left to GetTransportEquipmentByQueryList, which
            // also receives the entity itself.
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.TransportEquipmentID))
            {
                strWheres.Add(" TRANSPORT_EQUIPMENT_ID " + TransportEquipmentQueryEntityByData.TransportEquipmentID);
            }
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.CarrierID))
            {
                strWheres.Add(" CARRIER_ID " + TransportEquipmentQueryEntityByData.CarrierID);
            }
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.EquipmentTypeID))
            {
                strWheres.Add(" EQUIPMENT_TYPE_ID " + TransportEquipmentQueryEntityByData.EquipmentTypeID);
            }
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.Status))
            {
                strWheres.Add(" STATUS " + TransportEquipmentQueryEntityByData.Status);
            }
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.Remark))
            {
                strWheres.Add(" REMARK " + TransportEquipmentQueryEntityByData.Remark);
            }
            if (!string.IsNullOrEmpty(TransportEquipmentQueryEntityByData.IsActive))
            {
                strWheres.Add(" TE.IS_ACTIVE " + TransportEquipmentQueryEntityByData.IsActive);
            }

            DataSet ds = TransportEquipmentDA.GetTransportEquipmentByQueryList(strWheres, TransportEquipmentQueryEntityByData, dataBaseID[0], pubParasInfo);
            return ds;
        }


        public object GetInfoByID(string id)
        {
            return TransportEquipmentDA.GetTransportEquipmentByID(id, dataBaseID[0], pubParasInfo);
        }

        public string Insert(object obj)
        {
            string returnID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // Like the other checks, the uniqueness check runs on this transaction, so it sees
                // the same database state the insert will write into.
                TransportEquipmentInfo transportEquipmentInfoByData = obj as TransportEquipmentInfo;
                // 如果设备ID存在，报错, 否则插入TransportEquipment 表
                if (TransportEquipmentDA.CheckTransportEquipmentIDUnique(dataBase, transaction, transportEquipmentInfoByData.TransportEquipmentID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2520_001", pubParasInfo.UserLanguage,
                        new List<string>() { transportEquipmentInfoByData.TransportEquipmentID });
                }
                // 如果承运商ID不存在,报错
                ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
                // The user-authorization check for the carrier runs only when the carrier exists.
                if (!carrierDA.CheckCarrierIDUnique(dataBase, transaction, transportEquipmentInfoByData.CarrierID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2520_002", pubParasInfo.UserLanguage);
                }
                else
                {
                    // 检查在user_carrier表里，是否有承运商的ID
                    if (!carrierDA.CheckAuthorizationCarrierUserID(dataBase, transaction, transportEquipmentInfoByData.CarrierID,
                        dataBaseID[0], pubParasInfo))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage(" F2140_002", pubParasInfo.UserLanguage,
                        new List<string>() { transportEquipmentInfoByData.CarrierID });
                    }
                }
                // New equipment always starts as FREE, whatever status the caller supplied, and
                // UpdatedBy is copied from the caller's CreatedBy.
                transportEquipmentInfoByData.Status = TransportEquipmentStatus.FREE;
                transportEquipmentInfoByData.UpdatedBy = transportEquipmentInfoByData.CreatedBy;
                transportEquipmentInfoByData.CreatedDate = DateTime.Now;
                transportEquipmentInfoByData.UpdatedDate = DateTime.Now;
                if (TransportEquipmentDA.InsertTransportEquipment(dataBase, transaction, transportEquipmentInfoByData, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit row is written on the same transaction, so a later failure rolls
                    // back both the equipment row and its audit entry.
                    auditDataBLL.InsertAuditData<TransportEquipmentInfo>(dataBase, transaction, null, transportEquipmentInfoByData, AuditAction.Insert, pubParasInfo.UserID,
                        "TRANSPORT_EQUIPMENT", dataBaseID[0]);
                    returnID = transportEquipmentInfoByData.TransportEquipmentID;
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            return returnID;
        }

        public string Update(object obj)
        {
            string returnID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                TransportEquipmentInfo TransportEquipmentInfoByData = obj as TransportEquipmentInfo;
                // Only UpdatedDate is set here; UpdatedBy and the other fields are stored as the
                // caller supplied them.
                TransportEquipmentInfoByData.UpdatedDate = DateTime.Now;
                // 取得编辑前TransportEquipment
                TransportEquipmentInfo transportEquipmentInfoByOld = TransportEquipmentDA.GetTransportEquipmentByID(dataBase, transaction, TransportEquipmentInfoByData.TransportEquipmentID, dataBaseID[0], pubParasInfo);
                if (TransportEquipmentDA.UpdateTransportEquipment(dataBase, transaction, TransportEquipmentInfoByData, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<TransportEquipmentInfo>(dataBase, transaction, transportEquipmentInfoByOld, TransportEquipmentInfoByData, AuditAction.Update, pubParasInfo.UserID,
                        "TRANSPORT_EQUIPMENT", dataBaseID);
                    returnID = TransportEquipmentInfoByData.TransportEquipmentID;
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            return returnID;
        }

        public string Delete(List<string> IDS)
        {
            string returnID = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                List<TransportEquipmentInfo> auditInfoListByOld = new List<TransportEquipmentInfo>();
                TransportEquipmentInfo transportEquipmentInfo = null;
                foreach (string cID in IDS)
                {
                    // Snapshots are collected in IDS order, so auditInfoListByOld[i] matches
                    // IDS[i] in the audit loop below.
                    transportEquipmentInfo = TransportEquipmentDA.GetTransportEquipmentByID(dataBase, transaction, cID, dataBaseID[0], pubParasInfo);
                    auditInfoListByOld.Add(transportEquipmentInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                if (TransportEquipmentDA.DeleteTransportEquipment(dataBase, transaction, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<TransportEquipmentInfo>(dataBase, transaction, auditInfoListByOld[i], null, AuditAction.Delete, pubParasInfo.UserID,
                            "TRANSPORT_EQUIPMENT", dataBaseID);
                        // IDs are joined with commas; the Substring below drops the final one. For
                        // example, T1 and T2 give "T1,T2".
                        returnID += IDS[i] + ",";
                    }
                    returnID = returnID.Substring(0, returnID.Length - 1);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }

            return returnID;
        }
    }
}
