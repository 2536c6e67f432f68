/*
 * Business rules for units of measure in one warehouse database. A constructor resolves the
 * warehouse into database IDs and keeps the caller's parameters, which go into every unit query.
 * Queries use the first database ID, while insert, update and delete hand the whole ID list to the
 * data access layer. Insert and update write the row and then an audit entry without a shared
 * transaction. Delete reads every unit, deletes them and audits each one inside one transaction.
 * Write methods return the affected unit IDs, or an empty string when nothing was written or an
 * error was logged.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.ServiceModel;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.SqlClient;
using WMS6.Common;

namespace WMS6.BLL
{
    public class UomBLL : IBaseInfo
    {   
        private static readonly IUomDA uomDA = DataAccess.CreateUomDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
       
        /// <summary>
        /// Null when the warehouse code is missing or unknown; all methods index or pass it, so the
        /// instance then cannot reach the database.
        /// </summary>
        private List<string> dataBaseID;       
        /// <summary>
        /// Passed to every unit query together with the database ID; it stays null for the string
        /// constructor.
        /// </summary>
        PubParasInfo pubParasInfo = null;
     
        /// <summary>
        /// 对应的仓库
        /// </summary>
        /// <param name="currentWH"></param>
        public UomBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// tempPubParasInfo itself must not be null, since CurrentWH is read first.
        /// </summary>
        public UomBLL(PubParasInfo tempPubParasInfo)
        { 
            if(!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID=commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if(dataBaseID==null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo  = new PubParasInfo();
                    pubParasInfo  = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #region Select
        /// <summary>
        /// 获取所有的信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return uomDA.GetAllUom(dataBaseID[0],pubParasInfo);
        }

        /// <summary>
        /// 根据queryEntity 获取List
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            
            //转化queryEntity
            UomQueryEntity queryBy = obj as UomQueryEntity;           
            //拼装条件
            List<string> listStrWhere = new List<string>();
            //是否启用
            if (!string.IsNullOrEmpty(queryBy.IsActive))
            {
                // Filters are added only for non-empty fields, in the order active flag, ID,
                // description. Each value follows its column name directly, and with no fields set
                // the query runs unfiltered.
                listStrWhere.Add(" UOM.IS_ACTIVE " + queryBy.IsActive);
            }
            //计量单位ID
            if (!string.IsNullOrEmpty(queryBy.UomID))
            {
                listStrWhere.Add(" UOM.UOM_ID " + queryBy.UomID);
            }
            //计量单位
            if (!string.IsNullOrEmpty(queryBy.UomDescr))
            {
                listStrWhere.Add(" UOM.UOM_DESCR " + queryBy.UomDescr);
            }
            //执行查询
            DataSet dataSet = uomDA.GetUomByQueryList(listStrWhere, queryBy, dataBaseID[0],pubParasInfo);

            return dataSet; 
                                    
        }


        /// <summary>
        /// 根据uomID查询
        /// </summary>
        /// <param name="uomID"></param>
        /// <returns></returns>
        public object GetInfoByID(string uomID)
        {
            return uomDA.GetUomByID(uomID, dataBaseID[0],pubParasInfo);
        }
        #endregion
        #region Insert
        /// <summary>
        /// 插入计量单位 记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            string returnMessage = string.Empty;
            try
            {
                //检查IDUnique
                UomInfo tempObj = obj as UomInfo;
                // A true result raises alert F2250_001 naming the ID. The alert reads
                // pubParasInfo.UserLanguage, which is set only by the PubParasInfo constructor.
                if (uomDA.CheckUomIDUnique(tempObj.UomID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2250_001", pubParasInfo.UserLanguage, new List<string>() { tempObj.UomID });
                }
                //插入数据
                tempObj.CreatedDate = DateTime.Now;
                // The created and updated dates come from two separate DateTime.Now reads, so they
                // can differ by a few ticks.
                tempObj.UpdatedDate = DateTime.Now;
                // A new record starts with its creator as its last updater.
                tempObj.UpdatedBy = tempObj.CreatedBy;
                // The insert receives the full database ID list rather than its first entry; the
                // audit entry that follows uses only the first ID.
                if (uomDA.InsertUom(tempObj, dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    // A null old value marks an insert; the user is the session user when
                    // available, otherwise the creator.
                    auditDataBll.InsertAuditData<UomInfo>(null, tempObj, AuditAction.Insert, pubParasInfo != null ? pubParasInfo.UserID : tempObj.CreatedBy, "UOM", dataBaseID[0]);

                    returnMessage = tempObj.UomID;
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
                return returnMessage;
            }

            return returnMessage;
        }
        #endregion
        #region Update
        /// <summary>
        /// 修改计量单位 记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            string returnMessage = string.Empty;
            try
            {                
                // A non-UomInfo argument becomes null, and the next line then throws; the catch
                // logs the exception and an empty string is returned.
                UomInfo tempObj = obj as UomInfo;
                tempObj.UpdatedDate = DateTime.Now;
                
                //获取修改前数据
                UomInfo oldUomInfo = uomDA.GetUomByID(tempObj.UomID, dataBaseID[0],pubParasInfo);

                //修改数据
                if (uomDA.UpdateUom(tempObj, dataBaseID) > 0)
                {
                    // Runs only after the update reports a changed row; the audit pairs the row
                    // read before the update with the new values.
                    AuditDataBLL auditDataBll = new AuditDataBLL();
                    auditDataBll.InsertAuditData<UomInfo>(oldUomInfo, tempObj, AuditAction.Update, pubParasInfo != null ? pubParasInfo.UserID : tempObj.UpdatedBy, "UOM", dataBaseID[0]);

                    returnMessage = tempObj.UomID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
                return returnMessage;
            }

            return returnMessage;    
        
        }
        #endregion
        #region Del
        /// <summary>
        /// 删除计量单位
        /// </summary>
        /// <param name="uomIDS"></param>
        /// <returns></returns>
        public string Delete(List<string> uomIDS)
        {
            string returnMessage = string.Empty;
            //执行开始
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            // The reads, the delete and the audit writes all share this transaction, so any
            // exception rolls the deletions back.
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();

            try
            {
                //获取修改前数据
                List<UomInfo> listUomInfo = new List<UomInfo>();
                UomInfo tempUomInfo = null;
                // Snapshots are stored in uomIDS order, so index i in the audit loop pairs each ID
                // with its own old values.
                for (int i = 0; i < uomIDS.Count; i++)
                {
                    tempUomInfo = uomDA.GetUomByID(db, trans, uomIDS[i], dataBaseID[0], pubParasInfo);
                    listUomInfo.Add(tempUomInfo);
                }

                //删除数据
                AuditDataBLL auditDataBll = new AuditDataBLL();
                // The audit loop and the result are produced only when the delete reports at least
                // one row.
                if (uomDA.DeleteUom(db, trans, uomIDS, dataBaseID) > 0)
                {
                    //审计记录数据
                    for (int i = 0; i < uomIDS.Count; i++)
                    {
                        // The user is passed as null when the instance has no session parameters.
                        auditDataBll.InsertAuditData<UomInfo>(db, trans, listUomInfo[i], null, AuditAction.Delete, pubParasInfo != null ? pubParasInfo.UserID : null, "UOM", dataBaseID[0]);
                        returnMessage += uomIDS[i] + ",";
                    }
                    // Drops the trailing comma; for example, "KG,PCS," becomes "KG,PCS".
                    returnMessage = returnMessage.Substring(0, returnMessage.Length - 1);
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
            }
            finally
            {
                conn.Close();
            }
            

            return returnMessage;
           

            
        }
        #endregion
      
    }
}
