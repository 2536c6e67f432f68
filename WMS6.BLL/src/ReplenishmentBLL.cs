using System;
using System.Collections.Generic;
using System.Data;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.QueryEntity;
using System.Data.Common;
using WMS6.BLL;
using WMS6.IDAL;
using WMS6.DALFactory;


namespace WMS6.BLL
{
    /// <summary>
    /// @desc: BLL for Replenishment; 
    /// </summary>
    public class ReplenishmentBLL
    {

        #region Interface
        /// <summary>
        /// The data-access objects are static readonly, so the DataAccess factory builds each one
        /// once and every ReplenishmentBLL instance shares it. No database name is stored with
        /// them; every call passes dataBaseID[0] explicitly.
        /// </summary>
        private static readonly IReplenishmentDA replenishmentDA = DataAccess.CreateReplenishmentDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IInvSkuLocDA InvSkuLoc = DataAccess.CreateInvSkuLocDA();
        private static readonly IInvLotDA invlotDA = DataAccess.CreateInvLotDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvSkuLocDA invskuloc = DataAccess.CreateInvSkuLocDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
        private static readonly IInventoryMgtDA inventoryMgtDA = DataAccess.CreateInventoryMgtDA();
        private static readonly IRotationRuleDA rotataionRuleDA = DataAccess.CreateRotationRuleDA();
        private static readonly IRotationRuleDetailDA rotataionRuleDetailDA = DataAccess.CreateRotationRuleDetailDA();
        #endregion

        /// <summary>
        /// List<string> dataBaseID is used to store DB name
        /// </summary>
        List<string> dataBaseID;


        /// <summary>
        /// default constructor
        /// </summary>
        public ReplenishmentBLL()
        {

        }

        /// <summary>
        /// @Constructor
        /// @param currentWH string
        /// </summary>
        /// <param name="currentWH"></param>
        public ReplenishmentBLL(string currentWH)
        {
            // The list resolved here is what every method later reads as dataBaseID[0]. This
            // constructor never assigns pubParasInfo, so methods that read pubParasInfo.UserID
            // need an instance built with the PubParasInfo constructor.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    //throw error message warehouse can not be found
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                //throw error message warehouse can not be null
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// Holds the caller's user and language context. It is assigned only by the PubParasInfo
        /// constructor, and only when the warehouse resolves. Every write path reads its UserID for
        /// audit, CreatedBy and UpdatedBy values.
        /// </summary>
        private PubParasInfo pubParasInfo = null;

        /// <summary>
        /// @Constructor
        /// @param tempPubParasInfo PubParasInfo 
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public ReplenishmentBLL(PubParasInfo tempPubParasInfo)
        {
            // CurrentWH is read before any other check, so tempPubParasInfo itself must be
            // non-null.
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);

                if (dataBaseID == null)
                {
                    //throw error message warehouse can not be found
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // The caller's context object is kept by reference, so the instance and the
                    // caller share the same PubParasInfo.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                //throw error message warehouse can not be null
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        #region GetAllReplenishment
        /// <summary>
        /// @desc: To select all replenishment
        /// </summary>
        /// <returns> DataSet</returns>
        public DataSet GetAllReplenishment()
        {
            // This needs a resolved warehouse. If the constructor found none, dataBaseID is null
            // and indexing it throws.
            return replenishmentDA.GetAllReplenishment(dataBaseID[0], pubParasInfo);
        }
        #endregion


        #region GetReplenishmentByQueryList
        /// <summary>
        /// @desc: To query replenishment by paras
        /// </summary>
        /// <param name="replenishmentQueryEntity">ReplenishmentQueryEntity</param>
        /// <returns>DataSet</returns>
        public DataSet GetReplenishmentByQueryList(ReplenishmentQueryEntity replenishmentQueryEntity)
        {
            // Each non-empty filter on the query entity adds one fragment that pairs a column name
            // with its value. Blank filters add nothing, so an entity with no filters sends an
            // empty list. The data layer also receives the entity itself.
            List<string> paraList = new List<string>();

            //building condition by conditions key
            if (!string.IsNullOrEmpty(replenishmentQueryEntity.SkuID))
            {
                paraList.Add(" SKU_ID " + replenishmentQueryEntity.SkuID);
            }

            if (!string.IsNullOrEmpty(replenishmentQueryEntity.OwnerID))
            {
                paraList.Add(" OWNER_ID " + replenishmentQueryEntity.OwnerID);
            }

            if (!string.IsNullOrEmpty(replenishmentQueryEntity.Lot))
            {
                paraList.Add(" LOT " + replenishmentQueryEntity.Lot);
            }

            if (!string.IsNullOrEmpty(replenishmentQueryEntity.FromLoc))
            {
                paraList.Add(" FROM_LOC " + replenishmentQueryEntity.FromLoc);
            }

            if (!string.IsNullOrEmpty(replenishmentQueryEntity.ToLoc))
            {
                paraList.Add(" TO_LOC " + replenishmentQueryEntity.ToLoc);
            }

            // The fragment list and the entity both go to the data layer, which builds and runs
            // the query against the resolved database.
            DataSet ds = replenishmentDA.GetReplenishmentByQueryList(paraList, replenishmentQueryEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }
        #endregion

        #region GetReplenishmentByID
        /// <summary>
        /// @Description: To query replenishment by ReplenishmentID
        /// </summary>
        /// <param name="replenishmentID">string</param>
        /// <returns>ReplenishmentInfo</returns>
        public ReplenishmentInfo GetReplenishmentByID(string replenishmentID)
        {
            // This read uses the overload without a connection or transaction. The update, delete
            // and confirm paths use the transactional overload, so their reads see the same
            // transaction as their writes.
            ReplenishmentInfo replenishmentInfo = replenishmentDA.GetReplenishmentByID(replenishmentID, dataBaseID[0], pubParasInfo);

            return replenishmentInfo;
        }
        #endregion


        #region InsertReplenishment
        /// <summary>
        ///@Description:To insert replenishment
        /// </summary>
        /// <param name="replenishmentInfo">ReplenishmentInfo</param>
        /// <returns>string</returns>
        public string InsertReplenishment(ReplenishmentInfo replenishmentInfo)
        {
            // Number generation, the insert and the audit entry all use one connection and
            // transaction, so they commit or roll back together.
            string dbName = dataBaseID[0];

            //Create database object 
            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            //open connection
            connection.Open();
            // The transaction is opened before the try, so the catch block can roll it back and
            // the finally block closes the connection on every path.
            DbTransaction transaction = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // A caller-supplied ReplenishmentID is kept. Only a blank one draws the next
                // REPLENISHMENT number, and that draw runs inside this transaction.
                if (string.IsNullOrEmpty(replenishmentInfo.ReplenishmentID))
                {
                    replenishmentInfo.ReplenishmentID = commonMethod.GenNextNumStr(db, transaction, "REPLENISHMENT", dbName);
                }
                // UpdatedBy copies CreatedBy, and both dates are taken from the local clock at
                // insert time. A new row therefore starts with matching creator and updater.
                replenishmentInfo.UpdatedBy = replenishmentInfo.CreatedBy;
                replenishmentInfo.CreatedDate = DateTime.Now;
                replenishmentInfo.UpdatedDate = DateTime.Now;
                int resulta = replenishmentDA.InsertReplenishment(db, transaction, replenishmentInfo, dbName);
                // The ID is returned and an audit row written only when the data layer reports at
                // least one affected row. Otherwise the transaction still commits and an empty
                // string is returned.
                if (resulta > 0)
                {
                    result = replenishmentInfo.ReplenishmentID;
                    AuditDataBLL logBll = new AuditDataBLL();
                    // Passing null as the old value and the new record as the new value records
                    // the audit entry as an insert on REPLENISHMENT, attributed to the context's
                    // user.
                    logBll.InsertAuditData<ReplenishmentInfo>(db, transaction, null, replenishmentInfo, AuditAction.Insert, pubParasInfo.UserID, "REPLENISHMENT", dataBaseID[0]);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                // A failure anywhere in number generation, insert or audit rolls all of them back.
                // The exception goes to CommonErrorHandler, and result is returned as it stood.
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DatabaseLogFile);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
        #endregion

        #region UpdateReplenishment
        /// <summary>
        /// @Description:To update replenishment
        /// </summary>
        /// <param name="replenishmentInfo">ReplenishmentInfo</param>
        /// <returns>string</returns>
        public string UpdateReplenishment(ReplenishmentInfo replenishmentInfo)
        {
            string dbName = dataBaseID[0];

            //Create database object 
            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            //open connection
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // The current row is read inside the same transaction before the update. This lets
                // the audit entry record the values the update replaces.
                ReplenishmentInfo oldReplenishmentInfo = replenishmentDA.GetReplenishmentByID(db, transaction, replenishmentInfo.ReplenishmentID, dataBaseID[0], pubParasInfo);
                int resulta = replenishmentDA.UpdateReplenishment(db, transaction, replenishmentInfo, dbName);
                // As with insert, the ID is returned only when at least one row changed. An ID
                // that matches no row yields an empty string and no audit entry.
                if (resulta > 0)
                {
                    result = replenishmentInfo.ReplenishmentID;
                    AuditDataBLL logBll = new AuditDataBLL();
                    logBll.InsertAuditData<ReplenishmentInfo>(db, transaction, oldReplenishmentInfo, replenishmentInfo, AuditAction.Update, pubParasInfo.UserID, "REPLENISHMENT", dataBaseID[0]);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DatabaseLogFile);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
        #endregion

        #region DeleteReplenishment
        /// <summary>
        /// @Description:To delete replenishment
        /// </summary>
        /// <param name="IDS">List<string></param>
        /// <returns>string</returns>
        public string DeleteReplenishment(List<string> IDS)
        {
            //Create database object 
            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            //open connection
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            string result = string.Empty;
            try
            {
                // Snapshots are read one per ID before the delete, so each audit entry can carry
                // the deleted values. The list positions match IDS, and the audit loop below
                // indexes both lists with the same i.
                List<ReplenishmentInfo> repeanlistInfoList = new List<ReplenishmentInfo>();
                ReplenishmentInfo listInfo = null;
                foreach (string id in IDS)
                {
                    listInfo = replenishmentDA.GetReplenishmentByID(db, transaction, id, dataBaseID[0], pubParasInfo);
                    repeanlistInfoList.Add(listInfo);
                }
                AuditDataBLL logBll = new AuditDataBLL();
                // All IDs are deleted in a single call. The affected-row count only decides
                // whether auditing runs. When it does, every ID in IDS gets an audit entry and is
                // added to the result.
                int resulta = replenishmentDA.DeleteReplenishment(db, transaction, IDS, dataBaseID[0]);
                if (resulta > 0)
                {
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        logBll.InsertAuditData<ReplenishmentInfo>(db, transaction, repeanlistInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "REPLENISHMENT", dataBaseID[0]);
                        // This builds the comma-separated result. For example, IDS [A, B] gives
                        // "A,B,", and the Substring below removes the last comma to give "A,B".
                        result += IDS[i] + ",";
                    }
                    result = result.Substring(0, result.Length - 1);
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DatabaseLogFile);
            }
            finally
            {
                connection.Close();
            }
            return result;
        }
        #endregion

        /// <summary>
        /// To escape a value placed inside a quoted SQL literal
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string SqlValue(string value)
        {
            // Doubles each single quote so the value can sit inside a quoted SQL literal; for
            // example, A'B becomes A''B. A null value is returned as null.
            return value == null ? value : value.Replace("'", "''");
        }

        /// <summary>
        /// @Description:To Generate Replenishment
        /// </summary>
        /// <param name="replenishmentGenParamsEntity"></param>
        /// <returns></returns>
        public List<TaskDetailInfo> GenerateReplenishment(ReplenishmentGenParamsEntity replenishmentGenParamsEntity)
        {
            // Works in two phases. First it builds WHERE fragments and reads candidate pick
            // locations outside any transaction. Then, only if it found any, it opens one
            // transaction. Every allocation, replenishment row and task insert for all locations
            // commits or rolls back together in that transaction.
            string dbName = dataBaseID[0];

            List<TaskDetailInfo> taskDetailInfoList = new List<TaskDetailInfo>();

            List<string> paraList = new List<string>();


            // Each Start/End pair becomes a BETWEEN clause when both are set, a one-sided >= or <=
            // bound when only one is set, and no condition when neither is set. For example,
            // StartSkuID A with an empty EndSkuID gives ISL.SKU_ID >= 'A'. Every value, priority
            // included, is written as a quoted string literal.
            if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartOwnerID) && !string.IsNullOrEmpty(replenishmentGenParamsEntity.EndOwnerID))
            {
                paraList.Add(" ISL.OWNER_ID   BETWEEN '" + SqlValue(replenishmentGenParamsEntity.StartOwnerID) + "' AND '" + SqlValue(replenishmentGenParamsEntity.EndOwnerID) + "'");
            }
            else
            {
                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartOwnerID))
                {
                    paraList.Add(" ISL.OWNER_ID   >= '" + SqlValue(replenishmentGenParamsEntity.StartOwnerID) + "'");
                }

                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.EndOwnerID))
                {
                    paraList.Add(" ISL.OWNER_ID   <= '" + SqlValue(replenishmentGenParamsEntity.EndOwnerID) + "'");
                }
            }

            if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartSkuID) && !string.IsNullOrEmpty(replenishmentGenParamsEntity.EndSkuID))
            {
                paraList.Add(" ISL.SKU_ID  BETWEEN '" + SqlValue(replenishmentGenParamsEntity.StartSkuID) + "' AND '" + SqlValue(replenishmentGenParamsEntity.EndSkuID) + "'");
            }
            else
            {
                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartSkuID))
                {
                    paraList.Add(" ISL.SKU_ID  >= '" + SqlValue(replenishmentGenParamsEntity.StartSkuID) + "'");
                }

                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.EndSkuID))
                {
                    paraList.Add(" ISL.SKU_ID  <= '" + SqlValue(replenishmentGenParamsEntity.EndSkuID) + "'");
                }
            }

            if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartZoneID) && !string.IsNullOrEmpty(replenishmentGenParamsEntity.EndZoneID))
            {
                paraList.Add(" ISL.ZONE_ID  BETWEEN '" + SqlValue(replenishmentGenParamsEntity.StartZoneID) + "' AND '" + SqlValue(replenishmentGenParamsEntity.EndZoneID) + "'");
            }
            else
            {
                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartZoneID))
                {
                    paraList.Add(" ISL.ZONE_ID  >= '" + SqlValue(replenishmentGenParamsEntity.StartZoneID) + "'");
                }

                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.EndZoneID))
                {
                    paraList.Add(" ISL.ZONE_ID  <= '" + SqlValue(replenishmentGenParamsEntity.EndZoneID) + "'");
                }
            }

            if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartPriority) && !string.IsNullOrEmpty(replenishmentGenParamsEntity.EndPriority))
            {
                paraList.Add(" ISL.PRIORITY  BETWEEN '" + SqlValue(replenishmentGenParamsEntity.StartPriority) + "' AND '" + SqlValue(replenishmentGenParamsEntity.EndPriority) + "'");
            }
            else
            {
                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.StartPriority))
                {
                    paraList.Add(" ISL.PRIORITY  >= '" + SqlValue(replenishmentGenParamsEntity.StartPriority) + "'");
                }

                if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.EndPriority))
                {
                    paraList.Add(" ISL.PRIORITY  <= '" + SqlValue(replenishmentGenParamsEntity.EndPriority) + "'");
                }
            }


            // The replenishment UOM filter is an exact match, unlike the range filters above.
            if (!string.IsNullOrEmpty(replenishmentGenParamsEntity.ReplenishmentUom))
            {
                paraList.Add(" ISL.REPLENISHMENT_UOM  = '" + SqlValue(replenishmentGenParamsEntity.ReplenishmentUom) + "'");
            }
            
            // This condition is always added, so only Case and Piece locations are ever
            // candidates, whatever the other filters say.
            paraList.Add(" (ISL.LOCATION_TYPE  = 'Case' OR  ISL.LOCATION_TYPE  = 'Piece')");

            // ReplenishmentTaskNumber is passed straight to the data layer along with the
            // fragments. A null or empty result skips the transaction entirely, and the method
            // returns an empty list.
            List<InvSkuLocInfo> invSkuLocInfoList = InvSkuLoc.GetInvSkuLocBySqlWhere(paraList, replenishmentGenParamsEntity.ReplenishmentTaskNumber, dbName, pubParasInfo);
            if (invSkuLocInfoList != null && invSkuLocInfoList.Count > 0)
            {
                //Create database object 
                DataBase db = new DataBase();
                DbConnection connection = db.connection;

                //open connection
                connection.Open();
                // The connection and transaction are opened only once candidate locations exist.
                DbTransaction transaction = connection.BeginTransaction();
                try
                {

                    // These per-call caches are keyed by owner+SKU, pack ID and rotation rule ID.
                    // They stop repeated locations of the same SKU from reloading the same rows.
                    // The owner+SKU key is plain concatenation with no separator between the two
                    // parts.
                    Dictionary<string, SkuInfo> skuinfoColl = new Dictionary<string, SkuInfo>();
                    Dictionary<string, RotationRuleInfo> rotationRuleInfoColl = new Dictionary<string, RotationRuleInfo>();
                    Dictionary<string, PackInfo> packInfoColl = new Dictionary<string, PackInfo>();
                    OutboundMgtBLL outboundMgtBLL = new OutboundMgtBLL(pubParasInfo);


                    foreach (InvSkuLocInfo invSkuLocInfo in invSkuLocInfoList)
                    {
                        #region Get some info
                        // Locations with no replenishment UOM are skipped before any lookup.
                        if (!string.IsNullOrEmpty(invSkuLocInfo.ReplenishmentUom))
                        {

                            SkuInfo skuInfo = null;
                            if (!skuinfoColl.ContainsKey(invSkuLocInfo.OwnerID + invSkuLocInfo.SkuID))
                            {
                                skuInfo = skuDA.GetSkuByID(db, transaction, invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID, dbName);
                                skuinfoColl.Add(invSkuLocInfo.OwnerID + invSkuLocInfo.SkuID, skuInfo);
                            }
                            else
                            {
                                skuinfoColl.TryGetValue((invSkuLocInfo.OwnerID + invSkuLocInfo.SkuID), out skuInfo);
                            }

                            PackInfo packInfo = null;
                            // The pack is found through the SKU's PackID, so the SKU lookup above
                            // must return a record. A null SKU makes this line throw, and the
                            // catch block then rolls back the whole run.
                            if (!packInfoColl.ContainsKey(skuInfo.PackID))
                            {
                                packInfo = packDA.GetPackByID(db, transaction, skuInfo.PackID, dbName);
                                packInfoColl.Add(skuInfo.PackID, packInfo);
                            }
                            else
                            {
                                packInfoColl.TryGetValue(skuInfo.PackID, out packInfo);
                            }


                            #endregion
                            // Maps the location's replenishment UOM code to one pack quantity, but
                            // only when the pack's matching flag is "Y". Code 10 uses Pallet with
                            // IsReplenishUom4, 20 uses CaseCnt with IsReplenishUom3, and 30 uses
                            // InnerPack with IsReplenishUom2. Code 40 uses OtherUnit1 with
                            // IsReplenishUom8, 50 uses OtherUnit2 with IsReplenishUom9, and 60
                            // uses Qty with IsReplenishUom1.
                            decimal UomQty = 0;
                            switch (invSkuLocInfo.ReplenishmentUom)
                            {
                                case "10":
                                    if (packInfo.IsReplenishUom4 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.Pallet);
                                    }
                                    break;
                                case "20":
                                    if (packInfo.IsReplenishUom3 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.CaseCnt);
                                    }
                                    break;
                                case "30":
                                    if (packInfo.IsReplenishUom2 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.InnerPack);
                                    }
                                    break;
                                case "40":
                                    if (packInfo.IsReplenishUom8 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.OtherUnit1);
                                    }
                                    break;
                                case "50":
                                    if (packInfo.IsReplenishUom9 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.OtherUnit2);
                                    }
                                    break;
                                case "60":
                                    if (packInfo.IsReplenishUom1 == "Y")
                                    {
                                        UomQty = Convert.ToDecimal(packInfo.Qty);
                                    }
                                    break;
                            }

                            //UomQty is zero return
                            if (UomQty == 0)
                            {
                                // UomQty stays zero for any other code, for a flag other than "Y",
                                // or for a pack quantity of zero. In each of these cases the
                                // location gets no replenishment.
                                continue;
                            }

                            #region Customize
                            // The move is sized in whole UomQty steps. invQty starts at one unit
                            // and grows until Qty + invQty reaches QtyLocationMinimum. It is kept
                            // only if Qty + invQty stays within QtyLocationLimit. Example: Qty 3,
                            // minimum 10, limit 30 and UomQty 4 give invQty 4, then 8; 3 + 8 = 11
                            // reaches 10 and is within 30, so invQty is 8. With a limit of 10, the
                            // same location is skipped.
                            decimal invQty = UomQty;
                            bool flag = false;
                            // Locations whose minimum is 0 or less are skipped by the else branch
                            // below. A location already at or above its minimum still gets one
                            // UomQty, because the first check passes at once. For example, Qty 12,
                            // minimum 10, limit 30 and UomQty 4 give 16, which is within 30, so
                            // invQty is 4.
                            if (invSkuLocInfo.QtyLocationMinimum > 0)
                            {

                                int index = 0;
                                while (index > -1)
                                {
                                    if (invSkuLocInfo.Qty + invQty < invSkuLocInfo.QtyLocationMinimum)//qty+invQty less than minimum
                                    {
                                        invQty = invQty + UomQty;
                                    }
                                    else
                                    {
                                        // A positive minimum with no positive limit also sets flag
                                        // and skips the location. Both QtyLocationMinimum and
                                        // QtyLocationLimit must therefore be positive for a
                                        // location to be replenished.
                                        if (invSkuLocInfo.QtyLocationLimit > 0)//if QtyLocationLimit is set
                                        {
                                            if (invSkuLocInfo.Qty + invQty > invSkuLocInfo.QtyLocationLimit)//qty+invQty greate than limit
                                            {
                                                flag = true;
                                                break;
                                            }
                                            else
                                            {
                                                break;
                                            }
                                        }
                                        else
                                        {
                                            flag = true;
                                            break;
                                        }
                                    }
                                }
                                if (flag)
                                {
                                    continue;
                                }
                            }
                            else
                            {
                                continue;
                            }
                            #endregion

                            //Get rotation info
                            RotationRuleInfo rotationRuleInfo = null;
                            // Rotation rules are cached with their detail lines attached. A rule
                            // ID that finds no rule is not cached, so it is looked up again for
                            // every location that uses it, and OrganizeRotationRule then receives
                            // null.
                            if (!rotationRuleInfoColl.ContainsKey(skuInfo.RotationRuleID))
                            {
                                rotationRuleInfo = rotataionRuleDA.GetRotationRuleByID(db, transaction, skuInfo.RotationRuleID, dataBaseID[0]);
                                if (rotationRuleInfo != null)
                                {
                                    rotationRuleInfo.RotationRuleDetailInfo = rotataionRuleDetailDA.GetRotationRuleDetailListByID(db, transaction, rotationRuleInfo.RotationRuleID, dataBaseID[0]);
                                    rotationRuleInfoColl.Add(rotationRuleInfo.RotationRuleID, rotationRuleInfo);
                                }
                            }
                            else
                            {
                                rotationRuleInfoColl.TryGetValue(skuInfo.RotationRuleID, out rotationRuleInfo);
                            }

                            // The rotation rule is turned into an ordering condition for the
                            // inventory query, so the source rows below are used in the order that
                            // rule gives.
                            string orderCondition = outboundMgtBLL.OrganizeRotationRule(rotationRuleInfo); ;

                            //Get Lot Loc Lpn Info

                            List<string> LocTypeList = new List<string>();
                            // Source location types come from the three allow flags, and each type
                            // is included only when its flag equals 1. A location that allows none
                            // of them is skipped.
                            if (invSkuLocInfo.AllowReplenishFromBulk == 1)
                            {
                                LocTypeList.Add("Storage");
                            }
                            if (invSkuLocInfo.AllowReplenishFromCasepick == 1)
                            {
                                LocTypeList.Add("Case");
                            }
                            if (invSkuLocInfo.AllowReplenishFromPiecepick == 1)
                            {
                                LocTypeList.Add("Piece");
                            }
                            if (LocTypeList.Count == 0)//if none location type skip it
                            {
                                continue;
                            }

                            // Reads source inventory for this owner and SKU in the allowed
                            // location types with status "OK", ordered by orderCondition.
                            List<InventoryInfo> inventoryInfoList = inventoryMgtDA.GetInventoryInfoByReplenishment(db, transaction, invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID, LocTypeList, "OK", orderCondition, dataBaseID[0]);

                            decimal tmpreplenishmentqty = 0;
                            foreach (InventoryInfo inventoryInfo in inventoryInfoList)
                            {
                                if (inventoryInfo.Qty > 0)
                                {
                                    // Available quantity is on-hand less the allocated, picked,
                                    // archive, expected, pick-in-process and pending move-in
                                    // quantities. Each row supplies the smaller of its available
                                    // quantity and what is still needed. Rows with nothing
                                    // available are passed over. Example: invQty 8 with rows
                                    // offering 5 and then 10 takes 5, leaving 3, then takes 3 and
                                    // stops.
                                    tmpreplenishmentqty = inventoryInfo.Qty - inventoryInfo.AllocatedQty - inventoryInfo.PickedQty -
                                                          inventoryInfo.ArchiveQty - inventoryInfo.ExpectedQty -
                                                          inventoryInfo.PickinprocessQty -
                                                          inventoryInfo.PendingMoveIn;

                                    if (tmpreplenishmentqty >= invQty)
                                    {
                                        tmpreplenishmentqty = invQty;
                                        invQty = 0;
                                    }
                                    else
                                    {
                                        if (tmpreplenishmentqty > 0)
                                        {
                                            invQty = invQty - tmpreplenishmentqty;
                                        }
                                        else
                                        {
                                            continue;
                                        }
                                    }
                                    //Update Dest Loc
                                    InvLotInfo invLotInfo = new InvLotInfo();
                                    // The chosen quantity is recorded as allocated on three rows:
                                    // the lot, the lot/location/LPN row and the source
                                    // SKU-location row. Each update carries the current user.
                                    // Weights are passed as zero with the AllocatedQtyWgtOnly
                                    // update type.
                                    invLotInfo.Lot = inventoryInfo.Lot;
                                    invLotInfo.UpdatedBy = pubParasInfo.UserID;
                                    invLotInfo.AllocatedQty = tmpreplenishmentqty;
                                    invLotInfo.AllocatedGrossWgt = 0;
                                    invLotInfo.AllocatedNetWgt = 0;
                                    invlotDA.UpdateInvLot(db, transaction, invLotInfo, InvLotUpdateType.AllocatedQtyWgtOnly, dbName);

                                    InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                                    invLotLocLpnInfo.Lot = inventoryInfo.Lot;
                                    invLotLocLpnInfo.Loc = inventoryInfo.Loc;
                                    invLotLocLpnInfo.LpnID = inventoryInfo.LpnID;
                                    invLotLocLpnInfo.AllocatedQty = tmpreplenishmentqty;
                                    invLotLocLpnInfo.UpdatedBy = pubParasInfo.UserID;

                                    invLotLocLpnDA.UpdateInvLotLocLpn(db, transaction, invLotLocLpnInfo, InvLotLocLpnUpdateType.AllocatedQty, dbName);


                                    InvSkuLocInfo newinvSkuLocInfo = new InvSkuLocInfo();
                                    // This row is keyed on the source location
                                    // (inventoryInfo.Loc), not on the destination pick location
                                    // being replenished.
                                    newinvSkuLocInfo.Loc = inventoryInfo.Loc;
                                    newinvSkuLocInfo.SkuID = inventoryInfo.SkuID;
                                    newinvSkuLocInfo.OwnerID = inventoryInfo.OwnerID;
                                    newinvSkuLocInfo.UpdatedBy = pubParasInfo.UserID;
                                    newinvSkuLocInfo.AllocatedQty = tmpreplenishmentqty;
                                    InvSkuLoc.UpdateInvSkuLoc(db, transaction, newinvSkuLocInfo, InvSkuLocUpdateType.AllocatedQty, dbName);

                                    //Insert Replenishment
                                    ReplenishmentInfo replenishmentInfo = new ReplenishmentInfo();
                                    // Each source row gets its own replenishment record, and that
                                    // record is also its own group. QtyMoved equals Qty from the
                                    // start, the UOM is the pack's PackUom1, and the priority is
                                    // "5".
                                    replenishmentInfo.ReplenishmentID = commonMethod.GenNextNumStr("REPLENISHMENT", dbName);
                                    replenishmentInfo.ReplenishmentGroup = replenishmentInfo.ReplenishmentID;
                                    replenishmentInfo.OwnerID = inventoryInfo.OwnerID;
                                    replenishmentInfo.SkuID = inventoryInfo.SkuID;
                                    replenishmentInfo.FromLoc = inventoryInfo.Loc;
                                    replenishmentInfo.ToLoc = invSkuLocInfo.Loc;
                                    replenishmentInfo.Lot = inventoryInfo.Lot;
                                    replenishmentInfo.LpnID = inventoryInfo.LpnID;
                                    replenishmentInfo.Qty = tmpreplenishmentqty;
                                    replenishmentInfo.QtyMoved = tmpreplenishmentqty;
                                    replenishmentInfo.QtyInpickLoc = 0;
                                    replenishmentInfo.Priority = "5";
                                    replenishmentInfo.UomID = packInfo.PackUom1;
                                    replenishmentInfo.PackID = packInfo.PackID;
                                    replenishmentInfo.IdMoved = "";
                                    replenishmentInfo.LotMoved = "";
                                    replenishmentInfo.LocMovedFrom = "";
                                    replenishmentInfo.Reason = "";
                                    replenishmentInfo.ToLpnID = inventoryInfo.LpnID;
                                    replenishmentInfo.FinalToLoc = "";
                                    replenishmentInfo.CreatedBy = pubParasInfo.UserID;
                                    replenishmentInfo.UpdatedBy = pubParasInfo.UserID;
                                    replenishmentDA.InsertReplenishment(db, transaction, replenishmentInfo, dbName);

                                    //New TaskDetail
                                    TaskDetailInfo taskDetailInfo = new TaskDetailInfo();
                                    // The task links back to its replenishment through DocID =
                                    // ReplenishmentID and DocLineID 0. ReplenishmentConfirm uses
                                    // exactly this key to find and complete the task.
                                    taskDetailInfo.TaskDetailID = commonMethod.GenNextNumStr("TASK_DETAIL", dbName);
                                    taskDetailInfo.TaskType = TaskType.RP;
                                    taskDetailInfo.OwnerID = inventoryInfo.OwnerID;
                                    taskDetailInfo.SkuID = inventoryInfo.SkuID;
                                    taskDetailInfo.Lot = inventoryInfo.Lot;
                                    taskDetailInfo.UomID = packInfo.PackUom1;
                                    // UomQty holds the size of one replenishment unit, while Qty
                                    // holds the quantity allocated from this source row.
                                    taskDetailInfo.UomQty = UomQty;
                                    taskDetailInfo.Qty = tmpreplenishmentqty;
                                    taskDetailInfo.FromLoc = inventoryInfo.Loc;
                                    taskDetailInfo.LogicalFromLoc = inventoryInfo.Loc;
                                    taskDetailInfo.FromLpnID = inventoryInfo.LpnID;
                                    taskDetailInfo.ToLoc = invSkuLocInfo.Loc;
                                    taskDetailInfo.LogicalToLoc = invSkuLocInfo.Loc;
                                    taskDetailInfo.ToLpnID = "";
                                    taskDetailInfo.CaseID = "";
                                    taskDetailInfo.PickMethod = "";
                                    taskDetailInfo.Status = TaskStatus.Pending;
                                    taskDetailInfo.StatusMsg = "";
                                    taskDetailInfo.Priority = TaskPriority.five;
                                    taskDetailInfo.SourcePriority = "";
                                    taskDetailInfo.HoldID = "";
                                    taskDetailInfo.UserID = "";
                                    taskDetailInfo.UserPosition = "";
                                    taskDetailInfo.UserIdOverride = "";
                                    taskDetailInfo.StartTime = DateTime.Now;
                                    taskDetailInfo.EndTime = DateTime.Now;
                                    taskDetailInfo.SourceType = "";
                                    taskDetailInfo.DocID = replenishmentInfo.ReplenishmentID;
                                    taskDetailInfo.DocLineID = 0;
                                    taskDetailInfo.PickDetailID = "";
                                    taskDetailInfo.OrderID = "";
                                    taskDetailInfo.OrderLineID = 0;
                                    taskDetailInfo.ListID = "";
                                    taskDetailInfo.WaveID = "";
                                    taskDetailInfo.ReasonID = "";
                                    taskDetailInfo.Message01 = "";
                                    taskDetailInfo.Message02 = "";
                                    taskDetailInfo.Message03 = "";
                                    taskDetailInfo.FinalToLoc = "";
                                    taskDetailInfo.FromTransID = "";
                                    taskDetailInfo.ToTransID = "";
                                    taskDetailInfo.CreatedBy = pubParasInfo.UserID;
                                    taskDetailInfo.UpdatedBy = pubParasInfo.UserID;
                                    //return taskDetailInfoList
                                    taskDetailInfoList.Add(taskDetailInfo);

                                    // The task is added to the returned list before its row is
                                    // inserted. The list is what the caller receives as the
                                    // generated work.
                                    taskDetailDA.InsertTaskDetail(db, transaction, taskDetailInfo, dbName);

                                    // Once the need is met, the remaining inventory rows are left
                                    // untouched. If the rows run out first, the location keeps
                                    // whatever partial quantity was allocated.
                                    if (invQty == 0)
                                    {
                                        break;
                                    }
                                }
                            }
                        }
                    }
                    // A single commit covers every location processed in this run.
                    transaction.Commit();
                }
                catch (Exception ex)
                {
                    transaction.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.DatabaseLogFile);
                }
                finally
                {
                    connection.Close();
                }
            }
            return taskDetailInfoList;
        }


        #region Void Rep(InvSkuLocInfo invSkuLocInfo, SkuInfo skuinfo, decimal UomQty)
        /// <summary>
        /// To execute replenishment 
        /// </summary>
        /// <param name="invSkuLocInfo"></param>
        /// <param name="skuinfo"></param>
        /// <param name="UomQty"></param>
        private void Replenishment(InvSkuLocInfo invSkuLocInfo, SkuInfo skuinfo, decimal UomQty)
        {
            //The quantity needed in destination location
            decimal repNeedqty = 0;
            //To indicate which type the expected quantity is equals 0
            string locExpectedType = "";
            // repNeedqty is rounded up to whole UomQty units. It comes from ExpectedQty if that is
            // positive; otherwise, when Qty is below the minimum, from the gap up to
            // QtyLocationLimit. It is then raised to at least the minimum, also rounded up.
            // Example: ExpectedQty 0, Qty 3, minimum 10, limit 25 and UomQty 6 give ceiling(22/6)
            // = 4 units, so repNeedqty is 24. UomQty must be non-zero, because these divisions run
            // before the transaction opens.
            if (invSkuLocInfo.ExpectedQty > 0)
            {
                repNeedqty = Math.Ceiling(invSkuLocInfo.ExpectedQty / UomQty) * UomQty;
                locExpectedType = "1";
            }
            else if (invSkuLocInfo.Qty < invSkuLocInfo.QtyLocationMinimum)
            {
                repNeedqty = Math.Ceiling((invSkuLocInfo.QtyLocationLimit - invSkuLocInfo.Qty) / UomQty) * UomQty;
                locExpectedType = "2";
            }

            if (repNeedqty < invSkuLocInfo.QtyLocationMinimum)
            {
                repNeedqty = Math.Ceiling(invSkuLocInfo.QtyLocationMinimum / UomQty) * UomQty;
            }

            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            //open connection
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                decimal remainingqty = repNeedqty;
                // One group number is drawn before the loop and shared by every replenishment row
                // this call creates. In GenerateReplenishment, by contrast, each row is its own
                // group.
                string generateReplenishmentGroup = commonMethod.GenNextNumStr(db, transaction, "REPLENISHMENT", dataBaseID[0]);

                // Source types are tried in a fixed order: 0 for storage, 1 for case and 2 for
                // piece. The loop stops as soon as remainingqty reaches zero.
                for (int locType = 0; locType < 3; locType++)
                {
                    List<InvLotLocLpnInfo> invLotLocLpnInfoList = GetInvSkuLocInfoByInvSkuLocInfo(invSkuLocInfo, locType.ToString());
                    if (invLotLocLpnInfoList != null && invLotLocLpnInfoList.Count > 0)
                    {
                        foreach (InvLotLocLpnInfo invLotLocLpnInfo in invLotLocLpnInfoList)
                        {
                            // Only rows with quantity left after the picked and pick-in-process
                            // amounts are used.
                            if (invLotLocLpnInfo.Qty - invLotLocLpnInfo.PickedQty - invLotLocLpnInfo.PickinprocessQty > 0)
                            {
                                if (remainingqty > (invLotLocLpnInfo.Qty - invLotLocLpnInfo.PickedQty - invLotLocLpnInfo.PickinprocessQty))
                                {
                                    remainingqty -= invLotLocLpnInfo.Qty;
                                }
                                else
                                {
                                    remainingqty = 0;
                                }

                                ReplenishmentInfo replenishmentInfo = new ReplenishmentInfo();
                                replenishmentInfo.ReplenishmentID = commonMethod.GenNextNumStr(db, transaction, "REPLENISHMENT", dataBaseID[0]);
                                replenishmentInfo.ReplenishmentGroup = generateReplenishmentGroup;
                                replenishmentInfo.OwnerID = invSkuLocInfo.OwnerID;
                                replenishmentInfo.SkuID = invSkuLocInfo.SkuID;
                                replenishmentInfo.FromLoc = invLotLocLpnInfo.Loc;
                                replenishmentInfo.ToLoc = invSkuLocInfo.Loc;
                                replenishmentInfo.Lot = invLotLocLpnInfo.Lot;
                                replenishmentInfo.LpnID = invLotLocLpnInfo.LpnID;
                                replenishmentInfo.Qty = repNeedqty - remainingqty;
                                replenishmentInfo.QtyInpickLoc = 0;
                                replenishmentInfo.QtyMoved = 0;
                                replenishmentInfo.Priority = TaskPriority.five;
                                replenishmentInfo.UomID = invSkuLocInfo.ReplenishmentUom;
                                replenishmentInfo.PackID = skuinfo.PackID;
                                replenishmentInfo.IdMoved = "";
                                replenishmentInfo.LotMoved = "";
                                replenishmentInfo.LocMovedFrom = "";
                                replenishmentInfo.Reason = "";
                                replenishmentInfo.ToLpnID = "";
                                replenishmentInfo.FinalToLoc = "";
                                replenishmentInfo.CreatedBy = pubParasInfo.UserID;
                                replenishmentInfo.UpdatedBy = replenishmentInfo.CreatedBy;


                                replenishmentDA.InsertReplenishment(db, transaction, replenishmentInfo, dataBaseID[0]);

                                // When remainingqty reaches zero, the destination SKU-location row
                                // is updated with the passed-in invSkuLocInfo and the inner loop
                                // ends. The check after the inner loop then ends the type loop.
                                if (remainingqty == 0)
                                {
                                    InvSkuLoc.UpdateInvSkuLoc(db, transaction, invSkuLocInfo, dataBaseID[0]);
                                    break;
                                }
                            }
                        }
                    }

                    if (remainingqty == 0)
                    {
                        break;
                    }
                }
                transaction.Commit();
            }
            catch (Exception ex)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.DatabaseLogFile);
            }
            finally
            {
                connection.Close();
            }
        }
        #endregion
        #region List<InvLotLocLpnInfo> GetInvSkuLocInfoByInvSkuLocInfo(InvSkuLocInfo invSkuLocInfo, string LocType)
        /// <summary>
        /// To get invlotloclpn by invskuloc
        /// </summary>
        /// <param name="invSkuLocInfo"></param>
        /// <param name="LocType"></param>
        /// <returns></returns>
        private List<InvLotLocLpnInfo> GetInvSkuLocInfoByInvSkuLocInfo(InvSkuLocInfo invSkuLocInfo, string LocType)
        {
            // Returns an empty list for an unknown type or when the location disallows that source
            // type, so callers treat both cases as having no candidates. The query receives the
            // destination Loc along with the owner and SKU.
            List<InvLotLocLpnInfo> invLotLocLpnInfoList = new List<InvLotLocLpnInfo>();
            switch (LocType)
            {
                case "0":
                    if (invSkuLocInfo.AllowReplenishFromBulk == 1)
                    {
                        invLotLocLpnInfoList = invLotLocLpnDA.GetInvLotLocLpnByLocType(invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID, invSkuLocInfo.Loc, "STORAGE", dataBaseID[0]);
                    }
                    break;
                case "1":
                    if (invSkuLocInfo.AllowReplenishFromCasepick == 1)
                    {
                        invLotLocLpnInfoList = invLotLocLpnDA.GetInvLotLocLpnByLocType(invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID, invSkuLocInfo.Loc, "CASE", dataBaseID[0]);
                    }
                    break;
                case "2":
                    if (invSkuLocInfo.AllowReplenishFromPiecepick == 1)
                    {
                        invLotLocLpnInfoList = invLotLocLpnDA.GetInvLotLocLpnByLocType(invSkuLocInfo.OwnerID, invSkuLocInfo.SkuID, invSkuLocInfo.Loc, "PIECE", dataBaseID[0]);
                    }
                    break;
            }
            return invLotLocLpnInfoList;
        }
        #endregion
        #region ReplenishmentConfirm
        /// <summary>
        /// To execute Replenishment confirm
        /// </summary>
        /// <param name="Ids"></param>
        /// <returns></returns>
        public string ReplenishmentConfirm(List<string> Ids)
        {
            // Confirms each replenishment by moving its stock from FromLoc to ToLoc and completing
            // its RP task, all in one transaction. IDs that match no record are skipped without
            // error.
            string returnResult = string.Empty; 
            string dbName = dataBaseID[0];

            DataBase db = new DataBase();
            DbConnection connection = db.connection;

            //open connection
            connection.Open();
            DbTransaction transaction = connection.BeginTransaction();
            try
            {
                InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL(pubParasInfo);
                for (int i = 0; Ids.Count > i; i++)
                {
                    ReplenishmentInfo replenishmentInfo = replenishmentDA.GetReplenishmentByID(db, transaction, Ids[i], dbName, pubParasInfo);
                    if (replenishmentInfo != null)
                    {
                        // The move keeps lot, LPN, owner, SKU, pack and UOM the same on both
                        // sides, so only the location changes. FromMoveQty and MoveQty both take
                        // the replenishment's Qty.
                        InvMovesInfo invMovesInfo = new InvMovesInfo();
                        invMovesInfo.FromLoc = replenishmentInfo.FromLoc;
                        invMovesInfo.FromLot = replenishmentInfo.Lot;
                        invMovesInfo.FromLpn = replenishmentInfo.LpnID;
                        invMovesInfo.FromMoveQty = replenishmentInfo.Qty;
                        invMovesInfo.FromOwnerID = replenishmentInfo.OwnerID;
                        invMovesInfo.FromPackID = replenishmentInfo.PackID;
                        invMovesInfo.FromSkuID = replenishmentInfo.SkuID;
                        invMovesInfo.FromUomID = replenishmentInfo.UomID;
                        invMovesInfo.MoveQty = replenishmentInfo.Qty;
                        invMovesInfo.PackID = replenishmentInfo.PackID;
                        invMovesInfo.ToLoc = replenishmentInfo.ToLoc;
                        invMovesInfo.ToLot = replenishmentInfo.Lot;
                        invMovesInfo.ToLpn = replenishmentInfo.LpnID;
                        invMovesInfo.ToOwnerID = replenishmentInfo.OwnerID;
                        invMovesInfo.ToSkuID = replenishmentInfo.SkuID;
                        invMovesInfo.UomID = replenishmentInfo.UomID;
                        invMovesInfo.UpdatedBy = pubParasInfo.UserID;

                        //To update invlotloclpn
                        inventoryMgtBLL.UpdateInvLotLocLpn4Moves(db, transaction, invMovesInfo, InvMoveType.Replenishment, dbName);
                        //To update invskuloc
                        inventoryMgtBLL.UpdateInvSkuLoc4Moves(db, transaction, invMovesInfo, InvMoveType.Replenishment, dbName);
                        //To update invlot
                        inventoryMgtBLL.UpdateInvLot4Moves(db, transaction, invMovesInfo, InvMoveType.Replenishment, dbName);
                        //To update lpn
                        inventoryMgtBLL.UpdateLpn4Moves(db, transaction, invMovesInfo, dbName);
                        //To insert invmovestrans
                        string trans = inventoryMgtBLL.InsertInvMovesTrans(db, transaction, invMovesInfo, TransSourceType.TaskAdd, dbName);
                        //To update task
                        TaskDetailInfo taskDetailInfo = taskDetailDA.GetTaskDetailInfoByDocAndLineID(db, transaction, replenishmentInfo.ReplenishmentID, "0", TaskType.RP, dbName, pubParasInfo);
                        // The updates above run in a set order: lot/location/LPN, then
                        // SKU-location, then lot, then LPN, then the move-transaction insert. The
                        // ID returned by that insert becomes the task's ToTransID. The task is
                        // found by ReplenishmentID with line "0" and type RP, the key
                        // GenerateReplenishment writes. A replenishment without such a task still
                        // has its stock moved.
                        if (taskDetailInfo != null)
                        {
                            taskDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            taskDetailInfo.UpdatedDate = DateTime.Now;
                            taskDetailInfo.FinalToLoc = replenishmentInfo.ToLoc;
                            taskDetailInfo.FromTransID = "";
                            taskDetailInfo.ToTransID = trans;
                            taskDetailInfo.Status = TaskStatus.Completed;
                            taskDetailDA.UpdateTaskDetail(db, transaction, taskDetailInfo, dbName);
                        }
                        // Confirmed IDs are joined with a trailing comma left in place, for
                        // example "A,B,". Unlike DeleteReplenishment, nothing removes that last
                        // comma.
                        returnResult = returnResult + replenishmentInfo.ReplenishmentID + ",";
                    }
                }
                transaction.Commit();
            }
            catch (Exception e)
            {
                transaction.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.DatabaseLogFile);
            }
            finally
            {
                connection.Close();
            }
            // Returns an empty string when no ID matched a replenishment record.
            return returnResult;
        }
        #endregion
    }
}
