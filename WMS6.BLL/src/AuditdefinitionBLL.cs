/*
 * Business rules for audit-definition rows, which are per-table, per-column settings, in one
 * warehouse database. A constructor turns the warehouse code into a list of database IDs. Every
 * data method passes the first of those IDs to the shared static data access object. Reads go
 * straight through; the batch update, the insert and the delete each open their own connection and
 * transaction, commit on success, roll back and log on an exception, and close the connection in
 * finally. Write methods return the affected column names joined by commas, or an empty string.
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
    public class AuditdefinitionBLL : IBaseInfoDetail
    {   
        /// <summary>
        /// Static and shared by all instances; it keeps no warehouse state, so every call passes
        /// its database ID explicitly.
        /// </summary>
        private static readonly IAuditDefinitionDA auditDefinitionDA = DataAccess.CreateAuditDefinitionDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
       
        /// <summary>
        /// Set by the constructors from the warehouse code. It stays null when the code is empty or
        /// the lookup fails, and every data method then fails on dataBaseID[0], so an instance is
        /// only usable after a successful lookup.
        /// </summary>
        private List<string> dataBaseID;       
        /// <summary>
        /// Stays null for the string constructor and whenever the warehouse lookup does not
        /// succeed.
        /// </summary>
        PubParasInfo pubParasInfo = null;
     
        /// <summary>
        /// 对应的仓库
        /// </summary>
        /// <param name="currentWH"></param>
        public AuditdefinitionBLL(string currentWH)
        {
            // A null or empty warehouse code skips the lookup and raises alert C002 instead.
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
        public AuditdefinitionBLL(PubParasInfo tempPubParasInfo)
        { 
            // Same lookup as the string constructor, but alerts use the caller's language, and the
            // caller's parameters are kept only once a database ID list was found.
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
                    pubParasInfo = tempPubParasInfo;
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
        public DataSet GetAllDetailInfo()
        {
            return auditDefinitionDA.GetAllAuditDefinition(dataBaseID[0]);
        }

        /// <summary>
        /// 根据queryEntity 获取List
        /// </summary>
        /// <param name="detailQuery"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            //转化queryEntity
            AuditDefinitionQueryEntity queryBy = detailQuery as AuditDefinitionQueryEntity;           
            //拼装条件
            List<string> listStrWhere = new List<string>();          
            // A condition is added only for a non-empty table name; otherwise the list stays empty
            // and no filter is passed. The fragment is the column name followed directly by the
            // entity value, with nothing inserted between them.
            if (!string.IsNullOrEmpty(queryBy.TableName))
            {
                listStrWhere.Add(" TABLE_NAME " + queryBy.TableName);
            }
            //执行查询
            DataSet dataSet = auditDefinitionDA.GetAuditDefinitionByQueryList(listStrWhere, queryBy, dataBaseID[0]);
            return dataSet; 
        }

        /// <summary>
        /// 根据ID获取list
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            ///获取数据
            List<AuditDefinitionInfo> listObj = auditDefinitionDA.GetAuditDefinitionByTableName(mainID,dataBaseID[0]);

            // Null, not an empty list, is returned when the data access call yields null or no
            // rows.
            List<object> listObjNew = null;
            if (listObj != null && listObj.Count > 0)
            {
                listObjNew = new List<object>();
                // Copies each typed row into the untyped list because the method returns
                // List<object>.
                for (int i = 0; i < listObj.Count; i++)
                {
                    listObjNew.Add(listObj[i]);
                }
            }
            return listObjNew;
        }
        #endregion


        #region Update
        /// <summary>
        /// 修改审计定义记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string returnMessage = string.Empty;
             try
            {
                // Any argument other than a List<AuditDefinitionInfo> becomes null through as, and
                // the method then returns an empty string without opening a connection.
                List<AuditDefinitionInfo> listAuditDefinitionInfo = obj as List<AuditDefinitionInfo>;
                if (listAuditDefinitionInfo != null && listAuditDefinitionInfo.Count > 0)
                {
                    DataBase db = new DataBase();
                    System.Data.Common.DbConnection conn = db.connection;
                    conn.Open();
                    // All rows of the list are updated in this one transaction, so an exception on
                    // any row rolls back the earlier rows as well.
                    System.Data.Common.DbTransaction trans = conn.BeginTransaction();
                    try
                    {
                        //更新审计记录定义
                        for (int i = 0; i < listAuditDefinitionInfo.Count; i++)
                        {
                            if (auditDefinitionDA.UpdateAuditDefinition(db, trans, listAuditDefinitionInfo[i], dataBaseID[0]) > 0)
                            {
                                // Only rows whose update reports a count above zero are named. For
                                // example, if A and B are updated and only B reports a changed
                                // row, the message is "B," before the last comma is trimmed.
                                returnMessage += listAuditDefinitionInfo[i].ColName + ",";
                            }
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
                   
                }

            }
            catch (Exception ex)
            {
                // Catches failures outside the transaction block, such as opening the connection
                // or indexing a null dataBaseID.
                CommonErrorHandler.ErrorHandler(ex, LogType.RecordError);
            }
          

            //移出最后一个逗号
            return returnMessage.Length > 0 ? returnMessage.Substring(0, returnMessage.Length - 1) : returnMessage;
        }
        #endregion

        #region Detail
        /// <summary>
        /// 根据表名和列名获取审计定义
        /// </summary>
        public object GetDetailInfoByID(string tableName, string colName, string pk3)
        {
            // Looks up one definition by table and column name in the warehouse's first database.
            return auditDefinitionDA.GetAuditDefinitionByID(tableName, colName, dataBaseID[0]);
        }

        /// <summary>
        /// 插入审计定义记录
        /// </summary>
        public string InsertDetail(object obj)
        {
            string returnMessage = string.Empty;
            // A wrong argument type becomes null here and is handed to the insert as is; any
            // exception that follows is rolled back and logged, leaving the empty result.
            AuditDefinitionInfo auditDefinitionInfo = obj as AuditDefinitionInfo;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            // The connection is opened before the try, so a failure to open it reaches the caller
            // instead of being logged.
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                if (auditDefinitionDA.InsertAuditDefinition(db, trans, auditDefinitionInfo, dataBaseID[0]) > 0)
                {
                    // The new row's column name is the result; an insert reporting zero rows
                    // leaves the empty string, and the transaction still commits.
                    returnMessage = auditDefinitionInfo.ColName;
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

        /// <summary>
        /// 删除审计定义记录
        /// </summary>
        public string DeleteDetail(List<string> tableName, List<string> colName, List<string> pk3)
        {
            string returnMessage = string.Empty;
            DataBase db = new DataBase();
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            System.Data.Common.DbTransaction trans = conn.BeginTransaction();
            try
            {
                // One call deletes every table/column pair in the two lists. A positive count
                // names every entry of colName, not only those that matched, so colName ["A","B"]
                // with one row deleted still gives "A,B".
                if (auditDefinitionDA.DeleteAuditDefinition(db, trans, tableName, colName, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < colName.Count; i++)
                    {
                        returnMessage += colName[i] + ",";
                    }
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

            //移出最后一个逗号
            return returnMessage.Length > 0 ? returnMessage.Substring(0, returnMessage.Length - 1) : returnMessage;
        }
        #endregion

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Always throws NotSupportedException, so this interface operation cannot be used on
            // audit definitions.
            throw new NotSupportedException();
        }
    }
}
