/*
 * Maintains rotation rule headers and their detail lines through IBaseInfo. A constructor resolves
 * the warehouse to a database ID list; reads and audit calls pass its first entry, while header
 * and detail insert, update and delete calls receive the whole list. Insert writes the header,
 * then each detail whose rule ID and line ID pass the uniqueness check, auditing every row, all in
 * one transaction. Update runs without a transaction, and Delete captures before-images of headers
 * and details, removes details then headers, and audits each removed row.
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
    /// Rotation Rule Business Layer
    /// </summary>
    public class RotationRuleBLL : IBaseInfo
    {
        #region Field
        /// <summary>
        /// Static data-access objects shared by all instances; every call receives the database ID
        /// or the whole ID list explicitly.
        /// </summary>
        private static readonly IRotationRuleDA rotationRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IRotationRuleDetailDA rotationRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Set by a warehouse constructor from GetDataBaseID; element 0 goes to reads and audits,
        /// the full list to writes. It stays null with the parameterless constructor.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Source of UserID for audit and detail stamps and UserLanguage for alerts; set only by
        /// the PubParasInfo constructor when the lookup succeeds.
        /// </summary>
        PubParasInfo pubParasInfo = null;
        #endregion

        #region Construct Method

        /// <summary>
        /// Default Construct Method 
        /// </summary>
        public RotationRuleBLL()
        { }

        /// <summary>
        /// Construct Method 
        /// </summary>
        /// <param name="currentWH">Current WH ID</param>
        public RotationRuleBLL(string currentWH)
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
        public RotationRuleBLL(PubParasInfo tempPubParasInfo)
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
        /// Get All RotationRuleInfo And Detail Infos From Default Data Base
        /// </summary>
        /// <returns>RotationRuleInfo Entity List DataSet</returns>
        public DataSet GetAllInfo()
        {
            return rotationRuleDA.GetAllRotationRule(dataBaseID[0]);
        }

        /// <summary>
        /// Get RotationRuleInfo By RotationRuleID
        /// </summary>
        /// <param name="obj">RotationRuleID</param>
        /// <returns>RotationRuleInfo DataSet</returns>
        public DataSet GetInfoByQueryEntity(object obj)
        {
            // obj must be a RotationRuleQueryEntity; any other type makes the cast null and the
            // first property read throws.
            RotationRuleQueryEntity rotationRuleQueryEntity = obj as RotationRuleQueryEntity;
            // Each non-empty filter adds a column name followed by the raw value; the data-access
            // layer also receives the entity itself.
            List<string> whereStr = new List<string>();

            if (!string.IsNullOrEmpty(rotationRuleQueryEntity.RotationRuleID))
            {
                whereStr.Add(" ROTATION_RULE_ID " + rotationRuleQueryEntity.RotationRuleID);
            }

            if (!string.IsNullOrEmpty(rotationRuleQueryEntity.Descr))
            {
                whereStr.Add(" DESCR " + rotationRuleQueryEntity.Descr);
            }

            if (!string.IsNullOrEmpty(rotationRuleQueryEntity.IsActive))
            {
                whereStr.Add(" IS_ACTIVE " + rotationRuleQueryEntity.IsActive);
            }

            DataSet rotationRuleDS = rotationRuleDA.GetRotationRuleByQueryList(whereStr, rotationRuleQueryEntity, dataBaseID[0]);

            return rotationRuleDS;
        }

        /// <summary>
        /// Get RotationRuleInfo And Detail Infos By RotationRuleID
        /// </summary>
        /// <param name="rotationRuleID">Rotation Rule ID</param>
        /// <returns>RotationRuleInfo Entity By RotationRuleID</returns>
        public object GetInfoByID(string rotationRuleID)
        {
            // Detail lines are attached only when the header exists, so an unknown ID returns
            // null.
            RotationRuleInfo rotationRuleInfo = rotationRuleDA.GetRotationRuleByID(rotationRuleID, dataBaseID[0]);
            if (rotationRuleInfo != null)
            {
                rotationRuleInfo.RotationRuleDetailInfo = rotationRuleDetailDA.GetRotationRuleDetailListByID(rotationRuleID, dataBaseID[0]);
            }
            return rotationRuleInfo;
        }
        #endregion

        #region Insert
        /// <summary>
        /// Insert RotationRuleInfo And Detail Infos
        /// </summary>
        /// <param name="obj">RotationRuleInfo Entity</param>
        public string Insert(object obj)
        {
            // A non-RotationRuleInfo argument becomes null through as and fails at the first
            // property read inside the try.
            RotationRuleInfo rotationRuleInfo = obj as RotationRuleInfo;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();
            string ruleID = string.Empty;

            try
            {
                // key define business exception
                if (rotationRuleDA.CheckRotationRuleIDUnique(db, trans, rotationRuleInfo.RotationRuleID, dataBaseID[0]))
                {
                    // An existing rule ID reports alert F2420_001 with that ID.
                    PublicMethod.GetInstance().ShowAlertMessage("F2420_001", pubParasInfo.UserLanguage, new List<string>() { rotationRuleInfo.RotationRuleID });
                }
                // The header's UpdatedBy copies CreatedBy and both dates are set to now before
                // insert.
                rotationRuleInfo.UpdatedBy = rotationRuleInfo.CreatedBy;
                rotationRuleInfo.CreatedDate = System.DateTime.Now;
                rotationRuleInfo.UpdatedDate = System.DateTime.Now;
                //insert header table
                rotationRuleDA.InsertRotationRule(db, trans, rotationRuleInfo, dataBaseID);
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // Header audit is written in the same transaction with a null before-image, under
                // table name "ROTATION_RULE".
                auditDataBLL.InsertAuditData<RotationRuleInfo>(db, trans, null, rotationRuleInfo, AuditAction.Insert, pubParasInfo.UserID, "ROTATION_RULE", dataBaseID[0]);
                // The returned ID is set once the header insert and its audit have run, without
                // checking a row count.
                ruleID = rotationRuleInfo.RotationRuleID;

                //insert detail table

                if (rotationRuleInfo.RotationRuleDetailInfo != null && rotationRuleInfo.RotationRuleDetailInfo.Count > 0)
                {
                    // Each detail uses its own RotationRuleID and LineID; the header's ID is not
                    // copied onto the details here.
                    for (int i = 0; i < rotationRuleInfo.RotationRuleDetailInfo.Count; i++)
                    {
                        // key define business exception
                        if (rotationRuleDetailDA.CheckRotationRuleDetailIDUnique(db, trans, rotationRuleInfo.RotationRuleDetailInfo[i].RotationRuleID, rotationRuleInfo.RotationRuleDetailInfo[i].LineID.ToString(), dataBaseID[0]))
                        {
                            // A detail whose rule ID and line ID already exist reports alert
                            // F2420_002 and is not inserted or audited.
                            PublicMethod.GetInstance().ShowAlertMessage("F2420_002", pubParasInfo.UserLanguage, new List<string>() { rotationRuleInfo.RotationRuleDetailInfo[i].RotationRuleID, rotationRuleInfo.RotationRuleDetailInfo[i].LineID.ToString() });
                        }
                        else
                        {
                            // Accepted details get the current user as both creator and updater
                            // and now as both dates, whatever the caller set.
                            rotationRuleInfo.RotationRuleDetailInfo[i].CreatedDate = System.DateTime.Now;
                            rotationRuleInfo.RotationRuleDetailInfo[i].UpdatedDate = System.DateTime.Now;
                            rotationRuleInfo.RotationRuleDetailInfo[i].CreatedBy = pubParasInfo.UserID;
                            rotationRuleInfo.RotationRuleDetailInfo[i].UpdatedBy = pubParasInfo.UserID;
                            rotationRuleDetailDA.InsertRotationRuleDetail(db, trans, rotationRuleInfo.RotationRuleDetailInfo[i], dataBaseID);
                            // Each inserted detail gets its own audit row under
                            // "ROTATION_RULE_DETAIL", in the same transaction as the header.
                            auditDataBLL.InsertAuditData<RotationRuleDetailInfo>(db, trans, null, rotationRuleInfo.RotationRuleDetailInfo[i], AuditAction.Insert, pubParasInfo.UserID, "ROTATION_RULE_DETAIL", dataBaseID[0]);
                        }
                    }
                }

                // One commit covers the header, every inserted detail and all their audit rows.
                trans.Commit();
            }
            catch (Exception ex)
            {
                // Any exception rolls back the header, details and audits together and is passed
                // to CommonErrorHandler.
                trans.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DataBase);
            }
            finally
            {
                conn.Close();
            }

            return ruleID;
        }
        #endregion

        #region Update

        /// <summary>
        /// Update RotationRuleInfo And Detail Infos
        /// </summary>
        /// <param name="obj">RotationRuleInfo Entity</param>
        public string Update(object obj)
        {
            string rotationRuleID = string.Empty;

            try
            {
                RotationRuleInfo rotationRuleInfo = obj as RotationRuleInfo;

                // No connection or transaction is opened here; the before-image read, the update
                // and the audit insert each use the non-transactional overloads.
                RotationRuleInfo rotationRuleInfoBak = rotationRuleDA.GetRotationRuleByID(rotationRuleInfo.RotationRuleID, dataBaseID[0]);

                // Only the header is updated; the whole database ID list is passed to the update
                // call.
                int count = rotationRuleDA.UpdateRotationRule(rotationRuleInfo, dataBaseID);

                // The audit row and the returned ID are produced only when at least one row was
                // updated; otherwise an empty string is returned.
                if (count > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<RotationRuleInfo>(rotationRuleInfoBak, rotationRuleInfo, AuditAction.Update, pubParasInfo.UserID, "ROTATION_RULE", dataBaseID[0]);
                    rotationRuleID = rotationRuleInfo.RotationRuleID;
                }
            }
            catch (Exception Ex)
            {
                // Errors are only logged; with no transaction there is nothing to roll back.
                CommonErrorHandler.ErrorHandler(Ex, LogType.DataBase);
            }

            return rotationRuleID;
        }
        #endregion

        #region Delete
        /// <summary>
        /// Delete RotationRuleInfo And Detail Infos 
        /// </summary>
        /// <param name="IDS">RotationRule IDs</param>
        public string Delete(List<string> IDS)
        {
            string strCannotDelIDS = string.Empty;

            DataBase db = new DataBase();
            DbConnection conn = db.connection;
            conn.Open();
            DbTransaction trans = conn.BeginTransaction();

            try
            {
                List<RotationRuleInfo> RotationRuleInfos = new List<RotationRuleInfo>();
                RotationRuleInfo rotationRuleInfo = null;

                foreach (string strRotationRuleID in IDS)
                {
                    // Header and detail before-images are read inside the delete transaction, in
                    // IDS order, so RotationRuleInfos[i] matches IDS[i]. An ID with no header
                    // gives null here, and the next line then throws into the catch block.
                    rotationRuleInfo = rotationRuleDA.GetRotationRuleByID(db, trans, strRotationRuleID, dataBaseID[0]);
                    rotationRuleInfo.RotationRuleDetailInfo = rotationRuleDetailDA.GetRotationRuleDetailListByID(db, trans, strRotationRuleID, dataBaseID[0]);
                    RotationRuleInfos.Add(rotationRuleInfo);
                }


                AuditDataBLL auditDataBLL = new AuditDataBLL();

                //Delete Detail First
                rotationRuleDetailDA.DeleteRotationRuleDetail(db, trans, IDS, dataBaseID);
                //Delete Header
                rotationRuleDA.DeleteRotationRule(db, trans, IDS, dataBaseID);

                for (int i = 0; i < IDS.Count; i++)
                {
                     // Each removed header is audited with its before-image and a null
                     // after-image.
                     auditDataBLL.InsertAuditData<RotationRuleInfo>(db, trans, RotationRuleInfos[i], null,AuditAction.Delete, pubParasInfo.UserID, "ROTATION_RULE", dataBaseID[0]);

                     // Every detail captured for that rule gets its own delete audit row under
                     // "ROTATION_RULE_DETAIL".
                     if (RotationRuleInfos[i].RotationRuleDetailInfo != null && RotationRuleInfos[i].RotationRuleDetailInfo.Count>0)
                     {
                         for (int j = 0; j < RotationRuleInfos[i].RotationRuleDetailInfo.Count; j++)
                         {
                             auditDataBLL.InsertAuditData<RotationRuleDetailInfo>(db,trans,RotationRuleInfos[i].RotationRuleDetailInfo[j],null,AuditAction.Delete,pubParasInfo.UserID,"ROTATION_RULE_DETAIL",dataBaseID[0]);

                         }
                     }

                     // Every ID in IDS is added, comma-separated, whatever row counts the delete
                     // calls returned.
                     strCannotDelIDS = strCannotDelIDS + IDS[i] + ",";
                }
                // Deletes and audit rows commit together; an exception rolls them all back.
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
            // The trailing comma is trimmed, so IDS ["A","B"] returns "A,B"; an empty list returns
            // "".
            if (strCannotDelIDS.Length > 0)
            {
                return strCannotDelIDS.Substring(0, strCannotDelIDS.Length-1);
            }
            else
            {
                return "";
            }
        }
        #endregion
    }
}
