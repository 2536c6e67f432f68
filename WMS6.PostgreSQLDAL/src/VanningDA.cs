/*
 * Stores VANNING headers in the whLoginID schema. Lookups read through SQL_SELECT, the list view
 * pages with the highest VANNING_ID first, and writes bind a VanningInfo to the insert or update
 * template. Inserts and deletes run in the caller's transaction; the update passes none.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using WMS6.DataEntity;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.QueryEntity;

namespace WMS6.PostgreSQLDAL
{
    /// <summary>
    /// 装箱单 (VANNING): the packing of a shipping order (ORDER) or a wave (WAVE) into containers.
    /// </summary>
    public class VanningDA : IVanningDA
    {
        private const string SQL_SELECT = "SELECT V.* FROM {0}VANNING V";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are always set to LOCALTIMESTAMP here, whatever the object
        /// holds.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}VANNING (CREATED_BY, CREATED_DATE, EXTERNAL_ORDER_ID, IS_ACTIVE, ORDER_ID, ORDER_TYPE, REMARK, STATUS, UPDATED_BY, UPDATED_DATE, VANNING_DATE, VANNING_ID, VANNING_TYPE) VALUES (@CREATED_BY, LOCALTIMESTAMP, @EXTERNAL_ORDER_ID, @IS_ACTIVE, @ORDER_ID, @ORDER_TYPE, @REMARK, @STATUS, @UPDATED_BY, LOCALTIMESTAMP, @VANNING_DATE, @VANNING_ID, @VANNING_TYPE)";
        /// <summary>
        /// Leaves CREATED_BY and CREATED_DATE untouched and stamps UPDATED_DATE with the current
        /// time.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}VANNING SET EXTERNAL_ORDER_ID = @EXTERNAL_ORDER_ID, IS_ACTIVE = @IS_ACTIVE, ORDER_ID = @ORDER_ID, ORDER_TYPE = @ORDER_TYPE, REMARK = @REMARK, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, VANNING_DATE = @VANNING_DATE, VANNING_TYPE = @VANNING_TYPE WHERE VANNING_ID = @VANNING_ID";

        public bool CheckVanningIDUnique(string vanningID, string whLoginID)
        {
            return CheckVanningIDUnique(null, null, vanningID, whLoginID);
        }

        public bool CheckVanningIDUnique(DataBase dataBase, DbTransaction tran, string vanningID, string whLoginID)
        {
            // Exists is true when the ID is already in use.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}VANNING WHERE VANNING_ID = @VANNING_ID", whLoginID), DAHelper.Param("VANNING_ID", vanningID));
        }

        public int DeleteVanning(DataBase dataBase, DbTransaction tran, List<string> vanningID, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds the ID parameters to ps, which is then sent with the statement; the
            // result is Execute's for the single DELETE.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}VANNING WHERE VANNING_ID IN {1}", whLoginID, DAHelper.InList(vanningID, ps, "ID")), ps.ToArray());
        }

        public VanningInfo GetVanningByID(string vanningID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE V.VANNING_ID = @VANNING_ID";
            return DAHelper.First<VanningInfo>(DAHelper.Query(sql, DAHelper.Param("VANNING_ID", vanningID)));
        }

        public DataSet GetVanningByQueryList(List<string> queryItemWhere, VanningQueryEntity vanningQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // Page sorts by VANNING_ID DESC, so the highest IDs come first.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryItemWhere), vanningQueryEntity, "V.VANNING_ID DESC"));
        }

        /// <summary>
        /// The first vanning that the caller's " WHERE ..." clause finds.
        /// </summary>
        public VanningInfo GetVanningByWhere(string strWhere, string whLoginID, PubParasInfo pubParasInfo)
        {
            // strWhere is appended as given, with no parameters, so it must begin with a space and
            // hold its own values.
            return DAHelper.First<VanningInfo>(DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + strWhere));
        }

        public int InsertVanning(DataBase dataBase, DbTransaction tran, VanningInfo vanningInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            // Here Bind reads the formatted text; its @ names are the same as the template's.
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, vanningInfo));
        }

        public int UpdateVanning(VanningInfo vanningInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            // Runs with no database or transaction from the caller.
            return DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, vanningInfo));
        }
    }
}
