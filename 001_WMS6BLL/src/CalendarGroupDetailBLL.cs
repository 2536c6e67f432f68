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
        private static readonly ICalendarGroupDetailDA calendarGroupDetailDA = DataAccess.CreateCalendarGroupDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();
        
        private List<string> dataBaseID;       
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
            CalendarGroupDetailInfo tempObj = obj as CalendarGroupDetailInfo;
            string returnMessage = string.Empty;
           
            try
            {
                if (tempObj != null)
                {
                    //检查IDUnique
                    if (!rateDA.CheckRateIDUnique(tempObj.RateID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9190_001", pubParasInfo.UserLanguage, new List<string>() { tempObj.RateID });
                    }

                    //插入数据
                    tempObj.UpdatedBy = tempObj.CreatedBy;
                    if (calendarGroupDetailDA.InsertCalendarGroupDetail(tempObj, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL auditDataBll = new AuditDataBLL();
                        auditDataBll.InsertAuditData<CalendarGroupDetailInfo>(null, tempObj, AuditAction.Insert, pubParasInfo.UserID, 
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
        public string DeleteDetail(List<string> calendarGroupID,List<string> LineID, List<string> pk3)
        {
            string returnMessage = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                //获取修改前数据
                List<CalendarGroupDetailInfo> calendarGroupDetailInfoList = new List<CalendarGroupDetailInfo>();
                CalendarGroupDetailInfo tempDetailInfo = null;
                foreach (string line in LineID)
                {
                    tempDetailInfo = calendarGroupDetailDA.GetCalendarGroupDetailByID(db, trans, calendarGroupID[0], line, dataBaseID[0]);
                    calendarGroupDetailInfoList.Add(tempDetailInfo);
                }
               

                //删除数据
                AuditDataBLL auditDataBll = new AuditDataBLL();
                if (calendarGroupDetailDA.DeleteCalendarGroupDetail(db, trans, calendarGroupID[0], LineID, dataBaseID[0]) > 0)
                {


                    //审计记录数据
                    for (int i = 0; i < LineID.Count; i++)
                    {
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

    }

}
