/*
 * Inserts two units of measure into warehouse WH1 through UomBLL, then queries them back by their
 * shared time-of-day suffix and prints each row's ID and description.
 */
using System;
using System.Collections.Generic;
using System.Data;
using WMS6.BLL;
using WMS6.DataEntity;
using WMS6.QueryEntity;

namespace WMS6.Example
{
    /// <summary>
    /// Uses the library as a caller does: units of measure of warehouse WH1 through UomBLL.
    /// </summary>
    public static class Program
    {
        public static void Main()
        {
            PubParasInfo caller = new PubParasInfo { CurrentWH = "WH1", UserID = "example", UserLanguage = "en-US" };
            UomBLL uomBLL = new UomBLL(caller);
            // The IDs include the current time, so runs made at different seconds insert distinct
            // IDs. For example, at 14:23:05 the IDs are EA142305 and CS142305.
            string suffix = DateTime.Now.ToString("HHmmss");
            List<string> ids = new List<string> { "EA" + suffix, "CS" + suffix };
            uomBLL.Insert(new UomInfo { UomID = ids[0], UomDescr = "Each", CreatedBy = caller.UserID });
            uomBLL.Insert(new UomInfo { UomID = ids[1], UomDescr = "Case", CreatedBy = caller.UserID });

            UomQueryEntity query = new UomQueryEntity { UomID = "LIKE '%" + suffix + "'", IsGetAll = true };
            foreach (DataRow row in uomBLL.GetInfoByQueryEntity(query).Tables[0].Rows)
            {
                Console.WriteLine("{0}\t{1}", row["UOM_ID"], row["UOM_DESCR"]);
            }
        }
    }
}
