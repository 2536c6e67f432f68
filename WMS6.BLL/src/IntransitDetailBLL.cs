/*
 * Reads and maintains in-transit detail lines, each identified by an in-transit ID plus a line ID,
 * and records an audit entry for every insert, update and delete. A constructor resolves the
 * warehouse into database IDs; reads use element 0, while the write calls pass the whole list.
 * Updates read the stored row before saving, and deletes read every target row within their
 * transaction before removing them, so the audit holds the prior state. A helper derives a line's
 * status from its ordered, shipped and received quantities.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using System.Data.Common;
using System.Data.SqlClient;

namespace WMS6.BLL
{


    /// <summary>
    /// 类名：IntransitDetail
    /// </summary>
    public class IntransitDetailBLL
    {

        #region IntransitDetail数据对象初始化===================================
        //在这里实例化数据访问类IntransitDetailDA
        private static readonly IIntransitDetailDA IntransitDetailDA = DataAccess.CreateIntransitDetailDA();
        /// <summary>
        /// Used only by the constructors to turn the warehouse code into database IDs.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Null unless a constructor resolved the warehouse. Reads pass element 0, while
        /// InsertIntransitDetail, UpdateIntransitDetail and DeleteIntransitDetail pass the whole
        /// list to the data layer.
        /// </summary>
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;     // 系统参数

        public IntransitDetailBLL()
        {

        }

        public IntransitDetailBLL(string currentWH)
        {
            if (!String.IsNullOrEmpty(currentWH))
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

        public IntransitDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!String.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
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
        #endregion

        #region  获取IntransitDetail =====================================
        /// <summary>
        /// 得到所有的IntransitDetail
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllIntransitDetail()
        {
            // Unfiltered read of every detail line in the resolved database.
            return IntransitDetailDA.GetAllIntransitDetail(dataBaseID[0]);
        }
        /// <summary>
        /// 根据ID得到整个订单IntransitDetail
        /// </summary>
        /// <param name="IntransitID"></param>
        /// <param name="LineID"></param>
        /// <returns></returns>
        public IntransitDetailInfo GetIntransitDetailInfoByID(string IntransitID, string LineID)
        {
            // Looks up one line by its composite key. Both parts are passed as strings.
            IntransitDetailInfo intransitDetailInfo = IntransitDetailDA.GetIntransitDetailByID(IntransitID, LineID, dataBaseID[0]);
            return intransitDetailInfo;
        }
        /// <summary>
        /// 根据ID得到整个订单IntransitDetail
        /// </summary>
        /// <param name="IntransitID"></param>
        /// <returns></returns>
        public List<IntransitDetailInfo> GetIntransitDetailInfoListByID(string IntransitID)
        {
            // Returns all lines under one in-transit ID as typed objects, in whatever order the
            // data layer returns them.
            return IntransitDetailDA.GetIntransitDetailListByID(IntransitID, dataBaseID[0]);
        }
        /// <summary>
        /// by quey entity
        /// </summary>
        /// <param name="intransitDetailQueryEntity">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetIntransitDetailInfoByQueryEntity(IntransitDetailQueryEntity intransitDetailQueryEntity)
        {
            IntransitDetailQueryEntity intransitDetailQE = (IntransitDetailQueryEntity)intransitDetailQueryEntity;
            List<string> filterList = new List<string>();
            // Each entry is a column name followed by the raw value, which must carry its own
            // operator, e.g. Status "= 'X'" gives " STATUS = 'X'". Only non-empty fields add
            // conditions.
            if (!String.IsNullOrEmpty(intransitDetailQE.IntransitID))
            {
                filterList.Add(" INTRANSIT_ID " + intransitDetailQE.IntransitID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.LineID))
            {
                filterList.Add(" LINE_ID " + intransitDetailQE.LineID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.OrderLineID))
            {
                filterList.Add(" ORDER_LINE_ID " + intransitDetailQE.OrderLineID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.ReceiptLineID))
            {
                filterList.Add(" RECEIPT_LINE_ID " + intransitDetailQE.ReceiptLineID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.OwnerID))
            {
                filterList.Add(" OWNER_ID " + intransitDetailQE.OwnerID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.SkuID))
            {
                filterList.Add(" SKU_ID " + intransitDetailQE.SkuID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.UomID))
            {
                filterList.Add(" UOM_ID " + intransitDetailQE.UomID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.PackID))
            {
                filterList.Add(" PACK_ID " + intransitDetailQE.PackID);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.Qty))
            {
                filterList.Add(" QTY " + intransitDetailQE.Qty);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.ShippedQty))
            {
                filterList.Add(" SHIPPED_QTY  " + intransitDetailQE.ShippedQty);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.ReceivedQty))
            {
                filterList.Add(" RECEIVED_QTY  " + intransitDetailQE.ReceivedQty);
            }
            if (!String.IsNullOrEmpty(intransitDetailQE.Status))
            {
                filterList.Add(" STATUS  " + intransitDetailQE.Status);
            }
            // The entity travels with the filter list, so the data layer can also read its
            // remaining fields.
            DataSet dsResult = IntransitDetailDA.GetIntransitDetailByQueryList(filterList, intransitDetailQE, dataBaseID[0]);
            return dsResult;
        }
        #endregion

        #region 添加IntransitDetail ======================================
        /// <summary>
        /// 添加IntransitDetail
        /// </summary>
        /// <param name="intransitDetailInfo">IntransitDetail对象</param>
        /// <returns>是否添加成功</returns>
        public string InsertIntransitDetail(IntransitDetailInfo intransitDetailInfo)
        {
            // Stays empty unless the insert reports at least one affected row, so "" signals that
            // nothing was inserted.
            string lineID = string.Empty;
            try
            {
                // A null argument skips all work and returns "" without raising an alert.
                if (null != intransitDetailInfo)
                {
                    // Raises alert F13500_002, naming the in-transit ID and line ID, when the data
                    // layer's check returns true for this key.
                    if (IntransitDetailDA.CheckIntransitDetailIDUnique(intransitDetailInfo.IntransitID, intransitDetailInfo.LineID.ToString(), dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F13500_002", pubParasInfo.UserLanguage, new List<string>() { intransitDetailInfo.IntransitID, intransitDetailInfo.LineID.ToString() });
                    }
                    // UpdatedBy is copied from CreatedBy, so the caller must set CreatedBy. Both
                    // timestamps get the current time, with two separate DateTime.Now reads.
                    intransitDetailInfo.UpdatedBy = intransitDetailInfo.CreatedBy;
                    intransitDetailInfo.CreatedDate = DateTime.Now;
                    intransitDetailInfo.UpdatedDate = DateTime.Now;
                    //insert the storage
                    if (IntransitDetailDA.InsertIntransitDetail(intransitDetailInfo, dataBaseID) > 0)
                    {
                        AuditDataBLL auditDataBLL = new AuditDataBLL();
                        //we should record the old object in this place the old object is first NULL
                        auditDataBLL.InsertAuditData<IntransitDetailInfo>(null, intransitDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                        // On success the line ID alone is returned, not the full key. The audit
                        // entry recorded just before it has a null old value, marking a creation.
                        lineID = intransitDetailInfo.LineID.ToString(); ;
                    }
                }
                return lineID;
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                // Errors are logged and the possibly still empty line ID is returned. No exception
                // reaches the caller.
                return lineID;
            }
        }
        #endregion

        #region 修改IntransitDetail ===============================================
        /// <summary>
        /// 修改IntransitDetail
        /// </summary>
        /// <param name="intransitDetailInfo">IntransitDetail对象</param>
        /// <returns>是否修改成功</returns>
        public string UpdateIntransitDetail(IntransitDetailInfo intransitDetailInfo)
        {
            // Non-empty only after a successful update, in the form "<IntransitID>  , <LineID>"
            // with two spaces before the comma.
            string lineID = string.Empty;
            try
            {
                //update the storage

                IntransitDetailInfo intransitOldDetailInfo = IntransitDetailDA.GetIntransitDetailByID(intransitDetailInfo.IntransitID, intransitDetailInfo.LineID.ToString(), dataBaseID[0]);

                // The old row is read first, outside any transaction, so the audit below can
                // record the before and after values.
                if (IntransitDetailDA.UpdateIntransitDetail(intransitDetailInfo, dataBaseID) > 0)
                {
                    // The audit is written only when the update reports affected rows, so a save
                    // that matched nothing leaves no audit entry.
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<IntransitDetailInfo>(intransitOldDetailInfo, intransitDetailInfo, AuditAction.Update, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                    lineID = intransitDetailInfo.IntransitID + "  , " + intransitDetailInfo.LineID;
                }
                return lineID;
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                return lineID;
            }
        }
        #endregion

        #region 删除IntransitDetail========================================
        /// <summary>
        /// 批量删除IntransitDetail
        /// </summary>
        /// <param name="IntransitIDs">要删除的IntransitDetail</param>
        /// <param name="LineIDs">要删除的行号</param>
        /// <returns>删除是否成功</returns>
        public String DeleteIntransitDetail(List<String> IntransitIDs, List<String> LineIDs)
        {
            // Gets one "ID,line;" segment for each deleted pair. The trailing semicolon is removed
            // before returning.
            string lineID = string.Empty;
            //create the connection object
            DataBase dataBase = new DataBase();
            DbConnection cn = dataBase.connection;
            // Opened outside the try, so connection errors go to the caller instead of being
            // logged.
            cn.Open();
            //start the transaction
            DbTransaction ta = cn.BeginTransaction();
            try
            {
                // The two lists are paired by index, so IntransitIDs[i] and LineIDs[i] together
                // form one key.
                if (IntransitIDs.Count != LineIDs.Count)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F13500_003", pubParasInfo.UserLanguage);
                }
                List<IntransitDetailInfo> intransitDetailInfoList = new List<IntransitDetailInfo>();
                IntransitDetailInfo temp = null;
                for (int i = 0; i < IntransitIDs.Count; i++)
                {
                    // The rows are read inside the delete's own transaction before removal, so
                    // each audit entry records the state that existed just before the delete.
                    temp = IntransitDetailDA.GetIntransitDetailByID(dataBase, ta, IntransitIDs[i], LineIDs[i], dataBaseID[0]);
                    intransitDetailInfoList.Add(temp);
                }

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Audit entries are written only when the delete reports affected rows. They share
                // the same transaction, so a later failure rolls back both the deletes and their
                // audits.
                if (IntransitDetailDA.DeleteIntransitDetail(dataBase, ta, IntransitIDs, LineIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < IntransitIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<IntransitDetailInfo>(dataBase, ta, intransitDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "INTRANSIT_DETAIL", dataBaseID[0]);
                        // E.g. the keys (A,1) and (B,2) build "A,1;B,2;", which the final step
                        // trims to "A,1;B,2".
                        lineID += IntransitIDs[i] + "," + LineIDs[i] + ";";
                    }
                }
                ta.Commit();
            }
            catch (Exception ex)
            {
                // The rollback discards the deletes and any audit rows already written. The string
                // may already hold segments, so a rolled-back batch can still return a non-empty
                // result.
                ta.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                cn.Close();
            }
            if (lineID.Length > 0)
            {
                return lineID.Substring(0, lineID.Length - 1);
            }
            else
            {
                return "";
            }
        }
        #endregion

        #region 获得收货单明细状态
        /// <summary>
        /// Derives the status from quantities alone, ignoring any stored status. The later checks
        /// override the earlier ones, so the last matching rule wins.
        /// </summary>
        public String GetIntransitDetailStatus(IntransitDetailInfo intransitDetailInfo)
        {
            string status = IntransitStatus.New;
            // A shipped quantity between 1 and Qty marks the line in transit. E.g. Qty 10 and
            // shipped 4 gives InTransit, while shipped 12 leaves it New.
            if (intransitDetailInfo.ShippedQty > 0 && intransitDetailInfo.ShippedQty <= intransitDetailInfo.Qty)
            {
                status = IntransitStatus.InTransit;
            }
            // Any partial or full receipt within Qty also gives InTransit, even if nothing has
            // been recorded as shipped.
            if (intransitDetailInfo.ReceivedQty > 0 && intransitDetailInfo.ReceivedQty <= intransitDetailInfo.Qty)
            {
                status = IntransitStatus.InTransit;
            }
            // Full receipt overrides both checks above, e.g. Qty 10 and received 10 gives
            // Completed. Qty 0 with received 0 also counts as Completed.
            if (intransitDetailInfo.Qty == intransitDetailInfo.ReceivedQty)
            {
                status = IntransitStatus.Completed;
            }
            return status;
        }
        #endregion
    }
}
