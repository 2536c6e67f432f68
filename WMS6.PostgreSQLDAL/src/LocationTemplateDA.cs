/*
 * Maintains location templates in LOCATION_TEMPLATE, keyed by LOC_TEMPLATE_ID. Each template row
 * holds five FIELDn groups of LENGTH, TYPE and DESC plus SEPERATOR_CHAR. Reads take one warehouse
 * prefix. Inserts, updates and deletes repeat over a list of prefixes in the caller's transaction
 * and return the total rows affected.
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
    /// 库位模板 (LOCATION_TEMPLATE)
    /// </summary>
    public class LocationTemplateDA : ILocationTemplateDA
    {
        private const string SQL_SELECT = "SELECT LOCATION_TEMPLATE.* FROM {0}LOCATION_TEMPLATE LOCATION_TEMPLATE";
        /// <summary>
        /// SQL_BY_ID backs both the existence check and the single-template read.
        /// </summary>
        private const string SQL_BY_ID = SQL_SELECT + " WHERE LOCATION_TEMPLATE.LOC_TEMPLATE_ID = @LOC_TEMPLATE_ID";
        /// <summary>
        /// No COALESCE is used, so a null in any FIELDn column or in IS_ACTIVE is stored as null.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}LOCATION_TEMPLATE (WH_ID, LOC_TEMPLATE_ID, FIELD1_LENGTH, FIELD1_TYPE, FIELD1_DESC, FIELD2_LENGTH, FIELD2_TYPE, FIELD2_DESC, FIELD3_LENGTH, FIELD3_TYPE, FIELD3_DESC, FIELD4_LENGTH, FIELD4_TYPE, FIELD4_DESC, FIELD5_LENGTH, FIELD5_TYPE, FIELD5_DESC, SEPERATOR_CHAR, IS_ACTIVE, CREATED_BY, CREATED_DATE, UPDATED_BY, UPDATED_DATE) VALUES (@WH_ID, @LOC_TEMPLATE_ID, @FIELD1_LENGTH, @FIELD1_TYPE, @FIELD1_DESC, @FIELD2_LENGTH, @FIELD2_TYPE, @FIELD2_DESC, @FIELD3_LENGTH, @FIELD3_TYPE, @FIELD3_DESC, @FIELD4_LENGTH, @FIELD4_TYPE, @FIELD4_DESC, @FIELD5_LENGTH, @FIELD5_TYPE, @FIELD5_DESC, @SEPERATOR_CHAR, @IS_ACTIVE, @CREATED_BY, LOCALTIMESTAMP, @UPDATED_BY, LOCALTIMESTAMP)";
        /// <summary>
        /// WH_ID, LOC_TEMPLATE_ID, CREATED_BY and CREATED_DATE are left out of the SET, so an
        /// update never moves a template to another key or warehouse.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}LOCATION_TEMPLATE SET FIELD1_LENGTH = @FIELD1_LENGTH, FIELD1_TYPE = @FIELD1_TYPE, FIELD1_DESC = @FIELD1_DESC, FIELD2_LENGTH = @FIELD2_LENGTH, FIELD2_TYPE = @FIELD2_TYPE, FIELD2_DESC = @FIELD2_DESC, FIELD3_LENGTH = @FIELD3_LENGTH, FIELD3_TYPE = @FIELD3_TYPE, FIELD3_DESC = @FIELD3_DESC, FIELD4_LENGTH = @FIELD4_LENGTH, FIELD4_TYPE = @FIELD4_TYPE, FIELD4_DESC = @FIELD4_DESC, FIELD5_LENGTH = @FIELD5_LENGTH, FIELD5_TYPE = @FIELD5_TYPE, FIELD5_DESC = @FIELD5_DESC, SEPERATOR_CHAR = @SEPERATOR_CHAR, IS_ACTIVE = @IS_ACTIVE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP WHERE LOC_TEMPLATE_ID = @LOC_TEMPLATE_ID";
        private const string SQL_DELETE = "DELETE FROM {0}LOCATION_TEMPLATE WHERE LOC_TEMPLATE_ID = @LOC_TEMPLATE_ID";

        public bool CheckLocationTemplateIDUnique(DataBase dataBase, DbTransaction tran, string locationTemplateID, string whLoginID)
        {
            // Returns true when a template with this ID already exists.
            return DAHelper.Exists(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_TEMPLATE_ID", locationTemplateID));
        }

        public int DeleteLocationTemplate(DataBase dataBase, DbTransaction tran, List<string> locationTemplateIDs, List<string> dataBaseID)
        {
            int count = 0;
            // Every ID is deleted in every prefix. For example, 3 prefixes and 2 IDs run 6
            // DELETEs.
            foreach (string whLoginID in dataBaseID)
            {
                for (int i = 0; i < locationTemplateIDs.Count; i++)
                {
                    count += DAHelper.Execute(dataBase, tran, string.Format(SQL_DELETE, whLoginID), DAHelper.Param("LOC_TEMPLATE_ID", locationTemplateIDs[i]));
                }
            }
            return count;
        }

        public DataSet GetAllLocationTemplate(string whLoginID)
        {
            // Sorted by LOC_TEMPLATE_ID.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY LOCATION_TEMPLATE.LOC_TEMPLATE_ID");
        }

        public LocationTemplateInfo GetLocationTemplateByID(string locationTemplateID, string whLoginID)
        {
            return GetLocationTemplateByID(null, null, locationTemplateID, whLoginID);
        }

        public LocationTemplateInfo GetLocationTemplateByID(DataBase dataBase, DbTransaction tran, string locationTemplateID, string whLoginID)
        {
            return DAHelper.First<LocationTemplateInfo>(DAHelper.Query(dataBase, tran, string.Format(SQL_BY_ID, whLoginID), DAHelper.Param("LOC_TEMPLATE_ID", locationTemplateID)));
        }

        public DataSet GetLocationTemplateByQueryList(List<string> sqlWhere, LocationTemplateQueryEntity queryEntity, string whLoginID)
        {
            // Page sorts by LOC_TEMPLATE_ID.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(sqlWhere), queryEntity, "LOCATION_TEMPLATE.LOC_TEMPLATE_ID"));
        }

        public int InsertLocationTemplate(DataBase dataBase, DbTransaction tran, LocationTemplateInfo locationTemplateInfo, List<string> dataBaseID)
        {
            int count = 0;
            // Inserts the same template into each prefix. A duplicate key in any one of them
            // surfaces as an exception from DAHelper.Execute, with the caller's transaction still
            // open.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_INSERT, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locationTemplateInfo));
            }
            return count;
        }

        public int UpdateLocationTemplate(DataBase dataBase, DbTransaction tran, LocationTemplateInfo locationTemplateInfo, List<string> dataBaseID)
        {
            int count = 0;
            // count totals the rows updated across the prefixes. A prefix without the template
            // adds 0.
            foreach (string whLoginID in dataBaseID)
            {
                string sql = string.Format(SQL_UPDATE, whLoginID);
                count += DAHelper.Execute(dataBase, tran, sql, DAHelper.Bind(sql, locationTemplateInfo));
            }
            return count;
        }
    }
}
