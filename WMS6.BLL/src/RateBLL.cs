/*
 * Maintains rate headers and their detail lines, implementing IBaseInfo's query, insert, update
 * and delete operations. A constructor resolves the warehouse to a database ID list; methods use
 * its first entry, and writes also read pubParasInfo for the user ID and alert language. Header
 * writes run in a transaction on a new DataBase connection and add an audit row with before and
 * after images, while detail lines are inserted by Copy after that transaction has closed. Delete
 * raises alerts for rates still referenced by Fixed tariffs or calendar group details before
 * opening its transaction, then removes details before headers.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Data;

using WMS6.DBUtility;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// Rate Business Layer
    /// </summary>
    public class RateBLL : IBaseInfo
    {
        #region Field

        /// <summary>
        /// Static data-access objects shared by all instances; every call receives the database ID
        /// explicitly.
        /// </summary>
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();
        private static readonly IRateDetailDA rateDetailDA = DataAccess.CreateRateDetailDA();
        private static readonly ICalendarGroupDetailDA calendarGroupDetailDA = DataAccess.CreateCalendarGroupDetailDA();
        /// <summary>
        /// Tariff and calendar group detail lookups exist to find references to a rate before it is
        /// deleted.
        /// </summary>
        private static readonly ITariffDA tariffDA = DataAccess.CreateTariffDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Set by a warehouse constructor from GetDataBaseID; only element 0 is passed on. It stays
        /// null with the parameterless constructor.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Source of UserID for audit rows and UserLanguage for alerts; set only by the
        /// PubParasInfo constructor after a successful database lookup.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        #endregion

        #region Construct Method
        /// <summary>
        /// Default Construct Method 
        /// </summary>
        public RateBLL()
        { }

        /// <summary>
        /// Construct Method 
        /// </summary>
        /// <param name="currentWH">Current WH ID</param>
        public RateBLL(string currentWH)
        {
            // Empty warehouse ID reports alert C002; a warehouse with no database mapping reports
            // C001.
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
        /// Construct Method 
        /// </summary>
        /// <param name="tempPubParasInfo">PubParasInfo</param>
        public RateBLL(PubParasInfo tempPubParasInfo)
        {
            // Same lookup as the string constructor, with alerts in the caller's language;
            // pubParasInfo is kept only when a database ID list was found.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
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

        #region Select
        /// <summary>
        /// Get All RateInfo And Detail Infos From Default Data Base
        /// </summary>
        /// <returns>RateInfo Entity List DataSet</returns>
        public DataSet GetAllInfo()
        {
            return rateDA.GetAllRate(dataBaseID[0]);
        }

        /// <summary>
        /// Get RateInfo By RateID
        /// </summary>
        /// <param name="obj">RateID</param>
        /// <returns>RateInfo DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a RateQueryEntity; the as cast yields null for anything else and the
            // first property access then throws.
            RateQueryEntity rateQueryEntity = obj as RateQueryEntity;

            // Each non-empty filter adds one entry of a column name followed by the raw value; an
            // entity with all filters empty sends an empty list.
            List<string> whereStr = new List<string>();

            if (!string.IsNullOrEmpty(rateQueryEntity.RateID))
            {
                whereStr.Add(" RATE_ID " + rateQueryEntity.RateID);
            }

            if (!string.IsNullOrEmpty(rateQueryEntity.RateName))
            {
                whereStr.Add(" RATE_NAME " + rateQueryEntity.RateName);
            }

            if (!string.IsNullOrEmpty(rateQueryEntity.IsActive))
            {
                whereStr.Add(" IS_ACTIVE " + rateQueryEntity.IsActive);
            }

            DataSet rateDS = rateDA.GetRateByQueryList(whereStr, rateQueryEntity, dataBaseID[0],pubParasInfo);

            return rateDS;
        }

        /// <summary>
        /// Get RateInfo And Detail Infos By ID
        /// </summary>
        /// <param name="id">Rate ID</param>
        /// <returns>RateInfo Entity By ID</returns>
        public object GetInfoByID(string id)
        {
            // Details are loaded only when the header exists, so an unknown ID returns null rather
            // than an empty rate.
            RateInfo rateInfo = rateDA.GetRateByID(id, dataBaseID[0]);
            if (rateInfo != null)
            {
                rateInfo.RateDetailInfos = rateDetailDA.GetRateDetailByID(id, dataBaseID[0],pubParasInfo);
            }

            return rateInfo;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Insert RateInfo And Detail Infos
        /// </summary>
        /// <param name="obj">RateInfo Entity</param>
        public string Insert(object obj)
        {
            // obj is cast with as, so a non-RateInfo argument becomes null and fails at the first
            // property read inside the try.
            RateInfo rateInfo = obj as RateInfo;

            string strDatabase = (dataBaseID[0]);

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strRateID = string.Empty;
            try
            {
                // key define business exception
                if (rateDA.CheckRateIDUnique(db, trans,rateInfo.RateID, strDatabase))
                {
                    // A rate ID that already exists reports alert F9190_002 with that ID.
                    PublicMethod.GetInstance().ShowAlertMessage("F9190_002", pubParasInfo.UserLanguage, new List<string>() { rateInfo.RateID });
                }
                //Generate Rate ID.
                if (string.IsNullOrEmpty(rateInfo.RateID))
                {
                    // A blank RateID is filled from the "RATE" number sequence inside the same
                    // transaction as the header insert.
                    rateInfo.RateID = commonMethod.GenNextNumStr(db, trans, "RATE", strDatabase);
                }
                // UpdatedBy is copied from CreatedBy and both dates are set to now, so a new
                // header starts with matching created and updated stamps.
                rateInfo.UpdatedBy = rateInfo.CreatedBy;
                rateInfo.CreatedDate = System.DateTime.Now;
                rateInfo.UpdatedDate = System.DateTime.Now;
                //insert header table
                if (rateDA.InsertRate(db, trans, rateInfo, strDatabase) > 0)
                {
                    // The ID is returned, and the audit row written, only when the header insert
                    // reports at least one row; otherwise the method returns an empty string.
                    strRateID = rateInfo.RateID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // Audit before-image is null and after-image is the caller's object, recorded
                    // against table name "RATE".
                    auditDataBLL.InsertAuditData<object>(db, trans, null, obj, AuditAction.Insert, pubParasInfo.UserID, "RATE", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // On any exception the header and audit insert are rolled back and the error goes
                // to CommonErrorHandler.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            // Runs after the connection is closed, so detail inserts are not part of the header
            // transaction and are not rolled back with it.
            Copy(strRateID, rateInfo);
            return strRateID;
        }

        /// <summary>
        /// Stamps each detail line with the given rate ID and the current user, then inserts it
        /// through InsertRateDetail without a transaction; a null or empty detail list inserts
        /// nothing.
        /// </summary>
        private void Copy(string strContractID, RateInfo rateInfo)
        {
            //Copy Detail
            if (rateInfo.RateDetailInfos != null && rateInfo.RateDetailInfos.Count > 0)
            {
                foreach (RateDetailInfo rateDetailInfo in rateInfo.RateDetailInfos)
                {
                    rateDetailInfo.RateID = strContractID;
                    rateDetailInfo.CreatedBy = pubParasInfo.UserID;
                    rateDetailDA.InsertRateDetail(rateDetailInfo, dataBaseID[0]);
                }
            }
        }

        #endregion

        #region Update

        /// <summary>
        /// Update RateInfo And Detail Infos
        /// </summary>
        /// <param name="obj">RateInfo Entity</param>
        public string Update(object obj)
        {
            RateInfo rateInfo = obj as RateInfo;

            string strDatabase = (dataBaseID[0]);

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strRateID = string.Empty;
            try
            {
                // The before-image is read through the same transaction so the audit row compares
                // the stored header with the caller's new values.
                RateInfo rateInfoBak = rateDA.GetRateByID(db,trans,rateInfo.RateID, dataBaseID[0]);
                // Only the header is updated; detail lines in the passed RateInfo are not written
                // here.
                if (rateDA.UpdateRate(db, trans, rateInfo, strDatabase) > 0)
                {
                    // An update that affects no rows returns an empty string and writes no audit
                    // row.
                    strRateID = rateInfo.RateID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<object>(db, trans, rateInfoBak, obj, AuditAction.Update, pubParasInfo.UserID, "RATE", dataBaseID[0]);
                }
                trans.Commit();              
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return strRateID;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete RateInfo And Detail Infos 
        /// </summary>
        /// <param name="IDS">Rate IDs</param>
        public string Delete(List<string> IDS)
        {
            string strRateIDS = string.Empty;
            string strContractIDS = string.Empty;

            foreach (string strRateID in IDS)
            {
                // A rate referenced by a "Fixed" tariff or by a calendar group detail line is
                // reported before anything is deleted.
                List<TariffInfo> tariffInfos = tariffDA.GetTariffByByTypeCode("Fixed", strRateID, dataBaseID[0]);
                List<CalendarGroupDetailInfo> calendarGroupDetailInfos = calendarGroupDetailDA.GetCalendarGroupDetailByByRateID(strRateID, dataBaseID[0]);
                if (tariffInfos != null && tariffInfos.Count > 0)
                {
                    for (int i = 0; i < tariffInfos.Count; i++)
                    {
                        // strRateIDS is not reset between rates, so a later alert also lists
                        // tariff IDs found for earlier rates in IDS.
                        strRateIDS = strRateIDS + tariffInfos[i].TariffID + ";";
                    }

                    if (!string.IsNullOrEmpty(strRateIDS))
                    {
                        // The trailing ";" is trimmed for the message: tariffs T1 and T2 give
                        // "T1;T2;", shown as "T1;T2".
                        PublicMethod.GetInstance().ShowAlertMessage("F9190_003", pubParasInfo.UserLanguage, new List<string>() { strRateIDS.Substring(0, strRateIDS.Length - 1) });
                    }
                }
                if (calendarGroupDetailInfos != null && calendarGroupDetailInfos.Count > 0)
                {
                    for (int i = 0; i < calendarGroupDetailInfos.Count; i++)
                    {
                        strContractIDS = strContractIDS + calendarGroupDetailInfos[i].CalendarGroupID + "[" + calendarGroupDetailInfos[i].LineID + "];";
                    }
                    if (!string.IsNullOrEmpty(strContractIDS))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9190_004", pubParasInfo.UserLanguage, new List<string>() { strContractIDS.Substring(0, strContractIDS.Length - 1) });
                    }
                }
            }


            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strCannotDelIDS = string.Empty;

            try
            {

                #region 获取审计数据

                // Before-images are collected in the same order as IDS, so auditDataList[i]
                // belongs to IDS[i] in the audit loop below.
                List<RateInfo> auditDataList = new List<RateInfo>();
                RateInfo auditRateInfo = null;

                foreach (string strRateID in IDS)
                {
                    auditRateInfo = rateDA.GetRateByID(db, trans, strRateID, dataBaseID[0]);
                    auditDataList.Add(auditRateInfo);
                }

                #endregion

                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //Delete Detail First
                foreach (string strRateID in IDS)
                {
                    // Details are deleted before the header so no detail row is left pointing at a
                    // removed rate.
                    rateDetailDA.DeleteRateDetail(db, trans, strRateID, dataBaseID[0]);
                }

                //Delete Header

                if (rateDA.DeleteRate(db, trans, IDS, dataBaseID[0]) > 0)
                {
                    // Audit rows and the returned list are produced only when the header delete
                    // affects at least one row; each ID in IDS is then audited and listed.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<RateInfo>(db, trans, auditDataList[i], null, AuditAction.Delete, pubParasInfo.UserID, "RATE", dataBaseID[0]);
                        strCannotDelIDS = strCannotDelIDS + IDS[i] + ",";
                    }
                    // The trailing comma is dropped, so IDS ["R1","R2"] returns "R1,R2".
                    strCannotDelIDS = strCannotDelIDS.Substring(0, strCannotDelIDS.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back the detail and header deletes together.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }
            return strCannotDelIDS;
        }

        #endregion
    }
}
