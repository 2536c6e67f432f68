/*
 * Maintains billing service records through the IBaseInfo members. These take and return plain
 * objects, which are cast to BillingServiceInfo or BillingServiceQueryEntity. Reads go straight to
 * the IBillingServiceDA implementation. Insert, Update and Delete each run in their own connection
 * and transaction, write an audit entry for table BILLING_SERVICE within it and commit; on any
 * exception they roll back and log. Every call uses the first database ID resolved by the
 * warehouse constructors, and the writes read the user ID from pubParasInfo, which only the
 * PubParasInfo constructor sets.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using System.Data;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// 账单服务维护BLL 账单服务维护静态类的业务逻辑类
    /// </summary>
    public class BillingServiceBLL : IBaseInfo
    {
        //获取实例化BillingServiceDA对象
        private static readonly IBillingServiceDA BillingServiceDA = DataAccess.CreateBillingServiceDA();
        //获取实例化CommonMethodDA对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        //得到仓库的连接字符串
        private List<string> dataBaseID;
        //声明PubParasInfo
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public BillingServiceBLL()
        {

        }

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public BillingServiceBLL(string currentWH)
        {
            // An empty warehouse leaves dataBaseID null, and every method below indexes it. This
            // constructor never fills pubParasInfo, so it does not support Insert, Update or
            // Delete.
            if (!string.IsNullOrEmpty(currentWH))
            {
                //得到仓库的连接字符串
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                //数据库连接错误
                if (dataBaseID == null) { PublicMethod.GetInstance().ShowAlertMessage("C001"); }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }


        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public BillingServiceBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null. Its CurrentWH selects the database, and the
            // object is kept only when that lookup returns a list.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //得到仓库的连接字符串
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //数据库连接错误
                if (dataBaseID == null) { PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage); }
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

        /// <summary>
        /// 获取所有记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetAllInfo()
        {
            return BillingServiceDA.GetAllBillingService(dataBaseID[0]);
        }

        /// <summary>
        /// 通过查询实体获取记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The as cast yields null for any other type, and the IsNullOrEmpty checks then
            // dereference it, so obj must be a BillingServiceQueryEntity.
            BillingServiceQueryEntity billingServiceQuery = obj as BillingServiceQueryEntity;
            List<string> conList = new List<string>();

            // Each condition is the column name followed by the raw value, so the value holds its
            // own operator. A field left empty adds no condition.
            if (!string.IsNullOrEmpty(billingServiceQuery.BillingServiceID))
            {
                conList.Add(" Billing_Service_ID " + billingServiceQuery.BillingServiceID);
            }
            if (!string.IsNullOrEmpty(billingServiceQuery.IsActive))
            {
                conList.Add(" IS_ACTIVE " + billingServiceQuery.IsActive);
            }

            DataSet ds = BillingServiceDA.GetBillingServiceByQueryList(conList, billingServiceQuery, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 通过ID查询账单服务
        /// </summary>
        /// <param name="id">账单服务ID</param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // The BillingServiceInfo is returned typed as object so that the method fits
            // IBaseInfo.
            BillingServiceInfo billingServiceInfo = BillingServiceDA.GetBillingServiceByID(id, dataBaseID[0]);
            return billingServiceInfo;
        }

        /// <summary>
        /// 插入账单服务
        /// </summary>
        /// <param name="obj">账单服务实体对象</param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            BillingServiceInfo billingServiceInfo = obj as BillingServiceInfo;
            // From here on, this local string shadows the list field; this.dataBaseID[0] further
            // down reaches the same value through the field.
            string dataBaseID = this.dataBaseID[0];
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            // Set only once the insert reports rows; otherwise the method returns an empty string.
            string strBillID = string.Empty;
            try
            {
                // A caller-supplied ID is kept. Only an empty one is replaced with the next number
                // from GenNextNumStr for BILLING_SERVICE, which runs on the same transaction as
                // the insert.
                if (string.IsNullOrEmpty(billingServiceInfo.BillingServiceID))
                {
                    //生成账单服务ID
                    billingServiceInfo.BillingServiceID = commonMethod.GenNextNumStr(db, trans, "BILLING_SERVICE", dataBaseID);
                }
                //账单服务创建修改赋值
                billingServiceInfo.UpdatedBy = billingServiceInfo.CreatedBy;
                billingServiceInfo.CreatedDate = System.DateTime.Now;
                billingServiceInfo.UpdatedDate = System.DateTime.Now;

                //插入账单服务
                if (BillingServiceDA.InsertBillingService(db, trans, billingServiceInfo, dataBaseID) > 0)
                {
                    // The cast keeps the same reference, so obj, which goes to the audit entry
                    // below, already carries the generated ID and timestamps.
                    strBillID = billingServiceInfo.BillingServiceID;
                    //插入审计表
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    aduitBLL.InsertAuditData<Object>(db, trans, null, obj, AuditAction.Insert, pubParasInfo.UserID, "BILLING_SERVICE", this.dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                cnn.Close();
            }
            return strBillID;
        }

        /// <summary>
        /// 修改账单服务
        /// </summary>
        /// <param name="obj">账单服务实体对象</param>
        /// <returns></returns>
        public string Update(object obj)
        {
            BillingServiceInfo billingServiceInfo = obj as BillingServiceInfo;
            string dataBaseID = this.dataBaseID[0];
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            string strBillID = string.Empty;
            // The old record is read on the same transaction before the update, so the audit entry
            // gets both versions.
            try
            {
                //获取修改之前的账单服务
                BillingServiceInfo oldBillingService = BillingServiceDA.GetBillingServiceByID(db, trans, billingServiceInfo.BillingServiceID, dataBaseID);

                // UpdatedDate and UpdatedBy are not stamped on this path, so the entity is written
                // with whatever values the caller set.
                if (BillingServiceDA.UpdateBillingService(db, trans, billingServiceInfo, dataBaseID) > 0)
                {
                    strBillID = billingServiceInfo.BillingServiceID;
                    //插入审计表
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    aduitBLL.InsertAuditData<Object>(db, trans, oldBillingService, obj, AuditAction.Update, pubParasInfo.UserID, "BILLING_SERVICE", this.dataBaseID[0]);
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                cnn.Close();
            }
            return strBillID;
        }

        /// <summary>
        /// 批量删除账单服务
        /// </summary>
        /// <param name="IDS">账单服务ID List集合</param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            string strBillID = string.Empty;
            try
            {
                // One old record is read per ID, in order, so oldBillList[i] matches IDS[i] in the
                // audit loop.
                List<BillingServiceInfo> oldBillList = new List<BillingServiceInfo>();
                BillingServiceInfo billingService = null;
                foreach (string ID in IDS)
                {
                    billingService = BillingServiceDA.GetBillingServiceByID(db, trans, ID, this.dataBaseID[0]);
                    oldBillList.Add(billingService);
                }

                AuditDataBLL aduitBLL = new AuditDataBLL();
                // The whole list goes to a single delete. Audit entries and the ID string are
                // built only when that delete reports rows.
                if (BillingServiceDA.DeleteBillingService(db, trans, IDS, this.dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        aduitBLL.InsertAuditData<BillingServiceInfo>(db, trans, oldBillList[i], null, AuditAction.Delete, pubParasInfo.UserID, "BILLING_SERVICE", this.dataBaseID[0]);
                        // For IDs A and B this builds "A,B,"; the Substring after the loop then
                        // drops the final comma, giving "A,B". The trim expects at least one ID in
                        // IDS.
                        strBillID = strBillID + IDS[i] + ",";
                    }
                    strBillID = strBillID.Substring(0, strBillID.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                cnn.Close();
            }
            return strBillID;
        }
    }
}
