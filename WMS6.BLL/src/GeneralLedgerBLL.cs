/*
 * Handles general ledger header records and their detail rows for one warehouse's database. A
 * constructor resolves the warehouse to database IDs, and each method uses the first of them for
 * reads, writes and AuditDataBLL entries. Insert may generate the header ID, then writes the
 * header and its audit entry in one transaction. Only after that transaction commits does Insert
 * hand the detail rows to Copy, which inserts them one by one outside it. Update and
 * UpdateGeneralLedger each wrap a before-image read, the header update and its audit entry in one
 * transaction. Delete removes the details for each ID and then the headers.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.Common;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// GeneralLedgerBLL Business logic class.
    /// </summary>
    /// <remarks>
    /// Description:
    ///       该类用于GeneralLedgerBLL的数据库相关业务逻辑处理
    ///       继承自IBaseInfo接口
    /// </remarks>
  public class GeneralLedgerBLL : IBaseInfo
    {
      /// <summary>
      /// Database IDs resolved from the current warehouse; the methods here use only element 0. It
      /// stays null after the default constructor or a failed lookup, yet every method indexes it.
      /// </summary>
      List<string> dataBaseID;
      /// <summary>
      /// Session parameters, set only by the PubParasInfo constructor. The audit writes and Copy
      /// read UserID from them.
      /// </summary>
      PubParasInfo pubParasInfo = null;
        //实体化数据访问接口类
      static readonly IGeneralLedgerDA generalLedgerDA = DataAccess.CreateGeneralLedgerDA();
      /// <summary>
      /// Shared static data-access objects. commonMethod both resolves the database IDs and
      /// generates new header IDs in Insert.
      /// </summary>
      static readonly IGeneralLedgerDetailDA generalLedgerDetailDA = DataAccess.CreateGeneralLedgerDetailDA();
      static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
       /// <summary>
        /// Default constructor
        /// </summary>
        public GeneralLedgerBLL() { }
        /// <summary>
        /// Resolves the warehouse code to database IDs, raising C002 for an empty code and C001
        /// when nothing is found. pubParasInfo is left null here.
        /// </summary>
        public GeneralLedgerBLL(string currentWH) 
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
        //初始化业务类
        public GeneralLedgerBLL(PubParasInfo tempPubParasInfo) 
        {
            // Does the same lookup with alerts in the user's language. On success the caller's
            // instance is kept by reference rather than copied.
            if (!(string.IsNullOrEmpty(tempPubParasInfo.CurrentWH)))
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
      /// 更新仓库总帐表
      /// </summary>
      /// <param name="obj"></param>
      /// <returns></returns>
      public string UpdateGeneralLedger(GeneralLedgerInfo obj)
      {
          // strArea and dataBaseID[0] hold the same database ID.
          string strArea = dataBaseID[0];
          DataBase dBase = new DataBase();
          DbConnection connection = dBase.connection;
          connection.Open();
          DbTransaction dbTransaction =  connection.BeginTransaction();
          string GeneralLedgerID = string.Empty;
          try
          {
              // Old values are read inside the transaction, before the update, so the audit entry
              // can show both the old and the new state.
              GeneralLedgerInfo generalLedgerinfoBefore = generalLedgerDA.GetGeneralLedgerByID(dBase, dbTransaction, obj.GeneralLedgerID, dataBaseID[0]);
             
              // The ID is returned and the audit entry written only when a row was updated. The
              // audit is typed as GeneralLedgerInfo here but as object in Update.
              if (generalLedgerDA.UpdateGeneralLedger(dBase, dbTransaction, obj,strArea) > 0)
              {
                  GeneralLedgerID = obj.GeneralLedgerID;
                  AuditDataBLL auditDataBLL = new AuditDataBLL();
                  auditDataBLL.InsertAuditData<GeneralLedgerInfo>(dBase, dbTransaction, generalLedgerinfoBefore, obj, AuditAction.Update, pubParasInfo.UserID, "GENERAL_LEDGER", dataBaseID[0]);
              }

              // Commit also runs when no row was updated, and in that case the method returns an
              // empty string.
              dbTransaction.Commit();
          }
          catch(Exception ex)
          {
              dbTransaction.Rollback();
              CommonErrorHandler.ErrorHandler(ex,LogType.Error);
          }
          finally
          {
              connection.Close();
          }
          return GeneralLedgerID;
      }

        /// <summary>
        /// Query all BaseInfo data.
        /// </summary>
        /// <returns>DataSet containing all BaseInfo.</returns>
      public DataSet GetAllInfo()
        {
            return generalLedgerDA.GetAllGeneralLedger(dataBaseID[0]);
        }
        /// <summary>
        /// Query data by queryEntity. 
        /// </summary>
        /// <param name="obj">QueryEntity.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Each filled-in field becomes a fragment of column name followed by the raw value;
            // for example, ID "G1" gives " GENERAL_LEDGER_ID G1". Blank fields are skipped, and
            // the list is handed with the entity to GetGeneralLedgerByQueryList.
            GeneralLedgerQueryEntity queryEntity = obj as GeneralLedgerQueryEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.GeneralLedgerID))
            {
                queryList.Add(" GENERAL_LEDGER_ID " + queryEntity.GeneralLedgerID);
            }

            if (!string.IsNullOrEmpty(queryEntity.GeneralLedgerName))
            {
                queryList.Add(" GENERAL_LEDGER_NAME " + queryEntity.GeneralLedgerName);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            DataSet ds = generalLedgerDA.GetGeneralLedgerByQueryList(queryList, queryEntity, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID，取得某条对应的GeneralLedgerInfo信息
        /// </summary>
        /// <param name="id">id</param>
        /// <returns>GeneralLedgerInfo</returns>
      public object GetInfoByID(string id)
        {
            
            // Details are attached only when the header exists, so an unknown ID returns null.
            GeneralLedgerInfo generalLedgerInfo = generalLedgerDA.GetGeneralLedgerByID(id, dataBaseID[0]);
            if (generalLedgerInfo != null)
            {
                generalLedgerInfo.GeneralLedgerDetailInfos = generalLedgerDetailDA.GetGeneralLedgerDetailByID(id, dataBaseID[0]);
            }
            return generalLedgerInfo;
        }

        /// <summary>
        /// Insert BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to insert.</param>
        /// <returns>DataBaseID that record was inserted.</returns>
        public string Insert(object obj)
        {
            // The cast keeps the caller's own instance, so an ID generated below is written back
            // into the caller's object and later used by Copy.
            GeneralLedgerInfo generalLedgerInfo = obj as GeneralLedgerInfo;
            string strArea = dataBaseID[0];
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            string strContractID = string.Empty;
            try
            {
                // An empty ID is filled by GenNextNumStr with the GENERAL_LEDGER key, inside the
                // same transaction as the insert.
                if (string.IsNullOrEmpty(generalLedgerInfo.GeneralLedgerID))
                {
                    generalLedgerInfo.GeneralLedgerID = commonMethod.GenNextNumStr(dBase, dbTransaction, "GENERAL_LEDGER", dataBaseID[0]);
                }

                // The creator is also recorded as last updater, and both dates take the current
                // time.
                generalLedgerInfo.UpdatedBy = generalLedgerInfo.CreatedBy;
                generalLedgerInfo.CreatedDate = DateTime.Now;
                generalLedgerInfo.UpdatedDate = DateTime.Now;

                // strContractID is set only when the insert reports affected rows. Whether it is
                // non-empty later decides if the details are written.
                if (generalLedgerDA.InsertGeneralLedger(dBase, dbTransaction, generalLedgerInfo, strArea) > 0)
                {
                    strContractID = generalLedgerInfo.GeneralLedgerID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit entry is typed as object and receives obj, the same instance as
                    // generalLedgerInfo.
                    auditDataBLL.InsertAuditData<object>(dBase, dbTransaction, null, obj, AuditAction.Insert, pubParasInfo.UserID, "GENERAL_LEDGER", dataBaseID[0]);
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
                connection.Close();
            }
            // Details are written only after the header transaction has committed and its
            // connection has closed, and only when a header ID was recorded.
            if (!string.IsNullOrEmpty(strContractID))
            {
                Copy(strContractID, generalLedgerInfo);
            }
            return strContractID;
        }

        /// <summary>
        /// copy
        /// </summary>
        /// <param name="strContractID"></param>
        /// <param name="generalLedgerInfo"></param>
        private void Copy(string strContractID, GeneralLedgerInfo generalLedgerInfo)
        {
            // Every detail is pointed at the header ID, which matters when Insert generated it,
            // and stamped with the current user as its creator.
            if (generalLedgerInfo.GeneralLedgerDetailInfos != null && generalLedgerInfo.GeneralLedgerDetailInfos.Count > 0)
            {
                foreach (GeneralLedgerDetailInfo info in generalLedgerInfo.GeneralLedgerDetailInfos)
                {
                    info.GeneralLedgerID = strContractID;
                    info.CreatedBy = pubParasInfo.UserID;
                    // Each detail is inserted by its own call, without the header's connection or
                    // transaction and without an audit entry.
                    generalLedgerDetailDA.InsertGeneralLedgerDetail(info, dataBaseID[0]);
                }
            }
        }
        /// <summary>
        /// Update BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to update.</param>
        /// <returns>DataBaseID that record was update.</returns>
      public string Update(object obj)
        {
            // Follows the same steps as UpdateGeneralLedger but takes any object and audits it as
            // type object.
            GeneralLedgerInfo generalLedgerInfo = obj as GeneralLedgerInfo;
            string strArea = dataBaseID[0];
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            string strDepartmentID = string.Empty;
            try
            {
                // Old values are read inside the transaction, before the update, so the audit
                // entry holds both states.
                GeneralLedgerInfo generalLedgerInfoBefore = generalLedgerDA.GetGeneralLedgerByID(dBase, dbTransaction, generalLedgerInfo.GeneralLedgerID, dataBaseID[0]);
                // The returned ID is set only when a row was updated; the commit runs either way.
                if (generalLedgerDA.UpdateGeneralLedger(dBase, dbTransaction, generalLedgerInfo, strArea) > 0)
                {
                    strDepartmentID = generalLedgerInfo.GeneralLedgerID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<object>(dBase, dbTransaction, generalLedgerInfoBefore, obj, AuditAction.Update, pubParasInfo.UserID, "GENERAL_LEDGER", dataBaseID[0]);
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
                connection.Close();
            }
            return strDepartmentID;
        }

        /// <summary>
        /// Delete BaseInfo.
        /// </summary>
        /// <param name="IDS">List<string> IDS</param>
        /// <returns>Comma-separated IDs of the deleted records.</returns>
      public string Delete(List<string> IDS)
        {
            //记录审计日志
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            string deleteGeneralLedgerID = string.Empty;
            try
            {
                // Before-images are read first because the headers cannot be read once they are
                // deleted. The list keeps the order of IDS, so index i matches IDS[i] in the audit
                // loop.
                List<GeneralLedgerInfo> generalLedgerInfoList = new List<GeneralLedgerInfo>();
                GeneralLedgerInfo generalLedgerInfo = null;
                foreach (string str in IDS)
                {
                    generalLedgerInfo = generalLedgerDA.GetGeneralLedgerByID(dBase, dbTransaction, str, dataBaseID[0]);
                    generalLedgerInfoList.Add(generalLedgerInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Details are deleted for each header ID before the headers themselves. This
                // happens outside the count check below, so the details are removed even when no
                // header row is.
                for (int i = 0; i < IDS.Count; i++)
                {
                    generalLedgerDetailDA.DeleteGeneralLedgerDetail(dBase, dbTransaction, IDS[i], dataBaseID[0]);
                }
                // The audit entries and the result string are produced only when the header delete
                // reports affected rows.
                if (generalLedgerDA.DeleteGeneralLedger(dBase, dbTransaction, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<GeneralLedgerInfo>(dBase, dbTransaction, generalLedgerInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "GENERAL_LEDGER", dataBaseID[0]);
                        deleteGeneralLedgerID += IDS[i] + "," ;
                    }
                    // The trailing comma is cut off: G1 and G2 build "G1,G2," and become "G1,G2".
                    deleteGeneralLedgerID = deleteGeneralLedgerID.Substring(0,deleteGeneralLedgerID.Length-1);
                }

                // One commit covers the detail deletes, the header delete and the audit entries.
                // An exception rolls them all back and is passed to CommonErrorHandler.
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }
            return deleteGeneralLedgerID;
        }
    }
}
