using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.QueryEntity;
using WMS6.DBUtility;

namespace WMS6.IDAL
{
    /// <summary>Data access for customize report.</summary>
    public interface ICustomizeReportDA
    {
        /// <summary>Gets LP sale report.</summary>
        DataSet GetLPSaleReport(List<string> filterList, LPSaleReportQueryEntity lPSaleReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets PELVAVIO daily inventory rpt data set.</summary>
        DataSet GetPELVAVIODailyInventoryRptDataSet(List<string> filterList, InventoryQueryEntity inventoryQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets PELVAVIO in out stock inv rpt data set.</summary>
        DataSet GetPELVAVIOInOutStockInvRptDataSet(List<string> filterList, PELVAVIOInOutStockInvRptQueryEntity pELVAVIOInOutStockInvRptQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets TELROLIA performance report by data set.</summary>
        DataSet GetTELROLIAPerformanceReportByDataSet(List<string> filterList, TELROLIAPerformanceReportQueryEntity tELROLIAPerformanceReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Gets VELRERA serial no in out report.</summary>
        DataSet GetVELRERASerialNoInOutReport(List<string> filterList, VELRERASerialNoInOutReportQueryEntity vELRERASerialNoInOutReportQueryEntity, PubParasInfo pubParasInfo, string whLoginID);

        /// <summary>Updates VELRERA serial no in out report flag.</summary>
        string UpdateVELRERASerialNoInOutReportFlag(List<string> transIDs, List<string> otTransIDs, PubParasInfo pubParasInfo, string whLoginID);
    }
}
