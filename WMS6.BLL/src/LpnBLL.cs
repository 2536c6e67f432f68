/*
 * Manages LPN records for one warehouse database: querying, single inserts, updates and deletes,
 * finding a maximum LPN, and bulk import from a string table. The constructors resolve the
 * warehouse code to database IDs, and every call uses the first ID as the target. Single-record
 * writes each open a connection and transaction, write an audit record in that transaction when
 * rows change, and roll back and hand any exception to the common error handler. The import first
 * checks every row against existing LPNs outside any transaction, and only when none conflict does
 * it insert all rows in one transaction.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using System.Data.Common;
using WMS6.DBUtility;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Unlike LocSiteBLL, this class exposes typed methods and implements no interface.
    /// </summary>
    public class LpnBLL
    {
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Holds the database IDs for the current warehouse; only element 0 is read. It stays null
        /// after the parameterless constructor or a failed lookup.
        /// </summary>
        List<string> dataBaseID;

        /// <summary>
        /// Only the PubParasInfo constructor sets this. The write and import methods read UserID
        /// from it, so they need that constructor.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        public LpnBLL()
        { }

        public LpnBLL(string currentWH)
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

        /// <summary>
        /// Runs the same warehouse checks as the string constructor, passes the user's language to
        /// the alerts, and keeps the caller's PubParasInfo object when the lookup succeeds.
        /// </summary>
        public LpnBLL(PubParasInfo tempPubParasInfo)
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

        public DataSet GeLpnAllInfo()
        {
            DataSet dsTotal = lpnDA.GetAllLpn(dataBaseID[0]);
            return dsTotal;
        }

        public DataSet GetLpnByQueryEntity(LpnQueryEntity lpnQuery)
        {
            // Each non-empty filter adds one fragment: a column or alias-qualified column name
            // followed directly by the filter value. The aliases L, ILLL, O and R belong to the
            // query that the data access builds.
            List<string> searchList = new List<string>();
            if (!string.IsNullOrEmpty(lpnQuery.LpnID))
            {
                searchList.Add(" L.LPN_ID " + lpnQuery.LpnID);
            }
            if (!string.IsNullOrEmpty(lpnQuery.PackID))
            {
                searchList.Add(" L.PACK_ID" + lpnQuery.PackID);
            }
            if (!string.IsNullOrEmpty(lpnQuery.DocID))
            {
                searchList.Add(" L.DOC_ID " + lpnQuery.DocID);
            }
            if (!string.IsNullOrEmpty(lpnQuery.DocType))
            {
                searchList.Add(" L.DOC_TYPE " + lpnQuery.DocType);
            }
            if (!string.IsNullOrEmpty(lpnQuery.IsActive))
            {
                searchList.Add(" L.IS_ACTIVE " + lpnQuery.IsActive);
            }
            if (!string.IsNullOrEmpty(lpnQuery.OwnerID))
            {
                searchList.Add(" ILLL.OWNER_ID" + lpnQuery.OwnerID);
            }
            if (!string.IsNullOrEmpty(lpnQuery.SkuID))
            {
                searchList.Add(" ILLL.SKU_ID " + lpnQuery.SkuID);
            }

            // Only the exact value "N" adds the positive-quantity condition. Any other History
            // value, including null, leaves LPNs with zero quantity in the result.
            if (lpnQuery.History == "N")
            {
                searchList.Add(" L.QTY > 0  ");
            }

            if (!string.IsNullOrEmpty(lpnQuery.ExternID))
            {
                // One ExternID value is matched against both the order's external ID and the
                // receipt's external ID, and the two are joined with OR inside parentheses.
                searchList.Add(" (O.EXTERN_ORDER_ID " + lpnQuery.ExternID + " OR R.EXTERNAL_RECEIPT_ID" + lpnQuery.ExternID + ")");
            }


            DataSet dsTotal = lpnDA.GetLpnByQueryList(searchList, lpnQuery, dataBaseID[0]);
            return dsTotal;
        }



        /// <summary>
        /// 得到指定ID的信息
        /// </summary>
        /// <param name="id"></param>
        /// <returns></returns>
        public LpnInfo GetInfoByID(string id)
        {
            LpnInfo returnLpnInfo = lpnDA.GetLpnByID(id, dataBaseID[0]);
            return returnLpnInfo;
        }

        /// <summary>
        /// 添加一条新记录
        /// </summary>
        /// <param name="lpnInfo"></param>
        /// <returns></returns>
        public string InsertLpn(LpnInfo lpnInfo)
        {
            // Captures the first database ID once and uses it as the target for numbering and the
            // insert.
            string resourceWH = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnStr = string.Empty;
            try
            {
                // When no LPN ID is supplied, the next number in the "LPN" sequence is generated
                // with the same db and transaction as the insert.
                if (string.IsNullOrEmpty(lpnInfo.LpnID))
                {
                    //给新的Lpn赋值
                    lpnInfo.LpnID = commonMethod.GenNextNumStr(db, trans, "LPN", resourceWH);
                }
                // The creator is copied to the updater and both timestamps are set before the
                // insert.
                lpnInfo.UpdatedBy = lpnInfo.CreatedBy;
                lpnInfo.CreatedDate = System.DateTime.Now;
                lpnInfo.UpdatedDate = System.DateTime.Now;
                if (lpnDA.InsertLpn(db, trans, lpnInfo, resourceWH) > 0)
                {
                    // The LPN ID, either supplied or generated, is returned only when the insert
                    // reports affected rows.
                    returnStr = lpnInfo.LpnID;
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<LpnInfo>(db, trans, null, lpnInfo, AuditAction.Insert, this.pubParasInfo.UserID, "LPN", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return returnStr;
        }

        /// <summary>
        /// 更新一条记录
        /// </summary>
        /// <param name="lpnInfo"></param>
        /// <returns></returns>
        public string UpdateLpn(LpnInfo lpnInfo)
        {
            string resourceWH = dataBaseID[0];
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnStr = string.Empty;
            try
            {
                // Reads the current row inside the transaction before updating, so the audit
                // record holds both the before and after images.
                LpnInfo oldLpnInfo = lpnDA.GetLpnByID(db, trans, lpnInfo.LpnID, dataBaseID[0]);
                if (lpnDA.UpdateLpn(db, trans, lpnInfo, resourceWH) > 0)
                {
                    // An update that affects no rows leaves the result empty and writes no audit
                    // record.
                    returnStr = lpnInfo.LpnID;
                    AuditDataBLL auditData = new AuditDataBLL();
                    //审计数据
                    auditData.InsertAuditData<LpnInfo>(db, trans, oldLpnInfo, lpnInfo, AuditAction.Update, this.pubParasInfo.UserID, "LPN", dataBaseID[0]);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return returnStr;
        }

        /// <summary>
        /// 删除多条记录
        /// </summary>
        /// <param name="IDS"></param>
        /// <returns></returns>
        public string DeleteLpn(List<string> IDS)
        {
            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string returnStr = string.Empty;
            try
            {
                List<LpnInfo> lpnInfoList = new List<LpnInfo>();
                LpnInfo lpnInfo = null;
                foreach (string id in IDS)
                {
                    // The records are loaded in IDS order, so lpnInfoList[i] is the "before" image
                    // for IDS[i] when the audit loop runs.
                    lpnInfo = lpnDA.GetLpnByID(db, trans, id, dataBaseID[0]);
                    lpnInfoList.Add(lpnInfo);
                }
                AuditDataBLL auditData = new AuditDataBLL();
                // Deletes all listed LPNs in one call. Auditing and building the result happen
                // only if rows were affected.
                if (lpnDA.DeleteLpn(db, trans, IDS, dataBaseID[0]) > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        //审计数据
                        auditData.InsertAuditData<LpnInfo>(db, trans, lpnInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "LPN", dataBaseID[0]);
                        // The IDs are joined with commas, for example ["L1","L2"] gives "L1,L2,",
                        // and the next line trims that to "L1,L2".
                        returnStr = returnStr + IDS[i] + ",";
                    }
                    returnStr = returnStr.Substring(0, returnStr.Length - 1);
                }
                trans.Commit();
            }
            catch (Exception ex)
            {
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }
            finally
            {
                conn.Close();
            }
            return returnStr;
        }

        public string GetMaxLpnByLpnID(string lpnID, string length)
        {
            string ret = string.Empty;
            // The data-access result is trimmed of surrounding whitespace before it is returned.
            ret = lpnDA.GetMaxLpnByLpnID(lpnID, length, dataBaseID[0]).Trim();
            return ret;
        }

        /// <summary>
        /// LPN数据导入
        /// </summary>
        /// <param name="ImportByData"></param>
        /// <returns></returns> 
        public string LPNImportByData(string[][] ImportByData)
        {
            try
            {
                // conErrorReturn collects every LPN from the file that already exists, so all
                // conflicts are reported together.
                string resourceWH = dataBaseID[0];
                string conErrorReturn = string.Empty;//记录已经存在的

                List<LpnInfo> lpnInfoList = new List<LpnInfo>();
                // Row 0 holds the column headers, and data starts at row 1.
                for (int i = 1; i < ImportByData.Length; i++)
                {
                    LpnInfo lpnInfo = new LpnInfo();
                    for (int j = 0; j < ImportByData[i].Length; j++)
                    {
                        // Headers are compared in upper case after trimming. Only a column titled
                        // "LPN" (for example "lpn ") is read, and all other columns are ignored.
                        switch (ImportByData[0][j].ToUpper().Trim())
                        {
                            case "LPN":
                                {
                                    // An empty LPN cell leaves LpnID unset for that row.
                                    if (!String.IsNullOrEmpty(ImportByData[i][j]))
                                    {
                                        lpnInfo.LpnID = ImportByData[i][j];
                                    }
                                    break;
                                }
                        }
                    }
                    // Imported LPNs always get these fixed defaults: no pack or document, status
                    // "OK", document type "IN", quantity 0, active "Y". The importing user is
                    // recorded as both creator and updater.
                    lpnInfo.PackID = "";
                    lpnInfo.Status = "OK";
                    lpnInfo.DocType = "IN";
                    lpnInfo.DocID = "";
                    lpnInfo.Qty = 0;
                    lpnInfo.CreatedBy = this.pubParasInfo.UserID;
                    lpnInfo.UpdatedBy = this.pubParasInfo.UserID;
                    lpnInfo.IsActive = "Y";


                    // The uniqueness check runs without a transaction. A true result marks the row
                    // as conflicting.
                    if (lpnDA.CheckLpnIDUnique(lpnInfo.LpnID, resourceWH))
                    {
                        // The row number is i + 1 so that it counts the header as row 1. The first
                        // data row (i = 1) is reported as "(2)".
                        conErrorReturn += lpnInfo.LpnID + "(" + (i + 1).ToString() + ");";
                    }

                    lpnInfoList.Add(lpnInfo);
                }
                // A single conflict stops the whole import before any connection is opened for
                // writing. The exception goes to the outer catch, and nothing is inserted.
                if (!String.IsNullOrEmpty(conErrorReturn))
                {
                    throw new Exception("导入失败：" + conErrorReturn + "系统已经存在！");
                }

                DataBase db = new DataBase();
                DbConnection conn = db.connection;
                conn.Open();
                DbTransaction trans = conn.BeginTransaction();
                try
                {
                    // All rows are inserted in one transaction, and each successful insert gets
                    // its own audit record.
                    for (int i = 0; i < lpnInfoList.Count; i++)
                    {
                        lpnInfoList[i].CreatedDate = DateTime.Now;
                        lpnInfoList[i].UpdatedDate = DateTime.Now;
                        if (lpnDA.InsertLpn(db, trans, lpnInfoList[i], resourceWH) > 0)
                        {
                            AuditDataBLL auditData = new AuditDataBLL();
                            //审计数据
                            auditData.InsertAuditData<LpnInfo>(db, trans, null, lpnInfoList[i], AuditAction.Insert, this.pubParasInfo.UserID, "LPN", dataBaseID[0]);
                        }
                    }
                    // The commit happens only after every row has been inserted, so an exception
                    // rolls back the entire batch.
                    trans.Commit();
                }
                catch (Exception ex)
                {
                    trans.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.Log);
                }
                finally
                {
                    conn.Close();
                }

            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex, LogType.Log);
            }

            // The method returns an empty string whether the import succeeded or its errors were
            // handled.
            return "";
        }
    }
}
