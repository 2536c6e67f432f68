/*
 * Business logic for allocation rules keyed by owner ID, customer ID and sequence number. Reads
 * pass straight to the IApportionRuleDA implementation. Insert, Update and Delete each open their
 * own connection and transaction, make the change, write an audit entry for table APPORTION_RULE
 * and commit; on any exception they roll back and log instead. Every data call uses the first
 * entry of dataBaseID, which the warehouse constructors fill through commonMethod.GetDataBaseID.
 * The write methods also read pubParasInfo.UserID, which only the PubParasInfo constructor sets.
 * Writes return the affected keys as one string, or an empty string when nothing was written.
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
    /// 分配规则BLL 分配规则静态类的业务逻辑类
    /// </summary>
    public class ApportionRuleBLL
    {
        //获取实例化ApportionRuleDA对象
        private static readonly IApportionRuleDA ApportionRuleDA = DataAccess.CreateApportionRuleDA();
        //获取实例化CommonMethodDA对象
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        //得到仓库的连接字符串
        private List<string> dataBaseID;
        //声明PubParasInfo
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public ApportionRuleBLL()
        {

        }

        /// <summary>
        /// 业务逻辑类构造函数
        /// </summary>
        public ApportionRuleBLL(string currentWH)
        {
            // Without a warehouse, dataBaseID stays null and this instance can run none of the
            // methods below, since each of them reads dataBaseID[0]. This constructor never sets
            // pubParasInfo, so the write methods need an instance built from PubParasInfo.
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
        public ApportionRuleBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must not be null, because CurrentWH is read from it before any
            // check. pubParasInfo is stored only when the database lookup returns a list, so after
            // either alert both fields stay null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                //得到仓库的连接字符串
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                //数据库连接错误
                if (dataBaseID == null) { PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage); }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The field now holds the caller's own object rather than a copy, so later
                    // changes to it, such as UserID, are what the audit calls see.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetAllInfo()
        {
            return ApportionRuleDA.GetAllApportionRule(dataBaseID[0]);
        }

        /// <summary>
        /// 通过查询实体获取记录集
        /// </summary>
        /// <returns>记录集</returns>
        public DataSet GetInfoByQueryEntity(ApportionRuleQueryEntity apportionRuleQuery)
        {
            // Each condition is a column name followed directly by the raw query value, so the
            // value must carry its own operator and operand. For example, an OwnerID of "= 'W01'"
            // gives " OWNER_ID = 'W01'". Empty or null fields add no condition, and with all of
            // them empty the list stays empty. How the list is joined into a query is up to
            // GetApportionRuleByQueryList, which also receives the whole entity.
            List<string> conList = new List<string>();

            //货主ID
            if (!string.IsNullOrEmpty(apportionRuleQuery.OwnerID))
            {
                conList.Add(" OWNER_ID " + apportionRuleQuery.OwnerID);
            }
            //客户ID
            if (!string.IsNullOrEmpty(apportionRuleQuery.CustomerID))
            {
                conList.Add(" CUSTOMER_ID " + apportionRuleQuery.CustomerID);
            }
            //序列号
            if (!string.IsNullOrEmpty(apportionRuleQuery.SeqNo))
            {
                conList.Add(" SEQ_NO " + apportionRuleQuery.SeqNo);
            }
            //出货允许超量
            if (!string.IsNullOrEmpty(apportionRuleQuery.AllowOverShipment))
            {
                conList.Add(" ALLOW_OVER_SHIPMENT " + apportionRuleQuery.AllowOverShipment);
            }

            //最大许可超量
            if (!string.IsNullOrEmpty(apportionRuleQuery.MaximumPerOver))
            {
                conList.Add(" MAXIMUM_PER_OVER " + apportionRuleQuery.MaximumPerOver);
            }

            DataSet ds = ApportionRuleDA.GetApportionRuleByQueryList(conList, apportionRuleQuery,this.dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 通过ID查询
        /// </summary>
        /// <param name="OwnerID">货主ID</param>
        /// <param name="CustomerID">客户ID</param>
        /// <param name="SeqNO">序列号</param>
        /// <returns>分配规则实体对象</returns>
        public ApportionRuleInfo GetInfoByID(string OwnerID, string CustomerID, string SeqNO)
        {
           
            // SeqNO arrives here as a string, whereas Update converts the entity's SeqNo with
            // ToString for the same kind of lookup.
            ApportionRuleInfo apportionRuleInfo = ApportionRuleDA.GetApportionRuleByID(OwnerID, CustomerID, SeqNO, dataBaseID[0]);
            return apportionRuleInfo;
        }

        /// <summary>
        /// 通过ID查询
        /// </summary>
        /// <param name="OwnerID">货主ID</param>
        /// <returns>分配规则实体List对象</returns>
        public List<ApportionRuleInfo> GetInfoListByID(string OwnerID)
        {
            List<ApportionRuleInfo> apportionRuleInfo = ApportionRuleDA.GetApportionRuleListByID(OwnerID, dataBaseID[0]);
            return apportionRuleInfo;
        }

        /// <summary>
        /// 插入分配规则
        /// </summary>
        /// <param name="apportionRuleInfo">分配规则实体对象</param>
        /// <returns></returns>
        public string Insert(ApportionRuleInfo apportionRuleInfo)
        {
            // Stays empty unless the insert reports at least one row, so an empty result tells the
            // caller nothing was written.
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            // Whatever happens, the connection opened above is closed in finally. The transaction
            // is committed at the end of try, or rolled back if any step throws.
            try
            {
                //分配规则实体赋值操作
                if (apportionRuleInfo != null)
                {
                    // The creating user also becomes the updating user, and both dates come from
                    // the local clock, read once each.
                    apportionRuleInfo.UpdatedBy = apportionRuleInfo.CreatedBy;
                    apportionRuleInfo.CreatedDate = System.DateTime.Now;
                    apportionRuleInfo.UpdatedDate = System.DateTime.Now;
                }
                //操作
                if (ApportionRuleDA.InsertApportionRule(db, trans, apportionRuleInfo, this.dataBaseID) > 0)
                {
                    //审计追踪
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    // The audit entry has no old value and the inserted entity as its new value.
                    // It is written only after the insert reports rows.
                    aduitBLL.InsertAuditData<ApportionRuleInfo>(null, apportionRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "APPORTION_RULE", this.dataBaseID[0]);
                    // The key string joins the three key parts with no separator; for example,
                    // owner O1, customer C1 and sequence 3 give "O1C13".
                    strOwner = apportionRuleInfo.OwnerID.ToString() + apportionRuleInfo.CustomerID.ToString() + apportionRuleInfo.SeqNo.ToString();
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
            return strOwner;
        }


        /// <summary>
        /// 更新分配规则
        /// </summary>
        /// <param name="apportionRuleInfo">分配规则实体对象</param>
        /// <returns></returns>
        public string Update(ApportionRuleInfo apportionRuleInfo)
        {
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            try
            {
                 apportionRuleInfo.UpdatedDate = System.DateTime.Now;
                 // The update stamp is taken from the session, so this line needs pubParasInfo to
                 // have been set by the PubParasInfo constructor.
                 apportionRuleInfo.UpdatedBy = pubParasInfo.UserID;
                //取得修改之前的记录
                ApportionRuleInfo oldApportionRuleInfo = ApportionRuleDA.GetApportionRuleByID(
                    db, trans, apportionRuleInfo.OwnerID, apportionRuleInfo.CustomerID, apportionRuleInfo.SeqNo.ToString(), dataBaseID[0]);
                //操作
                if (ApportionRuleDA.UpdateApportionRule(db, trans, apportionRuleInfo, this.dataBaseID) > 0)
                {
                    // The old record was read on the same transaction before the update, so this
                    // audit entry pairs the previous values with the new ones.
                    AuditDataBLL aduitBLL = new AuditDataBLL();
                    //审计追踪
                    aduitBLL.InsertAuditData<ApportionRuleInfo>( oldApportionRuleInfo, apportionRuleInfo, AuditAction.Update, pubParasInfo.UserID, "APPORTION_RULE", this.dataBaseID[0]);
                    // Same key format as Insert: the owner, customer and sequence values joined
                    // with no separator.
                    strOwner = apportionRuleInfo.OwnerID.ToString() + apportionRuleInfo.CustomerID.ToString() + apportionRuleInfo.SeqNo.ToString();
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
            return strOwner;
        }

        /// <summary>
        /// 批量删除分配规则
        /// </summary>
        /// <param name="OwnerIDs">货主ID List集合</param>
        /// <param name="CustomerIDs">客户ID List集合</param>
        /// <param name="SeqNo">序列号 List集合</param>
        /// <returns></returns>
        public string Delete(List<string> OwnerIDs, List<string> CustomerIDs, List<string> SeqNo)
        {
            string strOwner = string.Empty;
            //数据库连接对象
            DataBase db = new DataBase();
            DbConnection cnn = db.connection;
            //数据库连接打开
            cnn.Open();
            //开启事务
            DbTransaction trans = cnn.BeginTransaction();
            try
            {
                // Old records are read one by one before the delete, because they can no longer be
                // read afterwards. The three lists are indexed in parallel up to OwnerIDs.Count,
                // so CustomerIDs and SeqNo need at least that many items.
                List<ApportionRuleInfo> oldApportionRuleInfoList = new List<ApportionRuleInfo>();
                ApportionRuleInfo apportionRuleInfo = null;
                for (int i = 0; i < OwnerIDs.Count; i++)
                {
                    apportionRuleInfo = ApportionRuleDA.GetApportionRuleByID(db, trans, OwnerIDs[i],
                        CustomerIDs[i], SeqNo[i], dataBaseID[0]);
                    oldApportionRuleInfoList.Add(apportionRuleInfo);
                }

                AuditDataBLL aduitBLL = new AuditDataBLL();
                // All keys go to one delete call. Audit entries and the result string are produced
                // only when that call reports at least one row.
                if (ApportionRuleDA.DeleteApportionRule(db, trans, OwnerIDs, CustomerIDs, SeqNo, this.dataBaseID) > 0)
                {
                    for (int i = 0; i < oldApportionRuleInfoList.Count; i++)
                    {
                        aduitBLL.InsertAuditData<ApportionRuleInfo>(db, trans, oldApportionRuleInfoList[i], null,
                            AuditAction.Delete, pubParasInfo.UserID, "APPORTION_RULE", this.dataBaseID[0]);
                        // Each key is followed by a comma. For example, (O1,C1,1) and (O2,C2,2)
                        // build "O1C11,O2C22,", which the check after the try block trims to
                        // "O1C11,O2C22".
                        strOwner = strOwner + oldApportionRuleInfoList[i].OwnerID.ToString() + oldApportionRuleInfoList[i].CustomerID.ToString() + oldApportionRuleInfoList[i].SeqNo.ToString() + ",";
                    }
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

            // Trimming only when something was appended keeps Substring from being called with a
            // length of -1 on an empty string.
            if (strOwner.Length > 0)
            {
                return strOwner.Substring(0, strOwner.Length - 1 );
            }
            else
            {
                return "";
            }
        }
    }
}
