/*
 * Maintains IMPORT_DECLARATIONS rows keyed by DECLARATIONS_ID, with whLoginID pasted in front of
 * the table name. Full updates keep the stored status and date when the entity leaves them null. A
 * separate statement changes the status and, optionally, the verification form. Writes run on the
 * caller's database and transaction, with overloads that pass null for both.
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
    /// 进口报关单 (IMPORT_DECLARATIONS): a new declaration is New and dated now.
    /// </summary>
    public class ImportDeclarationsDA : IImportDeclarationsDA
    {
        private const string SQL_SELECT = "SELECT IDS.* FROM {0}IMPORT_DECLARATIONS IDS";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE are not listed, so this INSERT sets neither; only
        /// DECLARATIONS_DATE falls back to LOCALTIMESTAMP.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}IMPORT_DECLARATIONS (CREATED_BY, DECLARATIONS_ID, DECLARATIONS_TYPE, OWNER_ID, RECEIPT_ID, UPDATED_BY, STATUS, DECLARATIONS_DATE) VALUES (@CREATED_BY, @DECLARATIONS_ID, @DECLARATIONS_TYPE, @OWNER_ID, @RECEIPT_ID, @UPDATED_BY, COALESCE(@STATUS, 'New'), COALESCE(@DECLARATIONS_DATE, LOCALTIMESTAMP))";
        /// <summary>
        /// DECLARATIONS_TYPE, OWNER_ID and RECEIPT_ID are overwritten even when null, while a null
        /// DECLARATIONS_DATE or STATUS keeps what is stored. VERIFICATION_FORM_ID is left
        /// untouched.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}IMPORT_DECLARATIONS SET DECLARATIONS_TYPE = @DECLARATIONS_TYPE, OWNER_ID = @OWNER_ID, RECEIPT_ID = @RECEIPT_ID, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, DECLARATIONS_DATE = COALESCE(@DECLARATIONS_DATE, DECLARATIONS_DATE), STATUS = COALESCE(@STATUS, STATUS) WHERE DECLARATIONS_ID = @DECLARATIONS_ID";
        /// <summary>
        /// STATUS is written even when it is null, unlike in SQL_UPDATE; UPDATED_DATE comes from
        /// the database.
        /// </summary>
        private const string SQL_STATUS = "UPDATE {0}IMPORT_DECLARATIONS SET STATUS = @STATUS, VERIFICATION_FORM_ID = COALESCE(@VERIFICATION_FORM_ID, VERIFICATION_FORM_ID), UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE DECLARATIONS_ID = @DECLARATIONS_ID";

        public bool CheckImportDeclarationsIDUnique(string declarationsID, string whLoginID)
        {
            // Returns DAHelper.Exists for the ID, run with null database and transaction.
            return DAHelper.Exists(null, null, string.Format("SELECT 1 FROM {0}IMPORT_DECLARATIONS WHERE DECLARATIONS_ID = @DECLARATIONS_ID", whLoginID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }

        public int DeleteImportDeclarations(DataBase dataBase, DbTransaction tran, List<string> IDS, string whLoginID)
        {
            List<DbParameter> ps = new List<DbParameter>();
            // DAHelper.InList adds one parameter per ID to ps, named from the "ID" prefix. Only
            // the header rows are removed here; ImportDeclarationsDetailDA has its own delete for
            // the lines.
            return DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}IMPORT_DECLARATIONS WHERE DECLARATIONS_ID IN {1}", whLoginID, DAHelper.InList(IDS, ps, "ID")), ps.ToArray());
        }

        public DataSet GetAllImportDeclarations(string whLoginID)
        {
            // Descending DECLARATIONS_ID order, the same order the paged query passes to
            // DAHelper.Page.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY IDS.DECLARATIONS_ID DESC");
        }

        public ImportDeclarationsInfo GetImportDeclarationsByID(string id, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetImportDeclarationsByID(null, null, id, whLoginID, pubParasInfo);
        }

        public ImportDeclarationsInfo GetImportDeclarationsByID(DataBase dataBase, DbTransaction tran, string declarationsID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE IDS.DECLARATIONS_ID = @DECLARATIONS_ID";
            // Only DECLARATIONS_ID filters the row, and DAHelper.First maps the first row.
            return DAHelper.First<ImportDeclarationsInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("DECLARATIONS_ID", declarationsID)));
        }

        public DataSet GetImportDeclarationsByQueryList(List<string> sqlList, ImportDeclarationsQueryEntity importDeclarationsQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlList), importDeclarationsQueryEntity, "IDS.DECLARATIONS_ID DESC"));
        }

        public int InsertImportDeclarations(DataBase dataBase, DbTransaction tran, ImportDeclarationsInfo importDeclarationsInfo, string whLoginID)
        {
            string sql = string.Format(SQL_INSERT, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, importDeclarationsInfo));
        }

        public int UpdateImportDeclarations(ImportDeclarationsInfo importDeclarationsInfo, string whLoginID)
        {
            // Overload that passes null database and transaction.
            return UpdateImportDeclarations(null, null, importDeclarationsInfo, whLoginID);
        }

        public int UpdateImportDeclarations(DataBase dataBase, DbTransaction tran, ImportDeclarationsInfo importDeclarationsInfo, string whLoginID)
        {
            string sql = string.Format(SQL_UPDATE, whLoginID);
            return DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, importDeclarationsInfo));
        }

        public void UpdateImportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string status, string userID, string whLoginID)
        {
            // Passes null as the verification form, so through SQL_STATUS's COALESCE the stored
            // form is kept and only the status and user change.
            UpdateImportDeclarationsStatusByID(dataBase, tran, declarationsID, null, status, userID, whLoginID);
        }

        /// <summary>
        /// Sets the status and, when one is given, the verification form.
        /// </summary>
        public void UpdateImportDeclarationsStatusByID(DataBase dataBase, DbTransaction tran, string declarationsID, string verificationFormID, string status, string userID, string whLoginID)
        {
            DAHelper.Execute(dataBase, tran, string.Format(SQL_STATUS, whLoginID), DAHelper.Param("STATUS", status), DAHelper.Param("VERIFICATION_FORM_ID", verificationFormID),
                DAHelper.Param("UPDATED_BY", userID), DAHelper.Param("DECLARATIONS_ID", declarationsID));
        }
    }
}
