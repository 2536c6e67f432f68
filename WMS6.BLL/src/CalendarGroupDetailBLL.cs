/*
 * Business rules for calendar group detail lines in one warehouse database; each line is keyed by
 * group and line number and refers to a rate. The constructors resolve the warehouse to database
 * IDs, and every call uses the first one. Insert and update check the line's rate, write the row
 * without an explicit transaction, then record an audit entry holding the old and new objects.
 * Delete reads each line, deletes the lines and audits them, all inside one transaction. Write
 * methods return the affected line numbers as text, or an empty string on failure.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.SqlClient;
using WMS6.Common;
using WMS6.BLL;
using System.Data.Common;

namespace WMS6.BLL
{
    public class CalendarGroupDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Static data access objects shared by all instances; each call receives the database ID.
        /// </summary>
        private static readonly ICalendarGroupDetailDA calendarGroupDetailDA = DataAccess.CreateCalendarGroupDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Used only to check the rate a detail line refers to before the line is written.
        /// </summary>
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();
        
        /// <summary>
        /// Null after a skipped or failed warehouse lookup; every method indexes it, so such an
        /// instance cannot run queries.
        /// </summary>
        private List<string> dataBaseID;       
        /// <summary>
        /// Holds the caller's parameters only after a successful lookup through the second
        /// constructor. Insert and update fall back to the line's own user fields when it is null.
        /// </summary>
        PubParasInfo pubParasInfo = null;
     
        /// <summary>
        /// 对应的仓库
        /// </summary>
        /// <param name="currentWH"></param>
        public CalendarGroupDetailBLL(string currentWH)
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
        public CalendarGroupDetailBLL(PubParasInfo tempPubParasInfo)
        { 
            // tempPubParasInfo must not be null, because CurrentWH is read before any check.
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

        #region Insert
        /// <summary>
        /// 插入Calendar 记录
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            // The as cast gives null for any other type, and the check below turns that into an
            // empty result with no database work.
            CalendarGroupDetailInfo tempObj = obj as CalendarGroupDetailInfo;
            string returnMessage = string.Empty;
           
            try
            {
                if (tempObj != null)
                {
                    //检查IDUnique
                    if (!rateDA.CheckRateIDUnique(tempObj.RateID, dataBaseID[0]))
                    {
                        // Raised when CheckRateIDUnique returns false. It reads
                        // pubParasInfo.UserLanguage, so with an instance built from a plain
                        // warehouse code this line throws and ends in the catch block.
                        PublicMethod.GetInstance().ShowAlertMessage("F9190_001", pubParasInfo.UserLanguage, new List<string>() { tempObj.RateID });
                    }

                    //插入数据
                    tempObj.UpdatedBy = tempObj.CreatedBy;
                    // A new line starts with UpdatedBy equal to CreatedBy. The audit call runs
                    // only after the insert reports a row, and outside any transaction, so the
                    // inserted line stays even if auditing throws.
                    if (calendarGroupDetailDA.InsertCalendarGroupDetail(tempObj, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL auditDataBll = new AuditDataBLL();
                        // A null old value marks the audit entry as an insert. The user is the
                        // session user when known, otherwise the line's creator.
                        auditDataBll.InsertAuditData<CalendarGroupDetailInfo>(null, tempObj, AuditAction.Insert, pubParasInfo != null ? pubParasInfo.UserID : tempObj.CreatedBy, 
                            "CALENDAR_GROUP_DETAIL", dataBaseID[0]);

                        returnMessage = tempObj.LineID.ToString();
                    }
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

        #region Delete
        /// <summary>
        /// Only calendarGroupID[0] is used; every entry in LineID is treated as a line of that one
        /// group.
        /// </summary>
        public string DeleteDetail(List<string> calendarGroupID,List<string> LineID, List<string> pk3)
        {
            string returnMessage = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            // The reads, the delete and the audit writes share this transaction, so a failure in
            // any of them also rolls back the deletion.
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                //获取修改前数据
                List<CalendarGroupDetailInfo> calendarGroupDetailInfoList = new List<CalendarGroupDetailInfo>();
                CalendarGroupDetailInfo tempDetailInfo = null;
                // Each line is read inside the transaction before deletion, in LineID order, so
                // index i in the audit loop pairs a line number with its old values.
                foreach (string line in LineID)
                {
                    tempDetailInfo = calendarGroupDetailDA.GetCalendarGroupDetailByID(db, trans, calendarGroupID[0], line, dataBaseID[0]);
                    calendarGroupDetailInfoList.Add(tempDetailInfo);
                }
               

                //删除数据
                AuditDataBLL auditDataBll = new AuditDataBLL();
                // A single call removes all listed lines; the audit loop runs only if it reports
                // at least one deleted row.
                if (calendarGroupDetailDA.DeleteCalendarGroupDetail(db, trans, calendarGroupID[0], LineID, dataBaseID[0]) > 0)
                {


                    //审计记录数据
                    for (int i = 0; i < LineID.Count; i++)
                    {
                        // Old values with a null new value mark a delete. pubParasInfo.UserID is
                        // read without a null check, so this path needs the instance built from
                        // PubParasInfo.
                        auditDataBll.InsertAuditData<CalendarGroupDetailInfo>(db, trans, calendarGroupDetailInfoList[i], null, AuditAction.Delete,
                            pubParasInfo.UserID, "CALENDAR_GROUP_DETAIL", dataBaseID[0]);
                        returnMessage += calendarGroupID[0]+ "," + LineID[i] + ";";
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

            
            // An empty message, from no deleted rows or a rolled-back failure, returns an empty
            // string.
            if (returnMessage.Length > 0)
            {
                return returnMessage.Substring(0, returnMessage.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region Select
        /// <summary>
        /// 获取所有的日历组明细
        /// </summary>
        public System.Data.DataSet GetAllDetailInfo()
        {
            return calendarGroupDetailDA.GetAllCalendarGroupDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 根据日历组查询实体获取明细
        /// </summary>
        public System.Data.DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // The calendar group ID is the only possible filter, and its value is appended
            // straight after the column name.
            CalendarGroupQueryEntity queryEntity = obj as CalendarGroupQueryEntity;
            List<string> queryList = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.CalendarGroupID))
            {
                queryList.Add(" CALENDAR_GROUP_ID " + queryEntity.CalendarGroupID);
            }
            return calendarGroupDetailDA.GetCalendarGroupDetailByQueryList(queryList, queryEntity, dataBaseID[0]);
        }

        /// <summary>
        /// 获取一个日历组的明细
        /// </summary>
        public List<object> GetDetailInfoListByID(string calendarGroupID, string subID)
        {
            List<CalendarGroupDetailInfo> calendarGroupDetailInfos = calendarGroupDetailDA.GetCalendarGroupDetailByID(calendarGroupID, dataBaseID[0]);
            // Null rather than an empty list signals that the group has no lines.
            List<object> detailInfos = null;
            if (calendarGroupDetailInfos != null && calendarGroupDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                for (int i = 0; i < calendarGroupDetailInfos.Count; i++)
                {
                    detailInfos.Add(calendarGroupDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        /// <summary>
        /// 根据日历组和行号获取明细
        /// </summary>
        public object GetDetailInfoByID(string calendarGroupID, string lineID, string pk3)
        {
            // A single line is found by group ID and line number in the first database.
            return calendarGroupDetailDA.GetCalendarGroupDetailByID(calendarGroupID, lineID, dataBaseID[0]);
        }
        #endregion

        #region Update
        /// <summary>
        /// 修改Calendar 记录
        /// </summary>
        public string UpdateDetail(object obj)
        {
            CalendarGroupDetailInfo tempObj = obj as CalendarGroupDetailInfo;
            string returnMessage = string.Empty;

            try
            {
                if (tempObj != null)
                {
                    //检查费率是否存在
                    if (!rateDA.CheckRateIDUnique(tempObj.RateID, dataBaseID[0]))
                    {
                        // Same rate check as on insert, with the same reliance on pubParasInfo for
                        // the alert language.
                        PublicMethod.GetInstance().ShowAlertMessage("F9190_001", pubParasInfo.UserLanguage, new List<string>() { tempObj.RateID });
                    }

                    //获取修改前数据
                    CalendarGroupDetailInfo oldDetailInfo = calendarGroupDetailDA.GetCalendarGroupDetailByID(tempObj.CalendarGroupID, tempObj.LineID.ToString(), dataBaseID[0]);
                    // The current row is read on the line above before this update, so that the
                    // audit entry holds both the old and the new values.
                    if (calendarGroupDetailDA.UpdateCalendarGroupDetail(tempObj, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL auditDataBll = new AuditDataBLL();
                        // The user falls back to the line's UpdatedBy when no session parameters
                        // were given.
                        auditDataBll.InsertAuditData<CalendarGroupDetailInfo>(oldDetailInfo, tempObj, AuditAction.Update, pubParasInfo != null ? pubParasInfo.UserID : tempObj.UpdatedBy,
                            "CALENDAR_GROUP_DETAIL", dataBaseID[0]);

                        returnMessage = tempObj.LineID.ToString();
                    }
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

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Always throws, so this interface operation is not available for calendar group
            // details.
            throw new NotSupportedException();
        }
    }

}
