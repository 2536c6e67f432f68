/*
 * Maintains lot attribute codes, each keyed by a group ID and a code ID, for the warehouse chosen
 * at construction. The constructors turn the warehouse into a list of database IDs. Reads pass
 * only the first entry to the data-access layer, while inserts, updates and deletes pass the whole
 * list. Each successful write is followed by an audit record for the "LOT_ATTRIBUTE_CODE" table
 * holding the old and new values. Write failures are logged and turned into an empty return value
 * rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Linq;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using WMS6.Common;

namespace WMS6.BLL
{
    public class LotAttributeCodeBLL : IBaseInfoDetail
    {
        private static readonly ILotAttributeCodeDA lotAttributeCodelDA = DataAccess.CreateLotAttributeCodeDA();
        /// <summary>
        /// Database IDs of the current warehouse; every data call indexes entry 0, so a constructor
        /// must first have resolved a warehouse.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor. Insert, update and delete read its UserID and
        /// UserLanguage, so writes need an instance built with that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Shared across instances and used only by the constructors to map a warehouse to its
        /// database IDs.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        public LotAttributeCodeBLL()
        { }

        /// <summary>
        /// 构造函数 字符串仓库
        /// </summary>
        /// <param name="currentWH"></param>
        public LotAttributeCodeBLL(string currentWH)
        {
            // An empty warehouse shows alert C002; a warehouse with no database IDs shows C001 and
            // leaves dataBaseID null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);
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
        /// 构造函数，包含PubParasInfo信息
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public LotAttributeCodeBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new object is replaced at once, so the field refers to the caller's own
                    // PubParasInfo instance and sees later changes made to it.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有明细数据
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            return lotAttributeCodelDA.GetAllLotAttributeCode(dataBaseID[0]);
        }

        /// <summary>
        /// 根据查询实体，获取明细
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // obj must be a LotAttributeCodeQueryEntity; any other type makes the cast yield null,
            // and the property reads below then throw.
            LotAttributeCodeQueryEntity lotAttributeCodeQueryEntity = obj as LotAttributeCodeQueryEntity;

            List<string> sqlwhere = new List<string>();
            if (!string.IsNullOrEmpty(lotAttributeCodeQueryEntity.GroupID))
            {
                // Each condition is the column name followed directly by the entity value, so the
                // value must carry its own operator and operand: GroupID "= 'A'" yields " GROUP_ID
                // = 'A'". Empty fields add no condition.
                sqlwhere.Add(" GROUP_ID " + lotAttributeCodeQueryEntity.GroupID);
            }
            if (!string.IsNullOrEmpty(lotAttributeCodeQueryEntity.CodeID))
            {
                sqlwhere.Add(" CODE_ID " + lotAttributeCodeQueryEntity.CodeID);
            }
            if (!string.IsNullOrEmpty(lotAttributeCodeQueryEntity.IsActive))
            {
                sqlwhere.Add(" IS_ACTIVE " + lotAttributeCodeQueryEntity.IsActive);
            }
            DataSet Result = lotAttributeCodelDA.GetLotAttributeCodeByQueryList(sqlwhere, lotAttributeCodeQueryEntity, dataBaseID[0]);
            return Result;
        }

        /// <summary>
        /// 根据条件获取对应明细数据，结果是实体形式
        /// </summary>
        /// <param name="mainID">主表数据</param>
        /// <param name="subID">从表数据1</param>
        /// <returns>获取对应的明细集合</returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // mainID is the group ID and subID is not used. Null, not an empty list, is returned
            // when no codes are found.
            List<LotAttributeCodeInfo> lstLotAttributeCodeInfo = lotAttributeCodelDA.GetLotAttributeCodeListByID(mainID, dataBaseID[0]);
            List<object> objList = null;
            if (lstLotAttributeCodeInfo != null && lstLotAttributeCodeInfo.Count > 0)
            {
                objList = new List<object>();
                for (int i = 0; i < lstLotAttributeCodeInfo.Count; i++)
                {
                    objList.Add(lstLotAttributeCodeInfo[i]);
                }
            }
            return objList;
        }

        /// <summary>
        /// 根据条件获取明细数据,结果是实体形式
        /// </summary>
        /// <param name="subID">从表数据1</param>
        /// <param name="pk3">从表数据1</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // mainID is the group ID and subID the code ID, in the same order UpdateDetail uses;
            // pk3 is not used.
            return lotAttributeCodelDA.GetLotAttributeCodeByID(mainID, subID, dataBaseID[0]);
        }

        /// <summary>
        /// 插入明细级数据(对象形式)
        /// </summary>
        /// <param name="obj"></param>
        /// <returns>插入数据失败时返回空字符串，其他情况返回插入的代码</returns>
        public string InsertDetail(object obj)
        {
            LotAttributeCodeInfo insertLotAttributeCodeInfo = obj as LotAttributeCodeInfo;
            string returnInsertID = string.Empty;

            try
            {
                //检查数据主键唯一性
                if (lotAttributeCodelDA.CheckLotAttributeCodeIDUnique(insertLotAttributeCodeInfo.GroupID, insertLotAttributeCodeInfo.CodeID, dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2610_001", pubParasInfo.UserLanguage, new List<string>() { insertLotAttributeCodeInfo.GroupID, insertLotAttributeCodeInfo.CodeID });
                }

                if (insertLotAttributeCodeInfo != null)
                {
                    // The creator is also recorded as the last updater, and both timestamps take
                    // the current time.
                    insertLotAttributeCodeInfo.UpdatedBy = insertLotAttributeCodeInfo.CreatedBy;
                    insertLotAttributeCodeInfo.CreatedDate = System.DateTime.Now;
                    insertLotAttributeCodeInfo.UpdatedDate = System.DateTime.Now;
                    //插入数据
                    if (lotAttributeCodelDA.InsertLotAttributeCode(insertLotAttributeCodeInfo, dataBaseID) > 0)
                    {
                        //插入主表时，再想审计表插入数据

                        AuditDataBLL auditBLL = new AuditDataBLL();
                        auditBLL.InsertAuditData<LotAttributeCodeInfo>(null, insertLotAttributeCodeInfo, AuditAction.Insert, pubParasInfo.UserID, "LOT_ATTRIBUTE_CODE", dataBaseID[0]);
                        returnInsertID = insertLotAttributeCodeInfo.CodeID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are logged and swallowed, so the caller sees only the empty return
                // value.
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return returnInsertID;

        }

        /// <summary>
        /// 更新明细数据(对象形式)
        /// </summary>
        /// <param name="obj">更改后的对象</param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string reuslt = string.Empty;
            try
            {
                LotAttributeCodeInfo updateLotAttributeCodeInfo = obj as LotAttributeCodeInfo;
                //先获取更新前的数据
                LotAttributeCodeInfo oldLotAttributeCodeInfo = lotAttributeCodelDA.GetLotAttributeCodeByID(updateLotAttributeCodeInfo.GroupID, updateLotAttributeCodeInfo.CodeID, dataBaseID[0]);

                int intResult = lotAttributeCodelDA.UpdateLotAttributeCode(updateLotAttributeCodeInfo, dataBaseID);

                if (intResult > 0)
                {
                    //更新主表时，同时向审计表插入数据
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<LotAttributeCodeInfo>(oldLotAttributeCodeInfo, updateLotAttributeCodeInfo, AuditAction.Update, pubParasInfo.UserID, "LOT_ATTRIBUTE_CODE", dataBaseID[0]);
                    // Returns "GroupID,CodeID" of the updated row, e.g. "G1,C1". The result stays
                    // empty when no row changed or an exception was logged.
                    reuslt = updateLotAttributeCodeInfo.GroupID + "," + updateLotAttributeCodeInfo.CodeID;
                }
            }
            catch (Exception ex)
            {
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            return reuslt;
        }

        /// <summary>
        /// 删除数据
        /// </summary>
        /// <param name="mainID"></param>
        /// <param name="subId"></param>
        /// <param name="pk3"></param>
        /// <returns></returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            string returnDeleteMainID = string.Empty;
            // The connection is opened before the try, and the finally closes it on every path
            // after that point.
            DataBase db = new DataBase();
            DbConnection dbConn = db.connection;
            //打开链接
            dbConn.Open();
            //生成一个事务。
            DbTransaction dbTran = dbConn.BeginTransaction();

            try
            {
                //参数验证
                if (mainID.Count != subId.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2610_002", pubParasInfo.UserLanguage);
                }

                //为审计日志做准备
                List<LotAttributeCodeInfo> lstOldInfo = new List<LotAttributeCodeInfo>();
                LotAttributeCodeInfo getInfo = null;
                // Old rows are read inside the same transaction before the delete, because
                // afterwards they no longer exist for the audit records.
                for (int i = 0; i < mainID.Count; i++)
                {
                    getInfo = lotAttributeCodelDA.GetLotAttributeCodeByID(db, dbTran, mainID[i], subId[i], dataBaseID[0]);
                    lstOldInfo.Add(getInfo);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();
                //删除主表数据
                lotAttributeCodelDA.DeleteLotAttributeCode(db, dbTran, mainID, subId, dataBaseID);

                for (int i = 0; i < mainID.Count; i++)
                {
                    //插入审计表数据
                    auditBLL.InsertAuditData<LotAttributeCodeInfo>(db, dbTran, lstOldInfo[i], null, AuditAction.Delete, pubParasInfo.UserID, "LOT_ATTRIBUTE_CODE", dataBaseID);
                    returnDeleteMainID += mainID[i] + "," + subId[i] + ";";
                }
                dbTran.Commit();
            }
            catch (Exception ex)
            {
                // On any failure nothing from this call stays deleted, and the error is logged
                // rather than rethrown.
                dbTran.Rollback();
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                dbConn.Close();
            }
            // Pairs are joined as "group,code;" and the final semicolon is trimmed, so two pairs
            // give "G1,C1;G2,C2".
            return returnDeleteMainID.Length > 0 ? returnDeleteMainID.Substring(0, returnDeleteMainID.Length - 1) : "";
        }

        /// <summary>
        /// This class does not offer changing the active flag; every call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
