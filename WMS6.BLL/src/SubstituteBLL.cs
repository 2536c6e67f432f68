/*
 * Business layer for substitute-SKU records, each keyed by an owner, a SKU and the SKU that can
 * stand in for it. A constructor turns the current warehouse code into a list of database IDs.
 * Every data method passes that list to the ISubstituteSkuDA data layer: entry 0 for reads, the
 * whole list for inserts, updates and deletes. Writes that succeed also record an audit entry for
 * SUBSTITUTE_SKU through AuditDataBLL, with the old and new objects. Deletes do their reads, the
 * delete and the audit rows inside one database transaction.
 */
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.Common;
using System;
using System.Data;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    public class SubstituteBLL : IBaseInfoDetail
    {
        /// <summary>
        /// Static, so one data-access object is shared by every instance of this class.
        /// </summary>
        private static readonly ISubstituteSkuDA substituteDA = DataAccess.CreateSubstituteSkuDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs for the current warehouse, filled by a constructor. It stays null when the
        /// warehouse code is empty or the lookup returns null.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the database lookup succeeds.
        /// Insert and update then fall back to UpdatedBy for the audit user when it is null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID null. Every data method reads dataBaseID[0], so they need one of the
        /// other constructors.
        /// </summary>
        public SubstituteBLL()
        {
        }

        public SubstituteBLL(string currentWH)
        {
            // An empty warehouse code skips the lookup and calls the alert helper with C002. A
            // null lookup result calls it with C001 instead.
            if (!string.IsNullOrEmpty(currentWH))
            {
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

        public SubstituteBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // The caller's parameters are kept only after a successful lookup. They supply
                    // UserLanguage for alerts and UserID for audit rows.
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
        /// 获取替代SKU数据集
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllDetailInfo()
        {
            //获得替代SKU列表
            DataSet ds = substituteDA.GetAllSubstituteSku(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        ///根据查询条件动态生成语句获得查询出来的数据列表
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetDetaiInfolByQueryEntity(object obj)
        {
            SubstituteSkuQueryEntity queryEntity = obj as SubstituteSkuQueryEntity;
            List<string> conditionWhList = new List<string>();

            // Each condition is the column name followed by the caller's SkuID text as given. The
            // data layer receives both this list and the whole query entity.
            if (!string.IsNullOrEmpty(queryEntity.SkuID))
            {
                conditionWhList.Add(" SKU_ID " + queryEntity.SkuID);
            }

            DataSet ds = substituteDA.GetSubstituteSkuByQueryList(conditionWhList, queryEntity, dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// 根据货主code和替代sku查询
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID"></param>
        /// <returns></returns>
        public List<object> GetDetailInfoListByID(string ownerID, string skuID)
        {
            // Results are copied into List<object> to fit the IBaseInfoDetail signature. Null, not
            // an empty list, is returned when nothing matches.
            List<SubstituteSkuInfo> substituteList = substituteDA.GetSubstituteSkuListByID(ownerID, skuID, dataBaseID[0]);
            List<object> subObjList = null;
            if (substituteList != null && substituteList.Count > 0)
            {
                subObjList = new List<object>();
                for (int i = 0; i < substituteList.Count; i++)
                {
                    subObjList.Add(substituteList[i]);
                }
            }
            return subObjList;
        }

        /// <summary>
        /// 根据主键获得详细信息
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID">替代SKU</param>
        /// <param name="substituteSkuID">替代的SKU</param>
        /// <returns></returns>
        public object GetDetailInfoByID(string ownerID, string skuID, string substituteSkuID)
        {
            SubstituteSkuInfo substituteInfo = substituteDA.GetSubstituteSkuByID(ownerID, skuID, substituteSkuID, dataBaseID[0]);
            return substituteInfo;
        }

        /// <summary>
        /// 插入数据表;先检索检索单表中有没有对应数据，如果有返回提示，没有则插入新数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string InsertDetail(object obj)
        {
            SubstituteSkuInfo substituteInfo = obj as SubstituteSkuInfo;
            string returnStr = string.Empty;
            try
            {
                if (substituteInfo != null)
                {
                    // If the owner, SKU and substitute triple already exists, the alert helper is
                    // called with F2210_016 and the substitute SKU ID.
                    if (substituteDA.CheckSubstituteSkuIDUnique(substituteInfo.OwnerID, substituteInfo.SkuID, substituteInfo.SubstituteSkuID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F2210_016", pubParasInfo.UserLanguage, new List<string>() { substituteInfo.SubstituteSkuID });
                    }
                    // A new row records its creator as its last editor. Created and updated dates
                    // come from two separate DateTime.Now reads.
                    substituteInfo.UpdatedBy = substituteInfo.CreatedBy;
                    substituteInfo.CreatedDate = DateTime.Now;
                    substituteInfo.UpdatedDate = DateTime.Now;
                    // A positive count means the row was written. Only then is an audit entry
                    // added, with no old image, and SubstituteSkuID returned. Otherwise the result
                    // stays empty.
                    if (substituteDA.InsertSubstituteSku(substituteInfo, dataBaseID) > 0)
                    {
                        AuditDataBLL auditBLL = new AuditDataBLL();
                        auditBLL.InsertAuditData(null, substituteInfo, AuditAction.Insert, pubParasInfo != null ? pubParasInfo.UserID : substituteInfo.UpdatedBy, "SUBSTITUTE_SKU", dataBaseID[0]);
                        returnStr = substituteInfo.SubstituteSkuID;
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions are passed to the shared handler, and the method then returns
                // whatever returnStr holds, normally empty.
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnStr;
        }

        /// <summary>
        /// 修改替代SKU数据
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string UpdateDetail(object obj)
        {
            string returnStr = string.Empty;
            try
            {
                SubstituteSkuInfo substituteInfo = obj as SubstituteSkuInfo;

                //审计信息 
                SubstituteSkuInfo oldSubstituteInfo = substituteDA.GetSubstituteSkuByID(substituteInfo.OwnerID, substituteInfo.SkuID, substituteInfo.SubstituteSkuID, dataBaseID[0]);

                // The stored row was read just above, before this update, so the audit entry can
                // hold both the old and the new image. The non-transactional audit overload takes
                // only dataBaseID[0].
                if (substituteDA.UpdateSubstituteSku(substituteInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData(oldSubstituteInfo, substituteInfo, AuditAction.Update, pubParasInfo != null ? pubParasInfo.UserID : substituteInfo.UpdatedBy, "SUBSTITUTE_SKU", dataBaseID[0]);
                    returnStr = substituteInfo.SubstituteSkuID;
                }
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            return returnStr;
        }

        /// <summary>
        /// 删除替代SKU数据表具体要删除的信息
        /// </summary>
        /// <param name="ownerID">货主ID</param>
        /// <param name="skuID">替代SKU</param>
        /// <param name="substituteSkuID">替代的SKU</param>
        /// <returns></returns>
        public string DeleteDetail(List<string> ownerID, List<string> skuID, List<string> substituteSkuID)
        {
            string returnStr = string.Empty;

            // One connection and one transaction cover the reads, the delete and every audit row,
            // so all of them commit or roll back together. The finally block closes the connection
            // in both cases.
            DataBase dataBase = new DataBase();
            System.Data.Common.DbConnection connection = dataBase.connection;
            connection.Open();
            System.Data.Common.DbTransaction transaction = connection.BeginTransaction();
            try
            {
                // The three lists are read in step by index up to ownerID.Count, so skuID and
                // substituteSkuID need at least that many items. A count mismatch between owners
                // and SKUs calls the alert helper with F2210_017.
                if (ownerID.Count != skuID.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2210_017", pubParasInfo.UserLanguage);
                }

                List<SubstituteSkuInfo> oldSubstituteSkuList = new List<SubstituteSkuInfo>();
                SubstituteSkuInfo oldSubstituteInfo = null;

                //审计信息 
                for (int i = 0; i < ownerID.Count; i++)
                {
                    // Old rows are read inside the transaction before deleting, in input order, so
                    // oldSubstituteSkuList[i] matches key i.
                    oldSubstituteInfo = substituteDA.GetSubstituteSkuByID(dataBase, transaction, ownerID[i], skuID[i], substituteSkuID[i], dataBaseID[0]);
                    oldSubstituteSkuList.Add(oldSubstituteInfo);
                }

                AuditDataBLL auditBLL = new AuditDataBLL();
                // Audit rows and result keys are written only when the delete reports a positive
                // count. The transactional audit overload takes the full dataBaseID list and reads
                // pubParasInfo.UserID directly.
                if (substituteDA.DeleteSubstituteSku(dataBase, transaction, ownerID, skuID, substituteSkuID, dataBaseID) > 0)
                {
                    for (int i = 0; i < ownerID.Count; i++)
                    {
                        auditBLL.InsertAuditData(dataBase, transaction, oldSubstituteSkuList[i], null, AuditAction.Delete, pubParasInfo.UserID, "SUBSTITUTE_SKU", dataBaseID);
                        // Each key adds owner,sku,substitute followed by a semicolon. For example,
                        // keys (O1,A,B) and (O1,A,C) build "O1,A,B;O1,A,C;" before trimming.
                        returnStr += ownerID[i] + "," + skuID[i]+","+substituteSkuID[i]+ ";";
                    }
                }

                // Commit also runs when the delete reports zero rows; the method then returns an
                // empty string.
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back the delete and its audit rows before the error reaches
                // the handler.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                connection.Close();
            }
            // Drops the final semicolon, so the example above returns "O1,A,B;O1,A,C".
            if (returnStr.Length > 0)
                return returnStr.Substring(0, returnStr.Length - 1);
            else return "";
        }

        /// <summary>
        /// Toggling an active flag is not offered for substitute SKUs; every call throws
        /// NotSupportedException.
        /// </summary>
        public string UpdateIsActive(List<string> mainID, List<string> subId, string isActive)
        {
            throw new NotSupportedException();
        }
    }
}
