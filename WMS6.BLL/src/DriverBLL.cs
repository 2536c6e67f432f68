/*
 * Business layer for driver master data. Lists and single drivers are read through a shared driver
 * data access object, passing the first database ID and the caller's parameters. Insert, update
 * and delete each open their own connection and transaction from DataBase and pass them to every
 * data-access, carrier and audit call. They commit at the end, or roll back when an exception
 * occurs; the exception is logged and the caller gets an empty string. Inserts and updates check
 * the driver's carrier through a carrier data access object created per call. The check first
 * tests whether the carrier exists, then whether the user is authorised for it.
 */
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.Common;
using System.Collections.Generic;
using System;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using WMS6.IDAL;

namespace WMS6.BLL
{
    /// <summary>
    /// Implements the single-key base-info interface, with drivers addressed by DriverID.
    /// </summary>
    public class DriverBLL : IBaseInfo
    {
        /// <summary>
        /// Created once by the DataAccess factory and shared by all instances.
        /// </summary>
        private static readonly IDriverDA DriverDA = DataAccess.CreateDriverDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Database IDs of the current warehouse: index 0 for reads, the whole list for writes and
        /// for the update and delete audit overload. Null unless a warehouse constructor resolved
        /// it.
        /// </summary>
        private List<string> dataBaseID;

        /// <summary>
        /// Unlike the area-detail class, reads also pass this object to the data access layer, so
        /// even GetAllInfo needs the PubParasInfo constructor to have set it.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo null, so no data method can run on an instance built
        /// this way.
        /// </summary>
        public DriverBLL()
        {
        }

        /// <summary>
        /// Alerts C001 when the lookup returns null and C002 for an empty warehouse. pubParasInfo
        /// stays null, which every data method here reads.
        /// </summary>
        public DriverBLL(string currentWH)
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
        /// Same lookup, but alerts use the caller's language and the parameters are stored once the
        /// database IDs are found.
        /// </summary>
        public DriverBLL(PubParasInfo tempPubParasInfo)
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
                    // The newly created instance is overwritten at once, so the field holds the
                    // caller's argument.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region IBaseInfo 成员

        /// <summary>
        /// 获取所有
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            // The data access call receives the user parameters along with the first database ID.
            DataSet ds = DriverDA.GetAllDriver(dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据查询实体获取所有
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // The cast uses as, so a non-DriverQueryEntity argument leaves info null before its
            // fields are read.
            DriverQueryEntity info = obj as DriverQueryEntity;
            List<string> whereList = new List<string>();
            if (!string.IsNullOrEmpty(info.DriverID))
            {
                // Each non-empty field adds its column name followed by the raw value; DriverID
                // "D01" becomes " DRIVER_ID D01". Empty fields add nothing, so an empty entity
                // yields an empty list.
                whereList.Add(" DRIVER_ID " + info.DriverID);
            }
            if (!string.IsNullOrEmpty(info.DriverName))
            {
                whereList.Add(" DRIVER_NAME " + info.DriverName);
            }
            if (!string.IsNullOrEmpty(info.Sex))
            {
                whereList.Add(" SEX " + info.Sex);
            }
            if (!string.IsNullOrEmpty(info.Age))
            {
                whereList.Add(" AGE " + info.Age);
            }

            if (!string.IsNullOrEmpty(info.IdCard))
            {
                whereList.Add(" ID_CARD " + info.IdCard);
            }
            if (!string.IsNullOrEmpty(info.DriverCardNo))
            {
                whereList.Add(" DRIVER_CARD_NO " + info.DriverCardNo);
            }
            if (!string.IsNullOrEmpty(info.DriverCardType))
            {
                whereList.Add(" DRIVER_CARD_TYPE " + info.DriverCardType);
            }
            if (!string.IsNullOrEmpty(info.Telephone))
            {
                whereList.Add(" TELEPHONE " + info.Telephone);
            }

            if (!string.IsNullOrEmpty(info.Address))
            {
                whereList.Add(" ADDRESS " + info.Address);
            }
            if (!string.IsNullOrEmpty(info.Zip))
            {
                whereList.Add(" ZIP " + info.Zip);
            }
            if (!string.IsNullOrEmpty(info.Province))
            {
                whereList.Add(" PROVINCE " + info.Province);
            }
            if (!string.IsNullOrEmpty(info.City))
            {
                whereList.Add(" CITY " + info.City);
            }

            if (!string.IsNullOrEmpty(info.Status))
            {
                // Status and active flag use the DR. prefix, while the other columns are written
                // without a qualifier.
                whereList.Add(" DR.STATUS " + info.Status);
            }
            if (!string.IsNullOrEmpty(info.IsActive))
            {
                whereList.Add(" DR.IS_ACTIVE " + info.IsActive);
            }
            // Passes the filter list, the whole query entity, the first database ID and the user
            // parameters to the data access object.
            DataSet ds = DriverDA.GetDriverByQueryList(whereList, info, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 根据ID获取详细信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // Returns whatever the data access object yields for the ID.
            return DriverDA.GetDriverByID(id, dataBaseID[0], pubParasInfo);
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            string ret = string.Empty;
            // Everything from the duplicate check to the audit record runs on this one connection
            // and transaction.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                DriverInfo driverInfo = obj as DriverInfo;
                
                // A true result from the driver ID check raises F2510_001 with the driver ID.
                if (DriverDA.CheckDriverIDUnique(dataBase, trans, driverInfo.DriverID,dataBaseID[0]))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F2510_001", pubParasInfo.UserLanguage, new List<string> { driverInfo.DriverID });
                }
                // A carrier data access object is created on each call instead of held in a static
                // field.
                ICarrierDA CarrierDA = DataAccess.CreateCarrierDA();
                // A false result from the carrier check raises F2520_002. Only a true result leads
                // on to the authorisation check.
                if (!CarrierDA.CheckCarrierIDUnique(dataBase, trans, driverInfo.CarrierID,dataBaseID[0]))
                {
                    //承运商ID不存在
                    PublicMethod.GetInstance().ShowAlertMessage("F2520_002", pubParasInfo.UserLanguage);
                }
                else
                {
                    // The user parameters are passed so the data access object can test the
                    // carrier against the user; a false result raises F2140_002 with the carrier
                    // ID.
                    if (!CarrierDA.CheckAuthorizationCarrierUserID(dataBase, trans, driverInfo.CarrierID, dataBaseID[0], pubParasInfo))
                    {
                        //承运商[{0}]不在用户仓库
                        PublicMethod.GetInstance().ShowAlertMessage(" F2140_002", pubParasInfo.UserLanguage, new List<string>() { driverInfo.CarrierID });
                    }
                }
                // A new driver always starts as FREE, whatever status the caller set. The creator
                // is copied into UpdatedBy, and both dates take the current local time.
                driverInfo.Status = DriverStatus.FREE;
                driverInfo.UpdatedBy = driverInfo.CreatedBy;
                driverInfo.CreatedDate = DateTime.Now;
                driverInfo.UpdatedDate = DateTime.Now;
                // The audit record and the returned driver ID only follow a positive insert count;
                // the transaction is committed in either case.
                if (DriverDA.InsertDriver(dataBase, trans, driverInfo, dataBaseID) > 0)
                {
                    AuditDataBLL opeLog = new AuditDataBLL();
                    //统一更新审计日志表
                    opeLog.InsertAuditData<DriverInfo>(dataBase, trans, null, driverInfo, AuditAction.Insert, pubParasInfo.UserID, "DRIVER", dataBaseID[0]);
                    ret = driverInfo.DriverID;
                }
                // Commits the driver row and its audit record together.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Undoes the insert and the audit record; the exception is logged and the method
                // returns an empty string.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            string ret = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                DriverInfo driverInfo = obj as DriverInfo;
                // Update repeats the carrier checks from Insert but does not check the driver ID,
                // and it leaves Status as the caller supplied it.
                ICarrierDA CarrierDA = DataAccess.CreateCarrierDA();
                if (!CarrierDA.CheckCarrierIDUnique(dataBase, trans, driverInfo.CarrierID,dataBaseID[0]))
                {
                    //承运商ID不存在
                    PublicMethod.GetInstance().ShowAlertMessage("F2520_002", pubParasInfo.UserLanguage);
                }
                else
                {
                    if (!CarrierDA.CheckAuthorizationCarrierUserID(dataBase, trans, driverInfo.CarrierID, dataBaseID[0], pubParasInfo))
                    {
                        //承运商[{0}]不在用户仓库
                        PublicMethod.GetInstance().ShowAlertMessage(" F2140_002", pubParasInfo.UserLanguage, new List<string>() { driverInfo.CarrierID });
                    }
                }
                // Only UpdatedDate is refreshed; the creation fields are passed through as given.
                driverInfo.UpdatedDate = DateTime.Now;
                // The stored driver is read inside the transaction before the update, giving the
                // audit record its before image.
                DriverInfo oldDrInfo = DriverDA.GetDriverByID(dataBase, trans, driverInfo.DriverID, dataBaseID[0], pubParasInfo);
                if (DriverDA.UpdateDriver(dataBase, trans, driverInfo, dataBaseID) > 0)
                {
                    AuditDataBLL opeLog = new AuditDataBLL();
                    // This audit overload is given the whole database ID list, whereas Insert
                    // passes only the first ID.
                    opeLog.InsertAuditData<DriverInfo>(dataBase, trans, oldDrInfo, driverInfo, AuditAction.Update, pubParasInfo.UserID, "DRIVER", dataBaseID);
                    ret = driverInfo.DriverID;
                }
                // Commits even when the update count was zero; in that case the method returns an
                // empty string.
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }

            return ret;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            string ret=string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            try
            {
                // The before images are collected in the order of IDS, so driverInfoList[i]
                // belongs to IDS[i] in the audit loop.
                List<DriverInfo> driverInfoList = new List<DriverInfo>();
                DriverInfo DriverInfo = null;
                foreach (string item in IDS)
                {
                    DriverInfo = DriverDA.GetDriverByID(dataBase, trans, item, dataBaseID[0], pubParasInfo);
                    driverInfoList.Add(DriverInfo);
                }
                AuditDataBLL opeLog = new AuditDataBLL();
                // One call deletes all IDs. Audit records and result text are only written when it
                // reports a positive count.
                if (DriverDA.DeleteDriver(dataBase, trans, IDS, dataBaseID) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        opeLog.InsertAuditData<DriverInfo>(dataBase, trans, driverInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "DRIVER", dataBaseID);
                        // IDs are joined with commas: ["D01","D02"] builds "D01,D02," and the
                        // trailing comma is then removed, giving "D01,D02".
                        ret = ret + IDS[i] + ",";
                    }
                    ret = ret.Substring(0, ret.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                // The rollback covers the delete and every audit record, so a failure partway
                // through leaves no drivers deleted.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            return ret;
        }

        #endregion 
    }
}
