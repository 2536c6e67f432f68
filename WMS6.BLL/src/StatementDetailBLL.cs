/*
 * Handles detail lines of a statement for one warehouse. Constructors map the warehouse to
 * database IDs, and each method works against the first of them. Insert and update run the write
 * and its audit record on one connection and transaction, reading the old row first on update so
 * the audit holds the before and after state. Delete reads the old rows and then deletes and
 * audits through overloads that take no connection or transaction argument. The received-quantity
 * update opens a transaction, but its data-access call receives only the entity and database ID.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 账单子表业务逻辑类。
    /// </summary>
    public class StatementDetailBLL
    {
        /// <summary>
        /// Data-access objects are created once by the factory and shared by every instance of this
        /// class.
        /// </summary>
        private static readonly WMS6.IDAL.IStatementDetailDA statementDetailDA = DALFactory.DataAccess.CreateStatementDetailDA();
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = DALFactory.DataAccess.CreateCommonMethod();
        //数据库连接组
        private List<string> dataBaseID;
        /// <summary>
        /// The string constructor sets this to a new empty PubParasInfo. The PubParasInfo
        /// constructor keeps the caller's object instead.
        /// </summary>
        private WMS6.DataEntity.PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 空构造函数
        /// </summary>
        public StatementDetailBLL()
        {
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">当前登录仓库</param>
        public StatementDetailBLL(string currentWH)
        {
            // An empty warehouse reports C002 and leaves both dataBaseID and pubParasInfo unset.
            if (!string.IsNullOrEmpty(currentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(currentWH);                //对仓库分配数据库连接组
                if (this.dataBaseID == null)                                               			    // 分配结果为空则报错
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001");                     //错误信息
                }
                // Assigned even when dataBaseID came back null, so the object's UserID is whatever
                // a fresh PubParasInfo holds.
                this.pubParasInfo = new WMS6.DataEntity.PubParasInfo();
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 构造函数 所有取当前的参数
        /// </summary>
        /// <param name="PubParasInfo">当前参数</param>
        public StatementDetailBLL(WMS6.DataEntity.PubParasInfo tempPubParasInfo)
        {
            // A null argument fails here with NullReferenceException before any alert code is
            // reported.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);       //通过当前仓库分配对应的链接数据库组
                if (this.dataBaseID == null)
                {
                    WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);           //如果分配的链接数据库不存在，返回值为空，抛出异常
                }
                else
                {
                    pubParasInfo = new DataEntity.PubParasInfo();
                    this.pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                WMS6.Common.PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);                          //抛出异常
            }
        }

        /// <summary>
        /// 获取所有账单子表
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllStatementDetailInfo()
        {
            // Returns every detail row from the first database of the group as a DataSet.
            return statementDetailDA.GetAllStatementDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 查询账单子表明细 By Id
        /// </summary>
        /// <param name="statementId">账单Id</param>
        /// <param name="LineId">子表Id</param>
        /// <returns></returns>
        public WMS6.DataEntity.StatementDetailInfo GetStatementDetailInfoByID(string statementID, string LineID)
        {
            // Non-transactional lookup by statement ID and line ID, both passed as strings.
            WMS6.DataEntity.StatementDetailInfo statementDetailInfo = statementDetailDA.GetStatementDetailByID(statementID, LineID, dataBaseID[0]);
            return statementDetailInfo;
        }

        /// <summary>
        /// 插入账单子表
        /// </summary>
        /// <param name="statementDetailInfo">账单子表实体类</param>
        /// <returns></returns>
        public string InsertStatementDetail(WMS6.DataEntity.StatementDetailInfo obj)
        {
            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //声明数据库链接对象
            DbConnection conn = db.connection;                                  //获取数据库链接
            conn.Open();                                                       //打开数据库链接
            DbTransaction trans = conn.BeginTransaction();                      //声明数据库事务处理对象

            string iptResult = string.Empty;

            try
            {
                // A positive affected count sets the returned LineID and writes an Insert audit
                // with no old value. A count of zero still commits and returns an empty string.
                if (statementDetailDA.InsertStatementDetail(db, trans, obj, dataBaseID[0]) > 0)        //如果插入账单子表成功，那么保存审计日志
                {
                    iptResult = obj.LineID.ToString();

                    //插入审计日志
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<WMS6.DataEntity.StatementDetailInfo>(db, trans, null, obj,
                        WMS6.DataEntity.AuditAction.Insert, pubParasInfo.UserID, "STATEMENT_DETAIL", dataBaseID[0]);
                }
                // Committing here keeps the inserted row and its audit row together.
                trans.Commit();                                                 //事务执行成功
            }
            catch (Exception ex)
            {
                // The rollback discards both the row and the audit. The exception is logged and
                // not rethrown, so the caller receives an empty string.
                trans.Rollback();                                               //事务执行失败
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }

            return iptResult;
        }

        /// <summary>
        /// 修改账单子表
        /// </summary>
        /// <param name="statementDetailInfo">账单子表实体类</param>
        /// <returns></returns>
        public string UpdateStatementDetail(WMS6.DataEntity.StatementDetailInfo obj)
        {
            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //初始化数据库连接对象
            DbConnection conn = db.connection;                                  //获取数据库连接
            conn.Open();                                                       //打开数据库连接
            DbTransaction trans = conn.BeginTransaction();                      //初始化数据库事务处理对象
            string uptResult = string.Empty;

            try
            {
                // The pre-update row is fetched inside the transaction before the write. This
                // ordering is what lets the audit compare old against new.
                WMS6.DataEntity.StatementDetailInfo statementDetailInfoOld = statementDetailDA.GetStatementDetailByID(db, trans, obj.StatementID, obj.LineID.ToString(), dataBaseID[0]);
                if (statementDetailDA.UpdateStatementDetail(db, trans, obj, dataBaseID[0]) > 0)        //如果修改账单子表成功
                {
                    uptResult = obj.LineID.ToString();

                    //修改日志处理
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit pairs statementDetailInfoOld with the incoming obj under the table
                    // name STATEMENT_DETAIL.
                    auditDataBLL.InsertAuditData<WMS6.DataEntity.StatementDetailInfo>(db, trans, statementDetailInfoOld, obj, WMS6.DataEntity.AuditAction.Update, pubParasInfo.UserID, "STATEMENT_DETAIL", dataBaseID[0]);
                }
                trans.Commit();                                                 //事务提交成功
            }
            catch (Exception ex)
            {
                trans.Rollback();                                               //事务回滚
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }
            return uptResult;
        }

        /// <summary>
        /// 删除账单子表
        /// </summary>
        /// <param name="StatementID">账单ID</param>
        /// <param name="IDS">子表Ids(key_1,Key_2)</param>
        /// <returns></returns>
        public string DeleteStatementDetail(string StatementID, List<string> IDS)
        {
            // Collects "ID," per audited line. On success the last comma is removed before
            // returning.
            String delResult = String.Empty;
            try
            {
                List<WMS6.DataEntity.StatementDetailInfo> statementDetailInfoOldList = new List<WMS6.DataEntity.StatementDetailInfo>();
                WMS6.DataEntity.StatementDetailInfo statementDetailInfoOld = null;
                // Old records are read one per ID, in list order, so statementDetailInfoOldList[i]
                // matches IDS[i] when auditing.
                foreach (string item in IDS)
                {
                    statementDetailInfoOld = statementDetailDA.GetStatementDetailByID(StatementID, item, dataBaseID[0]);
                    statementDetailInfoOldList.Add(statementDetailInfoOld);
                }
                //删除日志
                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // A positive count from the multi-ID delete writes one Delete audit per requested
                // ID. A zero count returns the still-empty string from the end of the method.
                if (statementDetailDA.DeleteStatementDetail(StatementID, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<WMS6.DataEntity.StatementDetailInfo>(statementDetailInfoOldList[i], null,
                       WMS6.DataEntity.AuditAction.Delete, pubParasInfo.UserID, "STATEMENT_DETAIL", dataBaseID[0]);

                        // For IDs "1" and "2" this builds "1,2,", and the next line returns "1,2".
                        delResult = delResult + IDS[i] + ",";
                    }
                    return delResult.Substring(0, delResult.Length - 1);
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown. If it occurs after some IDs were appended,
                // the partial text keeps its trailing comma when returned below.
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);                 //日志处理
            }
            return delResult;
        }

        /// <summary>
        /// 修改账单子表已回收量和已回收金额
        /// </summary>
        /// <param name="obj">账单子表实体类</param>
        /// <returns></returns>
        public string UpdateStatementDetailReceived(WMS6.DataEntity.StatementDetailInfo obj)
        {
            WMS6.DBUtility.DataBase db = new WMS6.DBUtility.DataBase();      //初始化数据库连接对象
            DbConnection conn = db.connection;                                  //获取数据库连接
            conn.Open();                                                       //打开数据库连接
            DbTransaction trans = conn.BeginTransaction();                      //初始化数据库事务处理对象
            string updResult = string.Empty;

            try
            {
                // Only a positive affected count sets the returned LineID. This path writes no
                // audit record.
                if (statementDetailDA.UpdateStatementDetailReceived(obj, dataBaseID[0]) > 0)        //如果修改账单子表成功
                {
                    updResult = obj.LineID.ToString();
                }
                // The commit and the rollback act on the transaction opened above, on this
                // method's own connection.
                trans.Commit();                                                 //事务提交成功
            }
            catch (Exception ex)
            {
                trans.Rollback();                                               //事务回滚
                WMS6.Common.CommonErrorHandler.ErrorHandler(ex, WMS6.Common.LogType.WriteDB);              //日志处理
            }
            finally
            {
                conn.Close();                                                   //关闭数据库链接
            }

            return updResult;
        }
    }
}
