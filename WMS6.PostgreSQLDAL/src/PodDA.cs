/*
 * Reads and writes POD rows in PostgreSQL through DAHelper, with a warehouse prefix formatted into
 * the {0} slot just before the table name. Reads take one prefix. Inserts, updates and deletes
 * loop over a list of prefixes and add up what each statement returns, so one call can write the
 * same POD under several prefixed tables. Overloads that take a DataBase and DbTransaction pass
 * them on so the work can join a caller's transaction, and the shorter overloads pass null for
 * both.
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
    /// 签收单 (POD): the proof of delivery of a bill of lading
    /// </summary>
    public class PodDA : IPodDA
    {
        /// <summary>
        /// {0} takes the warehouse prefix, placed directly before the table name, so a prefix "W1_"
        /// gives "W1_POD".
        /// </summary>
        private const string SQL_SELECT = "SELECT POD.* FROM {0}POD POD";
        /// <summary>
        /// CREATED_DATE and UPDATED_DATE come from the server's LOCALTIMESTAMP, not from the
        /// entity. Every other column needs a matching @ parameter.
        /// </summary>
        private const string SQL_INSERT = "INSERT INTO {0}POD (BOL_ID, C_ADDRESS, C_PHONE, CARRIER_ID, CONTACT, CREATED_BY, CREATED_DATE, CUSTOMER_ID, CUSTOMER_NAME, DELIVERY_ID, DRIVER_ID, EQUIPMENT_ID, EXCEPT_ARRIVERD_DATE, OWNER_ID, PICKUP_TYPE, POD_ID, STATUS, TRANSPORT_MODE, UPDATED_BY, UPDATED_DATE, SIGNED_BY, SIGNED_DATE) VALUES (@BOL_ID, @C_ADDRESS, @C_PHONE, @CARRIER_ID, @CONTACT, @CREATED_BY, LOCALTIMESTAMP, @CUSTOMER_ID, @CUSTOMER_NAME, @DELIVERY_ID, @DRIVER_ID, @EQUIPMENT_ID, @EXCEPT_ARRIVERD_DATE, @OWNER_ID, @PICKUP_TYPE, @POD_ID, @STATUS, @TRANSPORT_MODE, @UPDATED_BY, LOCALTIMESTAMP, @SIGNED_BY, @SIGNED_DATE)";
        /// <summary>
        /// POD_ID appears only in the WHERE clause, so an update cannot change it, and the
        /// CREATED_* columns keep their values.
        /// </summary>
        private const string SQL_UPDATE = "UPDATE {0}POD SET BOL_ID = @BOL_ID, C_ADDRESS = @C_ADDRESS, C_PHONE = @C_PHONE, CARRIER_ID = @CARRIER_ID, CONTACT = @CONTACT, CUSTOMER_ID = @CUSTOMER_ID, CUSTOMER_NAME = @CUSTOMER_NAME, DELIVERY_ID = @DELIVERY_ID, DRIVER_ID = @DRIVER_ID, EQUIPMENT_ID = @EQUIPMENT_ID, EXCEPT_ARRIVERD_DATE = @EXCEPT_ARRIVERD_DATE, OWNER_ID = @OWNER_ID, PICKUP_TYPE = @PICKUP_TYPE, STATUS = @STATUS, TRANSPORT_MODE = @TRANSPORT_MODE, UPDATED_BY = @UPDATED_BY, UPDATED_DATE = LOCALTIMESTAMP, SIGNED_BY = @SIGNED_BY, SIGNED_DATE = @SIGNED_DATE WHERE POD_ID = @POD_ID";

        public bool CheckPodIDUnique(DataBase dataBase, DbTransaction tran, string podID, string whLoginID)
        {
            // True when a POD with this ID already exists under the prefix. The ID is bound as a
            // parameter, while the prefix is formatted into the text.
            return DAHelper.Exists(dataBase, tran, string.Format("SELECT 1 FROM {0}POD WHERE POD_ID = @POD_ID", whLoginID), DAHelper.Param("POD_ID", podID));
        }

        public int DeletePod(DataBase dataBase, DbTransaction tran, List<string> podInfoIDs, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                // A fresh list is made for each prefix. InList fills it while it builds the IN
                // text, and because C# evaluates arguments left to right, the string.Format
                // argument runs before ps.ToArray() reads the list.
                List<DbParameter> ps = new List<DbParameter>();
                count += DAHelper.Execute(dataBase, tran, string.Format("DELETE FROM {0}POD WHERE POD_ID IN {1}", whLoginID, DAHelper.InList(podInfoIDs, ps, "ID")), ps.ToArray());
            }
            return count;
        }

        public DataSet GetAllPod(string whLoginID, PubParasInfo pubParasInfo)
        {
            // There is no filter and no paging, so this returns every POD with the highest POD_ID
            // first.
            return DAHelper.Query(string.Format(SQL_SELECT, whLoginID) + " ORDER BY POD.POD_ID DESC");
        }

        public PodInfo GetPodByID(string podID, string whLoginID, PubParasInfo pubParasInfo)
        {
            return GetPodByID(null, null, podID, whLoginID, pubParasInfo);
        }

        public PodInfo GetPodByID(DataBase dataBase, DbTransaction tran, string podID, string whLoginID, PubParasInfo pubParasInfo)
        {
            string sql = string.Format(SQL_SELECT, whLoginID) + " WHERE POD.POD_ID = @POD_ID";
            return DAHelper.First<PodInfo>(DAHelper.Query(dataBase, tran, sql, DAHelper.Param("POD_ID", podID)));
        }

        public DataSet GetPodByQueryList(List<string> whereString, PodQueryEntity podQueryEntity, string whLoginID, PubParasInfo pubParasInfo)
        {
            // DAHelper.Where turns the whereString items into the filter text, then Page applies
            // the query entity's paging, sorted by POD_ID descending.
            return DAHelper.Query(DAHelper.Page(string.Format(SQL_SELECT, whLoginID) + DAHelper.Where(whereString), podQueryEntity, "POD.POD_ID DESC"));
        }

        public int InsertPod(DataBase dataBase, DbTransaction tran, PodInfo podInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_INSERT, podInfo, dataBaseID);
        }

        public int UpdatePod(PodInfo podInfo, List<string> dataBaseID)
        {
            // Same as the overload below, but with a null database and transaction.
            return Write(null, null, SQL_UPDATE, podInfo, dataBaseID);
        }

        public int UpdatePod(DataBase dataBase, DbTransaction tran, PodInfo podInfo, List<string> dataBaseID)
        {
            return Write(dataBase, tran, SQL_UPDATE, podInfo, dataBaseID);
        }

        /// <summary>
        /// Formats the statement once per prefix and binds podInfo against that final text. The
        /// counts are summed, so two prefixes that each hit one row return 2, and an empty prefix
        /// list runs nothing and returns 0.
        /// </summary>
        private static int Write(DataBase dataBase, DbTransaction tran, string sql, PodInfo podInfo, List<string> dataBaseID)
        {
            int count = 0;
            foreach (string whLoginID in dataBaseID)
            {
                string text = string.Format(sql, whLoginID);
                count += DAHelper.Execute(dataBase, tran, text, DAHelper.Bind(text, podInfo));
            }
            return count;
        }
    }
}
