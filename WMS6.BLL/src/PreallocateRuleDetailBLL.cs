/*
 * Business logic for the detail lines of preallocation rules, each addressed by a rule ID plus a
 * line number. The constructors resolve the current warehouse to database IDs. Reads and audits
 * use the first ID and also pass pubParasInfo to the data layer, while insert, update and delete
 * hand over the whole ID list. Insert and update each write one audit record after a successful
 * write. DeleteDetail reads before-images, deletes and audits inside a single transaction on a
 * connection it opens and closes itself. Write errors go to CommonErrorHandler, after which the
 * methods return an empty string.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Data.Odbc;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.SqlClient;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL; 

namespace WMS6.BLL
{
    /// <summary>
    /// Every detail line is addressed by PreallocateRuleID together with LineID, and LineID is
    /// converted to a string for the data-layer lookups.
    /// </summary>
    public class PreAllocateRuleDetailBLL:IBaseInfoDetail
    {
        /// <summary>
        /// Static and shared by every instance; the database ID and pubParasInfo are passed on each
        /// call.
        /// </summary>
        private static readonly IPreallocateRuleDetailDA preallocateRuleDetailDA = DataAccess.CreatePreallocateRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor after a successful lookup. It is forwarded to
        /// data-layer reads and read directly for alert language and audit user, so most methods
        /// here need an instance built that way.
        /// </summary>
        private PubParasInfo pubParasInfo = null;


        /// <summary>
        /// 默认构造器
        /// </summary>
        public PreAllocateRuleDetailBLL()
        { }

        /// <summary>
        /// 构建函数
        /// </summary>
        /// <param name="currentWH">当前仓库</param>
        public PreAllocateRuleDetailBLL(string currentWH)
        {
            // An empty warehouse code raises C002 and a failed lookup raises C001; in both cases
            // dataBaseID stays null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002");
        }

        /// <summary>
        /// Alerts here use the caller's UserLanguage. pubParasInfo is kept only when the warehouse
        /// resolves to databases.
        /// </summary>
        public PreAllocateRuleDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                else
                {
                    // The new instance is replaced at once, so the field references the caller's
                    // own object.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
        }


        /// <summary>
        /// 获得所有从表的信息
        /// </summary>
        /// <returns>从表的DataSet数据集</returns>
        public DataSet GetAllDetailInfo()
        {
            // Returns every detail line of the first database, with pubParasInfo passed to the
            // data layer.
            return preallocateRuleDetailDA.GetAllPreallocateRuleDetail(dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 获得页面显示的信息
        /// </summary>
        /// <param name="obj">查询实体</param>
        /// <returns>以DataSet类型返回记录集</returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // The as-cast yields null for any other type, and the first property read then throws
            // NullReferenceException.
            PreallocateRuleDetailQueryEntity queryEntity = obj as PreallocateRuleDetailQueryEntity;
            List<string> queryStr = new List<string>();

            #region 构建查询条件
            // Same pattern as the order-selection query: a " COLUMN value" entry is added for each
            // non-empty filter only, for example LineID "10" gives " LINE_ID 10".
            if (!string.IsNullOrEmpty(queryEntity.PreallocateRuleID))
                queryStr.Add(" PREALLOCATE_RULE_ID " + queryEntity.PreallocateRuleID);
            if (!string.IsNullOrEmpty(queryEntity.LineID))
                queryStr.Add(" LINE_ID " + queryEntity.LineID);
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                queryStr.Add(" DESCR " + queryEntity.Descr);
            }
            if (!string.IsNullOrEmpty(queryEntity.PreallocateStrategy))
                queryStr.Add(" PREALLOCATE_STRATEGY " + queryEntity.PreallocateStrategy);
            if (!string.IsNullOrEmpty(queryEntity.UomID))
                queryStr.Add(" UOM_ID " + queryEntity.UomID);
            if (!string.IsNullOrEmpty(queryEntity.PreallocatePickCode))
                queryStr.Add(" PREALLOCATE_PICK_CODE " + queryEntity.PreallocatePickCode);
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
                queryStr.Add(" IS_ACTIVE " + queryEntity.IsActive);
            #endregion

            // The data layer receives both the entry list and the query entity, and it decides how
            // they become conditions.
            DataSet dataSet = preallocateRuleDetailDA.GetPreallocateRuleDetailByQueryList(queryStr, queryEntity, dataBaseID[0], pubParasInfo);
            return dataSet;
        }

        /// <summary>
        /// 根据主表的编码，获得对应的从表数据
        /// </summary>
        /// <param name="mainID">从表的主表编码</param>
        /// <returns>以对象列表返回记录集</returns>
        public List<object> GetDetailInfoListByID(string mainID,string subID )
        {
            // Only mainID selects the lines, so every line of that rule in the first database is
            // returned.
            List<PreallocateRuleDetailInfo> preallocateRuleDetailInfoList = preallocateRuleDetailDA.GetPreallocateRuleDetailListByID(mainID,dataBaseID[0], pubParasInfo);

            // Null, not an empty list, is returned when no lines are found, so callers must check
            // for null before counting.
            List<object> preallocateRuleObjectList = null;
            if (preallocateRuleDetailInfoList != null && preallocateRuleDetailInfoList.Count > 0)
            {
                preallocateRuleObjectList = new List<object>();
                for (int i = 0; i < preallocateRuleDetailInfoList.Count; i++)
                {
                    preallocateRuleObjectList.Add(preallocateRuleDetailInfoList[i] as object);
                }
            }

            return preallocateRuleObjectList;
        }

        /// <summary>
        /// 根据主表的编码，从表的编码获得从表记录信息
        /// </summary>
        /// <param name="mainID">从表的主表编码</param>
        /// <param name="subID">从表的编码</param>
        /// <returns>以Object类型返回记录</returns>
        public Object GetDetailInfoByID(string mainID, string subID,string pk3)
        {
            // Looks up a single line by rule ID and line number in the first database.
            return preallocateRuleDetailDA.GetPreallocateRuleDetailByID(mainID, subID, dataBaseID[0],pubParasInfo) as Object;
        }

        /// <summary>
        /// 新增从表记录
        /// </summary>
        /// <param name="obj">传入从表新增信息实体</param>
        /// <returns>从表的主表编码</returns>
        public string InsertDetail(object obj)
        {
            // Stays empty unless the insert reports at least one affected row.
            String mainID = string.Empty; //主表主健
            PreallocateRuleDetailInfo preallocateRuleInfo = null;
            try
            {
                // The uniqueness check below reads this entity before the null check further down,
                // so a wrong argument type throws there and the catch handles it.
                preallocateRuleInfo = obj as PreallocateRuleDetailInfo;

                //判断此记录是否已经存在
                if (preallocateRuleDetailDA.CheckPreallocateRuleDetailIDUnique(preallocateRuleInfo.PreallocateRuleID, preallocateRuleInfo.LineID.ToString(), dataBaseID[0]))
                {
                    // The alert gets the rule ID and line number as its two message arguments, for
                    // example ["R1","10"].
                    List<String> message = new List<string>();
                    message.Add(preallocateRuleInfo.PreallocateRuleID);
                    message.Add(preallocateRuleInfo.LineID.ToString());
                    PublicMethod.GetInstance().ShowAlertMessage("F2430_002", pubParasInfo.UserLanguage, message); //此分配规则和明细行号的组合:[{0}]-[{1}]已经存在，请确认！
                }

                //补充其他属性
                if (null != preallocateRuleInfo)
                {
                    // UpdatedBy mirrors CreatedBy, and both dates take the current time.
                    preallocateRuleInfo.UpdatedBy = preallocateRuleInfo.CreatedBy;
                    preallocateRuleInfo.CreatedDate = DateTime.Now;
                    preallocateRuleInfo.UpdatedDate = DateTime.Now;

                    //插入数据,并提交操作
                    if (preallocateRuleDetailDA.InsertPreallocateRuleDetail(preallocateRuleInfo, dataBaseID) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        // The audit has a null before-image and uses pubParasInfo.UserID with no
                        // fallback.
                        auditDataBLL.InsertAuditData(null, preallocateRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "PREALLOCATE_RULE_DETAIL", dataBaseID[0]);

                        // Only the rule ID is returned, while UpdateDetail returns both keys.
                        mainID = preallocateRuleInfo.PreallocateRuleID;
                    }
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }

            return mainID;
        }

        
        /// <summary>
        /// 修改从表记录
        /// </summary>
        /// <param name="obj">传入从表修改信息实体</param>
        /// <returns>从表的主表编码和行号</returns>
        public string UpdateDetail(object obj)
        {
            // Stays empty unless the data layer reports at least one updated row.
            string mainID = string.Empty;
            try
            {
                //获取并补充其他属性
                PreallocateRuleDetailInfo preallocateRuleInfo = obj as PreallocateRuleDetailInfo;
                // Before the write, UpdatedBy is overwritten with CreatedBy, and CreatedDate is
                // restamped together with UpdatedDate.
                preallocateRuleInfo.UpdatedBy = preallocateRuleInfo.CreatedBy;
                preallocateRuleInfo.CreatedDate = DateTime.Now;
                preallocateRuleInfo.UpdatedDate = DateTime.Now;

                //得到修改前的信息
                PreallocateRuleDetailInfo preallocateRuleInfoBefore = preallocateRuleDetailDA.GetPreallocateRuleDetailByID(preallocateRuleInfo.PreallocateRuleID, preallocateRuleInfo.LineID.ToString(), dataBaseID[0],pubParasInfo);
                //更新数据,并提交操作
                if (preallocateRuleDetailDA.UpdatePreallocateRuleDetail(preallocateRuleInfo, dataBaseID) > 0)
                {


                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(preallocateRuleInfoBefore, preallocateRuleInfo, AuditAction.Update, pubParasInfo.UserID, "PREALLOCATE_RULE_DETAIL", dataBaseID[0]);

                    //设置返回值
                    mainID = preallocateRuleInfo.PreallocateRuleID + " , " + preallocateRuleInfo.LineID;
                }

            }
            catch (Exception ex)
            {
                // If the handler returns, the caller receives an empty string.
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }
            return mainID;
        }

        /// <summary>
        /// mainID and subId are parallel lists, where entry i of each names one detail line.
        /// </summary>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            //返回信息
            string infoMessage = string.Empty;

            //当前数据库测试连接，处理事物
            DataBase dataBase = new DataBase();
            // Opened before the try, so a connection failure reaches the caller without a
            // rollback.
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction transaction = conn.BeginTransaction();

            try
            {
                // A length mismatch raises alert F2430_003. The loops below index subId using
                // mainID's positions.
                if (!(mainID.Count == subId.Count))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2430_003", pubParasInfo.UserLanguage); //删除数据异常
                }

                //得到删除前的信息
                List<PreallocateRuleDetailInfo> preallocateRuleDetailInfoBeforeList = new List<PreallocateRuleDetailInfo>();
                PreallocateRuleDetailInfo preallocateRuleDetailInfoBefore = null;
                for (int i = 0; i < mainID.Count; i++)
                {
                    // Before-images are read inside the transaction and in list order, so the
                    // audit loop's index matches them.
                    preallocateRuleDetailInfoBefore = preallocateRuleDetailDA.GetPreallocateRuleDetailByID(dataBase, transaction, mainID[i],subId[i], dataBaseID[0], pubParasInfo);
                    preallocateRuleDetailInfoBeforeList.Add(preallocateRuleDetailInfoBefore);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // The row count returned by the delete is not checked, so audit rows and message
                // entries are written for every requested pair.
                preallocateRuleDetailDA.DeletePreallocateRuleDetail(dataBase, transaction, mainID,subId, dataBaseID);

                for (int i = 0; i < mainID.Count; i++)
                {
                    auditDataBLL.InsertAuditData(dataBase, transaction, preallocateRuleDetailInfoBeforeList[i], null, AuditAction.Delete, pubParasInfo.UserID, "PREALLOCATE_RULE_DETAIL", dataBaseID[0]);

                    // Each pair adds "main , sub ;", so (R1,1) and (R2,2) build "R1 , 1 ;R2 , 2
                    // ;".
                    infoMessage = infoMessage + mainID[i] + " , " + subId[i] + " ;";
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Rolls back the delete and any audit rows written through this transaction. The
                // message can already hold entries at this point.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataAccess);
            }
            finally
            {
                //关闭连接
                conn.Close();
            }

            // Dropping the last character removes the trailing semicolon, so "R1 , 1 ;R2 , 2 ;" is
            // returned as "R1 , 1 ;R2 , 2 ".
            if (infoMessage.Length > 0)
                return infoMessage.Substring(0, infoMessage.Length - 1);
            else
                return "";
        }

        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            // Every call throws, whatever the arguments are.
            throw new NotSupportedException();
        }
    }
}
