/*
 * Maintains carton records for one warehouse. Reads go straight to the carton data-access object.
 * Insert, update and delete each open their own connection and transaction, write the carton rows
 * and an audit row through AuditDataBLL, then commit, or roll back on an exception. The
 * constructors resolve the warehouse to a list of database IDs that every method needs: reads use
 * its first entry and writes pass the whole list. The write methods also read the user ID from the
 * parameters given to the PubParasInfo constructor.
 */
using System;
using System.Data;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DBUtility;
using System.Data.Common;
using System.Collections.Generic;
using WMS6.Common;

namespace WMS6.BLL
{
    public class CartonBLL : IBaseInfo
    {
        /// <summary>
        /// Created once by the factory and shared by every instance; each call passes the warehouse
        /// database ID explicitly.
        /// </summary>
        private static readonly ICartonDA cartonDA = DataAccess.CreateCartonDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// If an alert is raised and construction still completes, this stays null and any later
        /// dataBaseID[0] fails.
        /// </summary>
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// C001 is raised when the warehouse maps to no database list and C002 when no warehouse is
        /// given; this overload never sets pubParasInfo.
        /// </summary>
        public CartonBLL(string currentWH)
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
        /// Does the same lookup as the string overload, but alerts use the caller's language, and
        /// the parameters are kept only when the lookup succeeds.
        /// </summary>
        public CartonBLL(PubParasInfo tempPubParasInfo)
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
        /// <summary>
        /// Reads outside any transaction, against the first database ID only.
        /// </summary>
        public DataSet GetAllInfo()
        {
            DataSet ds = cartonDA.GetAllCarton(dataBaseID[0]);
            return ds;
        }

        /// <summary>
        /// Each filled-in field adds one entry made of the column name followed directly by its
        /// value, and empty fields add nothing, so an all-empty entity yields an empty list.
        /// Anything other than a CartonQueryEntity leaves cartonQuery null, and the first property
        /// read throws.
        /// </summary>
        public DataSet GetInfoByQueryEntity(Object obj)
        {
            CartonQueryEntity cartonQuery = obj as CartonQueryEntity;
            List<string> paramList = new List<string>();
            if (!string.IsNullOrEmpty(cartonQuery.CartonID))
            {
                paramList.Add("Carton_ID" + cartonQuery.CartonID);
            }
            if (!string.IsNullOrEmpty(cartonQuery.CartonGroup))
            {
                paramList.Add("Carton_Group" + cartonQuery.CartonGroup);
            }
            if (!string.IsNullOrEmpty(cartonQuery.CartonType))
            {
                paramList.Add("Carton_Type" + cartonQuery.CartonType);
            }
            if (!string.IsNullOrEmpty(cartonQuery.Description))
            {
                paramList.Add("Description" + cartonQuery.Description);
            }
            if (!string.IsNullOrEmpty(cartonQuery.IsActive))
            {
                paramList.Add(" IS_ACTIVE " + cartonQuery.IsActive);
            }
            DataSet ds = cartonDA.GetCartonByQueryList(paramList, cartonQuery, dataBaseID[0]);
            return ds;
        }

        public Object GetInfoByID(string cartonID)
        {
            return cartonDA.GetCartonByID(cartonID, dataBaseID[0]);
        }

        /// <summary>
        /// The new carton ID is drawn from the CARTON counter on the same transaction as the insert
        /// and its audit row. Returns that ID, or an empty string when no row was inserted or when
        /// an exception reached the handler and it returned.
        /// </summary>
        public string Insert(Object obj)
        {
            string cartonIDNew = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                CartonInfo createCarton = obj as CartonInfo;
                createCarton.CartonID = commonMethod.GenNextNumStr(database, tran, "CARTON", dataBaseID[0]);
                createCarton.CreatedDate = DateTime.Now;
                createCarton.UpdatedDate = DateTime.Now;
                createCarton.CreatedBy = pubParasInfo.UserID;
                createCarton.UpdatedBy = pubParasInfo.UserID;
                // The audit row and the returned ID depend on the insert reporting affected rows;
                // the commit runs either way.
                if (cartonDA.InsertCarton(database, tran, createCarton, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<CartonInfo>(database, tran, null, createCarton, AuditAction.Insert, pubParasInfo.UserID, "CARTON", dataBaseID);
                    cartonIDNew = createCarton.CartonID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any failure, including a null pubParasInfo, undoes everything done on tran
                // before the error is logged.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                // Closing in finally releases the connection on both the commit path and the
                // rollback path.
                conn.Close();
            }
            return cartonIDNew;
        }

        /// <summary>
        /// The stored row is read on the same transaction before the update, so the audit gets both
        /// the before and the after image. Returns the carton ID when a row was updated and an
        /// empty string otherwise.
        /// </summary>
        public string Update(Object obj)
        {
            string strCartonID = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                CartonInfo modifyCarton = obj as CartonInfo;
                modifyCarton.UpdatedDate = DateTime.Now;
                CartonInfo oldCarton = cartonDA.GetCartonByID(database, tran, modifyCarton.CartonID, dataBaseID[0]);
                if (cartonDA.UpdateCarton(database, tran, modifyCarton, dataBaseID) > 0)
                {
                    AuditDataBLL auditData = new AuditDataBLL();
                    auditData.InsertAuditData<CartonInfo>(database, tran, oldCarton, modifyCarton, AuditAction.Update, pubParasInfo.UserID, "CARTON", dataBaseID);
                    strCartonID = modifyCarton.CartonID;
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return strCartonID;
        }

        /// <summary>
        /// All before-images are loaded before DeleteCarton runs, while the rows can still be read.
        /// oldCartonList[i] lines up with cartonIDs[i] for the audit loop.
        /// </summary>
        public string Delete(List<string> cartonIDs)
        {
            string cartonID = string.Empty;
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<CartonInfo> oldCartonList = new List<CartonInfo>();
                CartonInfo oldCarton = null;
                foreach (string cartonIDTemp in cartonIDs)
                {
                    oldCarton = cartonDA.GetCartonByID(database, tran, cartonIDTemp, dataBaseID[0]);
                    oldCartonList.Add(oldCarton);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                if (cartonDA.DeleteCarton(database, tran, cartonIDs, dataBaseID) > 0)
                {
                    for (int i = 0; i < cartonIDs.Count; i++)
                    {
                        auditData.InsertAuditData<CartonInfo>(database, tran, oldCartonList[i], null, AuditAction.Delete, pubParasInfo.UserID, "CARTON", dataBaseID);
                        cartonID += cartonIDs[i] + ",";
                    }
                    // Drops the trailing comma: C1 and C2 build "C1,C2," and return "C1,C2".
                    cartonID = cartonID.Substring(0, cartonID.Length - 1);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return cartonID;
        }
    }
}
