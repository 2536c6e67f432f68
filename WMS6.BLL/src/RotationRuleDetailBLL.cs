/*
 * Business logic for the detail rows of a rotation rule: it lists, fetches, inserts, updates and
 * deletes them through the rotation-rule detail data-access object, and writes an audit record for
 * each change. A constructor takes the current warehouse and resolves it into a list of database
 * IDs. Every data call then reads from the first of those IDs, while inserts, updates and deletes
 * receive the whole list. Auditing of inserts and updates takes the user ID from the parameter
 * object, which only the PubParasInfo constructor stores. Deletes run the reads, the delete and
 * the audit writes inside one database transaction.
 */
using System;
using System.Collections.Generic;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Transactions;
using System.Data;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.Common;


namespace WMS6.BLL
{
    /// <summary>
    /// Implements the detail-level contract of IBaseInfoDetail for the ROTATION_RULE_DETAIL table;
    /// each instance holds its own database IDs and caller parameters.
    /// </summary>
    public class RotationRuleDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// 数据增删改操作对象
        /// </summary>
        private static readonly IRotationRuleDetailDA rotationRuleDetailDA
            = DataAccess.CreateRotationRuleDetailDA();

        /// <summary>
        /// 公共方法访问对象
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 数据库ID
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// 参数信息实体
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 无参数构造函数
        /// </summary>
        public RotationRuleDetailBLL()
        { }

        /// <summary>
        /// 查询备选库当前库中的数据
        /// </summary>
        /// <param name="currentWH"></param>
        public RotationRuleDetailBLL(string currentWH)
        {
            // An empty or null warehouse leaves dataBaseID unset and only raises alert C002, so
            // any later data call indexing dataBaseID[0] depends on this having succeeded.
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
        /// 构造函数传入参数信息
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public RotationRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // Same resolution as the warehouse constructor, but alerts are shown in the caller's
            // language, and the parameters are stored only when a database ID list was found.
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


        #region IBaseInfo 成员
        /// <summary>
        /// 获得所有的数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            // Reads every detail row from the first resolved database.
            return rotationRuleDetailDA.GetAllRotationRuleDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 此BLL不需要实现
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            return new DataSet();
        }

        /// <summary>
        ///此BLL不需要实现
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            List<RotationRuleDetailInfo> rotationRuleDetailInfoList = new List<RotationRuleDetailInfo>();
            List<object> rotationRuleDetailInfoList1 = null;
            if (rotationRuleDetailInfoList != null && rotationRuleDetailInfoList.Count > 0)
            {
                rotationRuleDetailInfoList1 = new List<object>();
                for (int i = 0; i < rotationRuleDetailInfoList.Count; i++)
                {
                    rotationRuleDetailInfoList1.Add(rotationRuleDetailInfoList[i]);
                }
            }
            return rotationRuleDetailInfoList1;
        }

        /// <summary>
        /// 根据主键取得一个
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subID"></param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // pk3 is accepted for the interface but not used; the lookup uses only the rule ID and
            // line ID.
            return rotationRuleDetailDA.GetRotationRuleDetailByID(mainID, subID, dataBaseID[0]);
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="obj"></param>
        public string InsertDetail(object obj)
        {
            RotationRuleDetailInfo rotationRuleInfo = obj as RotationRuleDetailInfo;
            string result = string.Empty;
            try
            {
                // Checks the rule ID together with the lot attributes text against existing rows;
                // a match raises alert F2420_002 naming the rule ID and line number.
                if (rotationRuleDetailDA.CheckRotationRuleDetailIDUnique(rotationRuleInfo.RotationRuleID, rotationRuleInfo.LotAttributes.ToString(), dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2420_002", pubParasInfo.UserLanguage,
                       new List<string>
                            {
                                rotationRuleInfo.RotationRuleID,rotationRuleInfo.LineID.ToString()
                               
                            });
                }
                if (rotationRuleInfo != null)
                {
                    // A new row is stamped as last updated by its creator, and both dates take the
                    // same local time.
                    rotationRuleInfo.UpdatedBy = rotationRuleInfo.CreatedBy;
                    rotationRuleInfo.CreatedDate = DateTime.Now;
                    rotationRuleInfo.UpdatedDate = DateTime.Now;
                    // The data layer receives all database IDs; only a positive affected-row count
                    // leads to auditing and a non-empty result.
                    if (rotationRuleDetailDA.InsertRotationRuleDetail(obj as RotationRuleDetailInfo, dataBaseID) > 0)
                    {

                        AuditDataBLL auditData = new AuditDataBLL();
                        // An insert is audited with no old value and the new object as the new
                        // value.
                        auditData.InsertAuditData<RotationRuleDetailInfo>(
                               null, rotationRuleInfo, AuditAction.Insert, this.pubParasInfo.UserID, "ROTATION_RULE_DETAIL", dataBaseID[0]);
                        // On success the result is the line ID as text; otherwise it stays empty.
                        // This includes a failure passed to the common error handler, if that
                        // handler returns.
                        result = rotationRuleInfo.LineID.ToString();
                    }
                }

            }
            catch (Exception ex)
            {
                //统一错误处理
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return result;
        }

        /// <summary>
        /// 更改信息
        /// </summary>
        /// <param name="obj"></param>
        public string UpdateDetail(object obj)
        {
            string result = string.Empty;
            try
            {
                RotationRuleDetailInfo rotationRuleDetailInfo = obj as RotationRuleDetailInfo;

                // Loads the stored row before the update so the audit entry can hold both the old
                // and the new state.
                RotationRuleDetailInfo oldRotationRuleDetailInfo = rotationRuleDetailDA.GetRotationRuleDetailByID(rotationRuleDetailInfo.RotationRuleID, rotationRuleDetailInfo.LineID.ToString(), dataBaseID[0]);
                
                // Returns the affected-row count; zero leaves the result empty and writes no audit
                // entry.
                if (rotationRuleDetailDA.UpdateRotationRuleDetail(rotationRuleDetailInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<RotationRuleDetailInfo>(
                           oldRotationRuleDetailInfo, rotationRuleDetailInfo, AuditAction.Update, this.pubParasInfo.UserID, "ROTATION_RULE_DETAIL", dataBaseID[0]);
                    result = rotationRuleDetailInfo.RotationRuleID   +" , "+ rotationRuleDetailInfo.LineID;
                }


            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return result;
        }

        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="mainID"></param>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string result = string.Empty;
            // One connection and transaction are shared by the lookups, the delete and the audit
            // inserts, so all of them commit or roll back together.
            DataBase dataBase = new DataBase();

            DbConnection conn = dataBase.connection;

            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                List<RotationRuleDetailInfo> rotationRuleDetailInfoList = new List<RotationRuleDetailInfo>();
                RotationRuleDetailInfo rotationRuleDetailInfo = null;
                // mainID[i] pairs with subId[i]; subId must have at least as many entries as
                // mainID, or indexing it throws and the transaction rolls back.
                for (int i = 0; i < mainID.Count; i++)
                {
                    // The rows are read inside the transaction before deletion, because after the
                    // delete they can no longer be fetched for the audit trail.
                    rotationRuleDetailInfo = rotationRuleDetailDA.GetRotationRuleDetailByID(dataBase, trans, mainID[i], subId[i], dataBaseID[0]);

                    rotationRuleDetailInfoList.Add(rotationRuleDetailInfo);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                // Deletes every listed key pair in one call; if no rows are affected, nothing is
                // audited and the result stays empty, though the transaction still commits.
                if (rotationRuleDetailDA.DeleteRotationRuleDetail(dataBase, trans, mainID, subId, dataBaseID) > 0)
                {
                    // Writes one audit entry per requested key, using the row captured earlier at
                    // the same index as the old value.
                    for (int i = 0; mainID.Count > i; i++)
                    {
                        auditData.InsertAuditData<RotationRuleDetailInfo>(dataBase, trans,
                               rotationRuleDetailInfoList[i], null, AuditAction.Delete, this.pubParasInfo.UserID, "ROTATION_RULE_DETAIL", dataBaseID[0]);
                        // Builds "rule,line;" for each key, for example "R1,1;R2,2;".
                        result += mainID[i] + "," + subId[i] + ";";
                    }
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the lookups, delete and audit inserts together; the result built so far
                // is still returned.
                trans.Rollback();
                //统一错误处理
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // The connection is closed whether the transaction committed or rolled back.
                conn.Close();
            }
            if (result.Length > 0)
            {
                // Drops the trailing semicolon, so "R1,1;R2,2;" becomes "R1,1;R2,2".
                return result.Substring(0, result.Length - 1);
            }
            else
            {
                return "";
            }

        }

        #endregion

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Any caller of this member receives a NotSupportedException.
            throw new NotSupportedException();
        }
    }
}
