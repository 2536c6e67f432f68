/*
 * Reads and writes cycle count releases in one warehouse's CYCLE_COUNT_RELEASE table, whose prefix
 * is filled in from whLoginID. The paged query filters releases through their tags in
 * CYCLE_COUNT_TAG but returns only release columns. Status changes go through a narrow update that
 * touches STATUS and UPDATED_DATE, while the full update rewrites every editable column from the
 * entity.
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
    /// 循环盘点下发 (CYCLE_COUNT_RELEASE CCR): a release of count tags (CYCLE_COUNT_TAG CCT).
    /// </summary>
    public class CycleCountReleaseDA : ICycleCountReleaseDA
    {
        private const string SQL_SELECT = "SELECT CCR.* FROM {0}CYCLE_COUNT_RELEASE CCR";
        private const string SQL_INSERT = "INSERT INTO {0}CYCLE_COUNT_RELEASE (CC_CRITERIA_ID, CREATED_BY, RELEASE_DATE, RELEASE_ID, STATUS, UPDATED_BY) VALUES (@CC_CRITERIA_ID, @CREATED_BY, @RELEASE_DATE, @RELEASE_ID, @STATUS, @UPDATED_BY)";
        /// <summary>
        /// RELEASE_ID is the key and the CREATED columns are left out, so they keep their insert
        /// values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}CYCLE_COUNT_RELEASE SET CC_CRITERIA_ID = @CC_CRITERIA_ID, RELEASE_DATE = @RELEASE_DATE, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE RELEASE_ID = @RELEASE_ID";

        public int DeleteCycleCountRelease(DataBase dataBase, DbTransaction tran, List<string> ids, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // InList adds one parameter per ID to ps and returns the parenthesised list, so ps has
            // to be filled before it is turned into an array for Execute.
            string sql = string.Format("DELETE FROM {0}CYCLE_COUNT_RELEASE WHERE RELEASE_ID IN ", whLoginID) + DAHelper.InList(ids, ps, "ID");
            return DAHelper.Execute(dataBase, tran, sql, ps.ToArray());
        }

        public DataSet GetAllCycleCountRelease(string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY CCR.RELEASE_ID");
        }

        public CycleCountReleaseInfo GetCycleCountReleaseByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetCycleCountReleaseByID(null, null, id, whLoginID, pubParasInfo);
        }

        public CycleCountReleaseInfo GetCycleCountReleaseByID(DataBase dataBase, DbTransaction tran, string releaseID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE CCR.RELEASE_ID = @RELEASE_ID";
            return DAHelper.First<CycleCountReleaseInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("RELEASE_ID", releaseID)));
        }

        /// <summary>
        /// The releases that the where-fragments select (CCR the release, CCT its tags).
        /// </summary>
        public DataSet GetCycleCountReleaseByQueryList(List<string> condition, CycleCountReleaseQueryEntity requestEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // The conditions go inside the subquery, where the tag join can give a release one row
            // per tag; the outer IN returns each release only once. The inner alias CCR covers the
            // outer one, so conditions on CCR refer to the joined rows.
            string sql = string.Format(SQL_SELECT + " WHERE CCR.RELEASE_ID IN (SELECT CCR.RELEASE_ID FROM {0}CYCLE_COUNT_RELEASE CCR LEFT JOIN {0}CYCLE_COUNT_TAG CCT ON CCT.RELEASE_ID = CCR.RELEASE_ID", whLoginID) + DAHelper.Where(condition) + ")";
            // Sorted by release ID, highest first.
            return DAHelper.Query(DAHelper.Page(sql, requestEntity, "CCR.RELEASE_ID DESC"));
        }

        public int InsertCycleCountRelease(DataBase dataBase, DbTransaction tran, CycleCountReleaseInfo cycleCountReleaseInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, cycleCountReleaseInfo));
        }

        public int UpdateCycleCountRelease(DataBase dataBase, DbTransaction tran, CycleCountReleaseInfo obj, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, obj));
        }

        public int UpdateCycleCountReleaseStatus(DataBase dataBase, DbTransaction tran, string releaseID, string status, string whLoginID)
        {
            // Sets only STATUS and UPDATED_DATE; UPDATED_BY keeps its earlier value.
            string sql = string.Format("UPDATE {0}CYCLE_COUNT_RELEASE SET STATUS = @STATUS, UPDATED_DATE = LOCALTIMESTAMP WHERE RELEASE_ID = @RELEASE_ID", whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Param("STATUS", status), DAHelper.Param("RELEASE_ID", releaseID));
        }
    }
}
