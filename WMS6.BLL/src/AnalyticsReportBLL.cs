/*
 * Turns report query entities into lists of SQL condition fragments. Each list goes to the
 * analytics data-access object together with a database id and the session parameters, and the DA
 * returns the report as a DataSet. A constructor resolves the warehouse text to a list of database
 * ids and, in the PubParasInfo form, also keeps the caller's session info; most report methods
 * then send the first id. Filter values are appended raw after a column name, so callers supply
 * the operator and the quoted operand, while date bounds are parsed and reformatted here. A few
 * methods also fill defaults into the entity, reshape the returned rows, or insert daily snapshot
 * rows before querying.
 */
using System;
using System.Data;
using System.Collections.Generic;
using WMS6.Common;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using WMS6.QueryEntity;


namespace WMS6.BLL
{
    /// <summary>
    /// Holds only two pieces of instance state, the resolved database ids and the session
    /// parameters, both fixed by the constructor. Every public method is a self-contained report
    /// call that builds its condition list afresh and returns whatever DataSet the analytics DA
    /// produces.
    /// </summary>
    public class AnalyticsReportBLL
    {
        
        /// <summary>
        /// Sets neither field, so dataBaseID stays null and any method that indexes dataBaseID[0]
        /// throws NullReferenceException before reaching the DA. Only the methods that take their
        /// warehouse id from the query entity avoid that read.
        /// </summary>
        public AnalyticsReportBLL() {}

        /// <summary>
        /// Maps the warehouse text to its database id list through the common-method DA. Null or
        /// empty input raises alert C002 without a lookup, and a lookup that yields null raises
        /// C001. This overload never assigns pubParasInfo, so it stays null and is passed as null
        /// to every DA call made through this instance.
        /// </summary>
        public AnalyticsReportBLL(string currentWH)
        { 
            if (!String.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                // Null from the lookup means no database ids were found for the warehouse text;
                // the alert is raised and no fallback id is assigned.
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
        /// Works like the string overload but shows alerts in the caller's UserLanguage and keeps
        /// the session info only when the ids resolve, so a failed lookup leaves both fields null.
        /// The argument itself must not be null: reading CurrentWH on a null reference throws
        /// before any alert.
        /// </summary>
        public AnalyticsReportBLL(PubParasInfo tempPubParasInfo)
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
                    this.pubParasInfo = new PubParasInfo();
                    // Keeps a reference to the caller's PubParasInfo rather than a copy, so the
                    // user id and language later passed to the DA reflect any change the caller
                    // makes to that object.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }
        /// <summary>
        /// Static readonly DA instances are created by the DataAccess factory once, when the type
        /// is initialised, and are shared by every AnalyticsReportBLL instance; each report method
        /// forwards to one method on analyticsReportDA.
        /// </summary>
        private static readonly IAnalyticsReportDA analyticsReportDA = DataAccess.CreateAnalyticsReportDA();
        private static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        /// <summary>
        /// commonMethod is read only in the constructors, to turn a warehouse into its database
        /// ids.
        /// </summary>
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        /// <summary>
        /// Written to only by GetInvLocVeldeZaRptDataSet, which inserts daily owner and vendor rows
        /// before querying.
        /// </summary>
        private static readonly IDailyInvLocVeldezaDA dailyInvLocVeldezaDA = DataAccess.CreateDailyInvLocVeldezaDA();
        /// <summary>
        /// Supplies configuration values to the contract-expiry and payable-invoice reports; when a
        /// setting is absent, each of them falls back to a literal value of its own.
        /// </summary>
        private static readonly IGlobalSettingDA globalSettingDA = DataAccess.CreateGlobalSettingDA();

        /// <summary>
        /// Database ids for the current warehouse; null until a constructor resolves them. Report
        /// methods send element 0 as the target database, so the list must hold at least one entry,
        /// while the daily inserts receive the whole list.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Session parameters passed unchanged to the DA; set only by the PubParasInfo constructor
        /// after a successful lookup. GetInvLocVeldeZaRptDataSet reads UserID from it when daily
        /// rows are requested, which throws NullReferenceException if it was never set.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        #region 收货明细表
        /// <summary>
        ///  收货明细表
        /// </summary>
        public DataSet GetReceiptDetailRptInfo(ReceiptDetailRptQueryEntity receiptDetailRptQueryEntity)
        {
            // Each non-empty entity field adds one condition made of a qualified column name
            // followed by the raw field text, so the text must already contain its comparison. A
            // RECEIPT_ID of = 'R1' gives RD.RECEIPT_ID = 'R1', and IN ('R1','R2') gives an IN
            // test. Null or empty fields add nothing, and if every field is empty the list goes to
            // the DA empty.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.RECEIPT_ID))
            {
                // The RD, R, IT and SKU qualifiers used in this method only resolve if the query
                // that receives the list names its sources the same way.
                conList.Add(" RD.RECEIPT_ID " + receiptDetailRptQueryEntity.RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.PO_ID))
            {
                conList.Add(" RD.PO_ID " + receiptDetailRptQueryEntity.PO_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.OWNER_ID))
            {
                conList.Add(" RD.OWNER_ID " + receiptDetailRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.EXTERN_RECEIPT_ID))
            {
                // The entity field EXTERN_RECEIPT_ID feeds the column EXTERNAL_RECEIPT_ID; the
                // entity and column names differ here.
                conList.Add(" R.EXTERNAL_RECEIPT_ID " + receiptDetailRptQueryEntity.EXTERN_RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.RECEIPT_TYPE))
            {
                conList.Add(" R.RECEIPT_TYPE " + receiptDetailRptQueryEntity.RECEIPT_TYPE);
            }
            // Emptiness is tested on the field's text form, so a field whose ToString result is
            // empty adds no lower bound.
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.STARTRECEIVED_DATE.ToString()))
            {
                // Convert.ToDateTime parses the text, throwing FormatException when it cannot, and
                // the value is written back as a quoted literal in year-month-day
                // hour:minute:second layout. The comparison is inclusive and keeps the input's
                // time of day, so a bare day means its midnight.
                conList.Add(" IT.TRANS_DATE >= '" + Convert.ToDateTime(receiptDetailRptQueryEntity.STARTRECEIVED_DATE).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.ENDRECEIVED_DATE.ToString()))
            {
                // Inclusive upper bound on the same IT.TRANS_DATE column. An end given as a bare
                // day stops at that day's midnight, so later transactions on that day are left
                // out.
                conList.Add(" IT.TRANS_DATE <= '" + Convert.ToDateTime(receiptDetailRptQueryEntity.ENDRECEIVED_DATE).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + receiptDetailRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.SKU_ID))
            {
                conList.Add(" RD.SKU_ID " + receiptDetailRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.DESCR))
            {
                conList.Add(" SKU.DESCR " + receiptDetailRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" IT.VENDOR_ID " + receiptDetailRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.RMA))
            {
                conList.Add(" R.RMA " + receiptDetailRptQueryEntity.RMA);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" IT.LOT_ATTR01 " + receiptDetailRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" IT.LOT_ATTR02 " + receiptDetailRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" IT.LOT_ATTR03 " + receiptDetailRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" IT.LOT_ATTR04 " + receiptDetailRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" IT.LOT_ATTR05 " + receiptDetailRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" IT.LOT_ATTR06 " + receiptDetailRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" IT.LOT_ATTR07 " + receiptDetailRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" IT.LOT_ATTR08 " + receiptDetailRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" IT.LOT_ATTR09 " + receiptDetailRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" IT.LOT_ATTR10 " + receiptDetailRptQueryEntity.LOT_ATTR10);
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.PRODUCE_DATE.ToString()))
            {
                // PRODUCE_DATE carries a whole condition template rather than a value: the marker
                // @ProduceDate@ is replaced by the column, so @ProduceDate@ >= 'x' becomes
                // IT.PRODUCE_DATE >= 'x'. String.Replace is ordinal and case-sensitive, so a
                // template whose marker differs in case or spelling is added unchanged.
                conList.Add(receiptDetailRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " IT.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.EXPIRY_DATE.ToString()))
            {
                // Same template scheme with the @ExpiryDate@ marker. Every occurrence of the
                // marker is replaced, so one template can hold both bounds, as in @ExpiryDate@ >=
                // 'a' AND @ExpiryDate@ <= 'b'.
                conList.Add(receiptDetailRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " IT.EXPIRY_DATE "));
            }
            if (!String.IsNullOrEmpty(receiptDetailRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" IT.EXTERNAL_LOT " + receiptDetailRptQueryEntity.EXTERNAL_LOT);
            }
            // Sends the list, the whole entity, the first database id and the session info.
            // Indexing dataBaseID[0] throws when no constructor resolved the ids, so in that case
            // the DA is never reached.
            return analyticsReportDA.GetReceiptDetailRptInfo(conList, receiptDetailRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region  发货进度报表
        /// <summary>
        ///  发货进度报表
        /// </summary>
        public DataSet GetShipmentOrderStatusRptInfo(ShipmentOrderStatusRptQueryEntity shipmentOrderStatusRptQueryEntity)
        {
            // Order-level filters qualified with Os, plus an actual-ship-date window. Unlike the
            // receipt detail report, the date fields are plain strings, so emptiness is tested on
            // them directly.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.ORDER_ID))
            {
                conList.Add(" Os.ORDER_ID " + shipmentOrderStatusRptQueryEntity.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.EXTERN_ORDER_ID))
            {
                conList.Add(" Os.EXTERN_ORDER_ID " + shipmentOrderStatusRptQueryEntity.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.OWNER_ID))
            {
                conList.Add(" Os.OWNER_ID " + shipmentOrderStatusRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.CONSIGNEE_ID))
            {
                conList.Add(" Os.CONSIGNEE_ID " + shipmentOrderStatusRptQueryEntity.CONSIGNEE_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.TYPE))
            {
                conList.Add(" Os.TYPE " + shipmentOrderStatusRptQueryEntity.TYPE);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.STATUS))
            {
                // STATUS is appended raw like every other filter, so the caller expresses several
                // statuses as an IN list in the field text.
                conList.Add(" Os.STATUS " + shipmentOrderStatusRptQueryEntity.STATUS);
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.StartTime))
            {
                // Both bounds are inclusive and keep any time of day. An end entered as a bare day
                // covers only up to that midnight, so later shipments on that day fall outside.
                conList.Add(" Os.ACTUAL_SHIP_DATE   >= '" + Convert.ToDateTime(shipmentOrderStatusRptQueryEntity.StartTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderStatusRptQueryEntity.EndTime))
            {
                conList.Add(" Os.ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentOrderStatusRptQueryEntity.EndTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            // The argument order here is list, entity, database id, session info. Several reports
            // further down pass the session info before the id, and each call must follow its own
            // DA signature.
            return analyticsReportDA.GetShipmentOrderStatusRptInfo(conList, shipmentOrderStatusRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region ASN明细表
        /// <summary>
        ///  ASN明细表
        /// </summary>
        public DataSet GetASNStatusRptInfo(ASNStatusRptQueryEntity asnStatusRptQueryEntity)
        {
            // Conditions here mostly use bare column names. Only OWNER_ID is qualified, as
            // TEMP.OWNER_ID, so the rest rely on the receiving query exposing those names without
            // a qualifier.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.RECEIPT_ID))
            {
                conList.Add(" RECEIPT_ID " + asnStatusRptQueryEntity.RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.PO_ID))
            {
                conList.Add(" PO_ID " + asnStatusRptQueryEntity.PO_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.OWNER_ID))
            {
                conList.Add(" TEMP.OWNER_ID " + asnStatusRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.DESCR))
            {
                conList.Add(" DESCR " + asnStatusRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" SKU_CLASS_ID " + asnStatusRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.EXTERN_RECEIPT_ID))
            {
                // EXTERN_RECEIPT_ID on the entity filters the EXTERNAL_RECEIPT_ID column.
                conList.Add(" EXTERNAL_RECEIPT_ID " + asnStatusRptQueryEntity.EXTERN_RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.RECEIPT_TYPE))
            {
                conList.Add(" RECEIPT_TYPE " + asnStatusRptQueryEntity.RECEIPT_TYPE);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.STARTRECEIVED_DATE))
            {
                // Receipt-date window on RECEIPT_DATE, inclusive at both ends and keeping the
                // input's time of day.
                conList.Add(" RECEIPT_DATE >= '" + Convert.ToDateTime(asnStatusRptQueryEntity.STARTRECEIVED_DATE).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.ENDRECEIVED_DATE))
            {
                conList.Add("  RECEIPT_DATE <= '" + Convert.ToDateTime(asnStatusRptQueryEntity.ENDRECEIVED_DATE).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" VENDOR_ID " + asnStatusRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(asnStatusRptQueryEntity.STATUS))
            {
                // The status filter is raw text too, so the caller can send = 'x' for one status
                // or an IN list for several.
                conList.Add(" STATUS " + asnStatusRptQueryEntity.STATUS);
            }

            // Returns the DA's DataSet unchanged; nothing in this method inspects or reshapes the
            // rows.
            return analyticsReportDA.GetASNStatusRptInfo(conList, asnStatusRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 客户订单出货明细表
        /// <summary>
        ///  客户订单出货明细表
        /// </summary>
        public DataSet GetShipmentOrderDetailRptInfo(ShipmentOrderDetailRptQueryEntity shipmentOrderDetailRptQuery)
        {
            // Filters use bare column names. The entity's TYPE filters ORDER_TYPE and SKUCLASS_ID
            // filters SKU_CLASS_ID, so entity and column names differ for those two.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.ORDER_ID))
            {
                conList.Add(" ORDER_ID " + shipmentOrderDetailRptQuery.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.EXTERN_ORDER_ID))
            {
                conList.Add(" EXTERN_ORDER_ID " + shipmentOrderDetailRptQuery.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.OWNER_ID))
            {
                conList.Add(" OWNER_ID " + shipmentOrderDetailRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.TYPE))
            {
                conList.Add(" ORDER_TYPE " + shipmentOrderDetailRptQuery.TYPE);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.StartDateTime))
            {
                // Ship-date window on ACTUAL_SHIP_DATE, inclusive, with the time of day kept as
                // entered.
                conList.Add(" ACTUAL_SHIP_DATE >= '" + Convert.ToDateTime(shipmentOrderDetailRptQuery.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.EndDateTime))
            {
                conList.Add(" ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentOrderDetailRptQuery.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.SKUCLASS_ID))
            {
                conList.Add(" SKU_CLASS_ID " + shipmentOrderDetailRptQuery.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.DESCR))
            {
                conList.Add(" DESCR " + shipmentOrderDetailRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.SKU_ID))
            {
                conList.Add(" SKU_ID " + shipmentOrderDetailRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.CONSIGNEE_ID))
            {
                conList.Add(" CONSIGNEE_ID " + shipmentOrderDetailRptQuery.CONSIGNEE_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR01))
            {
                conList.Add(" LOT_ATTR01 " + shipmentOrderDetailRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR02))
            {
                conList.Add(" LOT_ATTR02 " + shipmentOrderDetailRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR03))
            {
                conList.Add(" LOT_ATTR03 " + shipmentOrderDetailRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR04))
            {
                conList.Add(" LOT_ATTR04 " + shipmentOrderDetailRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR05))
            {
                conList.Add(" LOT_ATTR05 " + shipmentOrderDetailRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR06))
            {
                conList.Add(" LOT_ATTR06 " + shipmentOrderDetailRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR07))
            {
                conList.Add(" LOT_ATTR07 " + shipmentOrderDetailRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR08))
            {
                conList.Add(" LOT_ATTR08 " + shipmentOrderDetailRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR09))
            {
                conList.Add(" LOT_ATTR09 " + shipmentOrderDetailRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.LOT_ATTR10))
            {
                conList.Add(" LOT_ATTR10 " + shipmentOrderDetailRptQuery.LOT_ATTR10);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.WAVE_ID))
            {
                // WAVE_ID narrows the lines to one wave or, with an IN list in the text, to
                // several.
                conList.Add(" WAVE_ID " + shipmentOrderDetailRptQuery.WAVE_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.PRODUCE_DATE))
            {
                // Date templates work as in the receipt detail report, but the markers are
                // replaced by the bare PRODUCE_DATE and EXPIRY_DATE columns.
                conList.Add(shipmentOrderDetailRptQuery.PRODUCE_DATE.Replace("@ProduceDate@", " PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.EXPIRY_DATE))
            {
                conList.Add(shipmentOrderDetailRptQuery.EXPIRY_DATE.Replace("@ExpiryDate@", " EXPIRY_DATE "));
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.EXTERNAL_LOT))
            {
                conList.Add(" EXTERNAL_LOT " + shipmentOrderDetailRptQuery.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(shipmentOrderDetailRptQuery.VENDOR_ID))
            {
                conList.Add(" VENDOR_ID " + shipmentOrderDetailRptQuery.VENDOR_ID);
            }
            // Appended unconditionally after all optional filters. Every result row therefore has
            // OD_STATUS PartShipped or Shipped, and the list sent to the DA is never empty, even
            // with no user filters.
            conList.Add(" OD_STATUS  in ('PartShipped','Shipped')");
            // The entity travels with the list, so its fields that were not turned into conditions
            // here stay available to the DA.
            return analyticsReportDA.GetShipmentOrderDetailRptInfo(conList, shipmentOrderDetailRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 空储位地址明细表
        /// <summary>
        ///  空储位地址明细表
        /// </summary>
        public DataSet GetEmptyLocationRptInfo(EmptyLocationRptQueryEntity emptyLocationRptQuery)
        {
            // Six optional location filters on bare column names. None is required, and with none
            // set an empty list is sent.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.LOC))
            {
                conList.Add(" LOC " + emptyLocationRptQuery.LOC);
            }
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.ZONE_ID))
            {
                conList.Add(" ZONE_ID " + emptyLocationRptQuery.ZONE_ID);
            }
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.LOC_USAGE))
            {
                conList.Add(" LOC_USAGE " + emptyLocationRptQuery.LOC_USAGE);
            }
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.ABC))
            {
                conList.Add(" ABC " + emptyLocationRptQuery.ABC);
            }
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.STATUS))
            {
                // STATUS and LOC_FLAG take raw comparison text like the other fields.
                conList.Add(" STATUS " + emptyLocationRptQuery.STATUS);
            }
            if (!String.IsNullOrEmpty(emptyLocationRptQuery.LOC_FLAG))
            {
                conList.Add(" LOC_FLAG " + emptyLocationRptQuery.LOC_FLAG);
            }
            // Targets the first resolved database id, as most reports in this class do.
            return analyticsReportDA.GetEmptyLocationRptInfo(conList, emptyLocationRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 储位货主绑定报表
        /// <summary>
        ///  储位货主绑定报表
        /// </summary>
        public DataSet GetLocationRptInfo(LocationRptQueryEntity locationRptQuery)
        {
            // The same six location filters as the empty-location report, each qualified with LOC.
            // and sent to a different DA query.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(locationRptQuery.LOC))
            {
                // LOC is both the qualifier and the column name here, producing LOC.LOC.
                conList.Add(" LOC.LOC " + locationRptQuery.LOC);
            }
            if (!String.IsNullOrEmpty(locationRptQuery.ZONE_ID))
            {
                conList.Add(" LOC.ZONE_ID " + locationRptQuery.ZONE_ID);
            }
            if (!String.IsNullOrEmpty(locationRptQuery.LOC_USAGE))
            {
                conList.Add(" LOC.LOC_USAGE " + locationRptQuery.LOC_USAGE);
            }
            if (!String.IsNullOrEmpty(locationRptQuery.ABC))
            {
                conList.Add(" LOC.ABC " + locationRptQuery.ABC);
            }
            if (!String.IsNullOrEmpty(locationRptQuery.STATUS))
            {
                conList.Add(" LOC.STATUS " + locationRptQuery.STATUS);
            }
            if (!String.IsNullOrEmpty(locationRptQuery.LOC_FLAG))
            {
                conList.Add(" LOC.LOC_FLAG " + locationRptQuery.LOC_FLAG);
            }
            return analyticsReportDA.GetLocationRptInfo(conList, locationRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region  库存报表
        /// < summary >
        ///  库存报表
        /// </summary>
        public DataSet GetStockRptInfo(StockRptQueryEntity stockRptQuery)
        {
            // Current-stock filters on bare column names. The item and location filters come first
            // and the lot attributes follow.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(stockRptQuery.OWNER_ID))
            {
                conList.Add(" OWNER_ID " + stockRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.SKU_ID))
            {
                conList.Add(" SKU_ID " + stockRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.DESCR))
            {
                conList.Add(" DESCR " + stockRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.SKU_CLASS_ID))
            {
                conList.Add(" SKU_CLASS_ID " + stockRptQuery.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.VENDOR_ID))
            {
                conList.Add(" VENDOR_ID " + stockRptQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.EXTERNAL_LOT))
            {
                conList.Add(" EXTERNAL_LOT " + stockRptQuery.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT))
            {
                conList.Add(" LOT " + stockRptQuery.LOT);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOC_ID))
            {
                // The entity field is LOC_ID but the column is LOC.
                conList.Add(" LOC " + stockRptQuery.LOC_ID);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LPN_ID))
            {
                conList.Add(" LPN_ID " + stockRptQuery.LPN_ID);
            }

            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR01))
            {
                conList.Add(" LOT_ATTR01 " + stockRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR02))
            {
                conList.Add(" LOT_ATTR02" + stockRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR03))
            {
                conList.Add(" LOT_ATTR03" + stockRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR04))
            {
                conList.Add(" LOT_ATTR04" + stockRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR05))
            {
                conList.Add(" LOT_ATTR05" + stockRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR06))
            {
                conList.Add(" LOT_ATTR06" + stockRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR07))
            {
                conList.Add(" LOT_ATTR07" + stockRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR08))
            {
                conList.Add(" LOT_ATTR08" + stockRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR09))
            {
                conList.Add(" LOT_ATTR09" + stockRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.LOT_ATTR10))
            {
                conList.Add(" LOT_ATTR10" + stockRptQuery.LOT_ATTR10);
            }
            if (!String.IsNullOrEmpty(stockRptQuery.RECEIPT_DATE))
            {
                // The receipt date uses its own template marker, @ReceiptDate@, replaced by the
                // bare RECEIPT_DATE column. This report has no produce or expiry date filters.
                conList.Add(stockRptQuery.RECEIPT_DATE.Replace("@ReceiptDate@", " RECEIPT_DATE "));
            }




            // No quantity condition is added here, unlike the shelf-life and cross-warehouse
            // inventory reports.
            return analyticsReportDA.GetStockRptInfo(conList, stockRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 出入库报表
        /// < summary >
        ///  出入库报表
        /// </summary>
        public DataSet GetInOutStockRptInfo(InOutStockRptQueryEntity InOutStockRptQuery)
        {
            // Item filters use the s qualifier, while vendor, lot and date filters use la. No
            // transaction-date condition is built here; the entity is passed whole to the DA along
            // with the list.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(InOutStockRptQuery.OWNER_ID))
            {
                conList.Add(" s.OWNER_ID " + InOutStockRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.SKU_ID))
            {
                conList.Add(" s.SKU_ID " + InOutStockRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.SKUCLASS_ID))
            {
                conList.Add(" s.SKU_CLASS_ID " + InOutStockRptQuery.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.DESCR))
            {
                conList.Add(" s.DESCR " + InOutStockRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.VENDOR_ID))
            {
                conList.Add(" la.VENDOR_ID " + InOutStockRptQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR01))
            {
                conList.Add(" la.LOT_ATTR01 " + InOutStockRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR02))
            {
                conList.Add(" la.LOT_ATTR02" + InOutStockRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR03))
            {
                conList.Add(" la.LOT_ATTR03" + InOutStockRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR04))
            {
                conList.Add(" la.LOT_ATTR04" + InOutStockRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR05))
            {
                conList.Add(" la.LOT_ATTR05" + InOutStockRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR06))
            {
                conList.Add(" la.LOT_ATTR06" + InOutStockRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR07))
            {
                conList.Add(" la.LOT_ATTR07" + InOutStockRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR08))
            {
                conList.Add(" la.LOT_ATTR08" + InOutStockRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR09))
            {
                conList.Add(" la.LOT_ATTR09" + InOutStockRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.LOT_ATTR10))
            {
                conList.Add(" la.LOT_ATTR10" + InOutStockRptQuery.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(InOutStockRptQuery.PRODUCE_DATE))
            {
                // The template markers are replaced with the la-qualified produce and expiry
                // columns.
                conList.Add(InOutStockRptQuery.PRODUCE_DATE.Replace("@ProduceDate@", " la.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(InOutStockRptQuery.EXPIRY_DATE))
            {
                conList.Add(InOutStockRptQuery.EXPIRY_DATE.Replace("@ExpiryDate@", " la.EXPIRY_DATE "));
            }





            return analyticsReportDA.GetInOutStockRptInfo(conList, InOutStockRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 出入库流水明细表
        /// < summary >
        ///  出入库流水明细表
        /// </summary>
        public DataSet GetInOutStockRptDetailInfo(InOutStockRptDetailQueryEntity InOutStockRptDetailQuery)
        {
            // Movement-detail filters, all qualified with TEMP. Besides the item, lot and
            // date-template filters, it adds an inclusive transaction-date window.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.OWNER_ID))
            {
                conList.Add(" TEMP.OWNER_ID " + InOutStockRptDetailQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKU_ID))
            {
                conList.Add(" TEMP.SKU_ID " + InOutStockRptDetailQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKUCLASS_ID))
            {
                conList.Add(" TEMP.SKU_CLASS_ID " + InOutStockRptDetailQuery.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.STARTDATETIME))
            {
                // The bounds apply to TEMP.TransactionDate and keep the time of day entered; the
                // end includes only up to its exact instant.
                conList.Add(" TEMP.TransactionDate >= '" + Convert.ToDateTime(InOutStockRptDetailQuery.STARTDATETIME).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.ENDDATETIME))
            {
                conList.Add(" TEMP.TransactionDate <= '" + Convert.ToDateTime(InOutStockRptDetailQuery.ENDDATETIME).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR01))
            {
                conList.Add(" TEMP.LOT_ATTR01 " + InOutStockRptDetailQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR02))
            {
                conList.Add(" TEMP.LOT_ATTR02" + InOutStockRptDetailQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR03))
            {
                conList.Add(" TEMP.LOT_ATTR03" + InOutStockRptDetailQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR04))
            {
                conList.Add(" TEMP.LOT_ATTR04" + InOutStockRptDetailQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR05))
            {
                conList.Add(" TEMP.LOT_ATTR05" + InOutStockRptDetailQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR06))
            {
                conList.Add(" TEMP.LOT_ATTR06" + InOutStockRptDetailQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR07))
            {
                conList.Add(" TEMP.LOT_ATTR07" + InOutStockRptDetailQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR08))
            {
                conList.Add(" TEMP.LOT_ATTR08" + InOutStockRptDetailQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR09))
            {
                conList.Add(" TEMP.LOT_ATTR09" + InOutStockRptDetailQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.LOT_ATTR10))
            {
                conList.Add(" TEMP.LOT_ATTR10" + InOutStockRptDetailQuery.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.PRODUCE_DATE))
            {
                // The produce and expiry templates resolve to TEMP columns.
                conList.Add(InOutStockRptDetailQuery.PRODUCE_DATE.Replace("@ProduceDate@", " TEMP.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.EXPIRY_DATE))
            {
                conList.Add(InOutStockRptDetailQuery.EXPIRY_DATE.Replace("@ExpiryDate@", " TEMP.EXPIRY_DATE "));
            }

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.RECEIPT_ID))
            {
                // RECEIPT_ID and VENDOR_ID filter the TEMP columns of the same names.
                conList.Add(" TEMP.RECEIPT_ID" + InOutStockRptDetailQuery.RECEIPT_ID);
            }

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.VENDOR_ID))
            {
                conList.Add(" TEMP.VENDOR_ID" + InOutStockRptDetailQuery.VENDOR_ID);
            }

            return analyticsReportDA.GetInOutStockRptDetailInfo(conList, InOutStockRptDetailQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 效期明细报表
        /// < summary >
        ///  效期明细报表
        /// </summary>
        public DataSet GetShelflifeRptInfo(ShelflifeRptQueryEntity ShelflifeRptQuery)
        {
            // Shelf-life filters on TEMP columns, plus an expiry-horizon test and a fixed
            // positive-quantity condition.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.OWNER_ID))
            {
                conList.Add(" TEMP.OWNER_ID " + ShelflifeRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.SKU_CLASS_ID))
            {
                conList.Add(" TEMP.SKU_CLASS_ID " + ShelflifeRptQuery.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.DESCR))
            {
                // DESCR on the entity maps to the SKU_DESCR column.
                conList.Add(" TEMP.SKU_DESCR " + ShelflifeRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.SKU_ID))
            {
                conList.Add(" TEMP.SKU_ID " + ShelflifeRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.VENDOR_ID))
            {
                conList.Add(" TEMP.VENDOR_ID " + ShelflifeRptQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.EXPECT_EXPIRY_DAYS))
            {
                // Keeps rows whose expiry date is at most N days after the database server's
                // current date, where N is the entity field parsed as an integer. With 30, an item
                // expiring in 12 days gives DATEDIFF 12 and is kept. One already past expiry gives
                // a negative value and is kept too. One 45 days out is dropped. Non-numeric text
                // makes Convert.ToInt32 throw FormatException.
                conList.Add(" DATEDIFF(DAY, GETDATE(), TEMP.EXPIRY_DATE) <= " + Convert.ToInt32(ShelflifeRptQuery.EXPECT_EXPIRY_DAYS).ToString());
            }

            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR01))
            {
                conList.Add(" TEMP.LOT_ATTR01 " + ShelflifeRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR02))
            {
                conList.Add(" TEMP.LOT_ATTR02" + ShelflifeRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR03))
            {
                conList.Add(" TEMP.LOT_ATTR03" + ShelflifeRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR04))
            {
                conList.Add(" TEMP.LOT_ATTR04" + ShelflifeRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR05))
            {
                conList.Add(" TEMP.LOT_ATTR05" + ShelflifeRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR06))
            {
                conList.Add(" TEMP.LOT_ATTR06" + ShelflifeRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR07))
            {
                conList.Add(" TEMP.LOT_ATTR07" + ShelflifeRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR08))
            {
                conList.Add(" TEMP.LOT_ATTR08" + ShelflifeRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR09))
            {
                conList.Add(" TEMP.LOT_ATTR09" + ShelflifeRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.LOT_ATTR10))
            {
                conList.Add(" TEMP.LOT_ATTR10" + ShelflifeRptQuery.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(ShelflifeRptQuery.PRODUCE_DATE))
            {
                // The date templates resolve to TEMP.PRODUCE_DATE and TEMP.EXPIRY_DATE.
                conList.Add(ShelflifeRptQuery.PRODUCE_DATE.Replace("@ProduceDate@", " TEMP.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(ShelflifeRptQuery.EXPIRY_DATE))
            {
                conList.Add(ShelflifeRptQuery.EXPIRY_DATE.Replace("@ExpiryDate@", " TEMP.EXPIRY_DATE "));
            }

            if (!String.IsNullOrEmpty(ShelflifeRptQuery.EXTERNAL_LOT))
            {
                conList.Add(" TEMP.EXTERNAL_LOT" + ShelflifeRptQuery.EXTERNAL_LOT);
            }
            // Always added and unqualified, so rows with zero or negative QTY never appear,
            // whatever filters were chosen.
            conList.Add(" QTY > 0");
            return analyticsReportDA.GetShelflifeRptInfo(conList, ShelflifeRptQuery, dataBaseID[0], pubParasInfo);

        }
        #endregion

        #region  拣货明细表
        /// < summary >
        ///  拣货明细表
        /// </summary>
        public DataSet GetPickingRptInfo(PickingRptQueryEntity PickingRptQuery)
        {
            // Picking filters span several qualifiers: ORDERS for the order fields, WD for the
            // wave, PD for owner, item, LPN and status, SKU for class and description, TD for the
            // release-date window and LA for lot data.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(PickingRptQuery.ORDER_ID))
            {
                conList.Add(" ORDERS.ORDER_ID " + PickingRptQuery.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.EXTERN_ORDER_ID))
            {
                conList.Add(" ORDERS.EXTERN_ORDER_ID " + PickingRptQuery.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.REFERENCE_NUM))
            {
                conList.Add(" ORDERS.REFERENCE_NUM " + PickingRptQuery.REFERENCE_NUM);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.WaveID))
            {
                conList.Add(" WD.WAVE_ID " + PickingRptQuery.WaveID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.OWNER_ID))
            {
                conList.Add(" PD.OWNER_ID " + PickingRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.SKU_CLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + PickingRptQuery.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.SKU_ID))
            {
                conList.Add(" PD.SKU_ID " + PickingRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.SKU_DESCR))
            {
                conList.Add(" SKU.DESCR " + PickingRptQuery.SKU_DESCR);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.CUSTOMER_ID))
            {
                // CUSTOMER_ID filters the order's CONSIGNEE_ID column.
                conList.Add(" ORDERS.CONSIGNEE_ID " + PickingRptQuery.CUSTOMER_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.StartDateTime))
            {
                // The window bounds TD.RELEASE_DATE, inclusive, with times kept as entered.
                conList.Add(" TD.RELEASE_DATE   >= '" + Convert.ToDateTime(PickingRptQuery.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.EndDateTime))
            {
                conList.Add(" TD.RELEASE_DATE <= '" + Convert.ToDateTime(PickingRptQuery.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }


            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + PickingRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + PickingRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + PickingRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + PickingRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + PickingRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + PickingRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + PickingRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + PickingRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + PickingRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + PickingRptQuery.LOT_ATTR10);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID" + PickingRptQuery.VENDOR_ID);
            }

            if (!String.IsNullOrEmpty(PickingRptQuery.PRODUCE_DATE))
            {
                // The produce and expiry templates resolve to LA columns.
                conList.Add(PickingRptQuery.PRODUCE_DATE.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.EXPIRY_DATE))
            {
                conList.Add(PickingRptQuery.EXPIRY_DATE.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }

            if (!String.IsNullOrEmpty(PickingRptQuery.EXTERNAL_LOT))
            {
                conList.Add(" LA.EXTERNAL_LOT" + PickingRptQuery.EXTERNAL_LOT);
            }

            if (!String.IsNullOrEmpty(PickingRptQuery.LPN_ID))
            {
                conList.Add(" PD.LPN_ID" + PickingRptQuery.LPN_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID " + PickingRptQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(PickingRptQuery.Status))
            {
                conList.Add(" PD.STATUS " + PickingRptQuery.Status);
            }
            // Forwards to the DA method GetPickPickingRptInfo.
            return analyticsReportDA.GetPickPickingRptInfo(conList, PickingRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 收货报表
        /// < summary >
        ///  收货报表
        /// </summary>
        public DataSet GetReceiptRptInfo(ReceiptRptQueryEntity ReceiptRptQuery)
        {
            // Receipt filters on bare columns. The entity's Descr field filters SKU_DESCR, and the
            // date window bounds RECEIPT_DATE.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(ReceiptRptQuery.RECEIPT_ID))
            {
                conList.Add(" RECEIPT_ID " + ReceiptRptQuery.RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.EXTERNAL_RECEIPT_ID))
            {
                conList.Add(" EXTERNAL_RECEIPT_ID " + ReceiptRptQuery.EXTERNAL_RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.PO_ID))
            {
                conList.Add(" PO_ID " + ReceiptRptQuery.PO_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.OWNER_ID))
            {
                conList.Add(" OWNER_ID " + ReceiptRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.RECEIPT_TYPE))
            {
                conList.Add(" RECEIPT_TYPE " + ReceiptRptQuery.RECEIPT_TYPE);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.StartDateTime))
            {
                // Inclusive receipt-date bounds, keeping the time of day entered.
                conList.Add(" RECEIPT_DATE >= '" + Convert.ToDateTime(ReceiptRptQuery.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.EndDateTime))
            {
                conList.Add(" RECEIPT_DATE <= '" + Convert.ToDateTime(ReceiptRptQuery.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.SKU_CLASS_ID))
            {
                conList.Add(" SKU_CLASS_ID " + ReceiptRptQuery.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.SKU_ID))
            {
                conList.Add(" SKU_ID " + ReceiptRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.Descr))
            {
                conList.Add(" SKU_DESCR " + ReceiptRptQuery.Descr);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.VENDOR_ID))
            {
                conList.Add(" VENDOR_ID " + ReceiptRptQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(ReceiptRptQuery.RMA))
            {
                conList.Add(" RMA " + ReceiptRptQuery.RMA);
            }


            return analyticsReportDA.GetReceiptRptInfo(conList, ReceiptRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 订单出库报表
        /// <summary>
        ///  订单出库报表
        /// </summary> 
        public DataSet GetShipmentOrderRptInfo(ShipmentOrderRptQueryEntity shipmentOrderRptQuery)
        {
            // Order-line filters on OD, O, SKU and LA, with the actual-ship-date window stretched
            // to whole days.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.ORDER_ID))
            {
                conList.Add(" OD.ORDER_ID " + shipmentOrderRptQuery.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EXTERN_ORDER_ID))
            {
                conList.Add(" O.EXTERN_ORDER_ID " + shipmentOrderRptQuery.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EXTERNAL_ORDER_ID2))
            {
                conList.Add(" O.EXTERNAL_ORDER_ID2 " + shipmentOrderRptQuery.EXTERNAL_ORDER_ID2);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.OWNER_ID))
            {
                conList.Add(" OD.OWNER_ID " + shipmentOrderRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.SKU_ID))
            {
                conList.Add(" SKU.SKU_ID " + shipmentOrderRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.SKUCLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + shipmentOrderRptQuery.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.TYPE))
            {
                conList.Add(" O.TYPE " + shipmentOrderRptQuery.TYPE);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.StartDateTime))
            {
                // Only the day part of each input is kept: the start becomes that day at 00:00:00
                // and the end becomes that day at 23:59:59. So entering the same day at 14:30 for
                // both bounds selects every shipment stamped on that day.
                conList.Add(" O.ACTUAL_SHIP_DATE >= '" + Convert.ToDateTime(shipmentOrderRptQuery.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EndDateTime))
            {
                conList.Add(" O.ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentOrderRptQuery.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.DESCR))
            {
                conList.Add(" SKU.DESCR " + shipmentOrderRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.CONSIGNEE_ID))
            {
                conList.Add(" O.CONSIGNEE_ID " + shipmentOrderRptQuery.CONSIGNEE_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + shipmentOrderRptQuery.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02 " + shipmentOrderRptQuery.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03 " + shipmentOrderRptQuery.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04 " + shipmentOrderRptQuery.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05 " + shipmentOrderRptQuery.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06 " + shipmentOrderRptQuery.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07 " + shipmentOrderRptQuery.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08 " + shipmentOrderRptQuery.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09 " + shipmentOrderRptQuery.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10 " + shipmentOrderRptQuery.LOT_ATTR10);
            }
           

            // Lot-attribute filters are built here but not in the statistics variant that shares
            // this entity type.
            return analyticsReportDA.GetShipmentOrderRptInfo(conList, shipmentOrderRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion



        #region 订单出库报表(汇总)
        /// <summary>
        ///  订单出库报表
        /// </summary> 
        public DataSet GetShipmentOrderRptStatistics(ShipmentOrderRptQueryEntity shipmentOrderRptQuery)
        {
            // The same order, item, date and consignee filters as GetShipmentOrderRptInfo on the
            // same entity type, without the lot-attribute conditions, and sent to the statistics
            // query.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.ORDER_ID))
            {
                conList.Add(" OD.ORDER_ID " + shipmentOrderRptQuery.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EXTERN_ORDER_ID))
            {
                conList.Add(" O.EXTERN_ORDER_ID " + shipmentOrderRptQuery.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EXTERNAL_ORDER_ID2))
            {
                conList.Add(" O.EXTERNAL_ORDER_ID2 " + shipmentOrderRptQuery.EXTERNAL_ORDER_ID2);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.OWNER_ID))
            {
                conList.Add(" OD.OWNER_ID " + shipmentOrderRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.SKU_ID))
            {
                conList.Add(" SKU.SKU_ID " + shipmentOrderRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.SKUCLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + shipmentOrderRptQuery.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.TYPE))
            {
                conList.Add(" O.TYPE " + shipmentOrderRptQuery.TYPE);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.StartDateTime))
            {
                // The whole-day widening matches the detail variant, so both reports cover the
                // same shipments for the same input dates.
                conList.Add(" O.ACTUAL_SHIP_DATE >= '" + Convert.ToDateTime(shipmentOrderRptQuery.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.EndDateTime))
            {
                conList.Add(" O.ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentOrderRptQuery.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.DESCR))
            {
                conList.Add(" SKU.DESCR " + shipmentOrderRptQuery.DESCR);
            }
            if (!String.IsNullOrEmpty(shipmentOrderRptQuery.CONSIGNEE_ID))
            {
                conList.Add(" O.CONSIGNEE_ID " + shipmentOrderRptQuery.CONSIGNEE_ID);
            }
            return analyticsReportDA.GetShipmentOrderRptStatistics(conList, shipmentOrderRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 跨仓全局库存报表
        /// <summary>
        ///  跨仓全局库存报表
        /// </summary> 
        public DataSet GetGlobalInventoryRptDataSet(GlobalInventoryRptQueryEntity globalInventoryRptQueryEntity)
        {
            // Filters qualified with A for item and owner ids, B for description and class, and C
            // for external lot and vendor.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.SKU_ID))
            {
                conList.Add(" A.SKU_ID " + globalInventoryRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.DESCR))
            {
                conList.Add(" B.DESCR " + globalInventoryRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.SKU_CLASS_ID ))
            {
                conList.Add(" B.SKU_CLASS_ID " + globalInventoryRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" C.EXTERNAL_LOT " + globalInventoryRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" C.EXTERNAL_LOT " + globalInventoryRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.OWNER_ID ))
            {
                conList.Add(" A.OWNER_ID " + globalInventoryRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" C.VENDOR_ID " + globalInventoryRptQueryEntity.VENDOR_ID);
            }
            // Uses the entity's WhID rather than dataBaseID. The caller therefore picks the
            // database per request, and this call does not depend on the constructor having
            // resolved a warehouse.
            return analyticsReportDA.GetGlobalInventoryRptDataSet(conList, globalInventoryRptQueryEntity, globalInventoryRptQueryEntity.WhID, pubParasInfo);
        }
        #endregion

        #region 全局库存跨仓 报表
        /// <summary>
        ///  全局库存跨仓报表
        /// </summary> 
        public DataSet GlobalInventoryWithWHRptDataSet(GlobalInventoryWithWHRptQueryEntity globalInventoryWithWHRptQueryEntity)
        {
            // Filters qualified with A, B and E; the entity field EXTENAL_LOT feeds
            // E.EXTERNAL_LOT.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.SKU_ID))
            {
                conList.Add(" A.SKU_ID " + globalInventoryWithWHRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.OWNER_ID))
            {
                conList.Add(" A.OWNER_ID " + globalInventoryWithWHRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" B.SKU_CLASS_ID " + globalInventoryWithWHRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" E.VENDOR_ID " + globalInventoryWithWHRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" E.VENDOR_ID " + globalInventoryWithWHRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(globalInventoryWithWHRptQueryEntity.EXTENAL_LOT))
            {
                conList.Add(" E.EXTERNAL_LOT " + globalInventoryWithWHRptQueryEntity.EXTENAL_LOT);
            }  
            // Always added, so only rows with A.QTY above zero come back.
            conList.Add(" A.QTY >0 ");
            // As in the single-entity global report, the database id comes from the entity's WhID.
            return analyticsReportDA.GlobalInventoryWithWHRptDataSet(conList, globalInventoryWithWHRptQueryEntity, globalInventoryWithWHRptQueryEntity.WhID, pubParasInfo);
        }
        #endregion

        #region 安全库存报表
        /// <summary>
        ///  安全库存报表
        /// </summary>
        public DataSet GetSafeInventoryRptInfo(SafeInventoryRptQueryEntity safeInventoryRptQuery)
        {
            // Four optional filters: owner, item and class on A, and vendor on LA.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(safeInventoryRptQuery.OWNER_ID))
            {
                conList.Add(" A.OWNER_ID " + safeInventoryRptQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(safeInventoryRptQuery.SKU_ID))
            {
                conList.Add("  A.SKU_ID " + safeInventoryRptQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(safeInventoryRptQuery.SKU_CLASS_ID))
            {
                conList.Add(" A.SKU_CLASS_ID " + safeInventoryRptQuery.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(safeInventoryRptQuery.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID " + safeInventoryRptQuery.VENDOR_ID);
            }
            return analyticsReportDA.GetSafeInventoryRptInfo(conList, safeInventoryRptQuery, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 盘点明细报表
        /// <summary>
        ///  盘点明细报表
        /// </summary>
        public DataSet GetPhysicalCountReportList(PhysicalCountRptQueryEntity physicalCountRptQueryEntity)
        {
            // Count-sheet filters on A, B, D and L, followed by one of two quantity conditions
            // chosen by ShowLoc.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.OwnerID))
            {
                conList.Add(" A.OWNER_ID " + physicalCountRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.SkuID))
            {
                conList.Add("  A.SKU_ID " + physicalCountRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.SkuClassID))
            {
                conList.Add(" B.SKU_CLASS_ID " + physicalCountRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.SkuDescr))
            {
                conList.Add(" B.DESCR " + physicalCountRptQueryEntity.SkuDescr);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.ExternalLot))
            {
                conList.Add(" D.EXTERNAL_LOT " + physicalCountRptQueryEntity.ExternalLot);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.VendorID))
            {
                conList.Add(" D.VENDOR_ID " + physicalCountRptQueryEntity.VendorID);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.Lot))
            {
                conList.Add(" D.LOT " + physicalCountRptQueryEntity.Lot);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.LPN))
            {
                conList.Add(" A.LPN_ID " + physicalCountRptQueryEntity.LPN);
            }
            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.StartLoc))
            {
                // StartLoc filters L.Loc with raw comparison text. There is no end-location field
                // here, so a range would be written entirely in the StartLoc text, for example as
                // a BETWEEN clause.
                conList.Add(" L.Loc " + physicalCountRptQueryEntity.StartLoc);
            }

            if (!String.IsNullOrEmpty(physicalCountRptQueryEntity.ZoneID))
            {
                conList.Add(" L.ZONE_ID " + physicalCountRptQueryEntity.ZoneID);
            }
            // The test is an exact, case-sensitive string match. Only N takes the first branch,
            // while null, empty, n or any other value take the second.
            if (physicalCountRptQueryEntity.ShowLoc == "N")
            {
                // With N, rows need a non-null SKU and a positive quantity.
                conList.Add(" A.SKU_ID IS NOT NULL AND  A.QTY>0 ");
            }
            else
            {
                // Otherwise, rows with a positive or NULL quantity are kept, so entries without a
                // quantity value also appear. The parentheses keep the OR as one unit whatever
                // joins the list entries.
                conList.Add("  ( A.QTY>0  OR A.QTY IS NULL )");
            }            
            return analyticsReportDA.GetPhysicalCountReportList(conList, physicalCountRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 盘点差异报表
        /// <summary>
        ///  盘点差异报表
        /// </summary>
        public DataSet GetDiffCountReportList(DiffCountRptQueryEntity diffCountRptQueryEntity)
        {
            // Difference-report filters on ILLL, S, LA and L, plus a fixed positive-quantity
            // condition on ILLL.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.OwnerID))
            {
                conList.Add(" ILLL.OWNER_ID " + diffCountRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.SkuID))
            {
                conList.Add(" ILLL.SKU_ID " + diffCountRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.SkuClassID))
            {
                conList.Add(" S.SKU_CLASS_ID " + diffCountRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.StartLoc))
            {
                // StartLoc filters ILLL.LOC directly.
                conList.Add(" ILLL.LOC " + diffCountRptQueryEntity.StartLoc);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.SkuDescr))
            {
                conList.Add(" S.DESCR " + diffCountRptQueryEntity.SkuDescr);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.ExternalLot))
            {
                conList.Add(" LA.EXTERNAL_LOT " + diffCountRptQueryEntity.ExternalLot);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.VendorID))
            {
                conList.Add(" LA.VENDOR_ID " + diffCountRptQueryEntity.VendorID);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.Lot))
            {
                conList.Add(" LA.LOT " + diffCountRptQueryEntity.Lot);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.LPN))
            {
                conList.Add(" ILLL.LPN_ID " + diffCountRptQueryEntity.LPN);
            }
            if (!String.IsNullOrEmpty(diffCountRptQueryEntity.ZoneID))
            {
                conList.Add(" L.ZONE_ID  " + diffCountRptQueryEntity.ZoneID);
            }
            // Always appended, so only rows with ILLL.QTY above zero are included.
            conList.Add(" ILLL.QTY > 0  ");
            return analyticsReportDA.GetDiffCountReportList(conList, diffCountRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 财务类别报表
        /// <summary>
        ///  财务类报表
        /// </summary>
        public DataSet GetFinanceSalesDetailRptDataSet(FinanceSalesDetailRptQueryEntiry financeSalesDetailRptQueryEntiry)
        {
            // Sales filters on OD and [OR], with an inclusive actual-ship-date window on OD.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(financeSalesDetailRptQueryEntiry.OwnerID))
            {
                conList.Add(" OD.OWNER_ID " + financeSalesDetailRptQueryEntiry.OwnerID);
            }
            if (!String.IsNullOrEmpty(financeSalesDetailRptQueryEntiry.CustomerID))
            {
                // OR is an SQL keyword, so the qualifier is written in brackets to be read as a
                // name.
                conList.Add(" [OR].CONSIGNEE_ID " + financeSalesDetailRptQueryEntiry.CustomerID);
            }
            if (!String.IsNullOrEmpty(financeSalesDetailRptQueryEntiry.SkuID))
            {
                conList.Add(" OD.SKU_ID " + financeSalesDetailRptQueryEntiry.SkuID);
            }

            if (!String.IsNullOrEmpty(financeSalesDetailRptQueryEntiry.StartDatetime))
            {
                // The bounds keep the entered time of day and are both inclusive.
                conList.Add(" [OD].ACTUAL_SHIP_DATE   >= '" + Convert.ToDateTime(financeSalesDetailRptQueryEntiry.StartDatetime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(financeSalesDetailRptQueryEntiry.EndDatetime))
            {
                conList.Add(" [OD].ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(financeSalesDetailRptQueryEntiry.EndDatetime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            return analyticsReportDA.GetFinanceSalesDetailRptDataSet(conList, financeSalesDetailRptQueryEntiry, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 财务类别报表(日期显示)
        /// <summary>
        ///  财务类报表
        /// </summary>
        public DataSet GetFinanceSalesDetailByDateRptDataSet(FinanceSalesDetailRptQueryEntiry financeSalesDetailRptQueryEntiry)
        {            
            // Builds no conditions at all. Only the entity, the database id and the session info
            // are sent, so this variant's selection depends entirely on the entity's fields.
            return analyticsReportDA.GetFinanceSalesDetailByDateRptDataSet(financeSalesDetailRptQueryEntiry, dataBaseID[0], pubParasInfo);
        }
        #endregion
        #region 财务收发存报表
        /// <summary>
        ///  财务类报表
        /// </summary>
        public DataSet GetFinanceInOutStockDetailRptDataSet(FinanceInOutStockDetailRptQueryEntity financeInOutStockDetailRptQueryEntity)
        {
            // Finance in/out filters on IL, SC and LA; no date condition is built here.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.OwnerID))
            {
                // IL qualifies owner and item, SC the item class, and LA the vendor and lot
                // attributes.
                conList.Add(" IL.OWNER_ID " + financeInOutStockDetailRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.SkuID))
            {
                conList.Add(" IL.SKU_ID " + financeInOutStockDetailRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.SkuClassID))
            {
                conList.Add(" SC.SKU_CLASS_ID " + financeInOutStockDetailRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.VendorID))
            {
                conList.Add(" LA.VENDOR_ID " + financeInOutStockDetailRptQueryEntity.VendorID);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(financeInOutStockDetailRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10 " + financeInOutStockDetailRptQueryEntity.LOT_ATTR10);
            }
            return analyticsReportDA.GetFinanceInOutStockDetailRptDataSet(conList, financeInOutStockDetailRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 出入库结余表
        /// < summary >
        ///  出入库结余表
        /// </summary>
        public DataSet GetInOutBlanaceRptDataSet(InOutBlanaceRptQueryEntity inOutBlanaceRptQueryEntity)
        {
            // The same IL, SC and LA filters as the finance in/out report, plus LA.EXTERNAL_LOT,
            // on its own entity type.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.OwnerID))
            {
                conList.Add(" IL.OWNER_ID " + inOutBlanaceRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.SkuID))
            {
                conList.Add(" IL.SKU_ID " + inOutBlanaceRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.SkuClassID))
            {
                conList.Add(" SC.SKU_CLASS_ID " + inOutBlanaceRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.VendorID))
            {
                conList.Add(" LA.VENDOR_ID " + inOutBlanaceRptQueryEntity.VendorID);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + inOutBlanaceRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02 " + inOutBlanaceRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03 " + inOutBlanaceRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04 " + inOutBlanaceRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05 " + inOutBlanaceRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06 " + inOutBlanaceRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07 " + inOutBlanaceRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08 " + inOutBlanaceRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09 " + inOutBlanaceRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10 " + inOutBlanaceRptQueryEntity.LOT_ATTR10);
            }
            if (!String.IsNullOrEmpty(inOutBlanaceRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" LA.EXTERNAL_LOT " + inOutBlanaceRptQueryEntity.EXTERNAL_LOT);
            }

            return analyticsReportDA.GetInOutBlanaceRptDataSet(conList, inOutBlanaceRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 操作日志报表
        /// <summary>
        ///  操作日志报表
        /// </summary>
        public DataSet GetOperationLogDataSet(OperationLogQueryEntity operationLogQueryEntity)
        {
            // Log filters on A: user, a start-date template, an end-date template and the
            // operation description.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(operationLogQueryEntity.UserID))
            {
                conList.Add(" A.USER_ID " + operationLogQueryEntity.UserID);
            }
            if (!String.IsNullOrEmpty(operationLogQueryEntity.StartDatetime))
            {
                // Both date templates are replaced by A.LOG_DATE, each through its own marker:
                // @StartDateTime@ in the start text and @EndDateTime@ in the end text. So a start
                // of @StartDateTime@ >= 'x' becomes A.LOG_DATE >= 'x'.
                conList.Add(operationLogQueryEntity.StartDatetime.Replace("@StartDateTime@", " A.LOG_DATE "));
            }
            if (!String.IsNullOrEmpty(operationLogQueryEntity.EndDatetime))
            {
                conList.Add(operationLogQueryEntity.EndDatetime.Replace("@EndDateTime@", " A.LOG_DATE "));
            }
            if (!String.IsNullOrEmpty(operationLogQueryEntity.Descr))
            {
                conList.Add(" A.OPERATION_DESCR " + operationLogQueryEntity.Descr);
            }
            // The database id comes from the entity's WhID, not from the constructor.
            return analyticsReportDA.GetOperationLogDataSet(conList, operationLogQueryEntity, operationLogQueryEntity.WhID, pubParasInfo);
        }
        #endregion

        #region 货主转换报表
        /// <summary>
        ///  货主转换报表
        /// </summary> 
        public DataSet GetOwnerTransferRptDataSet(OwnerTransferRptQueryEntity ownerTransferRptQueryEntity)
        {
            // Transfer filters on A, plus the FC and TC qualifiers for the from-item and to-item
            // descriptions.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.TransferID))
            {
                conList.Add(" A.TRANSFER_ID  " + ownerTransferRptQueryEntity.TransferID);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.FromOwnerID))
            {
                conList.Add(" A.FROM_OWNER_ID  " + ownerTransferRptQueryEntity.FromOwnerID);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.ToOwnerID))
            {
                conList.Add(" A.TO_OWNER_ID  " + ownerTransferRptQueryEntity.ToOwnerID);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.FromSkuID))
            {
                conList.Add(" A.FROM_SKU_ID  " + ownerTransferRptQueryEntity.FromSkuID);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.FromDescr))
            {
                conList.Add(" FC.DESCR " + ownerTransferRptQueryEntity.FromDescr);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.ToSkuID))
            {
                conList.Add(" A.TO_SKU_ID  " + ownerTransferRptQueryEntity.ToSkuID);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.ToDescr))
            {
                conList.Add(" TC.DESCR  " + ownerTransferRptQueryEntity.ToDescr);
            }
            if (!String.IsNullOrEmpty(ownerTransferRptQueryEntity.TransferDate))
            {
                // TransferDate is appended raw after A.TRANSFER_DATE instead of going through a
                // template, so its text must itself begin with the comparison, for example BETWEEN
                // 'a' AND 'b'.
                conList.Add(" A.TRANSFER_DATE " + ownerTransferRptQueryEntity.TransferDate);
            }
            // From here on, several DA calls take the session info before the database id; the
            // order follows each DA method's parameters.
            return analyticsReportDA.GetOwnerTransferRptDataSet(conList, ownerTransferRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 库存调整表
        /// <summary>
        ///  库存调整表
        /// </summary> 
        public DataSet GetAdjustMentRptDataSet(InvAdjustmentRptQueryEntity invAdjustmentRptQueryEntity)
        {
            // Adjustment filters on A, C and F. Unlike the other fields, REASON_CODE is trimmed
            // before the emptiness test.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.ADJUSTMENT_ID))
            {
                conList.Add(" A.ADJUSTMENT_ID " + invAdjustmentRptQueryEntity.ADJUSTMENT_ID);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.OWNER_ID))
            {
                conList.Add(" A.OWNER_ID " + invAdjustmentRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.SKU_ID))
            {
                conList.Add(" A.SKU_ID " + invAdjustmentRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.SKUCLASS_ID))
            {
                conList.Add("C.SKU_CLASS_ID " + invAdjustmentRptQueryEntity.SKUCLASS_ID);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.DESCR))
            {
                conList.Add("C.DESCR " + invAdjustmentRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOC))
            {
                conList.Add("A.LOC " + invAdjustmentRptQueryEntity.LOC);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT))
            {
                conList.Add("A.LOT " + invAdjustmentRptQueryEntity.LOT);
            }
            // Trim makes a whitespace-only reason code count as empty. A null REASON_CODE throws
            // NullReferenceException here, because Trim is called before the test.
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.REASON_CODE.Trim()))
            {
                conList.Add("A.REASON_CODE " + invAdjustmentRptQueryEntity.REASON_CODE);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.ADJUSTMENT_DATE))
            {
                // ADJUSTMENT_DATE is raw comparison text after the column, not a template.
                conList.Add("A.ADJUSTMENT_DATE " + invAdjustmentRptQueryEntity.ADJUSTMENT_DATE);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add("F.EXTERNAL_LOT " + invAdjustmentRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" F.LOT_ATTR01 " + invAdjustmentRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" F.LOT_ATTR02" + invAdjustmentRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" F.LOT_ATTR03" + invAdjustmentRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" F.LOT_ATTR04" + invAdjustmentRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" F.LOT_ATTR05" + invAdjustmentRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" F.LOT_ATTR06" + invAdjustmentRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" F.LOT_ATTR07" + invAdjustmentRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" F.LOT_ATTR08" + invAdjustmentRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" F.LOT_ATTR09" + invAdjustmentRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" F.LOT_ATTR10" + invAdjustmentRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.PRODUCE_DATE))
            {
                // The produce and expiry templates resolve to F columns.
                conList.Add(invAdjustmentRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " F.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(invAdjustmentRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add(invAdjustmentRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " F.EXPIRY_DATE "));
            }

            return analyticsReportDA.GetAdjustMentRptDataSet(conList, invAdjustmentRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 在途订单表
        /// <summary>
        ///  在途订单表
        /// </summary> 
        public DataSet GetOnTheWayOrderRptDataSet(OnTheWayOrderRptQueryEntity onTheWayOrderRptQueryEntity)
        {
            // Purchase-order filters on A, B and C, with a fixed status condition on B.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.PO_ID))
            {
                conList.Add(" A.PO_ID " + onTheWayOrderRptQueryEntity.PO_ID);
            }
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.EXTERNAL_PO_ID))
            {
                conList.Add(" A.EXTERNAL_PO_ID " + onTheWayOrderRptQueryEntity.EXTERNAL_PO_ID);
            }
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.SKU_ID))
            {
                conList.Add(" B.SKU_ID " + onTheWayOrderRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add("C.SKU_CLASS_ID " + onTheWayOrderRptQueryEntity.SKU_CLASS_ID);
            }

            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.OWNER_ID))
            {
                conList.Add("A.OWNER_ID " + onTheWayOrderRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.VENDOR_ID))
            {
                conList.Add("A.VENDOR_ID " + onTheWayOrderRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(onTheWayOrderRptQueryEntity.PO_DATE))
            {
                // PO_DATE is appended raw, so the whole date comparison comes from the caller.
                conList.Add("A.PO_DATE " + onTheWayOrderRptQueryEntity.PO_DATE);
            }
            // Always added, so only lines whose B.STATUS is NEW or InReceiving are included; the
            // parentheses keep the OR together.
            conList.Add(" (B.STATUS ='NEW' OR B.STATUS = 'InReceiving') ");
            return analyticsReportDA.GetOnTheWayOrderRptDataSet(conList, onTheWayOrderRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 出库趋势明细表(按照订单类型)
        /// <summary>
        ///  出库趋势明细表
        /// </summary> 
        public DataSet GetShipmentStatByOrderRptDataSet(ShipmentStatByOrderRptQueryEntity shipmentStatByOrderRptQueryEntity)
        {
            // Shipment trend filters on O and T2, with an inclusive ship-date window.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.ORDER_ID))
            {
                conList.Add(" O.ORDER_ID " + shipmentStatByOrderRptQueryEntity.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.EXTERN_ORDER_ID))
            {
                conList.Add(" O.EXTERN_ORDER_ID " + shipmentStatByOrderRptQueryEntity.EXTERN_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.REFERENCE_NUM))
            {
                conList.Add(" O.REFERENCE_NUM " + shipmentStatByOrderRptQueryEntity.REFERENCE_NUM);
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.OWNER_ID))
            {
                conList.Add(" O.OWNER_ID " + shipmentStatByOrderRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.CUSTOMER_ID))
            {
                conList.Add(" O.CONSIGNEE_ID " + shipmentStatByOrderRptQueryEntity.CUSTOMER_ID);
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.TYPE))
            {
                // TYPE is matched against the bracketed T2.[TEXT] column rather than an O column,
                // so the value compares with that text. TEXT is a reserved word in SQL Server,
                // hence the brackets.
                conList.Add(" T2.[TEXT] " + shipmentStatByOrderRptQueryEntity.TYPE);
            }           
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.StartDateTime))
            {
                // Both bounds keep their time of day.
                conList.Add(" O.ACTUAL_SHIP_DATE >= '" + Convert.ToDateTime(shipmentStatByOrderRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(shipmentStatByOrderRptQueryEntity.EndDateTime))
            {
                conList.Add(" O.ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentStatByOrderRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            return analyticsReportDA.GetShipmentStatByOrderRptDataSet(conList, shipmentStatByOrderRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 出库趋势明细表(按照客户)
        /// <summary>
        ///  出库趋势明细表
        /// </summary> 
        public DataSet GetShipmentStatByCustomerRptDataSet(ShipmentStatByCustomerRptQueryEntity shipmentStatByCustomerRptQueryEntity)
        {
            // For this breakdown, only the owner and an inclusive ship-date window become
            // conditions.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(shipmentStatByCustomerRptQueryEntity.OWNER_ID))
            {
                conList.Add(" O.OWNER_ID " + shipmentStatByCustomerRptQueryEntity.OWNER_ID);
            }     
            if (!String.IsNullOrEmpty(shipmentStatByCustomerRptQueryEntity.StartDateTime))
            {
                conList.Add(" O.ACTUAL_SHIP_DATE >= '" + Convert.ToDateTime(shipmentStatByCustomerRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(shipmentStatByCustomerRptQueryEntity.EndDateTime))
            {
                conList.Add(" O.ACTUAL_SHIP_DATE <= '" + Convert.ToDateTime(shipmentStatByCustomerRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            return analyticsReportDA.GetShipmentStatByCustomerRptDataSet(conList, shipmentStatByCustomerRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 出库趋势明细表(按照客户拆分属性)
        /// <summary>
        ///  出库趋势明细表
        /// </summary> 
        public DataSet GetShipmentStatSplitCustomerRptDataSet(ShipmentStatSplitCustomerRptQueryEntity shipmentStatSplitCustomerRptQueryEntity)
        {
            // Only item class, external lot, lot attributes and date templates become conditions;
            // no owner or ship-date bound is built here.
            List<string> conList = new List<string>();
          
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" S.SKU_CLASS_ID " + shipmentStatSplitCustomerRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add("LA.EXTERNAL_LOT " + shipmentStatSplitCustomerRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + shipmentStatSplitCustomerRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.PRODUCE_DATE))
            {
                // The templates resolve to the LA produce and expiry columns.
                conList.Add(shipmentStatSplitCustomerRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(shipmentStatSplitCustomerRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add(shipmentStatSplitCustomerRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }
            return analyticsReportDA.GetShipmentStatSplitCustomerRptDataSet(conList, shipmentStatSplitCustomerRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 客户退货明细表
        /// <summary>
        ///  客户退货明细表
        /// </summary> 
        public DataSet GetCustomerReturnDetailRptDataSet(CustomerReturnDetailRptQueryEntity customerReturnDetailRptQueryEntity)
        {
            // Customer return filters on bare columns, where the customer fields map to vendor
            // columns: CUSTOMER_ID filters VENDOR_ID and CUSTOMER_NAME filters VENDOR_NAME.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.OWNER_ID))
            {
                conList.Add(" OWNER_ID " + customerReturnDetailRptQueryEntity.OWNER_ID);
            }    
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.SKU_CLASS))
            {
                // The entity field SKU_CLASS filters SKU_CLASS_ID.
                conList.Add(" SKU_CLASS_ID " + customerReturnDetailRptQueryEntity.SKU_CLASS);
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.SKU_ID))
            {
                conList.Add(" SKU_ID " + customerReturnDetailRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.SKU_DESCR))
            {
                conList.Add(" SKU_DESCR " + customerReturnDetailRptQueryEntity.SKU_DESCR);
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.CUSTOMER_ID))
            {
                conList.Add(" VENDOR_ID " + customerReturnDetailRptQueryEntity.CUSTOMER_ID);
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.CUSTOMER_NAME))
            {
                conList.Add(" VENDOR_NAME " + customerReturnDetailRptQueryEntity.CUSTOMER_NAME);
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.StartDateTime))
            {
                // Inclusive receipt-date window, with the time of day kept.
                conList.Add(" RECEIPT_DATE >= '" + Convert.ToDateTime(customerReturnDetailRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(customerReturnDetailRptQueryEntity.EndDateTime))
            {
                conList.Add(" RECEIPT_DATE <= '" + Convert.ToDateTime(customerReturnDetailRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            return analyticsReportDA.GetCustomerReturnDetailRptDataSet(conList, customerReturnDetailRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion
        #region 供应商退货明细表
        /// <summary>
        ///  供应商退货明细表
        /// </summary> 
        public DataSet GetVendorReturnDetailRptDataSet(VendorReturnDetailRptQueryEntity vendorReturnDetailRptQueryEntity)
        {
            // The vendor fields map the other way from the customer return report: VENDOR_ID
            // filters O.CONSIGNEE_ID and VENDOR_NAME filters O.C_COMPANY. The dates bound
            // O.ORDER_DATE.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.OWNER_ID))
            {
                conList.Add(" PD.OWNER_ID " + vendorReturnDetailRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" S.SKU_CLASS_ID " + vendorReturnDetailRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.SKU_ID))
            {
                conList.Add(" PD.SKU_ID " + vendorReturnDetailRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.SKU_DESCR))
            {
                conList.Add(" S.DESCR " + vendorReturnDetailRptQueryEntity.SKU_DESCR);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" O.CONSIGNEE_ID " + vendorReturnDetailRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.VENDOR_NAME))
            {
                conList.Add(" O.C_COMPANY " + vendorReturnDetailRptQueryEntity.VENDOR_NAME);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.StartTime))
            {
                // The order-date bounds are inclusive and keep the time entered.
                conList.Add(" O.ORDER_DATE >= '" + Convert.ToDateTime(vendorReturnDetailRptQueryEntity.StartTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.EndTime))
            {
                conList.Add(" O.ORDER_DATE <= '" + Convert.ToDateTime(vendorReturnDetailRptQueryEntity.EndTime).ToString("yyyy-MM-dd HH:mm:ss") + "'");
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add("LA.EXTERNAL_LOT " + vendorReturnDetailRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + vendorReturnDetailRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + vendorReturnDetailRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + vendorReturnDetailRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + vendorReturnDetailRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + vendorReturnDetailRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + vendorReturnDetailRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + vendorReturnDetailRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + vendorReturnDetailRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + vendorReturnDetailRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + vendorReturnDetailRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.PRODUCE_DATE))
            {
                // The produce and expiry templates resolve to LA columns.
                conList.Add(vendorReturnDetailRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(vendorReturnDetailRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add(vendorReturnDetailRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }
            return analyticsReportDA.GetVendorReturnDetailRptDataSet(conList, vendorReturnDetailRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion












        #region 进销计划表
        /// <summary>
        ///  进销计划表
        /// </summary>
        public DataSet GetPurchasePlanRptDataSet(PurchasePlanRptQueryEntity purchasePlanRptQueryEntity)
        {
            // Three optional filters on INV: owner, item class and item.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(purchasePlanRptQueryEntity.OWNER_ID))
            {
                conList.Add(" INV.OWNER_ID " + purchasePlanRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(purchasePlanRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" INV.SKU_CLASS_ID " + purchasePlanRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(purchasePlanRptQueryEntity.SKU_ID))
            {
                conList.Add(" INV.SKU_ID " + purchasePlanRptQueryEntity.SKU_ID);
            }


            return analyticsReportDA.GetPurchasePlanRptDataSet(conList, purchasePlanRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion


        #region 按盘点单统计盘点差异报表
        /// <summary>
        ///  按盘点单统计盘点差异报表
        /// </summary>
        public DataSet GetPhysicalCountReportDataSet(PhysicalCountDiffRptQueryEntity physicalCountDiffRptQueryEntity)
        {
            // Count-difference filters on PT and S, where both location fields target PT.Loc.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(physicalCountDiffRptQueryEntity.OwnerID))
            {
                conList.Add("PT.OWNER_ID " + physicalCountDiffRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(physicalCountDiffRptQueryEntity.SkuID))
            {
                conList.Add("PT.SKU_ID " + physicalCountDiffRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(physicalCountDiffRptQueryEntity.SkuClassID))
            {
                conList.Add("S.SKU_CLASS_ID " + physicalCountDiffRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(physicalCountDiffRptQueryEntity.StartLoc))
            {
                // StartLoc and EndLoc both append to PT.Loc, so a range becomes two entries. Texts
                // >= 'A01' and <= 'A99' give PT.Loc >= 'A01' and PT.Loc <= 'A99'.
                conList.Add("PT.Loc " + physicalCountDiffRptQueryEntity.StartLoc);
            }
            if (!String.IsNullOrEmpty(physicalCountDiffRptQueryEntity.EndLoc ))
            {
                conList.Add("PT.Loc " + physicalCountDiffRptQueryEntity.EndLoc);
            }

            return analyticsReportDA.GetPhysicalCountReportDataSet(conList, physicalCountDiffRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 跨仓货物转移报表

        /// <summary>
        /// 跨仓货物转移报表
        /// </summary>
        /// <param name="warehouseTransferRptQueryEntity"></param>
        /// <returns></returns>
        public DataSet GetWarehouseTransferRptDateSet(WarehouseTransferRptQueryEntity warehouseTransferRptQueryEntity)
        {
            // Inter-warehouse transfer filters on I, ID, S and LA, including the source and
            // destination warehouse database ids.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.IntransitID))
            {
                conList.Add(" I.INTRANSIT_ID " + warehouseTransferRptQueryEntity.IntransitID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.SrcWhDbID))
            {
                // SrcWhDbID and DestWhDbID are condition text for columns on I. They do not choose
                // the database the query runs against, which is still dataBaseID[0].
                conList.Add(" I.SRC_WH_DB_ID " + warehouseTransferRptQueryEntity.SrcWhDbID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.DestWhDbID))
            {
                conList.Add(" I.DEST_WH_DB_ID " + warehouseTransferRptQueryEntity.DestWhDbID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.OwnerID))
            {
                conList.Add(" ID.OWNER_ID " + warehouseTransferRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.SkuClassID))
            {
                conList.Add(" S.SKU_CLASS_ID " + warehouseTransferRptQueryEntity.SkuClassID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.SkuID))
            {
                conList.Add(" S.SKU_ID " + warehouseTransferRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.Descr))
            {
                conList.Add(" S.DESCR " + warehouseTransferRptQueryEntity.Descr);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.OrderID))
            {
                conList.Add(" I.ORDER_ID " + warehouseTransferRptQueryEntity.OrderID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.ReceiptID))
            {
                conList.Add(" I.RECEIPT_ID " + warehouseTransferRptQueryEntity.ReceiptID);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.ActualShipDate))
            {
                // ActualShipDate is raw comparison text after I.ACTUAL_SHIP_DATE.
                conList.Add(" I.ACTUAL_SHIP_DATE " + warehouseTransferRptQueryEntity.ActualShipDate);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add("LA.EXTERNAL_LOT " + warehouseTransferRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + warehouseTransferRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + warehouseTransferRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + warehouseTransferRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + warehouseTransferRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + warehouseTransferRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + warehouseTransferRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + warehouseTransferRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + warehouseTransferRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + warehouseTransferRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + warehouseTransferRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.PRODUCE_DATE))
            {
                // Here PRODUCE_DATE and EXPIRY_DATE are appended raw after the LA column rather
                // than through a marker, so their text must begin with the comparison.
                conList.Add("  LA.PRODUCE_DATE " + warehouseTransferRptQueryEntity.PRODUCE_DATE);
            }
            if (!String.IsNullOrEmpty(warehouseTransferRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add("  LA.EXPIRY_DATE " + warehouseTransferRptQueryEntity.EXPIRY_DATE);
            }

            return analyticsReportDA.GetWarehouseTransferRptDateSet(conList, warehouseTransferRptQueryEntity, pubParasInfo, dataBaseID[0]);

        }
        #endregion

        #region 闲置库存表
        /// <summary>
        ///  闲置库存表
        /// </summary> 
        public DataSet GetIdleInventoryRptDataSet(IdleInventoryRptQueryEntiry idleInventoryRptQueryEntiry)
        {
            // Idle-stock filters: owner on ILLL and vendor on LA.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(idleInventoryRptQueryEntiry.OWNER_ID))
            {
                conList.Add(" ILLL.OWNER_ID " + idleInventoryRptQueryEntiry.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(idleInventoryRptQueryEntiry.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID " + idleInventoryRptQueryEntiry.VENDOR_ID);
            }  
            return analyticsReportDA.GetIdleInventoryRptDataSet(conList, idleInventoryRptQueryEntiry, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 自定义库存流水历史表
        /// <summary>
        ///  自定义库存流水历史表
        /// </summary> 
        public DataSet GetInvLocVeldeZaRptDataSet(InvLocVeldeZaRptQueryEntity invLocVeldeZaRptQueryEntity)
        {
            // Optionally inserts daily snapshot rows for the chosen owners and vendors, then
            // queries the report with the owner and vendor filters. The filter text is expected as
            // = 'x' or IN ('x','y'), and the same text both yields the ids to insert and serves as
            // the condition.
            List<string> conList = new List<string>();

            // Snapshot rows are inserted only when INSERT_DAILY_DATA is true. In that case
            // OWNER_ID and VENDOR_ID must be non-null, since Trim is called on both, and
            // pubParasInfo must be set for the user id.
            if (invLocVeldeZaRptQueryEntity.INSERT_DAILY_DATA)
            {
                // One info object is reused for every insert in both passes, so fields set in the
                // owner pass are still present when the vendor rows are inserted. Each vendor
                // insert carries the OwnerID left by the last owner insert.
                DailyInvLocVeldezaInfo dailyInvLocVeldezaInfo = new DailyInvLocVeldezaInfo();

                // The trimmed text is written back to the entity, so the conditions built after
                // this block use the trimmed form too.
                invLocVeldeZaRptQueryEntity.OWNER_ID = invLocVeldeZaRptQueryEntity.OWNER_ID.Trim();
                invLocVeldeZaRptQueryEntity.VENDOR_ID = invLocVeldeZaRptQueryEntity.VENDOR_ID.Trim();

                // Either test is enough to treat the text as a list, so any text ending in a
                // closing parenthesis is split as well.
                if (invLocVeldeZaRptQueryEntity.OWNER_ID.StartsWith("IN (") || invLocVeldeZaRptQueryEntity.OWNER_ID.EndsWith(")"))
                {
                    // Strips IN (, every single quote and the closing parenthesis, then splits on
                    // commas: IN ('A1','B2') becomes A1,B2 and then A1 and B2. Spaces after commas
                    // are not trimmed per element, so IN ('A1', 'B2') yields a second id with a
                    // leading space.
                    string[] strOwnerIDNo = invLocVeldeZaRptQueryEntity.OWNER_ID.Replace("IN (", "").Replace("'", "").Replace(")", "").Trim().Split(',');
                    for (int i = 0; i < strOwnerIDNo.Length; i++)
                    {
                        dailyInvLocVeldezaInfo.OwnerID = strOwnerIDNo[i];
                        dailyInvLocVeldezaInfo.InvDate = invLocVeldeZaRptQueryEntity.INV_DATETIME;
                        dailyInvLocVeldezaInfo.CreatedBy = pubParasInfo.UserID;
                        dailyInvLocVeldezaInfo.UpdatedBy = pubParasInfo.UserID;

                        // One insert per listed owner; each receives the full database id list,
                        // not only its first entry.
                        dailyInvLocVeldezaDA.InsertDailyInvLocVeldezaByOwner(dailyInvLocVeldezaInfo, dataBaseID);
                    }
                }
                else
                {
                    // Single-value form: text that starts with = and ends with a quote.
                    if (invLocVeldeZaRptQueryEntity.OWNER_ID.StartsWith("=") && invLocVeldeZaRptQueryEntity.OWNER_ID.EndsWith("'"))
                    {
                        // Substring(2, Length - 3) drops the equals sign, the opening quote and
                        // the closing quote. ='A1' has length 5 and gives Substring(2, 2), which
                        // is A1. This assumes the quote directly follows the equals sign.
                        dailyInvLocVeldezaInfo.OwnerID = invLocVeldeZaRptQueryEntity.OWNER_ID.Substring(2, invLocVeldeZaRptQueryEntity.OWNER_ID.Length - 3);
                    }
                    else
                    {
                        // Any other text, including an empty one, is used as the owner id as it
                        // stands, so an empty OWNER_ID still produces one insert with an empty id.
                        dailyInvLocVeldezaInfo.OwnerID = invLocVeldeZaRptQueryEntity.OWNER_ID;
                    }
                    dailyInvLocVeldezaInfo.InvDate = invLocVeldeZaRptQueryEntity.INV_DATETIME;
                    dailyInvLocVeldezaInfo.CreatedBy = pubParasInfo.UserID;
                    dailyInvLocVeldezaInfo.UpdatedBy = pubParasInfo.UserID;
                    // The single-owner path inserts exactly one row through the by-owner DA
                    // method.
                    dailyInvLocVeldezaDA.InsertDailyInvLocVeldezaByOwner(dailyInvLocVeldezaInfo, dataBaseID);
                }


                // The vendor pass repeats the owner logic on VENDOR_ID, using the by-vendor
                // insert.
                if (invLocVeldeZaRptQueryEntity.VENDOR_ID.StartsWith("IN (") || invLocVeldeZaRptQueryEntity.VENDOR_ID.EndsWith(")"))
                {
                    string[] strVendorIdNo = invLocVeldeZaRptQueryEntity.VENDOR_ID.Replace("IN (", "").Replace("'", "").Replace(")", "").Trim().Split(',');
                    for (int i = 0; i < strVendorIdNo.Length; i++)
                    {
                        dailyInvLocVeldezaInfo.VendorID = strVendorIdNo[i];
                        dailyInvLocVeldezaInfo.InvDate = invLocVeldeZaRptQueryEntity.INV_DATETIME;
                        dailyInvLocVeldezaInfo.CreatedBy = pubParasInfo.UserID;
                        dailyInvLocVeldezaInfo.UpdatedBy = pubParasInfo.UserID;
                        dailyInvLocVeldezaDA.InsertDailyInvLocVeldezaByVendor(dailyInvLocVeldezaInfo, dataBaseID);
                    }
                }
                else
                {
                    if (invLocVeldeZaRptQueryEntity.VENDOR_ID.StartsWith("=") && invLocVeldeZaRptQueryEntity.VENDOR_ID.EndsWith("'"))
                    {
                        // Same quote stripping as for the owner: ='V1' gives V1.
                        dailyInvLocVeldezaInfo.VendorID = invLocVeldeZaRptQueryEntity.VENDOR_ID.Substring(2, invLocVeldeZaRptQueryEntity.VENDOR_ID.Length - 3);
                    }
                    else
                    {
                        dailyInvLocVeldezaInfo.VendorID = invLocVeldeZaRptQueryEntity.VENDOR_ID;
                    }
                    dailyInvLocVeldezaInfo.InvDate = invLocVeldeZaRptQueryEntity.INV_DATETIME;
                    dailyInvLocVeldezaInfo.CreatedBy = pubParasInfo.UserID;
                    dailyInvLocVeldezaInfo.UpdatedBy = pubParasInfo.UserID;
                    // Exactly one vendor insert in this branch, again with an empty string when
                    // VENDOR_ID is empty.
                    dailyInvLocVeldezaDA.InsertDailyInvLocVeldezaByVendor(dailyInvLocVeldezaInfo, dataBaseID);
                }

            }






            // These conditions use the same text that was parsed above, trimmed if the insert
            // block ran. An empty field adds no condition, although the insert block may still
            // have inserted a row for it.
            if (!String.IsNullOrEmpty(invLocVeldeZaRptQueryEntity.OWNER_ID))
            {
                conList.Add(" OWNER_ID " + invLocVeldeZaRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(invLocVeldeZaRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" VENDOR_ID " + invLocVeldeZaRptQueryEntity.VENDOR_ID);
            }


            // The argument order is list, entity, session info, database id.
            return analyticsReportDA.GetInvLocVeldeZaRptDataSet(conList, invLocVeldeZaRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 收发存明细表
        /// <summary>
        ///  收发存明细表
        /// </summary> 
        public DataSet GetInOutInvRptDetailDataSet(InOutStockRptDetailQueryEntity InOutStockRptDetailQuery)
        {
            // Receipt, order and stock-movement filters on IT, SKU, LA, PD and ORDERS. The date
            // range is not turned into conditions here; it is filled in on the entity instead.
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.OWNER_ID))
            {
                conList.Add(" IT.OWNER_ID " + InOutStockRptDetailQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKU_ID))
            {
                conList.Add(" IT.SKU_ID " + InOutStockRptDetailQuery.SKU_ID);
            }            
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKU_DESCR))
            {
                conList.Add(" SKU.DESCR " + InOutStockRptDetailQuery.SKU_DESCR);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID " + InOutStockRptDetailQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.RECEIPT_ID))
            {
                // RECEIPT_ID filters LA.LOT_ATTR10 rather than a receipt-id column.
                conList.Add(" LA.LOT_ATTR10 " + InOutStockRptDetailQuery.RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.ORDER_ID))
            {
                conList.Add(" PD.ORDER_ID " + InOutStockRptDetailQuery.ORDER_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.CONSIGNEE_ID))
            {
                conList.Add(" ORDERS.CONSIGNEE_ID " + InOutStockRptDetailQuery.CONSIGNEE_ID);
            }

            // Empty start or end dates are replaced on the entity itself with fixed far-past and
            // far-future values, so the DA always receives both bounds. This call changes the
            // caller's entity.
            if (String.IsNullOrEmpty(InOutStockRptDetailQuery.STARTDATETIME))
            {
                InOutStockRptDetailQuery.STARTDATETIME = "1900-01-01";
            }
            if (String.IsNullOrEmpty(InOutStockRptDetailQuery.ENDDATETIME))
            {
                InOutStockRptDetailQuery.ENDDATETIME = "9999-01-01";
            }



            return analyticsReportDA.GetInOutInvRptDetailDataSet(conList, InOutStockRptDetailQuery, pubParasInfo, dataBaseID[0]);

        }
        #endregion

        #region 收发存明细表2
        /// <summary>
        ///  收发存明细表
        /// </summary> 
        public DataSet GetInOutInv2RptDetailDataSet(InOutStockRptDetailQueryEntity InOutStockRptDetailQuery)
        {
            // Filters on IT, SKU, LA, R, O, ID and ED, with a receipt-date window that is dropped
            // whenever an order id or an export declaration id is given.
            List<string> conList = new List<string>();



            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.OWNER_ID))
            {
                conList.Add(" IT.OWNER_ID " + InOutStockRptDetailQuery.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKU_ID))
            {
                conList.Add(" IT.SKU_ID " + InOutStockRptDetailQuery.SKU_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.SKU_DESCR))
            {
                conList.Add(" SKU.DESCR " + InOutStockRptDetailQuery.SKU_DESCR);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.VENDOR_ID))
            {
                conList.Add(" LA.VENDOR_ID " + InOutStockRptDetailQuery.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.RECEIPT_ID))
            {
                conList.Add(" R.RECEIPT_ID " + InOutStockRptDetailQuery.RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.CONSIGNEE_ID))
            {
                conList.Add(" O.CONSIGNEE_ID " + InOutStockRptDetailQuery.CONSIGNEE_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.ITEM_NO_ID))
            {
                // ITEM_NO_ID filters LA.LOT_ATTR03.
                conList.Add(" LA.LOT_ATTR03 " + InOutStockRptDetailQuery.ITEM_NO_ID);
            }
         
            // Giving an order id clears both dates on the entity, so no receipt-date window is
            // added below and the caller's entity loses its dates.
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.ORDER_ID))
            {
                conList.Add(" O.ORDER_ID " + InOutStockRptDetailQuery.ORDER_ID);
                InOutStockRptDetailQuery.STARTDATETIME = "";
                InOutStockRptDetailQuery.ENDDATETIME = "";
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.IMPORT_DECLARATIONS_ID))
            {
                conList.Add(" ID.DECLARATIONS_ID " + InOutStockRptDetailQuery.IMPORT_DECLARATIONS_ID);
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.EXPORT_DECLARATIONS_ID))
            {
                // An export declaration id also clears the dates; an import declaration id does
                // not.
                conList.Add(" ED.DECLARATIONS_ID " + InOutStockRptDetailQuery.EXPORT_DECLARATIONS_ID);
                InOutStockRptDetailQuery.STARTDATETIME = "";
                InOutStockRptDetailQuery.ENDDATETIME = "";
            }

            // These checks run after the clearing above, which is why they see empty dates when an
            // order or export declaration id was given. Moving them earlier would keep the window.
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.STARTDATETIME))
            {
                // Whole-day receipt window: the start at 00:00:00 and the end at 23:59:59 of the
                // days entered.
                conList.Add(" R.RECEIPT_DATE >= '" + Convert.ToDateTime(InOutStockRptDetailQuery.STARTDATETIME).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(InOutStockRptDetailQuery.ENDDATETIME))
            {
                conList.Add(" R.RECEIPT_DATE <= '" + Convert.ToDateTime(InOutStockRptDetailQuery.ENDDATETIME).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetInOutInv2RptDetailDataSet(conList, InOutStockRptDetailQuery, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 报关单号保税品进出库结余报表
        /// <summary>
        ///  报关单号保税品进出库结余报表
        /// </summary> 
        public DataSet GetDeclarationsBlanaceRptDataSet(DeclarationsBlanaceRptQueryEntity declarationsBlanaceRptQueryEntity)
        {
            // Bonded-balance filters on A: owner, item and item number.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(declarationsBlanaceRptQueryEntity.OwnerID))
            {
                conList.Add(" A.OWNER_ID " + declarationsBlanaceRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(declarationsBlanaceRptQueryEntity.SkuID))
            {
                conList.Add(" A.SKU_ID " + declarationsBlanaceRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(declarationsBlanaceRptQueryEntity.ItemNoID))
            {
                conList.Add(" A.ITEM_NO_ID " + declarationsBlanaceRptQueryEntity.ItemNoID);
            }
            return analyticsReportDA.GetDeclarationsBlanaceRptDataSet(conList, declarationsBlanaceRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 进口报关单证报表
        /// <summary>
        ///  进口报关单证报表
        /// </summary> 
        public DataSet GetImportDeclarationsRptDateSet(ImportDeclarationsRptQueryEntity importDeclarationsRptQueryEntity)
        {
            // Import declaration filters on IDS, a date template, and a fixed quantity condition
            // on IDD.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.DeclarationsID))
            {
                conList.Add(" IDS.DECLARATIONS_ID " + importDeclarationsRptQueryEntity.DeclarationsID);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.CompanyDeclarationgsID))
            {
                conList.Add(" IDS.COMPANY_DECLARATIONGS_ID " + importDeclarationsRptQueryEntity.CompanyDeclarationgsID);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.CreatedBy))
            {
                conList.Add(" IDS.CREATED_BY " + importDeclarationsRptQueryEntity.CreatedBy);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.OwnerID))
            {
                conList.Add(" IDS.OWNER_ID " + importDeclarationsRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.OwnerOrderID))
            {
                conList.Add(" IDS.OWNER_ORDER_ID " + importDeclarationsRptQueryEntity.OwnerOrderID);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.VerificationFormID))
            {
                conList.Add(" IDS.VERIFICATION_FORM_ID " + importDeclarationsRptQueryEntity.VerificationFormID);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.Status))
            {
                conList.Add(" IDS.STATUS " + importDeclarationsRptQueryEntity.Status);
            }
            if (!String.IsNullOrEmpty(importDeclarationsRptQueryEntity.DeclarationsDate))
            {
                // The @DeclarationsDate@ marker becomes IDS.DECLARATIONS_DATE.
                conList.Add(importDeclarationsRptQueryEntity.DeclarationsDate.Replace("@DeclarationsDate@", "IDS.DECLARATIONS_DATE"));
            }
            // Always added, so only rows with IDD.QTY above zero are returned.
            conList.Add(" IDD.QTY>0 ");

            return analyticsReportDA.GetImportDeclarationsRptDateSet(conList, importDeclarationsRptQueryEntity, pubParasInfo, dataBaseID[0]);

        }
        #endregion

        #region 出口报关单证报表
        /// <summary>
        ///  出口报关单证报表
        /// </summary> 
        public DataSet GetExportDeclarationsRptDateSet(ExportDeclarationsRptQueryEntity exportDeclarationsRptQueryEntity)
        {
            // Export declaration filters on EDS, with a date template and a fixed EDD quantity
            // condition. CompanyDeclarationsID feeds the column spelled COMPANY_DECLARATIONGS_ID.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.DeclarationsID))
            {
                conList.Add(" EDS.DECLARATIONS_ID " + exportDeclarationsRptQueryEntity.DeclarationsID);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.CompanyDeclarationsID))
            {
                conList.Add(" EDS.COMPANY_DECLARATIONGS_ID " + exportDeclarationsRptQueryEntity.CompanyDeclarationsID);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.CreatedBy))
            {
                conList.Add(" EDS.CREATED_BY " + exportDeclarationsRptQueryEntity.CreatedBy);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.OwnerID))
            {
                conList.Add(" EDS.OWNER_ID " + exportDeclarationsRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.OwnerOrderID))
            {
                conList.Add(" EDS.OWNER_ORDER_ID " + exportDeclarationsRptQueryEntity.OwnerOrderID);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.VerificationFormID))
            {
                conList.Add(" EDS.VERIFICATION_FORM_ID " + exportDeclarationsRptQueryEntity.VerificationFormID);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.Status))
            {
                conList.Add(" EDS.STATUS " + exportDeclarationsRptQueryEntity.Status);
            }
            if (!String.IsNullOrEmpty(exportDeclarationsRptQueryEntity.DeclarationsDate))
            {
                // The marker becomes EDS.DECLARATIONS_DATE.
                conList.Add(exportDeclarationsRptQueryEntity.DeclarationsDate.Replace("@DeclarationsDate@", "EDS.DECLARATIONS_DATE"));

            }
            // Always appended, so rows with an EDD.QTY of zero or less are excluded.
            conList.Add(" EDD.QTY>0 ");
            return analyticsReportDA.GetExportDeclarationsRptDateSet(conList, exportDeclarationsRptQueryEntity, pubParasInfo, dataBaseID[0]);

        }
        #endregion

        #region 项号保税品进出库结余报表
        /// <summary>
        ///  项号保税品进出库结余报表
        /// </summary> 
        public DataSet GetDeclarationsItemNoBlanaceRptDataSet(DeclarationsItemNoBlanaceRptQueryEntity declarationsItemNoBlanaceRptQueryEntity)
        {
            // Only the item number becomes a condition.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(declarationsItemNoBlanaceRptQueryEntity.ItemNoID))
            {
                conList.Add(" A.ITEM_NO_ID " + declarationsItemNoBlanaceRptQueryEntity.ItemNoID);
            }
            return analyticsReportDA.GetDeclarationsItemNoBlanaceRptDataSet(conList, declarationsItemNoBlanaceRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }

        #endregion

        #region 进出口查询报表
        /// <summary>
        ///  进出口查询报表
        /// </summary> 
        public DataSet GetDeclarationsInOutDetailRptDataSet(DeclarationsInOutDetailRptQueryEntity declarationsInOutDetailRptQueryEntity)
        {
            // Queries in/out declaration detail, then blanks repeated group values in the returned
            // rows so that each import declaration and SKU shows its identifying fields only once.
            List<string> conList = new List<string>();
            if (!String.IsNullOrEmpty(declarationsInOutDetailRptQueryEntity.DeclarationsID))
            {
                // DeclarationsID filters A.IN_DECLARATIONS_ID; the date template below resolves to
                // ED.DECLARATIONS_DATE.
                conList.Add(" A.IN_DECLARATIONS_ID " + declarationsInOutDetailRptQueryEntity.DeclarationsID);
            }
            if (!String.IsNullOrEmpty(declarationsInOutDetailRptQueryEntity.CompanyDeclarationgsID))
            {
                conList.Add(" A.COMPANY_DECLARATIONGS_ID " + declarationsInOutDetailRptQueryEntity.CompanyDeclarationgsID);
            }
            if (!String.IsNullOrEmpty(declarationsInOutDetailRptQueryEntity.OwnerID))
            {
                conList.Add(" A.OWNER_ID " + declarationsInOutDetailRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(declarationsInOutDetailRptQueryEntity.SkuID))
            {
                conList.Add(" A.SKU_ID " + declarationsInOutDetailRptQueryEntity.SkuID);
            }
            if (!String.IsNullOrEmpty(declarationsInOutDetailRptQueryEntity.DeclarationsDate))
            {
                conList.Add(declarationsInOutDetailRptQueryEntity.DeclarationsDate.Replace("@DeclarationsDate@", "ED.DECLARATIONS_DATE"));
            }

            // The DataSet is reshaped in place after this call, and the same object is returned.
            DataSet ds = analyticsReportDA.GetDeclarationsInOutDetailRptDataSet(conList, declarationsInOutDetailRptQueryEntity, pubParasInfo, dataBaseID[0]);

           // Any exception during the reshaping is rethrown as a plain Exception holding only the
           // message, so the caught exception's type and stack trace are not passed on.
           try{
            if (ds != null)
            {
                // idno and skuid hold the declaration id and SKU of the last row that opened a
                // group; both start empty.
                string idno = string.Empty;
                string skuid = string.Empty;
                // Table 2 is reshaped when the set has more than two tables and table 2 has rows;
                // otherwise table 0 is. With no tables at all, indexing table 0 throws, and the
                // exception surfaces through the catch below.
                if (ds.Tables.Count > 2 && ds.Tables[2] != null && ds.Tables[2].Rows.Count > 0)
                {
                    for (int i = 0; ds.Tables[2].Rows.Count > i; i++)
                    {
                        // Look-ahead: when the next row has the same declaration id and SKU, this
                        // row's IN_QTY and RemainingQty are blanked, so within a run only the last
                        // row keeps them. The next row has not been blanked yet when compared. For
                        // rows (D1,S1), (D1,S1), (D1,S2), only row 0 loses its quantities.
                        if (i + 1 < ds.Tables[2].Rows.Count)
                        {
                            if (ds.Tables[2].Rows[i]["IN_DECLARATIONS_ID"].ToString() == ds.Tables[2].Rows[i + 1]["IN_DECLARATIONS_ID"].ToString()
                                && ds.Tables[2].Rows[i]["SKU_ID"].ToString() == ds.Tables[2].Rows[i + 1]["SKU_ID"].ToString())
                            {
                                ds.Tables[2].Rows[i]["IN_QTY"] = "";
                                ds.Tables[2].Rows[i]["RemainingQty"] = "";
                            }
                        }

                        // A new declaration id opens a group and records its id and SKU, while a
                        // repeated one blanks the declaration id, company id and date on this row.
                        // For (D1,S1), (D1,S1), (D1,S2): row 0 opens D1/S1, row 1 loses its
                        // declaration and SKU fields, and row 2 loses its declaration fields but
                        // keeps S2, which becomes the current SKU.
                        if (ds.Tables[2].Rows[i]["IN_DECLARATIONS_ID"].ToString() != idno)
                        {
                            idno = ds.Tables[2].Rows[i]["IN_DECLARATIONS_ID"].ToString();
                            skuid = ds.Tables[2].Rows[i]["SKU_ID"].ToString();
                        }
                        else
                        {
                            ds.Tables[2].Rows[i]["IN_DECLARATIONS_ID"] = "";
                            ds.Tables[2].Rows[i]["COMPANY_DECLARATIONGS_ID"] = "";
                            ds.Tables[2].Rows[i]["IN_DECLARATIONS_DATE"] = "";
                        

                            // Within a declaration, a changed SKU becomes the current one and
                            // keeps its fields. A repeated SKU loses its SKU, description, item
                            // number, item description, unit description and company declaration
                            // id.
                            if (ds.Tables[2].Rows[i]["SKU_ID"].ToString() != skuid)
                            {
                                skuid = ds.Tables[2].Rows[i]["SKU_ID"].ToString();
                            }
                            else
                            {
                                ds.Tables[2].Rows[i]["SKU_ID"] = "";
                                ds.Tables[2].Rows[i]["SKU_DESCR"] = "";
                                ds.Tables[2].Rows[i]["ITEM_NO_ID"] = "";
                                ds.Tables[2].Rows[i]["ITEM_DESCR"] = "";
                                ds.Tables[2].Rows[i]["UOM_DESCR"] = "";
                                ds.Tables[2].Rows[i]["COMPANY_DECLARATIONGS_ID"] = "";
                            }
                        

                        }
                    }
                  
                  
                }
                else
                {
                    // The same two-step blanking is applied to table 0 when table 2 is not used;
                    // the rules and column names are identical.
                    for (int i = 0; ds.Tables[0].Rows.Count > i; i++)
                    {
                        if (i + 1 < ds.Tables[0].Rows.Count)
                        {

                            if (ds.Tables[0].Rows[i]["IN_DECLARATIONS_ID"].ToString() == ds.Tables[0].Rows[i + 1]["IN_DECLARATIONS_ID"].ToString() &&
                                ds.Tables[0].Rows[i]["SKU_ID"].ToString() == ds.Tables[0].Rows[i + 1]["SKU_ID"].ToString())
                            {
                                ds.Tables[0].Rows[i]["IN_QTY"] = "";
                                ds.Tables[0].Rows[i]["RemainingQty"] = "";
                            }                           

                        }



                        if (ds.Tables[0].Rows[i]["IN_DECLARATIONS_ID"].ToString() != idno)
                        {
                            idno = ds.Tables[0].Rows[i]["IN_DECLARATIONS_ID"].ToString();
                            skuid = ds.Tables[0].Rows[i]["SKU_ID"].ToString();
                        }
                        else
                        {
                            ds.Tables[0].Rows[i]["IN_DECLARATIONS_ID"] = "";
                            ds.Tables[0].Rows[i]["COMPANY_DECLARATIONGS_ID"] = "";
                            ds.Tables[0].Rows[i]["IN_DECLARATIONS_DATE"] = "";

                            if (ds.Tables[0].Rows[i]["SKU_ID"].ToString() != skuid)
                            {
                                skuid = ds.Tables[0].Rows[i]["SKU_ID"].ToString();
                            }
                            else
                            {
                                ds.Tables[0].Rows[i]["SKU_ID"] = "";
                                ds.Tables[0].Rows[i]["SKU_DESCR"] = "";
                                ds.Tables[0].Rows[i]["ITEM_NO_ID"] = "";
                                ds.Tables[0].Rows[i]["ITEM_DESCR"] = "";
                                ds.Tables[0].Rows[i]["UOM_DESCR"] = "";
                                ds.Tables[0].Rows[i]["COMPANY_DECLARATIONGS_ID"] = "";
                            }


                        }
                    }
                }
            }

           }
           catch (Exception e)
           {
               throw new Exception(e.Message);
           }
            
            // If the DA returned null, the null check above skips the reshaping and null is
            // returned.
            return ds;
        }
        #endregion

        #region 历史库存表
        /// <summary>
        /// Historical stock filters on INV, SKU and LA, including produce, expiry and receipt date
        /// templates, sent to the history query for the first database id.
        /// </summary>
        public DataSet GetHistoryStockRptDataSet(HistoryStockRptQueryEntity historyStockRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.OWNER_ID))
            {
                conList.Add(" INV.OWNER_ID " + historyStockRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.SKU_ID))
            {
                conList.Add(" INV.SKU_ID " + historyStockRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.DESCR))
            {
                conList.Add(" SKU.DESCR " + historyStockRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + historyStockRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.VENDOR_ID))
            {
                // The vendor filters INV.VENDOR_ID here, while the external lot and lot attributes
                // come from LA.
                conList.Add(" INV.VENDOR_ID " + historyStockRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" LA.EXTERNAL_LOT " + historyStockRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT))
            {
                conList.Add(" INV.LOT " + historyStockRptQueryEntity.LOT);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOC_ID))
            {
                conList.Add(" INV.LOC " + historyStockRptQueryEntity.LOC_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LPN_ID))
            {
                conList.Add(" INV.LPN_ID " + historyStockRptQueryEntity.LPN_ID);
            }

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + historyStockRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + historyStockRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + historyStockRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + historyStockRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + historyStockRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + historyStockRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + historyStockRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + historyStockRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + historyStockRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + historyStockRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.PRODUCE_DATE))
            {
                conList.Add(historyStockRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add(historyStockRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.RECEIPT_DATE))
            {
                // @ReceiptDate@ resolves to LA.RECEIPT_DATE, unlike the stock report, where it
                // resolves to a bare column.
                conList.Add(historyStockRptQueryEntity.RECEIPT_DATE.Replace("@ReceiptDate@", " LA.RECEIPT_DATE "));
            }
          
            return analyticsReportDA.GetHistoryStockRptDataSet(conList, historyStockRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 全局库存表（单仓报表）
        /// <summary>
        /// Builds the same conditions as GetHistoryStockRptDataSet on the same entity type, but
        /// sends them to the global history query with the entity's WH_IDS instead of a
        /// constructor-resolved id.
        /// </summary>
        public DataSet GetGlobalHistoryStockRptDataSet(HistoryStockRptQueryEntity historyStockRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.OWNER_ID))
            {
                conList.Add(" INV.OWNER_ID " + historyStockRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.SKU_ID))
            {
                conList.Add(" INV.SKU_ID " + historyStockRptQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.DESCR))
            {
                conList.Add(" SKU.DESCR " + historyStockRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.SKU_CLASS_ID))
            {
                conList.Add(" SKU.SKU_CLASS_ID " + historyStockRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.VENDOR_ID))
            {
                conList.Add(" INV.VENDOR_ID " + historyStockRptQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.EXTERNAL_LOT))
            {
                conList.Add(" LA.EXTERNAL_LOT " + historyStockRptQueryEntity.EXTERNAL_LOT);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT))
            {
                conList.Add(" INV.LOT " + historyStockRptQueryEntity.LOT);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOC_ID))
            {
                conList.Add(" INV.LOC " + historyStockRptQueryEntity.LOC_ID);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LPN_ID))
            {
                conList.Add(" INV.LPN_ID " + historyStockRptQueryEntity.LPN_ID);
            }

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR01))
            {
                conList.Add(" LA.LOT_ATTR01 " + historyStockRptQueryEntity.LOT_ATTR01);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR02))
            {
                conList.Add(" LA.LOT_ATTR02" + historyStockRptQueryEntity.LOT_ATTR02);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR03))
            {
                conList.Add(" LA.LOT_ATTR03" + historyStockRptQueryEntity.LOT_ATTR03);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR04))
            {
                conList.Add(" LA.LOT_ATTR04" + historyStockRptQueryEntity.LOT_ATTR04);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR05))
            {
                conList.Add(" LA.LOT_ATTR05" + historyStockRptQueryEntity.LOT_ATTR05);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR06))
            {
                conList.Add(" LA.LOT_ATTR06" + historyStockRptQueryEntity.LOT_ATTR06);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR07))
            {
                conList.Add(" LA.LOT_ATTR07" + historyStockRptQueryEntity.LOT_ATTR07);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR08))
            {
                conList.Add(" LA.LOT_ATTR08" + historyStockRptQueryEntity.LOT_ATTR08);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR09))
            {
                conList.Add(" LA.LOT_ATTR09" + historyStockRptQueryEntity.LOT_ATTR09);
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.LOT_ATTR10))
            {
                conList.Add(" LA.LOT_ATTR10" + historyStockRptQueryEntity.LOT_ATTR10);
            }

            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.PRODUCE_DATE))
            {
                conList.Add(historyStockRptQueryEntity.PRODUCE_DATE.Replace("@ProduceDate@", " LA.PRODUCE_DATE "));
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.EXPIRY_DATE))
            {
                conList.Add(historyStockRptQueryEntity.EXPIRY_DATE.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }
            if (!String.IsNullOrEmpty(historyStockRptQueryEntity.RECEIPT_DATE))
            {
                conList.Add(historyStockRptQueryEntity.RECEIPT_DATE.Replace("@ReceiptDate@", " LA.RECEIPT_DATE "));
            }

            // WH_IDS from the entity selects the warehouses, so this method never reads
            // dataBaseID.
            return analyticsReportDA.GetGlobalHistoryStockRptDataSet(conList, historyStockRptQueryEntity, historyStockRptQueryEntity.WH_IDS, pubParasInfo);
        }
        #endregion

        #region 仓库对账单
        /// <summary>
        /// Statement filters on A: owner and statement date.
        /// </summary>
        public DataSet GetStatementRptDataSet(StatementRptQueryEntity statementRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(statementRptQueryEntity.OwnerID))
            {
                conList.Add(" A.OWNER_ID " + statementRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(statementRptQueryEntity.StatementDate))
            {
                // StatementDate is raw comparison text after A.STATEMENT_DATE.
                conList.Add(" A.STATEMENT_DATE " + statementRptQueryEntity.StatementDate);
            }
           

            return analyticsReportDA.GetStatementRptDataSet(conList, statementRptQueryEntity, dataBaseID[0], pubParasInfo);

 



        }
        #endregion

        #region 仓库账单
        /// <summary>
        /// Invoice filters on I, OWNER and IND, plus a whole-day window on I.CREATED_DATE.
        /// </summary>
        public DataSet GetInvoiceRptDataSet(InvoiceRptQueryEntity invoiceRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.INVOICE_ID))
            {
                conList.Add(" I.INVOICE_ID " + invoiceRptQueryEntity.INVOICE_ID);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.OWNER_ID))
            {
                conList.Add(" OWNER.OWNER_ID " + invoiceRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.INVOICE_STATUS))
            {
                conList.Add(" I.STATUS " + invoiceRptQueryEntity.INVOICE_STATUS);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.STATEMENT_ID))
            {
                conList.Add(" IND.STATEMENT_ID " + invoiceRptQueryEntity.STATEMENT_ID);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.INVOICE_SUBMIT))
            {
                // INVOICE_SUBMIT filters I.IS_INVOICE_SUBMIT, and PAY_SUBMIT filters
                // I.IS_AMOUNT_SUBMIT.
                conList.Add(" I.IS_INVOICE_SUBMIT " + invoiceRptQueryEntity.INVOICE_SUBMIT);
            }
            
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.PAY_SUBMIT))
            {
                conList.Add(" I.IS_AMOUNT_SUBMIT " + invoiceRptQueryEntity.PAY_SUBMIT);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.StartDateTime))
            {
                // The start is widened to 00:00:00 and the end to 23:59:59 of the days entered.
                conList.Add(" I.CREATED_DATE >= '" + Convert.ToDateTime(invoiceRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.EndDateTime))
            {
                conList.Add(" I.CREATED_DATE <= '" + Convert.ToDateTime(invoiceRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetInvoiceRptDataSet(conList, invoiceRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 作业分类报表
        /// <summary>
        /// Work-class filters on A, with a whole-day creation-date window.
        /// </summary>
        public DataSet GetWorkClassRptDataSet(WorkClassRptQueryEntity workClassRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(workClassRptQueryEntity.WORK_CLASS_ID))
            {
                conList.Add(" A.WORK_CLASS_ID " + workClassRptQueryEntity.WORK_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.FORKLIFT_DRIVER))
            {
                conList.Add(" A.FORKLIFT_DRIVER " + workClassRptQueryEntity.FORKLIFT_DRIVER);
            }
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.DOC_TYPE))
            {
                conList.Add(" A.DOC_TYPE " + workClassRptQueryEntity.DOC_TYPE);
            }
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.WORK_TYPE))
            {
                conList.Add(" A.WORK_TYPE " + workClassRptQueryEntity.WORK_TYPE);
            }
            
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.IS_HOLIDAY))
            {
                conList.Add(" A.IS_HOLIDAY " + workClassRptQueryEntity.IS_HOLIDAY);
            }
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.StartDateTime))
            {
                // Day-only bounds: the start day from midnight and the end day through 23:59:59.
                conList.Add(" A.CREATED_DATE >= '" + Convert.ToDateTime(workClassRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(workClassRptQueryEntity.EndDateTime))
            {
                conList.Add(" A.CREATED_DATE <= '" + Convert.ToDateTime(workClassRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetWorkClassRptDataSet(conList, workClassRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
       #endregion

        #region 装卸货作业详细
        /// <summary>
        /// Builds two lists: conList for the conditions qualified with BC, MPR, E and WC, and
        /// subConList for the unqualified printed-flag and creation-date conditions. The DA
        /// receives the two lists separately.
        /// </summary>
        public DataSet GetBillingLoadDetailRptDataSet(BillingLoadDetailRptQueryEntity billingLoadDetailRptQueryEntity)
        {
            List<string> conList = new List<string>();
            List<string> subConList = new List<string>();

            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.DOC_TYPE))
            {
                conList.Add(" BC.DOC_TYPE " + billingLoadDetailRptQueryEntity.DOC_TYPE);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.DOC_ID))
            {
                conList.Add(" BC.DOC_ID " + billingLoadDetailRptQueryEntity.DOC_ID);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.EXTERNAL_DOC_ID))
            {
                conList.Add(" BC.EXTERNAL_DOC_ID " + billingLoadDetailRptQueryEntity.EXTERNAL_DOC_ID);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.COST_TYPE))
            {
                conList.Add(" BC.COST_TYPE " + billingLoadDetailRptQueryEntity.COST_TYPE);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.DUE_FROM_TO))
            {
                conList.Add(" BC.DUE_FROM_TO " + billingLoadDetailRptQueryEntity.DUE_FROM_TO);
            }

            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.IS_HOLIDAY))
            {
                conList.Add(" MPR.IS_HOLIDAY " + billingLoadDetailRptQueryEntity.IS_HOLIDAY);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.OWNER_ID))
            {
                conList.Add(" BC.OWNER_ID " + billingLoadDetailRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.EMPLOYEE_ID))
            {
                conList.Add(" E.EMPLOYEE_ID " + billingLoadDetailRptQueryEntity.EMPLOYEE_ID);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.WORK_CLASS))
            {
                conList.Add(" WC.WORK_CLASS_ID " + billingLoadDetailRptQueryEntity.WORK_CLASS);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.IS_PRINTED))
            {
                // IS_PRINTED and the date bounds go to subConList, not conList, and carry no
                // qualifier.
                subConList.Add(" IS_PRINTED " + billingLoadDetailRptQueryEntity.IS_PRINTED);
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.StartDateTime))
            {
                // The start is widened to the beginning of the day entered.
                subConList.Add(" CREATED_DATE >= '" + Convert.ToDateTime(billingLoadDetailRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(billingLoadDetailRptQueryEntity.EndDateTime))
            {
                subConList.Add(" CREATED_DATE <= '" + Convert.ToDateTime(billingLoadDetailRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:29'");
            }
            
            // The DA takes both lists, the entity, the database id and the session info.
            return analyticsReportDA.GetBillingLoadDetailRptDataSet(conList, subConList,billingLoadDetailRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
       #endregion

        #region 合同到期报表
        /// <summary>
        /// Contract filters on C, plus a reminder-day count read from the global settings and
        /// stored on the entity for the DA.
        /// </summary>
        public DataSet GetContractRptDataSet(ContractRptQueryEntity contractRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(contractRptQueryEntity.OwnerID))
            {
                conList.Add(" C.OWNER_ID " + contractRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(contractRptQueryEntity.IsAudit))
            {
                conList.Add(" C.IS_AUDIT " + contractRptQueryEntity.IsAudit);
            }
            // Reads the CONTRACT_EXPIRE_REMINDER_DAYS setting; when it is found, its Value is
            // copied as it stands, even if empty.
            GlobalSettingInfo global = globalSettingDA.GetGlobalSettingByID("CONTRACT_EXPIRE_REMINDER_DAYS");
            if (global != null)
            {
                contractRptQueryEntity.ReminderDays = global.Value;
            }
            else
            {
                // When the setting is absent, the reminder days are the text 0.
                contractRptQueryEntity.ReminderDays = "0"; 
            }
            return analyticsReportDA.GetContractRptDataSet(conList, contractRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
       #endregion

        #region 货主角度盘库日报表
        /// <summary>
        /// Owner and item filters on IP. The date range is normalised on the entity rather than
        /// added as conditions.
        /// </summary>
        public DataSet GetDailyInvPalletRptDataSet(DailyInvPalletRptQueryEntity dailyInvPalletRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(dailyInvPalletRptQueryEntity.OWNER_ID))
            {
                conList.Add(" IP.OWNER_ID " + dailyInvPalletRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(dailyInvPalletRptQueryEntity.SKU_ID))
            {
                conList.Add(" IP.SKU_ID " + dailyInvPalletRptQueryEntity.SKU_ID);
            }
            // An empty start is replaced with a fixed early day, written back to the entity.
            if (String.IsNullOrEmpty(dailyInvPalletRptQueryEntity.StartDateTime))
            {
                dailyInvPalletRptQueryEntity.StartDateTime = "2000-01-01";
            }
            else
            {
                // A given start is parsed and reduced to its day, dropping any time; unreadable
                // text throws FormatException.
                dailyInvPalletRptQueryEntity.StartDateTime = Convert.ToDateTime(dailyInvPalletRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd");
            }
            if (String.IsNullOrEmpty(dailyInvPalletRptQueryEntity.EndDateTime))
            {
                // An empty end becomes today's date on this machine's clock, so the default range
                // runs up to the current day.
                dailyInvPalletRptQueryEntity.EndDateTime = DateTime.Now.ToString("yyyy-MM-dd");
            }
            else
            {
                dailyInvPalletRptQueryEntity.EndDateTime = Convert.ToDateTime(dailyInvPalletRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd");
            }


            return analyticsReportDA.GetDailyInvPalletRptDataSet(conList, dailyInvPalletRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
       #endregion

        #region 应付账单查询报表
        /// <summary>
        /// Payable-invoice filters on I, plus the BILLING_INVOICE_REPORT_STTTING value stored on
        /// the entity.
        /// </summary>
        public DataSet GetInvoiceRpt2DataSet(InvoiceRptQueryEntity invoiceRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.DUE_FROM_TO))
            {
                conList.Add(" I.DUE_FROM_TO " + invoiceRptQueryEntity.DUE_FROM_TO);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.BILLING_OBJECT))
            {
                conList.Add(" I.BILLING_OBJECT " + invoiceRptQueryEntity.BILLING_OBJECT);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.BILLING_OBJECT_ID))
            {
                conList.Add(" I.BILLING_OBJECT_ID " + invoiceRptQueryEntity.BILLING_OBJECT_ID);
            }
           

            GlobalSettingInfo global = globalSettingDA.GetGlobalSettingByID("BILLING_INVOICE_REPORT_STTTING");

            if (global != null)
            {
                // An empty setting value is replaced with 30,60 on the returned setting object
                // before being copied, so empty and absent settings end up with the same text.
                if (String.IsNullOrEmpty(global.Value))
                {
                    global.Value = "30,60";
                }
                invoiceRptQueryEntity.BILLING_INVOICE_SETTING =global.Value;
            }
            else
            {
                // When no setting exists, the same 30,60 text is used.
                invoiceRptQueryEntity.BILLING_INVOICE_SETTING = "30,60"; 
            }
            return analyticsReportDA.GetInvoiceRpt2DataSet(conList, invoiceRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region  收入利润统计报表
        /// <summary>
        /// Profit filters on bare billing columns, with a whole-day creation-date window, using the
        /// invoice entity type.
        /// </summary>
        public DataSet GetBillingProfitRptDataSet(InvoiceRptQueryEntity invoiceRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.DUE_FROM_TO))
            {
                conList.Add(" DUE_FROM_TO " + invoiceRptQueryEntity.DUE_FROM_TO);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.BILLING_OBJECT))
            {
                conList.Add(" BILLING_OBJECT " + invoiceRptQueryEntity.BILLING_OBJECT);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.BILLING_OBJECT_ID))
            {
                conList.Add(" BILLING_OBJECT_ID " + invoiceRptQueryEntity.BILLING_OBJECT_ID);
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.StartDateTime))
            {
                // The start is 00:00:00 and the end 23:59:59 of the entered days.
                conList.Add(" CREATED_DATE >= '" + Convert.ToDateTime(invoiceRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(invoiceRptQueryEntity.EndDateTime))
            {
                conList.Add(" CREATED_DATE <= '" + Convert.ToDateTime(invoiceRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetBillingProfitRptDataSet(conList, invoiceRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 员工作业统计表
        /// <summary>
        /// Employee work filters: EMPLOYEE_ID filters MPR.STORE_MAN, and the creation-date window
        /// covers whole days.
        /// </summary>
        public DataSet GetEmployeeWorkRptDataSet(EmployeeWorkRptQueryEntity employeeWorkRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(employeeWorkRptQueryEntity.EMPLOYEE_ID))
            {
                conList.Add(" MPR.STORE_MAN " + employeeWorkRptQueryEntity.EMPLOYEE_ID);
            }          
            if (!String.IsNullOrEmpty(employeeWorkRptQueryEntity.StartDateTime))
            {
                conList.Add(" MPR.CREATED_DATE >= '" +Convert.ToDateTime( employeeWorkRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd")   + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(employeeWorkRptQueryEntity.EndDateTime))
            {
                conList.Add(" MPR.CREATED_DATE <= '" + Convert.ToDateTime(employeeWorkRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetEmployeeWorkRptDataSet(conList, employeeWorkRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 租金明细表
        /// <summary>
        /// Rent detail filters on C and RHD; the entity field MANGAGE_TYPE feeds C.MANAGE_TYPE.
        /// </summary>
        public DataSet GetRentWhDetailRptDataSet(RentWhDetailRptQueryEntity rentWhDetailRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(rentWhDetailRptQueryEntity.DEPARTMENT_ID))
            {
                conList.Add(" C.DEPARTMENT_ID " + rentWhDetailRptQueryEntity.DEPARTMENT_ID);
            }
            if (!String.IsNullOrEmpty(rentWhDetailRptQueryEntity.OWNER_ID))
            {
                conList.Add(" C.OWNER_ID " + rentWhDetailRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(rentWhDetailRptQueryEntity.ZONE_NO))
            {
                conList.Add(" RHD.ZONE_NO " + rentWhDetailRptQueryEntity.ZONE_NO);
            }
            if (!String.IsNullOrEmpty(rentWhDetailRptQueryEntity.MANGAGE_TYPE))
            {
                conList.Add(" C.MANAGE_TYPE " + rentWhDetailRptQueryEntity.MANGAGE_TYPE);
            }
            

            return analyticsReportDA.GetRentWhDetailRptDataSet(conList, rentWhDetailRptQueryEntity, dataBaseID[0], pubParasInfo);
        }    
        #endregion

        #region 出库单订单报表
        /// <summary>
        /// Delivery order filters on DO, with a whole-day window on DO.CREATED_DATE taken from
        /// BeginDate and EndDate.
        /// </summary>
        public DataSet GetDeliveryOrderRptDataSet(DeliveryOrderRptQueryEntity deliveryOrderRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.DeliveryOrderID))
            {
                conList.Add(" DO.DELIVERY_ORDER_ID " + deliveryOrderRptQueryEntity.DeliveryOrderID);
            }

            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.ExternOrderId2))
            {
                conList.Add(" DO.EXTERN_ORDER_ID2 " + deliveryOrderRptQueryEntity.ExternOrderId2);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.OwnerID))
            {
                conList.Add(" DO.OWNER_ID " + deliveryOrderRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.CustomerID))
            {
                conList.Add(" DO.CUSTOMER_ID " + deliveryOrderRptQueryEntity.CustomerID);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.Status))
            {
                conList.Add(" DO.STATUS " + deliveryOrderRptQueryEntity.Status);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.Receipted))
            {
                conList.Add(" DO.RECEIPTED " + deliveryOrderRptQueryEntity.Receipted);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.CreatedBy))
            {
                conList.Add(" DO.CREATED_BY " + deliveryOrderRptQueryEntity.CreatedBy);
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.BeginDate))
            {
                // BeginDate starts at midnight, and EndDate runs through 23:59:59.
                conList.Add(" DO.CREATED_DATE >= '" + Convert.ToDateTime(deliveryOrderRptQueryEntity.BeginDate).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(deliveryOrderRptQueryEntity.EndDate))
            {
                conList.Add(" DO.CREATED_DATE <= '" + Convert.ToDateTime(deliveryOrderRptQueryEntity.EndDate).ToString("yyyy-MM-dd") + " 23:59:59'");
            }

            return analyticsReportDA.GetDeliveryOrderRptDataSet(conList, deliveryOrderRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 装车单订单报表
        /// <summary>
        /// Loading filters on BOL, BD and DO. CarrierID filters BD.CARRIER, and the whole-day
        /// window applies to BOL.CREATED_DATE.
        /// </summary>
        public DataSet GetLoadingRptDataSet(LoadingRptQueryEntity loadingRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(loadingRptQueryEntity.BolID))
            {
                conList.Add(" BOL.BOL_ID " + loadingRptQueryEntity.BolID);
            }

            if (!String.IsNullOrEmpty(loadingRptQueryEntity.ExternOrderId2))
            {
                conList.Add(" DO.EXTERN_ORDER_ID2 " + loadingRptQueryEntity.ExternOrderId2);
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.OwnerID))
            {
                conList.Add(" BD.OWNER_ID " + loadingRptQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.CarrierID))
            {
                conList.Add(" BD.CARRIER " + loadingRptQueryEntity.CarrierID);
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.Status))
            {
                conList.Add(" BD.STATUS " + loadingRptQueryEntity.Status);
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.Paid))
            {
                conList.Add(" BOL.PAID " + loadingRptQueryEntity.Paid);
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.BeginDate))
            {
                conList.Add(" BOL.CREATED_DATE >= '" + Convert.ToDateTime(loadingRptQueryEntity.BeginDate).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(loadingRptQueryEntity.EndDate))
            {
                conList.Add(" BOL.CREATED_DATE <= '" + Convert.ToDateTime(loadingRptQueryEntity.EndDate).ToString("yyyy-MM-dd") + " 23:59:59'");
            }
            return analyticsReportDA.GetLoadingRptDataSet(conList, loadingRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 报关单据到期预警报表
        /// <summary>
        /// Sends an empty list every time, so the selection for this warning report relies only on
        /// the entity passed alongside it.
        /// </summary>
        public DataSet GetDeclarationEarlyWarningRptDataSet(DeclarationEarlyWarningRptQueryEntity declarationEarlyWarningRptQueryEntity)
        {
            List<string> conList = new List<string>();    
            return analyticsReportDA.GetDeclarationEarlyWarningRptDataSet(conList, declarationEarlyWarningRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion

        #region 操作员工作量表
        /// <summary>
        /// Operator filter on U.[USER_ID], with the column name bracketed as a quoted identifier,
        /// and a whole-day window on C.CREATED_DATE.
        /// </summary>
        public DataSet GetOperatorWorkRptDataSet(OperatorWorkRptQueryEntity operatorWorkRptQueryEntity)
        {
            List<string> conList = new List<string>();

            if (!String.IsNullOrEmpty(operatorWorkRptQueryEntity.Operator_ID))
            {
                conList.Add(" U.[USER_ID] " + operatorWorkRptQueryEntity.Operator_ID);
            }
            if (!String.IsNullOrEmpty(operatorWorkRptQueryEntity.StartDateTime))
            {
                conList.Add(" C.CREATED_DATE >= '" + Convert.ToDateTime(operatorWorkRptQueryEntity.StartDateTime).ToString("yyyy-MM-dd") + " 00:00:00'");
            }
            if (!String.IsNullOrEmpty(operatorWorkRptQueryEntity.EndDateTime))
            {
                conList.Add(" C.CREATED_DATE <= '" + Convert.ToDateTime(operatorWorkRptQueryEntity.EndDateTime).ToString("yyyy-MM-dd") + " 23:59:59'");
            }
            return analyticsReportDA.GetOperatorWorkRptDataSet(conList, operatorWorkRptQueryEntity, dataBaseID[0], pubParasInfo);
        }
        #endregion
    }
}
