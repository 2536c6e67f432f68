/*
 * Business logic for the detail rows of a user-defined report setting, where each row is keyed by
 * a report ID and a line ID. The constructors turn a warehouse name into a list of database IDs
 * and keep the caller's parameters. Every method below then passes the first of those IDs, and
 * those parameters, to the shared static data-access object. Insert, update and delete each write
 * an audit record once the row write reports success. Delete does its lookups, the delete and the
 * audit inside one transaction. Any exception in a write is passed to CommonErrorHandler, and the
 * method returns an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public partial class UdfReportSettingDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Leaves dataBaseID and pubParasInfo at their null defaults, so this form sets up no
        /// database for the methods below.
        /// </summary>
        public UdfReportSettingDetailBLL()
        {
        }

        /// <summary>
        /// Only dataBaseID is set here, so pubParasInfo stays null. An empty warehouse name raises
        /// alert C002, and a failed database lookup raises alert C001.
        /// </summary>
        public UdfReportSettingDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Same lookup as the string constructor, but the alerts use the caller's language. The
        /// parameters are stored only when the database lookup succeeds.
        /// </summary>
        public UdfReportSettingDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's object, so later changes the caller makes
                    // to it are seen by this instance.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IBaseInfoDetail 成员

        public System.Data.DataSet GetAllDetailInfo()
        {
            return udfReportSettingDetailDA.GetAllUdfReportSettingDetail(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// A null or wrong-typed argument becomes null through the cast, and the first property
        /// read then throws. Each non-empty field adds the column name followed by the raw value
        /// with no operator. For example, ReportID "R1" gives " REPORT_ID R1". The data-access call
        /// receives both this list and the entity itself.
        /// </summary>
        public System.Data.DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            UdfReportSettingDetailQueryEntity udfDetailQueryEntity = obj as UdfReportSettingDetailQueryEntity;
            List<string> condList = new List<string>();

            if (!string.IsNullOrEmpty(udfDetailQueryEntity.ReportID))
            {
                condList.Add(" REPORT_ID " + udfDetailQueryEntity.ReportID);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.LineID))
            {
                condList.Add(" LINE_ID " + udfDetailQueryEntity.LineID.ToString());
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.CtrlID))
            {
                condList.Add(" CTRL_ID " + udfDetailQueryEntity.CtrlID);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.CtrlLable))
            {
                condList.Add(" CTRL_LABEL " + udfDetailQueryEntity.CtrlLable);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.CtrlType))
            {
                condList.Add(" CTRL_TYPE " + udfDetailQueryEntity.CtrlType);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.DefaultValue))
            {
                condList.Add(" DEFAULT_VALUE " + udfDetailQueryEntity.DefaultValue);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.ParamName))
            {
                condList.Add(" PARAM_NAME " + udfDetailQueryEntity.ParamName);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.IsMustInput))
            {
                condList.Add(" IS_MUST_INPUT " + udfDetailQueryEntity.IsMustInput);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.Udf1))
            {
                condList.Add(" UDF1 " + udfDetailQueryEntity.Udf1);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.Udf2))
            {
                condList.Add(" UDF2 " + udfDetailQueryEntity.Udf2);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.Udf3))
            {
                condList.Add(" UDF3 " + udfDetailQueryEntity.Udf3);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.Udf4))
            {
                condList.Add(" UDF4 " + udfDetailQueryEntity.Udf4);
            }
            if (!string.IsNullOrEmpty(udfDetailQueryEntity.Udf5))
            {
                condList.Add(" UDF5 " + udfDetailQueryEntity.Udf5);
            }

            DataSet udfDetailSet = udfReportSettingDetailDA.GetUdfReportSettingDetailByQueryList(condList, udfDetailQueryEntity, dataBaseID[0], pubParasInfo);
            return udfDetailSet;
        }

        /// <summary>
        /// subID is not used, and only the report ID selects the rows. The method returns null
        /// rather than an empty list when nothing matches; otherwise it copies each typed row into
        /// an object list.
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            List<UdfReportSettingDetailInfo> udfDetailInfoList = udfReportSettingDetailDA.GetUdfReportSettingDetailListByID(mainID, dataBaseID[0], pubParasInfo);
            List<object> infoList = null;
            if (udfDetailInfoList != null && udfDetailInfoList.Count > 0)
            {
                infoList = new List<object>();
                for (int i = 0; i < udfDetailInfoList.Count; i++)
                {
                    infoList.Add(udfDetailInfoList[i]);
                }
            }

            return infoList;
        }

        /// <summary>
        /// pk3 is not passed on; the row is looked up by report ID and line ID alone.
        /// </summary>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            return udfReportSettingDetailDA.GetUdfReportSettingDetailByID(mainID, subID, dataBaseID[0], pubParasInfo);
        }

        public string InsertDetail(object obj)
        {
            UdfReportSettingDetailInfo udfDetailInfo = obj as UdfReportSettingDetailInfo;
            string resStr = string.Empty;
            try
            {

                #region Check UDF
                // Runs before the null test below, so a null argument throws here and ends up in
                // the catch block. When the check returns true, alert F1870_001 names the report
                // ID and line ID.
                if (udfReportSettingDetailDA.CheckUdfReportSettingDetailIDUnique(udfDetailInfo.ReportID, udfDetailInfo.LineID.ToString(), dataBaseID[0]))
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F1870_001", pubParasInfo.UserLanguage, new List<string>() { udfDetailInfo.ReportID, udfDetailInfo.LineID.ToString() });
                }
                #endregion

                if (obj as UdfReportSettingDetailInfo != null)
                {
                    // The creator also becomes the first updater, and both timestamps are taken
                    // from the local clock.
                    udfDetailInfo.UpdatedBy = udfDetailInfo.CreatedBy;
                    udfDetailInfo.CreatedDate = DateTime.Now;
                    udfDetailInfo.UpdatedDate = DateTime.Now;
                    if (udfReportSettingDetailDA.InsertUdfReportSettingDetail(obj as UdfReportSettingDetailInfo, dataBaseID[0]) > 0)
                    {
                        AuditDataBLL baseBLL = new AuditDataBLL();
                        // The audit has no before-image for an insert. It uses the session user
                        // when parameters were supplied, and otherwise falls back to CreatedBy,
                        // which covers the warehouse-string constructor.
                        baseBLL.InsertAuditData<UdfReportSettingDetailInfo>(null, udfDetailInfo, DataEntity.AuditAction.Insert,
                        pubParasInfo != null ? pubParasInfo.UserID : udfDetailInfo.CreatedBy, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        // Returns the line ID on success; if the insert affects no rows, the
                        // result stays empty.
                        resStr = udfDetailInfo.LineID.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            return resStr;
        }

        public string UpdateDetail(object obj)
        {
            string resStr = string.Empty;
            try
            {
                UdfReportSettingDetailInfo udfDetailInfo = obj as UdfReportSettingDetailInfo;
                // The stored row is read before the update so the audit record can hold both the
                // old and the new values.
                UdfReportSettingDetailInfo beforeUdfDetail = udfReportSettingDetailDA.GetUdfReportSettingDetailByID(
                     udfDetailInfo.ReportID, udfDetailInfo.LineID.ToString(), dataBaseID[0], pubParasInfo);
                if (udfReportSettingDetailDA.UpdateUdfReportSettingDetail(udfDetailInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL baseBLL = new AuditDataBLL();
                    baseBLL.InsertAuditData<UdfReportSettingDetailInfo>(beforeUdfDetail, udfDetailInfo, DataEntity.AuditAction.Update,
                        pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                    resStr = udfDetailInfo.ReportID + " , " + udfDetailInfo.LineID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            return resStr;
        }


        /// <summary>
        /// mainID and subId are paired by index, so entry i of each names one row; pk3 is not used.
        /// The connection and transaction are opened before the try block so that the catch can
        /// roll back and the finally can close the connection.
        /// </summary>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string resStr = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // A count mismatch raises alert F1870_002 before any row is read by index.
                if (mainID.Count != subId.Count)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("F1870_002", pubParasInfo.UserLanguage);
                }

                List<UdfReportSettingDetailInfo> udfDetailInfoList = new List<UdfReportSettingDetailInfo>();
                UdfReportSettingDetailInfo udfDetailInfo = null;
                // Each row is read inside the same transaction before deletion, giving the audit a
                // before-image for every pair in order.
                for (int i = 0; i < mainID.Count; i++)
                {
                    udfDetailInfo = udfReportSettingDetailDA.GetUdfReportSettingDetailByID(
                        db, trans, mainID[i], subId[i], dataBaseID[0], pubParasInfo);
                    udfDetailInfoList.Add(udfDetailInfo);
                }

                //插入审计数据
                AuditDataBLL baseBLL = new AuditDataBLL();
                // All pairs are deleted in one call. Audit rows and result keys are written only
                // if that call reports at least one affected row.
                if (udfReportSettingDetailDA.DeleteUdfReportSettingDetail(db, trans, mainID, subId, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        baseBLL.InsertAuditData<UdfReportSettingDetailInfo>(db, trans, udfDetailInfoList[i], null, DataEntity.AuditAction.Delete,
                        pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        // Builds the result one pair at a time, so pairs (R1,1) and (R1,2) give
                        // "R1,1;R1,2;".
                        resStr += mainID[i] + "," + subId[i] + ";";
                    }
                }
                // Commits the deletes and audit records together; if any step throws, the rollback
                // below undoes both.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();//事务回滚
                CommonErrorHandler.ErrorHandler(ex, LogType.DalLog);
            }
            finally
            {
                conn.Close();
            }

            // Drops the trailing semicolon, so "R1,1;R1,2;" becomes "R1,1;R1,2". If nothing was
            // deleted, an empty string is returned.
            if (resStr.Length > 0)
            {
                return resStr.Substring(0, resStr.Length - 1);
            }
            else
            {
                return "";
            }
        }

        #endregion

        /// <summary>
        /// Static, so one data-access instance is shared by every object of this class.
        /// </summary>
        private static readonly IUdfReportSettingDetailDA udfReportSettingDetailDA = DataAccess.CreateUdfReportSettingDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Filled by the constructors from the warehouse name; every method uses only element 0.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Holds the user ID and language used for audits and alerts; it is null after either of
        /// the first two constructors.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
    }
}
