/*
 * Manages inventory hold records. It runs filtered queries, looks up a single record, inserts a
 * record with an audit entry, and deletes a batch of records with audit entries in one
 * transaction. It also places or releases a hold and pushes the resulting status down to lot,
 * location, LPN and lot/location/LPN inventory rows. The constructors resolve the current
 * warehouse to a list of database IDs, and nearly every data call uses the first entry of that
 * list. The transactional ExecuteInvHold validates the request, writes the hold record, and then
 * dispatches on HoldType to the lot/loc/LPN, owner or SKU method, which update the inventory
 * tables in a fixed order. Holding updates the lot rows first; releasing updates them last.
 */
using System;
using System.Collections.Generic;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using WMS6.DBUtility;
using System.Data.Common;


namespace WMS6.BLL
{
    public class InvHoldBLL
    {
        #region init

        /// <summary>
        /// Data access objects come from the DataAccess factory once per type and are shared by
        /// every instance; locationDA and LocDA are both produced by CreateLocationDA and are used
        /// interchangeably below.
        /// </summary>
        private static readonly IInvHoldDA invHoldDA = DataAccess.CreateInvHoldDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly ILocationDA locationDA = DataAccess.CreateLocationDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        private static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly ILocationDA LocDA = DataAccess.CreateLocationDA();
        private static readonly ILotAttributeDA LotDA = DataAccess.CreateLotAttributeDA();

        /// <summary>
        /// Filled from the current warehouse by the constructors and stays null with the
        /// parameterless constructor, so any method indexing dataBaseID[0] needs one of the other
        /// constructors first; only Delete passes the whole list on.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the warehouse resolves; it
        /// supplies UserID for audits and permission checks and UserLanguage for alerts.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        public InvHoldBLL()
        { 
        }
        /// <summary>
        /// Alerts C002 for an empty warehouse and C001 when no database ID is found; it never sets
        /// pubParasInfo, so ExecuteInvHold, Insert and Delete, which read pubParasInfo, need the
        /// PubParasInfo constructor instead.
        /// </summary>
        public InvHoldBLL(string currentWH)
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
        public InvHoldBLL(PubParasInfo tempPubParasInfo)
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
                    // The caller's object is kept by reference, so later changes the caller makes
                    // to it are seen by this instance.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        #region 查询冻结数据
        /// <summary>
        /// Each non-empty field of the query entity becomes one condition made of the column name
        /// followed directly by the field's own text, so that text must already hold the
        /// comparison: a Lot of "= 'L1'" yields " LOT = 'L1'". Empty fields add nothing, and with
        /// no fields set the list is empty.
        /// </summary>
        public DataSet GetInvHoldInfoByQueryEntity(InvHoldQueryEntity invHoldQueryEntity)
        {
            InvHoldQueryEntity invHoldQueryEntityTemp = invHoldQueryEntity;
            List<string> conditionList = new List<string>();
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.InvHoldID))
                conditionList.Add(" INV_HOLD_ID " + invHoldQueryEntityTemp.InvHoldID);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.Lot))
                conditionList.Add(" LOT " + invHoldQueryEntityTemp.Lot);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.LpnID))
                conditionList.Add(" LPN_ID " + invHoldQueryEntityTemp.LpnID);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.Loc))
                conditionList.Add(" LOC " + invHoldQueryEntityTemp.Loc);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.OwnerID))
                conditionList.Add(" OWNER_ID " + invHoldQueryEntityTemp.OwnerID);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.SkuID))
                conditionList.Add(" SKU_ID " + invHoldQueryEntityTemp.SkuID);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.IsHold))
                conditionList.Add(" IS_HOLD " + invHoldQueryEntityTemp.IsHold);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.HoldReasonCode))
                conditionList.Add(" HOLD_REASON_CODE " + invHoldQueryEntityTemp.HoldReasonCode);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.HoldBy))
                conditionList.Add(" HOLD_BY " + invHoldQueryEntityTemp.HoldBy);
            // HoldDate works the other way round: its text carries the placeholder @HoldDate@,
            // which is replaced by the column name. String.Replace swaps every occurrence, so a
            // range such as "@HoldDate@ >= x AND @HoldDate@ < y" gets the column in both places.
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.HoldDate))
                conditionList.Add(invHoldQueryEntityTemp.HoldDate.Replace("@HoldDate@", " HOLD_DATE "));
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.ReleasedBy))
                conditionList.Add(" RELEASED_BY " + invHoldQueryEntityTemp.ReleasedBy);
            if (!string.IsNullOrEmpty(invHoldQueryEntityTemp.ReleasedDate))
                conditionList.Add(" RELEASED_DATE " + invHoldQueryEntityTemp.ReleasedDate);
            // The list and the query entity are both passed on, and the query runs against the
            // first database ID.
            DataSet dsInvHold = invHoldDA.GetInvHoldByQueryList(conditionList, invHoldQueryEntityTemp, dataBaseID[0]);
            return dsInvHold;
        }

        /// <summary>
        /// 获取冻结单信息
        /// </summary>
        public InvHoldInfo GetInvHoldInfoByID(string invHoldID)
        {
            // Reads outside any transaction; Delete uses the overload that takes the connection
            // and transaction instead.
            return invHoldDA.GetInvHoldByID(invHoldID, dataBaseID[0]);
        }
        #endregion

        #region 执行冻结
        /// <summary>
        /// Owns the connection and transaction for a single hold or release. It opens the
        /// connection, begins the transaction and runs the transactional overload. It commits when
        /// no exception escapes, rolls back and reports otherwise, and closes the connection in
        /// every case.
        /// </summary>
        public string ExecuteInvHold(InvHoldInfo invHoldInfo)
        {
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                // The overload below has its own catch that hands exceptions to
                // CommonErrorHandler.ErrorHandler, so the rollback here runs only for an exception
                // that escapes that handler.
                ExecuteInvHold(dataBase, tran, invHoldInfo);
                tran.Commit();
            }
            catch (System.Exception ex)
            {
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            // For a new hold the ID is generated inside the call above and written back onto
            // invHoldInfo, so this returns the new ID; the line is reached after a rollback too.
            return invHoldInfo.InvHoldID;
        }

        /// <summary>
        /// 根据不同冻结类型进行冻结
        /// </summary>
        public string ExecuteInvHold(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo)
        {
            // Runs inside the caller's transaction. It validates each identifying field that is
            // present, writes the hold record, and then applies the status to inventory according
            // to HoldType.
            string orgID = dataBaseID[0];
            string tempInvHoldID = string.Empty;
            string holdStatus = string.Empty;
            try
            {
                // Validation runs only for fields that are filled in. For the owner, a false
                // result from CheckTradePartnerIDUnique raises alert F5250_001; otherwise the
                // current user's authorization for that owner is checked, and F5250_002 is raised
                // when it fails.
                if (!string.IsNullOrEmpty(invHoldInfo.OwnerID))
                {
                    if (!ownerDA.CheckTradePartnerIDUnique(dataBase, tran, invHoldInfo.OwnerID, dataBaseID[0]))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5250_001", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.OwnerID });
                    }
                    else
                    {
                        // part of permission
                        if (!commonMethod.CheckAuthorizationOwnerByUserID(dataBase, tran, pubParasInfo.UserID, invHoldInfo.OwnerID))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F5250_002", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.OwnerID });
                        }
                    }
                }

                if (!string.IsNullOrEmpty(invHoldInfo.SkuID))
                {
                    // The SKU is checked together with the owner, which may itself be empty at
                    // this point.
                    if (!skuDA.CheckSkuIDUnique(dataBase, tran, invHoldInfo.OwnerID, invHoldInfo.SkuID, orgID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5250_003", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.OwnerID, invHoldInfo.SkuID });
                    }
                }

                if (!string.IsNullOrEmpty(invHoldInfo.Loc))
                {
                    if (!LocDA.CheckLocationIDUnique(dataBase, tran, invHoldInfo.Loc, orgID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5250_004", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.Loc });
                    }
                }

                if (!string.IsNullOrEmpty(invHoldInfo.Lot))
                {
                    if (!LotDA.CheckLotAttributeIDUnique(dataBase, tran, invHoldInfo.Lot,  orgID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5250_005", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.Lot });
                    }
                }

                if (!string.IsNullOrEmpty(invHoldInfo.LpnID))
                {
                    if (!lpnDA.CheckLpnIDUnique(dataBase, tran, invHoldInfo.LpnID, orgID))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F5250_006", pubParasInfo.UserLanguage, new List<string> { invHoldInfo.LpnID });
                    }
                }

                // invoke main procedure
                if(invHoldInfo.IsHold == "Y")
                {
                    // IsHold must be exactly "Y", with case counted, to hold; any other value,
                    // including null or "y", takes the release branch.
                    holdStatus = InvHoldStatus.HOLD;

                    // if invHoldInfo.InvHoldID is empty, insert InvHold, otherwise update it
                    if (string.IsNullOrEmpty(invHoldInfo.InvHoldID))
                    {
                        // The new ID is drawn from the INV_HOLD sequence within the same
                        // transaction and stored on the entity before the insert, so the record,
                        // the return value and the caller all see it.
                        tempInvHoldID = commonMethod.GenNextNumStr(dataBase, tran, "INV_HOLD", orgID);
                        invHoldInfo.InvHoldID = tempInvHoldID;

                        invHoldDA.InsertInvHold(dataBase, tran, invHoldInfo, orgID);
                    }
                    else
                    {
                        // A hold with an existing ID rewrites that record instead of creating a
                        // second one.
                        invHoldDA.UpdateInvHold(dataBase, tran, invHoldInfo, orgID);
                    }
                }
                else
                {
                    holdStatus = InvHoldStatus.OK;
                    // A release only ever updates, so it relies on invHoldInfo carrying the ID of
                    // an existing hold record.
                    invHoldDA.UpdateInvHold(dataBase, tran, invHoldInfo, orgID);
                }

                // HoldType is compared in upper case, so "sku" and "Sku" both match SKU. Any other
                // value leaves inventory untouched after the record write. A null HoldType raises
                // NullReferenceException, which lands in the catch below.
                switch (invHoldInfo.HoldType.ToUpper())
                {
                    case "LOTLOCLPN":
                        InvHoldByLotLocLpn(dataBase, tran, invHoldInfo, holdStatus);
                        break;
                    case "OWNER":
                        InvHoldByOwner(dataBase, tran, invHoldInfo, holdStatus);
                        break;
                    case "SKU":
                        InvHoldBySku(dataBase, tran, invHoldInfo, holdStatus);
                        break;
                }

             

            }
            catch (Exception ex)
            {
                // Errors are handed to the common handler; when it returns normally, execution
                // continues to the return with whatever ID is set.
                CommonErrorHandler.ErrorHandler(ex);
            }
            return invHoldInfo.InvHoldID;
        }
        #endregion

        /// <summary>
        /// 根据lot,loc,lpn冻结
        /// </summary>
        public void InvHoldByLotLocLpn(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string holdStatus)
        {
            // Which of Lot, Loc and LpnID are filled picks one of seven blocks. Their conditions
            // exclude each other, so at most one runs, and none runs when all three are empty.
            // Each block passes its own scope string, such as "LOT" or "LOT_LOC_LPN", to the lot
            // and lot/loc/LPN updates. Example: Lot "L1", Loc "A01" and an empty LpnID select the
            // lot + loc block with scope "LOT_LOC".
            string orgID = dataBaseID[0];
            #region mutually exclusive condition check

            // lot only
            if (!string.IsNullOrEmpty(invHoldInfo.Lot) && string.IsNullOrEmpty(invHoldInfo.Loc) && string.IsNullOrEmpty(invHoldInfo.LpnID))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    // Lot only touches just the lot rows and the lot/loc/LPN rows; no location or
                    // LPN record gets a status.
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);

                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT", invHoldInfo, orgID);
                    
                }
                // unhold
                else
                {
                    // Releasing reverses the hold order: detail rows first, then the lot rows
                    // last.
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                               invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                }
            }

            // loc only
            if (!string.IsNullOrEmpty(invHoldInfo.Loc) && string.IsNullOrEmpty(invHoldInfo.Lot) && string.IsNullOrEmpty(invHoldInfo.LpnID))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOC", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);

                    // Loc only also sets the hold status on the location record itself, between
                    // the lot update and the detail update.
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOC", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // On release, the location flag and detail rows are cleared before the lot
                    // rows.
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOC", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOC", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);

                }
            }

            // lpn only
            if (!string.IsNullOrEmpty(invHoldInfo.LpnID) && string.IsNullOrEmpty(invHoldInfo.Lot) && string.IsNullOrEmpty(invHoldInfo.Loc))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                    // LPN only sets the status on the LPN record itself, between the lot update
                    // and the detail update.
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LPN", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // On release, the LPN record and detail rows come first and the lot rows last,
                    // mirroring the hold order.
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LPN", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                }
            }

            // many different combination (a little bit complex)
            // lot + loc
            if (!string.IsNullOrEmpty(invHoldInfo.Lot) && !string.IsNullOrEmpty(invHoldInfo.Loc) && string.IsNullOrEmpty(invHoldInfo.LpnID))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    // Lot + loc sets the location flag as well as the lot and detail rows, all
                    // under scope "LOT_LOC".
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LOC", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);

                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LOC", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // The release mirrors the hold: the location, then the detail rows, then the
                    // lot rows.
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LOC", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LOC", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                               invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                }
            }

            // lot + lpn
            if (!string.IsNullOrEmpty(invHoldInfo.Lot) && !string.IsNullOrEmpty(invHoldInfo.LpnID) && string.IsNullOrEmpty(invHoldInfo.Loc))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    // Lot + LPN sets the LPN flag as well, under scope "LOT_LPN".
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LPN", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // The release order is LPN, then detail rows, then lot rows.
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LPN", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                               invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                }
            }

            // loc + lpn
            if (!string.IsNullOrEmpty(invHoldInfo.Loc) && !string.IsNullOrEmpty(invHoldInfo.LpnID) && string.IsNullOrEmpty(invHoldInfo.Lot))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    // Loc + LPN updates both the location and the LPN records, location first,
                    // between the lot and detail updates.
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOC_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOC_LPN", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // The release clears the location and the LPN before the detail rows and lot
                    // rows.
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOC_LPN", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOC_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                               invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                   
                }
            }

            // lot + loc + lpn
            if (!string.IsNullOrEmpty(invHoldInfo.Lot) && !string.IsNullOrEmpty(invHoldInfo.Loc) && !string.IsNullOrEmpty(invHoldInfo.LpnID))
            {
                // hold
                if (holdStatus == InvHoldStatus.HOLD)
                {
                    // All three filled: the LPN is updated before the location here, the reverse
                    // of the loc + LPN block; the lot rows still go first and the detail rows
                    // last.
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LOC_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LOC_LPN", invHoldInfo, orgID);
                }
                // unhold
                else
                {
                    // The release clears the LPN and the location, then the detail rows, then the
                    // lot rows.
                    lpnDA.ExecuteLpnHold(dataBase, tran, holdStatus, invHoldInfo.LpnID, invHoldInfo.UpdatedBy, orgID);
                    locationDA.ExecuteLocationHold(dataBase, tran, holdStatus, invHoldInfo.UpdatedBy, invHoldInfo.Loc, orgID);
                    invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "LOT_LOC_LPN", invHoldInfo, orgID);
                    invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "LOT_LOC_LPN", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                                invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                }
            }

           

            #endregion
        }
        
        
        /// <summary>
        /// 根据 Owner 冻结
        /// </summary>
        public void InvHoldByOwner(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string holdStatus)
        {
            // Applies the status to inventory by owner under scope "OWNER". Lot, Loc and LpnID are
            // passed through with whatever values they hold. As with the other scopes, a hold
            // updates lot rows before detail rows and a release does the reverse.
            string orgID = dataBaseID[0];
            // hold
            if (holdStatus == InvHoldStatus.HOLD)
            {
                invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "OWNER", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                            invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "OWNER", invHoldInfo, orgID);
            }
            // unhold
            else
            {
                invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "OWNER", invHoldInfo, orgID);
                invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "OWNER", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                            invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
            }
        }
        /// <summary>
        /// 根据 Sku 冻结
        /// </summary>
        public void InvHoldBySku(DataBase dataBase, DbTransaction tran, InvHoldInfo invHoldInfo, string holdStatus)
        {
            // Same pattern as the owner method, with scope "SKU": the lot rows first on hold and
            // last on release.
            string orgID = dataBaseID[0];
            // hold
            if (holdStatus == InvHoldStatus.HOLD)
            {
                invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "SKU", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                             invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
                invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "SKU", invHoldInfo, orgID);
            }
            // unhold
            else
            {
                invLotLocLpnDA.ExecuteInvLotLocLpnHold(dataBase, tran, holdStatus, "SKU", invHoldInfo, orgID);
                invLotDA.ExecuteInvLotHold(dataBase, tran, holdStatus, "SKU", invHoldInfo.Lot, invHoldInfo.Loc, invHoldInfo.LpnID,
                                            invHoldInfo.OwnerID, invHoldInfo.SkuID, invHoldInfo.UpdatedBy, orgID);
            }
        }

        #region 写入到数据库
        /// <summary>
        /// Inserts outside any transaction, using the InvHoldID already on the entity, since no ID
        /// is generated here. An audit entry with no old value is written only when at least one
        /// row was inserted.
        /// </summary>
        public string Insert(InvHoldInfo invHoldInfo)
        {
            string lastInvHoldID = string.Empty;
            try
            {
                if (invHoldDA.InsertInvHold(invHoldInfo, dataBaseID[0]) > 0)
                {
                    AuditDataBLL auditDataBLL = new AuditDataBLL();
                    auditDataBLL.InsertAuditData<InvHoldInfo>(null, invHoldInfo, AuditAction.Insert, pubParasInfo.UserID, "INV_HOLD", dataBaseID[0]);

                    lastInvHoldID = invHoldInfo.InvHoldID;
                }
                else
                {
                    // With zero rows inserted, no audit is written and the empty string is
                    // returned.
                    return lastInvHoldID;
                }

                return invHoldInfo.InvHoldID;
            }
            catch (Exception ex)
            {
                CommonErrorHandler.ErrorHandler(ex);
            }
            // Reached only after an exception passes through the handler, and still holds the
            // empty string in that case.
            return lastInvHoldID;
        }
        #endregion




        #region 删除实体
        /// <summary>
        /// Deletes several hold records in one transaction and returns their IDs joined by commas.
        /// Each record is read before the delete so the audit can keep its old values.
        /// </summary>
        public string Delete(List<string> invHoldIDs)
        {
            string delCount = string.Empty;
            DataBase dataBase = new DataBase();
            DbConnection conn = dataBase.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                List<InvHoldInfo> invHoldInfoList = new List<InvHoldInfo>();
                InvHoldInfo invHoldInfo = null;
                foreach (string sentInvHoldID in invHoldIDs)
                {
                    // The read list follows the order of invHoldIDs, which the audit loop relies
                    // on by matching index i in both lists.
                    invHoldInfo = invHoldDA.GetInvHoldByID(dataBase, tran, sentInvHoldID, dataBaseID[0]);
                    invHoldInfoList.Add(invHoldInfo);
                }
                AuditDataBLL auditDataBLL = new AuditDataBLL();
                // All IDs are deleted in one call, which receives the whole database ID list
                // rather than only its first entry.
                if (invHoldDA.DeleteInvHold(dataBase, tran, invHoldIDs, dataBaseID) > 0)
                {

                    // Each deleted record gets an audit entry with its old values and no new
                    // values, and its ID is appended with a trailing comma.
                    for (int i = 0; i < invHoldIDs.Count; i++)
                    {
                        auditDataBLL.InsertAuditData(dataBase, tran, invHoldInfoList[i], null, AuditAction.Delete, pubParasInfo.UserID, "INV_HOLD", dataBaseID[0]);
                        delCount = delCount + invHoldIDs[i] + ",";
                    }

                    // Drops the final comma: with IDs H1 and H2, "H1,H2," becomes "H1,H2".
                    delCount = delCount.Substring(0, delCount.Length - 1);

                }
                // The commit also runs when nothing was deleted; in that case no audit is written
                // and the empty string is returned.
                tran.Commit();
            }
            catch (Exception ex)
            {
                // Any failure while reading, deleting or auditing undoes the whole batch.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex);
            }
            finally
            {
                conn.Close();
            }
            return delCount;
        }
        #endregion
    }
}
