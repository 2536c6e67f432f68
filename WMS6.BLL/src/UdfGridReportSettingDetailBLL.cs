/*
 * Business layer for the detail rows of a user-defined grid report setting, where each row is
 * keyed by a report ID and a line ID. A constructor first resolves the current warehouse to a list
 * of database IDs and keeps the caller's parameters. Every data method then passes the first of
 * those IDs and those parameters to one shared static data-access object. Reads return DataSets,
 * typed lists or single objects. Inserts, updates and deletes write an audit entry for table
 * "UDF_REPORT_SETTING_DETAIL" only when the data layer reports affected rows, and they report
 * failure as an empty string. Delete runs its reads, its delete and its audit writes inside one
 * explicit transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 账单报表设定页面 BLL
    /// </summary>
    public class UdfGridReportSettingDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Database IDs resolved from the warehouse; only element 0 is ever used, and the
        /// parameterless constructor leaves this null, so data methods need one of the other
        /// constructors first.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller context used for the user language in alerts and the user ID in audits; it is set
        /// only when the warehouse resolved to database IDs.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        //页面加载时デフォルト方法
        public UdfGridReportSettingDetailBLL()
        {
        }
        /// <summary>
        /// Resolves the warehouse to database IDs and raises alert C002 for an empty warehouse or
        /// C001 when no IDs come back.
        /// </summary>
        public UdfGridReportSettingDetailBLL(string currentWH)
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
        /// Same resolution as the string constructor, but alerts use the caller's language and the
        /// parameter object is kept for later calls.
        /// </summary>
        public UdfGridReportSettingDetailBLL(PubParasInfo tempPubParasInfo)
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
        /// Shared data-access object; as a static readonly field it is initialised before any
        /// instance constructor runs, so the constructors can use the sibling commonMethod.
        /// </summary>
        private static readonly IUdfGridReportSettingDetailDA UdfGridReportSettingDetailDA = DataAccess.CreateUdfGridReportSettingDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// 取得账单报表设定明细信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            // Returns every detail row for the first database of the current warehouse.
            return UdfGridReportSettingDetailDA.GetAllUdfGridReportSettingDetail(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 取得账单报表设定明细信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // Turns each non-empty filter field into a fragment made of a padded column name
            // followed directly by the raw field value; no operator or quoting is added here, so
            // the value text is passed through as is.
            UdfGridReportSettingDetailQueryEntity queryEntity = obj as UdfGridReportSettingDetailQueryEntity;
            List<string> queryEntityList = new List<string>();


            if (!string.IsNullOrEmpty(queryEntity.ReportID))
            {
                // For example, ReportID "R1" yields the fragment " REPORT_ID R1".
                queryEntityList.Add(" REPORT_ID " + queryEntity.ReportID);
            }
            if (!string.IsNullOrEmpty(queryEntity.LineID))
            {
                queryEntityList.Add(" LINE_ID " + queryEntity.LineID.ToString());
            }
            if (!string.IsNullOrEmpty(queryEntity.CtrlID))
            {
                queryEntityList.Add(" CTRL_ID " + queryEntity.CtrlID);
            }
            if (!string.IsNullOrEmpty(queryEntity.CtrlLabel))
            {
                queryEntityList.Add(" CTRL_LABEL " + queryEntity.CtrlLabel);
            }
            if (!string.IsNullOrEmpty(queryEntity.CtrlType))
            {
                queryEntityList.Add(" CTRL_TYPE " + queryEntity.CtrlType);
            }
            if (!string.IsNullOrEmpty(queryEntity.DefaultValue))
            {
                queryEntityList.Add(" DEFAULT_VALUE " + queryEntity.DefaultValue);
            }
            if (!string.IsNullOrEmpty(queryEntity.ParamName))
            {
                queryEntityList.Add(" PARAM_NAME " + queryEntity.ParamName);
            }
            if (!string.IsNullOrEmpty(queryEntity.IsMustInput))
            {
                queryEntityList.Add(" IS_MUST_INPUT " + queryEntity.IsMustInput);
            }
            if (!string.IsNullOrEmpty(queryEntity.Udf1))
            {
                queryEntityList.Add(" UDF1 " + queryEntity.Udf1);
            }
            if (!string.IsNullOrEmpty(queryEntity.Udf2))
            {
                queryEntityList.Add(" UDF2 " + queryEntity.Udf2);
            }
            if (!string.IsNullOrEmpty(queryEntity.Udf3))
            {
                queryEntityList.Add(" UDF3 " + queryEntity.Udf3);
            }
            if (!string.IsNullOrEmpty(queryEntity.Udf4))
            {
                queryEntityList.Add(" UDF4 " + queryEntity.Udf4);
            }
            if (!string.IsNullOrEmpty(queryEntity.Udf5))
            {
                queryEntityList.Add(" UDF5 " + queryEntity.Udf5);
            }
            // The fragment list and the original entity both go to the data layer; an entity with
            // no filled fields produces an empty list.
            DataSet data = UdfGridReportSettingDetailDA.GetUdfGridReportSettingDetailByQueryList(queryEntityList, queryEntity, dataBaseID[0], pubParasInfo);
            return data;
        }


        /// <summary>
        /// 根据指定ID得到账单报表设定信息明细
        /// </summary>
        /// <param name="mainID">报表ID</param>
        /// <param name="subID">改行ID</param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID , string subID)
        {
            // Looks rows up by mainID alone and copies them into a list of object to fit the
            // interface's return type.
            List<UdfGridReportSettingDetailInfo> unitInfo = UdfGridReportSettingDetailDA.GetUdfGridReportSettingDetailListByID(mainID, dataBaseID[0], pubParasInfo);
            List<object> unitInfos = null;
            if (unitInfo != null && unitInfo.Count > 0)
            {
                unitInfos = new List<object>();
                for (int i = 0; i < unitInfo.Count; i++)
                {
                    unitInfos.Add(unitInfo[i]);
                }
            }

            // Null, not an empty list, when nothing was found.
            return unitInfos;
        }
        /// <summary>
        /// 根据指定ID得到账单报表设定信息明细
        /// </summary>
        /// <param name="mainID">报表ID</param>
        /// <param name="subID">改行ID</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID, string subID,string pk3)
        {
            // Fetches the single row matching report ID and line ID.
            return UdfGridReportSettingDetailDA.GetUdfGridReportSettingDetailByID(mainID, subID,dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 新规账单报表设定信息明细
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo = obj as UdfGridReportSettingDetailInfo;
            string str = string.Empty;
            try
            {
                //只能增加，不能修改
                //检查账单报表名设定是否唯一
                if (UdfGridReportSettingDetailDA.CheckUdfGridReportSettingDetailIDUnique(udfGridReportSettingDetailInfo.ReportID, udfGridReportSettingDetailInfo.LineID.ToString(), dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1870_001", pubParasInfo.UserLanguage, 
                                    new List<string>() { udfGridReportSettingDetailInfo.ReportID,udfGridReportSettingDetailInfo.LineID.ToString() });
                }
                if (udfGridReportSettingDetailInfo != null)
                {
                    // A new row starts with its updater equal to its creator and both timestamps
                    // set to the same current time.
                    udfGridReportSettingDetailInfo.UpdatedBy = udfGridReportSettingDetailInfo.CreatedBy;
                    udfGridReportSettingDetailInfo.CreatedDate = DateTime.Now;
                    udfGridReportSettingDetailInfo.UpdatedDate = DateTime.Now;

                    if (UdfGridReportSettingDetailDA.InsertUdfGridReportSettingDetail(obj as UdfGridReportSettingDetailInfo, dataBaseID[0]) > 0)
                    {
                        //记录审计数据
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        // Audit entry for an insert has no old image, only the new row.
                        auditDataBLL.InsertAuditData<UdfGridReportSettingDetailInfo>(null, udfGridReportSettingDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);

                        // On success the caller gets the line ID as text, for example "3"; an
                        // empty string means nothing was inserted or an exception was handled.
                        str = udfGridReportSettingDetailInfo.LineID.ToString();
                    }
                }
            }
            catch (Exception ex)
            {

                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            return str;
        }

        /// <summary>
        /// 更新账单报表设定信息明细
        /// </summary>
        /// <param name="obj"></param>
        public string UpdateDetail(object obj)
        {
            string str = string.Empty;
            try
            {
                UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo = obj as UdfGridReportSettingDetailInfo;
                // Reads the stored row before updating so the audit entry can compare old and new
                // values.
                UdfGridReportSettingDetailInfo oldUdfGridReportSettingDetailInfo = UdfGridReportSettingDetailDA.GetUdfGridReportSettingDetailByID(
                               udfGridReportSettingDetailInfo.ReportID, udfGridReportSettingDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);
                if (UdfGridReportSettingDetailDA.UpdateUdfGridReportSettingDetail(udfGridReportSettingDetailInfo, dataBaseID[0]) > 0)
                {
                    //记录审计数据
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<UdfGridReportSettingDetailInfo>(oldUdfGridReportSettingDetailInfo, udfGridReportSettingDetailInfo, AuditAction.Update, pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);

                    str = udfGridReportSettingDetailInfo.ReportID + " , " + udfGridReportSettingDetailInfo.LineID;
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            return str;
        }


        /// <summary>
        /// 删除账单报表设定信息明细
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subId"></param>
        /// <param name="pk3"></param>
        public string DeleteDetail(List<string> mainID,List<string> subId,List<string> pk3)
        {
            string str = string.Empty;
            //得到数据库Connection
            DataBase db = new DataBase();
            // Opens its own connection so the row reads, the delete and the audit writes all share
            // one transaction.
            System.Data.Common.DbConnection conn = db.connection;
            conn.Open();
            //开始事务
            System.Data.Common.DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The key lists are paired by index, so a length mismatch raises alert F1870_002.
                if (mainID.Count != subId.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F1870_002", pubParasInfo.UserLanguage);
                }
                List<UdfGridReportSettingDetailInfo> udfGridReportSettingDetailInfos = new List<UdfGridReportSettingDetailInfo>();
                UdfGridReportSettingDetailInfo udfGridReportSettingDetailInfo = null;
                for (int i = 0; i < mainID.Count; i++)
                {
                    // Snapshots each row before deletion, in the same order as the keys, so the
                    // audit loop below can match them by index.
                    udfGridReportSettingDetailInfo = UdfGridReportSettingDetailDA.GetUdfGridReportSettingDetailByID(db, tran, mainID[i], subId[i], dataBaseID[0], pubParasInfo);
                    udfGridReportSettingDetailInfos.Add(udfGridReportSettingDetailInfo);
                }
                //记录审计数据
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Audit entries and the result text are produced only when the delete reports
                // affected rows.
                if (UdfGridReportSettingDetailDA.DeleteUdfGridReportSettingDetail(db, tran, mainID, subId, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {


                        auditDataBLL.InsertAuditData<UdfGridReportSettingDetailInfo>(db, tran, udfGridReportSettingDetailInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);

                        // Builds "main,sub;" per pair, for example "R1,1;R2,2;".
                        str = str + mainID[i] + "," + subId[i] + ";";
                    }
                }

                tran.Commit();

            }
            catch (Exception ex)
            {
                // Any exception undoes the delete and the audit writes together before it is
                // handed to the common error handler.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.ERROR);
            }
            finally
            {
                // The connection is closed on both success and failure.
                conn.Close();
            }
            if (str.Length > 0)
            {
                // Drops the trailing semicolon, turning "R1,1;R2,2;" into "R1,1;R2,2".
                return str.Substring(0, str.Length - 1);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Active-flag toggling is not offered for these rows; every call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
