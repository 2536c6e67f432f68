/*
 * Handles filter configuration details, each keyed by a RecordType (main ID) and a FilterName (sub
 * ID), together with their statement lines and order-by lines. A constructor maps the current
 * warehouse to a list of database IDs, and every later call uses the first entry of that list.
 * Reads go straight to the static data-access objects. Insert, update and delete each open their
 * own connection and transaction and pass both to every data-access call. Update works by deleting
 * the stored detail and its child lines and then inserting the new set, which renumbers the lines.
 * Insert and update also write an audit row inside the same transaction.
 */
using System;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using System.Data;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// Business-layer class for filter detail records, implementing IBaseInfoDetail.
    /// GetDetailInfoListByID and UpdateIsActive throw NotSupportedException.
    /// </summary>
    public class FilterConfigDetailBLL : IBaseInfoDetail
    {
        /// <summary>
        /// The data-access objects are static, so one instance from the DataAccess factory is
        /// shared by every FilterConfigDetailBLL.
        /// </summary>
        private static readonly IFilterConfigHeaderDA FilterConfigHeaderDA = DataAccess.CreateFilterConfigHeaderDA();
        private static readonly IFilterConfigDetailDA FilterConfigDA = DataAccess.CreateFilterConfigDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs resolved from the warehouse passed to a constructor. Every read and write
        /// below uses element 0.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Caller context whose UserLanguage and UserID feed alerts and audit rows. Only the
        /// PubParasInfo constructor assigns it, and only when the warehouse maps to a database.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public FilterConfigDetailBLL()
        {
        }

        public FilterConfigDetailBLL(string currentWH)
        {
            // An empty warehouse raises alert C002. A warehouse with no database mapping raises
            // alert C001.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //判断当前操作仓库是否归属某个WMS库
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C001);
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C002);
            }
        }
        /// <summary>
        /// Runs the same checks as the string constructor, but passes the caller's UserLanguage to
        /// the alerts and keeps the context for later calls.
        /// </summary>
        public FilterConfigDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //判断当前操作仓库是否归属某个WMS库
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C001, tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.C002, tempPubParasInfo.UserLanguage);
            }
        }

        #region 查询所有
        /// <summary>
        /// 查询所有
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllDetailInfo()
        {
            // Reads from the first database ID of the current warehouse.
            DataSet ds = FilterConfigDA.GetAllFilterConfigDetail(dataBaseID[0]);
            return ds;
        }
        #endregion

        #region Query By FilterConfigDetailQueryEntity
        /// <summary>
        /// Query By FilterConfigDetailQueryEntity
        /// </summary>
        /// <param name="detailQuery">FilterConfigDetailQueryEntity对象</param>
        /// <returns>DataSet</returns>
        public DataSet GetDetaiInfolByQueryEntity(object detailQuery)
        {
            // Each non-empty criterion becomes one string made of the column name and the value.
            // For example, a FilterName of ABC gives " FILTER_NAME ABC". When no criterion is set
            // the list is empty. The data-access layer receives both the list and the entity.
            FilterConfigDetailQueryEntity filterConfig = detailQuery as FilterConfigDetailQueryEntity;
            List<string> listQuery = new List<string>();

            #region 生成查询列表
            if (!string.IsNullOrEmpty(filterConfig.FilterName))
            {
                listQuery.Add(" FILTER_NAME " + filterConfig.FilterName);
            }
            if (!string.IsNullOrEmpty(filterConfig.Descr))
            {
                listQuery.Add(" DESCR " + filterConfig.Descr);
            }
            if (!string.IsNullOrEmpty(filterConfig.IsActive))
            {
                listQuery.Add(" IS_ACTIVE " + filterConfig.IsActive);
            }
            if (!string.IsNullOrEmpty(filterConfig.SystemCreated))
            {
                listQuery.Add(" SYSTEM_CREATED " + filterConfig.SystemCreated);
            }
            if (!string.IsNullOrEmpty(filterConfig.RecordType))
            {
                listQuery.Add(" RECORD_TYPE " + filterConfig.RecordType);
            }
            #endregion

            DataSet ds = FilterConfigDA.GetFilterConfigDetailByQueryList(listQuery, filterConfig, dataBaseID[0]);
            return ds;
        }
        #endregion

        public List<object> GetDetailInfoListByID(string mainID,string subID)
        {
            // Not supported for this detail type, so callers always get NotSupportedException.
            throw new NotSupportedException();
        }

        public object GetDetailInfoByID(string mainID, string subID,string pk3)
        {
            // Loads the header by mainID. The detail, statement and order-by lines are attached
            // only when subID is non-empty; otherwise the header is returned alone.
            FilterConfigHeaderInfo filterConfig = new FilterConfigHeaderInfo();
            filterConfig = FilterConfigHeaderDA.GetFilterConfigHeaderByID(mainID,dataBaseID[0]);
            if(!string.IsNullOrEmpty(subID))
            {
                filterConfig.FilterConfigDetailInfos = FilterConfigDA.GetFilterConfigDetailByID(mainID,subID, dataBaseID[0]);
                filterConfig.FilterStatementInfos = FilterConfigDA.GetFilterStatementByID(mainID,subID, dataBaseID[0]);
                filterConfig.FilterOrderByInfos = FilterConfigDA.GetFilterOrderByByID(mainID,subID, dataBaseID[0]);
            }
            return filterConfig;
        }

        #region 插入Filter Config Detail
        /// <summary>
        /// 插入Filter Config Detail
        /// </summary>
        /// <param name="obj">FilterConfigHeaderInfo实体</param>
        /// <returns>string:FILTER_NAME</returns>
        public string InsertDetail(object obj)
        {
            // Every data-access call below receives dbBase and tran. The duplicate check, all
            // inserts and the audit row therefore run in one transaction on this connection.
            DataBase dbBase = new DataBase();
            DbConnection conn = dbBase.connection;
            conn.Open();
            //开始事务处理
            DbTransaction tran = conn.BeginTransaction();

            // The line counters start at 0 and are raised by 10 before each use, so lines are
            // numbered 10, 20, 30 and so on. Statements and order-by lines have separate counters,
            // so both sequences start at 10.
            string tempSubId = string.Empty;
            string tempMainId = string.Empty;
            int FilterOrderByLineNum = 0;
            int filterStatementLineNum = 0;
            try
            {
                FilterConfigHeaderInfo filterConfig = obj as FilterConfigHeaderInfo;
                //插入新值时，要检查FILTER_NAME和RECORD_TYPE是否不够唯一
                FilterConfigDetailInfo FilterConfigObj = FilterConfigDA.GetFilterConfigDetailByID(dbBase, tran, filterConfig.FilterConfigDetailInfos.RecordType, filterConfig.FilterConfigDetailInfos.FilterName, dataBaseID[0]);
                // The lookup by RecordType and FilterName runs inside the transaction. A row found
                // here means the pair is already taken, and alert F2175_001 is raised with both
                // values as its arguments.
                if (FilterConfigObj != null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage(BMS.ERROR.CodeList.F2175_001, pubParasInfo.UserLanguage, new List<string> { filterConfig.FilterConfigDetailInfos.RecordType, filterConfig.FilterConfigDetailInfos.FilterName });
                }
                //让下面的循环走起来
                tempMainId = filterConfig.FilterConfigDetailInfos.RecordType;
                // RecordType and FilterName are copied from the detail so every child line below
                // is stamped with the same key, whatever key the caller put on the lines.
                tempSubId = filterConfig.FilterConfigDetailInfos.FilterName;

                //插入的filterConfigDetailInfo的SystemCreated、IsActive、CreateBy、 CreatedDate、UpdatedBy、UpdatedDate字段都可以不传输，
                //BLL直接给默认值
                filterConfig.FilterConfigDetailInfos.SystemCreated = "N";
                // System values overwrite whatever the caller sent: SystemCreated is N and
                // IsActive is Y. The creator comes from the header's CreatedBy, the updater equals
                // the creator, and both dates are set to now.
                filterConfig.FilterConfigDetailInfos.IsActive = "Y";
                filterConfig.FilterConfigDetailInfos.CreatedBy = filterConfig.CreatedBy;
                filterConfig.FilterConfigDetailInfos.CreatedDate = System.DateTime.Now;
                filterConfig.FilterConfigDetailInfos.UpdatedBy = filterConfig.FilterConfigDetailInfos.CreatedBy;
                filterConfig.FilterConfigDetailInfos.UpdatedDate = System.DateTime.Now;

                //处理插入
                //先FilterConfigDetailInfo
                FilterConfigDA.InsertFilterConfigDetail(dbBase, tran, filterConfig.FilterConfigDetailInfos, dataBaseID[0]);
                //然后在插入filterStatementInfos，FIlterName,RecordType,LineId，CratedBy，UpdatedBy
                if (filterConfig.FilterStatementInfos != null)
                {
                    // Statements are written in list order, so a statement's position in
                    // FilterStatementInfos decides its LineID. A list of three gets 10, 20 and 30.
                    foreach (FilterStatementInfo filterStatement in filterConfig.FilterStatementInfos)
                    {
                        filterStatementLineNum = filterStatementLineNum + 10;//插入LineID时自动增加10
                        filterStatement.RecordType = tempMainId;
                        filterStatement.FilterName = tempSubId;
                        filterStatement.LineID = filterStatementLineNum;
                        filterStatement.CreatedBy = filterConfig.CreatedBy;
                        filterStatement.UpdatedBy = filterStatement.CreatedBy;
                        FilterConfigDA.InsertFilterStatement(dbBase, tran, filterStatement, dataBaseID[0]);
                    }
                }
                //最后插入FilterOrderByInfos，FIlterName,RecordType,LineId，CratedBy，UpdatedBy
                if (filterConfig.FilterOrderByInfos != null)
                {
                    // Order-by lines get the same key and creator stamping as statements, but use
                    // their own LineID sequence.
                    foreach (FilterOrderByInfo filterOrderBy in filterConfig.FilterOrderByInfos)
                    {
                        filterOrderBy.RecordType = tempMainId;
                        filterOrderBy.FilterName = tempSubId;
                        FilterOrderByLineNum = FilterOrderByLineNum + 10;//插入LineID时自动增加10
                        filterOrderBy.LineID = FilterOrderByLineNum;
                        filterOrderBy.CreatedBy = filterConfig.CreatedBy;
                        filterOrderBy.UpdatedBy = filterOrderBy.CreatedBy;
                        FilterConfigDA.InsertFilterOrderBy(dbBase, tran, filterOrderBy, dataBaseID[0]);
                    }
                }


                //Insert Audit Date 
                AuditDataBLL auditData = new AuditDataBLL();
                // Writes an audit row for FILTER_CONFIG_DETAIL with no old value. It is part of
                // the same transaction, so it is committed or rolled back together with the data.
                auditData.InsertAuditData<FilterConfigDetailInfo>(dbBase, tran, null, filterConfig.FilterConfigDetailInfos, AuditAction.Insert, pubParasInfo.UserID, "FILTER_CONFIG_DETAIL", dataBaseID[0]);
                // Reached only after the detail, every child line and the audit row were written
                // without an exception.
                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事务
                tran.Rollback();
                // Any exception rolls back every row of this call and is passed to
                // CommonErrorHandler with LogType.BLL. The finally block closes the connection in
                // both outcomes.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // 关闭连接
                conn.Close();
            }
            return tempSubId;
        }
        #endregion

        #region 更改Filter Config Detail
        /// <summary>
        /// 更改Filter Config Detail
        /// </summary>
        /// <param name="obj">FilterConfigHeaderInfo实体</param>
        /// <returns>string:FILTER_NAME，失败时为空</returns>
        public string UpdateDetail(object obj)
        {
            // The update is done as delete-then-reinsert inside one transaction on one connection.
            // A failure anywhere restores the rows that were deleted.
            DataBase dbBase = new DataBase();
            DbConnection conn = dbBase.connection;
            conn.Open();
            //开始事务处理
            DbTransaction tran = conn.BeginTransaction();

            string tempSubId = string.Empty;
            string tempMainId = string.Empty;
            int FilterOrderByLineNum = 0;
            int FilterStatementLineNum = 0;
            try
            {
                FilterConfigHeaderInfo filterConfig = obj as FilterConfigHeaderInfo;
                // The stored detail is read before anything is deleted, so the audit can record
                // the old state next to the new one.
                FilterConfigDetailInfo oldFilterConfigDetail = FilterConfigDA.GetFilterConfigDetailByID(dbBase, tran, filterConfig.FilterConfigDetailInfos.RecordType, filterConfig.FilterConfigDetailInfos.FilterName, dataBaseID[0]);
                //通过FILTER_NAME和RECORD_TYPE删除对应的Filter_OrderBy、Filter_Statement和明细
                List<string> mainIDs = new List<string>();
                // One-element key lists are built, with RecordType as the main ID and FilterName
                // as the sub ID. They feed the same three delete calls that DeleteDetail uses.
                List<string> subIDs = new List<string>();
                mainIDs.Add(filterConfig.FilterConfigDetailInfos.RecordType);
                subIDs.Add(filterConfig.FilterConfigDetailInfos.FilterName);
                // Order-by lines and statements are removed first, then the detail row they are
                // keyed to.
                FilterConfigDA.DeleteFilterOrderBy(dbBase, tran, mainIDs, subIDs, dataBaseID[0]);//order
                FilterConfigDA.DeleteFilterStatement(dbBase, tran, mainIDs, subIDs, dataBaseID[0]);//order
                FilterConfigDA.DeleteFilterConfigDetail(dbBase, tran, mainIDs, subIDs, dataBaseID[0]);//order
                
                //让下面的循环走起来
                tempMainId = filterConfig.FilterConfigDetailInfos.RecordType;
                tempSubId = filterConfig.FilterConfigDetailInfos.FilterName;

                //插入的filterConfigDetailInfo的SystemCreated、IsActive、CreateBy、 CreatedDate、UpdatedBy、UpdatedDate字段都可以不传输，
                //BLL直接给默认值
                filterConfig.FilterConfigDetailInfos.SystemCreated = "N";
                filterConfig.FilterConfigDetailInfos.IsActive = "Y";
                // The detail is inserted as a new row, so CreatedBy and CreatedDate are reset to
                // the header's CreatedBy and the current time rather than kept from the old row.
                filterConfig.FilterConfigDetailInfos.CreatedBy = filterConfig.CreatedBy;
                filterConfig.FilterConfigDetailInfos.CreatedDate = System.DateTime.Now;
                filterConfig.FilterConfigDetailInfos.UpdatedBy = filterConfig.FilterConfigDetailInfos.CreatedBy;
                filterConfig.FilterConfigDetailInfos.UpdatedDate = System.DateTime.Now;

                //处理插入
                //先FilterConfigDetailInfo
                FilterConfigDA.InsertFilterConfigDetail(dbBase, tran, filterConfig.FilterConfigDetailInfos, dataBaseID[0]);
                //然后在插入filterStatementInfos，FIlterName,RecordType,LineId，CratedBy，UpdatedBy
                if (filterConfig.FilterStatementInfos != null)
                {
                    foreach (FilterStatementInfo filterStatement in filterConfig.FilterStatementInfos)
                    {
                        // LineIDs are renumbered from 10 in steps of 10 in list order. Line
                        // numbers held by the old lines are not kept.
                        FilterStatementLineNum = FilterStatementLineNum + 10;//插入LineID时自动增加10
                        filterStatement.RecordType = tempMainId;
                        filterStatement.FilterName = tempSubId;
                        filterStatement.LineID = FilterStatementLineNum;
                        filterStatement.CreatedBy = filterConfig.CreatedBy;
                        filterStatement.UpdatedBy = filterStatement.CreatedBy;
                        FilterConfigDA.InsertFilterStatement(dbBase, tran, filterStatement, dataBaseID[0]);
                    }
                }
                //最后插入FilterOrderByInfos，FIlterName,RecordType,LineId，CratedBy，UpdatedBy
                if (filterConfig.FilterOrderByInfos != null)
                {
                    foreach (FilterOrderByInfo filterOrderBy in filterConfig.FilterOrderByInfos)
                    {
                        filterOrderBy.RecordType = tempMainId;
                        filterOrderBy.FilterName = tempSubId;
                        FilterOrderByLineNum = FilterOrderByLineNum + 10;//插入LineID时自动增加10
                        filterOrderBy.LineID = FilterOrderByLineNum;
                        filterOrderBy.CreatedBy = filterConfig.CreatedBy;
                        filterOrderBy.UpdatedBy = filterOrderBy.CreatedBy;
                        FilterConfigDA.InsertFilterOrderBy(dbBase, tran, filterOrderBy, dataBaseID[0]);
                    }
                }
                //Insert Audit Date 
                AuditDataBLL auditData = new AuditDataBLL();
                // The audit row pairs the detail read before the delete with the new detail as an
                // Update action.
                auditData.InsertAuditData<FilterConfigDetailInfo>(dbBase, tran, oldFilterConfigDetail, filterConfig.FilterConfigDetailInfos, AuditAction.Update, pubParasInfo.UserID, "FILTER_CONFIG_DETAIL", dataBaseID[0]);


                tran.Commit();
            }
            catch (Exception ex)
            {
                // On failure the result is cleared, so callers get an empty string. The rollback
                // also undoes the deletes already made.
                tempSubId = "";
                //回滚事务
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // 关闭连接
                conn.Close();
            }
            return tempSubId;
        }
        #endregion

        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            DataBase dbBase = new DataBase();
            DbConnection conn = dbBase.connection;
            conn.Open();
            //开始事务处理
            DbTransaction tran = conn.BeginTransaction();

            try
            {
                // mainID and subId are parallel lists of RecordType and FilterName. Child lines
                // are removed before the detail rows, all in one transaction that rolls back as a
                // whole on error.
                FilterConfigDA.DeleteFilterOrderBy(dbBase, tran, mainID, subId, dataBaseID[0]);//order
                FilterConfigDA.DeleteFilterStatement(dbBase, tran, mainID, subId, dataBaseID[0]);//order
                FilterConfigDA.DeleteFilterConfigDetail(dbBase, tran, mainID, subId, dataBaseID[0]);//order

                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事务
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // 关闭连接
                conn.Close();
            }
            // Returns the first FilterName from the caller's subId list.
            return subId[0];
        }



        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
