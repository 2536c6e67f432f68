/*
 * Business logic for settlement statements. It queries statement headers and their detail lines,
 * and it creates, edits, re-statuses and deletes statements along with the billing credence rows
 * and daily inventory billing rows those statements settle. Each instance turns a warehouse into a
 * database ID list in its constructor and may keep the caller's parameter object; the query and
 * standalone write methods then read dataBaseID[0], and pubParasInfo supplies the language, user
 * stamps and audit user. Each standalone write opens one connection and transaction, links or
 * releases billing credences, keeps the daily inventory settlement flags in step, writes an audit
 * record and commits, or rolls back and logs instead of rethrowing. The two Select...ByStatement
 * methods run inside a transaction the caller owns and rebuild a statement's lines from charge
 * details and, when asked, from accessorial charges.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.DALFactory;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    /// <summary>
    /// 结算BLL
    /// </summary>
    public class StatementBLL
    {
        #region 数据访问接口
        /// <summary>
        /// Data access objects are static and created once for the type, so every StatementBLL
        /// instance shares them; per-warehouse routing happens through the ID strings passed on
        /// each call, not through these objects.
        /// </summary>
        private static readonly IStatementDA statementDA = DataAccess.CreateStatementDA();
        private static readonly IStatementDetailDA statementDetailDA = DataAccess.CreateStatementDetailDA();
        private static readonly IChargesDetailDA chargesDetailDA = DataAccess.CreateChargesDetailDA();
        private static readonly IAccessorialChargesDA accessorigalChargesDA = DataAccess.CreateAccessorialChargesDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        private static readonly IBillingCredenceDA billingCredenceDA = DataAccess.CreateBillingCredenceDA();
        private static readonly ICarrierDA carrierDA = DataAccess.CreateCarrierDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        private static readonly ITradePartnerDA tradePartnerDA = DataAccess.CreateTradePartnerDA();
        private static readonly IVendorDA vendorDA = DataAccess.CreateVendorDA();
        private static readonly IBillingEntityDA billingEntityDA = DataAccess.CreateBillingEntityDA();

        /// <summary>
        /// Daily inventory billing rows carry their own settlement flag, which the insert, update
        /// and delete paths keep in step with the billing credences of types StorageCharges and
        /// InvCharges.
        /// </summary>
        private static readonly IBillingDailyInvDA billingDailyInvDA = DataAccess.CreateBillingDailyInvDA();




        #endregion 数据访问接口

        #region 缓存键
        /// <summary>
        /// Filled only by the warehouse-aware constructors. Element 0 is the database key that most
        /// calls receive; the whole list goes to UpdateBillingCredenceByStatement and
        /// UpdateBillingDailyInv.
        /// </summary>
        List<string> dataBaseID = null;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the warehouse resolves. Every
        /// method that reads UserLanguage or UserID from it needs an instance built that way.
        /// </summary>
        PubParasInfo pubParasInfo = null;
        #endregion 缓存键

        #region 构造器
        /// <summary>
        /// Leaves dataBaseID null. Any method that indexes dataBaseID[0] would then throw a
        /// NullReferenceException, so this constructor only suits callers of the two
        /// Select...ByStatement methods, which take the warehouse as a parameter.
        /// </summary>
        public StatementBLL()
        {
        }

        /// <summary>
        /// Resolves the warehouse but never sets pubParasInfo. Methods that read the user ID or
        /// language from it cannot run on an instance built this way.
        /// </summary>
        public StatementBLL(string currentWH)
        {
            if (!string.IsNullOrEmpty(currentWH))
            {
                // A null result means the warehouse could not be mapped to a database, and alert
                // C001 is raised. An empty or null warehouse name skips the lookup and raises
                // C002.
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
        /// Preferred constructor. It resolves the warehouse from tempPubParasInfo.CurrentWH and
        /// shows its alerts in that user's language. The parameter object itself must not be null,
        /// because its CurrentWH is read before any check.
        /// </summary>
        public StatementBLL(PubParasInfo tempPubParasInfo)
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
                    // The parameter object is kept only after the warehouse lookup succeeds. When
                    // the lookup returns null, pubParasInfo stays null as well.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        #endregion 构造器

        #region 查询
        /// <summary>
        /// 取得所有结算主表信息
        /// </summary>
        /// <returns></returns>
        public DataSet GetAllStatementInfo()
        {
            // Returns every statement header in the current warehouse database, with no filtering.
            return statementDA.GetAllStatement(dataBaseID[0]);
        }

        /// <summary>
        /// 根据条件取得结算主表信息
        /// </summary>
        /// <param name="statementEntity">查询条件</param>
        /// <returns></returns>
        public DataSet GetStatementInfoByQueryEntity(StatementQueryEntity statementEntity)
        {
            // Each supplied field of the query entity is placed right after its column name,
            // joined by a space. The field must therefore already hold its own comparison operator
            // and operand, and the data layer combines the fragments into the query.
            List<string> conditionList = new List<string>();
            if (!string.IsNullOrEmpty(statementEntity.StatementID))
            {
                // Null or empty fields add no fragment, so an entity with nothing filled in
                // produces an empty list, and the data layer gets no column conditions from this
                // method.
                conditionList.Add("S.STATEMENT_ID " + statementEntity.StatementID);
            }
            if (!string.IsNullOrEmpty(statementEntity.Status))
            {
                conditionList.Add(" S.STATUS " + statementEntity.Status);
            }
            if (!string.IsNullOrEmpty(statementEntity.BillingObject))
            {
                conditionList.Add(" S.BILLING_OBJECT " + statementEntity.BillingObject);
            }
            if (!string.IsNullOrEmpty(statementEntity.BillingObjectID))
            {
                conditionList.Add(" S.BILLING_OBJECT_ID " + statementEntity.BillingObjectID);
            }
            if (!string.IsNullOrEmpty(statementEntity.DueFromTo))
            {
                conditionList.Add(" S.DUE_FROM_TO " + statementEntity.DueFromTo);
            }
            // The query entity is passed along next to the condition list, so the data layer can
            // read any further settings it carries beyond the five filtered columns.
            DataSet ds = statementDA.GetStatementByQueryList(conditionList, statementEntity, dataBaseID[0], pubParasInfo);
            return ds;
        }

        /// <summary>
        /// 按ID查询结算主表明细
        /// </summary>
        /// <param name="id">主表ID</param>
        /// <returns></returns>
        public StatementInfo GetStatementInfoByID(string id)
        {
            // When no header exists for the ID, null is returned at once and no detail lookup
            // runs.
            StatementInfo statementInfo = statementDA.GetStatementByID(id, dataBaseID[0]);
            if (statementInfo != null)
            {
                // Detail lines are loaded with pubParasInfo, so this method also relies on the
                // PubParasInfo constructor.
                statementInfo.StatementDetailInfos = statementDetailDA.GetStatementDetailByID(id, dataBaseID[0], pubParasInfo);
            }
            return statementInfo;
        }
        #endregion 查询

        #region 增加

        /// <summary>
        /// Creates a statement from client-supplied summary lines. Each summary line is expanded
        /// into the matching unsettled billing credences, and the total of those credences is
        /// checked against the summed Receivable. Inside one transaction the method then inserts
        /// the header and one detail line per credence, marks each credence and its daily inventory
        /// row as settled, and writes an audit row. It returns the statement ID, or an empty string
        /// when an exception is caught before that ID is recorded.
        /// </summary>
        public string InsertStatement(StatementInfo obj)
        {
            string wh = dataBaseID[0];
            string id = string.Empty;
            //判断Billing Object是否存在
            bool flag = true;
            //币种
            string currency = string.Empty;
            // Holds the number of header rows InsertStatement reports. Detail lines, credence
            // updates and the audit row are written only when this is greater than zero.
            int tran_num = 0;//记录该事物添加的收据数量，比如不存在
            int lineID = 10;
            //第一步：结算主表的费用与费用正细表费用汇总对比
            decimal sumOfDetailReceivable = 0;
            decimal sumOfReceivable = 0;
            // Holds one new detail per matching billing credence, not one per summary line. It is
            // filled before the transaction opens and written inside it.
            List<StatementDetailInfo> InputedDetails = new List<StatementDetailInfo>();
            for (int i = 0; i < obj.StatementDetailInfos.Count; i++)
            {
                //查询数据库中的结算记录数据
                BillingCredenceInfo billingCredenceItem = new BillingCredenceInfo();
                // The summary line's credence type, billing object, object ID, direction, cost
                // type and order ID form the lookup filter for billing credences.
                billingCredenceItem.CredenceType = obj.StatementDetailInfos[i].CredenceType;
                billingCredenceItem.BillingObject = obj.StatementDetailInfos[i].BillingObject;
                billingCredenceItem.BillingObjectID = obj.StatementDetailInfos[i].BillingObjectID;
                billingCredenceItem.DueFromTo = obj.StatementDetailInfos[i].DueFromTo;
                billingCredenceItem.CostType = obj.StatementDetailInfos[i].CostType;
                billingCredenceItem.DocID = obj.StatementDetailInfos[i].OrderID;
                // Only credences that are unsettled and tied to no statement can be pulled into a
                // new statement, so nothing already settled is claimed twice.
                billingCredenceItem.IsStatement = "N";
                billingCredenceItem.StatementID = string.Empty;
                // This lookup runs through the non-transactional overload, before the connection
                // below is opened.
                List<BillingCredenceInfo> billingCredenceItemList = billingCredenceDA.GetBillingCredenceListByCondition(billingCredenceItem, wh, pubParasInfo);
                //拆分成一条一条的数据
                if (billingCredenceItemList != null && billingCredenceItemList.Count > 0)
                {
                    // A summary line that matches several credences (for example several document
                    // lines of one order) produces several detail lines, each keeping its credence
                    // ID for the linking step later.
                    for (int j = 0; j < billingCredenceItemList.Count; j++)
                    {
                        StatementDetailInfo obj_StatementDetailInfo = new StatementDetailInfo();
                        obj_StatementDetailInfo.BillingCredenceID = billingCredenceItemList[j].BillingCredenceID;
                        //有的是补录单依据 有的是补录异常
                        obj_StatementDetailInfo.OrderID = billingCredenceItemList[j].DocID;
                        obj_StatementDetailInfo.OrderLineID = billingCredenceItemList[j].DocLineID;
                        obj_StatementDetailInfo.LineID = lineID;
                        obj_StatementDetailInfo.CreatedBy = obj.CreatedBy;
                        obj_StatementDetailInfo.CreatedDate = DateTime.Now;
                        obj_StatementDetailInfo.UpdatedBy = obj.CreatedBy;
                        obj_StatementDetailInfo.UpdatedDate = obj_StatementDetailInfo.CreatedDate;
                        lineID += 10;
                        // Worked case: summary lines with Receivable 100 and 50 whose credences
                        // bill 60, 40 and 50 give 150 on both sides, so no alert is raised. A
                        // summary line with no matching credence still adds its Receivable, so the
                        // two totals then differ.
                        sumOfDetailReceivable += billingCredenceItemList[j].BillingAmount;
                        InputedDetails.Add(obj_StatementDetailInfo);
                    }
                }
                // Summed once per summary line, outside the inner loop, whether or not any
                // credence matched.
                sumOfReceivable += obj.StatementDetailInfos[i].Receivable;
            }

            // The comparison is exact decimal equality, so even a one-cent rounding difference
            // raises alert F9200_006.
            if (sumOfDetailReceivable != sumOfReceivable)
            {
                PublicMethod.GetInstance().ShowAlertMessage("F9200_006", pubParasInfo.UserLanguage);
            }

            //数据库操作开始
            DataBase database = new DataBase();
            // The DataBase instance owns the connection. Every DA call below gets both the
            // database and the transaction so that all writes commit or roll back together.
            DbConnection connection = database.connection;
            connection.Open();

            //开启事物
            DbTransaction tran = connection.BeginTransaction();

            // An exception thrown anywhere in this block, including a null BillingObject reaching
            // ToUpper, rolls the whole transaction back, and the method then returns whatever id
            // held at that moment.
            try
            {
                //第二步：自动增加需要更新单据
                //判断ID是否在数据库中存在
                if (statementDA.CheckStatementIDUnique(database, tran, obj.StatementID, wh))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9200_002", pubParasInfo.UserLanguage, new List<string>() { obj.StatementID });
                }
                // When no ID is supplied, the next number from the STATEMENT sequence is drawn
                // inside the transaction. This happens after the existence check, so that check
                // ran against the empty ID.
                if (string.IsNullOrEmpty(obj.StatementID))
                {
                    obj.StatementID = commonMethod.GenNextNumStr(database, tran, "STATEMENT", wh);
                }

                // Billing objects are compared without regard to case through ToUpper. Owner IDs
                // are looked up as trade partners. A BillingObject matching none of the five
                // branches skips validation and leaves flag true.
                if (obj.BillingObject.ToUpper() == "Owner".ToUpper())//判断ownerID是否存在
                {
                    TradePartnerInfo obj_temp_tradePartner = new TradePartnerInfo();
                    obj_temp_tradePartner = tradePartnerDA.GetTradePartnerByID(database, tran, obj.BillingObjectID, wh, pubParasInfo);
                    if (obj_temp_tradePartner != null)
                    {
                        currency = obj_temp_tradePartner.Company;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "Vendor".ToUpper())//判断vendorID是否存在 
                {
                    VendorInfo obj_temp_vendor = new VendorInfo();
                    obj_temp_vendor = vendorDA.GetVendorByID(database, tran, obj.BillingObjectID, wh, pubParasInfo);
                    if (obj_temp_vendor != null)
                    {
                        currency = obj_temp_vendor.Company;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "Customer".ToUpper())//判断customerID是否存在
                {
                    CustomerInfo obj_temp_customer = new CustomerInfo();
                    obj_temp_customer = customerDA.GetCustomerByID(database, tran, obj.BillingObjectID, wh, pubParasInfo);
                    if (obj_temp_customer != null)
                    {
                        currency = obj_temp_customer.Company;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "Carrier".ToUpper())//判断carrierID是否存在
                {
                    CarrierInfo obj_temp_carrier = new CarrierInfo();
                    obj_temp_carrier = carrierDA.GetCarrierByID(database, tran, obj.BillingObjectID, wh, pubParasInfo);
                    if (obj_temp_carrier != null)
                    {
                        currency = obj_temp_carrier.Company;
                    }
                    else
                    {
                        flag = false;
                    }
                }
                else if (obj.BillingObject.ToUpper() == "BillingEntity".ToUpper())//判断billentityID是否存在
                {
                    BillingEntityInfo obj_temp_billentity = new BillingEntityInfo();
                    obj_temp_billentity = billingEntityDA.GetBillingEntityByID(database, tran, obj.BillingObjectID, wh, pubParasInfo);
                    if (obj_temp_billentity != null)
                    {
                        currency = obj_temp_billentity.Company;
                    }
                    else
                    {
                        flag = false;
                    }
                }


                // flag is false only when one of the five branches ran and found no record for
                // BillingObjectID.
                if (!flag)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9180_003", pubParasInfo.UserLanguage, new List<string>() { obj.BillingObjectID });
                }
                // Only UpdatedBy is stamped from the session here. Creation fields come from the
                // caller's object as it stands.
                obj.UpdatedBy = pubParasInfo.UserID;
                // The header is written only after validation. Its ID is final at this point, and
                // every detail line below copies it.
                tran_num = statementDA.InsertStatement(database, tran, obj, wh);

                // If the insert reports zero rows, no details, credence links or audit are
                // written, yet the transaction still commits and the statement ID is still
                // returned.
                if (tran_num > 0)
                {
                    for (int i = 0; i < InputedDetails.Count; i++)
                    {
                        //新增结算记录详细表
                        string billingCredenceID = InputedDetails[i].BillingCredenceID;
                        // The header ID is known only now, since it may have just been generated,
                        // so it is copied onto each prepared detail just before insertion.
                        InputedDetails[i].StatementID = obj.StatementID;
                        statementDetailDA.InsertStatementDetail(database, tran, InputedDetails[i], wh);
                        //更新费用控制表的状态和相应的费用ID
                        BillingCredenceInfo billingCredenceItem = new BillingCredenceInfo();
                        billingCredenceItem.IsStatement = "Y";
                        billingCredenceItem.StatementID = obj.StatementID;
                        billingCredenceItem.BillingCredenceID = billingCredenceID;
                        // Links the credence to this statement and flags it settled. The full
                        // database ID list is passed here rather than the single key.
                        billingCredenceDA.UpdateBillingCredenceByStatement(database, tran,billingCredenceItem,dataBaseID);
                        //****************************仓储费做结算时对应状态更新**2014-7-16**
                        billingCredenceItem = billingCredenceDA.GetBillingCredenceByID(database, tran, billingCredenceID, wh, pubParasInfo);
                        // The credence is read back inside the transaction to learn its type,
                        // document and billing object, because the prepared detail line carries
                        // only the credence ID.
                        if (billingCredenceItem != null)
                        {
                            // For storage charges the daily inventory row is fetched with flag Y,
                            // and for InvCharges with flag N. The same flag is written back as
                            // IsStorageCharges, so each credence type updates its own daily row.
                            if (billingCredenceItem.CredenceType == "StorageCharges")
                            {
                                // The credence's DocID serves as the day key and BillingObjectID
                                // as the owner. When no daily row exists the credence is still
                                // settled, with nothing else to update.
                                BillingDailyInvInfo billingDailyInvInfoItem = billingDailyInvDA.GetBillingDailyInvByID(database, tran, billingCredenceItem.DocID, billingCredenceItem.BillingObjectID, "Y", wh);
                                if (billingDailyInvInfoItem != null)
                                {
                                    // A daily row already flagged as settled is left alone, so
                                    // several credences of one day and owner cause at most one
                                    // update.
                                    if (billingDailyInvInfoItem.IsStatement!="Y")
                                    {
                                        billingDailyInvInfoItem.OwnerID = billingCredenceItem.BillingObjectID;
                                        billingDailyInvInfoItem.Days = billingCredenceItem.DocID;
                                        billingDailyInvInfoItem.IsStatement = "Y";
                                        billingDailyInvInfoItem.IsStorageCharges = "Y";
                                        billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                        billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                                    }
                                }
                            }
                            else if (billingCredenceItem.CredenceType == "InvCharges")
                            {
                                // Same as the storage branch, but keyed with IsStorageCharges N
                                // for the InvCharges daily row.
                                BillingDailyInvInfo billingDailyInvInfoItem = billingDailyInvDA.GetBillingDailyInvByID(database, tran, billingCredenceItem.DocID, billingCredenceItem.BillingObjectID, "N", wh);
                                if (billingDailyInvInfoItem != null)
                                {
                                    if (billingDailyInvInfoItem.IsStatement != "Y")
                                    {
                                        billingDailyInvInfoItem.OwnerID = billingCredenceItem.BillingObjectID;
                                        billingDailyInvInfoItem.Days = billingCredenceItem.DocID;
                                        billingDailyInvInfoItem.IsStatement = "Y";
                                        billingDailyInvInfoItem.IsStorageCharges = "N";
                                        billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                        billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                                    }
                                }
                            }
                        }
                        //****************************仓储费做结算时对应状态更新**2014-7-16**
                    }

                    //---插入审计数据---//
                    AuditDataBLL obj_auditData = new AuditDataBLL();
                    // The audit row for an insert has no old image (null) and the new header as
                    // its new image.
                    obj_auditData.InsertAuditData<StatementInfo>(database, tran, null, obj, AuditAction.Insert, pubParasInfo.UserID, "STATEMENT", wh);
                    //------------------end------------------//
                }
                // Set after every write in the block has returned, so a failure earlier in the
                // block leaves the returned ID empty.
                id = obj.StatementID;
                //提交事物
                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事物
                tran.Rollback();

                //写异常信息
                CommonErrorHandler.ErrorHandler(ex, LogType.Exception);
            }
            finally
            {
                //关闭数据库
                connection.Close();
            }
            return id;
        }

        /// <summary>
        /// Rebuilds a statement's detail lines from charge details, inside a transaction the caller
        /// owns. It clears the existing lines, selects the owner's charges executed up to EndTime,
        /// optionally limited to the ticked charge types, and writes one line per charge while
        /// marking each charge as checked. It then adds accessorial lines when Accessorial is Y. It
        /// reads pubParasInfo.UserID, so the instance must have been built with parameters.
        /// </summary>
        public void SelectChargesDetailByStatement(DataBase database, DbTransaction tran, StatementInfo statementInfo, string whLoginID)
        {
            // A null statement makes this method do nothing.
            if (statementInfo != null)
            {
                //先删除所有明细记录，避免重复执行无法执行删除
                statementDetailDA.DeleteStatementDetail(database, tran, statementInfo.StatementID, whLoginID);
                //执行到acount of invenory charges 根据查询条件查询单据
                List<string> conditionList=new List<string>();
                // The owner ID is turned into a quoted SQL literal: null becomes an empty string
                // and each single quote is doubled.
                conditionList.Add(" OWNER_ID = '" + (statementInfo.OwnerID ?? string.Empty).Replace("'", "''") + "'");
                // EndTime is placed as text between quotes, so its string form must be one the
                // database can compare as a date.
                conditionList.Add(" EXECUTE_DATE <= '" + statementInfo.EndTime + "'");
                // If none of the three flags is Y, no TYPE condition is added and charges of every
                // type for the owner up to EndTime are selected.
                if (statementInfo.InBound == "Y" || statementInfo.OutBound == "Y" || statementInfo.Inventory == "Y")
                {
                    string type = string.Empty;
                    if (statementInfo.InBound == "Y")
                    {
                        type = type + "'" + RateChargeType.InBound + "',";
                    }
                    if (statementInfo.OutBound == "Y")
                    {
                        type = type + "'" + RateChargeType.OutBound + "',";
                    }
                    if (statementInfo.Inventory == "Y")
                    {
                        type = type + "'" + RateChargeType.Inventory + "',";
                    }
                    if (!string.IsNullOrEmpty(type))
                    {
                        // Each ticked type was appended as a quoted value plus a comma, so the
                        // trailing comma is cut. With InBound and Inventory ticked, the list
                        // becomes those two quoted values separated by one comma.
                        type=type.Substring(0, type.Length - 1);
                        conditionList.Add(" TYPE IN (" + type + ")");
                    }

                }
                // The charge rows are read through the caller's transaction, so the checked-flag
                // updates below roll back with the rest.
                List<ChargesDetailInfo> chargesDetailList=chargesDetailDA.GetChargesDetailByID(database,tran,conditionList,pubParasInfo.UserID,whLoginID);
                if (chargesDetailList != null && chargesDetailList.Count > 0)
                {
                    List<StatementDetailInfo> detailList = new List<StatementDetailInfo>();
                    for (int i = 0; chargesDetailList.Count > i; i++)
                    {
                        StatementDetailInfo info = new StatementDetailInfo();
                        // Lines are numbered 10, 20, 30 … by list position, which the accessorial
                        // numbering later continues.
                        info.LineID = (i + 1) * 10;
                        if (!string.IsNullOrEmpty(chargesDetailList[i].OrderID))
                        {
                            info.OrderID = chargesDetailList[i].OrderID;
                            info.OrderLineID = chargesDetailList[i].OrderLineID;
                        }
                        else
                        {
                            // Charges with no order, such as daily storage charges, use their
                            // execution date formatted yyyy-MM-dd as the order ID, and OrderLineID
                            // stays unset.
                            info.OrderID = chargesDetailList[i].ExecuteDate.ToString("yyyy-MM-dd");

                        }
                        info.Receivable = chargesDetailList[i].ChargeAmount;
                        info.Type = chargesDetailList[i].Type;
                        info.SourceType = chargesDetailList[i].SourceType;
                        info.StatementID = statementInfo.StatementID;
                        info.CreatedBy = pubParasInfo.UserID;
                        info.UpdatedBy = pubParasInfo.UserID;
                        info.WhID = chargesDetailList[i].WhID;
                        info.SkuID = chargesDetailList[i].SkuID;
                        info.Qty = chargesDetailList[i].Qty;
                        detailList.Add(info);
                        // Each charge is marked checked as soon as its line is built, within the
                        // same transaction as the line inserts.
                        chargesDetailDA.UpdateChargesDetailIsChecked(database, tran, chargesDetailList[i].RowID, whLoginID);
                    }
                    if (detailList.Count > 0)
                    {
                        foreach (StatementDetailInfo info in detailList)
                        {
                            statementDetailDA.InsertStatementDetail(database, tran, info, whLoginID);
                        }
                        // Accessorial lines are added only when at least one charge line was
                        // built. A statement with no matching charges gets no accessorial lines
                        // even when Accessorial is Y.
                        if (statementInfo.Accessorial == "Y")
                        {
                            SelectAccessorialChargesByStatement(database, tran, detailList, whLoginID);
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Appends accessorial charge lines for the orders already on a statement. It runs inside
        /// the caller's transaction and reads pubParasInfo.UserID.
        /// </summary>
        public void SelectAccessorialChargesByStatement(DataBase database, DbTransaction tran, List<StatementDetailInfo> statementDetailInfo, string whLoginID)
        {
            List<StatementDetailInfo> detailList = new List<StatementDetailInfo>();
            ChargesDetailBLL bll=new ChargesDetailBLL();
            // Numbering continues after the existing lines. With three charge lines (10, 20, 30)
            // the first accessorial line is (3 + 1) × 10 = 40, then 50, and so on.
            int lineid = statementDetailInfo.Count + 1;
            foreach (StatementDetailInfo info in statementDetailInfo)
            {
                //执行到acount of Accessorial charges
                if (info.Type != RateChargeType.Inventory)
                {

                    // Lines of type Inventory are skipped. Every other line is looked up by its
                    // OrderID, so when two lines share an order, that order's accessorial charges
                    // are fetched and added once per line.
                    List<AccessorialChargesInfo> acList = accessorigalChargesDA.GetAccessorialChargesByOrderID(database, tran, info.OrderID, whLoginID);
                    if (acList != null && acList.Count > 0)
                    {
                        for (int i = 0; acList.Count > i; i++)
                        {
                            StatementDetailInfo obj = new StatementDetailInfo();
                            // lineid is multiplied by 10 here and raised by 1 after each charge,
                            // keeping the step-of-10 pattern of the charge lines.
                            obj.LineID = lineid * 10;
                            obj.OrderID = acList[i].OrderID;
                            obj.OrderLineID = acList[i].OrderLineID;
                            obj.Receivable = acList[i].BillingAmount;
                            obj.Type = acList[i].AccessorialType;
                            obj.SourceType = RateChargeType.Accessorial;
                            obj.CreatedBy = pubParasInfo.UserID;
                            obj.UpdatedBy = pubParasInfo.UserID;
                            obj.WhID = acList[i].WhID;
                            obj.SkuID = acList[i].SkuID;
                            obj.Qty = acList[i].Qty;
                            obj.StatementID = info.StatementID;
                            detailList.Add(obj);
                            // Each accessorial charge is marked checked as soon as its line is
                            // built, in the caller's transaction.
                            accessorigalChargesDA.UpdateAccessorialChargesIsChecked(database, tran, acList[i].AccessorialChargesID, whLoginID);
                            lineid++;
                        }
                    }
                   
                }
               
            }
            // Lines are collected first and inserted after all lookups, so nothing is written when
            // no order has accessorial charges.
            if (detailList.Count > 0)
            {
                foreach (StatementDetailInfo info in detailList)
                {
                    statementDetailDA.InsertStatementDetail(database, tran, info, whLoginID);
                }
            }
        }

        #endregion 增加

        #region 修改

        /// <summary>
        /// Rebuilds an existing statement's lines and header in one transaction. It releases every
        /// credence currently on the statement and resets the daily inventory flags that no other
        /// settled credence still covers. It then deletes the old lines, updates the header and
        /// writes fresh lines that re-link the credences collected beforehand, with an audit of the
        /// old and new header. It returns the statement ID, or an empty string when the header
        /// update touched no row or an exception was caught.
        /// </summary>
        public string UpdateStatement(StatementInfo obj)
        {
            string id = string.Empty;
            string wh = dataBaseID[0];
            int lineID = 10;
            //第一步：结算主表的费用与费用正细表费用汇总对比
            decimal sumChargeByDetail = 0;
            decimal sumChargeByOrder = 0;
            List<StatementDetailInfo> inputStatementDetails = new List<StatementDetailInfo>();
            for (int i = 0; i < obj.StatementDetailInfos.Count; i++)
            {
                //查询数据库中的结算记录数据
                BillingCredenceInfo billingCredenceItem = new BillingCredenceInfo();
                billingCredenceItem.CredenceType = obj.StatementDetailInfos[i].CredenceType;
                billingCredenceItem.BillingObject = obj.StatementDetailInfos[i].BillingObject;
                billingCredenceItem.BillingObjectID = obj.StatementDetailInfos[i].BillingObjectID;
                billingCredenceItem.DueFromTo = obj.StatementDetailInfos[i].DueFromTo;
                billingCredenceItem.CostType = obj.StatementDetailInfos[i].CostType;
                billingCredenceItem.DocID = obj.StatementDetailInfos[i].OrderID;
                // Unlike InsertStatement, only credences already settled on this same statement
                // are collected. This method therefore re-links the credences it already holds and
                // never takes on unsettled ones.
                billingCredenceItem.IsStatement = "Y";
                billingCredenceItem.StatementID = obj.StatementID;

                // This runs before the transaction starts, while those credences are still flagged
                // settled. Once the release step inside the transaction clears the flags, this
                // same filter would no longer match them.
                List<BillingCredenceInfo> billingCredenceItemList = billingCredenceDA.GetBillingCredenceListByCondition(billingCredenceItem, wh, pubParasInfo);

                if (billingCredenceItemList != null && billingCredenceItemList.Count > 0)
                {
                    for (int j = 0; j < billingCredenceItemList.Count; j++)
                    {
                        StatementDetailInfo obj_StatementDetailInfo = new StatementDetailInfo();
                        obj_StatementDetailInfo.BillingCredenceID = billingCredenceItemList[j].BillingCredenceID;
                        obj_StatementDetailInfo.OrderID = billingCredenceItemList[j].DocID;
                        obj_StatementDetailInfo.OrderLineID = billingCredenceItemList[j].DocLineID;
                        obj_StatementDetailInfo.LineID = lineID;
                        obj_StatementDetailInfo.CreatedBy = obj.CreatedBy;
                        obj_StatementDetailInfo.CreatedDate = DateTime.Now;
                        obj_StatementDetailInfo.UpdatedBy = obj.CreatedBy;
                        obj_StatementDetailInfo.UpdatedDate = obj_StatementDetailInfo.CreatedDate;
                        obj_StatementDetailInfo.StatementID = obj.StatementID;
                        lineID += 10;
                        sumChargeByDetail += billingCredenceItemList[j].BillingAmount;
                        inputStatementDetails.Add(obj_StatementDetailInfo);
                    }

                }

                sumChargeByOrder += obj.StatementDetailInfos[i].Receivable;
            }

            // As in InsertStatement, an exact decimal mismatch between the collected credence
            // amounts and the submitted Receivable total raises F9200_006.
            if (sumChargeByDetail != sumChargeByOrder)
            {
                PublicMethod.GetInstance().ShowAlertMessage("F9200_006", pubParasInfo.UserLanguage);
            }

            //数据库操作开始
            DataBase database = new DataBase();
            DbConnection connection = database.connection;
            connection.Open();

            //开启事物
            DbTransaction tran = connection.BeginTransaction();
            // Holds the return value. It is filled only after the header update reports a changed
            // row, so a zero-row update commits but returns an empty string.
            string _id = string.Empty;

            try
            {
                // Here the check returning false raises F9200_001, while InsertStatement alerts
                // when it returns true. The call therefore reports whether the statement ID
                // already exists.
                if (!statementDA.CheckStatementIDUnique(database, tran, obj.StatementID, wh))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9200_001", pubParasInfo.UserLanguage, new List<string>() { obj.StatementID });

                }

                //更新结算明细和结算记录
                List<StatementDetailInfo> statementDetailList = statementDetailDA.GetStatementDetailByID(database, tran, obj.StatementID, wh, pubParasInfo);
                //需要存储单据号和费用类型
                if (statementDetailList != null && statementDetailList.Count > 0)
                {
                    // Loops over the detail lines stored in the database, not the submitted ones.
                    // Each one releases its credence before the re-link below.
                    for (int i = 0; i < statementDetailList.Count; i++)
                    {
                        BillingCredenceInfo billingCredenceInfo = new BillingCredenceInfo();
                        billingCredenceInfo.IsStatement = "N";
                        billingCredenceInfo.StatementID = "";
                        //更新结算记录
                        billingCredenceInfo.BillingCredenceID = statementDetailList[i].BillingCredenceID;
                        // Clears the settled flag and statement link on the credence behind this
                        // stored line.
                        billingCredenceDA.UpdateBillingCredenceByStatement(database, tran, billingCredenceInfo, dataBaseID);
                        //更新实时仓储表（用来判断是否结算哦）
                        billingCredenceInfo = billingCredenceDA.GetBillingCredenceByID(database, tran, statementDetailList[i].BillingCredenceID, wh, pubParasInfo);
                        // After release the credence is read back. Only the two types tied to
                        // daily inventory rows need the extra check below.
                        if(billingCredenceInfo!=null&&(billingCredenceInfo.CredenceType=="StorageCharges"||billingCredenceInfo.CredenceType=="InvCharges"))
                        {
                           
                            // Asks whether any credence for the same billing object, type,
                            // document and document type is still settled. Only when none remains
                            // (false) is the daily row for that day and owner reset to unsettled.
                            bool flag = billingCredenceDA.CheckBillingCredenceStatementByTypeAndID(database, tran, billingCredenceInfo.BillingObjectID, billingCredenceInfo.CredenceType, billingCredenceInfo.DocID, "Y", billingCredenceInfo.DocType, wh);
                            if (!flag)
                            {
                                BillingDailyInvInfo billingDailyInvInfoItem = new BillingDailyInvInfo();
                                billingDailyInvInfoItem.OwnerID = billingCredenceInfo.BillingObjectID;
                                billingDailyInvInfoItem.Days = billingCredenceInfo.DocID;
                                billingDailyInvInfoItem.IsStatement = "N";
                                billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                if (billingCredenceInfo.CredenceType == "StorageCharges")
                                {
                                    billingDailyInvInfoItem.IsStorageCharges = "Y";
                                }
                                else if (billingCredenceInfo.CredenceType == "InvCharges")
                                {
                                    billingDailyInvInfoItem.IsStorageCharges = "N";
                                }
                                billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                            }
                        }



                    }
                }
                // All old lines are deleted after their credences have been released. The new
                // lines are written from the list gathered before the transaction.
                statementDetailDA.DeleteStatementDetail(database, tran, obj.StatementID, wh);

                //---获得更新之前的数据---//
                StatementInfo oldDataObj = statementDA.GetStatementByID(database, tran, obj.StatementID, dataBaseID[0]);
                //---获得更新之前的数据---//
                obj.UpdatedBy = pubParasInfo.UserID;
                obj.UpdatedDate = DateTime.Now;
                //更新结算主表
                if (statementDA.UpdateStatement(database, tran, obj, dataBaseID[0]) > 0)
                {
                    // Each collected credence is re-inserted as a line and re-flagged with this
                    // statement, and its daily row is marked settled again, exactly as
                    // InsertStatement does.
                    for (int i = 0; i < inputStatementDetails.Count; i++)
                    {
                        //新增结算记录详细表
                        string billingCredenceID = inputStatementDetails[i].BillingCredenceID;
                        statementDetailDA.InsertStatementDetail(database, tran, inputStatementDetails[i], wh);
                        //更新费用控制表的状态和相应的费用ID
                        BillingCredenceInfo billingCredenceInfo = new BillingCredenceInfo();
                        billingCredenceInfo.IsStatement = "Y";
                        billingCredenceInfo.StatementID = obj.StatementID;
                        billingCredenceInfo.BillingCredenceID = billingCredenceID;
                        billingCredenceDA.UpdateBillingCredenceByStatement(database, tran, billingCredenceInfo, dataBaseID);
                        //更新实时仓储表（用来判断是否结算哦）
                        //****************************仓储费做结算时对应状态更新**2014-7-16**
                        billingCredenceInfo = billingCredenceDA.GetBillingCredenceByID(database, tran, billingCredenceID, wh, pubParasInfo);
                        if (billingCredenceInfo != null)
                        {
                            if (billingCredenceInfo.CredenceType == "StorageCharges")
                            {
                                BillingDailyInvInfo billingDailyInvInfoItem = billingDailyInvDA.GetBillingDailyInvByID(database, tran, billingCredenceInfo.DocID, billingCredenceInfo.BillingObjectID, "Y", wh);
                                if (billingDailyInvInfoItem != null)
                                {
                                    if (billingDailyInvInfoItem.IsStatement != "Y")
                                    {
                                        billingDailyInvInfoItem.OwnerID = billingCredenceInfo.BillingObjectID;
                                        billingDailyInvInfoItem.Days = billingCredenceInfo.DocID;
                                        billingDailyInvInfoItem.IsStatement = "Y";
                                        billingDailyInvInfoItem.IsStorageCharges = "Y";
                                        billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                        billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                                    }
                                }
                            }
                            else if (billingCredenceInfo.CredenceType == "InvCharges")
                            {
                                BillingDailyInvInfo billingDailyInvInfoItem = billingDailyInvDA.GetBillingDailyInvByID(database, tran, billingCredenceInfo.DocID, billingCredenceInfo.BillingObjectID, "N", wh);
                                if (billingDailyInvInfoItem != null)
                                {
                                    if (billingDailyInvInfoItem.IsStatement != "Y")
                                    {
                                        billingDailyInvInfoItem.OwnerID = billingCredenceInfo.BillingObjectID;
                                        billingDailyInvInfoItem.Days = billingCredenceInfo.DocID;
                                        billingDailyInvInfoItem.IsStatement = "Y";
                                        billingDailyInvInfoItem.IsStorageCharges = "N";
                                        billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                        billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                                    }
                                }
                            }
                        }
                        //****************************仓储费做结算时对应状态更新**2014-7-16**
                    }

                    // Set only on this success path, so the ID is returned only when the header
                    // update changed at least one row.
                    _id = obj.StatementID;
                    //---插入审计数据---//
                    AuditDataBLL obj_auditData = new AuditDataBLL();
                    obj_auditData.InsertAuditData<StatementInfo>(database, tran, oldDataObj, obj, WMS6.DataEntity.AuditAction.Update, pubParasInfo.UserID, "STATEMENT", dataBaseID[0]);
                    //------------------end------------------//
                }
                //提交事物
                tran.Commit();
                
            }
            catch (Exception ex)
            {
                //回滚事物
                tran.Rollback();

                //写异常信息
                CommonErrorHandler.ErrorHandler(ex, LogType.Exception);
            }
            finally
            {
                //关闭数据库
                connection.Close();
            }
            // Empty when the header update changed nothing or an exception caused a rollback.
            return _id;

        }

        /// <summary>
        /// Rewrites only the header, for example a new status, with the same existence check, audit
        /// and transaction handling as UpdateStatement. Detail lines, credences and daily inventory
        /// rows are left untouched.
        /// </summary>
        public string UpdateStatementStatus(StatementInfo obj)
        {
            string wh = dataBaseID[0];
            string id = string.Empty;
            //数据库操作开始
            DataBase database = new DataBase();
            DbConnection connection = database.connection;
            connection.Open();

            //开启事物
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                // The existence check matches UpdateStatement's: a false result raises F9200_001.
                if (!statementDA.CheckStatementIDUnique(database, tran, obj.StatementID, wh))
                {
                    PublicMethod.GetInstance().ShowAlertMessage("F9200_001", pubParasInfo.UserLanguage, new List<string>() { obj.StatementID });
                }

                //更新结算明细和结算记录
                //---获得更新之前的数据---//
                StatementInfo oldDataObj = statementDA.GetStatementByID(database, tran, obj.StatementID, dataBaseID[0]);
                //---获得更新之前的数据---//
                //更新结算主表
                obj.UpdatedBy = pubParasInfo.UserID;
                obj.UpdatedDate = DateTime.Now;
                // Whatever fields the caller's object holds are written to the header, so the
                // caller must send a full header, not only the changed status.
                if (statementDA.UpdateStatement(database, tran, obj, dataBaseID[0]) > 0)
                {
                    // The ID is returned only when a header row actually changed. Otherwise the
                    // transaction still commits and the method returns an empty string.
                    id = obj.StatementID;
                    //---插入审计数据---//
                    AuditDataBLL obj_auditData = new AuditDataBLL();
                    obj_auditData.InsertAuditData<StatementInfo>(database, tran, oldDataObj, obj, AuditAction.Update, pubParasInfo.UserID, "STATEMENT", dataBaseID[0]);
                    //------------------end------------------//
                }
                //提交事物
                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事物
                tran.Rollback();

                //写异常信息
                CommonErrorHandler.ErrorHandler(ex, LogType.Exception);
            }
            finally
            {
                //关闭数据库
                connection.Close();
            }
            return id;
        }

        #endregion 修改

        #region 删除

        /// <summary>
        /// Deletes several statements in one transaction. For each ID it snapshots the header for
        /// audit, releases the credences of its lines, resets daily inventory flags no longer
        /// covered and removes its lines. The headers are then deleted in one call. It returns the
        /// IDs joined by commas, or an empty string if nothing was deleted or an exception was
        /// caught.
        /// </summary>
        public string DeleteStatement(List<string> IDS)
        {
            string sIDS = string.Empty;

            DataBase database = new DataBase();
            DbConnection connection = database.connection;
            connection.Open();

            //开启事物
            DbTransaction tran = connection.BeginTransaction();

            // One failing ID rolls back every statement in the batch, so the batch is deleted in
            // full or not at all.
            try
            {
                //---获取删除前数据，插入审核表使用---//
                List<StatementInfo> lstAuditData = new List<StatementInfo>();
                StatementInfo StatementInfo = null;
                //---获取删除前数据，插入审核表使用---//

                foreach (string ID in IDS)
                {
                    //---获取删除前数据，插入审核表使用---//
                    StatementInfo = statementDA.GetStatementByID(database, tran, ID, dataBaseID[0]);
                    // One snapshot is added per ID in list order, even when the lookup returns
                    // null, so lstAuditData[i] lines up with IDS[i] in the audit loop below.
                    lstAuditData.Add(StatementInfo);
                    //---获取删除前数据，插入审核表使用---//

                    //删除明细前，需要先还原原来已被结算的记录
                    //到费用表中查询记录数据，把其中IsStatement字段改为N
                    List<StatementDetailInfo> statementDetailList = statementDetailDA.GetStatementDetailByID(database, tran, ID, dataBaseID[0], pubParasInfo);
                    // Credences are released before their lines are deleted, because the line rows
                    // are the only link back to the credence IDs.
                    if (statementDetailList != null && statementDetailList.Count > 0)
                    {
                        for (int i = 0; i < statementDetailList.Count; i++)
                        {
                            //更新结算记录
                            BillingCredenceInfo billingCredenceInfo = new BillingCredenceInfo();
                            billingCredenceInfo.IsStatement = "N";
                            billingCredenceInfo.StatementID = "";
                            billingCredenceInfo.BillingCredenceID = statementDetailList[i].BillingCredenceID;
                            // Clears the settled flag and statement link on the credence behind
                            // this line.
                            billingCredenceDA.UpdateBillingCredenceByStatement(database, tran, billingCredenceInfo, dataBaseID);
                            //更新实时仓储表
                            billingCredenceInfo = billingCredenceDA.GetBillingCredenceByID(database, tran, statementDetailList[i].BillingCredenceID, dataBaseID[0], pubParasInfo);
                            if (billingCredenceInfo != null)
                            {
                                if (billingCredenceInfo.CredenceType == "StorageCharges" || billingCredenceInfo.CredenceType == "InvCharges")
                                {
                                    // As in UpdateStatement, the daily row is reset only when no
                                    // other credence of the same object, type, document and
                                    // document type is still settled.
                                    bool flag = billingCredenceDA.CheckBillingCredenceStatementByTypeAndID(database, tran, billingCredenceInfo.BillingObjectID, billingCredenceInfo.CredenceType, billingCredenceInfo.DocID, "Y", billingCredenceInfo.DocType, dataBaseID[0]);
                                    if (!flag)
                                    {
                                        BillingDailyInvInfo billingDailyInvInfoItem = new BillingDailyInvInfo();
                                        billingDailyInvInfoItem.Days = billingCredenceInfo.DocID;
                                        billingDailyInvInfoItem.OwnerID = billingCredenceInfo.BillingObjectID;
                                        billingDailyInvInfoItem.IsStatement = "N";
                                        billingDailyInvInfoItem.UpdatedBy = pubParasInfo.UserID;
                                        if (billingCredenceInfo.CredenceType == "StorageCharges")
                                        {
                                            billingDailyInvInfoItem.IsStorageCharges = "Y";
                                        }
                                        else if (billingCredenceInfo.CredenceType == "InvCharges")
                                        {
                                            billingDailyInvInfoItem.IsStorageCharges = "N";
                                        }
                                        billingDailyInvDA.UpdateBillingDailyInv(database, tran, billingDailyInvInfoItem, dataBaseID);
                                    }
                                }
                            }
                        }
                    }
                    // Lines are deleted per statement inside the loop. Headers go in one batch
                    // call after all IDs have been handled.
                    statementDetailDA.DeleteStatementDetail(database, tran, ID, dataBaseID[0]);
                }
                //删除结算主表
                if (statementDA.DeleteStatement(database, tran, IDS, dataBaseID[0]) > 0)
                {
                    // Audits are written and IDs joined only when the batch delete reports rows,
                    // and every ID in the input list is included even if some of them matched no
                    // header.
                    for (int i = 0; i < IDS.Count; i++)
                    {
                        //---插入审计数据---//
                        AuditDataBLL obj_auditData = new AuditDataBLL();
                        // Each audit row carries the pre-delete snapshot as the old image and null
                        // as the new image.
                        obj_auditData.InsertAuditData<StatementInfo>(database, tran, lstAuditData[i], null, AuditAction.Delete, pubParasInfo.UserID, "STATEMENT", dataBaseID[0]);
                        //------------------end------------------//

                        sIDS = sIDS + IDS[i] + ",";
                    }

                }
                //提交事物
                tran.Commit();
            }
            catch (Exception ex)
            {
                //回滚事物
                tran.Rollback();

                //写异常信息
                CommonErrorHandler.ErrorHandler(ex, LogType.Exception);
            }
            finally
            {
                //关闭数据库
                connection.Close();
            }
            // Cuts the trailing comma. Deleting S1 and S2 builds "S1,S2," and returns "S1,S2"; an
            // empty string is returned as it is.
            return sIDS.Length > 0 ? sIDS.Substring(0, sIDS.Length - 1) : sIDS;
        }

        #endregion 删除
    }
}
