/*
 * Business logic for in-transit records, each made of a header and detail lines. It builds query
 * conditions, reads headers together with their lines, derives a status from summed line
 * quantities, and inserts, updates and deletes records with audit entries. Insert and delete run
 * header writes, detail writes and their audits in one transaction that commits or rolls back as a
 * whole, while update uses non-transactional data-access calls. The database list in dataBaseID
 * comes from a warehouse constructor, and the write methods take the audit user from pubParasInfo,
 * which only the PubParasInfo constructor assigns.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Data.Common;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.Common;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.BLL
{
    /// <summary>
    /// INTRANSIT业务逻辑类
    /// </summary>
    public class IntransitBLL
    {
        #region before
        private static readonly IIntransitDA IntransitDA = DataAccess.CreateIntransitDA();
        private static readonly IIntransitDetailDA IntransitDetailDA = DataAccess.CreateIntransitDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Null after the parameterless constructor and after an empty or failed warehouse lookup;
        /// every method except the transaction-based GetIntransitInfoByID and
        /// GetIntransitInfoStatus indexes or passes it.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;
        #endregion
        #region 构造函数

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null.
        /// </summary>
        public IntransitBLL() { }

        /// <summary>
        /// 构造函数
        /// </summary>
        public IntransitBLL(string currentWH)
        {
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

        /// <summary>
        /// 构造函数
        /// </summary>
        public IntransitBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                // Same lookup as the string constructor, but the alerts use the session's
                // UserLanguage.
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    // Stored only on a successful lookup; insert, update and delete read UserID
                    // from it.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region 查询
        /// <summary>
        /// 获得所有INTRANSIT信息
        /// </summary>
        public DataSet GetAllIntransit()
        {
            // Passes the whole database list, unlike the ID-based reads that pick a single entry.
            return IntransitDA.GetAllIntransit(dataBaseID);
        }


        /// <summary>
        /// 根据查询实体查找出所有符合条件的INTRANSIT信息
        /// </summary>
        public DataSet GetIntransitInfoByQueryEntity(IntransitQueryEntity intransitQuery)
        {
            #region 根据查询实体设置查询条件
            IntransitQueryEntity query = intransitQuery;
            // Each non-empty query field adds one fragment: the column name followed directly by
            // the field's own text, with nothing inserted between them. Null or empty fields add
            // nothing, so an empty query yields an empty list.
            List<string> conditionList = new List<string>();          
            if (!(string.IsNullOrEmpty(query.IntransitID)))
            {
                conditionList.Add(" INTRANSIT_ID " + query.IntransitID);
            }

            if (!(string.IsNullOrEmpty(query.SrcWhDbID)))
            {
                conditionList.Add(" SRC_WH_DB_ID " + query.SrcWhDbID);
            }

            if (!(string.IsNullOrEmpty(query.DestWhDbID)))
            {
                conditionList.Add(" DEST_WH_DB_ID " + query.DestWhDbID);
            }

            if (!(string.IsNullOrEmpty(query.OwnerID)))
            {
                conditionList.Add(" OWNER_ID " + query.OwnerID);
            }
            if (!(string.IsNullOrEmpty(query.OrderID)))
            {
                conditionList.Add(" ORDER_ID " + query.OrderID);
            }
            if (!(string.IsNullOrEmpty(query.ReceiptID)))
            {
                conditionList.Add(" RECEIPT_ID " + query.ReceiptID);
            }
            if (!(string.IsNullOrEmpty(query.OrderDate)))
            {
                conditionList.Add(" ORDER_DATE " + query.OrderDate);
            }
            if (!(string.IsNullOrEmpty(query.Status)))
            {
                conditionList.Add(" STATUS " + query.Status);
            }
            if (!(string.IsNullOrEmpty(query.IsActive)))
            {
                // Only this column carries the prefix temp.
                conditionList.Add(" temp.IS_ACTIVE " + query.IsActive);
            }

          

           

            #endregion

            DataSet ds = IntransitDA.GetIntransitByQueryList(conditionList, query, dataBaseID);
            

            return ds;
        }

        /// <summary>
        /// 根据IntransitID查询INTRANSIT信息
        /// </summary>
        public IntransitInfo GetIntransitInfoByID(string IntransitID, string srcDbID)
        {
            // The header is looked up with srcDbID and the full database list. The detail lines
            // are read from the first database that srcDbID resolves to, and they stay unset when
            // no header is found.
            IntransitInfo intransitInfo = IntransitDA.GetIntransitByID(IntransitID, srcDbID, dataBaseID);
            if (null != intransitInfo)
            {
                List<string> disdbID = commonMethod.GetDataBaseID(srcDbID);
                intransitInfo.IntransitDetailInfos = IntransitDetailDA.GetIntransitDetailListByID(IntransitID, disdbID[0]);
            }
            return intransitInfo;
        }

        /// <summary>
        /// Reads the header and its lines inside the caller's transaction, both from the first
        /// database that srcDbID resolves to. It never touches dataBaseID, so it also works on an
        /// instance built with the parameterless constructor.
        /// </summary>
        public IntransitInfo GetIntransitInfoByID(DataBase dataBase, DbTransaction tran, string IntransitID, string srcDbID)
        {
            List<string> dbIdList = commonMethod.GetDataBaseID(dataBase, tran, srcDbID);
            string dbId = dbIdList[0];
            IntransitInfo intransitInfo = IntransitDA.GetIntransitByID(dataBase, tran, IntransitID, dbId);
            if (null != intransitInfo)
            {
                intransitInfo.IntransitDetailInfos = IntransitDetailDA.GetIntransitDetailListByID(dataBase, tran, IntransitID, dbId);
            }
            return intransitInfo;
        }

        /// <summary>
        /// Sums Qty, ShippedQty and ReceivedQty over all lines, then applies the checks in order,
        /// each later match overriding an earlier one. With no info or no lines the result stays
        /// New. For example: qty 10, shipped 4, received 0 gives InTransit; qty 10, shipped 0,
        /// received 0 gives New; qty 10, shipped 10, received 10 gives Completed.
        /// </summary>
        public string GetIntransitInfoStatus(IntransitInfo intransitInfo)
        {
            string status = IntransitStatus.New;
            if (null != intransitInfo && null != intransitInfo.IntransitDetailInfos && intransitInfo.IntransitDetailInfos.Count > 0)
            {
                decimal qty = 0;
                decimal shippedQty = 0;
                decimal receivedQty = 0;
                foreach (IntransitDetailInfo item in intransitInfo.IntransitDetailInfos)
                {
                    qty += item.Qty;
                    shippedQty += item.ShippedQty;
                    receivedQty += item.ReceivedQty;
                }
                if (shippedQty == 0)
                {
                    status = IntransitStatus.New;
                }
                if (shippedQty > 0 && shippedQty <= qty)
                {
                    status = IntransitStatus.InTransit;
                }
                if (receivedQty > 0 && receivedQty < qty)
                {
                    status = IntransitStatus.InTransit;
                }
                // Tested last, so full receipt overrides any in-transit result; a total Qty of 0
                // also counts as Completed, since 0 >= 0.
                if (receivedQty >= qty)
                {
                    status = IntransitStatus.Completed;
                }
            }

            return status;
        }

        #endregion

        #region 插入
        /// <summary>
        /// 插入INTRANSIT信息
        /// </summary>
        public string InsertIntransitInfo(IntransitInfo intransitInfo)
        {
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            string intransitID = string.Empty;
            try
            {
                // A supplied ID is checked for uniqueness inside the transaction, and an existing
                // one raises alert F13500_001 with that ID. An empty ID instead gets the next
                // number from the "INTRANSIT" counter.
                if (!string.IsNullOrEmpty(intransitInfo.IntransitID))
                {
                    if (IntransitDA.CheckIntransitIDUnique(db, tran, intransitInfo.IntransitID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F13500_001", pubParasInfo.UserLanguage, new List<string>() { intransitInfo.IntransitID });
                    }
                    else
                    {
                        intransitID = intransitInfo.IntransitID;
                    }
                }
                else
                {
                    intransitInfo.IntransitID = commonMethod.GenNextNumStr(db, tran, "INTRANSIT", dataBaseID[0]);
                }
                // The header's updater copies its creator, whereas the detail lines below take the
                // session user for both fields.
                intransitInfo.UpdatedBy = intransitInfo.CreatedBy;
                intransitInfo.CreatedDate = DateTime.Now;
                intransitInfo.UpdatedDate = DateTime.Now;

                IntransitDA.InsertIntransit(db, tran, intransitInfo, dataBaseID);
                AuditDataBLL auditBLL = new AuditDataBLL();
                // Audits receive only dataBaseID[0], while the insert call receives the whole
                // list.
                auditBLL.InsertAuditData<IntransitInfo>(db, tran, null, intransitInfo, AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT", dataBaseID[0]);
                
                #region IntransitDetail
                // Taken from the header after insertion, so the return value holds the generated
                // number when none was supplied.
                intransitID = intransitInfo.IntransitID;
                if (intransitInfo.IntransitDetailInfos != null && intransitInfo.IntransitDetailInfos.Count > 0)
                {
                    for (int i = 0; i < intransitInfo.IntransitDetailInfos.Count; i++)
                    {
                        // Each line is tied to the header's ID before the uniqueness check on that
                        // ID and the line's LineID. A duplicate pair raises alert F13500_002, and
                        // that line is neither inserted nor audited.
                        intransitInfo.IntransitDetailInfos[i].IntransitID = intransitID;
                        if (IntransitDetailDA.CheckIntransitDetailIDUnique(db, tran, intransitInfo.IntransitDetailInfos[i].IntransitID,intransitInfo.IntransitDetailInfos[i].LineID.ToString(),dataBaseID[0]))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F13500_002", pubParasInfo.UserLanguage, new List<string>() { intransitInfo.IntransitDetailInfos[i].IntransitID, intransitInfo.IntransitDetailInfos[i].LineID.ToString() });
                        }
                        else
                        {
                            intransitInfo.IntransitDetailInfos[i].CreatedDate = DateTime.Now;
                            intransitInfo.IntransitDetailInfos[i].UpdatedDate = DateTime.Now;
                            intransitInfo.IntransitDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                            intransitInfo.IntransitDetailInfos[i].UpdatedBy = pubParasInfo.UserID;

                            IntransitDetailDA.InsertIntransitDetail(db, tran, intransitInfo.IntransitDetailInfos[i], dataBaseID);
                            auditBLL.InsertAuditData<IntransitDetailInfo>(db, tran, null, intransitInfo.IntransitDetailInfos[i], AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                        }
                            

                    }
                }
                #endregion
                // The commit covers the header, the lines and all audit rows; an exception rolls
                // them back together and is passed to CommonErrorHandler.
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                connection.Close();
            }
            return intransitID;
        }
        #endregion

        #region 更新
        /// <summary>
        /// 更新INTRANSIT信息
        /// </summary>
        public string UpdateIntransitInfo(IntransitInfo intransitInfo)
        {
            string intransitID = string.Empty;
            try
            {
                // The before image is read outside any transaction, from dataBaseID[0] only.
                IntransitInfo beforeObj = IntransitDA.GetIntransitByID(intransitInfo.IntransitID, dataBaseID[0]);

                // Unlike insert, UpdatedBy is set to the session user rather than copied from the
                // creator.
                intransitInfo.UpdatedBy = pubParasInfo.UserID;
                intransitInfo.UpdatedDate = DateTime.Now;
                // The audit row and the returned ID depend on at least one row changing; otherwise
                // an empty string is returned.
                if (IntransitDA.UpdateIntransit(intransitInfo, dataBaseID) > 0)
                {
                    AuditDataBLL auditBLL = new AuditDataBLL();
                    auditBLL.InsertAuditData<IntransitInfo>(beforeObj, intransitInfo, AuditAction.Update, pubParasInfo.UserID, "INTRANSIT", dataBaseID[0]);
                    intransitID = intransitInfo.IntransitID;
                }
            }
            catch (Exception e)
            {
                // This method opens no transaction, so this handler only passes the exception on
                // to CommonErrorHandler.
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }

            return intransitID;
        }
        #endregion

        #region 删除
        /// <summary>
        /// 根据IntransitIDS删除相关INTRANSIT信息
        /// </summary>
        /// <param name="IntransitIDs"></param>
        public string DeleteIntransitInfo(List<string> IntransitIDs)
        {
            string intransitIDS = string.Empty;
            DataBase db = new DataBase();
            DbConnection connection = db.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                List<IntransitInfo> beforeIntransitList = new List<IntransitInfo>();
                IntransitInfo beforeInfo = null;
                // Captures each header with its lines before anything is deleted, in input order,
                // so index i pairs with IntransitIDs[i] in the audit loop.
                foreach (string item in IntransitIDs)
                {
                    beforeInfo = IntransitDA.GetIntransitByID(db, tran, item, dataBaseID[0]);
                    beforeInfo.IntransitDetailInfos = IntransitDetailDA.GetIntransitDetailListByID(db, tran, item, dataBaseID[0]);
                    beforeIntransitList.Add(beforeInfo);
                }
                AuditDataBLL auditBLL = new AuditDataBLL();
                // Lines are deleted before their headers. Audit rows are then written for every
                // requested ID, whatever the delete calls report.
                IntransitDetailDA.DeleteIntransitDetail(db, tran, IntransitIDs, dataBaseID);
                IntransitDA.DeleteIntransit(db, tran, IntransitIDs, dataBaseID);
                // For each ID, one header deletion audit is written, then one per captured detail
                // line, each with no after image.
                for (int i = 0; i < IntransitIDs.Count; i++)
                {
                    auditBLL.InsertAuditData<IntransitInfo>(db, tran, beforeIntransitList[i], null, AuditAction.Delete, pubParasInfo.UserID, "INTRANSIT", dataBaseID[0]);
                    if (beforeIntransitList[i].IntransitDetailInfos != null && beforeIntransitList[i].IntransitDetailInfos.Count > 0)
                    {
                        for (int j = 0; j < beforeIntransitList[i].IntransitDetailInfos.Count; j++)
                        {
                            auditBLL.InsertAuditData<IntransitDetailInfo>(db, tran, beforeIntransitList[i].IntransitDetailInfos[j], null, AuditAction.Delete, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                        }
                    }
                    intransitIDS += IntransitIDs[i] + ",";
                }
                tran.Commit();
            }
            catch (Exception e)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.Error);
            }
            finally
            {
                connection.Close();
            }
            // Trims the trailing comma; for example, IDs A1 and B2 give "A1,B2". When nothing was
            // appended, the result is an empty string.
            if (intransitIDS.Length > 0)
            {
                return intransitIDS.Substring(0, intransitIDS.Length - 1);
            }
            return "";
        }
        #endregion
    }


}
