/*
 * Posts cycle count results for the tags of a release. Each counted tag is compared with its
 * system quantity. A difference is checked against the tolerance of the SKU's cycle count class,
 * stock is adjusted through AdjustmentBLL, an adjustment inventory transaction is logged, and the
 * tag row is saved. After the tags, the statuses of the affected count requests and of the release
 * are recomputed from counts returned by the tag data-access status queries. Every public write
 * runs on its own connection and transaction, so adjustments, tag updates and status changes
 * commit or roll back together.
 */
using System;
using System.Text;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.DBUtility;
using System.Collections.Generic;
using System.Data.Common;

namespace WMS6.BLL
{
    public class CycleCountTagBLL
    {
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private List<string> dataBaseID;
        PubParasInfo pubParasInfo = null;
        /// <summary>
        /// All data-access objects are created once for the class by the factory and shared by
        /// every instance.
        /// </summary>
        private static readonly ICycleCountTagDA CycleCountTagDA = DataAccess.CreateCycleCountTagDA();
        private static readonly ICycleCountRequestDA CycleCountReuqestDA = DataAccess.CreateCycleCountRequestDA();
        private static readonly ICycleCountReleaseDA CycleCountReleaseDA = DataAccess.CreateCycleCountReleaseDA();
        private static readonly ISkuDA SkuDA = DataAccess.CreateSkuDA();
        private static readonly ICycleCountClassDA CycleCountClassDA = DataAccess.CreateCycleCountClassDA();
        private static readonly ICycleCountRuleDA CycleCountRuleDA = DataAccess.CreateCycleCountRuleDA();
        private static readonly IInvLotLocLpnDA InvLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInvTransDA invTranDA = DataAccess.CreateInvTransDA();
        private static readonly ILotAttributeDA lotAttributeDA = DataAccess.CreateLotAttributeDA();
        private static readonly IInvLotDA invLotDA = DataAccess.CreateInvLotDA();

        /// <summary>
        /// Leaves dataBaseID and pubParasInfo unset. Every method here indexes dataBaseID[0], and
        /// the posting paths also read pubParasInfo.UserID.
        /// </summary>
        public CycleCountTagBLL()
        {
        }

        /// <summary>
        /// Resolves only the database IDs. The posting methods that read pubParasInfo.UserID then
        /// fail inside their transactions.
        /// </summary>
        public CycleCountTagBLL(string currentWH)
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
        /// Alerts use the user's language; on success both the database IDs and the caller's
        /// parameters are kept for later calls.
        /// </summary>
        public CycleCountTagBLL(PubParasInfo tempPubParasInfo)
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
        /// Saves a batch of counted tags. The returned string lists, separated by semicolons, the
        /// tag numbers whose rows were updated: tags 3 and 5 give "3;5".
        /// </summary>
        public string UpdateCycleCountTag(List<CycleCountTagInfo> obj)
        {
            string databaseID = dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            // The release ID comes from the first tag, so the list must hold at least one tag, and
            // only that release's status is recomputed at the end.
            string releaseID = obj[0].ReleaseID;
            string tagNoError = string.Empty;
            try
            {
                List<string> CycleRequestID = new List<string>();
                // Collects each distinct non-empty request ID, so each request's status is
                // recomputed once after all tags are saved.
                foreach (CycleCountTagInfo CycleCountTag in obj)
                {
                    if (!string.IsNullOrEmpty(CycleCountTag.RequestID))
                    {
                        if (!CycleRequestID.Contains(CycleCountTag.RequestID))
                        {
                            CycleRequestID.Add(CycleCountTag.RequestID);
                        }
                    }

                    // Only a mismatch goes through the variance check, which may adjust stock and
                    // returns Posted, OutOfVariance or NotPosted. A count equal to the system
                    // quantity is posted directly with nothing to adjust.
                    if (CycleCountTag.SysQty != CycleCountTag.CountQty)
                    {
                        CycleCountTag.Status = UpdateSysQtyForCycleCount(database, tran, CycleCountTag.OwnerID, CycleCountTag.SkuID, CycleCountTag.CountQty, CycleCountTag.SysQty, CycleCountTag.AdjQty, CycleCountTag.Lot, CycleCountTag.Loc, CycleCountTag.LpnID, databaseID);
                    }
                    else
                    {
                        CycleCountTag.Status = CycleCountTagStatus.Posted;
                    }
                    // UpdatedBy must be set before the tag update, because InsertCCAdjustmentTrans
                    // copies it into the transaction row.
                    CycleCountTag.UpdatedBy = pubParasInfo.UserID;
                    // A tag counts as saved when the update reports affected rows. The adjustment
                    // transaction is written only for saved tags that were posted with a real
                    // difference, so out-of-variance and unposted tags leave none.
                    if (CycleCountTagDA.UpdateCycleCountTagQty(database, tran, CycleCountTag, databaseID) > 0)
                    {
                        tagNoError += CycleCountTag.TagNo.ToString() + ";";
                        if (CycleCountTag.Status == CycleCountTagStatus.Posted && CycleCountTag.SysQty != CycleCountTag.CountQty)
                        {
                            InsertCCAdjustmentTrans(database, tran, CycleCountTag, databaseID);
                        }
                    }
                }

                string status = string.Empty;
                // Each collected request becomes InCounting when the Posted status query returns a
                // positive count, and Counted when it returns zero.
                for (int i = 0; CycleRequestID.Count > i; i++)
                {
                    int recordCount = CycleCountTagDA.GetCycleCountRequestStatus(database, tran, CycleRequestID[i], CycleCountTagStatus.Posted, databaseID);
                    if (recordCount > 0)
                    {
                        status = CycleRequestStatus.InCounting;
                    }
                    else
                    {
                        status = CycleRequestStatus.Counted;
                    }
                    CycleCountReuqestDA.UpdateCycleCountRequestStatus(database, tran, status, CycleRequestID[i], databaseID);
                }

                // The release is rolled up the same way, once, for the release ID taken from the
                // first tag.
                int releaseRecordCount = CycleCountTagDA.GetCycleCountReleaseStatus(database, tran, releaseID, CycleCountTagStatus.Posted, databaseID);
                if (releaseRecordCount > 0)
                {
                    status = CycleCountReleaseStatus.InCounting;
                }
                else
                {
                    status = CycleCountReleaseStatus.Counted;
                }
                CycleCountReleaseDA.UpdateCycleCountReleaseStatus(database, tran, releaseID, status, databaseID);

                tran.Commit();
            }
            catch (Exception ex)
            {
                // A failure on any tag undoes every adjustment, tag update and status change made
                // on this transaction.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(ex, LogType.BLL);
            }
            finally
            {
                conn.Close();
            }
            // The trailing semicolon is trimmed after the connection is closed; an empty result
            // stays empty.
            if (!string.IsNullOrEmpty(tagNoError))
            {
                tagNoError = tagNoError.Substring(0, tagNoError.Length - 1);
            }
            return tagNoError;
        }

        /// <summary>
        /// Decides whether a counted difference may be posted. It uses the caller's connection and
        /// transaction, so any stock change commits or rolls back with the tag update. A SKU with
        /// an empty Abc value, or whose Abc has no cycle count class row, gives NotPosted with no
        /// adjustment. Otherwise the limit is SysQty times PosQtyVariance / 100. With SysQty 200
        /// and a ratio of 0.05 the limit is 10, so an AdjQty of 8 or -8 adjusts stock and returns
        /// Posted, while 12 or -12 returns OutOfVariance.
        /// </summary>
        public string UpdateSysQtyForCycleCount(DataBase dataBase, DbTransaction tran, string OwnerID, string SkuID, decimal CountQty, decimal SysQty, decimal AdjQty, string Lot, string Loc, string LpnID, string whLoginID)
        {
            string status = string.Empty;
            SkuInfo skuInfo = SkuDA.GetSkuByID(dataBase, tran, OwnerID, SkuID, whLoginID);
            if (!string.IsNullOrEmpty(skuInfo.Abc))
            {
                CycleCountClassInfo cycleCountClass = CycleCountClassDA.GetCycleCountClassByID(dataBase, tran, skuInfo.Abc, whLoginID);
                AdjustmentBLL adjustment = new AdjustmentBLL();
                if (cycleCountClass != null)
                {
                    StringBuilder stb = new StringBuilder();
                    // Positive and negative adjustments are tested separately, the negative one by
                    // its absolute value; an AdjQty of zero falls into the second branch.
                    if (AdjQty > 0)
                    {
                        if (AdjQty <= SysQty * (cycleCountClass.PosQtyVariance / 100))
                        {
                            // Stock is adjusted by the signed AdjQty as supplied on the tag, not
                            // by a value recomputed from CountQty and SysQty.
                            adjustment.AdjustInventoryQty(dataBase, tran, Lot, Loc, LpnID, SkuID, OwnerID, pubParasInfo.UserID, AdjQty, whLoginID);
                            status = CycleCountTagStatus.Posted;
                        }
                        else
                        {
                            status = CycleCountTagStatus.OutOfVariance;
                        }
                    }
                    else
                    {
                        if (Math.Abs(AdjQty) <= SysQty * (cycleCountClass.PosQtyVariance / 100))
                        {
                            adjustment.AdjustInventoryQty(dataBase, tran, Lot, Loc, LpnID, SkuID, OwnerID, pubParasInfo.UserID, AdjQty, whLoginID);
                            status = CycleCountTagStatus.Posted;
                        }
                        else
                        {
                            status = CycleCountTagStatus.OutOfVariance;
                        }
                    }
                }
                else
                {
                    status = CycleCountTagStatus.NotPosted;
                }
            }
            else
            {
                status = CycleCountTagStatus.NotPosted;
            }
            return status;
        }

        /// <summary>
        /// Reads a single tag by release and tag number outside any transaction, passing the stored
        /// user parameters along to the data-access call.
        /// </summary>
        public CycleCountTagInfo GetCycleCountTagByID(string ReleaseID, string TagNo)
        {
            CycleCountTagInfo cycleCountTagInfo = CycleCountTagDA.GetCycleCountTagByID(ReleaseID, TagNo, dataBaseID[0], pubParasInfo);
            return cycleCountTagInfo;
        }

        /// <summary>
        /// Posts one tag without the variance check. Stock is adjusted by the tag's AdjQty as given
        /// and the tag is marked Posted. Its request, if any, and its release are then rolled up as
        /// in UpdateCycleCountTag, all on one transaction. The returned string is empty in every
        /// path.
        /// </summary>
        public string UpdateTagQtyByReleaseIDAndTagNo(CycleCountTagInfo cycleCountTag)
        {
            string databaseID = dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            string tagNoError = string.Empty;
            try
            {
                AdjustmentBLL adjustment = new AdjustmentBLL();
                adjustment.AdjustInventoryQty(database, tran, cycleCountTag.Lot, cycleCountTag.Loc, cycleCountTag.LpnID, cycleCountTag.SkuID, cycleCountTag.OwnerID, pubParasInfo.UserID, cycleCountTag.AdjQty, databaseID);

                // UpdatedBy is taken from the session user, as in the batch path, rather than from
                // the tag as supplied.
                cycleCountTag.Status = CycleCountTagStatus.Posted;
                cycleCountTag.UpdatedBy = pubParasInfo.UserID;
                if (CycleCountTagDA.UpdateCycleCountTagQty(database, tran, cycleCountTag, databaseID) > 0)
                {
                }

                string status = string.Empty;
                // The request status is recomputed only when the tag belongs to a request, and
                // this status query also filters by the tag's release ID; the release status is
                // always recomputed.
                if (!string.IsNullOrEmpty(cycleCountTag.RequestID))
                {
                    int requestRecordCount = CycleCountTagDA.GetCycleCountRequestStatus(database, tran, cycleCountTag.RequestID, cycleCountTag.ReleaseID, CycleCountTagStatus.Posted, databaseID);
                    if (requestRecordCount > 0)
                    {
                        status = CycleRequestStatus.InCounting;
                    }
                    else
                    {
                        status = CycleRequestStatus.Counted;
                    }
                    CycleCountReuqestDA.UpdateCycleCountRequestStatus(database, tran, status, cycleCountTag.RequestID, databaseID);
                }

                int releaseRecordCount = CycleCountTagDA.GetCycleCountReleaseStatus(database, tran, cycleCountTag.ReleaseID, CycleCountTagStatus.Posted, databaseID);
                if (releaseRecordCount > 0)
                {
                    status = CycleCountReleaseStatus.InCounting;
                }
                else
                {
                    status = CycleCountReleaseStatus.Counted;
                }
                CycleCountReleaseDA.UpdateCycleCountReleaseStatus(database, tran, cycleCountTag.ReleaseID, status, databaseID);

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

            return tagNoError;
        }

        /// <summary>
        /// Deletes the listed tags of one release on one transaction. Returns the tag numbers whose
        /// delete affected rows, each followed by a semicolon. The trailing separator is kept here,
        /// so tags 3 and 5 return "3;5;".
        /// </summary>
        public string DeleteCycleCountTag(string releaseID, List<string> TagNo)
        {
            string databaseID = dataBaseID[0];
            DataBase database = new DataBase();
            DbConnection conn = database.connection;
            string cycleCountTagNoError = string.Empty;
            conn.Open();
            DbTransaction tran = conn.BeginTransaction();
            try
            {
                for (int i = 0; TagNo.Count > i; i++)
                {
                    if (CycleCountTagDA.DeleteCycleCountTag(database, tran, releaseID, TagNo[i], databaseID) > 0)
                    {
                        cycleCountTagNoError += TagNo[i] + ";";
                    }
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
            return cycleCountTagNoError;
        }

        /// <summary>
        /// Builds the inventory transaction that records a posted cycle count adjustment. The
        /// quantity is the tag's signed AdjQty, the document reference is the release ID and tag
        /// number, and the from and to location and LPN are both the tag's own, since the stock
        /// stays where it was counted. Measurements such as cube, weights and pack counts are set
        /// to zero rather than derived.
        /// </summary>
        private void InsertCCAdjustmentTrans(DataBase dataBase, DbTransaction tran, CycleCountTagInfo cycleCountTag, string whLoginID)
        {
            InvTransInfo invTransInfo = new InvTransInfo();
            // The transaction ID is drawn from the INV_TRANS counter on the same transaction as
            // the rest of the posting.
            invTransInfo.TransID = commonMethod.GenNextNumStr(dataBase, tran, "INV_TRANS", whLoginID);
            invTransInfo.CaseCnt = 0;
            invTransInfo.Cube = 0;
            invTransInfo.Descr = "";
            invTransInfo.GrossWgt = 0;
            invTransInfo.InnerPack = 0;
            invTransInfo.Lot = cycleCountTag.Lot;
            invTransInfo.NetWgt = 0;
            invTransInfo.OtherUnit1 = 0;
            invTransInfo.OtherUnit2 = 0;
            invTransInfo.OwnerID = cycleCountTag.OwnerID;
            invTransInfo.PackID = "";
            invTransInfo.Pallet = 0;
            invTransInfo.Qty = cycleCountTag.AdjQty;
            invTransInfo.ReceiptID = "";
            invTransInfo.ReceiptLineID = 0;
            invTransInfo.DocID = cycleCountTag.ReleaseID;
            invTransInfo.DocLineID = cycleCountTag.TagNo;
            invTransInfo.SkuID = cycleCountTag.SkuID;
            invTransInfo.Status = TransStatus.OK;
            invTransInfo.TransType = TransType.Adjustment;
            invTransInfo.UomID = "";
            invTransInfo.SourceTransType = TransSourceType.CycleCountAdd;
            invTransInfo.ReceiptDate = DateTime.Now;
            invTransInfo.FromLoc = cycleCountTag.Loc;
            invTransInfo.FromLpnID = cycleCountTag.LpnID;
            invTransInfo.ToLoc = cycleCountTag.Loc;
            invTransInfo.ToLpnID = cycleCountTag.LpnID;

            // Lot attributes 01 to 10 are copied from the lot's attribute row, so the transaction
            // carries the same attributes as the stock it adjusts.
            LotAttributeInfo lotAttributeInfo = lotAttributeDA.GetLotAttributeByID(dataBase, tran, cycleCountTag.Lot, whLoginID);
            invTransInfo.LotAttr01 = lotAttributeInfo.LotAttr01;
            invTransInfo.LotAttr02 = lotAttributeInfo.LotAttr02;
            invTransInfo.LotAttr03 = lotAttributeInfo.LotAttr03;
            invTransInfo.LotAttr04 = lotAttributeInfo.LotAttr04;
            invTransInfo.LotAttr05 = lotAttributeInfo.LotAttr05;
            invTransInfo.LotAttr06 = lotAttributeInfo.LotAttr06;
            invTransInfo.LotAttr07 = lotAttributeInfo.LotAttr07;
            invTransInfo.LotAttr08 = lotAttributeInfo.LotAttr08;
            invTransInfo.LotAttr09 = lotAttributeInfo.LotAttr09;
            invTransInfo.LotAttr10 = lotAttributeInfo.LotAttr10;
            invTransInfo.CreatedBy = cycleCountTag.UpdatedBy;
            invTransInfo.UpdatedBy = cycleCountTag.UpdatedBy;
            // An unset CountDate, the DateTime default, falls back to the current time for the
            // transaction date.
            invTransInfo.TransDate = cycleCountTag.CountDate != default(DateTime) ? cycleCountTag.CountDate : DateTime.Now;

            // UnitPrice is copied only when GetInvLotByID finds the lot; otherwise it keeps the
            // value InvTransInfo starts with.
            InvLotInfo invLotInfo = invLotDA.GetInvLotByID(dataBase, tran, cycleCountTag.Lot, whLoginID);
            if (invLotInfo != null)
            {
                invTransInfo.UnitPrice = invLotInfo.UnitPrice;
            }

            invTranDA.InsertInvTrans(dataBase, tran, invTransInfo, whLoginID);
        }
    }
}
