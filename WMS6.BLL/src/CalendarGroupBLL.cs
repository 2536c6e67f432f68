/*
 * Manages calendar groups together with their detail rows for one warehouse, using static
 * data-access objects for groups, details and tariffs. A constructor resolves the warehouse into
 * dataBaseID; the PubParasInfo constructor also keeps the caller's settings, which supply UserID
 * and UserLanguage to the writes. Insert, Update and Delete run their group changes and
 * AuditDataBLL entries on one DataBase transaction, and on failure roll back and pass the
 * exception to CommonErrorHandler. Insert writes detail rows afterwards through Copy, while Delete
 * first checks the tariffs that refer to each group before removing details and groups and
 * auditing them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.Common;

using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.IDAL;


namespace WMS6.BLL
{
    /// <summary>
    /// Every data and audit call here uses only dataBaseID[0], the first resolved database.
    /// </summary>
    public class CalendarGroupBLL : IBaseInfo
    {

        // init method of base.
        private static readonly ICalendarGroupDA CalendarGroupDA = DataAccess.CreateCalendarGroupDA();
        private List<string> dataBaseID;
        private PubParasInfo pubParasInfo = null;
        // init method of the current class.
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Detail rows are keyed by the group ID and are loaded, inserted and deleted through this
        /// object alongside their group.
        /// </summary>
        private static readonly ICalendarGroupDetailDA CalendarGroupDetailDA
                 = DataAccess.CreateCalendarGroupDetailDA();
        /// <summary>
        /// Used only by Delete, to find tariffs that refer to a calendar group.
        /// </summary>
        private static readonly ITariffDA tariffDA = DataAccess.CreateTariffDA();

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so every data method needs one of the warehouse
        /// constructors.
        /// </summary>
        public CalendarGroupBLL()
        {
        }
        /// <summary>
        /// class construct function.
        /// </summary>
        /// <param name="currentWH">currentWH.</param>
        public CalendarGroupBLL(string currentWH)
        {
            // An empty warehouse gives alert C002; an unresolved warehouse gives C001 and leaves
            // dataBaseID null.
            if (!string.IsNullOrEmpty(currentWH))
            {

                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                    return;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }

        }
        /// <summary>
        /// tempPubParasInfo must be non-null, and its settings are kept only when the warehouse
        /// lookup returns database IDs.
        /// </summary>
        public CalendarGroupBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001",tempPubParasInfo.UserLanguage);
                    return;
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }

            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002",tempPubParasInfo.UserLanguage);
            }

        }
        /// <summary>
        /// get all data from database.
        /// </summary>
        /// <returns>dataset.</returns>
        public DataSet GetAllInfo()
        {
            return CalendarGroupDA.GetAllCalendarGroup(dataBaseID[0]);
        }

        /// <summary>
        /// query message from database by query entity.
        /// </summary>
        /// <param name="obj">query entity.</param>
        /// <returns>dataset.</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // Entries are a space, a bare column name, a space and the raw value, e.g. Descr "D"
            // gives " DESCR D"; empty filters add nothing, and obj must be a
            // CalendarGroupQueryEntity or the first property read throws.
            CalendarGroupQueryEntity queryEntity = obj as CalendarGroupQueryEntity;
            List<string> queryList = new List<string>();
           
            //check value .
            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                queryList.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }
            if (!string.IsNullOrEmpty(queryEntity.CalendarGroupID))
            {
                queryList.Add(" CALENDAR_GROUP_ID " + queryEntity.CalendarGroupID);
            }
            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                queryList.Add(" DESCR " + queryEntity.Descr);
            }
            

            //query.
            DataSet ds = CalendarGroupDA.GetCalendarGroupByQueryList(queryList, queryEntity, dataBaseID[0]);
            return ds;

        }

        /// <summary>
        /// get message by id from database.
        /// </summary>
        /// <param name="calendarGroupID">calendar group id.</param>
        /// <returns></returns>
        public object GetInfoByID(string calendarGroupID)
        {

            CalendarGroupInfo calendarGroupInfo = (CalendarGroupInfo)
                                                   CalendarGroupDA.GetCalendarGroupByID(calendarGroupID, dataBaseID[0]);
            // Details are loaded only when the group exists, so an unknown ID returns null rather
            // than a group with no details.
            if (calendarGroupInfo != null)
            {
                calendarGroupInfo.CalendarGroupDetailInfos =
                    CalendarGroupDetailDA.GetCalendarGroupDetailByID(calendarGroupID, dataBaseID[0]);
            }
                
            return calendarGroupInfo;
        }

        /// <summary>
        /// add calendargroup message to database.
        /// </summary>
        /// <param name="obj">calendar group entity.</param>
        /// <returns>if success return  calendar group id, else return empty.</returns>
        public string Insert(object obj)
        {
            // The connection and transaction are opened outside the try, so a failure there
            // reaches the caller.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            CalendarGroupInfo calendarGroupInfo = obj as CalendarGroupInfo;
            string strCalendarGroupID = string.Empty;

            try
            {
                // When the caller supplies no ID, the next number is taken from GenNextNumStr on
                // the same transaction, before the insert.
                if (string.IsNullOrEmpty(calendarGroupInfo.CalendarGroupID))
                {
                    //gen calendar group id

                    calendarGroupInfo.CalendarGroupID
                        = commonMethod.GenNextNumStr(db, trans, " CALENDAR_GROUP", dataBaseID[0]);

                }


                // The creator is recorded as the last updater.
                calendarGroupInfo.UpdatedBy = calendarGroupInfo.CreatedBy;

                if (CalendarGroupDA.InsertCalendarGroup(db, trans, calendarGroupInfo, dataBaseID[0]) > 0)
                {

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The audit has no old value and is written only when the insert affected
                    // rows.
                    auditDataBLL.InsertAuditData<CalendarGroupInfo>(db, trans, null, calendarGroupInfo,
                    AuditAction.Insert, pubParasInfo.UserID, "CALENDAR_GROUP",dataBaseID[0]);



                    strCalendarGroupID = calendarGroupInfo.CalendarGroupID;
                    
                }



                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            // Details are written after the header transaction is committed and the connection
            // closed, each stamped with the returned group ID.
            Copy(strCalendarGroupID, calendarGroupInfo);
            return strCalendarGroupID;
        }


        /// <summary>
        /// Sets strContractID as the CalendarGroupID and the current user as creator on every
        /// detail of the entity, then inserts each detail through the call that takes no db or
        /// trans; a null or empty detail list does nothing.
        /// </summary>
        private void Copy(string strContractID,CalendarGroupInfo calendarGroupInfo)
        {
            if ((calendarGroupInfo.CalendarGroupDetailInfos != null) && (calendarGroupInfo.CalendarGroupDetailInfos.Count > 0))
            {
                for (int i = 0; i < calendarGroupInfo.CalendarGroupDetailInfos.Count; i++)
                {
                    calendarGroupInfo.CalendarGroupDetailInfos[i].CalendarGroupID = strContractID;
                    calendarGroupInfo.CalendarGroupDetailInfos[i].CreatedBy = pubParasInfo.UserID;
                    CalendarGroupDetailDA.InsertCalendarGroupDetail(
                        calendarGroupInfo.CalendarGroupDetailInfos[i], dataBaseID[0]);

                }

            }
            
        }

        /// <summary>
        /// update calendar group message to database.
        /// </summary>
        /// <param name="obj">calendar group entity.</param>
        /// <returns></returns>
        public string Update(object obj)
        {

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string strCalendarGroupID = string.Empty;

            try
            {
                //entity.
                CalendarGroupInfo calendarGroupInfo = obj as CalendarGroupInfo;
                // The stored group is read on the transaction before the update so the audit
                // records old and new values; Update does not touch detail rows.
                CalendarGroupInfo oldcalendarGroupInfo = CalendarGroupDA.GetCalendarGroupByID(db, trans, calendarGroupInfo.CalendarGroupID, dataBaseID[0]);
                if (CalendarGroupDA.UpdateCalendarGroup(db, trans, calendarGroupInfo, dataBaseID[0]) > 0)
                {

                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<CalendarGroupInfo>(db, trans, oldcalendarGroupInfo, calendarGroupInfo,
                    AuditAction.Update, pubParasInfo.UserID, "CALENDAR_GROUP",dataBaseID[0]);



                    strCalendarGroupID = calendarGroupInfo.CalendarGroupID;

                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }

            return strCalendarGroupID ;
            
        }

        /// <summary>
        /// delete calendar group from database.
        /// </summary>
        /// <param name="calendarGroupIDS">calendar group ids.</param>
        /// <returns></returns>
        public string Delete(List<string> calendarGroupIDS)
        {
            string strClandarGroupID = string.Empty;
            string errorString = string.Empty;
            // Before anything is deleted, each group is checked for tariffs with type code
            // CalendarGroup that refer to it; the found tariff IDs are joined with ';' and the
            // last one trimmed, e.g. T1 and T2 give "T1;T2", and passed to alert F9140_005.
            foreach (string canlendarItem in calendarGroupIDS)
            {
                string clandarIDItem = canlendarItem;
                List<TariffInfo> tariffList = tariffDA.GetTariffByByTypeCode("CalendarGroup", clandarIDItem, dataBaseID[0]);
                if (tariffList != null && tariffList.Count > 0)
                {
                    for (int i = 0; i < tariffList.Count; i++)
                    {
                        errorString = errorString + tariffList[i].TariffID + ";";
                    }
                    if (!string.IsNullOrEmpty(errorString))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9140_005",pubParasInfo.UserLanguage,
                            new List<string>() { errorString.Substring(0, errorString.Length - 1) });
                    }
                }

            }

            // The transaction is opened only after all tariff checks have run.
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                List<CalendarGroupInfo> calendarGroupList = new List<CalendarGroupInfo>();
                CalendarGroupInfo item = null;
                // Each group and its details are loaded first so the audit can record what is
                // deleted; calendarGroupList follows the order of calendarGroupIDS, which the
                // audit loop relies on by index, and an unknown ID leaves item null so the detail
                // assignment throws and the whole delete rolls back.
                foreach (string row in calendarGroupIDS)
                {
                    string strCalendarGroupID = row;

                    item = (CalendarGroupInfo)CalendarGroupDA.GetCalendarGroupByID(db, trans, strCalendarGroupID, dataBaseID[0]);
                    item.CalendarGroupDetailInfos = CalendarGroupDetailDA.GetCalendarGroupDetailByID(db, trans, strCalendarGroupID, dataBaseID[0]);
                    calendarGroupList.Add(item);
                }


                AuditDataBLL auditDataBLL = new AuditDataBLL();
                //Delete the CalendarGroup Detail
                foreach (string rows in calendarGroupIDS)
                {
                    string strCalendarGroupID = rows;
                    // Details are removed before their groups.
                    CalendarGroupDetailDA.DeleteCalendarGroupDetail(db, trans, strCalendarGroupID, dataBaseID[0]);
                }

                // Its row count is not checked: audit entries and the returned ID list are
                // produced for every requested ID.
                CalendarGroupDA.DeleteCalendarGroup(db, trans, calendarGroupIDS, dataBaseID[0]);

                for (int i = 0; i < calendarGroupIDS.Count; i++)
                {
                    // One audit entry for the group, then one per detail row under
                    // CALENDAR_GROUP_DETAIL, each with null as the new value.
                    auditDataBLL.InsertAuditData<CalendarGroupInfo>(db, trans, calendarGroupList[i], null,
                    AuditAction.Delete, pubParasInfo.UserID, "CALENDAR_GROUP",dataBaseID[0]);
                    if ((calendarGroupList[i].CalendarGroupDetailInfos != null) && (calendarGroupList[i].CalendarGroupDetailInfos.Count > 0))
                    {
                        for (int detailIndex = 0; detailIndex < calendarGroupList[i].CalendarGroupDetailInfos.Count; detailIndex++)
                        {
                            auditDataBLL.InsertAuditData<CalendarGroupDetailInfo>(db, trans, calendarGroupList[i].CalendarGroupDetailInfos[detailIndex], null, 
                                AuditAction.Delete, pubParasInfo.UserID, "CALENDAR_GROUP_DETAIL",dataBaseID[0]);
                        }

                    }
                    // IDs are joined with commas; the trailing comma is cut on return.
                    strClandarGroupID = strClandarGroupID + calendarGroupIDS[i] + ",";

                }



                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBaseLog);
            }
            finally
            {
                conn.Close();
            }
            // An empty result comes from an empty input or an exception raised before the audit
            // loop.
            if (strClandarGroupID.Length > 0)
                return strClandarGroupID.Substring(0, strClandarGroupID.Length - 1);
            else
                return "";
        }





    }
}
