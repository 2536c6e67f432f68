/*
 * Connects the warehouse database with a remote ERP web service in two directions. Outbound, the
 * instance methods load receipts or orders through the static data-access objects and build an XML
 * request string by hand. They send it through ExecuteMethod, which opens a WCF channel typed as
 * IServiceHosting and calls the named operation by reflection, then re-encode the XML reply as
 * GB2312, parse it, and either compare each returned field with the stored record or copy a
 * returned value back. Inbound, InsertOrdersByWebService and InsertReceiptByWebService write
 * batches of orders or receipts, their lines and, for transfers, in-transit records inside one
 * database transaction, and record EDI log entries for the outcome. The remote-call methods read
 * dataBaseID[0], so the instance must come from a constructor that resolved a warehouse; the
 * insert methods also read pubParasInfo, which only the PubParasInfo constructor sets.
 */
using System;
using System.Collections.Generic;
using System.Text;
using WMS6.IDAL;
using WMS6.DALFactory;
using System.Data;
using WMS6.Common;
using System.Net.Sockets;
using WMS6.QueryEntity;
using WMS6.DataEntity;
using System.ServiceModel;
using System.Reflection;
using System.Xml;
using WMS6.DBUtility;
using System.IO;
using System.Configuration;
using System.Data.Common;
using System.Data.OleDb;

namespace WMS6.BLL
{
    public class CEABLL
    {
        //入库单
        static readonly IReceiptDA receiptDA = DataAccess.CreateReceiptDA();
        /// <summary>
        /// Data-access objects are created once by the DataAccess factory when the class is first
        /// used and are shared by every instance. Each call passes the database ID or path
        /// explicitly, so the warehouse is chosen per call rather than per object.
        /// </summary>
        static readonly IReceiptDetailDA receiptDetailDA = DataAccess.CreateReceiptDetailDA();
        //发货单
        static readonly IOrdersDA ordersDA = DataAccess.CreateOrdersDA();
        static readonly IOrderDetailDA orderDetailDA = DataAccess.CreateOrderDetailDA();
        static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();
        static readonly ISkuDA skuDA = DataAccess.CreateSkuDA();
        static readonly IOwnerDA ownerDA = DataAccess.CreateOwnerDA();
        static readonly ISysSettingDA sysSettingDA = DataAccess.CreateSysSettingDA();
        static readonly IIntransitDA IntransitDA = DataAccess.CreateIntransitDA();
        static readonly IIntransitDetailDA IntransitDetailDA = DataAccess.CreateIntransitDetailDA();
        static readonly IPickDetailDA pickDetailDA = DataAccess.CreatePickDetailDA();
        static readonly IEdiLogDA edilogDA = DataAccess.CreateEdiLogDA();
        static readonly IPackDA packDA = DataAccess.CreatePackDA();
        static readonly ICustomerDA customerDA = DataAccess.CreateCustomerDA();
        static readonly IReceiptDetailLpnDA receiptDetailLpnDA = DataAccess.CreateReceiptDetailLpnDA();
        //ERP服务地址
        static readonly string poCheckUrl = ConfigurationManager.AppSettings["ERP_POCHECK_URL"];
        /// <summary>
        /// Endpoint addresses are read from application settings once, at type initialization.
        /// poCheckUrl is used only by the purchase-order check on receipts; serviceHostingUrl is
        /// used by the MIGO, SODelivery, SODeliveryPost and SODeliverySignIn calls.
        /// </summary>
        static readonly string serviceHostingUrl = ConfigurationManager.AppSettings["ERP_SERVICE_URL"];

        static CEABLL()
        {
            // Makes legacy code pages such as GB2312 available to Encoding.GetEncoding on .NET
            // Core and later. Every reply parser in this class calls
            // Encoding.GetEncoding("GB2312"), which would throw without this registration, and the
            // static constructor guarantees it runs once before any instance method.
            Encoding.RegisterProvider(CodePagesEncodingProvider.Instance);
        }

        /// <summary>
        /// Database identifiers resolved from the current warehouse name; only element 0 is read in
        /// this class. It stays null when the parameterless constructor is used, when the warehouse
        /// name is empty, or when resolution returns null. Every remote-call method and the
        /// transfer branch of the order import read dataBaseID[0], so such an instance cannot run
        /// them.
        /// </summary>
        private List<string> dataBaseID;                                       //ID
        /// <summary>
        /// Caller context (warehouse, user ID, language) forwarded to data-access calls, alert
        /// messages and OutboundMgtBLL. Only the PubParasInfo constructor assigns it, so with the
        /// other two constructors it stays null.
        /// </summary>
        private PubParasInfo pubParasInfo = null;
        /// <summary>
        /// Warehouse name as passed to the constructor. InsertOrdersByWebService parses it with
        /// int.Parse as the source warehouse of a transfer, so for TRANSFER orders it must be a
        /// numeric string.
        /// </summary>
        private string strCurrentWhName = string.Empty;                 //当前管理的DataBase名
        private string strUrl = string.Empty;                           //Webservice url
        
        //最宽松的构造函数，只通过数据库名判断权限
        public CEABLL()
        {
            
        }
        
        //通过数据库名判断权限
        public CEABLL(string currentWH)
        {
            // The name is stored even when it is empty; database IDs are resolved only for a
            // non-empty name. Both failure branches report through PublicMethod with code C001 or
            // C002 in the default language and leave dataBaseID null. This constructor never sets
            // pubParasInfo.
            strCurrentWhName = currentWH;
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");       //该用户没有数据库表及权限的访问权限
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");           //该用户名没通过验证或该用户没有选择当前数据库
            }
        }
            
        //最安全的构造函数，通过PubParams判断权限
        public CEABLL(PubParasInfo tempPubParasInfo)
        {
            // Resolves database IDs the same way as the string constructor, but alerts use the
            // caller's UserLanguage, and the context is kept only when IDs were found. Because
            // tempPubParasInfo.CurrentWH is read first, a null argument throws
            // NullReferenceException before any alert is raised.
            strCurrentWhName = tempPubParasInfo.CurrentWH;
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);       //该用户没有数据库表及权限的访问权限
                }
                else
                {
                    // The freshly created object is replaced at once by the caller's reference, so
                    // this instance shares the caller's PubParasInfo. InsertOrdersByWebService
                    // later changes its CurrentWH, and the caller sees that change.
                    pubParasInfo = new PubParasInfo();
                    pubParasInfo = tempPubParasInfo;                  
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);           //该用户名没通过验证或该用户没有选择当前数据库
            }
        }

        #region SAP相关

        /// <summary>
        /// 验证SAP
        /// </summary>
        /// <param name="recepitID"></param>
        /// <returns></returns>
        public string CheckSAPValidation(string recepitID)
        {
            // Checks a receipt against the purchase order held by the remote service. Only when
            // the reply holds a POCheckResult whose header and every listed line agree with the
            // stored data does it set the receipt's authentication flag to "Y" and return "OK".
            // Every failure is caught below, logged through CommonErrorHandler and turned into an
            // empty return value: a missing receipt, a mismatched field, a parse error or a
            // communication error. Callers must therefore treat anything other than "OK" as not
            // validated.
            string returnStr = string.Empty;
            try
            {
                // Becomes true as soon as a POCheckResult element is seen, before its fields are
                // compared; a later mismatch throws, so the final update is still skipped. A reply
                // with no POCheckResult element leaves it false, and the method returns an empty
                // string without updating anything.
                bool validated = false;
                //1.查找入库单信息
                ReceiptInfo receiptInfo = receiptDA.GetReceiptByID(recepitID, dataBaseID[0], pubParasInfo);
                if (receiptInfo != null && !string.IsNullOrEmpty(receiptInfo.ReceiptID))
                {
                    // Palletized receipts (IsPalletized "Y") are checked against their LPN-level
                    // detail rows instead of the ordinary detail rows. Both lists feed the same
                    // request building and line matching below.
                    List<ReceiptDetailInfo> receiptDetailInfoList = new List<ReceiptDetailInfo>();
                    //查找入库单行项信息/若有捡入LPN为单位，则查找LPN对应的行项
                    if (receiptInfo.IsPalletized == "Y")
                    {
                        receiptDetailInfoList = receiptDetailLpnDA.GetReceiptDetailLpnListByID(receiptInfo.ReceiptID, dataBaseID[0], pubParasInfo);
                    }
                    else
                    {
                        receiptDetailInfoList = receiptDetailDA.GetReceiptDetailListByID(receiptInfo.ReceiptID, dataBaseID[0], pubParasInfo);
                    }

                    // With no detail rows nothing is sent and validated stays false, so a receipt
                    // without lines is never marked as checked.
                    if (receiptDetailInfoList != null && receiptDetailInfoList.Count > 0)
                    {
                        #region webservice参数
                        // The request is assembled by string concatenation: a POCheckParam root
                        // carries the receipt's ExternalReceiptID as EBELN, and one LineItemParam
                        // per detail row carries that row's ExternLineID as EBELP.
                        StringBuilder paraObj = new StringBuilder();
                        paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <POCheckParam> ");
                        if (!string.IsNullOrEmpty(receiptInfo.ExternalReceiptID))
                        {
                            paraObj.Append(" <EBELN value=\"" + receiptInfo.ExternalReceiptID + "\"></EBELN> ");
                        }
                        else
                        {
                            // A receipt without an external ID, or any row without an external
                            // line ID, stops the check before anything is sent. The outer handler
                            // catches the exception and the method returns an empty string.
                            throw new Exception( "入库单没有外部订单号,无法进行PO验证!");
                        }
                     
                        foreach (ReceiptDetailInfo receiptDetailInfo in receiptDetailInfoList)
                        {
                            paraObj.Append(" <LineItemParam> ");
                            if (!string.IsNullOrEmpty(receiptDetailInfo.ExternLineID))
                            {
                                paraObj.Append(" <EBELP value=\"" + receiptDetailInfo.ExternLineID + "\"></EBELP> ");
                            }
                            else
                            {
                                throw new Exception("行项明细没有外部订单行号，无法进行验证!");
                            }
                            paraObj.Append(" </LineItemParam> ");
                        }

                        paraObj.Append(" </POCheckParam> ");
                        #endregion

                        #region 远程调用WebSerivce
                        // Sends the XML as the single string argument of the POCheck operation at
                        // the ERP_POCHECK_URL endpoint. The reply is taken as a string; a null
                        // result skips all parsing and leaves validated false.
                        object pOCheckResultObj = ExecuteMethod<IServiceHosting>(poCheckUrl,
                                                                                 "POCheck",
                                                                                 paraObj.ToString()
                                                                                 );
                        #endregion                        

                        #region 解析远程调用结果
                        if (pOCheckResultObj != null)
                        {
                            string pOCheckResultStr = pOCheckResultObj as string;
                            
                            //1.xml多层遍历
                            XmlDocument xmldoc = new XmlDocument();
                            // With the resolver off, the parser does not fetch external documents
                            // referenced by the reply. The reply string is encoded to GB2312 bytes
                            // and loaded from a memory stream, which is why the static constructor
                            // registers the code-page provider.
                            xmldoc.XmlResolver = null;
                            xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                            // Only direct children of the reply's root element are scanned. A
                            // POCheckResult nested deeper is not found, and children with other
                            // names are ignored.
                            XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                            foreach (XmlNode xNodeParent in lstParentNodes)
                            {
                                if (xNodeParent.Name == "POCheckResult")
                                {
                                    validated = true;
                                    //2.验证SAP入单外部单据号
                                    if (xNodeParent["EBELN"] != null)
                                    {
                                        // The header EBELN must equal the receipt's
                                        // ExternalReceiptID exactly, as an ordinal string
                                        // comparison. A missing EBELN element, or one without a
                                        // value attribute, throws.
                                        if (receiptInfo.ExternalReceiptID != xNodeParent["EBELN"].Attributes["value"].Value)
                                        {
                                            throw new Exception("检查PO信息错误");
                                        }
                                    }
                                    else
                                    {
                                        throw new Exception("文档中未匹配到 EBELN");
                                    }

                                    XmlNodeList resultSubNodes = xNodeParent.ChildNodes;
                                    foreach (XmlNode lineItemNode in resultSubNodes)
                                    {
                                        // Each LineItmeResult child, matched by exactly this
                                        // spelling, describes one purchase-order line and is
                                        // checked on its own. Local rows that the reply never
                                        // mentions are not reported as errors.
                                        if (lineItemNode.Name == "LineItmeResult")
                                        {
                                            ReceiptDetailInfo receiptDetailInfo = new ReceiptDetailInfo();
                                            if (lineItemNode["EBELN"] != null)
                                            {
                                                receiptDetailInfo.ExternReceiptID = lineItemNode["EBELN"].Attributes["value"].Value;
                                            }
                                            else
                                            {
                                                throw new Exception("文档中未匹配到 EBELN");
                                            }

                                            //3.验证外部单据明细
                                            if (lineItemNode["EBELP"] != null)
                                            {
                                                receiptDetailInfo.ExternLineID = lineItemNode["EBELP"].Attributes["value"].Value;
                                            }
                                            else
                                            {
                                                throw new Exception("文档中未匹配到 EBELP");
                                            }

                                            //遍历核对数组 
                                            int compareCount = 0;
                                            // Counts local rows whose ExternReceiptID and
                                            // ExternLineID both equal the reply line's EBELN and
                                            // EBELP, keeping the last match in receiptDetailInfo.
                                            // Exactly one match is required. For example, two
                                            // local rows both tagged EBELN P1 / EBELP 10 give a
                                            // count of 2 and throw, and so does a reply line with
                                            // no local counterpart. Here rows are matched on their
                                            // own ExternReceiptID, while the request header used
                                            // the receipt's ExternalReceiptID.
                                            foreach (ReceiptDetailInfo tempreceiptDetailInfo in receiptDetailInfoList)
                                            {
                                                if (receiptDetailInfo.ExternReceiptID == tempreceiptDetailInfo.ExternReceiptID)
                                                {
                                                    if (receiptDetailInfo.ExternLineID == tempreceiptDetailInfo.ExternLineID)
                                                    {
                                                        receiptDetailInfo = tempreceiptDetailInfo;
                                                        compareCount++;
                                                    }
                                                }
                                            }

                                            if (compareCount != 1)
                                            {
                                                throw new Exception("检查PO信息错误");
                                            }
                                            else
                                            {
                                                //4.验证货主信息
                                                if (lineItemNode["BUKRS"] != null)
                                                {
                                                    // The matched row is compared field by field with
                                                    // the reply: BUKRS to OwnerID, LIFNR to VendorID,
                                                    // NAME1 to VendorName, MATNR to SkuID, OMENG to
                                                    // ExpectedQty, PEINH to UnitPrice, WAERS to Udf4,
                                                    // WERKS to Udf2 and LGORT to Udf3. Each element is
                                                    // mandatory. Its absence throws a not-matched
                                                    // exception, any inequality throws the generic PO
                                                    // error, and the first difference ends the whole
                                                    // check.
                                                    if (receiptDetailInfo.OwnerID != lineItemNode["BUKRS"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 BUKRS");
                                                }
                                                //5.验证供应商信息
                                                if (lineItemNode["LIFNR"] != null)
                                                {
                                                    if (receiptDetailInfo.VendorID != lineItemNode["LIFNR"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 LIFNR");
                                                }
                                                if (lineItemNode["NAME1"] != null)
                                                {
                                                    if (receiptDetailInfo.VendorName != lineItemNode["NAME1"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 NAME1");
                                                }

                                                //6.验证货品信息
                                                if (lineItemNode["MATNR"] != null)
                                                {
                                                    if (receiptDetailInfo.SkuID != lineItemNode["MATNR"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 MATNR");
                                                }
                                                if (lineItemNode["OMENG"] != null)
                                                {
                                                    // OMENG is parsed with Decimal.Parse in the current
                                                    // culture and compared for equality, so 10 and
                                                    // 10.000 match. Non-numeric text throws a
                                                    // FormatException, which ends the check like any
                                                    // mismatch.
                                                    if (receiptDetailInfo.ExpectedQty != Decimal.Parse(lineItemNode["OMENG"].Attributes["value"].Value))
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 OMENG");
                                                }
                                                if (lineItemNode["PEINH"] != null)
                                                {
                                                    // PEINH is parsed with float.Parse in the current
                                                    // culture before the exact comparison with
                                                    // UnitPrice; text that cannot be parsed throws a
                                                    // FormatException.
                                                    if (receiptDetailInfo.UnitPrice != float.Parse(lineItemNode["PEINH"].Attributes["value"].Value))
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 PEINH");
                                                }
                                                if (lineItemNode["WAERS"] != null)
                                                {
                                                    if (receiptDetailInfo.Udf4 != lineItemNode["WAERS"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 WAERS");
                                                }
                                                if (lineItemNode["WERKS"] != null)
                                                {
                                                    if (receiptDetailInfo.Udf2 != lineItemNode["WERKS"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 WERKS");
                                                }
                                                if (lineItemNode["LGORT"] != null)
                                                {
                                                    if (receiptDetailInfo.Udf3 != lineItemNode["LGORT"].Attributes["value"].Value)
                                                    {
                                                        throw new Exception("检查PO信息错误");
                                                    }
                                                }
                                                else
                                                {
                                                    throw new Exception("文档中未匹配到 LGORT");
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        #endregion
                    }
                }
                // Reached only when no exception was thrown and at least one POCheckResult was
                // seen. The receipt loaded at the start is written back whole with its flag set to
                // "Y".
                if (validated)
                {
                    receiptInfo.SAPAuthentication = "Y";
                    returnStr = "OK";
                    receiptDA.UpdateReceipt(receiptInfo, dataBaseID[0]);
                }
            }
            catch (Exception ex)
            {
                // Every exception is logged and then swallowed, which is why callers see a failure
                // only as an empty return value.
                CommonErrorHandler.ErrorHandler(ex, LogType.Exception);
            }

            return returnStr;
        }

        /// <summary>
        /// 上传入库交易
        /// </summary>
        /// <param name="receiptDetailInfoLists"></param>
        /// <returns></returns>
        public string ReceivingPosting(List<ReceiptDetailInfo> receiptDetailInfoLists)
        {
            // Posts received quantities through the remote MIGO operation and stores the code the
            // service returns in the receipt's Udf5. The header receipt is looked up from the
            // first row's ReceiptID only, so all rows are treated as one receipt: rows of other
            // receipts would still be sent, but only that first receipt is updated. Unlike the
            // purchase-order check, exceptions propagate to the caller.
            string dataBaseID = this.dataBaseID[0];
            string returnStr = string.Empty;
            try
            {
                // A null or empty list sends nothing, updates nothing and returns an empty string.
                if (receiptDetailInfoLists != null && receiptDetailInfoLists.Count > 0)
                {
                    #region webservice参数
                    StringBuilder paraObj = new StringBuilder();
                    // Each row becomes one ZMM08 element carrying ExternReceiptID, ExternLineID,
                    // SkuID, ReceivedQty (formatted by ToString in the current culture), Udf2 as
                    // WERKS and Udf3 as LGORT. KZBEW is always sent as B.
                    paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <ZRFCFORWMS01> ");
                    ReceiptInfo receiptInfo=receiptDA.GetReceiptByID(receiptDetailInfoLists[0].ReceiptID, dataBaseID, pubParasInfo);
                    foreach (ReceiptDetailInfo receiptDetailInfo in receiptDetailInfoLists)
                    {
                        paraObj.Append(" <ZMM08> ");//行项
                        paraObj.Append(" <EBELN value=\"" + receiptDetailInfo.ExternReceiptID + "\"></EBELN> ");
                        paraObj.Append(" <EBELP value=\"" + receiptDetailInfo.ExternLineID + "\"></EBELP> ");
                        paraObj.Append(" <MATNR value=\"" + receiptDetailInfo.SkuID + "\"></MATNR> ");
                        paraObj.Append(" <ERFMG value=\"" + receiptDetailInfo.ReceivedQty.ToString() + "\"></ERFMG> ");
                        paraObj.Append(" <WERKS value=\"" + receiptDetailInfo.Udf2 + "\"></WERKS> ");
                        paraObj.Append(" <LGORT value=\"" + receiptDetailInfo.Udf3 + "\"></LGORT> ");
                        paraObj.Append(" <KZBEW value=\"B\"></KZBEW> ");
                        // BWART is chosen for each row from the receipt header: 161 when the
                        // receipt type is exactly "Return" (case-sensitive), otherwise 101,
                        // including when the receipt could not be found.
                        if (receiptInfo!=null && receiptInfo.ReceiptType == "Return")
                        {
                            paraObj.Append(" <BWART value=\"161\"></BWART> ");
                        }
                        else
                        {
                            paraObj.Append(" <BWART value=\"101\"></BWART> ");
                        }                       
                        paraObj.Append(" </ZMM08> ");
                    }
                    paraObj.Append(" </ZRFCFORWMS01> ");
                    #endregion

                    #region 远程调用WebSerivce
                    object pOCheckResultObj = ExecuteMethod<IServiceHosting>(serviceHostingUrl,
                                                                             "MIGO",
                                                                             paraObj.ToString()
                                                                             );
                    #endregion

                    #region 解析远程调用结果
                    if (pOCheckResultObj != null)
                    {
                        string pOCheckResultStr = pOCheckResultObj as string;
                        //1.xml多层遍历
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.XmlResolver = null;
                        xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                        // Every direct child of the reply root must contain a BWART element. Its
                        // value overwrites Udf5 and the return value, so with several children the
                        // last one wins; children returning X then Y leave Y. A null reply skips
                        // parsing, but the receipt is still written back unchanged.
                        XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                        foreach (XmlNode xNodeParent in lstParentNodes)
                        {

                            if (xNodeParent["BWART"] != null)
                            {
                                receiptInfo.Udf5 = xNodeParent["BWART"].Attributes["value"].Value;
                                returnStr = receiptInfo.Udf5;
                            }
                            else
                            {
                                throw new Exception("文档中未匹配到 BWART");
                            }
                        }
                    }
                    #endregion

                    receiptDA.UpdateReceipt(receiptInfo, dataBaseID);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnStr;
        }

        /// <summary>
        /// 发货过账
        /// </summary>
        /// <param name="orderID"></param>
        /// <returns></returns>
        public string SODelivery(string orderID)
        {
            // Fetches the delivery for an order from the remote SODelivery operation and checks
            // that its header and every returned item agree with the local order and its lines. It
            // returns "OK" only when a reply arrived and no check threw. A missing order or a null
            // reply returns an empty string, and any mismatch propagates as an exception.
            string dataBaseID = this.dataBaseID[0];
            string returnStr = string.Empty;
            try
            {
                OrdersInfo orderInfo = ordersDA.GetOrdersByID(orderID, dataBaseID, pubParasInfo);
                if (orderInfo != null)
                {
                    // The lines are loaded into the order object so the item comparison below can
                    // search them; only the external order ID is sent in the request.
                    orderInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(orderID, dataBaseID, pubParasInfo);

                    #region webservice参数
                    StringBuilder paraObj = new StringBuilder();
                    paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <ZRFCFORWMS04> ");
                    if (!string.IsNullOrEmpty(orderInfo.ExternOrderID))
                    {
                        paraObj.Append(" <D_VBELN value=\"" + orderInfo.ExternOrderID + "\"></D_VBELN> ");
                    }
                    else
                    {
                        throw new Exception("发货订单没有外部订单号,无法查询发货单信息!");
                    }
                    paraObj.Append(" </ZRFCFORWMS04> ");
                    #endregion

                    #region 远程调用WebSerivce
                    object pOCheckResultObj = ExecuteMethod<IServiceHosting>(serviceHostingUrl,
                                                                             "SODelivery",
                                                                             paraObj.ToString()
                                                                             );
                    #endregion

                    #region 解析远程调用结果
                    if (pOCheckResultObj != null)
                    {
                        string pOCheckResultStr = pOCheckResultObj as string;
                        // Set before parsing, but every failed check throws out of the method, so
                        // "OK" reaches the caller only when all checks pass. A reply with no
                        // T_HEADER or T_ITEM children also returns "OK".
                        returnStr = "OK";
                        //1.xml多层遍历
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.XmlResolver = null;
                        xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                        XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                        foreach (XmlNode xNodeParent in lstParentNodes)
                        {
                            // For each ZSD09 element the header fields are compared: BUKRS to
                            // OwnerID, VBELN to ExternOrderID, LFART to Type, WAERS to Udf1, BILLT
                            // to Remark and SHDATE to RequestedShipDate. Each is mandatory, and
                            // the first absence or inequality throws.
                            if (xNodeParent.Name == "T_HEADER")
                            {
                                XmlNodeList resultSubNodes = xNodeParent.ChildNodes;
                                foreach (XmlNode headerNode in resultSubNodes)
                                {
                                    if (headerNode.Name == "ZSD09")
                                    {
                                        //1.验证表头信息
                                        //4.验证货主信息
                                        if (headerNode["BUKRS"] != null)
                                        {
                                            if (orderInfo.OwnerID != headerNode["BUKRS"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 BUKRS");
                                        }
                                        if (headerNode["VBELN"] != null)
                                        {
                                            if (orderInfo.ExternOrderID != headerNode["VBELN"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 VBELN");
                                        }
                                        if (headerNode["LFART"] != null)
                                        {
                                            if (orderInfo.Type != headerNode["LFART"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 LFART");
                                        }
                                        if (headerNode["WAERS"] != null)
                                        {
                                            if (orderInfo.Udf1 != headerNode["WAERS"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 WAERS");
                                        }
                                        if (headerNode["BILLT"] != null)
                                        {
                                            if (orderInfo.Remark != headerNode["BILLT"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 BILLT");
                                        }
                                        if (headerNode["SHDATE"] != null)
                                        {
                                            // SHDATE is parsed with DateTime.Parse in the current
                                            // culture and compared with the whole
                                            // RequestedShipDate value, time part included. A
                                            // date-only reply parses to midnight, so a stored
                                            // value with any other time of day does not match.
                                            if (orderInfo.RequestedShipDate != DateTime.Parse(headerNode["SHDATE"].Attributes["value"].Value))
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 SHDATE");
                                        }
                                    }
                                }
                            }

                            // Handled independently of the header block: T_ITEM is processed even
                            // when T_HEADER is absent, and children are visited in the order the
                            // reply lists them.
                            if (xNodeParent.Name == "T_ITEM")
                            {
                                XmlNodeList resultSubNodes = xNodeParent.ChildNodes;
                                foreach (XmlNode itemNode in resultSubNodes)
                                {
                                    if (itemNode.Name == "ZSD10")
                                    {
                                        //2.验证行项
                                        OrderDetailInfo orderDetailInfo = new OrderDetailInfo();
                                        if (itemNode["VBELN"] != null)
                                        {
                                            orderDetailInfo.ExternOrderID = itemNode["VBELN"].Attributes["value"].Value;
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 VBELN");
                                        }
                                        if (itemNode["POSNR"] != null)
                                        {
                                            orderDetailInfo.ExternLineID = itemNode["POSNR"].Attributes["value"].Value;
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 POSNR");
                                        }

                                        //遍历核对数组 
                                        int compareCount = 0;
                                        // The same exactly-one rule as the receipt check applies:
                                        // the reply item's VBELN and POSNR must match the
                                        // ExternOrderID and ExternLineID of exactly one local
                                        // line, whose object then replaces orderDetailInfo. If
                                        // OrderDetailInfos came back null, this loop throws
                                        // NullReferenceException.
                                        foreach (OrderDetailInfo tempOrderDetailInfo in orderInfo.OrderDetailInfos)
                                        {
                                            if (orderDetailInfo.ExternOrderID == tempOrderDetailInfo.ExternOrderID)
                                            {
                                                if (orderDetailInfo.ExternLineID == tempOrderDetailInfo.ExternLineID)
                                                {
                                                    orderDetailInfo = tempOrderDetailInfo;
                                                    compareCount++;
                                                }
                                            }
                                        }

                                        if (compareCount != 1)
                                        {
                                            throw new Exception("反查发货订单错误");
                                        }

                                        // The matched line is compared item by item: BSTKD to
                                        // Udf3, POSEX to Udf1, MATNR to SkuID, KDMAT to Udf2,
                                        // LFIMG to PickedQty, WERKS to Udf4, LGORT to Udf5, KBETR
                                        // to Udf6 and KPEIN to Udf7. These are the elements
                                        // ShippingDelivery sends, except that there LFIMG carries
                                        // ShippedQty, while here it is compared with PickedQty.
                                        if (itemNode["BSTKD"] != null)
                                        {
                                            if (orderDetailInfo.Udf3 != itemNode["BSTKD"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 BSTKD");
                                        }
                                        if (itemNode["POSEX"] != null)
                                        {
                                            if (orderDetailInfo.Udf1 != itemNode["POSEX"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 POSEX");
                                        }
                                        if (itemNode["MATNR"] != null)
                                        {
                                            if (orderDetailInfo.SkuID != itemNode["MATNR"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 MATNR");
                                        }
                                        if (itemNode["KDMAT"] != null)
                                        {
                                            if (orderDetailInfo.Udf2 != itemNode["KDMAT"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 KDMAT");
                                        }
                                        if (itemNode["LFIMG"] != null)
                                        {
                                            // LFIMG is parsed with Decimal.Parse in the current
                                            // culture and compared for equality, so 5 and 5.00
                                            // match, while non-numeric text throws a
                                            // FormatException.
                                            if (orderDetailInfo.PickedQty != Decimal.Parse(itemNode["LFIMG"].Attributes["value"].Value))
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 LFIMG");
                                        }
                                        if (itemNode["WERKS"] != null)
                                        {
                                            if (orderDetailInfo.Udf4 != itemNode["WERKS"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 WERKS");
                                        }
                                        if (itemNode["LGORT"] != null)
                                        {
                                            if (orderDetailInfo.Udf5 != itemNode["LGORT"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 LGORT");
                                        }
                                        if (itemNode["KBETR"] != null)
                                        {
                                            if (orderDetailInfo.Udf6 != itemNode["KBETR"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 KBETR");
                                        }
                                        if (itemNode["KPEIN"] != null)
                                        {
                                            if (orderDetailInfo.Udf7 != itemNode["KPEIN"].Attributes["value"].Value)
                                            {
                                                throw new Exception("反查发货订单错误");
                                            }
                                        }
                                        else
                                        {
                                            throw new Exception("文档中未匹配到 KPEIN");
                                        }
                                    }
                                }
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnStr;
        }

        /// <summary>
        /// 发货过账
        /// </summary>
        /// <param name="ordersInfo"></param>
        /// <returns></returns>
        public string ShippingDelivery(OrdersInfo ordersInfo)
        {
            // Posts the shipment of an order through SODeliveryPost and returns the E_RETURN value
            // from the reply. The order's lines are always reloaded from the database, replacing
            // any OrderDetailInfos the caller set, so the quantities sent are the stored
            // ShippedQty values. A null order or a null reply returns an empty string; a missing
            // external order ID, or a reply child without E_RETURN, throws to the caller.
            string dataBaseID = this.dataBaseID[0];
            string returnStr = string.Empty;
            try
            {
                if (ordersInfo != null)
                {
                    ordersInfo.OrderDetailInfos = orderDetailDA.GetOrderDetailListByOrderID(ordersInfo.OrderID, dataBaseID, pubParasInfo);

                    #region webservice参数
                    StringBuilder paraObj = new StringBuilder();
                    paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <ZRFCFORWMS04> ");
                    if (!string.IsNullOrEmpty(ordersInfo.ExternOrderID))
                    {
                        paraObj.Append(" <D_VBELN value=\"" + ordersInfo.ExternOrderID + "\"></D_VBELN> ");
                    }
                    else
                    {
                        throw new Exception("发货订单没有外部订单号,无法查询发货单信息!");
                    }

                    // When the order has no stored lines, the T_ITEM element is left out and only
                    // the header ID is sent.
                    if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                    {
                        paraObj.Append(" <T_ITEM> ");
                        foreach (OrderDetailInfo orderDetailInfo in ordersInfo.OrderDetailInfos)
                        {
                            paraObj.Append(" <ZSD10> ");
                            paraObj.Append(" <VBELN value=\"" + orderDetailInfo.ExternOrderID + "\"></VBELN> ");
                            paraObj.Append(" <POSNR value=\"" + orderDetailInfo.ExternLineID + "\"></POSNR> ");
                            paraObj.Append(" <BSTKD value=\"" + orderDetailInfo.Udf3 + "\"></BSTKD> ");
                            paraObj.Append(" <POSEX value=\"" + orderDetailInfo.Udf1 + "\"></POSEX> ");
                            paraObj.Append(" <MATNR value=\"" + orderDetailInfo.SkuID + "\"></MATNR> ");
                            paraObj.Append(" <KDMAT value=\"" + orderDetailInfo.Udf2 + "\"></KDMAT> ");
                            // ShippedQty is formatted by ToString in the current culture. The
                            // other values are the line's external IDs, SKU and Udf1 to Udf7, in
                            // the element positions that SODelivery checks them against.
                            paraObj.Append(" <LFIMG value=\"" + orderDetailInfo.ShippedQty.ToString() + "\"></LFIMG> ");
                            paraObj.Append(" <WERKS value=\"" + orderDetailInfo.Udf4 + "\"></WERKS> ");
                            paraObj.Append(" <LGORT value=\"" + orderDetailInfo.Udf5 + "\"></LGORT> ");
                            paraObj.Append(" <KBETR value=\"" + orderDetailInfo.Udf6 + "\"></KBETR> ");
                            paraObj.Append(" <KPEIN value=\"" + orderDetailInfo.Udf7 + "\"></KPEIN> ");
                            paraObj.Append(" </ZSD10> ");
                        }
                        paraObj.Append(" </T_ITEM> ");
                    }
                    paraObj.Append(" </ZRFCFORWMS04> ");
                    #endregion

                    #region 远程调用WebSerivce
                    object pOCheckResultObj = ExecuteMethod<IServiceHosting>(serviceHostingUrl,
                                                                             "SODeliveryPost",
                                                                              paraObj.ToString()
                                                                             );
                    #endregion

                    #region 解析远程调用结果
                    if (pOCheckResultObj != null)
                    {
                        string pOCheckResultStr = pOCheckResultObj as string;
                        XmlDocument xmldoc = new XmlDocument();
                        xmldoc.XmlResolver = null;
                        xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                        XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                        // Every direct child of the reply root must contain E_RETURN, and the last
                        // child's value is the one returned.
                        foreach (XmlNode xNodeParent in lstParentNodes)
                        {
                            if (xNodeParent["E_RETURN"] != null)
                            {
                                returnStr = xNodeParent["E_RETURN"].Attributes["value"].Value;                               
                            }
                            else
                            {
                                throw new Exception("文档中未匹配到 E_RETURN");
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnStr;
        }

        /// <summary>
        /// 发货确认返回Webservice
        /// </summary>
        /// <param name="deliveryOrderInfo"></param>
        /// <returns></returns>
        public List<string> SignForFeedbackInformation(DeliveryOrderInfo deliveryOrderInfo)
        {
            // Sends sign-in confirmations to SODeliverySignIn and collects one E_RETURN value per
            // call, in call order. The shipment code (ExternOrderId2) and the sign value (Udf1)
            // always come from the header; only VBELN varies between calls. A null argument, or a
            // DocType other than ORDER or WAVE, produces an empty list, and exceptions propagate
            // to the caller.
            string dataBaseID = this.dataBaseID[0];
            string returnStr = string.Empty;
            List<string> returnStrLists = new List<string>();
            try
            {
                //筛选派车单状态修改
                if (deliveryOrderInfo != null)
                {
                    #region 【1.调用WebService】
                    StringBuilder paraObj = new StringBuilder();

                    // ORDER makes one call for the header's own ExternOrderID; a null reply adds
                    // nothing to the list.
                    if (deliveryOrderInfo.DocType == "ORDER")
                    {
                        paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <ZRFCFORWMS05> ");
                        paraObj.Append(" <SHCODE value=\"" + deliveryOrderInfo.ExternOrderId2 + "\"></SHCODE> ");
                        paraObj.Append(" <VBELN value=\"" + deliveryOrderInfo.ExternOrderID + "\"></VBELN> ");
                        paraObj.Append(" <SHSIGN value=\"" + deliveryOrderInfo.Udf1 + "\"></SHSIGN> ");
                        paraObj.Append(" </ZRFCFORWMS05> ");

                        #region 远程调用WebSerivce
                        object pOCheckResultObj = ExecuteMethod<IServiceHosting>(serviceHostingUrl,
                                                                                 "SODeliverySignIn",
                                                                                  paraObj.ToString()
                                                                                 );
                        #endregion

                        #region 解析远程调用结果
                        if (pOCheckResultObj != null)
                        {
                            string pOCheckResultStr = pOCheckResultObj as string;
                            XmlDocument xmldoc = new XmlDocument();
                            xmldoc.XmlResolver = null;
                            xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                            XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                            foreach (XmlNode xNodeParent in lstParentNodes)
                            {
                                if (xNodeParent["E_RETURN"] != null)
                                {
                                    returnStr = xNodeParent["E_RETURN"].Attributes["value"].Value;
                                }
                                else
                                {
                                    throw new Exception("文档中未匹配到 E_RETURN");
                                }
                            }
                            returnStrLists.Add(returnStr);
                        }
                        #endregion
                    }
                    else if (deliveryOrderInfo.DocType == "WAVE")
                    {
                        // WAVE makes one call per distinct ExternOrderID among the detail rows, in
                        // first-seen order. For rows with IDs A, A and B, A is called and
                        // recorded, the second A is skipped, and B is called, giving two calls and
                        // at most two results.
                        List<string> tempOrderIDLists = new List<string>();
                        if (deliveryOrderInfo.DeliveryOrderDetailInfos != null && deliveryOrderInfo.DeliveryOrderDetailInfos.Count > 0)
                        {
                            foreach (DeliveryOrderDetailInfo deliveryOrderDetailInfo in deliveryOrderInfo.DeliveryOrderDetailInfos)
                            {
                                if (!tempOrderIDLists.Contains(deliveryOrderDetailInfo.ExternOrderID))
                                {
                                    // The builder is reused across iterations, so it is cleared
                                    // before each request is built.
                                    paraObj.Clear();
                                    paraObj.Append("<?xml version=\"1.0\" encoding=\"utf-8\" ?> <ZRFCFORWMS05> ");
                                    paraObj.Append(" <SHCODE value=\"" + deliveryOrderInfo.ExternOrderId2 + "\"></SHCODE> ");
                                    paraObj.Append(" <VBELN value=\"" + deliveryOrderDetailInfo.ExternOrderID + "\"></VBELN> ");
                                    paraObj.Append(" <SHSIGN value=\"" + deliveryOrderInfo.Udf1 + "\"></SHSIGN> ");
                                    paraObj.Append(" </ZRFCFORWMS05> ");

                                    #region 远程调用WebSerivce
                                    object pOCheckResultObj = ExecuteMethod<IServiceHosting>(serviceHostingUrl,
                                                                                             "SODeliverySignIn",
                                                                                              paraObj.ToString()
                                                                                             );
                                    #endregion

                                    #region 解析远程调用结果
                                    if (pOCheckResultObj != null)
                                    {
                                        string pOCheckResultStr = pOCheckResultObj as string;
                                        XmlDocument xmldoc = new XmlDocument();
                                        xmldoc.XmlResolver = null;
                                        xmldoc.Load(new MemoryStream(Encoding.GetEncoding("GB2312").GetBytes(pOCheckResultStr)));

                                        XmlNodeList lstParentNodes = xmldoc.DocumentElement.ChildNodes;
                                        foreach (XmlNode xNodeParent in lstParentNodes)
                                        {
                                            if (xNodeParent["E_RETURN"] != null)
                                            {
                                                returnStr = xNodeParent["E_RETURN"].Attributes["value"].Value;
                                            }
                                            else
                                            {
                                                throw new Exception("文档中未匹配到 E_RETURN");
                                            }
                                        }
                                        returnStrLists.Add(returnStr);
                                    }
                                    #endregion

                                    // The ID is recorded after its call completes, even when the
                                    // reply was null, so later rows with the same ID are not sent
                                    // again.
                                    tempOrderIDLists.Add(deliveryOrderDetailInfo.ExternOrderID);
                                }                               
                            }
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }

            return returnStrLists;
        }

        #endregion

        /// <summary>
        /// 远程调用执行webservice方法
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="pUrl">webservice地址</param>
        /// <param name="pMethodName">方法名</param>
        /// <param name="pParams">参数</param>
        /// <returns>webservice方法返回结果</returns>
        public object ExecuteMethod<T>(string pUrl, string pMethodName, params object[] pParams)
        {
            // Builds a WSHttpBinding with SecurityMode.None for pUrl, opens a channel typed as the
            // contract T, and calls the method named pMethodName on it by reflection, with pParams
            // as the argument array. The result comes back as object; every caller in this class
            // passes one XML string and applies "as string" to the result, which yields null for a
            // non-string result.
            EndpointAddress addr = new EndpointAddress(pUrl);
            System.ServiceModel.Channels.Binding point = null;
            WSHttpBinding wSHttpBinding = new WSHttpBinding(SecurityMode.None);
            // MaxReceivedMessageSize is assigned twice; the later assignment of 65,536,000 bytes
            // is the one in effect.
            wSHttpBinding.MaxReceivedMessageSize = 20971520;
            wSHttpBinding.CloseTimeout.Add(new TimeSpan(0, 30, 0));
            wSHttpBinding.OpenTimeout.Add(new TimeSpan(0, 30, 0));
            wSHttpBinding.ReceiveTimeout.Add(new TimeSpan(10, 10, 10));
            wSHttpBinding.SendTimeout.Add(new TimeSpan(0, 30, 0));
            wSHttpBinding.AllowCookies = false;
            wSHttpBinding.BypassProxyOnLocal = false;
            wSHttpBinding.MaxBufferPoolSize = 524288000;
            wSHttpBinding.MaxReceivedMessageSize = 65536000;
            wSHttpBinding.MessageEncoding = WSMessageEncoding.Text;
            wSHttpBinding.TextEncoding = Encoding.UTF8;
            wSHttpBinding.UseDefaultWebProxy = true;
            // Reader quotas limit how the reply XML is read: nesting depth 32, strings, arrays and
            // the name table up to 65,536,000, and 4096 bytes per read.
            wSHttpBinding.ReaderQuotas.MaxDepth = 32;
            wSHttpBinding.ReaderQuotas.MaxStringContentLength = 65536000;
            wSHttpBinding.ReaderQuotas.MaxArrayLength = 65536000;
            wSHttpBinding.ReaderQuotas.MaxBytesPerRead = 4096;
            wSHttpBinding.ReaderQuotas.MaxNameTableCharCount = 65536000;
            wSHttpBinding.Security.Transport.ClientCredentialType = HttpClientCredentialType.None;
            wSHttpBinding.Security.Transport.ProxyCredentialType = HttpProxyCredentialType.None;
            point = wSHttpBinding;

            // The using blocks dispose the factory and the channel when the call returns or
            // throws. The channel is cast to IDisposable because T is unconstrained; a using block
            // over a null reference simply skips disposal.
            using (ChannelFactory<T> channelFactory = new ChannelFactory<T>(point, addr))
            {
                T t = channelFactory.CreateChannel();
                using (t as IDisposable) 
                {
                    try
                    {
                        Type type = typeof(T);
                        // GetMethod searches only the contract type T, by exact case-sensitive
                        // name. The names used in this class are POCheck, MIGO, SODelivery,
                        // SODeliveryPost and SODeliverySignIn.
                        MethodInfo methodInfo = type.GetMethod(pMethodName);
                        return methodInfo.Invoke(t, pParams);
                    }
                    catch (TimeoutException)
                    {
                        ((ICommunicationObject)t).Abort();
                        // Each catch aborts the channel and rethrows with a bare throw, so the
                        // caller gets the original exception and stack. MethodInfo.Invoke wraps
                        // exceptions raised by the called operation in TargetInvocationException,
                        // and those reach the final general catch.
                        throw;
                    }
                    catch (CommunicationException)
                    {
                        ((ICommunicationObject)t).Abort();
                        throw;
                    }
                    catch (Exception)
                    {
                        ((ICommunicationObject)t).Abort();
                        throw;
                    }
                }
            }
        }
    
        #region 批量订单Xml      
        /// <summary>
        /// 接受发货订单XML报文
        /// </summary>
        /// <param name="ordersInfoList"></param>
        /// <returns></returns>
        public string InsertOrdersByWebService(List<OrdersInfo> ordersInfoList)
        {
            // Imports a batch of outbound orders in one transaction. For each order it validates
            // owner, consignee and order ID, assigns an ID when none is given, creates in-transit
            // header and lines for TRANSFER orders, fills each line from its SKU and pack, and
            // inserts the order and its lines. After the commit, each TRANSFER order is allocated,
            // pick-confirmed and shipped through OutboundMgtBLL. It returns "OK" or the message of
            // the exception that was caught; in both cases the finally block writes the EDI log
            // list and closes the connection.
            DataBase inst = new DataBase();
            DbConnection conn = inst.connection;
            conn.Open();
            DbTransaction ts = conn.BeginTransaction();

            // Stays "OK" unless an exception is caught, in which case the exception's message
            // becomes the return value.
            string returStr = "OK";
            // Holds the order being processed so the failure log can name it. It is set only in
            // the first loop, so a failure during the post-commit transfer processing is logged
            // under the last order of the batch.
            OrdersInfo ordersLog = null;
            // Records that the transaction has been committed, so an exception from the
            // post-commit shipping steps skips the rollback. In that case the inserted orders stay
            // in the database while the return value reports the error.
            bool committed = false;

            // Success entries accumulate here and are written only in finally. A failure replaces
            // the whole list with one failure entry, so a batch logs either one success per order
            // or a single failure.
            List<EdiLogInfo> ediLogInfoLists = new List<EdiLogInfo>();

            try
            {
                foreach (OrdersInfo ordersInfo in ordersInfoList)
                {
                    #region 插入Origins处理
                    // The incoming WhID is used unchanged as the database path for every call on
                    // this order, then blanked before insertion. Unlike the receipt import, no
                    // separator is appended, and the restore after InsertOrders drops the last
                    // character, so the caller's WhID is expected to end with the separator.
                    string parentPath = ordersInfo.WhID;
                    ordersInfo.WhID = string.Empty;
                    ordersLog = ordersInfo;

                    //1.货主检查
                    if (!ownerDA.CheckTradePartnerIDUnique(ordersInfo.OwnerID, parentPath))
                    {
                        // Owner, consignee and existing-order-ID problems are reported through
                        // PublicMethod alert codes in the caller's language, while a missing SKU
                        // below throws a plain exception. These lookups take no transaction
                        // objects; transfer number generation, the pack lookup and all inserts
                        // receive inst and ts.
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_004", pubParasInfo.UserLanguage, new List<string>() { ordersInfo.OwnerID });
                    }
                    //4.客户检查
                    if (!string.IsNullOrEmpty(ordersInfo.ConsigneeID))
                    {
                        if (!customerDA.CheckCustomerIDUnique(ordersInfo.ConsigneeID, parentPath))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F2120_001", pubParasInfo.UserLanguage, new List<string>() { ordersInfo.ConsigneeID });
                        }
                    }
                    //5.发货单ID获取
                    if (!string.IsNullOrEmpty(ordersInfo.OrderID))
                    {
                        // CheckOrdersIDUnique returning true means the supplied ID already exists,
                        // and alert F7100_005 is raised. An empty ID is replaced by the next
                        // number from the ORDERS sequence for this path.
                        if (ordersDA.CheckOrdersIDUnique(ordersInfo.OrderID, parentPath))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F7100_005", pubParasInfo.UserLanguage, new List<string>() { ordersInfo.OrderID });
                        }
                    }
                    else
                    {
                        ordersInfo.OrderID = commonMethod.GenNextNumStr("ORDERS", parentPath);
                    }

                    string tempIntransitID = string.Empty;
                    // Type is compared case-insensitively through ToUpper, so "transfer" and
                    // "Transfer" both create an in-transit record. A null Type throws
                    // NullReferenceException and rolls back the whole batch.
                    if (ordersInfo.Type.ToUpper() == "TRANSFER")
                    {
                        // The in-transit number comes from the INTRANSIT sequence keyed by
                        // dataBaseID[0], inside the transaction, rather than from parentPath as
                        // the order number does.
                        tempIntransitID = commonMethod.GenNextNumStr(inst, ts, "INTRANSIT", dataBaseID[0]);
                        IntransitInfo intransitInfo = new IntransitInfo();
                        intransitInfo.IntransitID = tempIntransitID;
                        // Both warehouse IDs go through int.Parse: the source from this instance's
                        // warehouse name and the destination from the order's DestWhDbID.
                        // Non-numeric values throw FormatException and roll back every order of
                        // the batch.
                        intransitInfo.SrcWhDbID = int.Parse(strCurrentWhName);
                        intransitInfo.DestWhDbID = int.Parse(ordersInfo.DestWhDbID);
                        intransitInfo.OwnerID = ordersInfo.OwnerID;
                        intransitInfo.OrderID = ordersInfo.OrderID;
                        intransitInfo.ReceiptID = "";
                        intransitInfo.OrderDate = ordersInfo.OrderDate;
                        intransitInfo.Status = "New";
                        intransitInfo.ActualShipDate = ordersInfo.ActualShipDate;
                        intransitInfo.ExpectedReceiptDate = ordersInfo.DeliveryDate;
                        intransitInfo.IsActive = "Y";
                        intransitInfo.CreatedBy = ordersInfo.CreatedBy;
                        intransitInfo.UpdatedBy = ordersInfo.UpdatedBy;
                        intransitInfo.CreatedDate = DateTime.Now;
                        intransitInfo.UpdatedDate = DateTime.Now;

                        // The in-transit header is inserted before the order so that the order can
                        // carry its IntransitID. This call receives the whole dataBaseID list
                        // rather than a path.
                        IntransitDA.InsertIntransit(inst, ts, intransitInfo, dataBaseID);
                    }
                    if (!string.IsNullOrEmpty(tempIntransitID))
                    {
                        ordersInfo.IntransitID = tempIntransitID;
                    }
                    //6.发货单处理
                    ordersDA.InsertOrders(inst, ts, ordersInfo, parentPath);
                    // Restores WhID by dropping the last character of the path, so "wh1." becomes
                    // "wh1". The post-commit loop compares this value with "wh2" and appends "."
                    // again for the pick-detail lookup. An empty WhID makes Substring throw.
                    ordersInfo.WhID = parentPath.Substring(0, parentPath.Length - 1);
                    #endregion

                    #region 插入OrderDetails处理
                    if (ordersInfo.OrderDetailInfos != null && ordersInfo.OrderDetailInfos.Count > 0)
                    {
                        foreach (OrderDetailInfo orderDetailInfo in ordersInfo.OrderDetailInfos)
                        {
                            //1.SKU检查
                            if (!skuDA.CheckSkuIDUnique(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, parentPath))
                            {
                                // A SKU that does not exist for the line's owner aborts the whole
                                // batch; the message names the SKU and owner and becomes the
                                // return value.
                                throw new Exception("货品代码" + orderDetailInfo.SkuID + "/货主" + orderDetailInfo.OwnerID + "不存在,请重新输入!");
                            }
                            //3.插入子单        
                            if (ordersInfo.Type.ToUpper() == "TRANSFER")
                            {
                                // For transfers, the in-transit line is written before the order
                                // line is filled from the SKU, so it receives the PackID and UomID
                                // the caller supplied, not the values assigned further down.
                                // ReceiptLineID and ReceivedQty start at 0, and Qty copies
                                // OriginalQty.
                                IntransitDetailInfo intransitDetailInfo = new IntransitDetailInfo();
                                intransitDetailInfo.IntransitID = ordersInfo.IntransitID;
                                intransitDetailInfo.LineID = orderDetailInfo.LineID;
                                intransitDetailInfo.OrderLineID = orderDetailInfo.LineID;
                                intransitDetailInfo.ReceiptLineID = 0;//无入库单
                                intransitDetailInfo.OwnerID = orderDetailInfo.OwnerID;
                                intransitDetailInfo.SkuID = orderDetailInfo.SkuID;
                                intransitDetailInfo.UomID = orderDetailInfo.UomID;
                                intransitDetailInfo.PackID = orderDetailInfo.PackID;
                                intransitDetailInfo.Qty = orderDetailInfo.OriginalQty;
                                intransitDetailInfo.ShippedQty = orderDetailInfo.ShippedQty;
                                intransitDetailInfo.ReceivedQty = 0;
                                intransitDetailInfo.Status = IntransitStatus.New;
                                intransitDetailInfo.CreatedBy = orderDetailInfo.CreatedBy;
                                intransitDetailInfo.CreatedDate = orderDetailInfo.CreatedDate;
                                intransitDetailInfo.UpdatedBy = orderDetailInfo.UpdatedBy;
                                intransitDetailInfo.UpdatedDate = orderDetailInfo.UpdatedDate;
                                IntransitDetailDA.InsertIntransitDetail(inst, ts, intransitDetailInfo, dataBaseID);
                            }

                            //2.SKU信息计算              
                            orderDetailInfo.OrderID = ordersInfo.OrderID;
                            SkuInfo skuInfo = skuDA.GetSkuByID(orderDetailInfo.OwnerID, orderDetailInfo.SkuID, parentPath);
                            // Cube is the product of the SKU's width, height and length, for
                            // example 2 × 3 × 4 = 24. UnitPrice is the SKU cost price passed
                            // through a float parse, and ExtendedPrice multiplies it by
                            // OriginalQty, so cost 2.5 and quantity 4 give 10. Unlike the receipt
                            // import, weights and price always come from the SKU and overwrite
                            // values the caller sent.
                            orderDetailInfo.Length = skuInfo.Length;
                            orderDetailInfo.Height = skuInfo.Height;
                            orderDetailInfo.Width = skuInfo.Width;
                            orderDetailInfo.Cube = orderDetailInfo.Width * orderDetailInfo.Height * orderDetailInfo.Length;
                            orderDetailInfo.GrossWGT = skuInfo.GrossWgt;
                            orderDetailInfo.NetWGT = skuInfo.NetWgt;
                            orderDetailInfo.UnitPrice = (double)(float.Parse(skuInfo.CostPrice.ToString()));
                            orderDetailInfo.ExtendedPrice = orderDetailInfo.UnitPrice * float.Parse(orderDetailInfo.OriginalQty.ToString());

                            // The pack is read inside the transaction. The line's pack and unit of
                            // measure are replaced by the SKU's pack and that pack's first unit,
                            // PackUom1.
                            PackInfo packInfo = packDA.GetPackByID(inst, ts, skuInfo.PackID, parentPath);
                            orderDetailInfo.PackID = skuInfo.PackID;
                            orderDetailInfo.UomID = packInfo.PackUom1;
                            orderDetailInfo.SkuDescr = skuInfo.Descr;
                            orderDetailInfo.PreallocateRuleID = skuInfo.PreallocateRuleID;
                            orderDetailInfo.AllocateRuleID = skuInfo.AllocateRuleID;
                            orderDetailInfo.SkuRotation = skuInfo.RotationRuleID;

                            //3.给OrdersDetails[Lot]字段赋特殊值
                            orderDetailInfo.LotAttr09 = "OK";


                            orderDetailDA.InsertOrderDetail(inst, ts, orderDetailInfo, parentPath);
                        }
                    }
                    #endregion

                    // A success entry is prepared for each order but persisted only in finally; a
                    // later failure anywhere in the batch discards it.
                    EdiLogInfo ediLogInfo = new EdiLogInfo();
                    ediLogInfo.WhID = string.Empty;
                    ediLogInfo.LogDate = DateTime.Now;
                    ediLogInfo.IsSuccess = "成功";
                    ediLogInfo.LogDescr = "发货订单" + ordersInfo.OrderID + "插入成功";
                    ediLogInfo.UserID = "PRILALIOWebService";
                    ediLogInfo.Udf1 = "新增";
                    ediLogInfo.Udf2 = "发货订单号:" + ordersInfo.OrderID;
                    ediLogInfo.Udf3 = "外部订单号" + ordersInfo.ExternOrderID;
                    ediLogInfo.Udf4 = "货主名称:" + ordersInfo.OwnerID;
                    ediLogInfoLists.Add(ediLogInfo);

                }

                // All orders and lines of the batch become visible together here. The transfer
                // processing that follows runs in separate operations outside this transaction.
                ts.Commit();
                committed = true;

                foreach (OrdersInfo ordersInfo in ordersInfoList)
                {
                    // Post-commit work for each transfer: choose the warehouse configuration by
                    // WhID ("wh2", otherwise "wh1") and, when one is found, point
                    // pubParasInfo.CurrentWH at it; then allocate, confirm every resulting pick
                    // and ship the order. Because pubParasInfo is shared with the caller, its
                    // CurrentWH stays changed after the method returns.
                    if (ordersInfo.Type.ToUpper() == "TRANSFER")
                    {
                        DbConfigBLL dbConfigBll = new DbConfigBLL();
                        //调拨出库单方法:【1】切换数据库【2】分配 
                        DbConfigInfo dbConfigInfo = new DbConfigInfo();
                        if (ordersInfo.WhID == "wh2")
                        {
                            dbConfigInfo = (DbConfigInfo)dbConfigBll.GetDbConfigByDbLoginID("wh2");
                        }
                        else
                        {
                            dbConfigInfo = (DbConfigInfo)dbConfigBll.GetDbConfigByDbLoginID("wh1");
                        }
                        if (dbConfigInfo != null)
                        {
                            pubParasInfo.CurrentWH = dbConfigInfo.WhDbID.ToString();
                        }

                        string ret = string.Empty;

                        OutboundMgtBLL outboundBll = new OutboundMgtBLL(pubParasInfo);
                        ret = outboundBll.AutoAllocate(ordersInfo.OrderID, pubParasInfo.UserID);

                        // Pick details are looked up with the dot-terminated path rebuilt from
                        // WhID. If none are found, picking and shipping are skipped for that order
                        // and no error is raised.
                        ordersInfo.PickDetailInfos = pickDetailDA.GetPickDetailByOrderID(ordersInfo.OrderID, ordersInfo.WhID + ".", pubParasInfo);
                        if (ordersInfo.PickDetailInfos != null && ordersInfo.PickDetailInfos.Count > 0)
                        {
                            List<string> pickdetailkeys = new List<string>();
                            List<string> dropid = new List<string>();
                            foreach (PickDetailInfo pickDetailInfo in ordersInfo.PickDetailInfos)
                            {
                                pickdetailkeys.Add(pickDetailInfo.PickDetailID);
                                // ConfirmPicked takes parallel lists, so one drop ID "Pickto" is
                                // added for each pick detail ID to keep both lists the same
                                // length.
                                dropid.Add("Pickto");
                            }
                            ret = outboundBll.ConfirmPicked(pickdetailkeys, dropid, pubParasInfo.UserID);

                            List<string> orderids = new List<string>();
                            orderids.Add(ordersInfo.OrderID);
                            // Ships by order ID, passing the current time converted to a string in
                            // the current culture's format.
                            ret = outboundBll.ShippedByOrderID(orderids, DateTime.Now.ToString(), pubParasInfo.UserID);

                        }
                    }
                }

            }
            catch (Exception ex)
            {
                // Rolls back only when the failure happened before the commit; a failure in the
                // transfer steps leaves the committed orders in place.
                if (!committed)
                {
                    ts.Rollback();
                }

                ediLogInfoLists = new List<EdiLogInfo>();

                EdiLogInfo ediLogInfo = new EdiLogInfo();
                ediLogInfo.WhID = string.Empty;
                ediLogInfo.LogDate = DateTime.Now;
                ediLogInfo.IsSuccess = "异常";
                // The failure entry names the order recorded in ordersLog and carries the
                // exception message, and the same message is returned to the caller.
                ediLogInfo.LogDescr = "发货订单" + ordersLog.OrderID + "插入失败:" + ex.Message;
                ediLogInfo.UserID = "PRILALIOWebService";
                ediLogInfo.Udf1 = "新增";
                ediLogInfo.Udf2 = "发货订单号:" + ordersLog.OrderID;
                ediLogInfo.Udf3 = "外部订单号" + ordersLog.ExternOrderID;
                ediLogInfo.Udf4 = "货主名称:" + ordersLog.OwnerID;
                ediLogInfoLists.Add(ediLogInfo);

                returStr = ex.Message;
            }
            finally
            {
                // Runs on success and failure alike: it writes the collected entries (one per
                // order, or the single failure entry) and closes the connection. The log insert
                // takes no transaction objects and runs after the commit or rollback.
                edilogDA.InsertEdiLogs(ediLogInfoLists);
                conn.Close();//关闭连接
            }
    
            return returStr;
        }

        /// <summary>
        /// 接受入库订单XML报文
        /// </summary>
        /// <param name="receiptInfoList"></param>
        /// <returns></returns>
        public string InsertReceiptByWebService(List<ReceiptInfo> receiptInfoList)
        {
            // Imports a batch of inbound receipts in one transaction. It validates owner, vendor
            // and receipt ID, assigns or prefixes the ID, inserts the header, then fills each line
            // from its SKU and pack and inserts it. On success it returns "OK"; otherwise it rolls
            // everything back and returns the exception's message. EDI logging and closing the
            // connection happen in finally, as in the order import.
            DataBase inst = new DataBase();
            DbConnection conn = inst.connection;
            conn.Open();
            DbTransaction ts = conn.BeginTransaction();
            
            // Also serves as the working receipt ID within each iteration (supplied, generated,
            // then prefixed) and is reset to "OK" after each receipt, so a successful batch
            // returns "OK" rather than an ID.
            string returStr = "OK";
            ReceiptInfo receiptLog = null;

            List<EdiLogInfo> ediLogInfoLists = new List<EdiLogInfo>();

            try
            {
                foreach (ReceiptInfo receiptInfo in receiptInfoList)
                {
                    #region 插入Receipt处理
                    // A dot is appended to the incoming WhID to form the path, so "wh1" becomes
                    // "wh1.". WhID is then blanked before insertion and, unlike in the order
                    // import, not restored afterwards.
                    string parentPath = receiptInfo.WhID + ".";
                    receiptInfo.WhID = string.Empty;
                    receiptLog = receiptInfo;

                    //1.货主检查
                    if (!ownerDA.CheckTradePartnerIDUnique(receiptInfo.OwnerID, parentPath))
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_004", pubParasInfo.UserLanguage, new List<string>() { receiptInfo.OwnerID });
                    }
                    //3.供应商检查
                    if (!string.IsNullOrEmpty(receiptInfo.VendorID))
                    {
                        IVendorDA vendorDA = DataAccess.CreateVendorDA();
                        // The vendor check, receipt ID check, number generation, owner lookup and
                        // pack lookup run with the transaction objects; the owner existence check
                        // and the SKU reads do not.
                        if (!vendorDA.CheckVendorIDUnique(inst, ts, receiptInfo.VendorID, parentPath))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F4200_006", pubParasInfo.UserLanguage, new List<string>() { receiptInfo.VendorID });
                        }
                    }

                    if (!string.IsNullOrEmpty(receiptInfo.ReceiptID))
                    {
                        // A supplied ID that already exists raises alert F4200_007; otherwise the
                        // supplied ID is kept. An empty ID is replaced by the next RECEIPT number
                        // for this path.
                        if (receiptDA.CheckReceiptIDUnique(inst, ts, receiptInfo.ReceiptID, parentPath))
                        {
                            PublicMethod.GetInstance().ShowAlertMessage("F4200_007", pubParasInfo.UserLanguage, new List<string>() { receiptInfo.ReceiptID });
                        }
                        else
                        {
                            returStr = receiptInfo.ReceiptID;
                        }
                    }
                    else
                    {
                        returStr = commonMethod.GenNextNumStr(inst, ts, "RECEIPT", parentPath);
                    }

                    //拼接入库单ID的前缀
                    TradePartnerInfo tradePartnerInfo = ownerDA.GetTradePartnerByID(inst,ts, receiptInfo.OwnerID, parentPath);
                    // When the owner has an AsnAlphaPrefix, it is put in front of the ID whether
                    // that ID was supplied or generated, so prefix "AS" and number "0000123" give
                    // "AS0000123". If the owner record cannot be read, alert F4200_008 is raised
                    // instead.
                    if (tradePartnerInfo != null && !string.IsNullOrEmpty(tradePartnerInfo.OwnerID))
                    {
                        if (!string.IsNullOrEmpty(tradePartnerInfo.AsnAlphaPrefix))
                        {
                            returStr = tradePartnerInfo.AsnAlphaPrefix + returStr;
                        }
                    }
                    else
                    {
                        PublicMethod.GetInstance().ShowAlertMessage("F4200_008", pubParasInfo.UserLanguage, new List<string>() { receiptInfo.OwnerID });
                    }
                
                    // The final ID goes to the header and, below, to every line's ReceiptID and
                    // LotAttr10, so the lines and lot attributes carry the prefixed ID.
                    receiptInfo.ReceiptID = returStr;
                    receiptDA.InsertReceipt(inst, ts, receiptInfo, parentPath);
                    #endregion

                    #region 插入ReceiptDetails处理
                    if (receiptInfo.ReceiptDetailInfos != null && receiptInfo.ReceiptDetailInfos.Count > 0)
                    {
                        foreach (ReceiptDetailInfo receiptDetailInfo in receiptInfo.ReceiptDetailInfos)
                        {
                            //1.SKU检查
                            if (!skuDA.CheckSkuIDUnique(receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, parentPath))
                            {
                                throw new Exception("货品代码" + receiptDetailInfo.SkuID + "/货主" + receiptDetailInfo.OwnerID + "不存在,请重新输入!");
                            }
                            //3.插入子单            
                            //2.SKU信息计算              
                            receiptDetailInfo.ReceiptID = returStr;
                            SkuInfo skuInfo = skuDA.GetSkuByID(receiptDetailInfo.OwnerID, receiptDetailInfo.SkuID, parentPath);
                            receiptDetailInfo.Length = skuInfo.Length;
                            receiptDetailInfo.Height = skuInfo.Height;
                            receiptDetailInfo.Width = skuInfo.Width;
                            receiptDetailInfo.Cube = receiptDetailInfo.Width * receiptDetailInfo.Height * receiptDetailInfo.Length;

                            // The caller's weights and unit price are kept unless they are zero;
                            // only zero values fall back to the SKU's GrossWgt, NetWgt and cost
                            // price. ExtendedPrice is then UnitPrice × ExpectedQty, for example 3
                            // × 5 = 15, while Cube is always recomputed from the SKU dimensions.
                            if (receiptDetailInfo.GrossWgt == 0)
                            {
                                receiptDetailInfo.GrossWgt = skuInfo.GrossWgt;
                            }
                            if (receiptDetailInfo.NetWgt == 0)
                            {
                                receiptDetailInfo.NetWgt = skuInfo.NetWgt;
                            }
                            if (receiptDetailInfo.UnitPrice == 0)
                            {
                                receiptDetailInfo.UnitPrice = float.Parse(skuInfo.CostPrice.ToString());
                            }
                            receiptDetailInfo.ExtendedPrice = receiptDetailInfo.UnitPrice * float.Parse(receiptDetailInfo.ExpectedQty.ToString());

                            // As in the order import, the line's pack and unit of measure are
                            // replaced by the SKU's pack and its first unit, PackUom1.
                            PackInfo packInfo = packDA.GetPackByID(inst, ts, skuInfo.PackID, parentPath);
                            receiptDetailInfo.PackID = skuInfo.PackID;
                            receiptDetailInfo.UomID = packInfo.PackUom1;
                            receiptDetailInfo.SkuDescr = skuInfo.Descr;

                           //3.给ReceiptDetails[Lot]字段赋特殊值

                            receiptDetailInfo.ReceiptLot.LotAttr09 = "OK";
                            // ReceiptLot must already be set on each incoming line, or this
                            // assignment throws and the batch rolls back. LotAttr09 receives OK
                            // and LotAttr10 the receipt ID.
                            receiptDetailInfo.ReceiptLot.LotAttr10 = returStr;

                            receiptDetailDA.InsertReceiptDetail(inst, ts, receiptDetailInfo, parentPath);
                        }
                    }
                    #endregion

                    returStr = "OK";
                    EdiLogInfo ediLogInfo = new EdiLogInfo();
                    ediLogInfo.WhID = string.Empty;
                    ediLogInfo.LogDate = DateTime.Now;
                    ediLogInfo.IsSuccess = "成功";
                    ediLogInfo.LogDescr = "入库单" + receiptInfo.ReceiptID + "插入成功";
                    ediLogInfo.UserID = "PRILALIOWebService";
                    ediLogInfo.Udf1 = "新增";
                    ediLogInfo.Udf2 = "入库单号:" + receiptInfo.ReceiptID;
                    ediLogInfo.Udf3 = "外部订单号" + receiptInfo.ExternalReceiptID;
                    ediLogInfo.Udf4 = "货主名称:" + receiptInfo.OwnerID;
                    ediLogInfoLists.Add(ediLogInfo);
                }
                // The commit is the last step of the try block, so any earlier exception leaves
                // nothing of the batch in the database.
                ts.Commit();                               

            }
            catch (Exception ex)
            {
                // The rollback is unconditional because the commit is the final statement of the
                // try block.
                ts.Rollback();             

                ediLogInfoLists = new List<EdiLogInfo>();

                EdiLogInfo ediLogInfo = new EdiLogInfo();
                ediLogInfo.WhID = string.Empty;
                ediLogInfo.LogDate = DateTime.Now;
                ediLogInfo.IsSuccess = "异常";
                // receiptLog.ReceiptID holds the caller's original value if the failure came
                // before the ID was assigned, and the final prefixed ID after that point.
                ediLogInfo.LogDescr = "入库单" + receiptLog.ReceiptID + "插入失败:" + ex.Message;
                ediLogInfo.UserID = "PRILALIOWebService";
                ediLogInfo.Udf1 = "新增";
                ediLogInfo.Udf2 = "入库单号:" + receiptLog.ReceiptID;
                ediLogInfo.Udf3 = "外部订单号" + receiptLog.ExternalReceiptID;
                ediLogInfo.Udf4 = "货主名称:" + receiptLog.OwnerID;
                ediLogInfoLists.Add(ediLogInfo);

                returStr = ex.Message;
            }
            finally
            {
                // The log entries are written after the commit or rollback without the transaction
                // objects, and then the connection is closed.
                edilogDA.InsertEdiLogs(ediLogInfoLists);
                conn.Close();//关闭连接
            }
    
            return returStr;
        }
        #endregion
    }
}
