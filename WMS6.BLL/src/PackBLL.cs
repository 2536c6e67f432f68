/*
 * Handles the business rules for pack records. Each instance turns the current warehouse into a
 * list of database IDs once, in its constructor. Reads pass the first of those IDs to the shared
 * pack data-access object. Inserts and updates set the audit fields, call the data layer, and when
 * it reports at least one affected row they write an audit entry through AuditDataBLL, using the
 * user ID held in pubParasInfo. Exceptions are logged as warnings and the method returns an empty
 * string, so callers test the result instead of catching.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DBUtility;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using System.Transactions;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    public class PackBLL : IBaseInfo
    {
        /// <summary>
        /// Static, so every instance shares the data-access objects the factory creates once for
        /// the process.
        /// </summary>
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Filled by GetDataBaseID in the constructors. Index 0 is passed to every read and audit
        /// call, while inserts, updates and deletes receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Session values such as UserID and UserLanguage. Only the PubParasInfo constructor sets
        /// them, and only after a database ID list was found.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
 
        #region 构造函数

        /// <summary>
        /// Leaves dataBaseID null, so the data methods need one of the other constructors.
        /// </summary>
        public PackBLL()
        { }

        public PackBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null list means the warehouse has no database login ID configured, which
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
        public PackBLL(PubParasInfo tempPubParasInfo)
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
                    // The second assignment replaces the new object, so the field refers to the
                    // caller's own instance and sees any later changes the caller makes to it.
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

        #region IPackBLL 成员
        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns>返回查询的数据集</returns>
        public DataSet GetAllInfo()
        {
           // Reads every pack from the database named by the first resolved ID.
           return packDA.GetAllPack(dataBaseID[0]);
        }
        /// <summary>
        /// 通过实体类型进行信息查询
        /// </summary>
        /// <param name="obj">实体类</param>
        /// <returns>返回查询的数据集</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Each condition is a column name with the entity's raw value appended. No operator is
            // added here, so the text after the column name comes straight from the query entity;
            // for example an IsActive of "= 'Y'" becomes " IS_ACTIVE = 'Y'". Empty or null fields
            // add nothing, so an empty entity produces an empty list.
            PackQueryEntity entity = obj as PackQueryEntity;
            List<string> whereList = new List<string>();

            if (!string.IsNullOrEmpty(entity.IsActive))
            {
                whereList.Add(" IS_ACTIVE "+ entity.IsActive);
            }
            if (!string.IsNullOrEmpty(entity.PackID))
            {
                whereList.Add(" PACK_ID "+ entity.PackID);
            }
            //描述
            if (!string.IsNullOrEmpty(entity.Description))
            {
                whereList.Add(" DESCRIPTION "+ entity.Description);
            }

            // The entity is passed along with the conditions list.
            DataSet ds = packDA.GetPackByQueryList(whereList, entity, dataBaseID[0]);
            return ds;
        }
        /// <summary>
        /// 通过包装ID获得对应的实体对象
        /// </summary>
        /// <param name="packID">包装ID</param>
        /// <returns>对象实体</returns>
        public object GetInfoByID(string packID)
        {
            return packDA.GetPackByID(packID,dataBaseID[0]);
        }
        /// <summary>
        /// 插入信息
        /// </summary>
        /// <param name="obj">实体类对象</param>
        /// <returns>返回插入成功的packID</returns>
        public string Insert(object obj)
        {
            // Stays empty unless the insert reports an affected row, so an empty return means
            // nothing was written or an error was logged.
            string result = string.Empty;
            try
            {
                PackInfo entity = obj as PackInfo;
                //验证PackID是否已经存在
                if (packDA.CheckPackIDUnique(entity.PackID,dataBaseID[0]))
                {
                    // Raised when CheckPackIDUnique returns true, meaning the ID is already
                    // present; the ID is passed as the message parameter.
                    PublicMethod.GetInstance().ShowAlertMessage("F2220_001",pubParasInfo.UserLanguage,new List<string>(){entity.PackID});       //新建包装代码规则时，包装ID已经存在!
                }

                // A new record takes its updater from its creator, and both timestamps come from
                // the local clock.
                entity.UpdatedBy = entity.CreatedBy;//新建时，更新者为创建者
                entity.CreatedDate = System.DateTime.Now;//创建日期
                entity.UpdatedDate = System.DateTime.Now;//新建时，更新者为创建日期
                //执行插入操作
                if (packDA.InsertPack(entity, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    // A null old value with the new entity records an insert against the "PACK"
                    // audit table.
                    auditBLL.InsertAuditData<PackInfo>(null, entity, AuditAction.Insert, pubParasInfo.UserID, "PACK", dataBaseID[0]);  //插入审查表
                    result = entity.PackID;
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
        /// <returns>返回更新成功的packID</returns>
        public string Update(object obj)
        {
            string result = string.Empty;
            try
            {
                PackInfo entity = obj as PackInfo;
                // The old row is read before UpdatePack so the audit entry can hold both the
                // previous and the new values; reading it afterwards would return the updated
                // data.
                entity.UpdatedDate = System.DateTime.Now;//最后更新日期
                //取得更新前的数据
                PackInfo oldInfo = packDA.GetPackByID(entity.PackID, dataBaseID[0]);
                //执行更新操作
                if (packDA.UpdatePack(entity, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    // The audit entry pairs the pre-update snapshot with the entity as saved.
                    auditBLL.InsertAuditData<PackInfo>(oldInfo, entity, AuditAction.Update, pubParasInfo.UserID, "PACK", dataBaseID[0]);  //插入审查表
                    result = entity.PackID;
        }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
            }
            return result;
            
        }
        /// <summary>
        /// 删除信息
        /// </summary>
        /// <param name="packIDS">主键集合</param>
        /// <returns>返回删除成功的packID</returns>
        public string Delete(List<string> packIDS)
        {
            string result = string.Empty;
            // Opens its own connection and transaction. The snapshot reads and audit rows run
            // through it, so commit or rollback covers them together.
            DataBase database = new DataBase();
            DbConnection SQLConn = database.connection;
            SQLConn.Open();
            DbTransaction dbTransaction = SQLConn.BeginTransaction();
            try
            {
                //封装被删除的对象以便于插入日志表
                List<PackInfo> delOldObjs = new List<PackInfo>();
                PackInfo oldObj = null;
                // One snapshot per ID, in the order of packIDS, so delOldObjs[i] pairs with
                // packIDS[i] in the audit loop below.
                foreach (string packID in packIDS)
                {
                    oldObj = packDA.GetPackByID(database, dbTransaction, packID, dataBaseID[0]);
                    delOldObjs.Add(oldObj);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();
                //执行删除,并插入审查表
                if (packDA.DeletePack(packIDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < packIDS.Count; i++)
                    {
                        auditBLL.InsertAuditData<PackInfo>(database, dbTransaction, delOldObjs[i], null, AuditAction.Delete, pubParasInfo.UserID, "PACK", dataBaseID[0]);
                        // Builds a comma-separated list: ["P1","P2"] gives "P1,P2," and the
                        // Substring below drops the trailing comma to return "P1,P2".
                        result += packIDS[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }
                dbTransaction.Commit();
            }
            catch (Exception ex)
            {
                // An exception undoes the work done through the transaction and is logged as a
                // warning.
                dbTransaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Warning);
            }
            finally
            {
                // Closing in finally releases the connection on both success and failure.
                SQLConn.Close();
            }
            return result;
        }
        #endregion
    }
}
