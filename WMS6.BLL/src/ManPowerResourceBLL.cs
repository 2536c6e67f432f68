/*
 * Business logic for manpower resource records, with every read and write passed to one shared
 * data-access object. A constructor resolves the warehouse name to a list of database IDs, and
 * each method passes the first entry of that list to the data layer. Records are addressed by keys
 * of the form "type;id", which GetInfoByID and Delete split at the first semicolon. Insert and
 * Update stamp the dates themselves and return the OrderID on success or an empty string
 * otherwise. Delete handles all keys in one transaction.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Data.Common;

using WMS6.Common;
using WMS6.DBUtility;
using WMS6.IDAL;
using WMS6.DALFactory;
using WMS6.DataEntity;
using System.ServiceModel;

namespace WMS6.BLL
{
    public class ManPowerResourceBLL : IBaseInfo
    {
        /// <summary>
        /// Filled by the constructors from the warehouse lookup, and every data call uses element
        /// 0. It stays null when the warehouse name is empty or cannot be resolved.
        /// </summary>
        private List<string> dataBaseID;
        /// <summary>
        /// Set only by the PubParasInfo constructor, and only when the warehouse lookup succeeds;
        /// the string constructor leaves it null.
        /// </summary>
        PubParasInfo pubParasInfo = null;

        /// <summary>
        /// Static, so one data-access object is shared by all instances of this class.
        /// </summary>
        private static readonly IManPowerResourceDA manpowerResourceDA = DataAccess.CreateManPowerResourceDA();
        private static readonly ICommonMethodDA commonMethod = DataAccess.CreateCommonMethod();

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="currentWH"></param>
        public ManPowerResourceBLL(string currentWH)
        {
            // An empty warehouse name shows alert C002, and a name the lookup cannot resolve shows
            // C001. In both cases dataBaseID stays null.
            if (!string.IsNullOrEmpty(currentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(currentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001");
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002");
            }
        }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="tempPubParasInfo"></param>
        public ManPowerResourceBLL(PubParasInfo tempPubParasInfo)
        {
            if (!string.IsNullOrEmpty(tempPubParasInfo.CurrentWH))
            {
                dataBaseID = commonMethod.GetDataBaseID(tempPubParasInfo.CurrentWH);
                if (dataBaseID == null)
                {
                    PublicMethod.GetInstance().ShowAlertMessage("C001", tempPubParasInfo.UserLanguage);
                }
                else
                {
                    pubParasInfo = new PubParasInfo();
                    // This makes the field refer to the caller's object itself, so later changes
                    // the caller makes to it are seen here.
                    pubParasInfo = tempPubParasInfo;
                }
            }
            else
            {
                PublicMethod.GetInstance().ShowAlertMessage("C002", tempPubParasInfo.UserLanguage);
            }
        }

        public DataSet GetAllInfo()
        {
            return manpowerResourceDA.GetAllManPowerResource(dataBaseID[0], pubParasInfo);
        }

        public DataSet GetInfoByQueryEntity(object obj)
        {
            return null;
        }

        public object GetInfoByID(string orderIDS)
        {
            // Expects "type;id" and splits at the first semicolon, so "A;123" gives orderType "A"
            // and strID "123". Without a semicolon, IndexOf returns -1 and Substring throws, and
            // this method does not catch it.
            int pos = orderIDS.IndexOf(";");
            string orderType = orderIDS.Substring(0, pos);
            string strID = orderIDS.Substring(pos + 1, orderIDS.Length - pos - 1);
            return manpowerResourceDA.GetManPowerResourceByID(strID, orderType, dataBaseID[0], pubParasInfo);
        }

        public string Insert(object obj)
        {
            string result = string.Empty;
            try
            {
                ManPowerResourceInfo manpowerResourceInfo = obj as ManPowerResourceInfo;
                // Both timestamps come from the server clock, and UpdatedBy is copied from
                // CreatedBy so a new row starts with one author. A failed cast leaves the variable
                // null; the resulting exception goes to the handler below and an empty string is
                // returned.
                manpowerResourceInfo.CreatedDate = DateTime.Now;
                manpowerResourceInfo.UpdatedDate = DateTime.Now;
                manpowerResourceInfo.UpdatedBy = manpowerResourceInfo.CreatedBy;
                // Only a positive affected-row count counts as success; zero rows leaves the
                // result empty.
                if (manpowerResourceDA.InsertManPowerResource(manpowerResourceInfo, dataBaseID[0]) > 0)
                {
                    result = manpowerResourceInfo.OrderID;
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.DataLayer);
            }
            return result;
        }

        public string Update(object obj)
        {
            string result = string.Empty;
            try
            {
                ManPowerResourceInfo manpowerResourceInfo = obj as ManPowerResourceInfo;
                // A true result means the OrderID and OrderType pair is already stored, and the
                // record is updated in place. Otherwise it is inserted, so Update also works as an
                // upsert.
                bool isExist = manpowerResourceDA.CheckManPowerResourceUnique(manpowerResourceInfo.OrderID, manpowerResourceInfo.OrderType, dataBaseID[0]);
                if (isExist)
                {
                    // Only UpdatedDate is refreshed here; CreatedDate and the author fields go
                    // through as the caller set them.
                    manpowerResourceInfo.UpdatedDate = DateTime.Now;
                    if (manpowerResourceDA.UpdateManPowerResource(manpowerResourceInfo, dataBaseID[0]) > 0)
                    {
                        result = manpowerResourceInfo.OrderID;
                    }
                }
                else
                {
                    manpowerResourceInfo.CreatedDate = DateTime.Now;
                    manpowerResourceInfo.UpdatedDate = DateTime.Now;
                    manpowerResourceInfo.UpdatedBy = manpowerResourceInfo.CreatedBy;
                    if (manpowerResourceDA.InsertManPowerResource(manpowerResourceInfo, dataBaseID[0]) > 0)
                    {
                        result = manpowerResourceInfo.OrderID;
                    }
                }
            }
            catch (Exception e)
            {
                CommonErrorHandler.ErrorHandler(e, LogType.DataLayer);
            }
            return result;
        }

        public string Delete(List<string> orderIDS)
        {
            string result = string.Empty;
            int pos = 0;
            string strID = string.Empty;
            List<string> orderTypeList = new List<string>();
            List<string> orderIDList = new List<string>();
            // All deletes share this connection and transaction, so either every key is removed
            // or, on any exception, none is.
            DataBase dataBase = new DataBase();
            DbConnection connection = dataBase.connection;
            connection.Open();
            DbTransaction tran = connection.BeginTransaction();
            try
            {
                for (int i = 0; i < orderIDS.Count; i++)
                {
                    pos = orderIDS[i].IndexOf(";");
                    orderTypeList.Add(orderIDS[i].Substring(0, pos));
                    orderIDList.Add(orderIDS[i].Substring(pos + 1, orderIDS[i].Length - pos - 1));
                    // strID collects the IDs with a semicolon after each, so ["A;1","B;2"] yields
                    // "1;2;". It is returned only when the delete reports affected rows; otherwise
                    // the result stays empty even though the transaction commits.
                    strID = strID + orderIDS[i].Substring(pos + 1, orderIDS[i].Length - pos - 1) + ";";
                }
                if (manpowerResourceDA.DeleteManPowerResource(dataBase, tran, orderIDList, orderTypeList, dataBaseID[0]) > 0)
                {
                    result = strID;
                }

                tran.Commit();
            }
            catch (Exception e)
            {
                // An entry without a semicolon throws in the parsing loop above, so one malformed
                // key also rolls back the whole batch.
                tran.Rollback();
                CommonErrorHandler.ErrorHandler(e, LogType.DataLayer);
            }
            finally
            {
                // The finally block closes the connection on both the commit path and the rollback
                // path.
                connection.Close();
            }
            return result;
        }
    }
}
