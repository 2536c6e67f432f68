/*
 * Maintains lot attribute codes in LOT_ATTRIBUTE_CODE, where a row is keyed by GROUP_ID together
 * with CODE_ID. The single-row read and the delete bind their first ID argument to GROUP_ID and
 * their second to CODE_ID. Inserts and updates take no transaction: they pass null for both
 * database and transaction to DAHelper for each prefix in turn.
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
    /// 批属性代码 (LOT_ATTRIBUTE_CODE): the codes of a group. GetLotAttributeCodeByID and DeleteLotAttributeCode
    /// take the group first, as LotAttributeCodeBLL passes them (its mainID is the group)
    /// </summary>
    public class LotAttributeCodeDA : ILotAttributeCodeDA
    {
        private const string SQL_SELECT = "SELECT LOT_ATTRIBUTE_CODE.* FROM {0}LOT_ATTRIBUTE_CODE LOT_ATTRIBUTE_CODE";
        /// <summary>
        /// Both keys are required; CODE_ID alone can match one row in each of several groups.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOT_ATTRIBUTE_CODE.GROUP_ID = @GROUP_ID AND LOT_ATTRIBUTE_CODE.CODE_ID = @CODE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}LOT_ATTRIBUTE_CODE (WH_ID, GROUP_ID, CODE_ID, SEQ_NO, DESCR, DESCR2, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @GROUP_ID, @CODE_ID, @SEQ_NO, @DESCR, @DESCR2, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        private const string SQL_UPDATE = "UPDATE {0}LOT_ATTRIBUTE_CODE SET SEQ_NO = @SEQ_NO, DESCR = @DESCR, DESCR2 = @DESCR2, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE GROUP_ID = @GROUP_ID AND CODE_ID = @CODE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LOT_ATTRIBUTE_CODE WHERE GROUP_ID = @GROUP_ID AND CODE_ID = @CODE_ID";

        public bool CheckLotAttributeCodeIDUnique(string groupID, string codeID, string whLoginID)
        {
            // Here groupID really is bound to GROUP_ID and codeID to CODE_ID, and the result is
            // true when that pair exists.
            return DAHelper.Exists(null, null, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("GROUP_ID", groupID), DAHelper.Param("CODE_ID", codeID));
        }

        public int DeleteLotAttributeCode(DataBase dataBase, DbTransaction tran, List<string> codeIDs, List<string> groupIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // The lists pair up by index: codeIDs[i] is bound to GROUP_ID and groupIDs[i] to
                // CODE_ID. For example, codeIDs ["G1"] and groupIDs ["C1"] delete code C1 of group
                // G1. A shorter groupIDs list throws ArgumentOutOfRangeException.
                for (int i = 0; i < codeIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("GROUP_ID", codeIDs[i]), DAHelper.Param("CODE_ID", groupIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLotAttributeCode(string whLoginID)
        {
            // Sorted by group, then by code within the group.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOT_ATTRIBUTE_CODE.GROUP_ID, LOT_ATTRIBUTE_CODE.CODE_ID");
        }

        public LotAttributeCodeInfo GetLotAttributeCodeByID(string codeID, string groupID, string whLoginID)
        {
            return GetLotAttributeCodeByID(null, null, codeID, groupID, whLoginID);
        }

        public LotAttributeCodeInfo GetLotAttributeCodeByID(DataBase dataBase, DbTransaction tran, string codeID, string groupID, string whLoginID)
        {
            // As in the delete, codeID fills GROUP_ID and groupID fills CODE_ID.
            return DAHelper.First<LotAttributeCodeInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("GROUP_ID", codeID), DAHelper.Param("CODE_ID", groupID)));
        }

        public DataSet GetLotAttributeCodeByQueryList(List<string> sqlWhere, LotAttributeCodeQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOT_ATTRIBUTE_CODE.GROUP_ID, LOT_ATTRIBUTE_CODE.CODE_ID"));
        }

        public List<LotAttributeCodeInfo> GetLotAttributeCodeListByID(string lotAttributeCodeListID, string whLoginID)
        {
            // Returns every code of one group. The argument is matched against GROUP_ID.
            return DAHelper.ToList<LotAttributeCodeInfo>(DAHelper.Query(null, null, string.Format(SQL_SELECT, whLoginID) + " WHERE LOT_ATTRIBUTE_CODE.GROUP_ID = @GROUP_ID ORDER BY LOT_ATTRIBUTE_CODE.GROUP_ID, LOT_ATTRIBUTE_CODE.CODE_ID", DAHelper.Param("GROUP_ID", lotAttributeCodeListID)));
        }

        public int InsertLotAttributeCode(LotAttributeCodeInfo lotAttributeCodeInfo, List<string> dataBaseID)
        {
            int count = 0;
            // Each prefix's insert is its own call with no caller transaction, so a failure
            // partway leaves the earlier prefixes' rows in place.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, lotAttributeCodeInfo));
            }
            return count;
        }

        public int UpdateLotAttributeCode(LotAttributeCodeInfo lotAttributeCodeInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // Only SEQ_NO, the descriptions, IS_ACTIVE and the audit columns change. Both keys
                // and WH_ID stay as they are.
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, lotAttributeCodeInfo));
            }
            return count;
        }
    }
}
