/*
 * Serves the handheld (RF) inbound screens: it looks up receipts and their lines by receipt ID,
 * LPN, case ID or barcode, posts scanned quantities as receipts, and finds and confirms putaway
 * tasks for received LPNs. After construction, every query goes to the database named by
 * dataBaseID[0], which the constructors resolve from the login warehouse. Receiving methods turn
 * scanned RFReceiptDetailInfo values into ReceiptDetailInfo objects and then pass them to
 * ReceiptDetailBLL.ExecuteReceiving. Those objects either split a scanned quantity across open
 * lines or form a placeholder line for blind receipts. Putaway methods first call
 * GetRFPutawayInfoByLpn, which creates any missing tasks. They then convert the result with
 * ExchangeRFPutawayInfo and hand it to ConfirmPutAway.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using WMS6.DALFactory;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// Description: 入库RF 业务处理逻辑
    /// </summary>
    public class RFReceiptDetailBLL
    {
        #region 定义静态变量
        /// <summary>
        /// The data-access objects are created once, on first use of the class, and every instance
        /// shares them. Each call passes the database ID, and where needed pubParasInfo, as an
        /// argument.
        /// </summary>
        private static readonly WMS6.IDAL.IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly WMS6.IDAL.IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly WMS6.IDAL.IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();
        private static readonly WMS6.IDAL.ITaskDetailDA taskDetailDA = DataAccess.CreateTaskDetailDA();
        private static readonly WMS6.IDAL.ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly WMS6.IDAL.IInvTransDA invTransDA = DataAccess.CreateInvTransDA();
        private static readonly WMS6.IDAL.IPackDA packDA = DataAccess.CreatePackDA();
        private static readonly WMS6.IDAL.ISkuDA skuDA = DataAccess.CreateSkuDA();
        private static readonly WMS6.IDAL.IRFInboundDA rfInboundDA = DataAccess.CreateRFInboundDA();

        /// <summary>
        /// Filled by the warehouse and PubParasInfo constructors from GetDataBaseID. Only element 0
        /// is read in this class. Every public method therefore needs an instance whose list is
        /// non-null and non-empty; otherwise it fails at dataBaseID[0].
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the database lookup succeeded.
        /// Methods that read UserID or UserLanguage, or that build a ReceiptDetailBLL from it, rely
        /// on it being non-null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #endregion

        #region 初始化
        /// <summary>
        /// 构造函数1
        /// </summary>
        public RFReceiptDetailBLL()
        {
            //默认构造函数

        }

        /// <summary>
        /// 构造函数2
        /// </summary>
        /// <param name="currentWH">登录仓库</param>
        public RFReceiptDetailBLL(string currentWH)
        {
            // This constructor resolves the database list but leaves pubParasInfo null, so it fits
            // only calls that never read user data, such as GetRFReceiptInfoByLpnID. An empty
            // warehouse raises alert C002, and a failed database lookup raises C001.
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
        /// 构造函数3
        /// </summary>
        /// <param name="tempPubParasInfo">登陆用户其他信息</param>
        public RFReceiptDetailBLL(PubParasInfo tempPubParasInfo)
        {
            // tempPubParasInfo must be non-null, because CurrentWH is read before anything else.
            // The alerts are shown in the user's own language.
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
                    // Keeps a reference to the caller's instance rather than a copy, so the caller
                    // and this object share the same user, language and warehouse values.
                    pubParasInfo = tempPubParasInfo;
                }


            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        /// <param name="value"></param>
        /// <returns></returns>
        private static string EscapeSqlValue(string value)
        {
            // Doubles each single quote so the value stays inside its '...' literal; for example,
            // O'Neil becomes O''Neil. A null passes through unchanged, and concatenating that null
            // into the SQL text yields an empty literal ''.
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// 根据ReceiptID获取Receipt对象
        /// </summary>
        /// <param name="receiptID"></param>
        /// <returns></returns>
        public RFReceiptInfo GetRFReceiptInfoByID(string receiptID)
        {
            RFReceiptInfo rfReceiptInfo = null;
            // Returns null when no receipt matches. Otherwise it copies the header fields the RF
            // screens use, including IsPalletized. Elsewhere in this class, IsPalletized decides
            // whether detail lines are read through the LPN detail data access or the plain detail
            // data access.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptID, dataBaseID[0], pubParasInfo);
            if (receiptInfo != null)
            {
                rfReceiptInfo = new RFReceiptInfo();
                rfReceiptInfo.WhID = receiptInfo.WhID;
                rfReceiptInfo.ReceiptID = receiptInfo.ReceiptID;
                rfReceiptInfo.ReceiptType = receiptInfo.ReceiptType;
                rfReceiptInfo.ReceiptDate = receiptInfo.ReceiptDate;
                rfReceiptInfo.ExpectedReceiptDate = receiptInfo.ExpectedReceiptDate;
                rfReceiptInfo.OwnerID = receiptInfo.OwnerID;
                rfReceiptInfo.PoID = receiptInfo.PoID;
                rfReceiptInfo.ExternalReceiptID = receiptInfo.ExternalReceiptID;
                rfReceiptInfo.Status = receiptInfo.Status;
                rfReceiptInfo.ArrivalDate = receiptInfo.ArrivalDate;
                rfReceiptInfo.VendorID = receiptInfo.VendorID;
                rfReceiptInfo.VendorName = receiptInfo.VendorName;
                rfReceiptInfo.CarrierID = receiptInfo.CarrierID;
                rfReceiptInfo.CarrierName = receiptInfo.CarrierName;
                rfReceiptInfo.Remark = receiptInfo.Remark;
                rfReceiptInfo.IsPalletized = receiptInfo.IsPalletized;
            }

            return rfReceiptInfo;
        }

        /// <summary>
        /// 根据LpnID获取Receipt对象
        /// </summary>
        /// <param name="lpnID"></param>
        /// <returns></returns>
        public RFReceiptInfo GetRFReceiptInfoByLpnID(string lpnID)
        {
            // Delegates wholly to the RF inbound data access and reads no user data, so it also
            // works on an instance built from the warehouse string alone.
            return rfInboundDA.GetRFReceiptInfoByLpnID(lpnID, dataBaseID[0]);
        }

        public System.Data.DataSet GetReceiptOrderInfo(string orderID, string where)
        {
            // Asks for every row (IsGetAll), sorted by R.RECEIPT_ID in descending order. The same
            // ordering is also written into the last where fragment.
            ReceiptQueryEntity receiptQueryEntity = new ReceiptQueryEntity();
            receiptQueryEntity.IsGetAll = true;
            receiptQueryEntity.SortDirection = "DESC";
            receiptQueryEntity.SortField = "R.RECEIPT_ID";

            List<string> queryWhere = new List<string>();
            if (!string.IsNullOrEmpty(where))
            {
                // where is raw SQL text added without escaping, so callers must pass a well-formed
                // condition that uses the R alias for the receipt header.
                queryWhere.Add(where);
            }
            if (!string.IsNullOrEmpty(orderID))
            {
                // The order ID is escaped and compared for exact equality.
                queryWhere.Add(" R.RECEIPT_ID = '" + EscapeSqlValue(orderID) + "'");
            }
            // Only receipts still New or InReceiving are offered for receiving. This fragment
            // carries the ORDER BY text, so it is added after the optional fragments and that text
            // ends the list.
            queryWhere.Add(" (R.STATUS = 'New' OR R.STATUS = 'InReceiving') ORDER BY R.RECEIPT_ID DESC ");
            System.Data.DataSet result = receiptDA.GetReceiptByQueryList(queryWhere, receiptQueryEntity, dataBaseID[0], pubParasInfo);


            return result;
        }

        /// <summary>
        /// 根据ReceiptID 和 搜索条件获取ReceiptDetail 列表
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="lpnID"></param>
        /// <returns></returns>
        public List<RFReceiptDetailInfo> GetRFReceiptDetailInfoByLpn(string receiptID, string lpnID)
        {
            // An empty LPN raises alert F4200_020, whose existing comment asks the user to enter
            // an LPN. The Replace below then needs a non-null string.
            if (string.IsNullOrEmpty(lpnID))
            {
                PublicMethod.GetInstance().ShowAlertMessage("F4200_020", pubParasInfo.UserLanguage); //请输入Lpn
            }
            // Applies the same quote doubling as EscapeSqlValue, done inline.
            lpnID = lpnID.Replace("'", "''");//替换单引号

            string dbID = dataBaseID[0];
            // The scanned code may be either an LPN or a case ID. Only lines still New or
            // InReceiving qualify, so fully received lines are not returned to the scanner.
            string where = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving') AND (RD.LPN_ID = '" + lpnID + "' OR RD.CASE_ID = '" + lpnID + "') ";
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptID, dbID, pubParasInfo);
            List<RFReceiptDetailInfo> rfReceiptDetailInfos = null;
            List<ReceiptDetailInfo> receiptDetailInfos = null;
            // receiptID must name an existing receipt, because IsPalletized is read without a null
            // check. Palletized receipts read their lines through the LPN detail data access; all
            // others use the plain detail data access.
            if (receiptInfo.IsPalletized == "Y")
            {
                receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(receiptID, where, dbID, pubParasInfo);
            }
            else
            {
                receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(receiptID, where, dbID, pubParasInfo);
            }

            InboundHelper inboundHelper = new InboundHelper();
            // Each matching line becomes one RF object. When nothing matches, alert F4200_021 is
            // raised and null is returned.
            if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
            {
                rfReceiptDetailInfos = new List<RFReceiptDetailInfo>();
                RFReceiptDetailInfo rfReceiptDetailInfo = null;
                foreach (ReceiptDetailInfo receiptDetailInfo in receiptDetailInfos)
                {
                    rfReceiptDetailInfo = new RFReceiptDetailInfo();
                    rfReceiptDetailInfo.RowID = receiptDetailInfo.RowID;
                    rfReceiptDetailInfo.WhID = receiptDetailInfo.WhID;
                    rfReceiptDetailInfo.ReceiptID = receiptDetailInfo.ReceiptID;
                    rfReceiptDetailInfo.ReceiptLineID = receiptDetailInfo.ReceiptLineID;
                    rfReceiptDetailInfo.OwnerID = receiptDetailInfo.OwnerID;
                    rfReceiptDetailInfo.PoID = receiptDetailInfo.PoID;
                    rfReceiptDetailInfo.PoLineID = receiptDetailInfo.PoLineID;
                    rfReceiptDetailInfo.SkuID = receiptDetailInfo.SkuID;
                    rfReceiptDetailInfo.SkuDescr = receiptDetailInfo.SkuDescr;
                    rfReceiptDetailInfo.LpnID = receiptDetailInfo.LpnID;
                    rfReceiptDetailInfo.CaseID = receiptDetailInfo.CaseID;
                    rfReceiptDetailInfo.Status = receiptDetailInfo.Status;
                    rfReceiptDetailInfo.StatusD = receiptDetailInfo.StatusD;
                    rfReceiptDetailInfo.ReceivedDate = receiptDetailInfo.ReceivedDate;
                    rfReceiptDetailInfo.AdjustedQty = receiptDetailInfo.AdjustedQty;
                    rfReceiptDetailInfo.RejectedQty = receiptDetailInfo.RejectedQty;
                    // The pack is read once per line. ExpectedQty and ReceivedQty are converted by
                    // ExchangeUom using that pack, the line's UomID and mode "R". AdjustedQty and
                    // RejectedQty are copied unconverted.
                    PackInfo packInfo = packDA.GetPackByID(receiptDetailInfo.PackID, dbID);
                    rfReceiptDetailInfo.ExpectedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ExpectedQty, "R");
                    rfReceiptDetailInfo.ReceivedQty = inboundHelper.ExchangeUom(packInfo, receiptDetailInfo.UomID, receiptDetailInfo.ReceivedQty, "R");
                    rfReceiptDetailInfo.UomID = receiptDetailInfo.UomID;
                    rfReceiptDetailInfo.PackID = receiptDetailInfo.PackID;
                    rfReceiptDetailInfo.ToLoc = receiptDetailInfo.ToLoc;
                    rfReceiptDetailInfo.ToLot = receiptDetailInfo.ToLot;
                    rfReceiptDetailInfo.ToLpnID = receiptDetailInfo.ToLpnID;
                    rfReceiptDetailInfo.ConditionCode = receiptDetailInfo.ConditionCode;
                    rfReceiptDetailInfo.VendorID = receiptDetailInfo.VendorID;
                    rfReceiptDetailInfo.VendorName = receiptDetailInfo.VendorName;
                    // ReceiptLot must be non-null on each returned line, because its attributes
                    // are read directly. The lot vendor is kept separately from the line vendor.
                    rfReceiptDetailInfo.LotAttr01 = receiptDetailInfo.ReceiptLot.LotAttr01;
                    rfReceiptDetailInfo.LotAttr02 = receiptDetailInfo.ReceiptLot.LotAttr02;
                    rfReceiptDetailInfo.LotAttr03 = receiptDetailInfo.ReceiptLot.LotAttr03;
                    rfReceiptDetailInfo.LotAttr04 = receiptDetailInfo.ReceiptLot.LotAttr04;
                    rfReceiptDetailInfo.LotAttr05 = receiptDetailInfo.ReceiptLot.LotAttr05;
                    rfReceiptDetailInfo.LotAttr06 = receiptDetailInfo.ReceiptLot.LotAttr06;
                    rfReceiptDetailInfo.LotAttr07 = receiptDetailInfo.ReceiptLot.LotAttr07;
                    rfReceiptDetailInfo.LotAttr08 = receiptDetailInfo.ReceiptLot.LotAttr08;
                    rfReceiptDetailInfo.LotAttr09 = receiptDetailInfo.ReceiptLot.LotAttr09;
                    rfReceiptDetailInfo.LotAttr10 = receiptDetailInfo.ReceiptLot.LotAttr10;
                    rfReceiptDetailInfo.LotProduceDate = receiptDetailInfo.ReceiptLot.ProduceDate;
                    rfReceiptDetailInfo.LotExpiryDate = receiptDetailInfo.ReceiptLot.ExpiryDate;
                    rfReceiptDetailInfo.LotReceiptDate = receiptDetailInfo.ReceiptLot.ReceiptDate;
                    rfReceiptDetailInfo.LotExternalLot = receiptDetailInfo.ReceiptLot.ExternalLot;
                    rfReceiptDetailInfo.LotVendorID = receiptDetailInfo.ReceiptLot.VendorID;
                    rfReceiptDetailInfo.Remark = receiptDetailInfo.Remark;
                    rfReceiptDetailInfos.Add(rfReceiptDetailInfo);
                }

            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("F4200_021", pubParasInfo.UserLanguage); //请输入Lpn,没有对应的单据明细。
            }
            return rfReceiptDetailInfos;
        }

        /// <summary>
        /// 根据Barcode 和 Lot 属性 获取对应的单据
        /// </summary>
        /// <param name="lotAttributeInfo"></param>
        /// <param name="barcode"></param>
        /// <returns></returns>
        public RFReceiptDetailInfo GetRFReceiptDetailInfoByBarcodeAndLot(LotAttributeInfo lotAttributeInfo, string barcode)
        {
            // Builds filters only from the lot fields that are filled in, each beginning with AND.
            // A null lotAttributeInfo, or one with all four fields empty, leaves only the barcode
            // match. Example: OwnerID "A01" and LotAttr01 "X" give " AND RD.OWNER_ID = 'A01' AND
            // RD.LOT_ATTR01 = 'X'".
            string dbID = dataBaseID[0];
            string lotAttributeWhere = string.Empty;
            if (lotAttributeInfo != null)
            {
                if (!string.IsNullOrEmpty(lotAttributeInfo.OwnerID))
                {
                    lotAttributeWhere = lotAttributeWhere + " AND RD.OWNER_ID = '" + EscapeSqlValue(lotAttributeInfo.OwnerID) + "'";
                }
                if (!string.IsNullOrEmpty(lotAttributeInfo.ExternalLot))
                {
                    lotAttributeWhere = lotAttributeWhere + " AND RD.EXTERNAL_LOT = '" + EscapeSqlValue(lotAttributeInfo.ExternalLot) + "'";
                }
                if (!string.IsNullOrEmpty(lotAttributeInfo.LotAttr01))
                {
                    lotAttributeWhere = lotAttributeWhere + " AND RD.LOT_ATTR01 = '" + EscapeSqlValue(lotAttributeInfo.LotAttr01) + "'";
                }
                if (!string.IsNullOrEmpty(lotAttributeInfo.LotAttr10))
                {
                    // A filled LotAttr10 restricts the match to the receipt whose RD.RECEIPT_ID
                    // equals that value.
                    lotAttributeWhere = lotAttributeWhere + " AND RD.RECEIPT_ID = '" + EscapeSqlValue(lotAttributeInfo.LotAttr10) + "'";
                }
            }
            // Only one RFReceiptDetailInfo comes back, so when several lines match the barcode and
            // filters, the RF inbound data access decides which one is returned.
            RFReceiptDetailInfo result = rfInboundDA.GetRFReceiptDetailInfoByBarcodeAndLot(barcode, lotAttributeWhere, dbID);
            return result;
        }

        /// <summary>
        /// 根据LPN 对此批次的货进行收货
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="rfReceiptDetailInfos"></param>
        /// <returns></returns>
        public bool ExecReceivingByLpn(string receiptID, List<RFReceiptDetailInfo> rfReceiptDetailInfos)
        {
            string dbID = dataBaseID[0];
            string lineIDSub = string.Empty;
            foreach (var rfReceiptDetailInfo in rfReceiptDetailInfos)
            {
                RFReceiptDetailInfo item = rfReceiptDetailInfo;
                lineIDSub = lineIDSub + "'" + item.ReceiptLineID.ToString() + "',";
            }
            // The list must hold at least one entry. With none, lineIDSub is empty and
            // Substring(0, -1) throws ArgumentOutOfRangeException.
            lineIDSub = lineIDSub.Substring(0, lineIDSub.Length - 1);
            string where = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving') AND RD.RECEIPT_LINE_ID IN (" + lineIDSub + ") ";
            // receiptID must name an existing receipt, because its type, IsPalletized and
            // ReceiptID are read below without a null check.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(receiptID, dbID, pubParasInfo);
            InboundHelper inboundHelper = new InboundHelper();

            // One ReceiptDetailBLL serves both the conversion helper, for the mandatory lot check,
            // and the final ExecuteReceiving call.
            ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
            List<ReceiptDetailInfo> receiptDetailInfos = null;

            // The blind path is taken when either the header or the first scanned item is of type
            // Blind. In that path only rfReceiptDetailInfos[0] is used; any further items in the
            // list are not received.
            if (receiptInfo.ReceiptType == ReceiptTypes.Blind || rfReceiptDetailInfos[0].ReceiptType == ReceiptTypes.Blind)
            {
                //盲收时， 只需要生成一条新的receiptDetail (剩余量 = 0)，供库存转换使用
                if (rfReceiptDetailInfos[0].ReceiptType == ReceiptTypes.Blind)
                {
                    where = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving' OR RD.STATUS = 'ReceivedComplete') AND RD.OWNER_ID = '" + EscapeSqlValue(rfReceiptDetailInfos[0].OwnerID) + "' AND RD.SKU_ID = '" + EscapeSqlValue(rfReceiptDetailInfos[0].SkuID) + "' ";
                    // Reads existing lines of the same owner and SKU, fully received ones
                    // included. They are used only to copy the lot vendor, and the vendor ID and
                    // name when present, onto the scanned item.
                    receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(receiptID, where, dbID, pubParasInfo);
                    if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
                    {
                        // The first line returned supplies these values, so with several lines of
                        // that owner and SKU, query order decides.
                        rfReceiptDetailInfos[0].LotVendorID = receiptDetailInfos[0].ReceiptLot.VendorID;
                        if (!string.IsNullOrEmpty(receiptDetailInfos[0].VendorID))
                        {
                            rfReceiptDetailInfos[0].VendorID = receiptDetailInfos[0].VendorID;
                            rfReceiptDetailInfos[0].VendorName = receiptDetailInfos[0].VendorName;
                        }
                    }
                }

                ReceiptDetailInfo receiptDetailInfo = new ReceiptDetailInfo();
                // The helper fills the fresh object from the scanned item. It applies the Stage,
                // OK and New defaults and takes the pack's first UOM when none was scanned.
                receiptDetailInfo = ExchangeRfReceiptDetailInfo2ReceiptDetailInfo(rfReceiptDetailInfos[0], receiptDetailInfo, receiptDetailBLL, dbID);
                // The new line number is the receipt's current highest line ID plus 10. For
                // example, with lines up to 30, the blind line becomes 40.
                receiptDetailInfo.ReceiptLineID = commonMethod.GetMaxLineID("RECEIPT_DETAIL", receiptInfo.ReceiptID, dbID) + 10;
                receiptDetailInfo.ExternReceiptID = "";
                receiptDetailInfo.ExternLineID = "";
                receiptDetailInfo.PoID = "";
                receiptDetailInfo.PoLineID = 0;
                receiptDetailInfo.AltSkuID = "";
                receiptDetailInfo.EffectiveDate = DateTime.Now;
                receiptDetailInfo.QcRequired = "N";
                receiptDetailInfo.QcAutoAdjust = "N";
                receiptDetailInfo.EffectiveDate = DateTime.Now;
                receiptDetailInfo.CreatedBy = pubParasInfo.UserID;
                receiptDetailInfo.CreatedDate = DateTime.Now;
                receiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                receiptDetailInfo.UpdatedDate = DateTime.Now;
                receiptDetailInfo.Remark = "Blind";
                // The line is stored with ReceivedQty 0, so it exists in the database as a
                // zero-quantity line. The scanned quantity is kept aside and put back on the
                // in-memory copy, which is the line ExecuteReceiving then receives.
                decimal qty = receiptDetailInfo.ReceivedQty;
                receiptDetailInfo.ReceivedQty = 0;

                receiptDetailDA.InsertReceiptDetail(receiptDetailInfo, dbID); //保存进数据库

                receiptDetailInfos = new List<ReceiptDetailInfo>();
                receiptDetailInfo.ReceivedQty = qty;
                receiptDetailInfos.Add(receiptDetailInfo);//进行后续处理
            }
            else
            {
                // Non-blind receipts refetch the listed lines with the status filter, so a line
                // that became complete after the scan drops out.
                if (receiptInfo.IsPalletized == "Y")
                {
                    receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(receiptID, where, dbID, pubParasInfo);
                }
                else
                {
                    receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(receiptID, where, dbID, pubParasInfo);
                }
                // Each scanned item overwrites, in place, the fetched line with the same
                // ReceiptLineID. The helper's return value is not needed because the list element
                // itself is changed. Items whose line was not fetched match nothing and are
                // skipped.
                foreach (var rfReceiptDetailInfo in rfReceiptDetailInfos)
                {
                    RFReceiptDetailInfo item = rfReceiptDetailInfo;
                    foreach (var receiptDetailInfo in receiptDetailInfos)
                    {
                        ReceiptDetailInfo tempReceiptDetailInfo = receiptDetailInfo;
                        if (item.ReceiptLineID == tempReceiptDetailInfo.ReceiptLineID)
                        {
                            ExchangeRfReceiptDetailInfo2ReceiptDetailInfo(item, tempReceiptDetailInfo, receiptDetailBLL, dbID);
                            break;
                        }
                    }

                }
            }


            string result = string.Empty;
            try
            {
                // ExecuteReceiving returns a string, and a non-empty string counts as success when
                // the method returns.
                result = receiptDetailBLL.ExecuteReceiving(receiptInfo, receiptDetailInfos);

                //是否lpn 都收完了
                DataSet result1 = receiptDetailDA.GetReceivedLpnCount(receiptInfo.ReceiptID, dbID);
                // The header status is recomputed from LPN counts. Table 0 must give RECEIVED_LPN
                // and table 1 ORIGINAL_LPN, each in its first row. 0 received gives New, 3 of 5
                // gives InReceiving and 5 of 5 gives ReceivedComplete; a count above the total
                // keeps the ReceivedComplete default.
                if (result1 != null && result1.Tables.Count > 0)
                {
                    int count = int.Parse(result1.Tables[0].Rows[0]["RECEIVED_LPN"].ToString());
                    int sum = int.Parse(result1.Tables[1].Rows[0]["ORIGINAL_LPN"].ToString());
                    string status = ReceiptStatus.ReceivedComplete;
                    if (count == 0)
                    {
                        status = ReceiptStatus.New;
                    }
                    else if (count > 0 && count < sum)
                    {
                        status = ReceiptStatus.InReceiving;
                    }
                    else if (count == sum)
                    {
                        status = ReceiptStatus.ReceivedComplete;
                    }

                    // The status is written with the login user as the updater. This runs only
                    // when the count query returned at least one table.
                    receiptDA.UpdateReceiptStatus(receiptInfo.ReceiptID, status, dbID, pubParasInfo.UserID);
                }

            }
            catch (Exception ex)
            {
                //单据是盲收时，delete掉虚拟产生的receiptdetail
                if (receiptInfo.ReceiptType == ReceiptTypes.Blind)
                {
                    // When the header's type is Blind, the zero-quantity line inserted above is
                    // deleted by receipt ID and line ID, so a failed receive does not leave it
                    // behind.
                    receiptDetailDA.DeleteReceiptDetail(new List<string>() { receiptDetailInfos[0].ReceiptID }, new List<string>() { receiptDetailInfos[0].ReceiptLineID.ToString() }, dbID);
                }

                // Rethrows as a new Exception carrying only the original message, so callers see
                // the text but not the original exception type or stack trace.
                throw new Exception(ex.Message);
            }
            // Returns true only when ExecuteReceiving gave back a non-empty string.
            if (String.IsNullOrEmpty(result))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 根据Asn中的LPN 对此批次的货进行收货
        /// </summary>
        /// <param name="rfReceiptDetailInfo"></param>
        /// <returns></returns>
        public bool ExecReceivingByAsnLpn(RFReceiptDetailInfo rfReceiptDetailInfo)
        {
            string result = string.Empty;
            string dbID = dataBaseID[0];
            // The candidates are every line of the scanned owner and SKU on the receipt, including
            // ReceivedComplete ones. Full lines are passed over in the loop below, not excluded by
            // the query.
            string where = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving' OR RD.STATUS = 'ReceivedComplete') AND RD.OWNER_ID = '" + EscapeSqlValue(rfReceiptDetailInfo.OwnerID) + "' AND RD.SKU_ID = '" + EscapeSqlValue(rfReceiptDetailInfo.SkuID) + "' ";

            // The scanned ReceiptID must name an existing receipt, because IsPalletized is read
            // without a null check.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(rfReceiptDetailInfo.ReceiptID, dbID, pubParasInfo);
            List<ReceiptDetailInfo> receiptDetailInfos = null;
            if (receiptInfo.IsPalletized == "Y")
            {
                receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(rfReceiptDetailInfo.ReceiptID, where, dbID, pubParasInfo);
            }
            else
            {
                receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(rfReceiptDetailInfo.ReceiptID, where, dbID, pubParasInfo);
            }
            if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
            {
                // The SKU's lot template decides, attribute by attribute, whether the scanned
                // value or the line's stored value is kept.
                LotTemplateInfo lotTemplateInfo = commonMethod.GetAttributeInfoBySkuID(rfReceiptDetailInfo.SkuID, rfReceiptDetailInfo.OwnerID, dbID);

                List<ReceiptDetailInfo> newReceiptDetailInfos = new List<ReceiptDetailInfo>();
                // Spreads the scanned quantity over lines that still have room, in query order.
                // Example: 15 scanned; line A expects 10 with 4 received (6 open), and line B
                // expects 5 with 0 received. A gets 6, leaving 9; B gets 5, leaving 4; the lines
                // then run out with 4 left.
                decimal remainQty = rfReceiptDetailInfo.ReceivedQty;
                for (int i = 0; i < receiptDetailInfos.Count; i++)
                {
                    if (remainQty > 0)
                    {
                        // A line already at or above ExpectedQty takes nothing and produces no new
                        // detail.
                        if (receiptDetailInfos[i].ReceivedQty < receiptDetailInfos[i].ExpectedQty)
                        {
                            //当实收大于预期时无须生成新的 DETAIL 
                            decimal newTotalQty = receiptDetailInfos[i].ExpectedQty - receiptDetailInfos[i].ReceivedQty;
                            // Each line takes the lesser of its open quantity and what is still
                            // left. When the two are equal, the else branch takes all of it and
                            // sets remainQty to 0, so the next pass breaks out.
                            if (newTotalQty < remainQty)
                            {
                                remainQty = remainQty - newTotalQty;
                            }
                            else
                            {
                                newTotalQty = remainQty;
                                remainQty = 0;
                            }

                            // The new object reuses the existing line's RowID and ReceiptLineID,
                            // so ExecuteReceiving posts against that line. Owner, SKU, case,
                            // locations and vendor come from the scan, and LpnID is set to the
                            // scanned ToLpnID.
                            ReceiptDetailInfo newReceiptDetailInfo = new ReceiptDetailInfo();
                            newReceiptDetailInfo.RowID = receiptDetailInfos[i].RowID;
                            newReceiptDetailInfo.WhID = receiptDetailInfos[i].WhID;
                            newReceiptDetailInfo.ReceiptID = rfReceiptDetailInfo.ReceiptID;
                            newReceiptDetailInfo.ReceiptLineID = receiptDetailInfos[i].ReceiptLineID;
                            newReceiptDetailInfo.OwnerID = rfReceiptDetailInfo.OwnerID;
                            newReceiptDetailInfo.PoID = receiptDetailInfos[i].PoID;
                            newReceiptDetailInfo.PoLineID = receiptDetailInfos[i].PoLineID;
                            newReceiptDetailInfo.SkuID = rfReceiptDetailInfo.SkuID;
                            newReceiptDetailInfo.SkuDescr = rfReceiptDetailInfo.SkuDescr;
                            newReceiptDetailInfo.LpnID = rfReceiptDetailInfo.ToLpnID;
                            newReceiptDetailInfo.CaseID = rfReceiptDetailInfo.CaseID;
                            newReceiptDetailInfo.Status = receiptDetailInfos[i].Status;
                            newReceiptDetailInfo.StatusD = receiptDetailInfos[i].StatusD;
                            newReceiptDetailInfo.ReceivedDate = DateTime.Now;
                            newReceiptDetailInfo.ExpectedQty = receiptDetailInfos[i].ExpectedQty;
                            newReceiptDetailInfo.ReceivedQty = newTotalQty;
                            newReceiptDetailInfo.AdjustedQty = receiptDetailInfos[i].AdjustedQty;
                            newReceiptDetailInfo.RejectedQty = receiptDetailInfos[i].RejectedQty;
                            newReceiptDetailInfo.PackID = receiptDetailInfos[i].PackID;
                            newReceiptDetailInfo.UomID = receiptDetailInfos[i].UomID;
                            // An empty ToLoc defaults to Stage, and an empty ConditionCode
                            // defaults to OK.
                            newReceiptDetailInfo.ToLoc = string.IsNullOrEmpty(rfReceiptDetailInfo.ToLoc) ? "Stage" : rfReceiptDetailInfo.ToLoc;
                            newReceiptDetailInfo.ToLot = rfReceiptDetailInfo.ToLot;
                            newReceiptDetailInfo.ToLpnID = rfReceiptDetailInfo.ToLpnID;
                            newReceiptDetailInfo.ConditionCode = string.IsNullOrEmpty(rfReceiptDetailInfo.ConditionCode) ? "OK" : rfReceiptDetailInfo.ConditionCode;
                            newReceiptDetailInfo.VendorID = rfReceiptDetailInfo.VendorID;
                            newReceiptDetailInfo.VendorName = rfReceiptDetailInfo.VendorName;

                            //2014.12.25 因页面上如果没有LotAttribute 信息，需设置成空
                            if (newReceiptDetailInfo.ReceiptLot == null)
                            {
                                newReceiptDetailInfo.ReceiptLot = new ReceiptLotInfo();
                            }
                            // With a template, the line's stored value is kept for LotAttr01–08,
                            // LotAttr10 and ExternalLot only when the field is not RF-visible
                            // ("Y") and the scan left it empty. Otherwise the scanned value is
                            // used, even if empty. Example: RfLotAttr03Visible "N" with an empty
                            // scan keeps the line's LotAttr03; "Y" with an empty scan stores the
                            // empty value.
                            if (lotTemplateInfo != null)
                            {
                                if (lotTemplateInfo.RfLotAttr01Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr01))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr01 = receiptDetailInfos[i].ReceiptLot.LotAttr01;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr01 = rfReceiptDetailInfo.LotAttr01; }

                                if (lotTemplateInfo.RfLotAttr02Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr02))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr02 = receiptDetailInfos[i].ReceiptLot.LotAttr02;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr02 = rfReceiptDetailInfo.LotAttr02; }

                                if (lotTemplateInfo.RfLotAttr03Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr03))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr03 = receiptDetailInfos[i].ReceiptLot.LotAttr03;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr03 = rfReceiptDetailInfo.LotAttr03; }

                                if (lotTemplateInfo.RfLotAttr04Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr04))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr04 = receiptDetailInfos[i].ReceiptLot.LotAttr04;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr04 = rfReceiptDetailInfo.LotAttr04; }

                                if (lotTemplateInfo.RfLotAttr05Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr05))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr05 = receiptDetailInfos[i].ReceiptLot.LotAttr05;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr05 = rfReceiptDetailInfo.LotAttr05; }

                                if (lotTemplateInfo.RfLotAttr06Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr06))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr06 = receiptDetailInfos[i].ReceiptLot.LotAttr06;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr06 = rfReceiptDetailInfo.LotAttr06; }

                                if (lotTemplateInfo.RfLotAttr07Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr07))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr07 = receiptDetailInfos[i].ReceiptLot.LotAttr07;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr07 = rfReceiptDetailInfo.LotAttr07; }

                                if (lotTemplateInfo.RfLotAttr08Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr08))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr08 = receiptDetailInfos[i].ReceiptLot.LotAttr08;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr08 = rfReceiptDetailInfo.LotAttr08; }
                                // LotAttr09 has no template check and is always taken from the
                                // scan.
                                newReceiptDetailInfo.ReceiptLot.LotAttr09 = rfReceiptDetailInfo.LotAttr09;

                                if (lotTemplateInfo.RfLotAttr10Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr10))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr10 = receiptDetailInfos[i].ReceiptLot.LotAttr10;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr10 = rfReceiptDetailInfo.LotAttr10; }

                                // Produce and expiry dates follow visibility alone: when they are
                                // not visible, the line's dates are kept even if the scan carries
                                // dates.
                                if (lotTemplateInfo.RfProduceDateVisible != "Y")
                                {
                                    newReceiptDetailInfo.ReceiptLot.ProduceDate = receiptDetailInfos[i].ReceiptLot.ProduceDate;
                                }
                                else
                                {
                                    newReceiptDetailInfo.ReceiptLot.ProduceDate = rfReceiptDetailInfo.LotProduceDate;
                                }

                                if (lotTemplateInfo.RfExpiryDateVisible != "Y")
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExpiryDate = receiptDetailInfos[i].ReceiptLot.ExpiryDate;
                                }
                                else
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExpiryDate = rfReceiptDetailInfo.LotExpiryDate;
                                }

                                if (lotTemplateInfo.RfExternalLotVisible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotExternalLot))
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExternalLot = receiptDetailInfos[i].ReceiptLot.ExternalLot;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.ExternalLot = rfReceiptDetailInfo.LotExternalLot; }
                            }
                            else
                            {
                                // Without a template, every lot value comes from the scan.
                                newReceiptDetailInfo.ReceiptLot.LotAttr01 = rfReceiptDetailInfo.LotAttr01;
                                newReceiptDetailInfo.ReceiptLot.LotAttr02 = rfReceiptDetailInfo.LotAttr02;
                                newReceiptDetailInfo.ReceiptLot.LotAttr03 = rfReceiptDetailInfo.LotAttr03;
                                newReceiptDetailInfo.ReceiptLot.LotAttr04 = rfReceiptDetailInfo.LotAttr04;
                                newReceiptDetailInfo.ReceiptLot.LotAttr05 = rfReceiptDetailInfo.LotAttr05;
                                newReceiptDetailInfo.ReceiptLot.LotAttr06 = rfReceiptDetailInfo.LotAttr06;
                                newReceiptDetailInfo.ReceiptLot.LotAttr07 = rfReceiptDetailInfo.LotAttr07;
                                newReceiptDetailInfo.ReceiptLot.LotAttr08 = rfReceiptDetailInfo.LotAttr08;
                                newReceiptDetailInfo.ReceiptLot.LotAttr09 = rfReceiptDetailInfo.LotAttr09;
                                newReceiptDetailInfo.ReceiptLot.LotAttr10 = rfReceiptDetailInfo.LotAttr10;
                                newReceiptDetailInfo.ReceiptLot.ProduceDate = rfReceiptDetailInfo.LotProduceDate;
                                newReceiptDetailInfo.ReceiptLot.ExpiryDate = rfReceiptDetailInfo.LotExpiryDate;
                                newReceiptDetailInfo.ReceiptLot.ExternalLot = rfReceiptDetailInfo.LotExternalLot;
                            }

                            // The receipt date on the lot is stamped with the current time. The
                            // lot vendor prefers the existing line's VendorID and falls back to
                            // the scanned VendorID when the line has none.
                            newReceiptDetailInfo.ReceiptLot.ReceiptDate = DateTime.Now;
                            if (string.IsNullOrEmpty(receiptDetailInfos[i].VendorID))
                            {
                                newReceiptDetailInfo.ReceiptLot.VendorID = rfReceiptDetailInfo.VendorID;
                            }
                            else
                            {
                                newReceiptDetailInfo.ReceiptLot.VendorID = receiptDetailInfos[i].VendorID;
                            }


                            newReceiptDetailInfo.Remark = rfReceiptDetailInfo.Remark;
                            newReceiptDetailInfo.EffectiveDate = DateTime.Now;
                            newReceiptDetailInfo.CreatedBy = pubParasInfo.UserID;
                            newReceiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            // The source location and LPN are set equal to the target location and
                            // LPN.
                            newReceiptDetailInfo.FromLoc = newReceiptDetailInfo.ToLoc;
                            newReceiptDetailInfo.FromLpnID = newReceiptDetailInfo.ToLpnID;

                            newReceiptDetailInfos.Add(newReceiptDetailInfo);
                        }

                    }
                    else { break; }
                }
                // Any quantity left after every open line is filled goes onto the last new detail.
                // In the example above, line B ends with 5 + 4 = 9. If no line had room, the list
                // stays empty, nothing is received and the method returns false.
                if (remainQty > 0 && newReceiptDetailInfos.Count > 0)
                {
                    newReceiptDetailInfos[newReceiptDetailInfos.Count - 1].ReceivedQty += remainQty;
                }
                if (newReceiptDetailInfos != null && newReceiptDetailInfos.Count > 0)
                {
                    // ExecuteReceiving runs only when at least one detail was built, and its
                    // non-empty result means success.
                    ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                    result = receiptDetailBLL.ExecuteReceiving(receiptInfo, newReceiptDetailInfos);
                }
            }

            if (String.IsNullOrEmpty(result))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 根据Asn中的 Lpn + Lot  对此批次的货进行收货
        /// </summary>
        /// <param name="rfReceiptDetailInfo"></param>
        /// <returns></returns>
        public bool ExecReceivingByAsnLpnLot(RFReceiptDetailInfo rfReceiptDetailInfo)
        {
            string result = string.Empty;
            string dbID = dataBaseID[0];
            // Unlike ExecReceivingByAsnLpn, only New and InReceiving lines qualify. A filled
            // external lot or LotAttr01 on the scan further restricts the candidates to lines with
            // exactly that value.
            string where = "(RD.STATUS = 'New' OR RD.STATUS = 'InReceiving') AND RD.OWNER_ID = '" + EscapeSqlValue(rfReceiptDetailInfo.OwnerID) + "' AND RD.SKU_ID = '" + EscapeSqlValue(rfReceiptDetailInfo.SkuID) + "' ";
            if (!string.IsNullOrEmpty(rfReceiptDetailInfo.LotExternalLot))
            {
                where = where + " AND RD.EXTERNAL_LOT = '" + EscapeSqlValue(rfReceiptDetailInfo.LotExternalLot) + "'";
            }
            if (!string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr01))
            {
                where = where + " AND RD.LOT_ATTR01 = '" + EscapeSqlValue(rfReceiptDetailInfo.LotAttr01) + "'";
            }

            // The scanned ReceiptID must name an existing receipt, because IsPalletized is read
            // without a null check.
            ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(rfReceiptDetailInfo.ReceiptID, dbID, pubParasInfo);
            List<ReceiptDetailInfo> receiptDetailInfos = null;
            if (receiptInfo.IsPalletized == "Y")
            {
                receiptDetailInfos = receiptDetailLpnDA.GetReceiptDetailListByWhere(rfReceiptDetailInfo.ReceiptID, where, dbID, pubParasInfo);
            }
            else
            {
                receiptDetailInfos = receiptDetailDA.GetReceiptDetailListByWhere(rfReceiptDetailInfo.ReceiptID, where, dbID, pubParasInfo);
            }
            if (receiptDetailInfos != null && receiptDetailInfos.Count > 0)
            {
                LotTemplateInfo lotTemplateInfo = commonMethod.GetAttributeInfoBySkuID(rfReceiptDetailInfo.SkuID, rfReceiptDetailInfo.OwnerID, dbID);
                // This is the scanned item's pack. When it has a first UOM (PackUom1), that UOM
                // replaces each line's own UOM on the new details.
                PackInfo packInfo = packDA.GetPackByID(rfReceiptDetailInfo.PackID, dbID);
                List<ReceiptDetailInfo> newReceiptDetailInfos = new List<ReceiptDetailInfo>();
                // Uses the same allocation as ExecReceivingByAsnLpn: each open line, in query
                // order, takes the lesser of its open quantity and the remaining quantity. For
                // example, 8 scanned against lines with 5 and 10 open gives 5 and 3.
                decimal remainQty = rfReceiptDetailInfo.ReceivedQty;
                for (int i = 0; i < receiptDetailInfos.Count; i++)
                {
                    //2014-11-23 修改：前面已经剔除收满的ReceiptDetail 
                    if (remainQty > 0)
                    {
                        if (receiptDetailInfos[i].ReceivedQty < receiptDetailInfos[i].ExpectedQty)
                        {
                            //当实收大于预期时无须生成新的 DETAIL 
                            decimal newTotalQty = receiptDetailInfos[i].ExpectedQty - receiptDetailInfos[i].ReceivedQty;
                            if (newTotalQty < remainQty)
                            {
                                remainQty = remainQty - newTotalQty;
                            }
                            else
                            {
                                newTotalQty = remainQty;
                                remainQty = 0;
                            }
                            ReceiptDetailInfo newReceiptDetailInfo = new ReceiptDetailInfo();
                            newReceiptDetailInfo.RowID = receiptDetailInfos[i].RowID;
                            newReceiptDetailInfo.WhID = receiptDetailInfos[i].WhID;
                            newReceiptDetailInfo.ReceiptID = rfReceiptDetailInfo.ReceiptID;
                            newReceiptDetailInfo.ReceiptLineID = receiptDetailInfos[i].ReceiptLineID;
                            newReceiptDetailInfo.OwnerID = rfReceiptDetailInfo.OwnerID;
                            newReceiptDetailInfo.PoID = receiptDetailInfos[i].PoID;
                            newReceiptDetailInfo.PoLineID = receiptDetailInfos[i].PoLineID;
                            newReceiptDetailInfo.SkuID = rfReceiptDetailInfo.SkuID;
                            newReceiptDetailInfo.SkuDescr = rfReceiptDetailInfo.SkuDescr;
                            newReceiptDetailInfo.LpnID = rfReceiptDetailInfo.ToLpnID;
                            newReceiptDetailInfo.CaseID = rfReceiptDetailInfo.CaseID;
                            newReceiptDetailInfo.Status = receiptDetailInfos[i].Status;
                            newReceiptDetailInfo.StatusD = receiptDetailInfos[i].StatusD;
                            newReceiptDetailInfo.ReceivedDate = DateTime.Now;
                            newReceiptDetailInfo.ExpectedQty = receiptDetailInfos[i].ExpectedQty;
                            newReceiptDetailInfo.ReceivedQty = newTotalQty;
                            newReceiptDetailInfo.AdjustedQty = receiptDetailInfos[i].AdjustedQty;
                            newReceiptDetailInfo.RejectedQty = receiptDetailInfos[i].RejectedQty;
                            newReceiptDetailInfo.PackID = receiptDetailInfos[i].PackID;
                            // UomID falls back to the line's own UOM when the pack is missing or
                            // has no PackUom1.
                            if (packInfo != null && !string.IsNullOrEmpty(packInfo.PackUom1))
                            {
                                newReceiptDetailInfo.UomID = packInfo.PackUom1;
                            }
                            else
                            {
                                newReceiptDetailInfo.UomID = receiptDetailInfos[i].UomID;
                            }

                            newReceiptDetailInfo.ToLoc = string.IsNullOrEmpty(rfReceiptDetailInfo.ToLoc) ? "Stage" : rfReceiptDetailInfo.ToLoc;
                            newReceiptDetailInfo.ToLot = rfReceiptDetailInfo.ToLot;
                            newReceiptDetailInfo.ToLpnID = rfReceiptDetailInfo.ToLpnID;
                            newReceiptDetailInfo.ConditionCode = string.IsNullOrEmpty(rfReceiptDetailInfo.ConditionCode) ? "OK" : rfReceiptDetailInfo.ConditionCode;
                            newReceiptDetailInfo.VendorID = rfReceiptDetailInfo.VendorID;
                            newReceiptDetailInfo.VendorName = rfReceiptDetailInfo.VendorName;

                            //2014.7.9 因页面上如果没有LotAttribute 信息，需设置成空
                            if (newReceiptDetailInfo.ReceiptLot == null)
                            {
                                newReceiptDetailInfo.ReceiptLot = new ReceiptLotInfo();
                            }
                            // Lot values merge by the same template rules as in
                            // ExecReceivingByAsnLpn. A hidden field left empty by the scan keeps
                            // the line's value, LotAttr09 comes from the scan, and dates follow
                            // visibility only.
                            if (lotTemplateInfo != null)
                            {
                                if (lotTemplateInfo.RfLotAttr01Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr01))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr01 = receiptDetailInfos[i].ReceiptLot.LotAttr01;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr01 = rfReceiptDetailInfo.LotAttr01; }

                                if (lotTemplateInfo.RfLotAttr02Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr02))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr02 = receiptDetailInfos[i].ReceiptLot.LotAttr02;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr02 = rfReceiptDetailInfo.LotAttr02; }

                                if (lotTemplateInfo.RfLotAttr03Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr03))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr03 = receiptDetailInfos[i].ReceiptLot.LotAttr03;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr03 = rfReceiptDetailInfo.LotAttr03; }

                                if (lotTemplateInfo.RfLotAttr04Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr04))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr04 = receiptDetailInfos[i].ReceiptLot.LotAttr04;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr04 = rfReceiptDetailInfo.LotAttr04; }

                                if (lotTemplateInfo.RfLotAttr05Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr05))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr05 = receiptDetailInfos[i].ReceiptLot.LotAttr05;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr05 = rfReceiptDetailInfo.LotAttr05; }

                                if (lotTemplateInfo.RfLotAttr06Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr06))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr06 = receiptDetailInfos[i].ReceiptLot.LotAttr06;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr06 = rfReceiptDetailInfo.LotAttr06; }

                                if (lotTemplateInfo.RfLotAttr07Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr07))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr07 = receiptDetailInfos[i].ReceiptLot.LotAttr07;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr07 = rfReceiptDetailInfo.LotAttr07; }

                                if (lotTemplateInfo.RfLotAttr08Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr08))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr08 = receiptDetailInfos[i].ReceiptLot.LotAttr08;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr08 = rfReceiptDetailInfo.LotAttr08; }
                                newReceiptDetailInfo.ReceiptLot.LotAttr09 = rfReceiptDetailInfo.LotAttr09;

                                if (lotTemplateInfo.RfLotAttr10Visible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotAttr10))
                                {
                                    newReceiptDetailInfo.ReceiptLot.LotAttr10 = receiptDetailInfos[i].ReceiptLot.LotAttr10;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.LotAttr10 = rfReceiptDetailInfo.LotAttr10; }

                                if (lotTemplateInfo.RfProduceDateVisible != "Y")
                                {
                                    newReceiptDetailInfo.ReceiptLot.ProduceDate = receiptDetailInfos[i].ReceiptLot.ProduceDate;
                                }
                                else
                                {
                                    newReceiptDetailInfo.ReceiptLot.ProduceDate = rfReceiptDetailInfo.LotProduceDate;
                                }

                                if (lotTemplateInfo.RfExpiryDateVisible != "Y")
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExpiryDate = receiptDetailInfos[i].ReceiptLot.ExpiryDate;
                                }
                                else
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExpiryDate = rfReceiptDetailInfo.LotExpiryDate;
                                }

                                if (lotTemplateInfo.RfExternalLotVisible != "Y" && string.IsNullOrEmpty(rfReceiptDetailInfo.LotExternalLot))
                                {
                                    newReceiptDetailInfo.ReceiptLot.ExternalLot = receiptDetailInfos[i].ReceiptLot.ExternalLot;
                                }
                                else
                                { newReceiptDetailInfo.ReceiptLot.ExternalLot = rfReceiptDetailInfo.LotExternalLot; }
                            }
                            else
                            {
                                newReceiptDetailInfo.ReceiptLot.LotAttr01 = rfReceiptDetailInfo.LotAttr01;
                                newReceiptDetailInfo.ReceiptLot.LotAttr02 = rfReceiptDetailInfo.LotAttr02;
                                newReceiptDetailInfo.ReceiptLot.LotAttr03 = rfReceiptDetailInfo.LotAttr03;
                                newReceiptDetailInfo.ReceiptLot.LotAttr04 = rfReceiptDetailInfo.LotAttr04;
                                newReceiptDetailInfo.ReceiptLot.LotAttr05 = rfReceiptDetailInfo.LotAttr05;
                                newReceiptDetailInfo.ReceiptLot.LotAttr06 = rfReceiptDetailInfo.LotAttr06;
                                newReceiptDetailInfo.ReceiptLot.LotAttr07 = rfReceiptDetailInfo.LotAttr07;
                                newReceiptDetailInfo.ReceiptLot.LotAttr08 = rfReceiptDetailInfo.LotAttr08;
                                newReceiptDetailInfo.ReceiptLot.LotAttr09 = rfReceiptDetailInfo.LotAttr09;
                                newReceiptDetailInfo.ReceiptLot.LotAttr10 = rfReceiptDetailInfo.LotAttr10;
                                newReceiptDetailInfo.ReceiptLot.ProduceDate = rfReceiptDetailInfo.LotProduceDate;
                                newReceiptDetailInfo.ReceiptLot.ExpiryDate = rfReceiptDetailInfo.LotExpiryDate;
                                newReceiptDetailInfo.ReceiptLot.ExternalLot = rfReceiptDetailInfo.LotExternalLot;
                            }

                            // The lot vendor again prefers the existing line's VendorID over the
                            // scanned one.
                            newReceiptDetailInfo.ReceiptLot.ReceiptDate = DateTime.Now;
                            if (string.IsNullOrEmpty(receiptDetailInfos[i].VendorID))
                            {
                                newReceiptDetailInfo.ReceiptLot.VendorID = rfReceiptDetailInfo.VendorID;
                            }
                            else
                            {
                                newReceiptDetailInfo.ReceiptLot.VendorID = receiptDetailInfos[i].VendorID;
                            }
                            newReceiptDetailInfo.Remark = rfReceiptDetailInfo.Remark;
                            newReceiptDetailInfo.EffectiveDate = DateTime.Now;
                            newReceiptDetailInfo.CreatedBy = pubParasInfo.UserID;
                            newReceiptDetailInfo.UpdatedBy = pubParasInfo.UserID;
                            newReceiptDetailInfo.FromLoc = newReceiptDetailInfo.ToLoc;
                            newReceiptDetailInfo.FromLpnID = newReceiptDetailInfo.ToLpnID;

                            newReceiptDetailInfos.Add(newReceiptDetailInfo);
                        }

                    }
                    else { break; }
                }
                // Here over-receipt is refused: any quantity left after every open line is filled
                // throws before anything is posted. Example: 12 scanned against 10 open throws
                // with 2 left, and nothing is received.
                if (remainQty > 0)
                {
                    throw new Exception("收货数量大于单据数量,保存失败");
                }

                if (newReceiptDetailInfos != null && newReceiptDetailInfos.Count > 0)
                {
                    // A fresh ReceiptDetailBLL posts all new details in one ExecuteReceiving call.
                    ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                    result = receiptDetailBLL.ExecuteReceiving(receiptInfo, newReceiptDetailInfos);
                }
            }

            // Returns false without an error when no line matched the owner, SKU and lot filters,
            // because the block above is then skipped.
            if (String.IsNullOrEmpty(result))
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// 校验序列号后，根据Asn中的 LPN 对此批次的货进行收货（盲收时按LPN收货）
        /// </summary>
        /// <param name="rfReceiptDetailInfo"></param>
        /// <returns></returns>
        public bool ExecReceivingByAsnLpnForYT(RFReceiptDetailInfo rfReceiptDetailInfo)
        {
            // Checks the serial number before any receiving. The serial is held in LotAttr05.
            string dbID = dataBaseID[0];
            bool result = false;

            //1.根据序列号 判断系统中该序列号是否已经存在
            string where = " WHERE IT.TRANS_TYPE = 'IN' AND IT.SOURCE_TRANS_TYPE = 'ReceiptDetailAdd' AND IT.STATUS = 'OK' AND IT.LOT_ATTR05 = '" + EscapeSqlValue(rfReceiptDetailInfo.LotAttr05) + "'";
            // A match is an OK inbound transaction with source type ReceiptDetailAdd and the same
            // LotAttr05. Any such match rejects the scan with an exception naming the serial.
            WMS6.DataEntity.InvTransInfo invTransInfo = invTransDA.GetInvTransByWhere(where, dbID, pubParasInfo);
            if (invTransInfo != null)
            {
                throw new Exception(" 系统已经存在序列号：" + rfReceiptDetailInfo.LotAttr05);
            }

            //2.
            if (rfReceiptDetailInfo.ReceiptType == "Blind")//盲收
            {
                List<RFReceiptDetailInfo> rfReceiptDetailInfos = new List<RFReceiptDetailInfo>();
                rfReceiptDetailInfos.Add(rfReceiptDetailInfo);
                result = ExecReceivingByLpn(rfReceiptDetailInfo.ReceiptID, rfReceiptDetailInfos);
            }
            else //asn
            {
                result = ExecReceivingByAsnLpn(rfReceiptDetailInfo);
            }
            return result;
        }

        /// <summary>
        /// 将RFReceiptDetailInfo 转换成 receiptDetailInfo
        /// </summary>
        /// <param name="rfReceiptDetailInfo"></param>
        /// <param name="receiptDetailInfo"></param>
        /// <param name="receiptDetailBLL"></param>
        /// <param name="whLoginID"></param>
        /// <returns></returns>
        private ReceiptDetailInfo ExchangeRfReceiptDetailInfo2ReceiptDetailInfo(RFReceiptDetailInfo rfReceiptDetailInfo, ReceiptDetailInfo receiptDetailInfo, ReceiptDetailBLL receiptDetailBLL, string whLoginID)
        {
            // Writes into the object it is given and returns that same object, so callers may use
            // either the return value or their own reference.
            receiptDetailInfo.RowID = rfReceiptDetailInfo.RowID;
            receiptDetailInfo.WhID = rfReceiptDetailInfo.WhID;
            receiptDetailInfo.ReceiptID = rfReceiptDetailInfo.ReceiptID;
            receiptDetailInfo.ReceiptLineID = rfReceiptDetailInfo.ReceiptLineID;
            receiptDetailInfo.OwnerID = rfReceiptDetailInfo.OwnerID;
            receiptDetailInfo.PoID = rfReceiptDetailInfo.PoID;
            receiptDetailInfo.PoLineID = rfReceiptDetailInfo.PoLineID;
            receiptDetailInfo.SkuID = rfReceiptDetailInfo.SkuID;
            receiptDetailInfo.SkuDescr = rfReceiptDetailInfo.SkuDescr;
            receiptDetailInfo.LpnID = rfReceiptDetailInfo.LpnID;
            receiptDetailInfo.CaseID = rfReceiptDetailInfo.CaseID;
            // An empty status defaults to New, so a blind placeholder line starts as New.
            receiptDetailInfo.Status = string.IsNullOrEmpty(rfReceiptDetailInfo.Status) ? ReceiptStatus.New : rfReceiptDetailInfo.Status;
            receiptDetailInfo.StatusD = rfReceiptDetailInfo.StatusD;
            receiptDetailInfo.ReceivedDate = DateTime.Now;
            receiptDetailInfo.ExpectedQty = rfReceiptDetailInfo.ExpectedQty;
            receiptDetailInfo.ReceivedQty = rfReceiptDetailInfo.ReceivedQty;
            receiptDetailInfo.AdjustedQty = rfReceiptDetailInfo.AdjustedQty;
            receiptDetailInfo.RejectedQty = rfReceiptDetailInfo.RejectedQty;
            receiptDetailInfo.PackID = rfReceiptDetailInfo.PackID;
            receiptDetailInfo.UomID = rfReceiptDetailInfo.UomID;
            // When the scan has no UOM, the pack's first UOM is used. If the pack is not found,
            // UomID stays empty.
            if (string.IsNullOrEmpty(rfReceiptDetailInfo.UomID))
            {
                PackInfo packInfo = packDA.GetPackByID(rfReceiptDetailInfo.PackID, whLoginID);
                if (packInfo != null)
                {
                    receiptDetailInfo.UomID = packInfo.PackUom1;
                }
            }
            // An empty ToLoc defaults to Stage, and an empty ConditionCode defaults to OK, as in
            // the ASN receiving methods.
            receiptDetailInfo.ToLoc = string.IsNullOrEmpty(rfReceiptDetailInfo.ToLoc) ? "Stage" : rfReceiptDetailInfo.ToLoc;
            receiptDetailInfo.ToLot = rfReceiptDetailInfo.ToLot;
            receiptDetailInfo.ToLpnID = rfReceiptDetailInfo.ToLpnID;
            receiptDetailInfo.ConditionCode = string.IsNullOrEmpty(rfReceiptDetailInfo.ConditionCode) ? "OK" : rfReceiptDetailInfo.ConditionCode;
            receiptDetailInfo.VendorID = rfReceiptDetailInfo.VendorID;
            receiptDetailInfo.VendorName = rfReceiptDetailInfo.VendorName;


            //Lot
            if (receiptDetailInfo.ReceiptLot == null)
            {
                // A ReceiptLot is created when missing so the lot fields below can be set.
                receiptDetailInfo.ReceiptLot = new ReceiptLotInfo();
            }
            receiptDetailInfo.ReceiptLot.LotAttr01 = rfReceiptDetailInfo.LotAttr01;
            receiptDetailInfo.ReceiptLot.LotAttr02 = rfReceiptDetailInfo.LotAttr02;
            receiptDetailInfo.ReceiptLot.LotAttr03 = rfReceiptDetailInfo.LotAttr03;
            receiptDetailInfo.ReceiptLot.LotAttr04 = rfReceiptDetailInfo.LotAttr04;
            receiptDetailInfo.ReceiptLot.LotAttr05 = rfReceiptDetailInfo.LotAttr05;
            receiptDetailInfo.ReceiptLot.LotAttr06 = rfReceiptDetailInfo.LotAttr06;
            receiptDetailInfo.ReceiptLot.LotAttr07 = rfReceiptDetailInfo.LotAttr07;
            receiptDetailInfo.ReceiptLot.LotAttr08 = rfReceiptDetailInfo.LotAttr08;
            receiptDetailInfo.ReceiptLot.LotAttr09 = rfReceiptDetailInfo.LotAttr09;
            receiptDetailInfo.ReceiptLot.LotAttr10 = rfReceiptDetailInfo.LotAttr10;
            receiptDetailInfo.ReceiptLot.ProduceDate = rfReceiptDetailInfo.LotProduceDate;
            receiptDetailInfo.ReceiptLot.ExpiryDate = rfReceiptDetailInfo.LotExpiryDate;
            receiptDetailInfo.ReceiptLot.ReceiptDate = DateTime.Now;
            receiptDetailInfo.ReceiptLot.ExternalLot = rfReceiptDetailInfo.LotExternalLot;
            // The lot vendor prefers the scanned LotVendorID, which the blind path fills from
            // existing lines, and falls back to the scanned VendorID.
            if (string.IsNullOrEmpty(rfReceiptDetailInfo.LotVendorID))
            {
                receiptDetailInfo.ReceiptLot.VendorID = rfReceiptDetailInfo.VendorID;
            }
            else
            {
                receiptDetailInfo.ReceiptLot.VendorID = rfReceiptDetailInfo.LotVendorID;
            }

            receiptDetailInfo.Remark = rfReceiptDetailInfo.Remark;
            // The source location and LPN are set equal to the target location and LPN.
            receiptDetailInfo.FromLoc = receiptDetailInfo.ToLoc;
            receiptDetailInfo.FromLpnID = receiptDetailInfo.ToLpnID;

            //检测必输项是否为空
            if (!receiptDetailBLL.CheckMandatoryLotAttribute(receiptDetailInfo, whLoginID))
            {
                // Raises alert F4200_022 when ReceiptDetailBLL reports an empty mandatory lot
                // attribute. The check runs after every lot field and the vendor have been filled
                // in.
                PublicMethod.GetInstance().ShowAlertMessage("F4200_022", pubParasInfo.UserLanguage);//货品批次属性必输项为空，请确认！

            }
            return receiptDetailInfo;
        }

        #region 上架相关
        /// <summary>
        /// 根据Lpnid 获取上架信息
        /// </summary>
        /// <param name="lpnID"></param>
        /// <returns></returns>
        public RFPutawayInfo GetRFPutawayInfoByLpn(string lpnID)
        {
            // Builds the putaway view of one LPN from its detail rows for the login user. Each row
            // is tied to a putaway task, and one is generated from receipt history when the row
            // has no TaskDetailID yet. A new RFPutawayInfo is returned on every path that does not
            // throw; with no rows it holds only the LPN, after alert F4200_023.
            string dbID = dataBaseID[0];
            RFPutawayInfo rfPutawayInfo = new RFPutawayInfo();
            rfPutawayInfo.LpnID = lpnID;
            List<RFPutawayDetailInfo> rfPutawayDetailInfos = receiptDetailDA.GetRFPutawayDetailInfoByLpn(lpnID, pubParasInfo.UserID, dbID);
            if (rfPutawayDetailInfos != null && rfPutawayDetailInfos.Count > 0)
            {
                InboundHelper inboundHelper = new InboundHelper();
                rfPutawayInfo.RFPutawayDetailInfos = rfPutawayDetailInfos;
                ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                InventoryMgtBLL inventoryMgtBLL = new InventoryMgtBLL();
                for (int j = 0; j < rfPutawayInfo.RFPutawayDetailInfos.Count; j++)
                {
                    // History rows are the receipt's transactions whose TO_LPN_ID is this LPN.
                    // They are queried once per detail row, using that row's ReceiptID.
                    List<ReceiptHistoryInfo> receiptHistoryInfos = receiptDetailDA.GetReceiptHistoryInfoListByWhere(rfPutawayDetailInfos[j].ReceiptID
                           ," IT.TO_LPN_ID = '"+EscapeSqlValue(lpnID)+"' ", dbID);
                    if (receiptHistoryInfos != null && receiptHistoryInfos.Count > 0)
                    {                       
                        // A row without a task gets one from the history entry whose TransID
                        // equals the row's InvTransID, and entries that do not match are passed
                        // over. A row that already has a TaskDetailID loads that task at the first
                        // history entry, whatever its TransID.
                        for (int k = 0; k < receiptHistoryInfos.Count; k++)
                        {
                            //创建或存在task
                            if (rfPutawayInfo.RFPutawayDetailInfos[j].InvTransID == receiptHistoryInfos[k].TransID && string.IsNullOrEmpty(rfPutawayInfo.RFPutawayDetailInfos[j].TaskDetailID))
                            {
                                // GeneratePutAwayByReceiptHistory creates the task and returns its
                                // ID. An empty ID leaves the row without a task, and the search
                                // moves on to the next history entry.
                                string taskID = receiptDetailBLL.GeneratePutAwayByReceiptHistory(receiptHistoryInfos[k], inventoryMgtBLL, pubParasInfo.UserID, dbID);
                                if (!string.IsNullOrEmpty(taskID))
                                {
                                    TaskDetailInfo taskDetailInfo = taskDetailDA.GetTaskDetailByID(taskID, dbID, pubParasInfo);
                                    if (taskDetailInfo != null)
                                    {
                                        PackInfo packInfo = packDA.GetPackByID(rfPutawayInfo.RFPutawayDetailInfos[j].PackID, dbID);
                                        // Qty is converted with ExchangeUom once per row, because
                                        // the loop breaks right after. rfPutawayInfo.ToLoc is a
                                        // single value for the whole LPN, so with several rows the
                                        // last row's task location is kept.
                                        rfPutawayInfo.RFPutawayDetailInfos[j].Qty = inboundHelper.ExchangeUom(packInfo, rfPutawayInfo.RFPutawayDetailInfos[j].UomID, rfPutawayInfo.RFPutawayDetailInfos[j].Qty, "R");
                                        rfPutawayInfo.ToLoc = taskDetailInfo.ToLoc;
                                        rfPutawayInfo.RFPutawayDetailInfos[j].TaskDetailID = taskID;
                                        rfPutawayInfo.RFPutawayDetailInfos[j].FromLoc = taskDetailInfo.FromLoc;
                                        break;
                                    }
                                }
                            }
                            else //task存在
                            {
                                if (!string.IsNullOrEmpty(rfPutawayInfo.RFPutawayDetailInfos[j].TaskDetailID))
                                {
                                    // For an existing task, the same conversion and location
                                    // copying apply, but TaskDetailID is already set on the row.
                                    TaskDetailInfo taskDetailInfo = taskDetailDA.GetTaskDetailByID(rfPutawayInfo.RFPutawayDetailInfos[j].TaskDetailID, dbID, pubParasInfo);
                                    if (taskDetailInfo != null)
                                    {
                                        PackInfo packInfo = packDA.GetPackByID(rfPutawayInfo.RFPutawayDetailInfos[j].PackID, dbID);
                                        rfPutawayInfo.RFPutawayDetailInfos[j].Qty = inboundHelper.ExchangeUom(packInfo, rfPutawayInfo.RFPutawayDetailInfos[j].UomID, rfPutawayInfo.RFPutawayDetailInfos[j].Qty, "R");
                                        rfPutawayInfo.ToLoc = taskDetailInfo.ToLoc;                                        
                                        rfPutawayInfo.RFPutawayDetailInfos[j].FromLoc = taskDetailInfo.FromLoc;
                                        break;
                                    }
                                }
                            }
                        }
                    }
                }


            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("F4200_023", pubParasInfo.UserLanguage); //F4200_023没有对应的上架单。
            }
            return rfPutawayInfo;
        }

        /// <summary>
        /// 上架操作
        /// </summary>
        /// <param name="rfPutawayInfo"></param>
        /// <returns></returns>
        public string ExecPutawayByLpn(RFPutawayInfo rfPutawayInfo)
        {
            string result = string.Empty;

            string finalToLoc = rfPutawayInfo.FinalToLoc;

            if (string.IsNullOrEmpty(rfPutawayInfo.ToLoc))//没有匹配到上架task时
            {
                
            }
            else //已经匹配到上架task时
            {
                // Reloads the LPN's rows and tasks instead of using the caller's detail list; only
                // FinalToLoc is taken from the argument. The reload itself may create tasks that
                // are still missing.
                RFPutawayInfo rfPutawayInfoTemp = GetRFPutawayInfoByLpn(rfPutawayInfo.LpnID);
                rfPutawayInfoTemp.FinalToLoc = rfPutawayInfo.FinalToLoc;
                List<PutawayDetailInfo> putawayDetailInfos = ExchangeRFPutawayInfo(rfPutawayInfoTemp);
                ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                // The string from ConfirmPutAway is passed back as is.
                result = receiptDetailBLL.ConfirmPutAway(putawayDetailInfos);

            }

            return result;
        }

        /// <summary>
        /// 将RFPutawayInfo 转换成 组 PutawayDetailInfo
        /// </summary>
        /// <param name="rfPutawayInfo"></param>
        /// <returns></returns>
        public List<PutawayDetailInfo> ExchangeRFPutawayInfo(RFPutawayInfo rfPutawayInfo)
        {
            // Builds one PutawayDetailInfo per detail row. The LPN is both the source and target
            // LPN, FinalLoc is the chosen destination shared by every row, and SuggestLoc is the
            // task's ToLoc.
            List<PutawayDetailInfo> putawayDetailInfos = new List<PutawayDetailInfo>();
            for (int i = 0; i < rfPutawayInfo.RFPutawayDetailInfos.Count; i++)
            {
                PutawayDetailInfo putawayDetailInfo = new PutawayDetailInfo();
                putawayDetailInfo.TaskDetailID = rfPutawayInfo.RFPutawayDetailInfos[i].TaskDetailID;
                putawayDetailInfo.FromLoc = rfPutawayInfo.RFPutawayDetailInfos[i].FromLoc;
                putawayDetailInfo.FinalLoc = rfPutawayInfo.FinalToLoc;
                putawayDetailInfo.FromLpnID = rfPutawayInfo.LpnID;
                putawayDetailInfo.LpnID = rfPutawayInfo.LpnID;
                putawayDetailInfo.LotID = rfPutawayInfo.RFPutawayDetailInfos[i].LotID;
                putawayDetailInfo.OwnerID = rfPutawayInfo.RFPutawayDetailInfos[i].OwnerID;
                putawayDetailInfo.PackID = rfPutawayInfo.RFPutawayDetailInfos[i].PackID;
                putawayDetailInfo.Qty = rfPutawayInfo.RFPutawayDetailInfos[i].Qty;
                putawayDetailInfo.ReceiptID = rfPutawayInfo.RFPutawayDetailInfos[i].ReceiptID;
                putawayDetailInfo.ReceiptLineID = rfPutawayInfo.RFPutawayDetailInfos[i].ReceiptLineID;
                putawayDetailInfo.SkuID = rfPutawayInfo.RFPutawayDetailInfos[i].SkuID;
                putawayDetailInfo.UomID = rfPutawayInfo.RFPutawayDetailInfos[i].UomID;
                putawayDetailInfo.UpdatedBy = pubParasInfo.UserID;
                // Every row needs a TaskDetailID naming an existing task; a null task makes the
                // ToLoc read throw NullReferenceException.
                TaskDetailInfo taskDetailInfo = taskDetailDA.GetTaskDetailByID(rfPutawayInfo.RFPutawayDetailInfos[i].TaskDetailID,
                    dataBaseID[0], pubParasInfo);
                putawayDetailInfo.SuggestLoc = taskDetailInfo.ToLoc;
                putawayDetailInfos.Add(putawayDetailInfo);
            }

            
            return putawayDetailInfos;
        }

        #endregion

        #region 批量上架
        /// <summary>
        /// 批量上架
        /// </summary>
        /// <param name="toLoc">收货暂存区</param>
        /// <param name="lpnID">收货暂存区的LpnID</param>
        /// <returns></returns>
        public string BatchExecPutawayByLpn(string toLoc, List<string> lpnID)
        {
            // Collects putaway rows for every LPN first, then confirms them together in one
            // ConfirmPutAway call, so a destination chosen once applies to all LPNs.
            string dbID = dataBaseID[0];
            string result = string.Empty;
            string resultLpn = string.Empty;
            List<PutawayDetailInfo> putawayDetailInfos = new List<PutawayDetailInfo>();
            List<string> unfindLocLpnID = new List<string>();//未找到上架task的LPNIDs
            int i = 0;
            while (i < lpnID.Count)
            {
                // Failures are caught per LPN, so every LPN is still tried. The latest error
                // message is kept, and each failing LPN ID is appended with two leading spaces.
                try
                {
                    List<PutawayDetailInfo> putawayDetailInfos1 = null;
                    RFPutawayInfo rfPutawayInfo = GetRFPutawayInfoByLpn(lpnID[i]);
                    
                    if (rfPutawayInfo != null)
                    {
                        // All rows of this LPN get the same final location, toLoc.
                        rfPutawayInfo.FinalToLoc = toLoc;
                        putawayDetailInfos1 = ExchangeRFPutawayInfo(rfPutawayInfo);
                        for (int j = 0; j < putawayDetailInfos1.Count; j++)
                        {
                            PutawayDetailInfo putawayDetailInfo = putawayDetailInfos1[j];
                            putawayDetailInfos.Add(putawayDetailInfo);
                        }
                    }
                }
                catch (Exception ex)
                {
                    resultLpn = ex.Message;
                    result = result + "  " + lpnID[i];
                }
                i++;
            }

            // If any LPN failed, nothing is confirmed. The result is the last message followed by
            // the failing IDs, for example "<message>  L2  L5".
            if (!string.IsNullOrEmpty(resultLpn))//如果有异常先返回
            {
                return resultLpn + result;
            }
            else //如果都找到了需做move的task
            {
                if (putawayDetailInfos != null && putawayDetailInfos.Count > 0)
                {
                    ReceiptDetailBLL receiptDetailBLL = new ReceiptDetailBLL(pubParasInfo);
                    // Confirms the gathered rows of all LPNs in a single call.
                    result = receiptDetailBLL.ConfirmPutAway(putawayDetailInfos);
                }
                if (unfindLocLpnID != null && unfindLocLpnID.Count > 0)
                {
                    RFInventoryMgtBLL rfinvMgtBLL = new RFInventoryMgtBLL(pubParasInfo);
                    return rfinvMgtBLL.ExecInvMoveByLpnList(unfindLocLpnID, toLoc);
                }
                else return "";
                
            }
        }

        #endregion

        #region  判断物料行是否需要进行sn输入的功能
        /// <summary>
        /// 根据AsnID和条码获取asn item信息(返回所匹配的信息)
        /// </summary>
        /// <param name="receiptID"></param>
        /// <param name="ownerID"></param>
        /// <param name="skuBarCode"></param>
        /// <returns></returns>
        public RFReceiptValidationInfo GetRFReceiptValidationByAsnIDAndSkuBarCode(string receiptID, string ownerID, string skuBarCode)
        {
            // Passes the receipt, owner and barcode straight to the RF inbound data access;
            // nothing is checked or changed here.
            RFReceiptValidationInfo rfReceiptValidationInfo = rfInboundDA.GetRFReceiptValidationByAsnIDAndSkuBarCode(receiptID, ownerID,
                skuBarCode, dataBaseID[0]);
            return rfReceiptValidationInfo;
        }
        #endregion

        #region 根据条码自动识别货品
        /// <summary>
        /// 根据条码自动识别货品（整条码不存在时分段解析）
        /// </summary>
        /// <param name="ownerID"></param>
        /// <param name="barcodeID"></param>
        /// <returns></returns>
        public SkuInfo GetSkuInfoByDecompositionBarcode(string ownerID, string barcodeID)
        {
            // Tries the whole barcode first. Only when nothing matches does it cut a candidate SKU
            // code out of the barcode: the text before the first space, then fixed positions for
            // all-digit codes, then the first six characters and finally characters 2–7. Exactly
            // one SKU must match in the end.
            string dbID = dataBaseID[0];

            // The characters counted as digits for the all-digit test.
            string strNum = "0123456789";
            string strAPart = "";
            int nIndex = 0;
            string strBArcode = "";
            bool bNum = true;
            string skuStyle = string.Empty;
            List<SkuInfo> skuInfos;

            SkuInfo skuInfo = null;

            skuInfos = skuDA.GetSkuInfosByOwnerIDAndBarCode(ownerID, barcodeID, dbID, pubParasInfo);
            // Whole-barcode lookup failed, so segment parsing begins. A barcode shorter than 6
            // characters cannot be cut and throws.
            if (skuInfos == null || skuInfos.Count == 0)
            {
                //整条码不存在，分段查找
                if (barcodeID.Length < 6)
                {
                    throw new Exception("条码解析出错：条码长度不足6位！");
                }

                //在条码中截取在第一个空格之前的字符串
                nIndex = barcodeID.IndexOf(" ");
                // Example: "AB1234 X" gives "AB1234". A space at position 0 gives nIndex 0, so no
                // prefix is taken and the rules for codes without a space apply.
                if (nIndex > 0)
                {
                    strBArcode = barcodeID.Substring(0, nIndex);
                }

                //不存在空格时
                if (strBArcode == "")
                {
                    //判断条码是否全部为数字
                    for (int i = 0; i < barcodeID.Length; i++)
                    {
                        // Stops at the first non-digit, so a barcode with any letter or symbol
                        // skips the fixed-position rules.
                        strAPart = barcodeID.Substring(i, 1); //从条码中逐一取一个字符
                        //如果不是数字
                        if (strNum.IndexOf(strAPart) < 0)
                        {
                            bNum = false;//表示非全部数字
                            break;
                        }
                    }

                    // All-digit codes must be 16 or 11 characters long. Sixteen digits take
                    // characters 3–8, so "0012345600000000" gives "123456"; eleven digits take the
                    // first six. Any other all-digit length, including exactly 6, throws.
                    if (bNum)//如果条码是全部数字就按长度截取
                    {
                        if (barcodeID.Length == 16)
                        {
                            strBArcode = barcodeID.Substring(2, 6);
                        }
                        else if (barcodeID.Length == 11)
                        {
                            strBArcode = barcodeID.Substring(0, 6);
                        }
                        else
                        {
                            throw new Exception("条码解析出错：数字长度不符！");
                        }
                    }
                }

                
                if (!string.IsNullOrEmpty(strBArcode))//如果进行过截取，按截取结果匹配
                {
                    // A segment cut above is looked up exactly as cut, with no fallback.
                    skuInfos = skuDA.GetSkuInfosByOwnerIDAndBarCode(ownerID, strBArcode, dbID, pubParasInfo);
                }
                else if (barcodeID.Length != 6)//没有进行截取  按长度截取出前六位之后按=匹配
                {

                    // Reached for codes longer than 6 characters that are not all digits and have
                    // no space prefix. It tries the first six characters, then characters 2–7
                    // unless exactly one SKU matched. A non-numeric code of exactly 6 characters
                    // gets no further lookup and ends as not found.
                    skuInfos = skuDA.GetSkuInfosByOwnerIDAndBarCode(ownerID, barcodeID.Substring(0, 6), dbID, pubParasInfo);
                    if (skuInfos == null || skuInfos.Count != 1)//从第二位起截取六位之后按=匹配
                    {
                        skuInfos = skuDA.GetSkuInfosByOwnerIDAndBarCode(ownerID, barcodeID.Substring(1, 6), dbID, pubParasInfo);

                    }
                    

                }
                // skuStyle records whether the SKU was found by the whole barcode (Y) or by a cut
                // segment.
                skuStyle = "N"; //N 表明需要进行解析 
            }
            else
            {
                skuStyle = "Y";
            }




            // The last lookup decides the outcome. One match is returned with SkuStyle set on the
            // object from the data access; several matches throw a duplicate-barcode error, and
            // none throws a not-found error.
            if (skuInfos != null && skuInfos.Count == 1)
            {
                skuInfo = skuInfos[0];
                skuInfo.SkuStyle = skuStyle;
            }
            else if (skuInfos != null && skuInfos.Count > 1)
            {
                throw new Exception("条码解析出错：条码重复！");
            }
            else if (skuInfos == null || skuInfos.Count == 0)
            {
                throw new Exception("条码解析出错：未找到对应货品！");
            }

            return skuInfo;

        }
        #endregion

    }
}
