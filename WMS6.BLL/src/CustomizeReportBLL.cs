/*
 * Builds filter lists for custom report queries and hands them, with the query entity, the session
 * parameters and the resolved database ID, to a shared report data-access object that returns each
 * report as a DataSet. A constructor first resolves the warehouse code into a list of database
 * IDs. Each report method then turns every non-empty field of its query entity into one condition
 * string and passes the list on. Date ranges are wrapped in quotes here, and some date fields
 * arrive as templates whose placeholder is swapped for a qualified column name. The flag-update
 * method passes two ID lists straight through to the same data-access object.
 */
using System;
using System.Collections.Generic;
using System.Data;

using WMS6.DALFactory;
using WMS6.IDAL;
using WMS6.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;

namespace WMS6.BLL
{
    public class CustomizeReportBLL
    {

        #region CustomizeReport数据对象初始化===================================
        ////在这里实例化数据访问类ICustomizeReportDA
        private static readonly ICustomizeReportDA CustomizeReport = DataAccess.CreateCustomizeReportDA();

        ////在这里实例化数据访问类ICommonMethodDA
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// Filled only by a constructor that receives a non-empty warehouse code. Every method
        /// reads element 0 as its target database, so an instance built with the parameterless
        /// constructor, or whose lookup returned null, throws NullReferenceException on its first
        /// call.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only after the database lookup succeeds.
        /// It stays null otherwise, and that null is passed unchanged into every data-access call
        /// below.
        /// </summary>
        private PubParasInfo pubParasInfo = null;     // 系统参数

        public CustomizeReportBLL() { }

        public CustomizeReportBLL(string currentWH)
        {
            // An empty warehouse code skips the lookup entirely, so dataBaseID keeps its null
            // default. Only the C002 alert is raised.
            if (!String.IsNullOrEmpty(currentWH))
            {
                // Returns null when the warehouse code cannot be resolved. That null is what
                // triggers the C001 alert below.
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
        /// Same resolution as the string constructor, but the alerts are raised in the caller's
        /// language. The session parameters are kept only on success.
        /// </summary>
        public CustomizeReportBLL(PubParasInfo tempPubParasInfo)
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
                    // The new instance is replaced at once. The field ends up referring to the
                    // caller's own object, so later changes the caller makes to it are seen here.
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

        #region Daily库存报表
        /// <summary>
        /// Daily库存报表
        /// </summary>
        /// <param name="inventoryQueryEntity">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetPELVAVIODailyInventoryRptDataSet(InventoryQueryEntity inventoryQueryEntity)
        {
            ////传入查询条件
            List<string> filterList = new List<string>();

            // Each entry is a column name followed directly by the raw entity value, with no
            // operator added here. The value must therefore carry its own comparison, e.g. OwnerID
            // "= 'X'" gives " OWNER_ID = 'X'".
            if (!String.IsNullOrEmpty(inventoryQueryEntity.OwnerID))
            {
                filterList.Add(" OWNER_ID " + inventoryQueryEntity.OwnerID);
            }
            if (!String.IsNullOrEmpty(inventoryQueryEntity.SkuClassDescr))
            {
                filterList.Add(" SKU_CLASS_NAME " + inventoryQueryEntity.SkuClassDescr);
            }
            if (!String.IsNullOrEmpty(inventoryQueryEntity.Sku))
            {
                filterList.Add(" SKU_ID " + inventoryQueryEntity.Sku);
            }
            if (!String.IsNullOrEmpty(inventoryQueryEntity.Descr))
            {
                filterList.Add(" SKU_DESCR " + inventoryQueryEntity.Descr);
            }
            if (!String.IsNullOrEmpty(inventoryQueryEntity.SkuGroup))
            {
                filterList.Add(" SKU_GROUP " + inventoryQueryEntity.SkuGroup);
            }           
            if (!String.IsNullOrEmpty(inventoryQueryEntity.QTY))
            {
                filterList.Add(" QTY " + inventoryQueryEntity.QTY);
            }
            // ExpiryDate arrives as a whole condition template rather than a bare value. The
            // spaces around the substituted column keep it from fusing with the tokens next to it,
            // e.g. "@ExpiryDate@>= D" becomes " LA.EXPIRY_DATE >= D".
            if (!String.IsNullOrEmpty(inventoryQueryEntity.ExpiryDate))
            {
                //自3.3.0.121补丁版本后该查询条件格式变为，如果该词窜包含Expiry_Date则需要前后都加空格
                filterList.Add(inventoryQueryEntity.ExpiryDate.Replace("@ExpiryDate@", " LA.EXPIRY_DATE "));
            }                 

            // The list may be empty when no field is filled in. The entity itself is passed as
            // well, so the data-access layer can read fields that were not turned into filters.
            return CustomizeReport.GetPELVAVIODailyInventoryRptDataSet(filterList, inventoryQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region 入出库库存报表
        /// <summary>
        /// 入出库库存报表
        /// </summary>
        /// <param name="pelvavioInOutStockInvRptQueryEntity">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetPELVAVIOInOutStockInvRptDataSet(PELVAVIOInOutStockInvRptQueryEntity pelvavioInOutStockInvRptQueryEntity)
        {
            ////传入查询条件
            List<string> filterList = new List<string>();

            if (!String.IsNullOrEmpty(pelvavioInOutStockInvRptQueryEntity.OWNER_ID))
            {
                // The columns here are qualified with the alias A where the report's query needs
                // to tell apart same-named columns. The other entries use bare column names.
                filterList.Add("A.OWNER_ID " + pelvavioInOutStockInvRptQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(pelvavioInOutStockInvRptQueryEntity.SKU_CLASS_ID))
            {
                filterList.Add(" SKU_CLASS_ID " + pelvavioInOutStockInvRptQueryEntity.SKU_CLASS_ID);
            }
            if (!String.IsNullOrEmpty(pelvavioInOutStockInvRptQueryEntity.SKU_ID))
            {
                filterList.Add(" A.SKU_ID " + pelvavioInOutStockInvRptQueryEntity.SKU_ID);
            }         
            if (!String.IsNullOrEmpty(pelvavioInOutStockInvRptQueryEntity.DESCR))
            {
                filterList.Add("DESCR " + pelvavioInOutStockInvRptQueryEntity.DESCR);
            }
            if (!String.IsNullOrEmpty(pelvavioInOutStockInvRptQueryEntity.SKU_GROUP))
            {
                filterList.Add(" SKU_GROUP " + pelvavioInOutStockInvRptQueryEntity.SKU_GROUP);
            }      

            // Same contract as the daily report: the raw condition strings, the entity, the
            // session parameters and the first database ID.
            return CustomizeReport.GetPELVAVIOInOutStockInvRptDataSet(filterList, pelvavioInOutStockInvRptQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion
        #region 入库表现报表
        /// <summary>
        /// 入库表现报表
        /// </summary>
        /// <param name="telroliaPerformanceReportQueryEntity">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetTELROLIAPerformanceReportByDataSet(TELROLIAPerformanceReportQueryEntity telroliaPerformanceReportQueryEntity)
        {
            ////传入查询条件
            List<string> filterList = new List<string>();

            //单据号
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.RECEIPT_ID))
            {
                // Every entry is alias-qualified. CREATED_DATE is a template whose
                // "@MOVEMENT_DATE@" placeholder becomes " M.MOVEMENT_DATE ". The start and end
                // bounds below, by contrast, are plain values that this method quotes itself.
                filterList.Add("R.RECEIPT_ID " + telroliaPerformanceReportQueryEntity.RECEIPT_ID);
            }
            //供货商城市
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.VENDOR_CITY))
            {
                filterList.Add(" R.VENDOR_CITY " + telroliaPerformanceReportQueryEntity.VENDOR_CITY);
            }
            //供应商名称
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.VENDOR_NAME))
            {
                // The VENDOR_NAME field is matched against the R.VENDOR_ID column. Its text is
                // appended the same way as the other filters.
                filterList.Add(" R.VENDOR_ID " + telroliaPerformanceReportQueryEntity.VENDOR_NAME);
            }
            //商品名称
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.SKU_ID))
            {
                filterList.Add(" RD.SKU_ID " + telroliaPerformanceReportQueryEntity.SKU_ID);
            }
            //批次号
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.EXTERNAL_LOT))
            {
                filterList.Add(" L.EXTERNAL_LOT " + telroliaPerformanceReportQueryEntity.EXTERNAL_LOT);
            }
            //创建时间
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.CREATED_DATE))
            {
                //自3.3.0.121补丁版本后该查询条件格式变为，如果该词窜包含MOVEMENT_DATE则需要前后都加空格
                filterList.Add(telroliaPerformanceReportQueryEntity.CREATED_DATE.Replace("@MOVEMENT_DATE@", " M.MOVEMENT_DATE "));
            }
            //出库单号
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.UDF10))
            {
                filterList.Add(" M.UDF10 " + telroliaPerformanceReportQueryEntity.UDF10);
            }
            //Serial
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.LOT_ATTR01))
            {
                // LOT_ATTR01 is matched against the lot attribute table aliased L2, separate from
                // the L alias used for EXTERNAL_LOT.
                filterList.Add(" L2.LOT_ATTR01 " + telroliaPerformanceReportQueryEntity.LOT_ATTR01);
            }          
            //入库开始时间
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.START_DATETIME))
            {
                // Unlike the other filters, this builds a complete inclusive comparison. Single
                // quotes are doubled so the value stays inside its literal, e.g. O'B becomes
                // 'O''B'.
                filterList.Add(" R.CREATED_DATE >='" + telroliaPerformanceReportQueryEntity.START_DATETIME.Replace("'", "''") + "'");
            }
            //入库结束时间
            if (!String.IsNullOrEmpty(telroliaPerformanceReportQueryEntity.END_DATETIME))
            {
                // Inclusive upper bound on R.CREATED_DATE. Combined with the start bound, it
                // restricts rows to the closed interval [START_DATETIME, END_DATETIME].
                filterList.Add("  R.CREATED_DATE <='" + telroliaPerformanceReportQueryEntity.END_DATETIME.Replace("'", "''") + "'");
            }

            return CustomizeReport.GetTELROLIAPerformanceReportByDataSet(filterList, telroliaPerformanceReportQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion
        #region 销售商品统计
        /// <summary>
        /// 销售商品统计
        /// </summary>
        /// <param name="lPSaleReportQueryEntity">待查询的对象</param>
        /// <returns>结果集</returns>
        public DataSet GetLPSaleReport(LPSaleReportQueryEntity lPSaleReportQueryEntity)
        {
            ////传入查询条件
            List<string> filterList = new List<string>();

            //货主
            if (!String.IsNullOrEmpty(lPSaleReportQueryEntity.OWNER_ID))
            {
                // Every filter in this report is qualified with alias A, and only four fields are
                // turned into conditions.
                filterList.Add(" A.OWNER_ID " + lPSaleReportQueryEntity.OWNER_ID);
            }
            //sku
            if (!String.IsNullOrEmpty(lPSaleReportQueryEntity.SKU_ID))
            {
                filterList.Add(" A.SKU_ID " + lPSaleReportQueryEntity.SKU_ID);
            }
            //商品描述
            if (!String.IsNullOrEmpty(lPSaleReportQueryEntity.DESCR))
            {
                filterList.Add(" A.DESCR " + lPSaleReportQueryEntity.DESCR);
            }
            //商品类别
            if (!String.IsNullOrEmpty(lPSaleReportQueryEntity.SKU_CLASS_ID))
            {
                filterList.Add(" A.SKU_CLASS_ID " + lPSaleReportQueryEntity.SKU_CLASS_ID);
            }          
            return CustomizeReport.GetLPSaleReport(filterList, lPSaleReportQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        #endregion

        #region SerialNo出库入库表
        /// <summary>
        /// Serial-number movement report. The receipt filters (R alias) and shipment filters (O
        /// alias) are both built into one list, so filling fields of both kinds narrows the same
        /// result.
        /// </summary>
        public DataSet GetVELRERASerialNoInOutReport(VELRERASerialNoInOutReportQueryEntity serialNoInOutReportQueryEntity)
        {
            //传入查询条件
            List<string> filterList = new List<string>();
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.OWNER_ID))
            {
                filterList.Add(" IT.OWNER_ID " + serialNoInOutReportQueryEntity.OWNER_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.SKU_ID))
            {
                filterList.Add(" IT.SKU_ID " + serialNoInOutReportQueryEntity.SKU_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.EXTERNAL_RECEIPT_ID))
            {
                filterList.Add(" R.EXTERNAL_RECEIPT_ID " + serialNoInOutReportQueryEntity.EXTERNAL_RECEIPT_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.VENDOR_ID))
            {
                filterList.Add(" R.VENDOR_ID " + serialNoInOutReportQueryEntity.VENDOR_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.BEGIN_RECEIPT_DATE))
            {
                // Receipt date bounds are inclusive and quote-escaped like the other date ranges.
                // An empty begin or end field leaves that side of the range open.
                filterList.Add(" R.RECEIPT_DATE >= '" + serialNoInOutReportQueryEntity.BEGIN_RECEIPT_DATE.Replace("'", "''") + "'");
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.END_RECEIPT_DATE))
            {
                filterList.Add(" R.RECEIPT_DATE <= '" + serialNoInOutReportQueryEntity.END_RECEIPT_DATE.Replace("'", "''") + "'");
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.EXTERNAL_ORDER_ID))
            {
                // EXTERNAL_ORDER_ID is matched against column O.EXTERN_ORDER_ID, and CUST_ID below
                // against O.CONSIGNEE_ID.
                filterList.Add(" O.EXTERN_ORDER_ID " + serialNoInOutReportQueryEntity.EXTERNAL_ORDER_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.CUST_ID))
            {
                filterList.Add(" O.CONSIGNEE_ID " + serialNoInOutReportQueryEntity.CUST_ID);
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.BEGIN_SHIP_DATE))
            {
                // Ship-date bounds use ACTUAL_SHIP_DATE, not a planned date, with the same
                // inclusive, quote-doubled form as the receipt dates.
                filterList.Add(" O.ACTUAL_SHIP_DATE >= '" + serialNoInOutReportQueryEntity.BEGIN_SHIP_DATE.Replace("'", "''") + "'");
            }
            if (!String.IsNullOrEmpty(serialNoInOutReportQueryEntity.END_SHIP_DATE))
            {
                filterList.Add(" O.ACTUAL_SHIP_DATE <= '" + serialNoInOutReportQueryEntity.END_SHIP_DATE.Replace("'", "''") + "'");
            }
            return CustomizeReport.GetVELRERASerialNoInOutReport(filterList, serialNoInOutReportQueryEntity, pubParasInfo, dataBaseID[0]);
        }
        /// <summary>
        /// Both ID lists go unchanged to the data-access layer together with the session
        /// parameters. The returned string is whatever that layer produces.
        /// </summary>
        public String UpdateVELRERASerialNoInOutReportFlag(List<String> transIDs, List<String> otTransIDs)
        {
            return CustomizeReport.UpdateVELRERASerialNoInOutReportFlag(transIDs, otTransIDs, pubParasInfo, dataBaseID[0]);
        }
        #endregion
    }
}
