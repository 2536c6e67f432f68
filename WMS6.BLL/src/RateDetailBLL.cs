/*
 * Business-layer service for the detail lines of a rate, keyed by rate ID plus line ID.
 * Constructors resolve a database ID list from a warehouse code, and reads pass element 0 of it to
 * the static rate-detail data-access object. Insert, update and delete each run in their own
 * transaction. The insert and update first check the billing entity when one is given, and every
 * successful write also writes audit rows. Writes return the rate ID, or for delete the joined
 * line IDs, and an empty string when nothing was written or an error was caught. UpdateIsActive is
 * not supported.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.IDAL;

namespace WMS6.BLL
{
    /// <summary>
    /// RateDetailBLL类，处理Rate从表数据
    /// </summary>
    public class RateDetailBLL : IBaseInfoDetail
    {
        // IRateDetailDA：RateDetail的业务接口对象
        private static readonly IRateDetailDA rateDetailDA = DataAccess.CreateRateDetailDA();
        //commonMethod： 通用业务接口对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        //BillingEntityDA： RateDetail控制基础数据接口
        private static readonly IBillingEntityDA BillingEntityDA = DataAccess.CreateBillingEntityDA();
        //数据库连接ID
        private List<string> dataBaseID;
        /// <summary>
        /// Only the PubParasInfo constructor sets this, after a successful lookup. The write
        /// methods read user ID and language from it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 构造函数
        /// </summary>
        public RateDetailBLL()
        {
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH">获取数据库连接</param>
        public RateDetailBLL(string currentWH)
        {

            // An empty warehouse code leaves dataBaseID null, and every data method indexes
            // dataBaseID[0].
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
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo">公共参数对象</param>
        public RateDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo is read before any check, so a null argument throws here.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                this.dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The new instance is replaced at once, so the field holds the caller's
                    // object.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region 接口方法
        /// <summary>
        /// 取得明细的所有数据
        /// </summary>
        /// <returns>集合</returns>
        public DataSet GetAllDetailInfo()
        {
            return rateDetailDA.GetAllRateDetail(dataBaseID[0]);
        }

        /// <summary>
        /// 以主键得到明细信息实体
        /// </summary>
        /// <param name="mainID">主键</param>
        /// <param name="subID">主键</param>
        /// <param name="pk3">主键</param>
        /// <returns>实体</returns>
        public object GetDetailInfoByID(string mainID, string subID, string pk3)
        {
            // Only mainID and subID are used for the lookup; pk3 is ignored.
            RateDetailInfo rateDetailInfo = rateDetailDA.GetRateDetailByID(mainID, subID, dataBaseID[0]);
            return rateDetailInfo;
        }

        /// <summary>
        /// 插入明细信息
        /// </summary>
        /// <param name="obj">明细信息实体</param>
        /// <returns>RateID</returns>
        public string InsertDetail(object obj)
        {
            RateDetailInfo rateDetailInfo = obj as RateDetailInfo;
            string dataBaseId = dataBaseID[0];
            // 建立连接
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            // This stays empty unless the insert reports a positive row count.
            string rateID = string.Empty;
            try
            {
                // The billing entity is checked only when one is given. Here the alert is raised
                // when CheckBillingEntityIDUnique returns false.
                if (!string.IsNullOrEmpty(rateDetailInfo.BillingEntity))
                {
                    //检查billingEntity是否存在
                    if (!BillingEntityDA.CheckBillingEntityIDUnique(dataBase, tran, rateDetailInfo.BillingEntity, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string>() { rateDetailInfo.BillingEntity }); 
                    }
                }
                // UpdatedBy is copied from CreatedBy, and both dates are set from the local clock.
                rateDetailInfo.UpdatedBy = rateDetailInfo.CreatedBy;
                rateDetailInfo.CreatedDate = System.DateTime.Now;
                rateDetailInfo.UpdatedDate = System.DateTime.Now;
                if (rateDetailDA.InsertRateDetail(dataBase, tran, rateDetailInfo, dataBaseId) > 0)
                {
                    rateID = rateDetailInfo.RateID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit records obj, which is the same reference as rateDetailInfo after
                    // the as-cast.
                    auditDataBLL.InsertAuditData(dataBase, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "RATE_DETAIL", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            return rateID;
        }

        /// <summary>
        /// 更新明细信息
        /// </summary>
        /// <param name="obj">传入的明细的实体对象</param>
        /// <returns>RateID</returns>
        public string UpdateDetail(object obj)
        {
            RateDetailInfo rateDetailInfo = obj as RateDetailInfo;
            string dataBaseId = dataBaseID[0];
            // 建立连接
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            string rateID = string.Empty;
            try
            {
                // Update applies the same billing-entity check as insert, before reading the old
                // line.
                if (!string.IsNullOrEmpty(rateDetailInfo.BillingEntity))
                {
                    //检查billingEntity是否存在
                    if (!BillingEntityDA.CheckBillingEntityIDUnique(dataBase, tran, rateDetailInfo.BillingEntity, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2150_003", pubParasInfo.UserLanguage, new List<string>() { rateDetailInfo.BillingEntity });
                    }
                }
                // The old line is read by RateID and LineID (converted to a string) inside the
                // transaction, for the audit.
                RateDetailInfo rateDetailInfoTemp = rateDetailDA.GetRateDetailByID(dataBase, tran, rateDetailInfo.RateID, rateDetailInfo.LineID.ToString(), dataBaseID[0]);
                //更新
                if (rateDetailDA.UpdateRateDetail(dataBase, tran, rateDetailInfo, dataBaseId) > 0)
                {
                    // The rate ID is returned only when the update reports at least one affected
                    // row.
                    rateID = rateDetailInfo.RateID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData(dataBase, tran, rateDetailInfoTemp, obj, AuditAction.Update, pubParasInfo.UserID, "RATE_DETAIL", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            return rateID;
        }

        /// <summary>
        /// 以主键删明细信息
        /// </summary> 
        /// <param name="mainID">主键</param>
        /// <param name="subId">主键</param>
        /// <param name="pk3">主键</param>
        /// <returns>删除的明细ID</returns>
        public string DeleteDetail(List<string> mainID, List<string> subId, List<string> pk3)
        {
            // 建立连接
            DataBase dataBase = new DataBase();
            DbConnection dbConnection = dataBase.connection;
            dbConnection.Open();

            //开始事务
            DbTransaction tran = dbConnection.BeginTransaction();
            //定义返回rateId
            string rateId = string.Empty;
            try
            {
                List<RateDetailInfo> rateDetailInfoList = new List<RateDetailInfo>();
                RateDetailInfo rateDetailInfoTemp = null;
                //根据主键取得rateDetailInfo.
                foreach (var item in subId)
                {
                    // Every line is looked up under mainID[0]. Further mainID entries and pk3 are
                    // unused, so all subId values are treated as lines of one rate.
                    rateDetailInfoTemp = rateDetailDA.GetRateDetailByID(dataBase, tran, mainID[0], item, dataBaseID[0]);
                    rateDetailInfoList.Add(rateDetailInfoTemp);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();

                // One call deletes all listed lines of mainID[0]. Audits and the return string are
                // produced only if it reports affected rows, with one audit per subId entry.
                if (rateDetailDA.DeleteRateDetail(dataBase, tran, mainID[0], subId, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < subId.Count; i++)
                    {
                        auditDataBLL.InsertAuditData(dataBase, tran, rateDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "RATE_DETAIL", dataBaseID[0]);
                        rateId += subId[i] + ",";
                    }
                    // The trailing comma is removed, so subId ["1","2"] returns "1,2".
                    rateId = rateId.Substring(0, rateId.Length - 1);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                Common.CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                dbConnection.Close();
            }
            //返回明细ID集合
            return rateId;
        }
        #endregion

        /// <summary>
        /// 根据费率查询实体获取明细
        /// </summary>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            // RateID is the only filter. Its text is appended unchanged after the column name, and
            // an empty RateID sends an empty clause list.
            RateQueryEntity rateQueryEntity = obj as RateQueryEntity;
            List<string> whereStr = new List<string>();
            if (!string.IsNullOrEmpty(rateQueryEntity.RateID))
            {
                whereStr.Add(" RATE_ID " + rateQueryEntity.RateID);
            }
            return rateDetailDA.GetRateDetailByQueryList(whereStr, rateQueryEntity, dataBaseID[0]);
        }

        /// <summary>
        /// 获取一个费率的明细
        /// </summary>
        public List<object> GetDetailInfoListByID(string mainID, string subID)
        {
            // All lines of mainID are loaded; subID is not used.
            List<RateDetailInfo> rateDetailInfos = rateDetailDA.GetRateDetailByID(mainID, dataBaseID[0], pubParasInfo);
            // The method returns null, not an empty list, when the rate has no lines.
            List<object> detailInfos = null;
            if (rateDetailInfos != null && rateDetailInfos.Count > 0)
            {
                detailInfos = new List<object>();
                for (int i = 0; i < rateDetailInfos.Count; i++)
                {
                    detailInfos.Add(rateDetailInfos[i]);
                }
            }
            return detailInfos;
        }

        /// <summary>
        /// Any call throws NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
