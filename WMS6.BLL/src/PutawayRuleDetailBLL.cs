/*
 * Handles the business rules for putaway rule detail lines, each keyed by a rule ID plus a line
 * ID. The constructors turn the warehouse into database IDs and keep the caller's session values.
 * Reads pass the first ID and pubParasInfo to the detail data-access object. Inserts and updates
 * set the audit fields, write the line, and record an audit entry under "PUTAWAY_RULE_DETAIL".
 * They also check any location-selection code against the filter config detail data first. A
 * delete reads snapshots of the lines, removes them and writes their audit rows, all inside one
 * database transaction, so the audit trail matches what was actually removed.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;
using WMS6.IDAL;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.Common;

namespace WMS6.BLL
{
    public class PutawayRuleDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Static and shared by all instances; holds the data access for the detail lines
        /// themselves.
        /// </summary>
        private static readonly IPutawayRuleDetailDA putawayDetailRuleDA = DataAccess.CreatePutawayRuleDetailDA();
        /// <summary>
        /// Used only to validate the LocSelection code on insert and update.
        /// </summary>
        private static readonly IFilterConfigDetailDA filterConfigDetail = DataAccess.CreateFilterConfigDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Index 0 goes to reads, checks and audit calls; inserts and updates receive the whole
        /// list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Supplies UserID for audit rows and UserLanguage for alerts; set only by the PubParasInfo
        /// constructor once database IDs were found.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public PutawayRuleDetailBLL()
        { }

        public PutawayRuleDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null list means no database login ID is configured for the warehouse, which
                // raises alert C001.
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    //该当前仓库没有设置 数据库登录ID
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                //C002	该操作必须选择当前仓库地点！
                //Title	必须选择当前仓库地点！
                //Resolution	请先选择当前仓库地点后再进行下续操作！
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">pubParasInfo对象</param>
        public PutawayRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);  //该当前仓库没有设置 数据库登录ID
                }
                else
                {
                    // The field ends up referring to the caller's own object, because the second
                    // assignment replaces the one just created.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);  //该操作必须选择当前仓库地点！
            }
        }
        #endregion

        #region IPutawayRuleDetailBLL 成员

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns>返回查询的数据集</returns>
        public DataSet GetAllDetailInfo()
        {
            //依次传入仓库和登录名
            return putawayDetailRuleDA.GetAllPutawayRuleDetail(dataBaseID[0],pubParasInfo);
        }

        /// <summary>
        /// 通过实体类型进行信息查询
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns>返回查询的数据集</returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            PutawayRuleDetailQueryEntity entity = obj as PutawayRuleDetailQueryEntity;
            List<string> whereList = new List<string>();
            #region setList
            //主键
            if (!string.IsNullOrEmpty(entity.PutawayRuleID))
            {
                // Each condition is the column name with the raw field value appended. No operator
                // is added, so any comparison text must come from the query entity itself; unset
                // fields add nothing.
                whereList.Add(" PUTAWAY_RULE_ID " + entity.PutawayRuleID);
            }
            //主键
            if (!string.IsNullOrEmpty(entity.LineID))
            {
                // The rule ID and line ID are the two key columns, and either can be filtered
                // alone.
                whereList.Add(" LINE_ID " + entity.LineID);
            }
            if (!string.IsNullOrEmpty(entity.PaStrategy))
            {
                whereList.Add(" PA_STRATEGY " + entity.PaStrategy);
            }
            if (!string.IsNullOrEmpty(entity.FromLoc))
            {
                whereList.Add(" FROM_LOC " + entity.FromLoc);
            }
            if (!string.IsNullOrEmpty(entity.ToLoc))
            {
                whereList.Add(" TO_LOC " + entity.ToLoc);
            }
            if (!string.IsNullOrEmpty(entity.Zone))
            {
                whereList.Add(" ZONE " + entity.Zone);
            }
            // The six dimension restriction fields and five location state restriction fields
            // below each follow the same pattern, one condition per non-empty field.
            if (!string.IsNullOrEmpty(entity.DimRestriction01))
            {
                whereList.Add(" DIM_RESTRICTION01 " + entity.DimRestriction01);
            }
            if (!string.IsNullOrEmpty(entity.DimRestriction02))
            {
                whereList.Add(" DIM_RESTRICTION02 " + entity.DimRestriction02);
            }
            if (!string.IsNullOrEmpty(entity.DimRestriction03))
            {
                whereList.Add(" DIM_RESTRICTION03 " + entity.DimRestriction03);
            }
            if (!string.IsNullOrEmpty(entity.DimRestriction04))
            {
                whereList.Add(" DIM_RESTRICTION04 " + entity.DimRestriction04);
            }
            if (!string.IsNullOrEmpty(entity.DimRestriction05))
            {
                whereList.Add(" DIM_RESTRICTION05 " + entity.DimRestriction05);
            }

            if (!string.IsNullOrEmpty(entity.DimRestriction06))
            {
                whereList.Add(" DIM_RESTRICTION06 " + entity.DimRestriction06);
            }
            if (!string.IsNullOrEmpty(entity.LocStateRestriction01))
            {
                whereList.Add(" LOC_STATE_RESTRICTION01 " + entity.LocStateRestriction01);
            }
            if (!string.IsNullOrEmpty(entity.LocStateRestriction02))
            {
                whereList.Add(" LOC_STATE_RESTRICTION02 " + entity.LocStateRestriction02);
            }
            if (!string.IsNullOrEmpty(entity.LocStateRestriction03))
            {
                whereList.Add(" LOC_STATE_RESTRICTION03 " + entity.LocStateRestriction03);
            }
            if (!string.IsNullOrEmpty(entity.LocStateRestriction04))
            {
                whereList.Add(" LOC_STATE_RESTRICTION04 " + entity.LocStateRestriction04);
            }
            if (!string.IsNullOrEmpty(entity.LocStateRestriction05))
            {
                whereList.Add(" LOC_STATE_RESTRICTION05 " + entity.LocStateRestriction05);
            }

            //此单据是否生效
            if (!string.IsNullOrEmpty(entity.IsActive))
            {
                // Filters on whether the rule line is in effect.
                whereList.Add(" IS_ACTIVE " + entity.IsActive);
            }
            #endregion

            // Unlike the pack query, pubParasInfo is also passed to the data layer.
            DataSet ds = putawayDetailRuleDA.GetPutawayRuleDetailByQueryList(whereList, entity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 通过规则ID获得对应的明细实体对象列表
        /// </summary>
        /// <param name="mainID">规则ID</param>
        /// <returns>实体对象列表</returns>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // Only mainID selects rows, so the result holds every line of that rule.
            List<PutawayRuleDetailInfo> dataEntity = putawayDetailRuleDA.GetPutawayRuleDetailListByID(mainID, dataBaseID[0], pubParasInfo);
            //转List<object>
            List<object> entityObj = null;
            // Returns null rather than an empty list when the rule has no lines, so callers must
            // check for null.
            if (dataEntity != null && dataEntity.Count > 0)
            {
                entityObj = new List<object>();
                // Copies each line so the typed list can be returned as List<object>, which the
                // interface requires.
                for (int i = 0; i < dataEntity.Count; i++)
                {
                    entityObj.Add(dataEntity[i]);
                }
            }
            return entityObj;
        }

        /// <summary>
        /// 通过规则ID和行ID获得对应的实体对象
        /// </summary>
        /// <param name="mainID">规则ID</param>
        /// <param name="subID">行ID</param>
        /// <returns>实体对象</returns>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // Looks up one line by rule ID and line ID in the first database.
            return putawayDetailRuleDA.GetPutawayRuleDetailByID(mainID, subID, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="obj">实体类对象</param>
        /// <returns>返回插入成功的行ID</returns>
        public string InsertDetail(object obj)
        {
            PutawayRuleDetailInfo entity = obj as PutawayRuleDetailInfo;
            string result = string.Empty;

            try
            {
                //验证库位规则明细ID是否已经存在
                if (putawayDetailRuleDA.CheckPutawayRuleDetailIDUnique(entity.PutawayRuleID, entity.LineID.ToString(), dataBaseID[0]))
                {
                    // Raised when CheckPutawayRuleDetailIDUnique returns true, meaning this rule
                    // ID and line ID pair is already stored; both values are passed as message
                    // parameters.
                    PublicMethod.GetInstance().ShowAlertMessage("F2410_002",pubParasInfo.UserLanguage,new List<string>(){entity.PutawayRuleID,entity.LineID.ToString()});           //新建库位规则明细时，规则ID和行ID已经存在!
                }
                // LocSelection is optional and is validated only when filled in.
                if (!string.IsNullOrEmpty(entity.LocSelection))
                {
                    // Here a false result is the error case, the reverse of the key check above.
                    // So the code is expected to match an existing filter config detail, and alert
                    // F2410_003 carries it.
                    if (!filterConfigDetail.CheckFilterConfigDetailIDUnique(entity.LocSelection, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2410_003",pubParasInfo.UserLanguage,new List<string>(){entity.LocSelection});             //新建库位规则明细时，库位筛选标准设置出现错误!
                    }
                }
                if (entity != null)
                {
                    // A new line takes its updater from its creator; both timestamps are set from
                    // the local clock.
                    entity.UpdatedBy = entity.CreatedBy;
                    entity.CreatedDate = System.DateTime.Now;
                    entity.UpdatedDate = System.DateTime.Now;
                    //执行插入操作
                    if (putawayDetailRuleDA.InsertPutawayRuleDetail(obj as PutawayRuleDetailInfo, dataBaseID) > 0)
                    {
                        // A null old value with the new entity records the insert in the audit
                        // table.
                        AuditDataBLL auditBLL = new AuditDataBLL();
                        auditBLL.InsertAuditData<PutawayRuleDetailInfo>(null, entity, AuditAction.Insert, pubParasInfo.UserID, "PUTAWAY_RULE_DETAIL", dataBaseID[0]);  //插入审查表
                        // Only the line ID is returned, not the rule ID.
                        result = entity.LineID.ToString();
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
            }
            return result;
        }

        /// <summary>
        /// 更新信息
        /// </summary>
        /// <param name="obj">实体类对象</param>
        /// <returns>返回更新成功的规则ID和行ID</returns>
        public string UpdateDetail(object obj)
        {
            string result = string.Empty;

            try
            {
                PutawayRuleDetailInfo entity = obj as PutawayRuleDetailInfo;
                if (!string.IsNullOrEmpty(entity.LocSelection))
                {
                    // Same validation as on insert, but it reports alert F2410_004.
                    if (!filterConfigDetail.CheckFilterConfigDetailIDUnique(entity.LocSelection, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2410_004",pubParasInfo.UserLanguage,new List<string>(){entity.LocSelection});         //新建库位规则明细时，库位筛选标准设置出现错误!
                    }
                }
                //更新前的数据
                PutawayRuleDetailInfo oldInfo = putawayDetailRuleDA.GetPutawayRuleDetailByID(entity.PutawayRuleID, entity.LineID.ToString(), dataBaseID[0],pubParasInfo);

                //执行更新操作
                if (putawayDetailRuleDA.UpdatePutawayRuleDetail(entity, dataBaseID) > 0)
                {
                    // The line was read before UpdatePutawayRuleDetail ran, so the audit entry
                    // pairs the previous values with the saved entity.
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<PutawayRuleDetailInfo>(oldInfo, entity, AuditAction.Update, pubParasInfo.UserID, "PUTAWAY_RULE_DETAIL", dataBaseID[0]);

                    // Returned as rule and line joined by " , ", for example "R1 , 3", which
                    // differs from the delete format.
                    result = entity.PutawayRuleID + " , " + entity.LineID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
            }
            return result;
        }

        /// <summary>
        /// 删除明细信息
        /// </summary>
        /// <param name="mainID">规则ID列表</param>
        /// <param name="subId">行ID列表</param>
        /// <returns>返回删除成功的规则ID和行ID</returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            // Stays empty unless the delete reports affected rows.
            string result = string.Empty;
            DataBase database = new DataBase();
            DbConnection SQLConn = database.connection;
            SQLConn.Open();
            // The snapshot reads, the delete and the audit rows all share this transaction, so a
            // commit or rollback covers all of them.
            DbTransaction dbTransaction = SQLConn.BeginTransaction();
            try
            {
                //检查数量,确保明细的主键和主表的删除数量相同
                if (!(mainID.Count == subId.Count))
                {
                    // The loops below index subId by mainID's position, so the lists must be the
                    // same length; a mismatch raises alert F2410_005.
                    PublicMethod.GetInstance().ShowAlertMessage("F2410_005",pubParasInfo.UserLanguage);                                   //删除数据异常，请检查数据是否无效！
                }
                //封装被删除的对象以便于插入日志表
                List<PutawayRuleDetailInfo> delOldObjs = new List<PutawayRuleDetailInfo>();
                PutawayRuleDetailInfo oldObj = null;
                // Snapshots follow list order, so delOldObjs[i] matches the pair mainID[i],
                // subId[i] in the audit loop.
                for (int i = 0; i < mainID.Count; i++)
                {
                    // Reads through the open transaction, so each snapshot sees the row as it
                    // stands within this unit of work.
                    oldObj = putawayDetailRuleDA.GetPutawayRuleDetailByID(database, dbTransaction, mainID[i], subId[i], dataBaseID[0], pubParasInfo);
                    delOldObjs.Add(oldObj);
                }

                
                AuditDataBLL auditBLL = new AuditDataBLL();
                //执行删除,并插入审查表
                if (putawayDetailRuleDA.DeletePutawayRuleDetail(database, dbTransaction, mainID, subId, dataBaseID) > 0) //按条件组合主键
                {
                    // One audit row is written per deleted pair, each with a null new value.
                    for (int i = 0; i < mainID.Count; i++)
                    {
                        auditBLL.InsertAuditData<PutawayRuleDetailInfo>(database, dbTransaction, delOldObjs[i], null, AuditAction.Delete, pubParasInfo.UserID, "PUTAWAY_RULE_DETAIL", dataBaseID[0]);
                        // For example, mainID ["R1","R1"] with subId ["1","2"] builds
                        // "R1,1;R1,2;".
                        result += mainID[i] + "," + subId[i] + ";";
                    }
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // An exception undoes the snapshot reads, the delete and the audit rows together,
                // and is logged as a warning.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
            }
            finally
            {
                // Runs on every path, so the connection opened above is always closed.
                SQLConn.Close();
            }

            // Drops the trailing semicolon, turning "R1,1;R1,2;" into "R1,1;R1,2". The length
            // check returns "" when nothing was built, which avoids a negative Substring length.
            return result.Length > 0 ?result.Substring(0, result.Length - 1):"";
        }

        #endregion

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Always throws, so this detail type offers no way to switch lines active or inactive
            // through this member.
            throw new NotSupportedException();
        }
    }
}
