/*
 * Handles storage areas and their detail rows (one per area and zone pair) for one warehouse's
 * database. A constructor resolves the warehouse to a list of database IDs, and every method reads
 * that list. Reads pass its first entry to the area data-access objects. Insert and Delete run the
 * area rows, detail rows and matching AuditDataBLL entries on one connection and one transaction.
 * Update makes separate calls with no shared transaction. Because every method indexes dataBaseID,
 * the object must be built with a warehouse constructor that resolved it.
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
    /// AreaBLL Business logic class.
    /// </summary>
    /// <remarks>
    /// Description:
    ///       该类用于AreaBLL的数据库相关业务逻辑处理
    ///       继承自IBaseInfo接口
    /// </remarks>
  public class AreaBLL : IBaseInfo
    {
      /// <summary>
      /// Database IDs resolved from the current warehouse. Element 0 selects the database for reads
      /// and audit entries, while the insert, update and delete calls pass the whole list to the
      /// data-access layer. It stays null after the default constructor or a failed lookup.
      /// </summary>
      List<string> dataBaseID;
      /// <summary>
      /// Caller's session parameters, set only by the PubParasInfo constructor when the lookup
      /// succeeds. Insert, Update and Delete read UserID and UserLanguage from it.
      /// </summary>
      PubParasInfo pubParasInfo = null;
       //实体化数据访问接口类
      static readonly IAreaDA areaDA = DataAccess.CreateAreaDA();
      /// <summary>
      /// The data-access objects are static, so one instance is shared by every AreaBLL.
      /// </summary>
      static readonly IAreaDetailDA areaDetailDA = DataAccess.CreateAreaDetailDA();
      static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
       /// <summary>
        /// Default constructor
        /// </summary>
        public AreaBLL() { }
        /// <summary>
        /// Resolves the warehouse code to database IDs, raising alert C002 for an empty code and
        /// C001 when nothing is found. pubParasInfo stays null here, so the methods that audit by
        /// user ID need the other constructor.
        /// </summary>
        public AreaBLL(string currentWH) 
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
        public AreaBLL(PubParasInfo tempPubParasInfo) 
        {
            // Does the same lookup as the string constructor but raises its alerts in the user's
            // language. On success the caller's PubParasInfo instance is kept by reference, so
            // later changes the caller makes to it are seen here.
            if (!(string.IsNullOrEmpty(tempPubParasInfo.CurrentWH)))
            {
               dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }

        }
        /// <summary>
        /// Query all BaseInfo data.
        /// </summary>
        /// <returns>DataSet containing all BaseInfo.</returns>
      public DataSet GetAllInfo()
        {
            return areaDA.GetAllArea(dataBaseID[0]);
        }
        /// <summary>
        /// Query data by queryEntity. 
        /// </summary>
        /// <param name="obj">QueryEntity.</param>
        /// <returns>DataSet.</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Each filled-in field becomes a fragment of column name followed by the raw filter
            // text; for example, AreaID "A1" gives " AREA_ID A1". Blank fields add nothing, so an
            // empty entity yields an empty list, which is handed with the entity to
            // GetAreaByQueryList.
            AreaQueryEntity queryEntity = obj as AreaQueryEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.AreaID))
            {
                queryList.Add(" AREA_ID " + queryEntity.AreaID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                queryList.Add(" DESCR " + queryEntity.Descr);
            }
            DataSet ds = areaDA.GetAreaByQueryList(queryList,queryEntity, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据ID，取得某条对应的Areainfo信息
        /// </summary>
        /// <param name="areaID">areaID</param>
        /// <returns>AreaInfo</returns>
      public object GetInfoByID(string areaID)
        {
           // Detail rows are loaded only when the area exists, so an unknown ID returns null
           // rather than an area with no details.
           AreaInfo areaInfo =  areaDA.GetAreaByID(areaID, dataBaseID[0]);
           if (areaInfo != null)
           {
               areaInfo.AreaDetailInfos = areaDetailDA.GetAreaDetailByAreaID(areaID, dataBaseID[0]);
           }
           return areaInfo;
        }

        /// <summary>
        /// Insert BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to insert.</param>
        /// <returns>DataBaseID that record was inserted.</returns>
        public string Insert(object obj)
        {
            // The connection and transaction are opened before the try, so the catch can roll back
            // and the finally can close whatever fails inside.
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            string strResult = string.Empty;
            try
            {
                AreaInfo areaInfo = obj as AreaInfo;
                // When the area ID is already present, alert F2340_001 is raised with that ID as
                // its argument.
                if (areaDA.CheckAreaIDUnique(dBase, dbTransaction, areaInfo.AreaID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2340_001",pubParasInfo.UserLanguage,new List<string>{areaInfo.AreaID});
                }
                
                // A new area is stamped as last updated by its creator, with both dates set to the
                // current time.
                areaInfo.UpdatedBy = areaInfo.CreatedBy;
                areaInfo.CreatedDate = DateTime.Now;
                areaInfo.UpdatedDate = DateTime.Now;

                areaDA.InsertArea(dBase, dbTransaction, areaInfo, dataBaseID);
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                auditDataBLL.InsertAuditData<AreaInfo>(dBase, dbTransaction, null, areaInfo, AuditAction.Insert, pubParasInfo.UserID, "AREA", dataBaseID[0]);
                // The area ID becomes the return value once the area row and its audit entry have
                // been written.
                strResult = areaInfo.AreaID;
                if (areaInfo.AreaDetailInfos != null && areaInfo.AreaDetailInfos.Count > 0)
                {
                    for(int i = 0;i<areaInfo.AreaDetailInfos.Count;i++)
                    {
                        // Each detail row is checked by its area and zone pair. An existing pair
                        // raises F2340_002 and is not inserted. The others inherit the area's
                        // creator and updater, get current timestamps, and are audited under
                        // AREA_DETAIL.
                        if (areaDetailDA.CheckAreaDetailIDUnique(dBase, dbTransaction, areaInfo.AreaDetailInfos[i].AreaID,areaInfo.AreaDetailInfos[i].ZoneID, dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2340_002",pubParasInfo.UserLanguage,new List<string>{areaInfo.AreaDetailInfos[i].AreaID,areaInfo.AreaDetailInfos[i].ZoneID});
                        }
                        else
                        {
                            areaInfo.AreaDetailInfos[i].CreatedBy = areaInfo.CreatedBy;
                            areaInfo.AreaDetailInfos[i].UpdatedBy = areaInfo.UpdatedBy;
                            areaInfo.AreaDetailInfos[i].CreatedDate = DateTime.Now;
                            areaInfo.AreaDetailInfos[i].UpdatedDate = DateTime.Now;
                            areaDetailDA.InsertAreaDetail(dBase, dbTransaction, areaInfo.AreaDetailInfos[i], dataBaseID);
                            auditDataBLL.InsertAuditData<AreaDetailInfo>(dBase, dbTransaction, null, areaInfo.AreaDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);
                        }
                    }
                }
                // One commit covers the area row, the inserted detail rows and their audit
                // entries. An exception rolls them all back and is passed to CommonErrorHandler.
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
            
            return strResult;
        }
        /// <summary>
        /// Update BaseInfo.
        /// </summary>
        /// <param name="obj">BaseInfoEntity object to update.</param>
        /// <returns>DataBaseID that record was update.</returns>
      public string Update(object obj)
        {
            // Unlike Insert and Delete, the before-image read, the update and the audit write here
            // are separate data-access calls with no shared transaction.
            string reultMsg = string.Empty;
            try
            {
                AreaInfo areaInfo = obj as AreaInfo;
                areaInfo.UpdatedDate = DateTime.Now;
                areaInfo.UpdatedBy = pubParasInfo.UserID;
                // Old values are read before the update so the audit entry can record both the old
                // and the new state.
                AreaInfo areaInfoBefore = areaDA.GetAreaByID(areaInfo.AreaID, dataBaseID[0]);
                // The audit entry and the returned ID are produced only when at least one row was
                // updated; otherwise an empty string is returned.
                if (areaDA.UpdateArea(areaInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<AreaInfo>(areaInfoBefore, areaInfo, AuditAction.Update, pubParasInfo.UserID, "AREA", dataBaseID[0]);
                    reultMsg = areaInfo.AreaID;
                }

            }
            catch (Exception ex)
            {
                
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
           return reultMsg;
        }

        /// <summary>
        /// Delete BaseInfo.
        /// </summary>
        /// <param name="areaIDS">List<string> areaIDS</param>
        /// <returns>Comma-separated IDs of the deleted records.</returns>
      public string Delete(List<string> areaIDS)
        {
            // Deletes several areas and their detail rows in one transaction and returns their IDs
            // joined by commas.
            string strAreaStr = string.Empty;
            DataBase dBase = new DataBase();
            DbConnection connection = dBase.connection;
            connection.Open();
            DbTransaction dbTransaction = connection.BeginTransaction();
            try
            {
                List<AreaInfo> areaInfoList = new List<AreaInfo>();
                AreaInfo areaInfo = null;
                foreach (string str in areaIDS)
                {
                    // Before-images of each area, with its details, are collected first because
                    // the rows can no longer be read for the audit once they are deleted.
                    areaInfo = areaDA.GetAreaByID(dBase, dbTransaction, str, dataBaseID[0]);
                    areaInfo.AreaDetailInfos = areaDetailDA.GetAreaDetailByAreaID(dBase, dbTransaction, str, dataBaseID[0]);
                    areaInfoList.Add(areaInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Detail rows of the listed areas are removed before the area rows themselves,
                // within the same transaction.
                areaDetailDA.DeleteAreaDetail(dBase, dbTransaction, areaIDS, dataBaseID);
                areaDA.DeleteArea(dBase, dbTransaction, areaIDS, dataBaseID);
                // areaInfoList was filled in the same order as areaIDS, so index i pairs each ID
                // with its own before-image and details.
                for (int i = 0; i < areaIDS.Count; i++)
                {
                    auditDataBLL.InsertAuditData<AreaInfo>(dBase, dbTransaction, areaInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "AREA", dataBaseID[0]);
                    if (areaInfoList[i].AreaDetailInfos != null && areaInfoList[i].AreaDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < areaInfoList[i].AreaDetailInfos.Count; j++)
                        {
                            auditDataBLL.InsertAuditData<AreaDetailInfo>(dBase, dbTransaction, areaInfoList[i].AreaDetailInfos[j], null, AuditAction.Delete, pubParasInfo.UserID, "AREA_DETAIL", dataBaseID[0]);
                        }
                    }
                    strAreaStr += areaIDS[i] +",";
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
            // The trailing comma is cut off: IDs A1 and A2 build "A1,A2," and return "A1,A2". An
            // empty string is returned when nothing was added.
            if (strAreaStr.Length > 0)
                return strAreaStr.Substring(0,strAreaStr.Length-1);
            else
                return "";
        }
    }
}
