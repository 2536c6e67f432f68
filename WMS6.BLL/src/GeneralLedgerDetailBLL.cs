/*
 * Business logic for general ledger detail lines. A constructor first maps a warehouse to a list
 * of database identifiers, and every later call passes only the first of them to the general
 * ledger detail data-access object. Insert, update and delete each open their own connection and
 * transaction. Each writes the row, adds an audit row through AuditDataBLL in the same transaction
 * when the write reports affected rows, and then commits. On an exception the transaction is
 * rolled back and the error is logged to file. The pubParasInfo set by a constructor supplies the
 * user ID for audit rows and the language for alert messages.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class GeneralLedgerDetailBLL: IBaseInfoDetail
    {
        #region Member variables

        /// <summary>
        /// Data-access objects are static, so they are created once and shared by every instance of
        /// this class.
        /// </summary>
        private static readonly IGeneralLedgerDetailDA generalLedgerDetailDA = DataAccess.CreateGeneralLedgerDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISubjectDA subjectDA = DataAccess.CreateSubjectDA();

        /// <summary>
        /// Filled by the constructors from the warehouse; queries and writes read only element 0.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// UserID from this entity is stamped on audit rows, and UserLanguage picks the text of
        /// alert messages.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #endregion Member variables

        /// <summary>
        /// constructure function with none param.
        /// </summary>
        public GeneralLedgerDetailBLL()
        { }

        /// <summary>
        /// constructure function with one param.
        /// </summary>
        /// <param name="currentWH">current ware house</param>
        public GeneralLedgerDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // When the warehouse maps to no database identifiers, alert C001 is shown and both
                // fields are left unset.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
                // This overload gets a new, empty parameter entity, so UserID and UserLanguage
                // hold whatever PubParasInfo starts with.
                pubParasInfo = new PubParasInfo();
            }
            else
            {
                // An empty or null warehouse name shows alert C002, and the fields stay unset.
                PublicMethod.GetInstance().ShowAlertMessage("C002");
                return;
            }
        }

        /// <summary>
        /// constructure function with one param 
        /// </summary>
        /// <param name="tempPubParasInfo">the common parameter entity</param>
        public GeneralLedgerDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // CurrentWH is read from the entity, so the entity passed in must not be null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // This replaces the entity created on the line above with the caller's own
                    // object, so later changes the caller makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
                return;
            }
        }

        #region Query

        /// <summary>
        /// Get all GeneralLedgerDetail information
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            DataSet ds = generalLedgerDetailDA.GetAllGeneralLedgerDetail(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// Get GeneralLedgerDetail information by GeneralLedgerDetail primary key
        /// </summary>
        /// <param name="mainID">GeneralLedgerDetail main primary key</param>
        /// <param name="subID">GeneralLedgerDetail sub primary key</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // Convert.ToInt32 turns a null subID into 0 and throws FormatException for text that
            // is not a number.
            GeneralLedgerDetailInfo detail = generalLedgerDetailDA.GetGeneralLedgerDetailByID(mainID, Convert.ToInt32(subID), dataBaseID[0]);

            return detail;
        }

        #endregion

        #region Operation

        /// <summary>
        /// insert a GeneralLedgerDetail information into database
        /// </summary>
        /// <param name="obj">the GeneralLedgerDetail need to insert entity</param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            GeneralLedgerDetailInfo detail = obj as GeneralLedgerDetailInfo;
            // This local shadows the field and holds only its first identifier, which the data
            // layer and audit calls receive.
            string dataBaseID = this.dataBaseID[0];

            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            // The connection opened here is closed in the finally block on every path, whether the
            // call commits or rolls back.
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            string returnQuery = string.Empty;
            try
            {
                #region Action#1
                // The subject check does not stop the insert here; a failed check only raises
                // alert F9130_001 with the SubjectID as its argument.
                if (!subjectDA.CheckSubjectIDUnique(detail.SubjectID, dataBaseID))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9130_001", pubParasInfo.UserLanguage, new List<string> { detail.SubjectID });
                }

                // Audit fields are set here over any values the caller supplied: the updater is
                // copied from the creator, and both dates take the current local time.
                detail.UpdatedBy = detail.CreatedBy;
                detail.CreatedDate = System.DateTime.Now;
                detail.UpdatedDate = System.DateTime.Now;

                // Only a positive affected-row count sets the returned GeneralLedgerID and writes
                // an audit row; otherwise the method returns an empty string.
                if (generalLedgerDetailDA.InsertGeneralLedgerDetail(dbDataBase, tran, detail, dataBaseID) > 0)
                {
                    returnQuery = detail.GeneralLedgerID;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit row has no old value and the passed object as its new value, under
                    // table name GENERAL_LEDGER_DETAIL. It is written in the same transaction, so
                    // it rolls back together with the insert.
                    auditDataBLL.InsertAuditData<object>
                        (dbDataBase, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "GENERAL_LEDGER_DETAIL", dataBaseID);
                }
                #endregion

                tran.Commit();
            }
            catch (Exception ex)
            {
                // Rollback undoes both the data write and any audit row already written in this
                // transaction, and the error is then logged to file.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        /// <summary>
        /// update a GeneralLedgerDetail information into database
        /// </summary>
        /// <param name="obj">the GeneralLedgerDetail need to update entity</param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            GeneralLedgerDetailInfo detail = obj as GeneralLedgerDetailInfo;
            string dataBaseID = this.dataBaseID[0];

            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            string returnQuery = string.Empty;
            try
            {
                #region Action#1

                // The current row is read inside the transaction before the update, so the audit
                // row can record both the before and the after state.
                GeneralLedgerDetailInfo oldDetail = generalLedgerDetailDA.GetGeneralLedgerDetailByID
                    (dbDataBase, tran, detail.GeneralLedgerID, detail.LineID, dataBaseID);

                // The same gating as the insert applies: the return value and the audit row depend
                // on a positive affected-row count.
                if (generalLedgerDetailDA.UpdateGeneralLedgerDetail(dbDataBase, tran, detail, dataBaseID) > 0)
                {
                    returnQuery = detail.GeneralLedgerID;

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<object>
                        (dbDataBase, tran, oldDetail, obj, AuditAction.Update, pubParasInfo.UserID, "GENERAL_LEDGER_DETAIL", dataBaseID);
                }
                #endregion

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        /// <summary>
        /// delete a GeneralLedgerDetail information from database
        /// </summary>
        /// <param name="mainID">the GeneralLedger id</param>
        /// <param name="subId">the GeneralLedgerDetail line ids</param>
        /// <returns></returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string dataBaseID = this.dataBaseID[0];
            #region trade action
            DataBase dbDataBase = new DataBase();
            //step#1:create connection
            DbConnection conn = dbDataBase.connection;
            conn.Open();

            //step#2:create transaction
            DbTransaction tran = conn.BeginTransaction();
            string returnQuery = string.Empty;
            try
            {
                #region Action#2

                List<GeneralLedgerDetailInfo> generalLedgerDetailInfoList = new List<GeneralLedgerDetailInfo>();
                GeneralLedgerDetailInfo generalLedgerDetail = null;

                foreach (string id in subId)
                {
                    // Each line is read before it is deleted, in subId order and under the first
                    // main ID only. A non-numeric id makes int.Parse throw, which rolls the whole
                    // transaction back.
                    generalLedgerDetail = generalLedgerDetailDA.GetGeneralLedgerDetailByID
                        (dbDataBase, tran, mainID[0], int.Parse(id), dataBaseID);
                    generalLedgerDetailInfoList.Add(generalLedgerDetail);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // A single call deletes all listed lines of mainID[0].
                if (generalLedgerDetailDA.DeleteGeneralLedgerDetail(dbDataBase, tran, mainID[0], subId, dataBaseID) > 0)
                {
                    // generalLedgerDetailInfoList[i] lines up with subId[i] because both were
                    // filled in the same order. Each audit row keeps the old line and has no new
                    // value.
                    for (int i = 0; i < subId.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<GeneralLedgerDetailInfo>
                            (dbDataBase, tran, generalLedgerDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "GENERAL_LEDGER_DETAIL", dataBaseID);

                        // Deleted ids are collected into a comma-separated string; for example,
                        // ids 3 and 5 build "3,5,".
                        returnQuery += subId[i] + ",";
                    }
                    // The trailing comma is dropped, so "3,5," becomes "3,5".
                    returnQuery = returnQuery.Substring(0, returnQuery.Length - 1);
                }
                #endregion

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.WriteToFile);
            }
            finally
            {
                conn.Close();
            }
            #endregion trade action

            return returnQuery;
        }

        #endregion

        /// <summary>
        /// Get GeneralLedgerDetail information by the GeneralLedger query entity
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            // The argument is cast with as, and both the condition fragments and the query entity
            // are passed to the data layer.
            WMS6.QueryEntity.GeneralLedgerQueryEntity queryEntity = detailQuery as WMS6.QueryEntity.GeneralLedgerQueryEntity;
            List<string> queryList = new List<string>();
            // A condition fragment is added only when GeneralLedgerID is filled in.
            if (!string.IsNullOrEmpty(queryEntity.GeneralLedgerID))
            {
                // The fragment is the column name followed by the raw ID; for example, GL01 gives
                // " GENERAL_LEDGER_ID GL01".
                queryList.Add(" GENERAL_LEDGER_ID " + queryEntity.GeneralLedgerID);
            }
            return generalLedgerDetailDA.GetGeneralLedgerDetailByQueryList(queryList, queryEntity, dataBaseID[0]);
        }

        /// <summary>
        /// Get the GeneralLedgerDetail list of one GeneralLedger
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // Lines are looked up by mainID alone, against the first database identifier.
            List<GeneralLedgerDetailInfo> generalLedgerDetailInfos = generalLedgerDetailDA.GetGeneralLedgerDetailByID(mainID, dataBaseID[0]);
            List<object> detailInfos = null;
            // When no lines come back, the method returns null rather than an empty list, so
            // callers must check for null.
            if (generalLedgerDetailInfos != null && generalLedgerDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                for (int i = 0; i < generalLedgerDetailInfos.Count; i++)
                {
                    detailInfos.Add(generalLedgerDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Every call throws NotSupportedException, so switching the active state of detail
            // lines is not available through this class.
            throw new NotSupportedException();
        }
    }
}
