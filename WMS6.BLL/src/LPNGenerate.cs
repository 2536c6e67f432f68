/*
 * Generates sequential box (LPN) IDs for an inbound document and splits one box into several new
 * boxes. VeldeZaLpnGenerate builds each ID from four parts: a four-digit year-month prefix, a
 * five-digit serial, a four-digit running box number and a fixed "0000" suffix. If the document
 * already has an LPN, its prefix and serial are reused; otherwise the serial comes from the
 * document's rank among this month's receipts. All inserts of one call share a transaction that is
 * rolled back and logged on any exception, and ValueConvert zero-pads the numeric parts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WMS6.DataEntity;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.QueryEntity;
using System.Data;
using WMS6.DBUtility;
using System.Data.Common;
using WMS6.Common;

namespace WMS6.BLL
{
    public class LPNGenerate
    {
        /// <summary>
        /// The fields are static, so these data-access objects are created once through the
        /// DataAccess factory and shared by every instance.
        /// </summary>
        private static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        private static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        private static readonly ILpnDA lpnDA = DataAccess.CreateLpnDA();
        private static readonly IInvLotLocLpnDA invLotLocLpnDA = DataAccess.CreateInvLotLocLpnDA();
        private static readonly IInventoryMgtDA InventoryMgtDA = DataAccess.CreateInventoryMgtDA();

        public LPNGenerate()
        { }

        /// <summary>
        /// 生成箱号
        /// </summary>
        /// <param name="lpnGenParams"></param>
        /// <returns></returns>
        public string VeldeZaLpnGenerate(LPNGenParams lpnGenParams, PubParasInfo pubParasInfo, string whLoginID)
        {
            string result = string.Empty;
            // Counts of 10000 or more get a message instead of IDs, because the running box number
            // has only four digits (0001 to 9999).
            if (lpnGenParams.Count < 10000)
            {
                // The month is padded to two digits and appended to the last two digits of the
                // year, forming the four-character prefix; month 7 becomes "07".
                string strMonth = DateTime.Now.Month.ToString().Length == 1 ? "0" + DateTime.Now.Month.ToString() : DateTime.Now.Month.ToString();
                string strYear = DateTime.Now.Year.ToString().Substring(2, 2) + strMonth;
                string strLPNSerialnum = string.Empty;
                string strLpnTail = string.Empty;
                // The document's highest existing LPN decides the path: an empty value means the
                // document has no boxes yet, so a new serial must be chosen.
                string strLpnHead = lpnDA.GetMaxLpnByDocID(lpnGenParams.DocID, lpnGenParams.DocType, whLoginID);

                if (string.IsNullOrEmpty(strLpnHead))
                {
                    //1 取得企业的本月的所有入库单据信息
                    ReceiptQueryEntity receiptQueryEntity = new ReceiptQueryEntity();
                    receiptQueryEntity.IsGetAll = true;
                    receiptQueryEntity.SortField = "R.CREATED_DATE";
                    receiptQueryEntity.SortDirection = "ASC";

                    //增加查询当月的入库单，
                    List<string> receiptInformationList = new List<string>();
                    // The two conditions bound the current month from the first day at 00:00:00 to
                    // the last day at 23:59:59. The last day is the first of next month minus one
                    // day, so for a 30-day month it is day 30.
                    receiptInformationList.Add(" R.CREATED_DATE >='" + DateTime.Now.ToString("yyyy-MM-01 00:00:00") + "'");
                    receiptInformationList.Add(" R.CREATED_DATE <='" + new DateTime(DateTime.Now.Year, DateTime.Now.Month, 1).AddMonths(1).AddDays(-1).ToString("yyyy-MM-dd 23:59:59") + "'");

                    DataSet dsAllReceiptList = receiptDA.GetReceiptByQueryList(receiptInformationList, receiptQueryEntity, whLoginID, pubParasInfo);
                    if (dsAllReceiptList != null && dsAllReceiptList.Tables.Count > 0 && dsAllReceiptList.Tables[0].Rows.Count > 0)
                    {
                        // Receipts are sorted by creation date ascending, so the serial is the
                        // document's 1-based rank in the month: the third receipt created gets
                        // "3". If the document is not in the list, the serial stays empty and pads
                        // to "00000".
                        for (int i = 0; i < dsAllReceiptList.Tables[0].Rows.Count; i++)
                        {
                            if (dsAllReceiptList.Tables[0].Rows[i]["RECEIPT_ID"].ToString() == lpnGenParams.DocID)
                            {
                                strLPNSerialnum = (i + 1).ToString();
                                break;
                            }
                        }
                    }
                    else
                    {
                        strLPNSerialnum = "1";
                    }
                    //判断补零
                    strLPNSerialnum = ValueConvert(strLPNSerialnum, 5);
                    //for循环判断此箱号是否存在,如果已经存在则继续生成
                    if (lpnDA.CheckLpnIDUnique((strYear + strLPNSerialnum + "00010000"), whLoginID))
                    {
                        for (int i = 1; ; i++)
                        {
                            string tempLPNSerialnum = ValueConvert((int.Parse(strLPNSerialnum) + i).ToString(), 5);
                            if (!lpnDA.CheckLpnIDUnique((strYear + tempLPNSerialnum + "00010000"), whLoginID))
                            {
                                strLPNSerialnum = tempLPNSerialnum;
                                break;
                            }
                        }
                    }
                    // A tail of "0" means the first box inserted below gets 0001.
                    strLpnTail = "0";
                }
                else
                {
                    // For a 17- or 16-character head, the first four characters are reused as the
                    // prefix and the next five as the serial, so new boxes continue the document's
                    // old month and serial even in a later month. The running number comes from
                    // GetNextLpnByDocID. For any other length strLpnTail stays empty and int.Parse
                    // below throws inside the try, so nothing is inserted.
                    if (strLpnHead.Count() == 17)
                    {
                        strYear = strLpnHead.Substring(0, 4);
                        strLPNSerialnum = strLpnHead.Substring(4, 5);
                        strLpnTail = lpnDA.GetNextLpnByDocID(lpnGenParams.DocID, lpnGenParams.DocType, whLoginID);
                    }
                    else if (strLpnHead.Count() == 16)
                    {
                        strYear = strLpnHead.Substring(0, 4);
                        strLPNSerialnum = strLpnHead.Substring(4, 5);
                        strLpnTail = lpnDA.GetNextLpnByDocID(lpnGenParams.DocID, lpnGenParams.DocType, whLoginID);
                    }
                }
                // One connection and one transaction carry every insert, so either all boxes of
                // the call are stored or none are.
                DataBase db = new DataBase();
                DbConnection connection = db.connection;
                connection.Open();
                //生成一个事务。
                DbTransaction transation = connection.BeginTransaction();
                try
                {
                    // The tail read above is treated as the last used number and is incremented
                    // before use: starting from 0003 with Count 2 gives tails 0004 and 0005.
                    int iCount = int.Parse(strLpnTail);
                    for (int i = 0; i < lpnGenParams.Count; i++)
                    {
                        // Once the tail reaches 9999 the loop stops early, so fewer than Count IDs
                        // may be created without any message.
                        if (iCount < 9999)
                        {
                            iCount++;
                            strLpnTail = ValueConvert(iCount.ToString(), 4);
                            LpnInfo lpnInfo = new LpnInfo();
                            lpnInfo.LpnID = strYear + strLPNSerialnum + strLpnTail + "0000";
                            lpnInfo.Qty = 0;
                            lpnInfo.Status = "OK";
                            lpnInfo.PackID = "";
                            lpnInfo.DocID = lpnGenParams.DocID;
                            lpnInfo.DocType = LpnDocType.InBound;
                            lpnInfo.CreatedBy = pubParasInfo.UserID;
                            lpnInfo.UpdatedBy = lpnInfo.CreatedBy;
                            lpnInfo.IsActive = "Y";
                            lpnDA.InsertLpn(db, transation, lpnInfo, whLoginID);
                            // Each created ID is appended with an HTML line break; this text is
                            // the return value.
                            result += lpnInfo.LpnID + "<br/>";
                        }
                        else
                        {
                            break;
                        }
                    }
                    transation.Commit();
                }
                catch (Exception ex)
                {
                    transation.Rollback();
                    // The exception is logged and not rethrown, so the method still returns
                    // normally.
                    CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                }
                finally
                {
                    connection.Close();
                }
            }
            else
            {
                result = "请输入小于10000的生成数量！";
            }

            return result;
        }

        /// <summary>
        /// Left-pads value with zeros up to num characters and returns longer values unchanged:
        /// "12" with 4 gives "0012", while "12345" with 4 stays "12345".
        /// </summary>
        public string ValueConvert(string value, int num)
        {
            string result = value;
            if (value.Length < num)
            {
                for (int i = value.Length; i < num; i++)
                {
                    result = "0" + result;
                }
            }
            return result;
        }

        /// <summary>
        /// 拆池
        /// </summary>
        /// <returns></returns>
        public string VeldeZaLpnSplit(List<LpnInfo> NewLpnInfo, InventoryInfo inventoryInfo, string strLpnID, PubParasInfo pubParasInfo, string whLoginID)
        {
            string result = string.Empty;
            //获取小箱信息，用于获取一些不会改变的信息
            LpnInfo lpnInfo = lpnDA.GetLpnByID(strLpnID, whLoginID);
            // Without inventory to split, nothing is written and a message is returned; on success
            // the result stays empty.
            if (inventoryInfo != null)
            {
                DataBase db = new DataBase();
                DbConnection connection = db.connection;
                connection.Open();
                DbTransaction transation = connection.BeginTransaction();
                try
                {
                    // Each new box gets an LPN row and an inventory row at the same location, lot,
                    // owner, SKU and status as the source. The inventory row holds the box's own
                    // Qty, with every other quantity at zero.
                    foreach (LpnInfo item in NewLpnInfo)
                    {
                        InvLotLocLpnInfo invLotLocLpnInfo = new InvLotLocLpnInfo();
                        invLotLocLpnInfo.AllocatedQty = 0;
                        invLotLocLpnInfo.ArchiveDate = System.DateTime.Now;
                        invLotLocLpnInfo.ArchiveQty = 0;
                        invLotLocLpnInfo.AvailableQty = 0;
                        invLotLocLpnInfo.CreatedBy = pubParasInfo.UserID;
                        invLotLocLpnInfo.ExpectedQty = 0;
                        invLotLocLpnInfo.Loc = inventoryInfo.Loc;
                        invLotLocLpnInfo.Lot = inventoryInfo.Lot;
                        invLotLocLpnInfo.LpnID = item.LpnID;
                        invLotLocLpnInfo.OwnerID = inventoryInfo.OwnerID;
                        invLotLocLpnInfo.PendingMoveIn = 0;
                        invLotLocLpnInfo.PickedQty = 0;
                        invLotLocLpnInfo.PickinprocessQty = 0;
                        invLotLocLpnInfo.Qty = item.Qty;
                        invLotLocLpnInfo.SkuID = inventoryInfo.SkuID;
                        invLotLocLpnInfo.Status = inventoryInfo.Status;
                        invLotLocLpnInfo.UpdatedBy = invLotLocLpnInfo.CreatedBy;

                        item.PackID = lpnInfo.PackID;
                        item.IsActive = lpnInfo.IsActive;
                        item.DocID = lpnInfo.DocID;
                        item.DocType = lpnInfo.DocType;
                        item.Ipskey = lpnInfo.Ipskey;
                        item.PutawayHi = lpnInfo.PutawayHi;
                        item.PutawayTi = lpnInfo.PutawayTi;
                        lpnDA.InsertLpn(db, transation, item, whLoginID);
                        invLotLocLpnDA.InsertInvLotLocLpn(db, transation, invLotLocLpnInfo, whLoginID);
                    }

                    // After all new boxes are inserted, the source box is marked inactive with
                    // zero quantity.
                    lpnInfo.IsActive = "N";
                    lpnInfo.Qty = 0;
                    lpnDA.UpdateLpn(db, transation, lpnInfo, whLoginID);

                    //处理原始库存数据
                    invLotLocLpnDA.UpdateInvLotLocLpnQty(db, transation, 0, inventoryInfo.Loc, inventoryInfo.Lot, inventoryInfo.LpnID, pubParasInfo.UserID, whLoginID);
                    transation.Commit();
                }
                catch (Exception ex)
                {
                    // Any failure rolls back every insert and update of the split and is logged;
                    // an empty string is still returned.
                    transation.Rollback();
                    CommonErrorHandler.ErrorHandler(ex, LogType.Error);
                }
                finally
                {
                    connection.Close();
                }
            }
            else
            {
                result = "未找到匹配的数据进行拆分！";
            }

            return result;
        }
    }
}
