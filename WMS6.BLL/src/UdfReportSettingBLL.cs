/*
 * Maintains user report settings in the warehouse database chosen in the constructor, through the
 * IBaseInfo members: list all, query by entity, get by ID, insert, update and delete. Each setting
 * is a header row keyed by ReportID with a list of detail rows. Insert and delete share one
 * connection and transaction from DataBase, so headers, details and their audit records are
 * written together and rolled back together on an exception. Update and the read methods use the
 * plain data access overloads. Methods that write audit data read pubParasInfo.UserID, so the
 * instance must come from the PubParasInfo constructor; every data method needs dataBaseID to be
 * set.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using System.Transactions;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 用户报表设定BLL
    /// </summary>
    public class UdfReportSettingBLL : IBaseInfo
    {
        /// <summary>
        /// These static data access objects are shared by every instance; each call passes the
        /// database ID it should use.
        /// </summary>
        private static readonly IUdfReportSettingDA udfReportSettingDA = DataAccess.CreateUdfReportSettingDA();
        private static readonly IUdfReportSettingDetailDA udfReportSettingDetailDA = DataAccess.CreateUdfReportSettingDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// This constructor leaves dataBaseID and pubParasInfo null, so no data method can run on
        /// an instance built this way.
        /// </summary>
        public UdfReportSettingBLL()
        { 
            
        }
        /// <summary>
        /// An empty warehouse or a failed lookup leaves dataBaseID null, and every data method then
        /// fails on dataBaseID[0].
        /// </summary>
        public UdfReportSettingBLL(string currentWH)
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
        /// Performs the same lookup, with the user's language for the alerts. pubParasInfo is kept
        /// only when the lookup succeeds, so a failed lookup leaves both fields null.
        /// </summary>
        public UdfReportSettingBLL(PubParasInfo tempPubParasInfo)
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
                    this.pubParasInfo = new PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// 取得指定仓库的信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // Returns all settings of the current warehouse database as a DataSet from the data
            // layer.
            return udfReportSettingDA.GetAllUdfReportSetting(dataBaseID[0]);
        }

        /// <summary>
        /// 取得指定仓库下的信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a UdfReportSettingQueryEntity. Any other type gives null here, and the
            // next line then throws.
            UdfReportSettingQueryEntity queryEntity = obj as UdfReportSettingQueryEntity;
            List<string> queryEntityList = new List<string>();

            // Each non-empty field adds one fragment: the column name followed by the field value
            // as given, with no operator added here. Empty fields add nothing, so an all-empty
            // entity passes an empty list. Example: ReportID "R1" with the others empty gives the
            // single fragment " REPORT_ID R1".
            if (!string.IsNullOrEmpty(queryEntity.ReportID))
            {
                queryEntityList.Add(" REPORT_ID " + queryEntity.ReportID);
            }
            if (!string.IsNullOrEmpty(queryEntity.ReportFile))
            {
                queryEntityList.Add(" REPORT_FILE " + queryEntity.ReportFile);
            }
            if (!string.IsNullOrEmpty(queryEntity.ReportName))
            {
                queryEntityList.Add(" REPORT_NAME " + queryEntity.ReportName);
            }
            // The entity is passed along with the fragments, so the data layer receives both.
            return udfReportSettingDA.GetUdfReportSettingByQueryList(queryEntityList, queryEntity, dataBaseID[0]);
        }
        /// <summary>
        /// 根据指定ID得到用户报表设定信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // Returns null when no header exists. Details are fetched only for a found header and
            // attached to its UdfReportSettingDetailInfos, using pubParasInfo.
            UdfReportSettingInfo udfReportSettingInfo = udfReportSettingDA.GetUdfReportSettingByID(id, dataBaseID[0]);
            if (udfReportSettingInfo != null)
            {
                udfReportSettingInfo.UdfReportSettingDetailInfos = udfReportSettingDetailDA.GetUdfReportSettingDetailListByID(id, dataBaseID[0],pubParasInfo);
            }
            return udfReportSettingInfo;
        }



        /// <summary>
        /// 新规用户报表设定信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            //得到数据库Connection
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            //开始事务
            DbTransaction tran = conn.BeginTransaction();
            // obj must be a UdfReportSettingInfo; for any other type the as cast yields null.
            UdfReportSettingInfo udfReportSettingInfo = obj as UdfReportSettingInfo;
            try
            {
                //如果入参的ID为空，则自动生成ID
                if (string.IsNullOrEmpty(udfReportSettingInfo.ReportID))
                {
                    // An empty ReportID is replaced by the next number from the
                    // "UDF_REPORT_SETTING" sequence, drawn on the same transaction as the insert.
                    udfReportSettingInfo.ReportID = commonMethod.GenNextNumStr(db, tran, "UDF_REPORT_SETTING", dataBaseID[0]);

                }
                else//如果入参的ID不为空，则检查ID是否唯一
                {
                    if (!string.IsNullOrEmpty(udfReportSettingInfo.ReportID))
                    {
                        if (udfReportSettingDA.CheckUdfReportSettingIDUnique(db, tran, udfReportSettingInfo.ReportFile, dataBaseID[0]))
                        {
                        }
                    }
                }
                //插入用户报表设定信息
                udfReportSettingDA.InsertUdfReportSetting(db, tran, udfReportSettingInfo, dataBaseID[0]);

                //记录审计数据
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // The header audit uses the overload that takes the whole dataBaseID list, while
                // the detail audits below pass dataBaseID[0].
                auditDataBLL.InsertAuditData<UdfReportSettingInfo>(db, tran, null, udfReportSettingInfo, AuditAction.Insert, pubParasInfo.UserID, "UDF_REPORT_SETTING",dataBaseID);


                //插入用户报表明细设定
                if (udfReportSettingInfo.UdfReportSettingDetailInfos !=null && udfReportSettingInfo.UdfReportSettingDetailInfos.Count > 0)
                {
                    for (int i = 0; i < udfReportSettingInfo.UdfReportSettingDetailInfos.Count;i++ )
                    {
                        // Each detail is checked by its own ReportID and LineID; this method does
                        // not copy the header's ReportID onto the details. A true result shows
                        // alert F1870_001 with that pair, and the row is not inserted. Otherwise
                        // the row is stamped, inserted and audited.
                        if (udfReportSettingDetailDA.CheckUdfReportSettingDetailIDUnique(db,tran,
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].ReportID,
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].LineID.ToString(),dataBaseID[0]))                            
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F1870_001", pubParasInfo.UserLanguage, 
                                new List<string>() { udfReportSettingInfo.UdfReportSettingDetailInfos[i].ReportID,
                                    udfReportSettingInfo.UdfReportSettingDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            // The created and updated fields are overwritten with the current time
                            // and the logged-in user, whatever the caller set.
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].CreatedDate = DateTime.Now;
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].UpdatedDate = DateTime.Now;
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            udfReportSettingInfo.UdfReportSettingDetailInfos[i].UpdatedBy = pubParasInfo.UserID;
                            //写用户报表明细表
                            udfReportSettingDetailDA.InsertUdfReportSettingDetail(db, tran, udfReportSettingInfo.UdfReportSettingDetailInfos[i], dataBaseID[0]);
                            //记录审计数据
                            auditDataBLL.InsertAuditData<UdfReportSettingDetailInfo>(db, tran, null, udfReportSettingInfo.UdfReportSettingDetailInfos[i], AuditAction.Insert, 
                                pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        }

                    }
                    

                }

                // Commit comes after every detail, so an exception in any detail rolls back the
                // header as well.
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            
            // ReportID is returned whether the transaction committed or rolled back. With a
            // generated ID it holds the new number even after a rollback.
            return udfReportSettingInfo.ReportID;
        }

        /// <summary>
        /// 更新用户报表设定信息
        /// </summary>
        /// <param name="obj"></param>
        public string Update(object obj)
        {
            string str = string.Empty;
            try
            {
                UdfReportSettingInfo udfReportSettingInfo = obj as UdfReportSettingInfo;
                // The old header is read before the update, outside any transaction, to serve as
                // the audit's old values.
                UdfReportSettingInfo oldUdfReportSettingInfo = udfReportSettingDA.GetUdfReportSettingByID(udfReportSettingInfo.ReportID,dataBaseID[0]);
                // The ID is assigned before the update runs, so it is returned even when zero rows
                // are updated. It stays empty only if an exception occurs before this line.
                str = udfReportSettingInfo.ReportID;
                if (udfReportSettingDA.UpdateUdfReportSetting(udfReportSettingInfo,dataBaseID[0]) > 0)
                {
                    //记录审计数据
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // An audit record is written only when the update reports affected rows.
                    auditDataBLL.InsertAuditData<UdfReportSettingInfo>(oldUdfReportSettingInfo, udfReportSettingInfo, AuditAction.Update, pubParasInfo.UserID, "UDF_REPORT_SETTING", dataBaseID[0]);
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            return str;
        }

        /// <summary>
        /// 删除用户报表设定信息
        /// </summary>
        /// <param name="IDS"></param>
        public string Delete(List<string> IDS)
        {
            string str = string.Empty;
            //得到数据库Connection
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            //开始事务
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                List<UdfReportSettingInfo> udfReportSettingInfos = new List<UdfReportSettingInfo>();
                UdfReportSettingInfo udfReportSettingInfo = null;
                for (int i = 0; i < IDS.Count; i++)
                {
                   // Each header is read on the transaction before the delete, to keep its old
                   // state for the audit. An ID with no row gives null here; the audit loop then
                   // throws when it reads udfReportSettingInfos[i], and the catch rolls back the
                   // whole delete.
                   udfReportSettingInfo = udfReportSettingDA.GetUdfReportSettingByID(db, tran, IDS[i], dataBaseID[0]);
                   udfReportSettingInfos.Add(udfReportSettingInfo);
                }
                //记录审计数据
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //删除用户报表的详细设定信息
                udfReportSettingDetailDA.DeleteUdfReportSettingDetail(db, tran, IDS, dataBaseID[0]);
                //删除用户报表的主档设定信息
                udfReportSettingDA.DeleteUdfReportSetting(db, tran, IDS,dataBaseID[0]);

                
                // Detail rows are deleted before the headers. The audit rows are written
                // afterwards, from the states gathered before the delete.
                for (int i = 0; i < IDS.Count; i++)
                {
                    auditDataBLL.InsertAuditData<UdfReportSettingInfo>(db, tran, udfReportSettingInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, 
                                                                        "UDF_REPORT_SETTING", dataBaseID);
                    // Detail audit rows come only from UdfReportSettingDetailInfos on the header
                    // returned by GetUdfReportSettingByID. Unlike GetInfoByID, this method makes
                    // no separate detail lookup.
                    if (udfReportSettingInfos[i].UdfReportSettingDetailInfos !=null && udfReportSettingInfos[i].UdfReportSettingDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < udfReportSettingInfos[i].UdfReportSettingDetailInfos.Count; j++)
                        {
                            auditDataBLL.InsertAuditData<UdfReportSettingDetailInfo>(db, tran, udfReportSettingInfos[i].UdfReportSettingDetailInfos[j], null, AuditAction.Delete,
                                                                                        pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        }
                    }
                    // IDs are appended in input order, each followed by ";".
                    str = str + IDS[i] + ";";
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                conn.Close();
            }
            // Example: IDS ["R1","R2"] build "R1;R2;", which is returned as "R1;R2". An exception
            // before the loop leaves the result empty.
            if (str.Length > 0)
                return str.Substring(0, str.Length - 1);
            else
                return "";
        }
    }
}
