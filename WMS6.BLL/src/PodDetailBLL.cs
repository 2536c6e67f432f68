/*
 * Handles POD detail lines for one warehouse database, each keyed by a POD ID and a line ID. The
 * constructors resolve the warehouse to database IDs in the same way as OutboundValidationBLL.
 * Lookups and audit entries use the first ID, while the insert, update and delete calls receive
 * the whole list. Each write method opens a private connection and transaction, reads or builds
 * the values the audit entry needs, writes through the data-access layer, and closes the
 * connection in a finally block. Audit entries use the user ID stored by the PubParasInfo
 * constructor.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.SqlClient;

using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class PodDetailBLL
    {
        /// <summary>
        /// Created once and shared by every instance. The database is chosen on each call.
        /// </summary>
        private static readonly IPodDetailDA PodDetailDA = DataAccess.CreatePodDetailDA();/// 获取访问数据库DAC类
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Null after the parameterless constructor or a failed lookup. Every method indexes it, so
        /// an instance used for data access needs a warehouse that resolves.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the lookup succeeds. The write
        /// methods read its UserID for audit entries, and InsertDetail reads its UserLanguage for
        /// the duplicate alert.
        /// </summary>
        private PubParasInfo pubParasInfo = null;


        public PodDetailBLL()
        {

        }

        /// <summary>
        /// Raises alert C001 when the warehouse resolves to null and C002 when none is given.
        /// pubParasInfo stays null, so the write methods need the other constructor.
        /// </summary>
        public PodDetailBLL(string currentWH)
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
        /// tempPubParasInfo must not be null. Its CurrentWH picks the database, its UserLanguage
        /// sets the language of the alerts, and the object itself is kept only when the lookup
        /// succeeds.
        /// </summary>
        public PodDetailBLL(PubParasInfo tempPubParasInfo)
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
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #region GetInfo

        /// <summary>
        /// 获取明细表所有的信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            return PodDetailDA.GetAllPodDetail(dataBaseID[0]);
        }


        public DataSet GetDetaiInfolByQueryEntity(PodDetailQueryEntity PoddetailQuery)
        {
            // Builds one filter string per non-empty field, as the column name plus the raw value.
            // PodID "P1" and LineID "2" give " POD_ID P1" and " LINE_ID 2". The quantity filters
            // are strings too and pass through unparsed, and an all-empty query entity sends an
            // empty list.
            List<string> queryInfo = new List<string>();
            if (!string.IsNullOrEmpty(PoddetailQuery.PodID))
            {
                queryInfo.Add(" POD_ID " + PoddetailQuery.PodID);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.LineID))
            {
                queryInfo.Add(" LINE_ID " + PoddetailQuery.LineID);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.BolLineID))
            {
                queryInfo.Add(" BOL_LINE_ID " + PoddetailQuery.BolLineID);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.DeliveryID))
            {
                queryInfo.Add(" DELIVERY_ID " + PoddetailQuery.DeliveryID);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.DeliveryLineID))
            {
                queryInfo.Add(" DELIVERY_LINE_ID " + PoddetailQuery.DeliveryLineID);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.Status))
            {
                queryInfo.Add(" STATUS " + PoddetailQuery.Status);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.AcceptedQty))
            {
                queryInfo.Add(" ACCEPTED_QTY " + PoddetailQuery.AcceptedQty);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.RejectedQty))
            {
                queryInfo.Add(" REJECTED_QTY " + PoddetailQuery.RejectedQty);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.LoseQty))
            {
                queryInfo.Add(" LOSE_QTY " + PoddetailQuery.LoseQty);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.BreakageQty))
            {
                queryInfo.Add(" BREAKAGE_QTY " + PoddetailQuery.BreakageQty);
            }
            if (!string.IsNullOrEmpty(PoddetailQuery.PkgBreakageQty))
            {
                queryInfo.Add(" PKG_BREAKAGE_QTY " + PoddetailQuery.PkgBreakageQty);
            }

            DataSet data = PodDetailDA.GetPodDetailByQueryList(queryInfo, PoddetailQuery, dataBaseID[0]);
            return data;
        }



        /// <summary>
        /// 通过POD单号查询POD明细
        /// </summary>
        /// <param name="podID"></param>
        /// <returns></returns>
        public List<PodDetailInfo> GetDetailInfoListByID(string podID)
        {
            return PodDetailDA.GetPodDetailListByID(podID,dataBaseID[0]);
        }

        /// <summary>
        /// 取得POD明细单所有信息
        /// </summary>
        /// <param name="podID"></param>
        /// <param name="lineID"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public PodDetailInfo GetDetailInfoByID(string podID, string lineID, string pk3)
        {
            return PodDetailDA.GetPodDetailByID(podID, lineID, dataBaseID[0]);
        }
        #endregion


        #region InsertInfo
        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            string returnString = string.Empty;

            // obj must be a PodDetailInfo. LineID is turned into text with ToString for every
            // lookup key.
            PodDetailInfo podDetail = obj as PodDetailInfo;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                #region 检查唯一性
                // The duplicate check runs inside tran on the POD ID and line ID pair. A match
                // raises alert F8500_002 with those two values, for example P1 and 3, as its
                // message arguments.
                if (PodDetailDA.CheckPodDetailIDUnique(db,tran,podDetail.PodID, podDetail.LineID.ToString(),dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F8500_002", pubParasInfo.UserLanguage, new List<string> { podDetail.PodID, podDetail.LineID.ToString() });
                }
                #endregion
                if (podDetail != null)
                {
                    // The creator is also recorded as the last updater. Both timestamps take the
                    // local time of the running process.
                    podDetail.UpdatedBy = podDetail.CreatedBy;
                    podDetail.CreatedDate = System.DateTime.Now;
                    podDetail.UpdatedDate = System.DateTime.Now;

                    #region 插入数据库
                    // Success is a positive row count. It triggers an audit entry with no old
                    // value and the new detail under table name POD_DETAIL, and makes the POD ID
                    // the result. Otherwise the result stays empty.
                    if (PodDetailDA.InsertPodDetail(db, tran,podDetail,dataBaseID) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        auditDataBLL.InsertAuditData<PodDetailInfo>(null, podDetail, AuditAction.Insert, pubParasInfo.UserID, "POD_DETAIL", dataBaseID[0]);
                        returnString = podDetail.PodID;
                    }
                    #endregion
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any exception undoes the transaction and goes to the common handler as a
                // data-access error. If the handler returns, the method returns an empty string.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            return returnString;
        }
        #endregion


        #region UpdateDetail
        /// <summary>
        /// 更改
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string returnString = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // obj must be a PodDetailInfo. The stored row is read inside tran before the
                // update so that the audit entry can record both the old and the new values.
                PodDetailInfo podDetail = obj as PodDetailInfo;

                PodDetailInfo oldPodDetail = PodDetailDA.GetPodDetailByID(db,tran,podDetail.PodID, podDetail.LineID.ToString(),dataBaseID[0]);

                #region 更新数据库
                // Only when at least one row changed does the result become "POD ID,line ID", for
                // example "P1,3". Otherwise it stays empty.
                if (PodDetailDA.UpdatePodDetail(podDetail,dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<PodDetailInfo>(oldPodDetail, podDetail, AuditAction.Update, pubParasInfo.UserID, "POD_DETAIL", dataBaseID[0]);

                    returnString = podDetail.PodID + "," + podDetail.LineID;
                }
                #endregion
            }
            catch (Exception ex)
            {
                // Errors go to the common handler as data-access exceptions, and the result stays
                // empty.
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            return returnString;
        }
        #endregion

        #region DeleteDetail
        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subId"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string returnString = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // mainID and subId are parallel lists: entry i of each names one detail line, so
                // subId needs at least as many entries as mainID. The old rows are read before the
                // delete, because afterwards they are gone. They are kept in the same order, so
                // oldPoddetailList[i] matches mainID[i] in the audit loop.
                List<PodDetailInfo> oldPoddetailList = new List<PodDetailInfo>();
                PodDetailInfo oldPoddetail = null;

                for (int i = 0; i < mainID.Count; i++)
                {
                    oldPoddetail = PodDetailDA.GetPodDetailByID(db,tran,mainID[i], subId[i],dataBaseID[0]);
                    oldPoddetailList.Add(oldPoddetail);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // Audit entries and the result are produced only when the delete reports rows.
                // Each entry is written inside tran with no new value. Pairs are joined as
                // "main,sub;", so P1/1 and P1/2 give "P1,1;P1,2;".
                if (PodDetailDA.DeletePodDetail(db,tran,mainID, subId,dataBaseID) > 0)
                {
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<PodDetailInfo>(db,tran,oldPoddetailList[i], null, AuditAction.Delete, pubParasInfo.UserID, "POD_DETAIL", dataBaseID[0]);
                        returnString = returnString + mainID[i] + "," + subId[i] + ";";
                    }
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back every delete and every audit entry written in tran before the error
                // is logged.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            // Drops the trailing semicolon, so the example above returns "P1,1;P1,2". When nothing
            // was deleted, or an error was handled, the result is the empty string.
            if (returnString.Length > 0) return returnString.Substring(0, returnString.Length - 1);
            else return "";
        }
        #endregion

    }
}
