/*
 * Provides the business-logic layer for billing credences, turning caller query entities and
 * printed lists into calls on the billing credence data-access object. A constructor resolves the
 * current warehouse to a list of database IDs, and every method indexes its first entry, so
 * objects must be built with a warehouse that resolves. The two query methods build lists of SQL
 * condition fragments from the query entity and pass them on with the entity. The print update
 * re-finds each printed item's rows inside one transaction, stamps them, and commits only if the
 * updated amounts add up to the printed ones.
 */
using System;
using System.Collections.Generic;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.Common;
using System.Data;
using WMS6.QueryEntity;
using WMS6.IDAL;
using System.Data.Common;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// 账单凭证业务逻辑类BillingCredenceBLL
    /// </summary>
    public class BillingCredenceBLL
    {
        /// <summary>
        /// 账单凭证数据操作实例
        /// </summary>
        private static readonly IBillingCredenceDA billingCredenceDA = DataAccess.CreateBillingCredenceDA();

        /// <summary>
        /// 公共数据操作实例
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

       /// <summary>
        /// 数据库集合
       /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// 公共参数实体
        /// </summary>
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// 当前仓库名称
        /// </summary>
        string strCurrentWhName = "";

        /// <summary>
        /// 构造函数
        /// </summary>
        public BillingCredenceBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">currentWH</param>
        public BillingCredenceBLL(string currentWH)
        {
            // The name is stored even when empty, before it is validated.
            strCurrentWhName = currentWH;

            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result shows alert C001 but still completes construction, leaving
                // dataBaseID null.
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数实体</param>
        public BillingCredenceBLL(PubParasInfo tempPubParasInfo)
        {
            // Reads tempPubParasInfo.CurrentWH directly, so a null parameter entity fails here,
            // before any alert.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The parameter entity is kept only when a database list was found; otherwise
                    // pubParasInfo stays null, and the print update, which reads
                    // pubParasInfo.UserID, needs it set.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region GetAllInfo   获取所有账单凭证
        /// <summary>
        /// 获取所有账单凭证
        /// </summary>
        /// <returns>DataSet</returns>
        public DataSet GetAllInfo()
        {
            return billingCredenceDA.GetAllBillingCredence(dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region GetBillingCredenceByQueryList 根据查询条件获取账单创建信息
        /// <summary>
        /// 根据查询条件获取账单创建信息
        /// </summary>
        /// <param name="billingCredenceQueryEntity">账单创建查询实体类</param>
        /// <returns>DataSet</returns>
        public DataSet GetBillingCredenceByQueryList(BillingCredenceQueryEntity billingCredenceQueryEntity)
        {
            BillingCredenceQueryEntity QueryEntity = billingCredenceQueryEntity;
            //查询条件
            List<string> sqlParamList = new List<string>();

            if (!string.IsNullOrEmpty(QueryEntity.DocID))
            {
                // Each value is appended right after the column name with nothing in between, so
                // the query entity value must already carry its comparison operator and operand.
                sqlParamList.Add(" BC.DOC_ID " + QueryEntity.DocID);
            }

            if (!string.IsNullOrEmpty(QueryEntity.DocType))
            {
                sqlParamList.Add(" BC.DOC_TYPE " + QueryEntity.DocType);
            }

            if (!string.IsNullOrEmpty(QueryEntity.DueFromTo))
            {
                sqlParamList.Add(" BC.DUE_FROM_TO " + QueryEntity.DueFromTo);
            }

            if (!string.IsNullOrEmpty(QueryEntity.BillingObject))
            {
                sqlParamList.Add(" BC.BILLING_OBJECT " + QueryEntity.BillingObject);
            }

            if (!string.IsNullOrEmpty(QueryEntity.BillingObjectID))
            {
                sqlParamList.Add(" BC.BILLING_OBJECT_ID " + QueryEntity.BillingObjectID);
            }

            if (!string.IsNullOrEmpty(QueryEntity.CredenceType))
            {
                sqlParamList.Add(" BC.CREDENCE_TYPE " + QueryEntity.CredenceType);
            }

            if (!string.IsNullOrEmpty(QueryEntity.CreatedDate))
            {
                // CreatedDate holds a whole condition with the placeholder @CreatedDate@ standing
                // for the column, e.g. "@CreatedDate@ >= X" becomes "BC.CREATED_DATE >= X".
                sqlParamList.Add(QueryEntity.CreatedDate.Replace("@CreatedDate@", "BC.CREATED_DATE"));
            }
            if (!string.IsNullOrEmpty(QueryEntity.IsStatement))
            {
                // ISNULL maps a NULL flag to an empty string, so a condition on '' also matches
                // rows whose flag was never set.
                sqlParamList.Add(" ISNULL(BC.IS_STATEMENT,'') " + QueryEntity.IsStatement);
            }
            // Fragments are handed over as a list; how they are joined into a WHERE clause is up
            // to the data-access call, which also receives the whole query entity.
            DataSet dst = billingCredenceDA.GetBillingCredenceByQueryList(sqlParamList, QueryEntity, dataBaseID[0], pubParasInfo);

            return dst;
        }
        #endregion

        #region GetBillingCredenceGroupByQueryList 根据查询条件获取账单创建信息(按汇总方式)
        /// <summary>
        /// 根据查询条件获取账单创建信息(按汇总方式)
        /// </summary>
        /// <param name="billingCredenceQueryEntity">账单创建查询实体类</param>
        /// <returns>DataSet</returns>
        public DataSet GetBillingCredenceGroupByQueryList(BillingCredenceQueryEntity billingCredenceQueryEntity)
        {
            BillingCredenceQueryEntity QueryEntity = billingCredenceQueryEntity;
            //查询条件
            List<string> sqlParamList = new List<string>();

            // Same filters as GetBillingCredenceByQueryList except that DocType is not applied
            // here.
            if (!string.IsNullOrEmpty(QueryEntity.DocID))
            {
                sqlParamList.Add(" BC.DOC_ID " + QueryEntity.DocID);
            }

            if (!string.IsNullOrEmpty(QueryEntity.DueFromTo))
            {
                sqlParamList.Add(" BC.DUE_FROM_TO " + QueryEntity.DueFromTo);
            }

            if (!string.IsNullOrEmpty(QueryEntity.BillingObject))
            {
                sqlParamList.Add(" BC.BILLING_OBJECT " + QueryEntity.BillingObject);
            }

            if (!string.IsNullOrEmpty(QueryEntity.BillingObjectID))
            {
                sqlParamList.Add(" BC.BILLING_OBJECT_ID " + QueryEntity.BillingObjectID);
            }

            if (!string.IsNullOrEmpty(QueryEntity.CredenceType))
            {
                sqlParamList.Add(" BC.CREDENCE_TYPE " + QueryEntity.CredenceType);
            }

            if (!string.IsNullOrEmpty(QueryEntity.CreatedDate))
            {
                sqlParamList.Add(QueryEntity.CreatedDate.Replace("@CreatedDate@", "BC.CREATED_DATE"));
            }
            if (!string.IsNullOrEmpty(QueryEntity.IsStatement))
            {
                sqlParamList.Add(" ISNULL(BC.IS_STATEMENT,'') " + QueryEntity.IsStatement);
            }
            // Same fragments as the detail query, but sent to the grouped data-access query.
            DataSet dst = billingCredenceDA.GetBillingCredenceGroupByQueryList(sqlParamList, QueryEntity, dataBaseID[0], pubParasInfo);

            return dst;
        }
        #endregion

        #region GetBillingCredenceByStatementID  根据结算单号获取账单创建信息
        /// <summary>
        /// 根据结算单号获取账单创建信息
        /// </summary>
        /// <param name="statementID">结算单号</param>
        /// <returns></returns>
        public DataSet GetBillingCredenceByStatementID(string statementID)
        {
            // The statement ID is passed through unchanged; no empty check is made here.
            DataSet dst = billingCredenceDA.GetBillingCredenceByStatementID(statementID,dataBaseID[0], pubParasInfo);
            return dst;
        }
        #endregion

        #region UpdateBillingCredencePrintDate  修改账单凭证的打印标志
        /// <summary>
        /// 修改账单凭证的打印标志
        /// </summary>
        /// <param name="billingCredenceInfos">打印的账单凭证集合</param>
        /// <returns></returns>
        public string UpdateBillingCredencePrintDate(List<BillingCredenceInfo> billingCredenceInfos)
        {
            // count sums the values returned by each UpdateBillingCredenceByPrint call and becomes
            // the method's return value.
            int count = 0;
            string sqlParam = string.Empty;
            decimal totalQueryAmount = 0;
            decimal totalAmount = 0;

            // Taken once, so every row stamped in this call gets the same printed date.
            DateTime printDate = System.DateTime.Now;

            DataBase dbhelper = new DataBase();
            DbConnection conn = dbhelper.connection;
            // The connection and transaction are opened here and passed to every data-access call
            // below, so all lookups and updates commit or roll back together.
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {

                for (int index = 0; index < billingCredenceInfos.Count; index++)//循环查到的列表数据
                {
                    // Sums the amounts the caller printed, to be checked against the amounts
                    // actually updated.
                    totalQueryAmount = totalQueryAmount + billingCredenceInfos[index].BillingAmount;
                    // The WHERE 1 = 1 start lets each optional filter be added with a leading AND.
                    sqlParam = " WHERE 1= 1  ";
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].CredenceType))
                    {
                        // The item's CredenceType is compared against the two columns joined, so
                        // it must hold credence type followed by doc type; single quotes are
                        // doubled so the value stays inside its string literal.
                        sqlParam = sqlParam + " AND BC.CREDENCE_TYPE + BC.DOC_TYPE = '" + billingCredenceInfos[index].CredenceType.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].DocID))
                    {
                        sqlParam = sqlParam + " AND BC.DOC_ID = '" + billingCredenceInfos[index].DocID.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].DueFromTo))
                    {
                        sqlParam = sqlParam + " AND BC.DUE_FROM_TO = '" + billingCredenceInfos[index].DueFromTo.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].CostType))
                    {
                        sqlParam = sqlParam + " AND BC.COST_TYPE = '" + billingCredenceInfos[index].CostType.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].ChargeUnit))
                    {
                        sqlParam = sqlParam + " AND BC.CHARGE_UNIT = '" + billingCredenceInfos[index].ChargeUnit.Replace("'", "''") + "'";
                    }
                    if (!string.IsNullOrEmpty(billingCredenceInfos[index].Remark))
                    {
                        sqlParam = sqlParam + " AND BC.REMARK = '" + billingCredenceInfos[index].Remark.Replace("'", "''") + "'";
                    }

                        // FixedRate is always added, even when the other fields are empty, and is
                        // compared as a quoted string.
                        sqlParam = sqlParam + " AND BC.FIXED_RATE = '" + billingCredenceInfos[index].FixedRate + "'";
                    List<BillingCredenceInfo> billingCredenceInfosList = billingCredenceDA.GetBillingCredenceListByWhere(dbhelper, tran, sqlParam, dataBaseID[0], pubParasInfo);

                    if (billingCredenceInfosList != null && billingCredenceInfosList.Count > 0)
                    {
                        for (int inde = 0; inde < billingCredenceInfosList.Count; inde++)
                        {
                            // Each matched row is reloaded by its ID within the same transaction
                            // before being stamped and saved.
                            BillingCredenceInfo billingCredenceInfo = billingCredenceDA.GetBillingCredenceByID(dbhelper, tran, billingCredenceInfosList[inde].BillingCredenceID, dataBaseID[0], pubParasInfo);
                            if (billingCredenceInfo != null)
                            {
                                billingCredenceInfo.PrintedDate = printDate;
                                billingCredenceInfo.UpdatedBy  = pubParasInfo.UserID;
                                billingCredenceInfo.UpdatedDate = System.DateTime.Now;

                                // Unlike the lookups, the update receives the whole dataBaseID
                                // list.
                                count = count + billingCredenceDA.UpdateBillingCredenceByPrint(dbhelper, tran, billingCredenceInfo, dataBaseID);
                                // Adds the reloaded row's amount; one printed item can match
                                // several rows, all of them counted.
                                totalAmount = totalAmount + billingCredenceInfo.BillingAmount;
                            }

                        }

                    }

                }
                // Example: items of 100 and 50 give a query total of 150; if the 50 item's filter
                // matched two rows of 50, the updated total is 200, so this throws and the catch
                // rolls everything back.
                if (totalAmount != totalQueryAmount)
                {
                    throw new Exception("打印与查询金额数据不一致，打印标志更改失败");
                }
                tran.Commit();

            }
            catch (Exception ex)
            {
                // Any failure in the loop, including the amount mismatch, undoes all updates made
                // in this call.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.SERVICE);
            }
            finally
            {
                // Runs on both success and failure so the connection opened above is always
                // released.
                conn.Close();
            }
            // Returns the summed update count as text, or an empty string when it is zero.
            if (count > 0)
            {
                return count.ToString();
            }
            else
            {
                return "";
            }

        }
        #endregion


    }
}
