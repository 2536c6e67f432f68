/*
 * Reads and writes email settings in a prefixed EMAIL_SETTING table, keyed by EMAIL_SETTING_ID.
 * Insert, update and the ID check take no transaction and pass null for the database and
 * transaction. Delete and one lookup overload accept the caller's database and transaction. Each
 * method works on one whLoginID prefix only.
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
    /// 邮件设置 (EMAIL_SETTING)
    /// </summary>
    public class EmailSettingDA : IEmailSettingDA
    {
        private const string SQL_SELECT = "SELECT ES.* FROM {0}EMAIL_SETTING ES";

        public bool CheckEmaiilSettingIDUnique(string emailSettingID, string whLoginID)
        {
            // True when the ID is already present, meaning that a new setting with that ID would
            // clash.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}EMAIL_SETTING WHERE EMAIL_SETTING_ID = @ID", whLoginID), DAHelper.Param("ID", emailSettingID));
        }

        public int DeleteEmaiilSetting(DataBase dataBase, DbTransaction tran, List<string> emaiilSettingIDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // All listed IDs go into one statement. IDs that are not found are skipped, and only
            // the rows actually removed are counted.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}EMAIL_SETTING WHERE EMAIL_SETTING_ID IN {1}", whLoginID, DAHelper.InList(emaiilSettingIDS, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllEmaiilSetting(string whLoginID)
        {
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY ES.EMAIL_SETTING_ID");
        }

        public EmailSettingInfo GetEmaiilSettingByID(string emailSettingID, string whLoginID)
        {
            return GetEmaiilSettingByID(null, null, emailSettingID, whLoginID);
        }

        public EmailSettingInfo GetEmaiilSettingByID(DataBase dataBase, DbTransaction tran, string emaiilSettingID, string whLoginID)
        {
            return DAHelper.First<EmailSettingInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_SELECT, whLoginID) + " WHERE ES.EMAIL_SETTING_ID = @ID", DAHelper.Param("ID", emaiilSettingID)));
        }

        public DataSet GetEmaiilSettingByQueryList(List<string> queryList, EmailSettingQueryEntity condition, string whLoginID)
        {
            // Where places queryList in the SQL text as conditions, and EMAIL_SETTING_ID orders
            // the page.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(queryList), condition, "ES.EMAIL_SETTING_ID"));
        }

        public int InsertEmaiilSetting(EmailSettingInfo emaiilSettingInfo, string whLoginID)
        {
            // Dates given on the entity are kept, and missing ones become the database's current
            // time. A null IS_ACTIVE becomes 'Y'.
            const string sql = "INSERT INTO {0}EMAIL_SETTING (EMAIL_SETTING_ID, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE, DESCRIPTION, IS_ACTIVE) VALUES (@EMAIL_SETTING_ID, @CREATED_BY, COALESCE(@CREATED_DATE, LOCALTIMESTAMP), @UPDATED_BY, COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), @DESCRIPTION, COALESCE(@IS_ACTIVE, 'Y'))";
            // Bind gets the unformatted template. That template differs from the executed text
            // only by the table prefix, so the @ names match.
            return DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, emaiilSettingInfo));
        }

        public int UpdateEmaiilSetting(EmailSettingInfo emaiilSettingInfo, string whLoginID)
        {
            // CREATED_BY and CREATED_DATE are left alone, and a null IS_ACTIVE keeps the stored
            // flag.
            const string sql = "UPDATE {0}EMAIL_SETTING SET UPDATED_BY = @UPDATED_BY, UPDATED_DATE = COALESCE(@UPDATED_DATE, LOCALTIMESTAMP), DESCRIPTION = @DESCRIPTION, IS_ACTIVE = COALESCE(@IS_ACTIVE, IS_ACTIVE) WHERE EMAIL_SETTING_ID = @EMAIL_SETTING_ID";
            return DAHelper.Execute(null, null, string.Format(sql, whLoginID), DAHelper.Bind(sql, emaiilSettingInfo));
        }
    }
}
