/*
 * Implements the IBaseInfo operations for tariffs against one warehouse database, using the first
 * of the database IDs resolved from the warehouse code at construction. Reads go straight to the
 * tariff data layer, and query filters are built as column-plus-value fragments. Insert, update
 * and delete each run in their own connection and transaction and write audit rows for the TARIFF
 * table. They commit on success, or roll back and pass the exception to the common error handler.
 * Insert first checks the referenced calendar group or rate for CalendarGroup and Fixed tariff
 * types.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;

namespace WMS6.BLL
{
    /// <summary>
    /// The base information management BLL
    /// </summary>
    public class TariffBLL : IBaseInfo
    {
        #region Init the static variables
        /// <summary>
        /// the data access objects
        /// </summary>
        private static readonly ITariffDA tariffDA = DataAccess.CreateTariffDA();
        /// <summary>
        /// Each data-access object is created once and shared by every instance. The rate and
        /// calendar group objects are used only by the checks in Insert.
        /// </summary>
        private static readonly ITariffDetailDA tariffDetailDA = DataAccess.CreateTariffDetailDA();
        private static readonly IRateDA rateDA = DataAccess.CreateRateDA();
        private static readonly ICalendarGroupDA calendarGroupDA = DataAccess.CreateCalendarGroupDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();


        #endregion

        /// <summary>
        /// Database IDs resolved from the warehouse; element 0 is used throughout. Null after the
        /// parameterless constructor or for an empty warehouse code.
        /// </summary>
        List<String> dataBaseID;

        /// <summary>
        /// Supplies the user ID for audit rows and the language for alerts. Set only by the
        /// PubParasInfo constructor, once the warehouse resolves.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        #region Init

        /// <summary>
        /// Initializes a new instance of the TariffBLL class
        /// </summary>
        public TariffBLL() { }

        /// <summary>
        /// Resolves the warehouse code. An empty code raises alert C002 and an unresolved one
        /// raises C001. pubParasInfo stays null with this constructor.
        /// </summary>
        public TariffBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if(dataBaseID ==null)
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
        /// Like the string constructor, but alerts use the user's language and the session
        /// parameters are kept on success.
        /// </summary>
        public TariffBLL(PubParasInfo tempPubParasInfo)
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

        #region GetAllTariff
        /// <summary>
        /// Gets all the tariffs
        /// </summary>
        /// <returns>TariffInfo DataSet</returns>
        public DataSet GetAllInfo()
        {
            return tariffDA.GetAllTariff(dataBaseID[0]);

        }
        #endregion

        #region GetTariffInfoByQueryEntity

        /// <summary>
        /// Gets the TariffInfo information for a paritcular uQueryEntity.
        /// </summary>
        /// <param name="obj">TariffQueryEntity</param>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The argument must be a TariffQueryEntity; the as-cast yields null for any other
            // type.
            TariffQueryEntity queryEntity = obj as TariffQueryEntity;
            List<string> whereClause = new List<string>();
            if (!string.IsNullOrEmpty(queryEntity.TariffID))
            {
                // The value is appended right after the column name, so it must carry its own
                // comparison: "= 'T1'" gives " TARIFF_ID = 'T1'".
                whereClause.Add(" TARIFF_ID " + queryEntity.TariffID);
            }

            if (!string.IsNullOrEmpty(queryEntity.Descr))
            {
                whereClause.Add(" DESCR " + queryEntity.Descr);
            }

            if (!string.IsNullOrEmpty(queryEntity.IsActive))
            {
                whereClause.Add(" IS_ACTIVE " + queryEntity.IsActive);
            }

            // With no filters set the list stays empty. The query entity itself is also passed to
            // the data layer.
            DataSet tariffDS = tariffDA.GetTariffByQueryList(whereClause, queryEntity, dataBaseID[0], pubParasInfo);

            return tariffDS;
        }
        #endregion

        #region GetTariffInfoByID
        /// <summary>
        /// Gets a TariffInfo view object by TariffID
        /// </summary>
        /// <param name="id">TariffID</param>
        public object GetInfoByID(string id)
        {
            // Reads outside any transaction, unlike the overload taking a DataBase and transaction
            // that Update and Delete use.
            TariffInfo tariffInfo = tariffDA.GetTariffByID(id, dataBaseID[0]);

            return tariffInfo;
        }
        #endregion

        #region InsertTariff
        /// <summary>
        /// Inserts a Tariff.
        /// </summary>
        /// <returns>Tariff ID</returns>
        public string Insert(object obj)
        {
            TariffInfo tariffInfo = obj as TariffInfo;
            string currentDataBaseID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string tariffID = string.Empty;
            try
            {
                //check the calendar group exists.
                if (tariffInfo.TariffType == TariffType.CalendarGroup)
                {
                    // For CalendarGroup tariffs, alert F9140_001 names TypeCode when
                    // CheckCalendarGroupIDUnique returns false for it within the transaction.
                    if (!calendarGroupDA.CheckCalendarGroupIDUnique(dataBase, transaction, tariffInfo.TypeCode, currentDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9140_001", pubParasInfo.UserLanguage, new List<string>() { tariffInfo.TypeCode });
                    }
                  
                }

                //check the rate exists.
                if (tariffInfo.TariffType == TariffType.Fixed)
                {
                    // For Fixed tariffs, alert F9140_004 names TypeCode when CheckRateIDUnique
                    // returns false for it.
                    if (!rateDA.CheckRateIDUnique(dataBase, transaction, tariffInfo.TypeCode, currentDataBaseID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F9140_004", pubParasInfo.UserLanguage, new List<string>() { tariffInfo.TypeCode });
                    }
                }
                //if the ID is empty, get the next number from database.

                if (String.IsNullOrEmpty(tariffInfo.TariffID))
                {
                    // A supplied TariffID is kept; otherwise the next TARIFF number is taken
                    // within the same transaction.
                    tariffInfo.TariffID = commonMethod.GenNextNumStr(dataBase,transaction,"TARIFF", currentDataBaseID);
                }

                // The creator is recorded as the first updater, and both timestamps come from the
                // local clock.
                tariffInfo.UpdatedBy = tariffInfo.CreatedBy;
                tariffInfo.CreatedDate = System.DateTime.Now;
                tariffInfo.UpdatedDate = System.DateTime.Now;
                // The ID and the audit row are produced only when the insert affected rows;
                // otherwise an empty string is returned after commit.
                if (tariffDA.InsertTariff(dataBase, transaction, tariffInfo, currentDataBaseID) > 0)
                {
                    tariffID =tariffInfo.TariffID;
                    //Insert the audit data
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    // The untyped argument is audited, so InsertAuditData is used with Object,
                    // while Delete uses TariffInfo.
                    auditDataBLL.InsertAuditData<Object>(dataBase, transaction, null, obj, AuditAction.Insert, pubParasInfo.UserID, "TARIFF", dataBaseID[0]);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            return tariffID;
        }
        #endregion

        #region UpdateTariff
        /// <summary>
        /// Update Tariff information
        /// </summary>
        public string Update(object obj)
        {
            TariffInfo tariffInfo = obj as TariffInfo;
            string currentDataBaseID = dataBaseID[0];
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string tariffID = string.Empty;
            try
            {
                //Get the original data
                TariffInfo beforeTarTariffInfo = tariffDA.GetTariffByID(dataBase, transaction, tariffInfo.TariffID, dataBaseID[0]);

                // An update affecting no rows leaves the returned ID empty and writes no audit
                // row.
                if (tariffDA.UpdateTariff(dataBase, transaction, tariffInfo, currentDataBaseID) > 0)
                {
                    tariffID = tariffInfo.TariffID;
                    //Insert the audit data
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<object>(dataBase, transaction, beforeTarTariffInfo, obj, AuditAction.Update, pubParasInfo.UserID, "TARIFF", dataBaseID[0]);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            return tariffID;
        }
        #endregion

        #region DeleteTariff
        /// <summary>
        /// Deletes the tariffs with the specified Tariff IDs
        /// <returns>the deleted Tariff IDs</returns>
        /// </summary>
        public String Delete(List<string> IDS)
        {
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            String strs = string.Empty;
            try
            {
                List<TariffInfo> deleteTariffInfoList = new List<TariffInfo>();
                TariffInfo deleteTariffInfo = null;
                foreach (string ID in IDS)
                {
                    // Collected in the order of IDS so that index i in the audit loop matches each
                    // ID with its own before image.
                    deleteTariffInfo = tariffDA.GetTariffByID(dataBase, transaction, ID, dataBaseID[0]);
                    deleteTariffInfoList.Add(deleteTariffInfo);
                }

                //Insert the audit data
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // All IDs are deleted in one call. Any affected row triggers one audit entry for
                // every requested ID.
                if (tariffDA.DeleteTariff(dataBase, transaction, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        auditDataBLL.InsertAuditData<TariffInfo>(dataBase, transaction, deleteTariffInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "TARIFF", dataBaseID[0]);

                        strs += IDS[i] + ",";
                    }
                    // Trims the trailing comma: ["T1", "T2"] yields "T1,T2".
                    strs = strs.Substring(0, strs.Length - 1);
                }

                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Error);
            }
            finally
            {
                connection.Close();
            }

            return strs;
        }
        #endregion
    }
}
