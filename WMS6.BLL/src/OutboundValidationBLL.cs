/*
 * Manages outbound validation records for one warehouse database. The constructors resolve the
 * warehouse to a list of database IDs, and every query and write then uses the first entry of that
 * list. Reads go straight to the data-access layer, and the single-record lookup also fills in
 * that record's detail lines. Insert, Update and Delete each open their own connection and
 * transaction and run their checks and writes inside it. Each commits on success, rolls back and
 * hands the exception to the common error handler on failure, and closes the connection in every
 * case. Insert and Update also need the user parameters that only the PubParasInfo constructor
 * sets.
 */
using System;
using System.Collections.Generic;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using System.Data.Common;
using WMS6.DBUtility;
using System.Data.SqlClient;
using WMS6.Common;

namespace WMS6.BLL
{
    public class OutboundValidationBLL : IBaseInfo
    {

        /// <summary>
        /// These data-access objects are created once through the factory and shared by every
        /// instance. The warehouse database is chosen on each call by passing a database ID, not by
        /// the object itself.
        /// </summary>
        private static readonly IOutboundValidationDA OutboundValidationDA = DataAccess.CreateOutboundValidationDA();
        private static readonly IOutboundValidationDetailDA OutboundValidationDetailDA = DataAccess.CreateOutboundValidationDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();

        /// <summary>
        /// Database IDs resolved from the current warehouse. The field stays null after the
        /// parameterless constructor or a failed lookup. Every method indexes entry 0, so a working
        /// instance needs a warehouse that resolves.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// The caller's session parameters. Only the PubParasInfo constructor sets this, and only
        /// when the lookup succeeds. Insert and Update read its UserID for owner and customer
        /// authorization and for the audit entry.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Creates an instance with no warehouse, so dataBaseID and pubParasInfo both stay null.
        /// </summary>
        public OutboundValidationBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse to its database IDs. Alert C001 is raised when the lookup returns
        /// null, and C002 when no warehouse is given. pubParasInfo is not set here, so Insert and
        /// Update, which read the user ID, need the other constructor.
        /// </summary>
        public OutboundValidationBLL(string currentWH)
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
        /// Resolves the database in the same way as the string constructor, but the alerts use the
        /// caller's language and the parameters are kept only when the lookup succeeds.
        /// tempPubParasInfo must not be null, because CurrentWH is read before any check.
        /// </summary>
        public OutboundValidationBLL(PubParasInfo tempPubParasInfo)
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
                    // The field ends up referring to the caller's own object, so later changes the
                    // caller makes to it are visible here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        /// <summary>
        /// 获取所有信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllInfo()
        {
            return OutboundValidationDA.GetAllOutboundValidation(dataBaseID[0]);
        }

        /// <summary>
        /// 通过查询语句获取信息
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be an OutboundValidationQueryEntity. Any other type gives null here, and
            // the property reads below would then fail.
            OutboundValidationQueryEntity outboundInfoQuery = obj as OutboundValidationQueryEntity;
            // Each filter is a column name followed by the raw value: ValidationID "V01" gives "
            // VALIDATION_ID V01". Empty fields add nothing, so an all-empty query entity passes an
            // empty list.
            List<string> queryInfo = new List<string>();
            if (!string.IsNullOrEmpty(outboundInfoQuery.ValidationID))
            {
                queryInfo.Add(" VALIDATION_ID " + outboundInfoQuery.ValidationID);
            }
            if (!string.IsNullOrEmpty(outboundInfoQuery.Descr))
            {
                queryInfo.Add(" DESCR " + outboundInfoQuery.Descr);
            }
            if (!string.IsNullOrEmpty(outboundInfoQuery.IsActive))
            {
                queryInfo.Add(" IS_ACTIVE " + outboundInfoQuery.IsActive);
            }
            return OutboundValidationDA.GetOutboundValidationByQueryList(queryInfo, outboundInfoQuery, dataBaseID[0]);
        }

        /// <summary>
        /// 通过单号获取信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public object GetInfoByID(string id)
        {
            // Returns null when no header matches id. Otherwise it attaches the detail lines
            // fetched by the same id before returning the header as an object.
            OutboundValidationInfo outboundInfo = OutboundValidationDA.GetOutboundValidationByID(id, dataBaseID[0]);
            if (outboundInfo != null)
            {
                outboundInfo.OutboundValidationDetailInfos = OutboundValidationDetailDA.GetOutboundValidationDetailByList(id, dataBaseID[0]);
            }
            return outboundInfo;
        }

        /// <summary>
        /// 插入
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Insert(object obj)
        {
            // obj must be an OutboundValidationInfo. The same obj is later recorded as the new
            // value in the audit entry.
            OutboundValidationInfo outboundInfo = obj as OutboundValidationInfo;
            string db = dataBaseID[0];

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            // The connection and transaction belong to this call alone. The SKU check, the insert
            // and the audit write all take tran, so a failure at any of them rolls all of them
            // back together.
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnString = string.Empty;

            try
            {
                IOwnerDA ownerAccess = DataAccess.CreateOwnerDA();
                // The checks run in a fixed order: the owner exists, the user may act for the
                // owner, the SKU exists under that owner, the consignee exists, and the user may
                // act for the consignee. The first failure throws, so only that problem is
                // reported. For example, an unknown owner O1 stops with "O1 货主不存在!" (owner does
                // not exist) before any SKU lookup.
                if (!ownerAccess.CheckTradePartnerIDUnique(outboundInfo.OwnerID, db))
                {
                    throw new Exception(outboundInfo.OwnerID + "货主不存在!");
                }

                if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, outboundInfo.OwnerID))
                {
                    throw new Exception("没有" + outboundInfo.OwnerID + "货主权限!");
                }
                if (!skuDA.CheckSkuIDUnique(dataBase,tran,outboundInfo.OwnerID, outboundInfo.SkuID, dataBaseID[0]))
                {
                    throw new Exception(outboundInfo.SkuID + "货品不存在!");
                }

                if (!customerDA.CheckCustomerIDUnique(outboundInfo.ConsigneeID, db))
                {
                    throw new Exception(outboundInfo.ConsigneeID + "客户不存在!");
                }
                if (!customerDA.CheckAuthorizationCustomerIDUserID(outboundInfo.ConsigneeID, db, pubParasInfo))
                {
                    throw new Exception("没有" + outboundInfo.ConsigneeID + "客户权限!");
                }

                // The creator is also recorded as the last updater. Both timestamps take the local
                // time of the running process.
                outboundInfo.UpdatedBy = outboundInfo.CreatedBy;
                outboundInfo.CreatedDate = System.DateTime.Now;
                outboundInfo.UpdatedDate = System.DateTime.Now;

                // A positive affected-row count is the success test. Only then is the ValidationID
                // returned and an audit entry written, with no old value, the Insert action and
                // table name OUTBOUND_VALIDATION. A zero count still commits, and the method
                // returns an empty string.
                if (OutboundValidationDA.InsertOutboundValidation(dataBase,tran,outboundInfo,db) > 0)
                {
                    returnString = outboundInfo.ValidationID;
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<object>(dataBase,tran,null, obj, AuditAction.Insert, pubParasInfo.UserID, "OUTBOUND_VALIDATION", dataBaseID[0]);
                }
                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failed check or a database error undoes the transaction before the handler
                // logs it as a data-access exception. If the handler returns, the result is the
                // empty string.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            return returnString;
        }

        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public string Update(object obj)
        {
            // Runs the same five checks as Insert, in the same order and in its own transaction.
            // Unlike Insert, it leaves the created and updated fields exactly as the caller
            // supplied them.
            OutboundValidationInfo outboundInfo = obj as OutboundValidationInfo;
            string db = dataBaseID[0];

            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnString = string.Empty;

            try
            {

                if (!ownerDA.CheckTradePartnerIDUnique(outboundInfo.OwnerID, db))
                {
                    throw new Exception(outboundInfo.OwnerID + "货主不存在!");
                }

                if (!commonMethod.CheckAuthorizationOwnerByUserID(pubParasInfo.UserID, outboundInfo.OwnerID))
                {
                    throw new Exception("没有" + outboundInfo.OwnerID + "货主权限!");
                }
                if (!skuDA.CheckSkuIDUnique(dataBase,tran,outboundInfo.OwnerID, outboundInfo.SkuID, dataBaseID[0]))
                {
                    throw new Exception(outboundInfo.SkuID + "货品不存在!");
                }

                if (!customerDA.CheckCustomerIDUnique(outboundInfo.ConsigneeID, db))
                {
                    throw new Exception(outboundInfo.ConsigneeID + "客户不存在!");
                }
                if (!customerDA.CheckAuthorizationCustomerIDUserID(outboundInfo.ConsigneeID, db, pubParasInfo))
                {
                    throw new Exception("没有" + outboundInfo.ConsigneeID + "客户权限!");
                }

                // Returns the ValidationID only when at least one row was updated. A zero count
                // still commits and gives an empty string.
                if (OutboundValidationDA.UpdateOutboundValidation(dataBase,tran,outboundInfo,db) > 0)
                {
                    returnString = outboundInfo.ValidationID;
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failed check or a database error rolls back the transaction and is then logged
                // as a data-access exception. If the handler returns, the result stays empty.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            return returnString;
        }

        /// <summary>
        /// 删除
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string Delete(List<string> IDS)
        {
            // All deletes share one transaction. The detail rows are removed one header ID at a
            // time before the headers, and any failure rolls back every delete made so far.
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string returnString = string.Empty;

            try
            {
                for (int i = 0; i < IDS.Count; i++)
                {
                    OutboundValidationDetailDA.DeleteOutboundValidationDetail(dataBase, tran, IDS[i], dataBaseID[0]);
                }
                // Whenever the header delete reports any row, the result is all requested IDs
                // joined by commas. For example, ["V1","V2"] gives "V1,V2" even if only V1
                // existed. The Substring drops the trailing comma, and a zero count leaves the
                // result empty.
                if (OutboundValidationDA.DeleteOutboundValidation(dataBase, tran, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        returnString = returnString + IDS[i] + ",";
                    }
                    returnString = returnString.Substring(0, returnString.Length - 1);
                }

                tran.Commit();
            }
            catch (Exception ex)
            {
                // Undoes every detail and header delete from this call before the error is logged.
                // If the handler returns, the result is empty.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DALexception);
            }
            finally
            {
                conn.Close();
            }
            return returnString;
        }

    }
}
