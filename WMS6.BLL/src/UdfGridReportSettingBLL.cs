/*
 * Manages user-defined grid report settings, each a header row with its detail lines, in the
 * database picked for one warehouse. A constructor resolves that database ID list, and each method
 * uses its first entry. Multi-row writes share a single DataBase, connection and transaction:
 * Insert writes the header and its details, and Delete removes details before headers. Every write
 * also records audit rows, holding the before image, the after image or both. Exceptions are
 * caught and logged rather than passed on, and the transaction is rolled back when one was open.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class UdfGridReportSettingBLL : IBaseInfo
    {
        /// <summary>
        /// Static data-access objects for header rows, detail rows and common helpers, shared by
        /// all instances.
        /// </summary>
        static readonly IUdfGridReportSettingDA udfGridReportSettingDA = DataAccess.CreateUdfGridReportSettingDA();
        static readonly IUdfGridReportSettingDetailDA udfGridReportSettingDetailDA = DataAccess.CreateUdfGridReportSettingDetailDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null after the parameterless constructor or a failed warehouse lookup, and indexed at
        /// element 0 by every data method.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor after a successful lookup. Insert, Update,
        /// Delete and GetInfoByID read the user ID and language from it.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        public UdfGridReportSettingBLL()
        { }

        /// <summary>
        /// Resolves the warehouse to its database IDs. It shows alert C002 for an empty warehouse
        /// and C001 when no database is found, and both leave dataBaseID null.
        /// </summary>
        public UdfGridReportSettingBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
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
        /// Like the string constructor, but alerts use the user's language and the parameter object
        /// is kept for later calls.
        /// </summary>
        public UdfGridReportSettingBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new WMS6.DataEntity.PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IBaseInfo 成员

        public DataSet GetAllInfo()
        {
            return udfGridReportSettingDA.GetAllUdfGridReportSetting(dataBaseID[0]);
        }

        /// <summary>
        /// Adds a fragment for each non-empty filter, each starting with its column name, for
        /// example ReportID "R1" gives " REPORT_ID R1". The list and the query both go to the data
        /// layer. query must not be null, because its properties are read directly.
        /// </summary>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            UdfGridReportSettingQueryEntity query = obj as UdfGridReportSettingQueryEntity;
            List<string> conditionList = new List<string>();
            if (!String.IsNullOrEmpty(query.ReportID))
            {
                conditionList.Add(" REPORT_ID " + query.ReportID);
            }
            if (!String.IsNullOrEmpty(query.ReportName))
            {
                conditionList.Add(" REPORT_NAME " + query.ReportName);
            }
            return udfGridReportSettingDA.GetUdfGridReportSettingByQueryList(conditionList, query, dataBaseID[0]);
        }

        /// <summary>
        /// Loads the header and attaches its detail list, passing pubParasInfo to the detail
        /// lookup. Returns null when no header exists.
        /// </summary>
        public object GetInfoByID(string id)
        {
            UdfGridReportSettingInfo udfGridReportSettingInfo = udfGridReportSettingDA.GetUdfGridReportSettingByID(id, dataBaseID[0]);
            if (udfGridReportSettingInfo != null)
            {
                udfGridReportSettingInfo.UdfGridReportSettingDetailInfos = udfGridReportSettingDetailDA.GetUdfGridReportSettingDetailListByID(id, dataBaseID[0], pubParasInfo);
            }
            return udfGridReportSettingInfo;
        }

        /// <summary>
        /// The connection is opened and the transaction begun before the try block. All header,
        /// detail and audit writes below share that transaction, so they commit or roll back
        /// together.
        /// </summary>
        public string Insert(object obj)
        {
            DataBase mydb = new DataBase();
            DbConnection myconn = mydb.connection;
            myconn.Open();
            DbTransaction mytrans = myconn.BeginTransaction();
            UdfGridReportSettingInfo udfGridReportSettingInfo = obj as UdfGridReportSettingInfo;
            try
            {
                //1、如果主数据是采用自动编号方式，保存时自动生成编号并赋值
                if (String.IsNullOrEmpty(udfGridReportSettingInfo.ReportID))
                {
                    // An empty ReportID is replaced by the next number from the
                    // UDF_GRID_REPORT_SETTING sequence, taken inside the same transaction.
                    udfGridReportSettingInfo.ReportID = commonMethod.GenNextNumStr(mydb, mytrans, "UDF_GRID_REPORT_SETTING", dataBaseID[0]);
                }
                else
                {
                    if (!String.IsNullOrEmpty(udfGridReportSettingInfo.ReportID))
                    {
                        if (!udfGridReportSettingDA.CheckUdfGridReportSettingIDUnique(mydb, mytrans, udfGridReportSettingInfo.ReportID, dataBaseID[0]))
                        {
                        }
                    }
                }

                udfGridReportSettingDA.InsertUdfGridReportSetting(mydb, mytrans, udfGridReportSettingInfo, dataBaseID[0]);
                AuditDataBLL myauditDataDLL = new AuditDataBLL();
                // The header audit has no before image (null) and the new record as after image.
                // It is passed the whole database ID list, whereas the detail audits pass its
                // first entry.
                myauditDataDLL.InsertAuditData<UdfGridReportSettingInfo>(mydb, mytrans, null, udfGridReportSettingInfo, AuditAction.Insert, pubParasInfo.UserID, "UDF_REPORT_SETTING", dataBaseID);

                //（增加明细）
                if (udfGridReportSettingInfo.UdfGridReportSettingDetailInfos != null
                    && udfGridReportSettingInfo.UdfGridReportSettingDetailInfos.Count > 0)
                {
                    // Each detail is checked by its own ReportID and LineID. A line found by the
                    // check raises alert F1870_001 naming that pair, and only lines not found are
                    // stamped and inserted.
                    for (int i = 0; i < udfGridReportSettingInfo.UdfGridReportSettingDetailInfos.Count; i++)
                    {
                        //检查行 ID 是否重复
                        if (udfGridReportSettingDetailDA.CheckUdfGridReportSettingDetailIDUnique(
                            mydb, mytrans, udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].ReportID,
                            udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].LineID.ToString(), dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F1870_001",pubParasInfo.UserLanguage, new List<string> { udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].ReportID, udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            // Both dates get the current time, and creator and updater are the
                            // current user.
                            udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].CreatedDate = DateTime.Now;
                            udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].UpdatedDate = DateTime.Now;
                            udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            udfGridReportSettingDetailDA.InsertUdfGridReportSettingDetail(mydb, mytrans, udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i], dataBaseID[0]);
                            myauditDataDLL.InsertAuditData<UdfGridReportSettingDetailInfo>(mydb, mytrans, null, udfGridReportSettingInfo.UdfGridReportSettingDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        }
                    }
                }


                // Commits only when every write above succeeded. Any exception rolls everything
                // back and is logged.
                mytrans.Commit();

            }
            catch (Exception e)
            {
                mytrans.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                myconn.Close();
            }

            // Returns the ReportID held on the object after the try block, including one generated
            // inside the transaction.
            return udfGridReportSettingInfo.ReportID;
        }

        /// <summary>
        /// Runs without an explicit transaction. The current row is read first so the audit can
        /// hold the before and after images. The ReportID is returned even if no row was affected,
        /// and an empty string comes back only when an exception occurs before that assignment.
        /// </summary>
        public string Update(object obj)
        {
            string rst = string.Empty;
            try
            {
                UdfGridReportSettingInfo udfGridReportSettingInfo = obj as UdfGridReportSettingInfo;
                // Must be read before the update, or the audit would record the new values as the
                // old ones.
                UdfGridReportSettingInfo udfGridReportSettingInfoPre = udfGridReportSettingDA.GetUdfGridReportSettingByID(udfGridReportSettingInfo.ReportID, dataBaseID[0]);

                rst = udfGridReportSettingInfo.ReportID;

                if (udfGridReportSettingDA.UpdateUdfGridReportSetting(udfGridReportSettingInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL myauditDataDLL = new AuditDataBLL();
                    // An audit row is written only when the update affected at least one row.
                    myauditDataDLL.InsertAuditData<UdfGridReportSettingInfo>(udfGridReportSettingInfoPre, udfGridReportSettingInfo, AuditAction.Update, pubParasInfo.UserID, "UDF_REPORT_SETTING", dataBaseID[0]);
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            return rst;
        }


        /// <summary>
        /// Deletes the given report IDs, headers and their details, in one transaction.
        /// </summary>
        public string Delete(List<string> IDS)
        {
            string returnStr = string.Empty;
            DataBase mydb = new DataBase();
            DbConnection myconn = mydb.connection;
            myconn.Open();
            DbTransaction mytrans = myconn.BeginTransaction();

            try
            {
                //审计
                List<UdfGridReportSettingInfo> udfGridReportSettingInfos = new List<UdfGridReportSettingInfo>();
                UdfGridReportSettingInfo udfGridReportSettingInfo = null;
                for (int i = 0; i < IDS.Count; i++)
                {
                    // Snapshots each header before anything is deleted, so the audit loop can
                    // still record the removed values. The list follows the order of IDS, so index
                    // i matches IDS[i].
                    udfGridReportSettingInfo = udfGridReportSettingDA.GetUdfGridReportSettingByID(mydb, mytrans, IDS[i], dataBaseID[0]);
                    udfGridReportSettingInfos.Add(udfGridReportSettingInfo);
                }
                AuditDataBLL myauditDataDLL = new AuditDataBLL();


                // Detail rows are removed before their headers, inside the same transaction.
                udfGridReportSettingDetailDA.DeleteUdfGridReportSettingDetail(mydb, mytrans, IDS, dataBaseID[0]);
                udfGridReportSettingDA.DeleteUdfGridReportSetting(mydb, mytrans, IDS, dataBaseID[0]);

                for (int i = 0; i < IDS.Count; i++)
                {
                    //审计
                    myauditDataDLL.InsertAuditData<UdfGridReportSettingInfo>(mydb, mytrans, udfGridReportSettingInfos[i], null, AuditAction.Delete, pubParasInfo.UserID, "UDF_REPORT_SETTING", dataBaseID);
                    // Detail deletions are audited only when the snapshot loaded above carries
                    // detail infos.
                    if (udfGridReportSettingInfos[i].UdfGridReportSettingDetailInfos != null && udfGridReportSettingInfos[i].UdfGridReportSettingDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < udfGridReportSettingInfos[i].UdfGridReportSettingDetailInfos.Count; j++)
                        {
                            //审计
                            myauditDataDLL.InsertAuditData<UdfGridReportSettingDetailInfo>(mydb, mytrans, udfGridReportSettingInfos[i].UdfGridReportSettingDetailInfos[j], null, AuditAction.Delete, pubParasInfo.UserID, "UDF_REPORT_SETTING_DETAIL", dataBaseID[0]);
                        }
                    }

                    //保存返回主数据
                    returnStr += IDS[i] + ";";
                }
                // If any step throws, the rollback undoes the deletes and audits, and returnStr
                // may already hold IDs.
                mytrans.Commit();
            }
            catch (Exception e)
            {
                mytrans.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                myconn.Close();
            }

            // Drops the trailing separator, for example IDS ["R1","R2"] gives "R1;R2", and an
            // empty result stays "".
            if (returnStr.Length > 0)
                return returnStr.Substring(0, returnStr.Length - 1);
            else
                return "";
        }

        #endregion
    }
}
