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
    /// 批属性模板 (LOT_TEMPLATE)
    /// </summary>
    public class LotTemplateDA : ILotTemplateDA
    {
        private const string SQL_SELECT = "SELECT LOT_TEMPLATE.* FROM {0}LOT_TEMPLATE LOT_TEMPLATE";
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOT_TEMPLATE.LOT_TEMPLATE_ID = @LOT_TEMPLATE_ID";
        private const string SQL_INSERT = "INSERT INTO {0}LOT_TEMPLATE (WH_ID, LOT_TEMPLATE_ID, DESCRIPTION, PRODUCE_DATE_VISIBLE, PRODUCE_DATE_MANDATORY, EXPIRY_DATE_VISIBLE, EXPIRY_DATE_MANDATORY, EXTERNAL_LOT_VISIBLE, EXTERNAL_LOT_MANDATORY, PRODUCE_DATE_LABEL, EXPIRY_DATE_LABEL, EXTERNAL_LOT_LABEL, PRODUCE_DATE_SEQNO, EXPIRY_DATE_SEQNO, EXTERNAL_LOT_SEQNO, RF_PRODUCE_DATE_VISIBLE, RF_EXPIRY_DATE_VISIBLE, RF_EXTERNAL_LOT_VISIBLE, IS_ACTIVE, SYSTEM_CREATED, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, PRODUCE_DATE_MANDATORY_OT, EXPIRY_DATE_MANDATORY_OT, EXTERNAL_LOT_MANDATORY_OT) VALUES (@WH_ID, @LOT_TEMPLATE_ID, @DESCRIPTION, @PRODUCE_DATE_VISIBLE, @PRODUCE_DATE_MANDATORY, @EXPIRY_DATE_VISIBLE, @EXPIRY_DATE_MANDATORY, @EXTERNAL_LOT_VISIBLE, @EXTERNAL_LOT_MANDATORY, @PRODUCE_DATE_LABEL, @EXPIRY_DATE_LABEL, @EXTERNAL_LOT_LABEL, @PRODUCE_DATE_SEQNO, @EXPIRY_DATE_SEQNO, @EXTERNAL_LOT_SEQNO, @RF_PRODUCE_DATE_VISIBLE, @RF_EXPIRY_DATE_VISIBLE, @RF_EXTERNAL_LOT_VISIBLE, @IS_ACTIVE, @SYSTEM_CREATED, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP, @PRODUCE_DATE_MANDATORY_OT, @EXPIRY_DATE_MANDATORY_OT, @EXTERNAL_LOT_MANDATORY_OT)";
        private const string SQL_UPDATE = "UPDATE {0}LOT_TEMPLATE SET DESCRIPTION = @DESCRIPTION, PRODUCE_DATE_VISIBLE = @PRODUCE_DATE_VISIBLE, PRODUCE_DATE_MANDATORY = @PRODUCE_DATE_MANDATORY, EXPIRY_DATE_VISIBLE = @EXPIRY_DATE_VISIBLE, EXPIRY_DATE_MANDATORY = @EXPIRY_DATE_MANDATORY, EXTERNAL_LOT_VISIBLE = @EXTERNAL_LOT_VISIBLE, EXTERNAL_LOT_MANDATORY = @EXTERNAL_LOT_MANDATORY, PRODUCE_DATE_LABEL = @PRODUCE_DATE_LABEL, EXPIRY_DATE_LABEL = @EXPIRY_DATE_LABEL, EXTERNAL_LOT_LABEL = @EXTERNAL_LOT_LABEL, PRODUCE_DATE_SEQNO = @PRODUCE_DATE_SEQNO, EXPIRY_DATE_SEQNO = @EXPIRY_DATE_SEQNO, EXTERNAL_LOT_SEQNO = @EXTERNAL_LOT_SEQNO, RF_PRODUCE_DATE_VISIBLE = @RF_PRODUCE_DATE_VISIBLE, RF_EXPIRY_DATE_VISIBLE = @RF_EXPIRY_DATE_VISIBLE, RF_EXTERNAL_LOT_VISIBLE = @RF_EXTERNAL_LOT_VISIBLE, IS_ACTIVE = @IS_ACTIVE, SYSTEM_CREATED = @SYSTEM_CREATED, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, PRODUCE_DATE_MANDATORY_OT = @PRODUCE_DATE_MANDATORY_OT, EXPIRY_DATE_MANDATORY_OT = @EXPIRY_DATE_MANDATORY_OT, EXTERNAL_LOT_MANDATORY_OT = @EXTERNAL_LOT_MANDATORY_OT WHERE LOT_TEMPLATE_ID = @LOT_TEMPLATE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LOT_TEMPLATE WHERE LOT_TEMPLATE_ID = @LOT_TEMPLATE_ID";

        public bool CheckLotTemplateIDUnique(string lotTemplateID, string whLoginID)
        {
            return CheckLotTemplateIDUnique(null, null, lotTemplateID, whLoginID);
        }

        public bool CheckLotTemplateIDUnique(DataBase dataBase, DbTransaction tran, string lotTemplateID, string whLoginID)
        {
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOT_TEMPLATE_ID", lotTemplateID));
        }

        public int DeleteLotTemplate(DataBase dataBase, DbTransaction tran, List<string> lotTemplateIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < lotTemplateIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LOT_TEMPLATE_ID", lotTemplateIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLotTemplate(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOT_TEMPLATE.LOT_TEMPLATE_ID");
        }

        public LotTemplateInfo GetLotTemplateByID(string lotTemplateID, string whLoginID)
        {
            return GetLotTemplateByID(null, null, lotTemplateID, whLoginID);
        }

        public LotTemplateInfo GetLotTemplateByID(DataBase dataBase, DbTransaction tran, string lotTemplateID, string whLoginID)
        {
            return DAHelper.First<LotTemplateInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOT_TEMPLATE_ID", lotTemplateID)));
        }

        public DataSet GetLotTemplateByQueryList(List<string> sqlWhere, LotTemplateQueryEntity queryEntity, string whLoginID)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOT_TEMPLATE.LOT_TEMPLATE_ID"));
        }

        public int InsertLotTemplate(LotTemplateInfo lotTemplateInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, lotTemplateInfo));
            }
            return count;
        }

        public int UpdateLotTemplate(LotTemplateInfo lotTemplateInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(null, null, sql, DAHelper.Bind(sql, lotTemplateInfo));
            }
            return count;
        }
    }
}
