/*
 * Maintains accessorial records (create, read, update and delete) in one warehouse database chosen
 * at construction. A constructor resolves the warehouse code to a database ID list, and every
 * method then targets element 0 of that list. Reads go straight to the data layer. Insert, Update
 * and Delete each open their own connection and transaction, validate related owner and general
 * ledger IDs, write the change and add an audit row. Delete first refuses IDs that a charge record
 * still references. Insert, Update and Delete also need the session parameters, which only the
 * PubParasInfo constructor stores.
 */
using System;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.BLL;
using System.Collections.Generic;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// AccessorialBLL 的摘要说明 
    /// </summary>
    public class AccessorialBLL : IBaseInfo
    {
        /// <summary>
        /// The factory creates each data-access object once per type, and every AccessorialBLL
        /// instance shares it; each call passes the target database ID explicitly.
        /// </summary>
        private static readonly IAccessorialDA AccessorialDA = WMS6.DALFactory.DataAccess.CreateAccessorialDA();
        private static readonly ICommonMethodDA commonMethod = WMS6.DALFactory.DataAccess.CreateCommonMethod();
        private static readonly IOwnerDA ownerDA = WMS6.DALFactory.DataAccess.CreateOwnerDA();
        private static readonly IGeneralLedgerDA generalLedgerDA = WMS6.DALFactory.DataAccess.CreateGeneralLedgerDA();
        private static readonly IAccessorialChargesDA accessorialChargesDA = WMS6.DALFactory.DataAccess.CreateAccessorialChargesDA();

        /// <summary>
        /// Database IDs resolved for the warehouse. Every method reads only element 0, so the list
        /// must be non-null and non-empty before any query or write; the parameterless constructor
        /// leaves it null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller's session parameters, which supply UserLanguage for alerts and UserID for audit
        /// rows. Only the PubParasInfo constructor assigns this field, and only when the warehouse
        /// resolves.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public AccessorialBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public AccessorialBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // Maps the warehouse code to its database ID list. A null result means the
                // warehouse is unknown and raises alert C001; an empty code raises C002 instead.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //判断是否存在指定WH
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数对象信息</param>
        public AccessorialBLL(PubParasInfo tempPubParasInfo)
        {
            // CurrentWH is read directly, so tempPubParasInfo itself must not be null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //判断是否存在指定WH
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field ends up referencing the caller's object, so later changes the
                    // caller makes to it are visible here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        ///<summary>
        ///返回基础资料全部数据
        ///</summary>  
        ///<returns>全部基础数据</returns>       
        public DataSet GetAllInfo()
        {
            return AccessorialDA.GetAllAccessorial(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询条件实体查询基础资料信息
        /// </summary>
        /// <param name="obj">QueryEntity.AccessorialQueryEntity对象</param>
        /// <returns>DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // An argument of any other type makes the cast yield null, and the first property
            // access below then throws.
            AccessorialQueryEntity accessorialQuery = obj as AccessorialQueryEntity;

            // Each non-empty filter adds a fragment made of the column name followed by the
            // caller's value, so OwnerID X gives " OWNER_ID X". The data layer receives these
            // fragments together with the entity itself.
            List<string> list = new List<string>();
            if (!string.IsNullOrEmpty(accessorialQuery.AccessorialID))
            {
                list.Add(" ACCESSORIAL_ID " + accessorialQuery.AccessorialID);
            }
            if (!string.IsNullOrEmpty(accessorialQuery.OwnerID))
            {
                list.Add(" OWNER_ID " + accessorialQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(accessorialQuery.GeneralLedgerID))
            {
                list.Add(" GENERAL_LEDGER_ID " + accessorialQuery.GeneralLedgerID);
            }
            if (!string.IsNullOrEmpty(accessorialQuery.BillingServiceID))
            {
                list.Add(" BILLING_SERVICE_ID " + accessorialQuery.BillingServiceID);
            }
            if (!string.IsNullOrEmpty(accessorialQuery.IsActive))
            {
                list.Add(" IS_ACTIVE " + accessorialQuery.IsActive);
            }

            DataSet accessorialDS = AccessorialDA.GetAccessorialByQueryList(list, accessorialQuery, dataBaseID[0]);
            return accessorialDS;
        }

        ///<summary>
        ///根据ID查询基础资料Info
        ///</summary>
        ///<param name="id">ID</param>
        ///<returns>基础资料Info</returns>
        public object GetInfoByID(string id)
        {
            AccessorialInfo accessorialInfo = AccessorialDA.GetAccessorialByID(id, dataBaseID[0]);
            return accessorialInfo;
        }

        ///<summary>
        ///插入基础资料
        ///</summary>
        ///<param name="obj">obj</param>
        public string Insert(object obj)
        {
            AccessorialInfo accessorialInfo = obj as AccessorialInfo;
            // Resolved once, so every validation, lookup and write below targets the same
            // database.
            string tempDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();

            DbConnection myConnection = db.connection;
            myConnection.Open();
            // Validation, ID generation, the insert and its audit row all share this one
            // transaction, so they commit or roll back together.
            DbTransaction myTransaction = myConnection.BeginTransaction();
            string strReturnID = string.Empty;

            try
            {
                //数据验证
                if (!string.IsNullOrEmpty(accessorialInfo.OwnerID))
                {
                    // When the owner check returns false, alert F2210_003 is raised with the owner
                    // ID. An empty owner ID skips the check, and the general ledger check below
                    // follows the same pattern with F9140_002.
                    if (!ownerDA.CheckTradePartnerIDUnique(db, myTransaction, accessorialInfo.OwnerID, tempDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_003", pubParasInfo.UserLanguage, new List<string>() { accessorialInfo.OwnerID });
                    }
                }
                if (!string.IsNullOrEmpty(accessorialInfo.GeneralLedgerID))
                {
                    if (!generalLedgerDA.CheckGeneralLedgerIDUnique(db, myTransaction, accessorialInfo.GeneralLedgerID, tempDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9140_002", pubParasInfo.UserLanguage, new List<string>() { accessorialInfo.GeneralLedgerID });
                    }
                }
                // A true result means the code already exists and raises F9180_004. The check uses
                // the ID as supplied, before an empty ID is replaced by a generated number below.
                if (AccessorialDA.CheckAccessorialIDUnique(db, myTransaction, accessorialInfo.AccessorialID, tempDataBaseID))//费用代码已存在
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9180_004", pubParasInfo.UserLanguage, new List<string>() { accessorialInfo.AccessorialID });

                }

                //数据验证
                //如果费用代码为空，则用生成最大号替代
                if (string.IsNullOrEmpty(accessorialInfo.AccessorialID))
                {
                    // The number is generated within the same transaction under the ACCESSORIAL
                    // key and becomes both the stored ID and the return value.
                    accessorialInfo.AccessorialID = commonMethod.GenNextNumStr(db, myTransaction, "ACCESSORIAL", tempDataBaseID);
                }

                // On creation the updater is the creator. Both timestamps come from separate
                // DateTime.Now reads, so they can differ by a few ticks.
                accessorialInfo.UpdatedBy = accessorialInfo.CreatedBy;
                accessorialInfo.CreatedDate = DateTime.Now;
                accessorialInfo.UpdatedDate = DateTime.Now;

                // Only a positive affected-row count sets the return ID and writes an audit row. A
                // zero count still commits and returns an empty string.
                if (AccessorialDA.InsertAccessorial(db, myTransaction, accessorialInfo, tempDataBaseID) > 0)
                {
                    strReturnID = accessorialInfo.AccessorialID;

                    //插入发送的info
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // obj is the same object as accessorialInfo, so the audit row records the
                    // generated ID and the timestamps set above; the null old value marks the row
                    // as an insert.
                    auditDataBLL.InsertAuditData(db, myTransaction, null, obj, AuditAction.Insert, pubParasInfo.UserID, "ACCESSORIAL", dataBaseID[0]);
                }

                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Any exception in the try block rolls back every step and goes to
                // CommonErrorHandler. The method then returns strReturnID as it stood at that
                // point.
                myTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            finally
            {
                // Runs on success and on failure, so the connection opened above is closed either
                // way.
                myConnection.Close();
            }
            return strReturnID;
        }

        ///<summary>
        ///修改基础资料
        ///</summary>  
        ///<param name="obj">obj</param>
        public string Update(object obj)
        {
            AccessorialInfo accessorialInfo = obj as AccessorialInfo;
            string tempDataBaseID = dataBaseID[0];
            DataBase db = new DataBase();

            DbConnection myConnection = db.connection;
            myConnection.Open();
            DbTransaction myTransaction = myConnection.BeginTransaction();
            string strReturnID = string.Empty;

            try
            {
                //数据验证
                if (!string.IsNullOrEmpty(accessorialInfo.OwnerID))
                {
                    if (!ownerDA.CheckTradePartnerIDUnique(db, myTransaction, accessorialInfo.OwnerID, tempDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_003", pubParasInfo.UserLanguage, new List<string>() { accessorialInfo.OwnerID });
                    }
                }
                if (!string.IsNullOrEmpty(accessorialInfo.GeneralLedgerID))
                {
                    if (!generalLedgerDA.CheckGeneralLedgerIDUnique(db, myTransaction, accessorialInfo.GeneralLedgerID, tempDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9140_002", pubParasInfo.UserLanguage, new List<string>() { accessorialInfo.GeneralLedgerID });
                    }
                }
                // The stored record is read inside the transaction, before the update, so the
                // audit row can pair the old values with the new ones.
                AccessorialInfo orgAccessorialInfo = AccessorialDA.GetAccessorialByID(db, myTransaction, accessorialInfo.AccessorialID, dataBaseID[0]);
                // The entity is written as received; no updater or timestamp is set here, unlike
                // Insert.
                if (AccessorialDA.UpdateAccessorial(db, myTransaction, accessorialInfo, tempDataBaseID) > 0)
                {
                    strReturnID = accessorialInfo.AccessorialID;

                    //插入发送的info
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(db, myTransaction, orgAccessorialInfo, obj, AuditAction.Update, pubParasInfo.UserID, "ACCESSORIAL", dataBaseID[0]);
                }

                // Commits even when no row matched; in that case no audit row is written and the
                // method returns an empty string.
                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the update and its audit row together, and returns strReturnID as it
                // stood when the error occurred.
                myTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            finally
            {
                myConnection.Close();
            }
            return strReturnID;
        }

        ///<summary>
        ///批量删除基础资料
        ///</summary> 
        ///<param name="IDS">基础数据ID集合</param>
        public string Delete(List<string> IDS)
        {
            string returnStr = string.Empty;
            // This first pass runs outside any transaction and collects every ID that a charge
            // record already uses.
            foreach (string id in IDS)
            {
                string IDStr = id;
                // Builds the filter with single quotes doubled, so ID O'K becomes 'O''K'; a null
                // ID becomes an empty literal.
                string _where = " WHERE ACCESSORIAL_ID = '" + (IDStr ?? string.Empty).Replace("'", "''") + "'";
                //验证是否已经在收费中使用了
                AccessorialChargesInfo accessorialChargesInfo = accessorialChargesDA.GetAccessorialChargesByWhere(_where, dataBaseID[0], pubParasInfo);
                // A non-null charge record means the code is in use, so the ID is appended with a
                // trailing semicolon.
                if (accessorialChargesInfo != null)
                {
                    returnStr += IDStr + ";";
                }
            }
            if (!string.IsNullOrEmpty(returnStr))
            {
                // Drops the final separator, so "A01;B02;" appears as "A01;B02" in alert
                // F9180_005.
                PublicMethod.GetInstance().ShowAlertMessage("F9180_005", pubParasInfo.UserLanguage, new List<string>() { returnStr.Substring(0, returnStr.Length - 1) });
            }

            DataBase db = new DataBase();

            DbConnection myConnection = db.connection;
            myConnection.Open();
            DbTransaction myTransaction = myConnection.BeginTransaction();
            string strReturnID = string.Empty;

            try
            {
                //插入info
                List<AccessorialInfo> accessorialInfos = new List<AccessorialInfo>();
                AccessorialInfo accessorialInfo = null;
                // Each record is read before deletion so its values can go into the audit log. The
                // list stays index-aligned with IDS, one entry per requested ID.
                foreach (string id in IDS)
                {
                    string IDStr = id;
                    accessorialInfo = AccessorialDA.GetAccessorialByID(db, myTransaction, IDStr, dataBaseID[0]);
                    accessorialInfos.Add(accessorialInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // All IDs are deleted in a single call. Audit rows and the return string are
                // produced only when that call reports affected rows.
                if (AccessorialDA.DeleteAccessorial(db, myTransaction, IDS, dataBaseID[0]) > 0)
                {
                    //插入info
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        // Writes one audit row per requested ID, using the snapshot at the same
                        // index, with null as the new value to mark a delete.
                        auditDataBLL.InsertAuditData(db, myTransaction, accessorialInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "ACCESSORIAL", dataBaseID[0]);
                        strReturnID += IDS[i] + ",";
                    }

                    // Trims the last comma, so IDS [A01, B02] yields "A01,B02".
                    strReturnID = strReturnID.Substring(0, strReturnID.Length - 1);
                }
                myTransaction.Commit();
            }
            catch (Exception ex)
            {
                myTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.error);
            }
            finally
            {
                myConnection.Close();
            }
            return strReturnID;
        }
    }
}
