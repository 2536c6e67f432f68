/*
 * Reads and writes POD_DETAIL lines, each keyed by the pair POD_ID and LINE_ID, where LINE_ID is
 * sent as an integer parsed from the caller's string. The warehouse prefix is formatted into {0}
 * before the table name. Inserts, updates and deletes repeat over a list of prefixes and sum the
 * counts. Single-line lookups, the existence check and pair deletes share one WHERE fragment and
 * one parameter builder, so the key columns are named in one place. Overloads without a DataBase
 * and DbTransaction pass null for both.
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
    /// 签收单明细 (POD_DETAIL)
    /// </summary>
    public class PodDetailDA : IPodDetailDA
    {
        private const string SQL_SELECT = "SELECT PD.* FROM {0}POD_DETAIL PD";
        /// <summary>
        /// This fragment relies on the alias PD, so every statement it is appended to must name the
        /// table PD.
        /// </summary>
        private const string SQL_BY_ID = " WHERE PD.POD_ID = @POD_ID AND PD.LINE_ID = @LINE_ID";
        /// <summary>
        /// Both dates come from LOCALTIMESTAMP. POD_ID and LINE_ID are written from the entity as
        /// given.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}POD_DETAIL (ACCEPTED_QTY, BOL_LINE_ID, BREAKAGE_QTY, CREATED_BY, CREATED_DATE, DELIVERY_ID, DELIVERY_LINE_ID, LINE_ID, LOSE_QTY, OWNER_ID, PACK_ID, PKG_BREAKAGE_QTY, POD_ID, QTY, REJECTED_QTY, SKU_ID, STATUS, UPDATED_BY, UPDATED_DATE) VALUES (@ACCEPTED_QTY, @BOL_LINE_ID, @BREAKAGE_QTY, @CREATED_BY, LOCALTIMESTAMP, @DELIVERY_ID, @DELIVERY_LINE_ID, @LINE_ID, @LOSE_QTY, @OWNER_ID, @PACK_ID, @PKG_BREAKAGE_QTY, @POD_ID, @QTY, @REJECTED_QTY, @SKU_ID, @STATUS, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// POD_ID and LINE_ID appear only in the WHERE clause, so an update cannot move a line to
        /// another POD or line number.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}POD_DETAIL SET ACCEPTED_QTY = @ACCEPTED_QTY, BOL_LINE_ID = @BOL_LINE_ID, BREAKAGE_QTY = @BREAKAGE_QTY, DELIVERY_ID = @DELIVERY_ID, DELIVERY_LINE_ID = @DELIVERY_LINE_ID, LOSE_QTY = @LOSE_QTY, OWNER_ID = @OWNER_ID, PACK_ID = @PACK_ID, PKG_BREAKAGE_QTY = @PKG_BREAKAGE_QTY, QTY = @QTY, REJECTED_QTY = @REJECTED_QTY, SKU_ID = @SKU_ID, STATUS = @STATUS, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE POD_ID = @POD_ID AND LINE_ID = @LINE_ID";

        public bool CheckPodDetailIDUnique(DataBase dataBase, DbTransaction tran, string podID, string lineID, string whLoginID)
        {
            // True when the line already exists. The key is bound through ByID, so a non-numeric
            // lineID throws before any query runs.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}POD_DETAIL PD", whLoginID) + SQL_BY_ID, ByID(podID, lineID));
        }

        /// <summary>
        /// Deletes every line of the PODs.
        /// </summary>
        public int DeletePodDetail(DataBase dataBase, DbTransaction tran, List<string> podInfoIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list is made for each prefix. InList adds its parameters while it builds
                // the IN text, and C# evaluates that argument before ps.ToArray(), because
                // arguments run left to right.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}POD_DETAIL WHERE POD_ID IN {1}", whLoginID, DAHelper.InList(podInfoIDs, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public int DeletePodDetail(DataBase dataBase, DbTransaction tran, List<string> mainID, List<string> subId, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Runs one statement per (mainID[i], subId[i]) pair for each prefix, so two
                // prefixes and three pairs give six deletes. subId must hold at least as many
                // items as mainID, or the indexing throws ArgumentOutOfRangeException.
                for (int i = 0; i < mainID.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}POD_DETAIL PD", whLoginID) + SQL_BY_ID, ByID(mainID[i], subId[i]));
                }
            }
            return count;
        }

        public DataSet GetAllPodDetail(string whLoginID)
        {
            // Rows are sorted by POD and then by line, so the lines of one POD come together.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY PD.POD_ID, PD.LINE_ID");
        }

        public PodDetailInfo GetPodDetailByID(string podID, string lineID, string whLoginID)
        {
            return GetPodDetailByID(null, null, podID, lineID, whLoginID);
        }

        public PodDetailInfo GetPodDetailByID(DataBase dataBase, DbTransaction tran, string podID, string lineID, string whLoginID)
        {
            return DAHelper.First<PodDetailInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + SQL_BY_ID, ByID(podID, lineID)));
        }

        public DataSet GetPodDetailByQueryList(List<string> queryInfo, PodDetailQueryEntity podDetailQueryEntity, string whLoginID)
        {
            // Page applies the query entity's paging, sorting by POD_ID and then LINE_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryInfo), podDetailQueryEntity, "PD.POD_ID, PD.LINE_ID"));
        }

        public List<PodDetailInfo> GetPodDetailListByID(string podID, string whLoginID)
        {
            return GetPodDetailListByID(null, null, podID, whLoginID);
        }

        public List<PodDetailInfo> GetPodDetailListByID(DataBase dataBase, DbTransaction tran, string id, string whLoginID)
        {
            // Returns all lines of one POD in LINE_ID order. The parameter is named id here, but
            // it is bound as POD_ID.
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE PD.POD_ID = @POD_ID ORDER BY PD.LINE_ID";
            return DAHelper.ToList<PodDetailInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("POD_ID", id)));
        }

        public int InsertPodDetail(DataBase dataBase, DbTransaction tran, PodDetailInfo podDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, podDetailInfo, dataBaseID);
        }

        public int UpdatePodDetail(DataBase dataBase, DbTransaction tran, PodDetailInfo podDetailInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, podDetailInfo, dataBaseID);
        }

        public int UpdatePodDetail(PodDetailInfo podDetailInfo, List<string> dataBaseID)
        {
            // Same as the overload above, but with a null database and transaction.
            return Write(null, null, SQL_UPDATE, podDetailInfo, dataBaseID);
        }

        private static DbParameter[] ByID(string podID, string lineID)
        {
            // int.Parse turns "3" into 3, so LINE_ID is compared as a number. It throws
            // ArgumentNullException on null, FormatException on text such as "3a", and
            // OverflowException beyond the Int32 range.
            return new DbParameter[] { DAHelper.Param("POD_ID", podID), DAHelper.Param("LINE_ID", int.Parse(lineID)) };
        }

        /// <summary>
        /// Formats the statement for each prefix, binds the entity against that text and returns
        /// the summed counts. An empty prefix list returns 0.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, PodDetailInfo podDetailInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, podDetailInfo));
            }
            return count;
        }
    }
}
