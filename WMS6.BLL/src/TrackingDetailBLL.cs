/*
 * Business layer for tracking detail records. Reads go straight to the shared data-access object
 * and pass the first database ID resolved from the warehouse in the constructor. Insert, Update
 * and Delete each open their own connection and transaction, make the change, write an audit row
 * in that same transaction, and then commit or roll back everything together. The query methods
 * turn the filled fields of a query entity into SQL fragments that the data layer appends. The
 * write methods read the user ID and language from the PubParasInfo given to the constructor, so
 * only that overload prepares an instance for writing.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;
using System;

namespace WMS6.BLL
{       
    public class TrackingDetailBLL
    {
        #region Fields
        /// <summary>
        /// Static fields, so every instance shares these factory-created objects.
        /// </summary>
        private static readonly ITrackingDetailDA TrackingDetailDA = DataAccess.CreateTrackingDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Resolved from the warehouse code. Reads and audit calls use element 0, while the insert,
        /// update and delete calls for the detail itself receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when a database list was found.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion
        #region Constructors
        public TrackingDetailBLL()
        { }
        /// <summary>
        /// Looks up the warehouse's database list. An empty code shows alert C002 and a missing
        /// list shows alert C001; in either case dataBaseID stays unset.
        /// </summary>
        public TrackingDetailBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");//弹出此仓没有分配数据库的警告
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");//弹出此仓没有分配数据库警告
            }
        }
        /// <summary>
        /// Does the same lookup, but shows the alerts in the user's language and keeps
        /// tempPubParasInfo only when a database list came back.
        /// </summary>
        public TrackingDetailBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);//弹出此仓没有分配数据库的警告
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // Replaces the object created on the line above, so the caller's own instance
                    // is the one kept.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);//弹出此仓没有分配数据库警告
            }
        }
        #endregion

        #region Methods

        public DataSet GetAllInfo()
        {
            return TrackingDetailDA.GetAllTrackingDetail(dataBaseID[0]);
        }

        /// <summary>
        /// Only the BOL ID filter is applied here, and the entity itself is passed on to the data
        /// layer as well.
        /// </summary>
        public DataSet GetInfoByQueryEntity(TrackingDetailQueryEntity trackingDetailQuery)
        {
            #region 拼装sql语句
            List<string> sqlAppendList = new List<string>();
            if (!string.IsNullOrEmpty(trackingDetailQuery.BolID))
            {
                // Each fragment is a column name followed by the raw value, so the value has to
                // carry its own operator. For example, a BolID of "= 'B1'" gives " td.BOL_ID =
                // 'B1'".
                sqlAppendList.Add(" td.BOL_ID " + trackingDetailQuery.BolID);
            }
            #endregion

            DataSet dataSetRet = TrackingDetailDA.GetTrackingDetailByQueryList(sqlAppendList, trackingDetailQuery,dataBaseID[0]);
            return dataSetRet;
        }

        /// <summary>
        /// Builds one fragment for each non-empty filter. The table aliases b, bd, te, d and td
        /// must match the ones in the data layer's query.
        /// </summary>
        public DataSet GetTrackingByQueryList(TrackingDetailQueryEntity trackingDetailQuery)
        {
            #region 拼装sql语句
            List<string> sqlAppendList = new List<string>();
            if (!string.IsNullOrEmpty(trackingDetailQuery.BolID))
            {
                sqlAppendList.Add(" b.BOL_ID " + trackingDetailQuery.BolID);
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.DeliveryOrderID))
            {
                sqlAppendList.Add(" bd.DELIVERY_ID " + trackingDetailQuery.DeliveryOrderID);
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.EquipmentLicence))
            {
                sqlAppendList.Add(" b.TRANSPORT_EQUIPMENT_ID " + trackingDetailQuery.EquipmentLicence);
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.CarrierID))
            {
                sqlAppendList.Add(" te.CARRIER_ID " + trackingDetailQuery.CarrierID);
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.DriverID))
            {
                sqlAppendList.Add(" b.DRIVER_ID " + trackingDetailQuery.DriverID);
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.DriverPhone))
            {
                sqlAppendList.Add(" d.TELEPHONE " + trackingDetailQuery.DriverPhone);
            }
            // Unlike the other filters, this value is a template. Every @TrackingDate@ placeholder
            // in it becomes td.TRACKING_DATE, so one value can express a two-sided range.
            if (!string.IsNullOrEmpty(trackingDetailQuery.TrackingDate))
            {          
                sqlAppendList.Add(trackingDetailQuery.TrackingDate.Replace("@TrackingDate@", " td.TRACKING_DATE "));
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.CreatedBy))
            {
                sqlAppendList.Add(" b.CREATED_BY " + trackingDetailQuery.CreatedBy); 
            }
            if (!string.IsNullOrEmpty(trackingDetailQuery.Status))
            {
                sqlAppendList.Add(" bd.STATUS " + trackingDetailQuery.Status);
            }
            #endregion

            DataSet dataSetRet = TrackingDetailDA.GetTrackingByQueryList(sqlAppendList, trackingDetailQuery, dataBaseID[0]);
            return dataSetRet;
        }

        public TrackingDetailInfo GetInfoByID(string trackingDetailID)
        {
            return TrackingDetailDA.GetTrackingDetailByID(trackingDetailID, dataBaseID[0]);
        }

        /// <summary>
        /// Returns the new TrackingID, or an empty string when no row was inserted or the
        /// transaction was rolled back.
        /// </summary>
        public string Insert(object obj)
        {
            string trackingDetailID = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                TrackingDetailInfo trackingDetailInfo = obj as TrackingDetailInfo;
                // A supplied ID is checked for uniqueness inside the transaction. A blank ID
                // instead gets the next number for TRACKING_DETAIL from GenNextNumStr on the same
                // transaction.
                if (!string.IsNullOrEmpty(trackingDetailInfo.TrackingID))
                {
                    if (TrackingDetailDA.CheckTrackingDetailIDUnique(db, tran, trackingDetailInfo.TrackingID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F8400_001", pubParasInfo.UserLanguage, new List<string> { trackingDetailInfo.TrackingID });
                        // The throw goes to the catch below, which rolls back and hands the
                        // exception to the error handler, so nothing is written.
                        throw new Exception("TrackingID'" + trackingDetailInfo.TrackingID + "'已经存在! 请重新输入!");
                    }
                }
                else
                {
                    trackingDetailInfo.TrackingID = commonMethod.GenNextNumStr(db, tran, "TRACKING_DETAIL",dataBaseID[0]);
                }
                // The creator also counts as the first updater, and both dates are stamped from
                // the local clock.
                trackingDetailInfo.UpdatedBy = trackingDetailInfo.CreatedBy;
                trackingDetailInfo.CreatedDate = DateTime.Now;
                trackingDetailInfo.UpdatedDate = DateTime.Now;


                // The audit row, with a null old value, is written only when at least one row was
                // inserted. The transaction still commits when none was.
                if (TrackingDetailDA.InsertTrackingDetail(db, tran, trackingDetailInfo,dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<TrackingDetailInfo>(db, tran, null, trackingDetailInfo, AuditAction.Insert, pubParasInfo.UserID, "TRACKING_DETAIL",dataBaseID[0]);
                    
                    trackingDetailID = trackingDetailInfo.TrackingID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return trackingDetailID;
        }

        /// <summary>
        /// Returns the TrackingID when a row was updated; otherwise it returns an empty string.
        /// </summary>
        public string Update(object obj)
        {
            string trackingDetailID = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                TrackingDetailInfo trackingDetailInfo = obj as TrackingDetailInfo;
                trackingDetailInfo.UpdatedDate = DateTime.Now;

                //更新前的数据
                TrackingDetailInfo trackingDetailInfoOld = TrackingDetailDA.GetTrackingDetailByID(db, tran, trackingDetailInfo.TrackingID,dataBaseID[0]);

                // The audit row and the returned ID depend on at least one row being updated; a
                // zero count still commits.
                if (TrackingDetailDA.UpdateTrackingDetail(db, tran, trackingDetailInfo,dataBaseID) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<TrackingDetailInfo>(db, tran, trackingDetailInfoOld, trackingDetailInfo, AuditAction.Update, pubParasInfo.UserID, "TRACKING_DETAIL",dataBaseID);
                    
                    trackingDetailID = trackingDetailInfo.TrackingID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return trackingDetailID;
        }

        /// <summary>
        /// Returns the deleted IDs joined by commas, or an empty string when nothing was deleted or
        /// the work was rolled back.
        /// </summary>
        public string Delete(List<string> IDS)
        {
            string retval = string.Empty;
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<TrackingDetailInfo> trackingDetailInfoList = new List<TrackingDetailInfo>();
                TrackingDetailInfo temptrackingDetailInfo = null;
                // Snapshots each record before the delete, one per ID and in order, so entry i of
                // the list matches IDS[i] in the audit loop below.
                foreach (string tempID in IDS)
                {
                    temptrackingDetailInfo = TrackingDetailDA.GetTrackingDetailByID(db, tran, tempID,dataBaseID[0]);
                    trackingDetailInfoList.Add(temptrackingDetailInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // One call deletes all the IDs, and every audit row goes into the same
                // transaction.
                if (TrackingDetailDA.DeleteTrackingDetail(db, tran, IDS, dataBaseID) > 0)
                {
                    // Once the delete affects any rows, every requested ID is audited and
                    // appended. For ["A","B"] this builds "A,B,".
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<TrackingDetailInfo>(db, tran, trackingDetailInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "TRACKING_DETAIL",dataBaseID);
                        retval = retval + IDS[i] + ",";
                    }
                    // Drops the trailing comma, so ["A","B"] returns "A,B".
                    retval = retval.Substring(0, retval.Length - 1);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return retval;
        }
        #endregion        
    }
}
